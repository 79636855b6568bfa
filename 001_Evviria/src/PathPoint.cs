/*
 * Pairs a uint type with a list of points for one PDFPath entry, the kind of value passed to
 * Module1.AddPathPoint.
 */
using System;
using System.Collections.Generic;

namespace Evviria
{
    public sealed class PathPoint
    {
        private uint m_type;
        private List<PointF> m_points;
        public PathPoint(uint type, List<PointF> points)
        {
            m_type = type;
            // A null list throws a NullReferenceException here when Count is read. Otherwise each
            // PointF is cloned, so moving one of the caller's points later does not move the copy.
            Int32 length = points.Count;
            m_points = new List<PointF>(length);
            for (Int32 i = 0; i < length; i++)
            {
                PointF point = new PointF(points[i].X, points[i].Y);              
                m_points.Add(point);
            }
        }
        public uint Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        public List<PointF> Points
        {
            get { return m_points; }
            set { m_points = value; }
        }
    }
}
