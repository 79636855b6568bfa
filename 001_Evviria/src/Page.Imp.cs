using System;
using System.Collections.Generic;
using Evviria.PDF.Annotations;

namespace Evviria
{
  namespace PDF
  {
    public sealed partial class Page
    {
        internal void LoadAnnots()
        {
            IsAnnotLoaded();
        }

        /// <summary>Page width and height in points, after the page's rotation.</summary>
        public unsafe System.Windows.Size GetSize()
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return new System.Windows.Size(0, 0);
            }

            float width = 0f;
            float height = 0f;
            int ret = Import.Function.FSPDF_Page_GetSize((_FSCRT_PAGE*)pointer, &width, &height);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? new System.Windows.Size(width, height) : new System.Windows.Size(0, 0);
        }

        /// <summary>The matrix from page space to the device rectangle (x, y, width, height), turned by rotate quarter turns.</summary>
        public unsafe Matrix GetDisplayMatrix(int x, int y, int width, int height, int rotate)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }

            _FSCRT_MATRIX m;
            int ret = Import.Function.FSPDF_Page_GetMatrix((_FSCRT_PAGE*)pointer, x, y, width, height, rotate, &m);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? new Matrix(m.a, m.b, m.c, m.d, m.e, m.f) : null;
        }

        public unsafe TextPage LoadTextPage(int option)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }

            _FSPDF_TEXTPAGE* textPage = null;
            int ret = Import.Function.FSPDF_TextPage_LoadWithOption((_FSCRT_PAGE*)pointer, option, &textPage);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == textPage)
            {
                return null;
            }

            TextPage result = new TextPage();
            result.pointer = (Int64)textPage;
            return result;
        }

        // Renders into pxsrc.PixelBuffer (allocated here when missing or short); stride = width * bytes per pixel, rounded to 4.
        private unsafe int GetRenderBitmapData(PixelSource pxsrc, Matrix displayMatrix, UInt32 renderFlags)
        {
            if (0 == pointer)
            {
                return -2;
            }

            int ret = Import.Function.Util_CheckValid_PixelSource(pxsrc, 3U);
            if (0 != ret)
            {
                return ret;
            }

            int format = Import.Function.Util_TransformMacros2GSDK_BitmapFormat(pxsrc.Format);
            int bitsPerPixel = (5 == format) ? 24 : (8 == format) ? 16 : (10 == format) ? 1 : 32;
            int stride = (pxsrc.Width * bitsPerPixel + 31) / 32 * 4;
            if (null == pxsrc.PixelBuffer || pxsrc.PixelBuffer.Length < stride * pxsrc.Height)
            {
                pxsrc.PixelBuffer = new byte[stride * pxsrc.Height];
            }

            _FSCRT_MATRIX m;
            m.a = displayMatrix.A;
            m.b = displayMatrix.B;
            m.c = displayMatrix.C;
            m.d = displayMatrix.D;
            m.e = displayMatrix.E;
            m.f = displayMatrix.F;
            _FSCRT_BITMAP* bitmap = null;
            _FSCRT_RENDERER* renderer = null;
            _FSPDF_RENDERCONTEXT* context = null;
            fixed (byte* buffer = pxsrc.PixelBuffer)
            {
                ret = Import.Function.FSCRT_Bitmap_Create(pxsrc.Width, pxsrc.Height, format, buffer, stride, &bitmap);
                if (0 == ret)
                {
                    ret = Import.Function.FSCRT_Bitmap_FillRect(bitmap, 0xFFFFFFFFU, null);
                }

                if (0 == ret)
                {
                    ret = Import.Function.FSCRT_Renderer_CreateOnBitmap(bitmap, &renderer);
                }

                if (0 == ret)
                {
                    ret = Import.Function.FSPDF_RenderContext_Create(&context);
                }

                if (0 == ret)
                {
                    Import.Function.FSPDF_RenderContext_SetMatrix(context, &m);
                    Import.Function.FSPDF_RenderContext_SetFlags(context, renderFlags);
                    _FSCRT_PROGRESS* progress = null;
                    ret = Import.Function.FSPDF_RenderContext_StartPage(context, renderer, (_FSCRT_PAGE*)pointer, 0, &progress);
                    ret = Document.ContinueProgress(ret, progress);
                }

                if (null != context)
                {
                    Import.Function.FSPDF_RenderContext_Release(context);
                }

                if (null != renderer)
                {
                    Import.Function.FSCRT_Renderer_Release(renderer);
                }

                if (null != bitmap)
                {
                    Import.Function.FSCRT_Bitmap_Release(bitmap);
                }
            }

            return ret;
        }

        // ---- annotations (loaded on first use) ----
        public unsafe int CountAnnots(List<AnnotType> types)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return 0;
            }
            else if (!IsAnnotLoaded())
            {
                return 0;
            }

            int count = 0;
            BStrHandle filter;
            Import.Function.InitBStrFromString(&filter, Import.Function.Util_Transform2GSDK_AnnotFilter(types));
            int ret = Import.Function.FSPDF_Annot_GetCount((_FSCRT_PAGE*)pointer, (_FSCRT_BSTR*)&filter, &count);
            Import.Function.ClearBStr(&filter);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? count : 0;
        }

        public unsafe IAnnot GetAnnot(List<AnnotType> types, int index)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }
            else if (!IsAnnotLoaded())
            {
                return null;
            }

            _FSCRT_ANNOT* annot = null;
            BStrHandle filter;
            Import.Function.InitBStrFromString(&filter, Import.Function.Util_Transform2GSDK_AnnotFilter(types));
            int ret = Import.Function.FSPDF_Annot_Get((_FSCRT_PAGE*)pointer, (_FSCRT_BSTR*)&filter, index, &annot);
            Import.Function.ClearBStr(&filter);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Import.Function.Util_CreateAnnot(annot) : null;
        }

        /// <summary>The topmost annotation of the given types at a point in page space, within tolerance points.</summary>
        public unsafe IAnnot GetAnnotAtPos(List<AnnotType> types, PointF position, float tolerance)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }
            else if (null == position)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }
            else if (!IsAnnotLoaded())
            {
                return null;
            }

            _FSCRT_ANNOT* annot = null;
            BStrHandle filter;
            Import.Function.InitBStrFromString(&filter, Import.Function.Util_Transform2GSDK_AnnotFilter(types));
            int ret = Import.Function.FSPDF_Annot_GetAtPos((_FSCRT_PAGE*)pointer, (_FSCRT_BSTR*)&filter, position.X, position.Y, tolerance, &annot);
            Import.Function.ClearBStr(&filter);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Import.Function.Util_CreateAnnot(annot) : null;
        }

        /// <summary>Add an annotation of the given type at the end of the page's annotations.</summary>
        public unsafe IAnnot AddAnnot(RectF rect, AnnotType type)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return null;
            }

            string typeName = Import.Function.Util_Transform2GSDK_AnnotType(type);
            if (null == rect || null == typeName)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }
            else if (!IsAnnotLoaded())
            {
                return null;
            }

            _FSCRT_RECTF r = Import.Function.Util_Transform2GSDK_RectF(rect);
            BStrHandle name;
            Import.Function.InitBStrFromString(&name, typeName);
            _FSCRT_ANNOT* annot = null;
            int ret = Import.Function.FSPDF_Annot_Add((_FSCRT_PAGE*)pointer, &r, (_FSCRT_BSTR*)&name, null, -1, &annot);
            Import.Function.ClearBStr(&name);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Import.Function.Util_CreateAnnot(annot) : null;
        }

        public unsafe bool RemoveAnnot(IAnnot annot)
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return false;
            }
            else if (null == annot || 0 == annot.pointer)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return false;
            }

            int ret = Import.Function.FSPDF_Annot_Remove((_FSCRT_ANNOT*)annot.pointer);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            if (0 == ret)
            {
                annot.pointer = 0;
            }

            return 0 == ret;
        }
    }
  }
}
