/*
 * Holds the six coefficients of a 2D affine transform as mutable floats, with no arithmetic of its
 * own. The coefficient comments on A and B give the mapping that a consumer applies to points.
 */
namespace Evviria
{
    /// <summary>
    /// The Matrix class represents an affine transformation matrix.
    /// </summary>
    public sealed partial class Matrix
    {
        private float m_a;
        private float m_b;
        private float m_c;
        private float m_d;
        private float m_e;
        private float m_f;

        public Matrix(float a, float b, float c, float d, float e, float f)
        {
            m_a = a;
            m_b = b;
            m_c = c;
            m_d = d;
            m_e = e;
            m_f = f;
        }

        /// <summary>
        /// Identity transform: a and d are 1 and the rest are 0, so under the mapping on A and B a
        /// point (3, 4) stays at (3, 4).
        /// </summary>
        public Matrix()
        {
            m_a = 1.0f;
            m_b = 0.0f;
            m_c = 0.0f;
            m_d = 1.0f;
            m_e = 0.0f;
            m_f = 0.0f;
        }

        /// <summary>
        /// X' = a * X + c * Y + e
        /// </summary>
        public float A
        {
            get { return m_a; }
            set { m_a = value; }
        }
        /// <summary>
        /// Y' = b * X + d * Y + f
        /// </summary>
        public float B
        {
            get { return m_b; }
            set { m_b = value; }
        }

        public float C
        {
            get { return m_c; }
            set { m_c = value; }
        }

        public float D
        {
            get { return m_d; }
            set { m_d = value; }
        }

        /// <summary>
        /// E and F are the translation terms, added after the linear part. For example, e = 10
        /// moves (3, 4) to (13, 4).
        /// </summary>
        public float E
        {
            get { return m_e; }
            set { m_e = value; }
        }

        public float F
        {
            get { return m_f; }
            set { m_f = value; }
        }

    }
}
