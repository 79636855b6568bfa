// Holders that Module1's utility methods use through pointers: the slots keep a GCHandle (the gcroot<>
// of the original mixed-mode build) in their first 8 bytes; BStrHandle has the layout of _FSCRT_BSTR;
// the CFS* objects keep a GCHandle to their managed target (the icon provider after its engine callbacks).
internal unsafe struct BStrHandle { public sbyte* str; public uint len; }
internal struct IconProviderSlot { public long h; }
internal struct FileInfoSlot { public long h; }
internal struct FileStreamSlot { public long h; }
internal struct PathListSlot { public long h; }
internal struct SignatureHandlerSlot { public long h; }
internal struct ObjectSlot { public long h; }
internal struct ByteArraySlot { public long h; }
internal struct ErrorMessageSlot { public long h; }
internal struct PauseSlot { public long h; }
internal struct CFS_FileHandler { public long gch; }
internal struct CFSBitmap { public long gch; }
internal struct CFSPDFIconProvider { public _FSPDF_ICONPROVIDER provider; public long gch; }
internal struct CFSPDFPath { public long gch; }
internal struct CFSPDFSignatureHandler { public long gch; }

internal static class NintCompat
{
    // nint.ToPointer() as the original compiler saw it (IntPtr.ToPointer on net48).
    internal static unsafe void* ToPointer(this nint v) => (void*)v;
}

// The other names under which Evviria's classes reach Module1's statics.
namespace Import { internal class Function : Module1 { } }
internal class Globals : Module1 { }
