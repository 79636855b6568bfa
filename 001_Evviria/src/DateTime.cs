using System;
using System.Linq;

namespace Evviria
{
    public sealed class DateTime
    {
        private UInt16 m_year;
        private UInt16 m_month;
        private UInt16 m_day;
        private UInt16 m_hour;
        private UInt16 m_minute;
        private UInt16 m_second;
        private UInt16 m_milliseconds;
        private Int16 m_tzHour;
        private UInt16 m_tzMinute;
        /// <summary>
        /// Constructor. Creates a new DateTime from the given date, time and time zone parts.
        /// </summary>
        public DateTime(UInt16 year, UInt16 month, UInt16 day, UInt16 hour, UInt16 minute, UInt16 second,UInt16 milliseconds,Int16 tzHour,UInt16 tzMinute)
        {
            m_year = year;
            m_month = month;
            m_day = day;
            m_hour = hour;
            m_minute = minute;
            m_second = second;
            m_milliseconds = milliseconds;
            m_tzHour = tzHour;
            m_tzMinute = tzMinute;
        }

       
        /// <summary>
        /// Get the year.
        /// </summary>
        public UInt16 Year
        {
            get { return m_year; }
            set { m_year = value; }
        }
        /// <summary>
        /// Get the month.
        /// </summary>
        public UInt16 Month
        {
            get { return m_month; }
            set { m_month = value; }
        }
        /// <summary>
        /// Get the day.
        /// </summary>
        public UInt16 Day
        {
            get { return m_day; }
            set { m_day = value; }
        }
        /// <summary>
        /// Get the hour.
        /// </summary>
        public UInt16 Hour
        {
            get { return m_hour; }
            set { m_hour = value; }
        }
        /// <summary>
        /// Get the minute.
        /// </summary>
        public UInt16 Minute
        {
            get { return m_minute; }
            set { m_minute = value; }
        }
        /// <summary>
        /// Get the second.
        /// </summary>
        public UInt16 Second
        {
            get { return m_second; }
            set { m_second = value; }
        }
        /// <summary>
        /// Get the milliseconds.
        /// </summary>
        public UInt16 Milliseconds
        {
            get { return m_milliseconds; }
            set { m_milliseconds = value; }
        }
        /// <summary>
        /// Get the hour of the time zone offset.
        /// </summary>
        public Int16 TzHour
        {
            get { return m_tzHour; }
            set { m_tzHour = value; }
        }
        /// <summary>
        /// Get the minute of the time zone offset.
        /// </summary>
        public UInt16 TzMinute
        {
            get { return m_tzMinute; }
            set { m_tzMinute = value; }
        }



    }
}
