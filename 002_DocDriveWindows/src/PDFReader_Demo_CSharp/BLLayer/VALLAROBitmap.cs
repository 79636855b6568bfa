/*
 * Wraps a native bitmap handle that the engine creates over a buffer the caller supplies.
 * fillBitmapRect paints a rectangle with a color packed into 32 bits. getBuffer copies the pixels
 * out into a managed array. getBuffer calls getSize first, so m_size holds the byte count the copy
 * needs, and it releases the native buffer pointer once the copy is done.
 */
using PDFReader_Demo_CSharp.Interface.GSDK;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.BLLayer
{
    internal class VALLAROBitmap : IDisposable
    {
        public enum bitmapFormat
        {
            FSCRT_BITMAPFORMAT_24BPP_BGR = 1,
            FSCRT_BITMAPFORMAT_32BPP_BGRx = 2,
            FSCRT_BITMAPFORMAT_32BPP_BGRA = 3,
            FSCRT_BITMAPFORMAT_8BPP_GRAY = 4,
            FSCRT_BITMAPFORMAT_24BPP_RGB = 5,
            FSCRT_BITMAPFORMAT_32BPP_RGBx = 6,
            FSCRT_BITMAPFORMAT_32BPP_RGBA = 7,
            FSCRT_BITMAPFORMAT_16BPP_RGB565 = 8,
            FSCRT_BITMAPFORMAT_8BPP_MASK = 9
        }

        public int m_size;
        public IntPtr m_bitmap = IntPtr.Zero;

        public VALLAROBitmap(int width, int height, int format, IntPtr buffer, int stride)
        {
            createBitmap(width, height, format, buffer, stride);
        }


        uint encodeARGB(Color color)
        {
            // Blue goes in the low byte and alpha in the high byte, so opaque red (A=255, R=255,
            // G=0, B=0) packs to 0xFFFF0000.
            return (uint)(color.B | (color.G << 8) | (color.R << 16) | (color.A << 24));
        }

        int createBitmap(int width, int heigth, int format, IntPtr buffer, int stride)
        {
            // The engine writes the new handle into m_bitmap through the ref argument. The
            // constructor drops the returned code.
            return CRTInterface.VALLARO_CreateBitmap(width, heigth, format, buffer, stride, ref m_bitmap);
        }

        public int fillBitmapRect(Color color, Rectangle rect)
        {
            uint clrColor = encodeARGB(color);
            // Right and Bottom are Left+Width and Top+Height, so a rect at (10,20) of size 30x40
            // passes 10, 20, 40, 60.
            return CRTInterface.VALLARO_FillBitmapRect(m_bitmap, clrColor, rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        public int getSize()
        {
            m_size = CRTInterface.VALLARO_GetBitmapSize(m_bitmap);
            return m_size;
        }

        public Byte[] getBuffer()
        {
            Byte[] data = null;
            if (m_bitmap != IntPtr.Zero)
            {
                IntPtr ptrBuffer = new IntPtr();
                // getSize refreshes m_size before the copy, so the array length and the
                // Marshal.Copy length are the same value.
                data = new Byte[getSize()];
                CRTInterface.VALLARO_GetBitmapBuffer(m_bitmap, ref ptrBuffer);
                Marshal.Copy(ptrBuffer, data, 0, m_size);
                // The pointer from VALLARO_GetBitmapBuffer is handed back only after the bytes are in
                // the managed array.
                CRTInterface.VALLARO_ReleaseBitmap(m_bitmap, ptrBuffer);
                return data;
            }

            // With no native bitmap the result is null, not an empty array.
            return data;
        }
        
        #region IDisposable
        ~VALLAROBitmap()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
