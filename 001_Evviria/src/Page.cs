using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.InteropServices;
namespace Evviria
{
  namespace PDF
  {
    /// <summary>A PDF page object.</summary>
    public sealed partial class Page
    {
        /// <summary> Close the page.</summary>
        public unsafe void Close()
        {
            if (0 == pointer)
            {
                Import.Function.gRet = ErrorCode.InvaildHandle;
                return ;
            }
            Import.Function.FSPDF_Page_UnloadAnnots(pointer);
            int ret = Import.Function.FSPDF_Page_Clear(pointer);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            pointer = 0;
        }
        /// <summary> Get the native GSDK page handle.</summary>
        /// <returns>The page handle.</returns>
        public Int64 pointer
        {
            get { return m_handle; }
            set { m_handle = value; }
        }
        /// <summary>To render a page with specified priority, and using the specified immediately/progressive display settings.</summary>
        /// <param name="pxsrc">A <see cref="PixelSource"/> object used to receive the rendering result. The <see cref="PixelSource.Format"/> member of this parameter must be set prior to rendering. <para>The actual result size will be determined by the displayMatrix parameter.</para></param>
        /// <param name="displayMatrix">A display matrix that defines how to transform coordinates from PDF page space to device space.</param>
        /// <param name="renderFlags">Rendering flags. See module Page.</param>
        /// <param name="pause">If the application does not need to pause the parsing process, it can be <c>null</c>.</param>
        /// <returns><c>true</c> means render success. <c>false</c> means render failed.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RenderPage(Evviria.PixelSource pxsrc, Evviria.Matrix displayMatrix, UInt32 renderFlags, Evviria.Pause pause)
        {
            if (null == pxsrc || null == displayMatrix)
            {
                Import.Function.Util_SetErrorCodeFromGSDK(-9);
                return false;
            }
            int ret = GetRenderBitmapData(pxsrc, displayMatrix, renderFlags);
            Import.Function.Util_SetErrorCodeFromGSDK(ret);
            return (0 != ret) ? false : true;
        }
        /// <summary>Load the annotations defined in page dictionary.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool IsAnnotLoaded()
        {
            if (!m_bIsAnnotLoaded)
            {
                int ret = Import.Function.FSPDF_Page_LoadAnnots(pointer);
                Import.Function.Util_SetErrorCodeFromGSDK(ret);
                if (0 != ret)
                {
                    return false;
                }
                m_bIsAnnotLoaded = true;
            }

            return true;
        }

        private bool m_bIsAnnotLoaded = false;
        private Int64 m_handle;
    }
  }
}
