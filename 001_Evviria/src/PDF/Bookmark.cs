using System;

namespace Evviria.PDF
{
    /// <summary>
    /// a class which indicates a bookmark object
    /// </summary>
    public sealed partial class Bookmark
    {
        // member fields        
        private String m_title;     
        private UInt32 m_color;     
        private UInt32 m_status;    
        private Int64 m_pBookmarkData;

        /// <summary>
        /// Get the title of the bookmark. 
        /// </summary>
        public String Title
        {
            get { return m_title; }
            set { m_title = value; }
        }
        /// <summary>
        /// Get the color of the bookmark. 
        /// </summary>
        /// <remarks>The color is a RGB color without transparency. Its format is 0x00RRGGBB.</remarks>
        public UInt32 Color
        {
            get { return m_color; }
            set { m_color = value; }
        }
        /// <summary>
        /// Get the flags of the bookmark.
        /// </summary>
        public UInt32 Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// Get the custom data pointer.
        /// </summary>
        public Int64 pointer
        {
            get { return m_pBookmarkData; }
            set { m_pBookmarkData = value; }
        }




    }
}
