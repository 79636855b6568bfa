namespace Evviria
{
    public sealed partial class Matrix
    {
        private _FSCRT_MATRIX ToGSDK()
        {
            _FSCRT_MATRIX m;
            m.a = m_a;
            m.b = m_b;
            m.c = m_c;
            m.d = m_d;
            m.e = m_e;
            m.f = m_f;
            return m;
        }

        public unsafe Matrix GetReverse()
        {
            _FSCRT_MATRIX m = ToGSDK();
            _FSCRT_MATRIX r;
            int ret = Module1.FSCRT_Matrix_GetReverse(&m, &r);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? new Matrix(r.a, r.b, r.c, r.d, r.e, r.f) : null;
        }

        public unsafe PointF TransformPointF(PointF point)
        {
            if (null == point)
            {
                Module1.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }

            _FSCRT_MATRIX m = ToGSDK();
            float x = point.X;
            float y = point.Y;
            int ret = Module1.FSCRT_Matrix_TransformPointF(&m, &x, &y);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? new PointF(x, y) : null;
        }

        public unsafe RectF TransformRectF(RectF rect)
        {
            if (null == rect)
            {
                Module1.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }

            _FSCRT_MATRIX m = ToGSDK();
            _FSCRT_RECTF r = Module1.Util_Transform2GSDK_RectF(rect);
            int ret = Module1.FSCRT_Matrix_TransformRectF(&m, &r);
            Module1.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Module1.Util_Transform2RectF(r) : null;
        }
    }
}
