using System;
using System.Linq;

namespace Evviria
{
    /// <summary>
    /// A class which wraps a PDF path object.
    /// </summary>
    public sealed class PDFPath
    {
        private Int64 m_pPathData;

        public PDFPath() { }

        /// <summary>
        /// Release the path object.
        /// </summary>
        /// <returns>True means success, false means the handle is invalid.</returns>
        public bool Release()
        {
            Int64 path = m_pPathData;
            if (path == 0)
            {
                Module1.gRet = ErrorCode.InvaildHandle;
                return false;
            }
            Module1.DestroyPath(path);
            m_pPathData = 0;
            Module1.Util_SetErrorCodeFromGSDK(0);
            return true;
        }
        /// <summary>
        /// Remove all points of the path.
        /// </summary>
        public void Clear()
        {
            Int64 path = m_pPathData;
            if (path == 0)
            {
                Module1.gRet = ErrorCode.InvaildHandle;
            }
            else
            {
                Module1.ClearPathPoints(path);
                Module1.Util_SetErrorCodeFromGSDK(0);
            }
        }
        /// <summary>
        /// Add a point to the path.
        /// </summary>
        /// <param name="pathPoint">The point to be added.</param>
        /// <returns>True means success, false means fail.</returns>
        public bool AddPathPoint(PathPoint pathPoint)
        {
            Int64 path = m_pPathData;
            if (path == 0)
            {
                Module1.gRet = ErrorCode.InvaildHandle;
                return false;
            }
            int ret = Module1.AddPathPoint(path, pathPoint);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return ret == 0;
        }
        /// <summary>
        /// Remove the point at the given index from the path.
        /// </summary>
        /// <param name="index">The index of the point to be removed.</param>
        /// <returns>True means success, false means fail.</returns>
        public bool RemovePathPoint(int index)
        {
            Int64 path = m_pPathData;
            if (path == 0)
            {
                Module1.gRet = ErrorCode.InvaildHandle;
                return false;
            }
            int ret = Module1.RemovePathPoint(path, index);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return ret == 0;
        }
        /// <summary>
        /// Get/Set the custom data pointer
        /// </summary>
        public Int64 pointer
        {
            get { return m_pPathData; }
            set { m_pPathData = value; }
        }
    }
}
