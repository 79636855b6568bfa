/*
 * Holds one page's size and rotation as a plain mutable pair, with no link to any native handle.
 */
using System.Windows;

namespace Evviria
{
    namespace PDF
    {
        /// <summary>Page basic info.</summary>
        public sealed class PageInfo
        {
            /// <summary>Constructor.</summary>
            /// <param name="size">Page size.</param>
            /// <param name="rotation">Page roatation.</param>
            public PageInfo(System.Windows.Size size, int rotation)
            {
                mSize = size;
                mRotation = rotation;
            }

            /// <summary> Constructor.</summary>
            public PageInfo()
            {
                // With no arguments the page gets a 0 by 0 size and a rotation of -1, values the
                // other constructor yields only if they are passed to it.
                Size size = new Size(0,0);
                mSize = size;
                mRotation = -1;
            }

            /// <summary>Get and set page size.</summary>
            public Size Size
            {
                get { return mSize; }
                set
                {
                    mSize = value;
                }
            }

            /// <summary> Get and set page rotation.</summary>
            public int Rotation
            {
                get { return mRotation; }
                set
                {
                    // Stored as given with no range check, so negative or non-multiple-of-90
                    // values are kept unchanged.
                    mRotation = value;
                }
            }

            private Size mSize;
            private int mRotation;
        }
    }
}
