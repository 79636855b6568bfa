// The native-side support objects of Module1 (file handler, bitmap, path, signature handler, icon
// provider): blocks from AllocateNative whose GCHandle field holds the managed target, and the
// engine callbacks that reach that target.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate void ReleaseCallback(void* clientData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate long FileGetSizeCallback(void* clientData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int FileBlockCallback(void* clientData, long offset, void* buffer, long size);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int FileFlushCallback(void* clientData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int FileTruncateCallback(void* clientData, long size);

    // Held for the process's life so the engine's function pointers stay valid.
    private static readonly ReleaseCallback s_fileRelease = g_FileHandlerRelease;
    private static readonly FileGetSizeCallback s_fileGetSize = Util_FileHandler_GetSize;
    private static readonly FileBlockCallback s_fileReadBlock = Util_FileHandler_ReadBlock;
    private static readonly FileBlockCallback s_fileWriteBlock = Util_FileHandler_WriteBlock;
    private static readonly FileFlushCallback s_fileFlush = Util_FileHandler_Flush;
    private static readonly FileTruncateCallback s_fileTruncate = Util_FileHandler_Truncate;

    internal static void Util_FreeTargetHandle(long* gch)
    {
        if (0 != *gch)
        {
            GCHandle.FromIntPtr(new IntPtr(*gch)).Free();
            *gch = 0;
        }
    }

    internal static object Util_GetTarget(long gch)
    {
        return GCHandle.FromIntPtr(new IntPtr(gch)).Target;
    }

    internal static void FileHandlerDestructor(CFS_FileHandler* a) => Util_FreeTargetHandle(&a->gch);
    internal static void BitmapDestructor(CFSBitmap* a) => Util_FreeTargetHandle(&a->gch);
    internal static void PathDestructor(CFSPDFPath* a) => Util_FreeTargetHandle(&a->gch);
    internal static void SignatureHandlerDestructor(CFSPDFSignatureHandler* a) => Util_FreeTargetHandle(&a->gch);

    internal static void FileHandlerRelease(CFS_FileHandler* a)
    {
        ReleaseFileHandler(a, 1U);
    }

    // A file handler over the stream's own Length/Seek/Read/Write (a derived stream that serves other
    // bytes than its file, as the program's decrypting stream does, is read through its overrides).
    internal static CFS_FileHandler* Util_CreateFileHandler(System.IO.Stream stream, _FSCRT_FILEHANDLER* handler)
    {
        CFS_FileHandler* a = (CFS_FileHandler*)AllocateNative((ulong)sizeof(CFS_FileHandler));
        if (null == a)
        {
            return null;
        }

        a->gch = GCHandle.ToIntPtr(GCHandle.Alloc(stream)).ToInt64();
        handler->clientData = a;
        handler->Release = Marshal.GetFunctionPointerForDelegate(s_fileRelease);
        handler->GetSize = Marshal.GetFunctionPointerForDelegate(s_fileGetSize);
        handler->ReadBlock = Marshal.GetFunctionPointerForDelegate(s_fileReadBlock);
        handler->WriteBlock = Marshal.GetFunctionPointerForDelegate(s_fileWriteBlock);
        handler->Flush = Marshal.GetFunctionPointerForDelegate(s_fileFlush);
        handler->Truncate = Marshal.GetFunctionPointerForDelegate(s_fileTruncate);
        return a;
    }

    private static System.IO.Stream Util_FileHandlerStream(void* clientData)
    {
        return (System.IO.Stream)Util_GetTarget(((CFS_FileHandler*)clientData)->gch);
    }

    internal static long Util_FileHandler_GetSize(void* clientData)
    {
        try
        {
            System.IO.Stream stream = Util_FileHandlerStream(clientData);
            lock (stream)
            {
                return stream.Length;
            }
        }
        catch (Exception)
        {
            return -1;
        }
    }

    internal static int Util_FileHandler_ReadBlock(void* clientData, long offset, void* buffer, long size)
    {
        try
        {
            System.IO.Stream stream = Util_FileHandlerStream(clientData);
            lock (stream)
            {
                stream.Seek(offset, System.IO.SeekOrigin.Begin);
                byte[] block = new byte[Math.Min(size, 1L << 20)];
                long done = 0;
                while (done < size)
                {
                    int read = stream.Read(block, 0, (int)Math.Min(block.Length, size - done));
                    if (0 >= read)
                    {
                        return -8;
                    }

                    Marshal.Copy(block, 0, new IntPtr((byte*)buffer + done), read);
                    done += read;
                }
            }

            return 0;
        }
        catch (Exception)
        {
            return -8;
        }
    }

    internal static int Util_FileHandler_WriteBlock(void* clientData, long offset, void* buffer, long size)
    {
        try
        {
            System.IO.Stream stream = Util_FileHandlerStream(clientData);
            lock (stream)
            {
                stream.Seek(offset, System.IO.SeekOrigin.Begin);
                byte[] block = new byte[Math.Min(size, 1L << 20)];
                long done = 0;
                while (done < size)
                {
                    int count = (int)Math.Min(block.Length, size - done);
                    Marshal.Copy(new IntPtr((byte*)buffer + done), block, 0, count);
                    stream.Write(block, 0, count);
                    done += count;
                }
            }

            return 0;
        }
        catch (Exception)
        {
            return -8;
        }
    }

    internal static int Util_FileHandler_Flush(void* clientData)
    {
        try
        {
            System.IO.Stream stream = Util_FileHandlerStream(clientData);
            lock (stream)
            {
                stream.Flush();
            }

            return 0;
        }
        catch (Exception)
        {
            return -8;
        }
    }

    internal static int Util_FileHandler_Truncate(void* clientData, long size)
    {
        try
        {
            System.IO.Stream stream = Util_FileHandlerStream(clientData);
            lock (stream)
            {
                stream.SetLength(size);
            }

            return 0;
        }
        catch (Exception)
        {
            return -8;
        }
    }

    // ---- icon provider: the engine's callbacks reach the AnnotIconProvider's delegates ----
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int IconInfoCallback(void* clientData, _FSCRT_BSTR* idName, uint* version);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int IconQueryCallback(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, int* result);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int IconGetCallback(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, uint color, void** pathData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int IconShadingCallback(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, uint referenceColor, int shadingIndex, uint* firstColor, uint* secondColor);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)] internal delegate int IconSizeCallback(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, float* width, float* height);

    private static readonly ReleaseCallback s_iconRelease = Util_IconProvider_Release;
    private static readonly IconInfoCallback s_iconInfo = Util_IconProvider_GetInfo;
    private static readonly IconQueryCallback s_iconHasIcon = Util_IconProvider_HasIcon;
    private static readonly IconQueryCallback s_iconCanChangeColor = Util_IconProvider_CanChangeColor;
    private static readonly IconGetCallback s_iconGetIcon = Util_IconProvider_GetIcon;
    private static readonly IconShadingCallback s_iconShading = Util_IconProvider_SetShadingColor;
    private static readonly IconSizeCallback s_iconSize = Util_IconProvider_GetDisplaySize;

    // The key under which the library keeps the current icon provider.
    internal static long PrivateDataKey = 0x49434F4E;

    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FSCRT_Library_SetPrivateData(void* key, void* data, void* freeCallback);

    internal static int FSCRT_Library_SetPrivateData(long key, CFSPDFIconProvider* provider, long unused)
    {
        return FSCRT_Library_SetPrivateData((void*)key, provider, (void*)Marshal.GetFunctionPointerForDelegate(s_iconRelease));
    }

    internal static CFSPDFIconProvider* InitIconProvider(CFSPDFIconProvider* a)
    {
        a->gch = 0;
        a->provider.clientData = a;
        a->provider.Release = Marshal.GetFunctionPointerForDelegate(s_iconRelease);
        a->provider.GetProviderInfo = Marshal.GetFunctionPointerForDelegate(s_iconInfo);
        a->provider.HasIcon = Marshal.GetFunctionPointerForDelegate(s_iconHasIcon);
        a->provider.CanChangeColor = Marshal.GetFunctionPointerForDelegate(s_iconCanChangeColor);
        a->provider.GetIcon = Marshal.GetFunctionPointerForDelegate(s_iconGetIcon);
        a->provider.SetShadingColor = Marshal.GetFunctionPointerForDelegate(s_iconShading);
        a->provider.GetDisplaySize = Marshal.GetFunctionPointerForDelegate(s_iconSize);
        return a;
    }

    internal static void AttachIconProvider(CFSPDFIconProvider* a, Evviria.PDF.Annotations.AnnotIconProvider iconProvider)
    {
        if (null != a)
        {
            a->gch = GCHandle.ToIntPtr(GCHandle.Alloc(iconProvider)).ToInt64();
        }
    }

    private static Evviria.PDF.Annotations.AnnotIconProvider Util_IconProvider(void* clientData)
    {
        return (Evviria.PDF.Annotations.AnnotIconProvider)Util_GetTarget(((CFSPDFIconProvider*)clientData)->gch);
    }

    private static Evviria.PDF.Annotations.AnnotType Util_IconAnnotType(_FSCRT_BSTR* annotType)
    {
        string name = Util_Transform2String(*annotType);
        foreach (Evviria.PDF.Annotations.AnnotType t in Enum.GetValues(typeof(Evviria.PDF.Annotations.AnnotType)))
        {
            if (name == Util_Transform2GSDK_AnnotType(t))
            {
                return t;
            }
        }

        return Evviria.PDF.Annotations.AnnotType.Unknown;
    }

    internal static void Util_IconProvider_Release(void* clientData)
    {
        if (null == clientData)
        {
            return;
        }

        CFSPDFIconProvider* a = (CFSPDFIconProvider*)clientData;
        if (0 != a->gch)
        {
            Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
            provider.ReleaseFunc(provider.ClientData);
        }

        Util_FreeTargetHandle(&a->gch);
        delete(a);
    }

    internal static int Util_IconProvider_GetInfo(void* clientData, _FSCRT_BSTR* idName, uint* version)
    {
        Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
        Evviria.PDF.Annotations.IconProviderInfo info = provider.GetInfoFunc(provider.ClientData);
        if (null == info)
        {
            return -1;
        }

        Util_Transform2BStr(info.IDName ?? "", idName);
        *version = info.Version;
        return 0;
    }

    internal static int Util_IconProvider_HasIcon(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, int* result)
    {
        Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
        *result = provider.HasIconFunc(provider.ClientData, Util_IconAnnotType(annotType), Util_Transform2String(*iconName)) ? 1 : 0;
        return 0;
    }

    internal static int Util_IconProvider_CanChangeColor(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, int* result)
    {
        Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
        *result = provider.CanChangeColorFunc(provider.ClientData, Util_IconAnnotType(annotType), Util_Transform2String(*iconName)) ? 1 : 0;
        return 0;
    }

    // An Evviria.PDFPath holds no engine path data, so the icon cannot be handed to the engine.
    internal static int Util_IconProvider_GetIcon(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, uint color, void** pathData)
    {
        Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
        Evviria.PDFPath path = provider.GetIconFunc(provider.ClientData, Util_IconAnnotType(annotType), Util_Transform2String(*iconName), color);
        *pathData = null;
        return (null == path) ? -1 : -16;
    }

    internal static int Util_IconProvider_SetShadingColor(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, uint referenceColor, int shadingIndex, uint* firstColor, uint* secondColor)
    {
        Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
        Evviria.PDF.Annotations.ShadingColor shading = provider.SetShadingColorFunc(provider.ClientData, Util_IconAnnotType(annotType), Util_Transform2String(*iconName), referenceColor, shadingIndex);
        if (null == shading)
        {
            return -1;
        }

        *firstColor = shading.FirstColor;
        *secondColor = shading.SecondColor;
        return 0;
    }

    internal static int Util_IconProvider_GetDisplaySize(void* clientData, _FSCRT_BSTR* annotType, _FSCRT_BSTR* iconName, float* width, float* height)
    {
        Evviria.PDF.Annotations.AnnotIconProvider provider = Util_IconProvider(clientData);
        Evviria.PointF size = provider.GetDisplaySizeFunc(provider.ClientData, Util_IconAnnotType(annotType), Util_Transform2String(*iconName));
        if (null == size)
        {
            return -1;
        }

        *width = size.X;
        *height = size.Y;
        return 0;
    }
}
