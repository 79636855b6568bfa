#pragma warning disable 0162
#pragma warning disable 0169
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0626

internal unsafe partial class Module1
{
#if EVV_CXX_RUNTIME // C++/CLI module lifetime, MSVC CRT/EH and STL internals: nothing outside this region calls them
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Lifetime.Progress.State ParseProgressState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool IsInitialized;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Lifetime.Progress.State LoadProgressState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Lifetime.Progress.State SaveProgressState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ExitHandled;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ProcessExitPending;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Lifetime.Progress.State RenderProgressState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int LockDepth;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* StoredValueHandle;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static std._Fac_tidy_reg_t FacetTidyRegistration;
#endif

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* DecodePointer(void* Ptr);

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* _encoded_null();

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* EncodePointer(void* Ptr);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "malloc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* AllocateNative(ulong p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_IsGrouped(_FSCRT_ANNOT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetFlags(_FSCRT_ANNOT* p0, uint* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetLeaderLineExtension(_FSCRT_ANNOT* p0, float p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetAction(_FSCRT_ANNOT* p0, int p1, int p2, _FSPDF_ACTIONDATA* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetColor(_FSCRT_ANNOT* p0, int p1, uint* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetQuadPoints(_FSCRT_ANNOT* p0, _FSCRT_QUADPOINTSF* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetInkList(_FSCRT_ANNOT* p0, _FSCRT_PATHDATA* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetGroupElements(_FSCRT_ANNOT* p0, _FSCRT_ANNOT** p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_Release(_FSCRT_PATHDATA* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetAlignment(_FSCRT_ANNOT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetGroupHeader(_FSCRT_ANNOT* p0, _FSCRT_ANNOT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_Add(_FSCRT_PAGE* p0, _FSCRT_RECTF* p1, _FSCRT_BSTR* p2, _FSCRT_BSTR* p3, int p4, _FSCRT_ANNOT** p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetLineEndingStyles(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1, _FSCRT_BSTR* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetModifiedDateTime(_FSCRT_ANNOT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_AddState(_FSCRT_ANNOT* p0, int p1, int p2, _FSCRT_ANNOT** p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetLeaderLineLength(_FSCRT_ANNOT* p0, float* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_InsertReply(_FSCRT_ANNOT* p0, int p1, _FSCRT_ANNOT** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_Move(_FSCRT_ANNOT* p0, _FSCRT_RECTF* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetStateAnnot(_FSCRT_ANNOT* p0, int p1, int p2, _FSCRT_ANNOT** p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetLeaderLineExtension(_FSCRT_ANNOT* p0, float* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_RemoveAllStates(_FSCRT_ANNOT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetAlignment(_FSCRT_ANNOT* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetHighlightingMode(_FSCRT_ANNOT* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Annot_GetPage(_FSCRT_ANNOT* p0, _FSCRT_PAGE** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetReply(_FSCRT_ANNOT* p0, int p1, _FSCRT_ANNOT** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_ActionData_Clear(_FSPDF_ACTIONDATA* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetAction(_FSCRT_ANNOT* p0, int p1, int p2, _FSPDF_ACTIONDATA* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Memory_Alloc(uint p0, void** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetIndex(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetLeaderLineOffset(_FSCRT_ANNOT* p0, float p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_BStr_Clear(_FSCRT_BSTR* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetDefaultAppearance(_FSCRT_ANNOT* p0, _FSPDF_DEFAULTAPPEARANCE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetPopup(_FSCRT_ANNOT* p0, _FSCRT_ANNOT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_RemoveAllReplies(_FSCRT_ANNOT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_Clear(_FSCRT_PATHDATA* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_RemoveAllActions(_FSCRT_ANNOT* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_CountStateAnnots(_FSCRT_ANNOT* p0, int p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetLeaderLineOffset(_FSCRT_ANNOT* p0, float* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetIconProvider(_FSPDF_ICONPROVIDER* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetColor(_FSCRT_ANNOT* p0, int p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetQuadPoints(_FSCRT_ANNOT* p0, _FSCRT_QUADPOINTSF* p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetLinePosition(_FSCRT_ANNOT* p0, float p1, float p2, float p3, float p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_BStr_Init(_FSCRT_BSTR* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_ActionData_Init(_FSPDF_ACTIONDATA* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_Create(_FSCRT_PATHDATA** p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetLinePosition(_FSCRT_ANNOT* p0, float* p1, float* p2, float* p3, float* p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetVertices(_FSCRT_ANNOT* p0, float* p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_CheckAnnotFeature(_FSCRT_BSTR* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetCalloutLinePoints(_FSCRT_ANNOT* p0, float p1, float p2, float p3, float p4, float p5, float p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetCreationDateTime(_FSCRT_ANNOT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetOpenStatus(_FSCRT_ANNOT* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_InsertAction(_FSCRT_ANNOT* p0, int p1, int p2, _FSPDF_ACTIONDATA* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetAttachment(_FSCRT_ANNOT* p0, _FSPDF_ATTACHMENT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetBorder(_FSCRT_ANNOT* p0, _FSPDF_ANNOTBORDER* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetLineEndingStyles(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1, _FSCRT_BSTR* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetRect(_FSCRT_ANNOT* p0, _FSCRT_RECTF* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetCreationDateTime(_FSCRT_ANNOT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetOpacity(_FSCRT_ANNOT* p0, float* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetAttachment(_FSCRT_ANNOT* p0, _FSPDF_ATTACHMENT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetBorder(_FSCRT_ANNOT* p0, _FSPDF_ANNOTBORDER* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetOpenStatus(_FSCRT_ANNOT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_ResetAppearance(_FSCRT_ANNOT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetState(_FSCRT_ANNOT* p0, int* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetVertices(_FSCRT_ANNOT* p0, float* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetState(_FSCRT_ANNOT* p0, int p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetModifiedDateTime(_FSCRT_ANNOT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_GetSize(_FSCRT_PAGE* p0, float* p1, float* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetCalloutLinePoints(_FSCRT_ANNOT* p0, float* p1, float* p2, float* p3, float* p4, float* p5, float* p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("libc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int strncmp(sbyte* p0, sbyte* p1, ulong p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_RemoveReply(_FSCRT_ANNOT* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetIntent(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_RemoveAction(_FSCRT_ANNOT* p0, int p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_CountActions(_FSCRT_ANNOT* p0, int p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetOpacity(_FSCRT_ANNOT* p0, float p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetInkList(_FSCRT_ANNOT* p0, _FSCRT_PATHDATA** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetDefaultAppearance(_FSCRT_ANNOT* p0, _FSPDF_DEFAULTAPPEARANCE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void FSCRT_Memory_Free(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetType(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_CountReplies(_FSCRT_ANNOT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetFlags(_FSCRT_ANNOT* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetStampWithBitmap(_FSCRT_ANNOT* p0, _FSCRT_BITMAP* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_Ungroup(_FSCRT_ANNOT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_Remove(_FSCRT_ANNOT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetHighlightingMode(_FSCRT_ANNOT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetPopup(_FSCRT_ANNOT* p0, _FSCRT_ANNOT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetLeaderLineLength(_FSCRT_ANNOT* p0, float p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_GetCreationDateTime(_FSPDF_ATTACHMENT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_GetDescription(_FSPDF_ATTACHMENT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_SetDescription(_FSPDF_ATTACHMENT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_GetData(_FSPDF_ATTACHMENT* p0, int p1, _FSCRT_FILE** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_File_Release(_FSCRT_FILE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_GetSize(_FSPDF_ATTACHMENT* p0, _FSCRT_FILESIZE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_GetFileName(_FSPDF_ATTACHMENT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_SetFileName(_FSPDF_ATTACHMENT* p0, _FSCRT_BSTR* p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_File_Read(_FSCRT_FILE* p0, void* p1, _FSCRT_FILESIZE* p2, _FSCRT_FILESIZE* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_GetModifiedDateTime(_FSPDF_ATTACHMENT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkData_Clear(_FSPDF_BOOKMARKDATA_* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_GetFirstChild(_FSPDF_BOOKMARK* p0, _FSPDF_BOOKMARK** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_GetData(_FSPDF_BOOKMARK* p0, _FSPDF_BOOKMARKDATA_* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_GetDest(_FSPDF_BOOKMARK* p0, _FSPDF_DESTDATA* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_GetNextSibling(_FSPDF_BOOKMARK* p0, _FSPDF_BOOKMARK** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_GetAction(_FSPDF_BOOKMARK* p0, int p1, _FSPDF_ACTIONDATA* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_CountActions(_FSPDF_BOOKMARK* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_ActionData_ClearWithOption(_FSPDF_ACTIONDATA* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachments_RemoveAttachment(_FSPDF_ATTACHMENTS* p0, _FSPDF_ATTACHMENT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_SetCreationDateTime(_FSPDF_ATTACHMENT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_GetSignature(_FSCRT_DOCUMENT* p0, int p1, _FSPDF_SIGNATURE** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_Find(_FSPDF_BOOKMARK* p0, _FSCRT_BSTR* p1, uint p2, _FSPDF_BOOKMARK** p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachments_Release(_FSPDF_ATTACHMENTS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_StartParse(_FSCRT_PAGE* p0, uint p1, _FSCRT_PROGRESS** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_Release(_FSCRT_DOCUMENT* p0, _FSPDF_ATTACHMENT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_SetModifiedDateTime(_FSPDF_ATTACHMENT* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_StartSaveToFile(_FSCRT_DOCUMENT* p0, _FSCRT_FILE* p1, int p2, _FSCRT_PROGRESS** p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_File_CreateFromFileName(_FSCRT_BSTR* p0, uint p1, _FSCRT_FILE** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_SetFile(_FSPDF_ATTACHMENT* p0, _FSCRT_FILE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Progress_Release(_FSCRT_PROGRESS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachment_Create(_FSCRT_DOCUMENT* p0, _FSPDF_ATTACHMENT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_BookmarkEX_GetRoot(_FSCRT_DOCUMENT* p0, _FSPDF_BOOKMARK** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Document_GetPageInfo(_FSCRT_DOCUMENT* p0, int p1, float* p2, float* p3, int* p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_Add(_FSCRT_PAGE* p0, _FSCRT_RECTF* p1, _FSPDF_SIGNATURE** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_GetPage(_FSCRT_DOCUMENT* p0, int p1, _FSCRT_PAGE** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Progress_Continue(_FSCRT_PROGRESS* p0, _FSCRT_PAUSEHANDLER* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_LoadAnnots(_FSCRT_PAGE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Page_GetDocument(_FSCRT_PAGE* p0, _FSCRT_DOCUMENT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetDoc(_FSPDF_SIGNATURE* p0, _FSCRT_DOCUMENT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_LoadAttachments(_FSCRT_DOCUMENT* p0, _FSPDF_ATTACHMENTS** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachments_GetAttachment(_FSPDF_ATTACHMENTS* p0, int p1, _FSPDF_ATTACHMENT** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_Remove(_FSPDF_SIGNATURE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_Close(_FSCRT_DOCUMENT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_File_Create(_FSCRT_FILEHANDLER* p0, _FSCRT_FILE** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_CountSignatures(_FSCRT_DOCUMENT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_StartLoadWithFlag(_FSCRT_FILE* p0, _FSCRT_BSTR* p1, uint p2, _FSCRT_DOCUMENT** p3, _FSCRT_PROGRESS** p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachments_InsertAttachment(_FSPDF_ATTACHMENTS* p0, int p1, _FSPDF_ATTACHMENT* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Attachments_CountAttachment(_FSPDF_ATTACHMENTS* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Doc_CountPages(_FSCRT_DOCUMENT* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetDefaultContentsLength(_FSPDF_SIGNATURE* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_InitValue(_FSPDF_SIGNATURE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetAtPos(_FSCRT_PAGE* p0, _FSCRT_BSTR* p1, float p2, float p3, float p4, _FSCRT_ANNOT** p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Renderer_Release(_FSCRT_RENDERER* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_GetLineBuffer(_FSCRT_BITMAP* p0, int p1, void** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_Release(_FSCRT_BITMAP* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetAtPos(_FSCRT_PAGE* p0, float p1, float p2, float p3, _FSPDF_SIGNATURE** p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Renderer_SetFlags(_FSCRT_RENDERER* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_FillRect(_FSCRT_BITMAP* p0, uint p1, _FSCRT_RECT* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_GetBitmapInfo(_FSCRT_BITMAP* p0, _FSCRT_BITMAPINFO* p1, uint* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_RenderContext_Create(_FSPDF_RENDERCONTEXT** p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_RenderContext_Release(_FSPDF_RENDERCONTEXT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_RenderContext_StartPage(_FSPDF_RENDERCONTEXT* p0, _FSCRT_RENDERER* p1, _FSCRT_PAGE* p2, int p3, _FSCRT_PROGRESS** p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetCount(_FSCRT_PAGE* p0, _FSCRT_BSTR* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_RenderContext_SetFlags(_FSPDF_RENDERCONTEXT* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_UnloadAnnots(_FSCRT_PAGE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_GetRotation(_FSCRT_PAGE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_Clear(_FSCRT_PAGE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Renderer_CreateOnBitmap(_FSCRT_BITMAP* p0, _FSCRT_RENDERER** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_Get(_FSCRT_PAGE* p0, _FSCRT_BSTR* p1, int p2, _FSCRT_ANNOT** p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_ExtractLinks(_FSPDF_TEXTPAGE* p0, _FSPDF_TEXTLINK** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_Create(int p0, int p1, int p2, void* p3, int p4, _FSCRT_BITMAP** p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_GetBox(_FSCRT_PAGE* p0, int p1, _FSCRT_RECTF* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_GetLineStride(_FSCRT_BITMAP* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_RenderContext_SetMatrix(_FSPDF_RENDERCONTEXT* p0, _FSCRT_MATRIX* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Bitmap_GetSize(_FSCRT_BITMAP* p0, int* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_GetIndex(_FSCRT_PAGE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Page_GetMatrix(_FSCRT_PAGE* p0, int p1, int p2, int p3, int p4, int p5, _FSCRT_MATRIX* p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetGroup(_FSCRT_ANNOT** p0, int p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_LoadWithOption(_FSCRT_PAGE* p0, int p1, _FSPDF_TEXTPAGE** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_StartSign(_FSPDF_SIGNATURE* p0, _FSCRT_FILE* p1, _FSCRT_PROGRESS** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetAppearanceFlags(_FSPDF_SIGNATURE* p0, uint* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_StartVerify(_FSPDF_SIGNATURE* p0, _FSCRT_PROGRESS** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetDateTime(_FSPDF_SIGNATURE* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetPageIndex(_FSPDF_SIGNATURE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetSigner(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetLocation(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetCertChain(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetCert(_FSPDF_SIGNATURE* p0, int p1, _FSCRT_BSTR* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_CountCerts(_FSPDF_SIGNATURE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetText(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetFlags(_FSPDF_SIGNATURE* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_ClearData(_FSPDF_SIGNATURE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_HasValueDictionary(_FSPDF_SIGNATURE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetReason(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetBitmap(_FSPDF_SIGNATURE* p0, _FSCRT_BITMAP* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetSubFilter(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetDistinguishedName(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetFilter(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Library_GetPrivateData(void* p0, void** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_IsSigned(_FSPDF_SIGNATURE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetDateTime(_FSPDF_SIGNATURE* p0, _FSCRT_DATETIMEZONE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_ResetAppearance(_FSPDF_SIGNATURE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetState(_FSPDF_SIGNATURE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetFlags(_FSPDF_SIGNATURE* p0, uint* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetContactInfo(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_SetAppearanceFlags(_FSPDF_SIGNATURE* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextLink_GetSelection(_FSPDF_TEXTLINK* p0, int p1, _FSPDF_TEXTSELECTION** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_CountPieces(_FSPDF_TEXTSELECTION* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSearch_GetSelection(_FSPDF_TEXTSEARCH* p0, _FSPDF_TEXTSELECTION** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_GetBBox(_FSPDF_TEXTSELECTION* p0, _FSCRT_RECTF* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_CountChars(_FSPDF_TEXTPAGE* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSearch_FindPrev(_FSPDF_TEXTSEARCH* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_GetPieceRect(_FSPDF_TEXTSELECTION* p0, int p1, _FSCRT_RECTF* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_GetChars(_FSPDF_TEXTPAGE* p0, int p1, int p2, _FSCRT_BSTR* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_SelectByRange(_FSPDF_TEXTPAGE* p0, int p1, int p2, _FSPDF_TEXTSELECTION** p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextLink_Release(_FSPDF_TEXTLINK* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_StartSearch(_FSPDF_TEXTPAGE* p0, _FSCRT_BSTR* p1, uint p2, int p3, _FSPDF_TEXTSEARCH** p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_GetCharIndexAtPos(_FSPDF_TEXTPAGE* p0, float p1, float p2, float p3, int* p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSearch_Release(_FSPDF_TEXTSEARCH* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_GetCharInfo(_FSPDF_TEXTPAGE* p0, int p1, _TEXTPAGE_CHARINFO_* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_SelectByRectangle(_FSPDF_TEXTPAGE* p0, _FSCRT_RECTF* p1, _FSPDF_TEXTSELECTION** p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_Release(_FSPDF_TEXTSELECTION* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_GetPieceCharRange(_FSPDF_TEXTSELECTION* p0, int p1, int* p2, int* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_Release(_FSPDF_TEXTPAGE* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_GetChars(_FSPDF_TEXTSELECTION* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextLink_CountLinks(_FSPDF_TEXTLINK* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextLink_GetLink(_FSPDF_TEXTLINK* p0, int p1, _FSCRT_BSTR* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSelection_GetPieceRotation(_FSPDF_TEXTSELECTION* p0, int p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextSearch_FindNext(_FSPDF_TEXTSEARCH* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_TextPage_GetUnicode(_FSPDF_TEXTPAGE* p0, int p1, uint* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PDFModule_Initialize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Font_GetName(_FSCRT_FONT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PDFModule_Finalize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_RegisterHandler(_FSCRT_BSTR* p0, _FSCRT_BSTR* p1, _FSPDF_SIGNATUREHANDLER* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Font_Release(_FSCRT_FONT* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Font_Create(_FSCRT_BSTR* p0, uint p1, int p2, int p3, _FSCRT_FONT** p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Font_CreateStandard(int p0, _FSCRT_FONT** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_License_UnlockLibrary(_FSCRT_BSTR* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_License_GetType(int* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Library_LoadSystemFonts();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Library_CreateDefaultMgr();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Matrix_TransformPointF(_FSCRT_MATRIX* p0, float* p1, float* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void FSCRT_Library_DestroyMgr();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Matrix_TransformRectF(_FSCRT_MATRIX* p0, _FSCRT_RECTF* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_Matrix_GetReverse(_FSCRT_MATRIX* p0, _FSCRT_MATRIX* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_GetPoint(_FSCRT_PATHDATA* p0, int p1, float* p2, float* p3, int* p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetFilter(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetTitle(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_CountPoints(_FSCRT_PATHDATA* p0, int* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetSubFilter(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetContents(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetContactInfo(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_UTF8_FromUTF16LE(_FSCRT_BSTR* p0, ushort* p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetIconName(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetSubject(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetSigner(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_File_SetRange(_FSCRT_FILE* p0, _FSCRT_FILESIZE* p1, _FSCRT_FILESIZE* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetIconName(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_CloseFigure(_FSCRT_PATHDATA* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetContents(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetTitle(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetName(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_BStr_Set(_FSCRT_BSTR* p0, sbyte* p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetTimeZoneInformation(_TIME_ZONE_INFORMATION* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetSubject(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_AddPointsCount(_FSCRT_PATHDATA* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetLocation(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetReason(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_SetPoint(_FSCRT_PATHDATA* p0, int p1, float p2, float p3, int p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_LineTo(_FSCRT_PATHDATA* p0, float p1, float p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_SetIntent(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetDistinguishedName(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_CubicBezierTo(_FSCRT_PATHDATA* p0, float p1, float p2, float p3, float p4, float p5, float p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_PathData_MoveTo(_FSCRT_PATHDATA* p0, float p1, float p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_File_GetSize(_FSCRT_FILE* p0, _FSCRT_FILESIZE* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSCRT_UTF8_ToUTF16LE(_FSCRT_BSTR* p0, ushort* p1, uint* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Annot_GetName(_FSCRT_ANNOT* p0, _FSCRT_BSTR* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("FSDKDLL.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int FSPDF_Signature_GetText(_FSPDF_SIGNATURE* p0, _FSCRT_BSTR* p1);

#if EVV_CXX_RUNTIME // C++/CLI module lifetime, MSVC CRT/EH and STL internals: nothing outside this region calls them
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseLocaleFacet(std.locale.facet* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern std.locale.facet* AddRefLocaleFacet(std.locale.facet* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxDetectRethrow(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyExceptionPtr(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* memmove(void* p0, void* p1, ulong p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __ExceptionPtrCopy(void* p0, void* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void RaiseRuntimeErrorMessage(sbyte* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void LockFacetRegistry(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void UnlockFacetRegistry(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowOutOfRange(sbyte* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern std.exception* ConstructException(std.exception* p0, std.exception* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern std.exception* ConstructException(std.exception* p0, sbyte** p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyException(std.exception* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* memcpy(void* p0, void* p1, ulong p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
#endif

    internal static BStrHandle* InitBStrFromString(BStrHandle* a, string str)
    {
        FSCRT_BStr_Init((_FSCRT_BSTR*)a);
        if (null != str)
        {
            Util_Transform2BStr(str, (_FSCRT_BSTR*)a);
        }

        return a;
    }

    internal static void ClearBStr(BStrHandle* a)
    {
        FSCRT_BStr_Clear((_FSCRT_BSTR*)a);
    }

    internal static int Util_TransformMacros2GSDK_StateModel(int stateType)
    {
        if (1 == stateType)
        {
            return 0;
        }
        else if (2 == stateType)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    internal static int Util_GetStateModelByState(Evviria.PDF.Annotations.State state)
    {
        switch (state)
        {
            case Evviria.PDF.Annotations.State.Marked:
            case Evviria.PDF.Annotations.State.Unmarked:
                return 0;
            case Evviria.PDF.Annotations.State.Accepted:
            case Evviria.PDF.Annotations.State.Rejected:
            case Evviria.PDF.Annotations.State.Cancelled:
            case Evviria.PDF.Annotations.State.Completed:
            case Evviria.PDF.Annotations.State.None:
                return 1;
            default:
                return -1;
        }
    }

    internal static int Util_TransformMacros2GSDK_State(Evviria.PDF.Annotations.State state)
    {
        switch (state)
        {
            case Evviria.PDF.Annotations.State.Marked:
                return 0;
            case Evviria.PDF.Annotations.State.Unmarked:
                return 1;
            case Evviria.PDF.Annotations.State.Accepted:
                return 0;
            case Evviria.PDF.Annotations.State.Rejected:
                return 1;
            case Evviria.PDF.Annotations.State.Cancelled:
                return 2;
            case Evviria.PDF.Annotations.State.Completed:
                return 3;
            case Evviria.PDF.Annotations.State.None:
                return 4;
            default:
                return -1;
        }
    }

    internal static Evviria.PDF.Annotations.State Util_TransformMacrosFromGSDK_State(int iStateModel, int iStateValue)
    {
        if (0 == iStateModel)
        {
            if (0 == iStateValue)
            {
                return Evviria.PDF.Annotations.State.Marked;
            }
            else if (1 == iStateValue)
            {
                return Evviria.PDF.Annotations.State.Unmarked;
            }
        }
        else if (1 == iStateModel)
        {
            switch (iStateValue)
            {
                case 0:
                    return Evviria.PDF.Annotations.State.Accepted;
                case 1:
                    return Evviria.PDF.Annotations.State.Rejected;
                case 2:
                    return Evviria.PDF.Annotations.State.Cancelled;
                case 3:
                    return Evviria.PDF.Annotations.State.Completed;
                case 4:
                    return Evviria.PDF.Annotations.State.None;
                default:
                    break;
            }
        }

        return Evviria.PDF.Annotations.State.Undefined;
    }

    internal static string Util_Transform2GSDK_AnnotType(Evviria.PDF.Annotations.AnnotType annotType)
    {
        string type = null;
        switch (annotType)
        {
            case Evviria.PDF.Annotations.AnnotType.Text:
                type = "Text";
                break;
            case Evviria.PDF.Annotations.AnnotType.FreeText:
                type = "FreeText";
                break;
            case Evviria.PDF.Annotations.AnnotType.Line:
                type = "Line";
                break;
            case Evviria.PDF.Annotations.AnnotType.Square:
                type = "Square";
                break;
            case Evviria.PDF.Annotations.AnnotType.Circle:
                type = "Circle";
                break;
            case Evviria.PDF.Annotations.AnnotType.Highlight:
                type = "Highlight";
                break;
            case Evviria.PDF.Annotations.AnnotType.Underline:
                type = "Underline";
                break;
            case Evviria.PDF.Annotations.AnnotType.StrikeOut:
                type = "StrikeOut";
                break;
            case Evviria.PDF.Annotations.AnnotType.Stamp:
                type = "Stamp";
                break;
            case Evviria.PDF.Annotations.AnnotType.Ink:
                type = "Ink";
                break;
            case Evviria.PDF.Annotations.AnnotType.Popup:
                type = "Popup";
                break;
            case Evviria.PDF.Annotations.AnnotType.Link:
                type = "Link";
                break;
            case Evviria.PDF.Annotations.AnnotType.Polygon:
                type = "Polygon";
                break;
            case Evviria.PDF.Annotations.AnnotType.PolyLine:
                type = "PolyLine";
                break;
            case Evviria.PDF.Annotations.AnnotType.Squiggly:
                type = "Squiggly";
                break;
            case Evviria.PDF.Annotations.AnnotType.Caret:
                type = "Caret";
                break;
            case Evviria.PDF.Annotations.AnnotType.FileAttachment:
                type = "FileAttachment";
                break;
            case Evviria.PDF.Annotations.AnnotType.Widget:
                type = "Widget";
                break;
            case Evviria.PDF.Annotations.AnnotType.Watermark:
                type = "Watermark";
                break;
            case Evviria.PDF.Annotations.AnnotType.PSInk:
                type = "PSInk";
                break;
            case Evviria.PDF.Annotations.AnnotType.Sound:
                type = "Sound";
                break;
            case Evviria.PDF.Annotations.AnnotType.Movie:
                type = "Movie";
                break;
            case Evviria.PDF.Annotations.AnnotType.Screen:
                type = "Screen";
                break;
            case Evviria.PDF.Annotations.AnnotType.PrinterMark:
                type = "PrinterMark";
                break;
            case Evviria.PDF.Annotations.AnnotType.TrapNet:
                type = "TrapNet";
                break;
            case Evviria.PDF.Annotations.AnnotType.ThreeD:
                type = "3D";
                break;
            default:
                break;
        }

        return type;
    }

    internal static unsafe int Util_IsMarkupAnnot(_FSCRT_ANNOT* annot, int bJudgeSupportPopup, int bNeedSetLastError)
    {
        int bMarkup = 0;
        if (null != annot)
        {
            bMarkup = Util_IsMarkupAnnot(FSPDF_AnnotUtil_GetType(annot, bNeedSetLastError), bJudgeSupportPopup);
        }

        return bMarkup;
    }

    internal static int Util_CheckValid_LineEndingStyle(string endingStyle)
    {
        int bValid = 1;
        if ("None" != endingStyle &&
            "Square" != endingStyle &&
            "Circle" != endingStyle &&
            "Diamond" != endingStyle &&
            "OpenArrow" != endingStyle &&
            "ClosedArrow" != endingStyle &&
            "Butt" != endingStyle &&
            "ROpenArrow" != endingStyle &&
            "RClosedArrow" != endingStyle &&
            "Slash" != endingStyle)
        {
            bValid = 0;
        }

        return bValid;
    }

    internal static unsafe void FSPDF_AnnotUtil_SetFlags(long annotPointer, uint flags)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetFlags((_FSCRT_ANNOT*)annotPointer, flags));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetOpacity(long annotPointer, float opacity)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetOpacity((_FSCRT_ANNOT*)annotPointer, opacity));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FSPDF_AnnotUtil_RemoveAllStates(long annotPointer)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_RemoveAllStates((_FSCRT_ANNOT*)annotPointer);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FSPDF_AnnotUtil_RemoveReply(long annotPointer, int index)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_RemoveReply((_FSCRT_ANNOT*)annotPointer, index);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FSPDF_AnnotUtil_RemoveAllReplies(long annotPointer)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_RemoveAllReplies((_FSCRT_ANNOT*)annotPointer);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FSPDF_AnnotUtil_Ungroup(long annotPointer)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_Ungroup((_FSCRT_ANNOT*)annotPointer);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    internal static unsafe void FSPDF_AnnotUtil_SetColor(long annotPointer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bFill, uint color)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetColor((_FSCRT_ANNOT*)annotPointer, (bFill == true) ? 1 : 0, color));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetAlignment(long annotPointer, int alignment)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (0 > alignment ||
                2 < alignment)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetAlignment((_FSCRT_ANNOT*)annotPointer, alignment));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetCalloutLinePoints(long annotPointer, Evviria.PointF point1, Evviria.PointF point2, Evviria.PointF point3)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (0 == Util_IsCalloutFreeText(annotPointer))
        {
            Util_SetErrorCodeFromGSDK(-16);
            return;
        }
        else if (null == point1 || null == point2)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        float specPoint3X = (null != point3) ? point3.X : point2.X;
        float specPoint3Y = (null != point3) ? point3.Y : point2.Y;

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetCalloutLinePoints(
                                    (_FSCRT_ANNOT*)annotPointer,
                                    point1.X, point1.Y,
                                    point2.X, point2.Y,
                                    specPoint3X, specPoint3Y));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetLinePosition(long annotPointer, Evviria.PointF startPoint, Evviria.PointF endPoint)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == startPoint || null == endPoint)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetLinePosition((_FSCRT_ANNOT*)annotPointer, startPoint.X, startPoint.Y, endPoint.X, endPoint.Y));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetOpenStatus(long annotPointer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetOpenStatus((_FSCRT_ANNOT*)annotPointer, status == true ? 1 : 0));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetState(long annotPointer, Evviria.PDF.Annotations.State state)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (1 > ((int)state) ||
                7 < ((int)state))
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetState((_FSCRT_ANNOT*)annotPointer,
                                                        Util_GetStateModelByState(state),
                                                        Util_TransformMacros2GSDK_State(state)));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetAttachment(long annotPointer, Evviria.PDF.Attachment attachment)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == attachment || 0L == attachment.pointer)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetAttachment((_FSCRT_ANNOT*)annotPointer, (_FSPDF_ATTACHMENT*)attachment.pointer));
    }

    internal static unsafe void FSPDF_AnnotUtil_SetHighlightingMode(long annotPointer, Evviria.PDF.Annotations.HighlightingMode highlightingMode)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetHighlightingMode((_FSCRT_ANNOT*)annotPointer, (int)highlightingMode));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FSPDF_AnnotUtil_RemoveAction(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger, int index)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_RemoveAction((_FSCRT_ANNOT*)annotPointer, (int)trigger, index);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FSPDF_AnnotUtil_RemoveAllActions(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_RemoveAllActions((_FSCRT_ANNOT*)annotPointer, (int)trigger);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    internal static unsafe void FSPDF_AnnotUtil_SetIconProvider(Evviria.PDF.Annotations.AnnotIconProvider iconProvider)
    {
        if (null == iconProvider ||
            null == iconProvider.ReleaseFunc ||
            null == iconProvider.GetInfoFunc ||
            null == iconProvider.HasIconFunc ||
            null == iconProvider.CanChangeColorFunc ||
            null == iconProvider.GetIconFunc ||
            null == iconProvider.SetShadingColorFunc ||
            null == iconProvider.GetDisplaySizeFunc)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        CFSPDFIconProvider* newProvider = (CFSPDFIconProvider*)AllocateNative(80UL);
        CFSPDFIconProvider* provider = null;
        bool bConstructed = false;
        try
        {
            provider = (null != newProvider) ? InitIconProvider(newProvider) : null;
            bConstructed = true;
        }
        finally
        {
            if (!bConstructed)
            {
                delete(newProvider);
            }
        }

        AttachIconProvider(provider, iconProvider);

        int iRet = -5;
        if (null != provider)
        {
            iRet = FSPDF_Annot_SetIconProvider((_FSPDF_ICONPROVIDER*)provider);
            if (0 == iRet)
            {
                long key = PrivateDataKey;
                iRet = FSCRT_Library_SetPrivateData(key, provider, key);
            }
        }

        Util_SetErrorCodeFromGSDK(iRet);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe IconProviderSlot* CreateIconProviderSlot(IconProviderSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeIconProviderSlot(IconProviderSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe IconProviderSlot* SetIconProviderTarget(IconProviderSlot* a, Evviria.PDF.Annotations.AnnotIconProvider t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Evviria.PDF.Annotations.AnnotIconProvider GetIconProviderTarget(IconProviderSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (Evviria.PDF.Annotations.AnnotIconProvider)v.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Evviria.PDF.Annotations.AnnotIconProvider ReadIconProviderTarget(IconProviderSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (Evviria.PDF.Annotations.AnnotIconProvider)v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe FileInfoSlot* CreateFileInfoSlot(FileInfoSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeFileInfoSlot(FileInfoSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe FileInfoSlot* SetFileInfoTarget(FileInfoSlot* a, System.IO.FileInfo t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.IO.FileInfo GetFileInfoTarget(FileInfoSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (System.IO.FileInfo)v.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.IO.FileInfo ReadFileInfoTarget(FileInfoSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (System.IO.FileInfo)v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe FileStreamSlot* CreateFileStreamSlot(FileStreamSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeFileStreamSlot(FileStreamSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe FileStreamSlot* SetFileStreamTarget(FileStreamSlot* a, System.IO.FileStream t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.IO.FileStream GetFileStreamTarget(FileStreamSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (System.IO.FileStream)v.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.IO.FileStream ReadFileStreamTarget(FileStreamSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (System.IO.FileStream)v.Target;
    }

    internal static unsafe void* ReleaseFileHandler(CFS_FileHandler* a, uint b)
    {
        FileHandlerDestructor(a);

        if (0 != (b & 1U))
        {
            delete(a);
        }

        return a;
    }

    internal static unsafe void* ReleaseBitmap(CFSBitmap* a, uint b)
    {
        BitmapDestructor(a);

        if (0 != (b & 1U))
        {
            delete(a);
        }

        return a;
    }

    internal static unsafe void* ReleaseSignatureHandler(CFSPDFSignatureHandler* a, uint b)
    {
        SignatureHandlerDestructor(a);

        if (0 != (b & 1U))
        {
            delete(a);
        }

        return a;
    }

    internal static int AbsInt(int _X)
    {
        return System.Math.Abs(_X);
    }

    internal static void Util_SetErrorCodeFromGSDK(int gsdkRet)
    {
        switch (gsdkRet)
        {
            case -22:
            case -4:
            case 1:
            case 3:
                gRet = Evviria.ErrorCode.Error;
                break;
            case 2:
                gRet = Evviria.ErrorCode.Success;
                break;
            default:
                gRet = (Evviria.ErrorCode)gsdkRet;
                break;
        }
    }

    internal static unsafe Evviria.PDF.GotoAction transformGotoAction2UWP(_FSPDF_ACTIONDATA_GOTO* actionData)
    {
        return new Evviria.PDF.GotoAction(transformDestination2UWP(*(_FSPDF_DESTDATA*)actionData));
    }

    internal static unsafe Evviria.PDF.ImportDataAction transformImportDataAction2UWP(_FSPDF_ACTIONDATA_IMPORTDATA* actionData)
    {
        Evviria.PDF.Attachment attachment = new Evviria.PDF.Attachment();
        attachment.pointer = *(long*)actionData;

        return new Evviria.PDF.ImportDataAction(attachment);
    }

    internal static unsafe Evviria.PDF.JavascriptAction transformJavascriptAction2UWP(_FSPDF_ACTIONDATA_JAVASCRIPT* actionData)
    {
        return new Evviria.PDF.JavascriptAction(Util_Transform2String(*(_FSCRT_BSTR*)actionData));
    }

    internal static unsafe Evviria.PDF.NamedAction transformNamedAction2UWP(_FSPDF_ACTIONDATA_NAMED* actionData)
    {
        return new Evviria.PDF.NamedAction(Util_Transform2String(*(_FSCRT_BSTR*)actionData));
    }

    internal static int Util_CheckValid_PixelSource(Evviria.PixelSource pixelSource, uint iCheckType)
    {
        if (null == pixelSource)
        {
            return -9;
        }

        if (0 != (iCheckType & 1U))
        {
            if (0 > pixelSource.Width ||
                0 > pixelSource.Height)
            {
                return -9;
            }
        }

        if (0 != (iCheckType & 2U))
        {
            System.Drawing.Imaging.PixelFormat bmpFormat = pixelSource.Format;
            if ((System.Drawing.Imaging.PixelFormat.Format32bppArgb != bmpFormat) &&
                (System.Drawing.Imaging.PixelFormat.Format16bppRgb565 != bmpFormat) &&
                (System.Drawing.Imaging.PixelFormat.Format1bppIndexed != bmpFormat) &&
                (System.Drawing.Imaging.PixelFormat.Format24bppRgb != bmpFormat) &&
                (System.Drawing.Imaging.PixelFormat.Format32bppRgb != bmpFormat))
            {
                return -16;
            }
        }

        if (0 != (iCheckType & 4U))
        {
            if (null == pixelSource.PixelBuffer)
            {
                return -9;
            }
        }

        return 0;
    }

    internal static int Util_TransformMacros2GSDK_BitmapFormat(System.Drawing.Imaging.PixelFormat bmpFormat)
    {
        switch (bmpFormat)
        {
            case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
                return 8;
            case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                return 5;
            case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                return 6;
            case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                return 10;
            case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                return 7;
            default:
                break;
        }

        return 0;
    }

    internal static int Util_CheckValid_PathPoint(Evviria.PathPoint pathPoint)
    {
        if (null != pathPoint)
        {
            if ((2U == pathPoint.Type) ||
                        (6U == pathPoint.Type) ||
                        (4U == pathPoint.Type) ||
                        (3U == pathPoint.Type) ||
                        (5U == pathPoint.Type))
            {
                if ((((0U == (pathPoint.Type & 2U)) || (6U == pathPoint.Type)) &&
                        (0U == (pathPoint.Type & 6U))) ||
                    (pathPoint.Points.Count >= 1))
                {
                    if ((0U == (pathPoint.Type & 4U)) ||
                        (6U == pathPoint.Type) ||
                        (pathPoint.Points.Count >= 3))
                    {
                        return 1;
                    }
                }
            }
        }

        return 0;
    }

    internal static int Util_CheckValid_Destination(Evviria.PDF.Destination destination)
    {
        if (null != destination)
        {
            if ((1 <= (int)destination.ZoomMode) && (8 >= (int)destination.ZoomMode) && (0 <= destination.PageIndex))
            {
                if ((Evviria.PDF.ZoomMode.FitPage == destination.ZoomMode) || (Evviria.PDF.ZoomMode.FitContent == destination.ZoomMode) || (null != destination.Params))
                {
                    int iNeedParamCount = 0;
                    switch (destination.ZoomMode)
                    {
                        case Evviria.PDF.ZoomMode.Custom:
                            iNeedParamCount = 3;
                            break;
                        case Evviria.PDF.ZoomMode.FitPage:
                        case Evviria.PDF.ZoomMode.FitContent:
                            return 1;
                        case Evviria.PDF.ZoomMode.FitWidth:
                        case Evviria.PDF.ZoomMode.FitHeight:
                        case Evviria.PDF.ZoomMode.FitBound:
                        case Evviria.PDF.ZoomMode.FitVisibleWidth:
                            iNeedParamCount = 1;
                            break;
                        case Evviria.PDF.ZoomMode.FitRect:
                            iNeedParamCount = 4;
                            break;
                        default:
                            break;
                    }

                    return (destination.Params.Count >= iNeedParamCount) ?
                            1 : 0;
                }
            }
        }

        return 0;
    }

    internal static unsafe void DestroyPath(CFSPDFPath* a)
    {
        if (null != a)
        {
            PathDestructor(a);
            delete(a);
        }
    }

    internal static unsafe void* ReleasePath(CFSPDFPath* a, uint b)
    {
        PathDestructor(a);

        if (0 != (b & 1U))
        {
            delete(a);
        }

        return a;
    }

    internal static unsafe void ClearPathPoints(CFSPDFPath* a)
    {
        nint opaque = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)opaque;
        System.Collections.Generic.List<Evviria.PathPoint> pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
        pathPointList.Clear();
    }

    internal static unsafe int CountPathPoints(CFSPDFPath* a, int* iCount)
    {
        if (null != iCount)
        {
            *iCount = 0;
            nint opaque = new System.IntPtr(*(long*)a);
            System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)opaque;
            System.Collections.Generic.List<Evviria.PathPoint> pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
            *iCount = pathPointList.Count;

            return 0;
        }

        return -1;
    }

    internal static unsafe Evviria.PathPoint GetPathPoint(CFSPDFPath* a, int index, int* errRet)
    {
        if (null != errRet)
        {
            *errRet = -1;
            nint opaque = new System.IntPtr(*(long*)a);
            System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)opaque;
            System.Collections.Generic.List<Evviria.PathPoint> pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
            int iCount = pathPointList.Count;
            if ((0 <= index) && (index < iCount))
            {
                *errRet = 0;
                opaque = new System.IntPtr(*(long*)a);
                gch = (System.Runtime.InteropServices.GCHandle)opaque;
                pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
                return pathPointList.ToArray()[index];
            }

            *errRet = -14;
            return null;
        }

        return null;
    }

    internal static unsafe int AddPathPoint(CFSPDFPath* a, Evviria.PathPoint newPathPoint)
    {
        if (0 == Util_CheckValid_PathPoint(newPathPoint))
        {
            return -9;
        }

        Evviria.PathPoint tmpPoint = new Evviria.PathPoint(newPathPoint.Type, newPathPoint.Points);

        nint opaque = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)opaque;
        System.Collections.Generic.List<Evviria.PathPoint> pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
        pathPointList.Add(tmpPoint);

        return 0;
    }

    internal static unsafe int RemovePathPoint(CFSPDFPath* a, int index)
    {
        nint opaque = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)opaque;
        System.Collections.Generic.List<Evviria.PathPoint> pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
        int iCount = pathPointList.Count;
        if ((0 <= index) && (index < iCount))
        {
            opaque = new System.IntPtr(*(long*)a);
            gch = (System.Runtime.InteropServices.GCHandle)opaque;
            pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
            pathPointList.RemoveAt(index);
            return 0;
        }

        return -14;
    }

    internal static unsafe int CountPathElements(CFSPDFPath* a, int* iCount)
    {
        if (null != iCount)
        {
            *iCount = 0;

            nint opaque;
            System.Runtime.InteropServices.GCHandle gch;
            opaque = new System.IntPtr(*(long*)a);
            gch = (System.Runtime.InteropServices.GCHandle)opaque;
            System.Collections.Generic.List<Evviria.PathPoint> pathPointList = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
            int pathPointCount = pathPointList.Count;
            opaque = new System.IntPtr(*(long*)a);
            gch = (System.Runtime.InteropServices.GCHandle)opaque;
            System.Collections.Generic.List<Evviria.PathPoint> pathPointList2 = (System.Collections.Generic.List<Evviria.PathPoint>)gch.Target;
            Evviria.PathPoint[] pathPoints = pathPointList2.ToArray();
            int i = 0;

            if (i < pathPointCount)
            {
                int iPointCount;
                uint pointType;

                do
                {
                    pointType = pathPoints[i].Type;
                    if ((0 != (pointType & 4U)) &&
                        (6U != pointType))
                    {
                        iPointCount = 3;
                    }
                    else
                    {
                        iPointCount = 1;
                    }

                    *iCount += iPointCount;
                    ++i;
                }
                while (i < pathPointCount);
            }

            return 0;
        }

        return -9;
    }

    internal static unsafe void Util_Callback_SignatureHandler_Free(void* pData)
    {
        if (null != pData)
        {
            SignatureHandlerDestructor((CFSPDFSignatureHandler*)pData);
            delete(pData);
        }
    }

    internal static unsafe void g_FileHandlerRelease(void* clientData)
    {
        if (null != clientData)
        {
            FileHandlerRelease((CFS_FileHandler*)clientData);
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Evviria.Pause GetPause(PauseSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (Evviria.Pause)v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe PathListSlot* CreatePathListSlot(PathListSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreePathListSlot(PathListSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe PathListSlot* SetPathListTarget(PathListSlot* a, System.Collections.Generic.List<Evviria.PathPoint> t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.List<Evviria.PathPoint> GetPathListTarget(PathListSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (System.Collections.Generic.List<Evviria.PathPoint>)v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe SignatureHandlerSlot* CreateSignatureHandlerSlot(SignatureHandlerSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSignatureHandlerSlot(SignatureHandlerSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe SignatureHandlerSlot* SetSignatureHandlerTarget(SignatureHandlerSlot* a, Evviria.SignatureHandler t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Evviria.SignatureHandler GetSignatureHandlerTarget(SignatureHandlerSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (Evviria.SignatureHandler)v.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Evviria.SignatureHandler ReadSignatureHandlerTarget(SignatureHandlerSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (Evviria.SignatureHandler)v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ObjectSlot* CreateObjectSlot(ObjectSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeObjectSlot(ObjectSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ObjectSlot* SetObjectTarget(ObjectSlot* a, object t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe object GetObjectTarget(ObjectSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return v.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe object ReadObjectTarget(ObjectSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ByteArraySlot* CreateByteArraySlot(ByteArraySlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeByteArraySlot(ByteArraySlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ByteArraySlot* SetByteArrayTarget(ByteArraySlot* a, byte[] t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe byte[] GetByteArrayTarget(ByteArraySlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (byte[])v.Target;
    }

#if EVV_CXX_RUNTIME // C++/CLI module lifetime, MSVC CRT/EH and STL internals: nothing outside this region calls them
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainReasonSet()
    {
        return 0xFFFFFFFF != __native_dllmain_reason;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllProcessAttach()
    {
        return 1 == __native_dllmain_reason;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllProcessDetach()
    {
        return 0 == __native_dllmain_reason;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsVcclritReasonSet()
    {
        return 0xFFFFFFFF != __native_vcclrit_reason;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNativeUnloadPending()
    {
        return ((0xFFFFFFFF == __native_dllmain_reason) || (0xFFFFFFFF != __native_vcclrit_reason)) || ((1 != __native_dllmain_reason) && (0 != __native_dllmain_reason));
    }

    internal static void ThrowHandlerException(System.Exception innerException, System.Exception nestedException)
    {
        throw new Lifetime.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new Lifetime.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new Lifetime.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializer(System.EventHandler handler)
    {
        Lifetime.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepCookieAlive(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsUninitializationRequired()
    {
        return ((IsVtableCleanupRequired() && !VtablesInitialized) || (IsNativeCleanupRequired() && !NativeInitialized && (__enative_startup_state.__eNativeStartupState_uninitialized == __native_startup_state)));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsModuleInitialized()
    {
        return ModuleInitialized;
    }

    internal static void ResetProcessExitPending()
    {
        ProcessExitPending = 0;
    }

    internal static void ResetExitHandled()
    {
        ExitHandled = 0;
    }

    internal static void ResetInitialized()
    {
        IsInitialized = false;
    }

    internal static void ResetParseProgressState()
    {
        ParseProgressState = default(Lifetime.Progress.State);
    }

    internal static void ResetSaveProgressState()
    {
        SaveProgressState = default(Lifetime.Progress.State);
    }

    internal static void ResetRenderProgressState()
    {
        RenderProgressState = default(Lifetime.Progress.State);
    }

    internal static void ResetLoadProgressState()
    {
        LoadProgressState = default(Lifetime.Progress.State);
    }

    [System.Security.SecurityCritical]
    internal static unsafe void ReportDefaultAppDomainFailure(Lifetime.LanguageSupport* a)
    {
        SetIoHandleMessage((ErrorMessageSlot*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultAppDomain();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(Lifetime.LanguageSupport* a)
    {
        SetIoHandleMessage((ErrorMessageSlot*)a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(OnProcessExit);
    }

    [System.Security.SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    [System.Security.SecurityCritical]
    internal static unsafe int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        VtablesInitialized = false;

        if (CrtInitialized)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__eNativeStartupState_uninitialized;
            CrtInitialized = false;
        }

        NativeInitialized = false;
        return 0;
    }

    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void OnProcessExit(object source, System.EventArgs arguments)
    {
        if ((0 != ProcessExitPending) && (0 == System.Threading.Interlocked.Exchange(ref ExitHandled, 1)))
        {
            bool isLastDomain = 0 == System.Threading.Interlocked.Decrement(ref AppDomainCount);
            _app_exit_callback();

            if (isLastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void CleanupAfterFailure(Lifetime.LanguageSupport* a, System.Exception innerException)
    {
        try
        {
            bool bIsLastDomain = 0 == System.Threading.Interlocked.Decrement(ref AppDomainCount);
            InvokeAppExitCallback();
            if (bIsLastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (System.Exception ex)
        {
            ThrowHandlerException(innerException, ex);
        }
        catch
        {
            ThrowHandlerException(innerException, null);
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe Lifetime.LanguageSupport* AllocLanguageSupportHandle(Lifetime.LanguageSupport* a)
    {
        AllocIoHandle((ErrorMessageSlot*)a);
        return a;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void FreeLanguageSupportHandle(Lifetime.LanguageSupport* a)
    {
        FreeIoHandle((ErrorMessageSlot*)a);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void LoadNativeModule(Lifetime.LanguageSupport* a)
    {
        bool bIncrementedDomainCount = false;

        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetIoHandleMessage((ErrorMessageSlot*)a, "The C++ module failed to load.\n");

            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref AppDomainCount);
                bIncrementedDomainCount = true;
            }

            InitializeLanguageSupport(a);
        }
        catch (System.Exception ex)
        {
            if (bIncrementedDomainCount)
            {
                CleanupAfterFailure(a, ex);
            }

            throw new Lifetime.ModuleLoadException(GetIoHandleMessage((ErrorMessageSlot*)a), ex);
        }
        catch
        {
            if (bIncrementedDomainCount)
            {
                CleanupAfterFailure(a, null);
            }

            throw new Lifetime.ModuleLoadException(GetIoHandleMessage((ErrorMessageSlot*)a), null);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ErrorMessageSlot* AllocIoHandle(ErrorMessageSlot* a)
    {
        nint t = (nint)(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)a = (long)t.ToPointer();
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeIoHandle(ErrorMessageSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        v.Free();

        *(long*)a = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ErrorMessageSlot* SetIoHandleMessage(ErrorMessageSlot* a, string t)
    {
        nint v = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle x = (System.Runtime.InteropServices.GCHandle)v;
        x.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetIoHandleMessage(ErrorMessageSlot* a)
    {
        nint t = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle v = (System.Runtime.InteropServices.GCHandle)t;
        return (string)v.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetStoredValue()
    {
        if (null != StoredValueHandle)
        {
            nint intPtrValue = new System.IntPtr(StoredValueHandle);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(intPtrValue);
        }

        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SetStoredValue(object value)
    {
        StoredValueHandle = null;
        StoreValue(value);
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasStoredValue()
    {
        return GetStoredObject() != null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void EnterModuleLock()
    {
        if (!HasStoredValue())
        {
            StoredValueHandle = null;
            StoreValue(new object());
            LockDepth = 0;
        }

        LockDepth = LockDepth + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitModuleLock()
    {
        LockDepth = LockDepth - 1;

        if (0 == LockDepth)
        {
            FreeStoredValue();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterMonitor()
    {
        System.Threading.Monitor.Enter(GetStoredObject());
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitMonitor()
    {
        System.Threading.Monitor.Exit(GetStoredObject());
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterMonitor()
    {
        bool entered = false;

        if (HasStoredValue())
        {
            System.Threading.Monitor.Enter(GetStoredObject());
            entered = true;
        }

        return entered;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitMonitor()
    {
        bool exited = false;

        if (HasStoredValue())
        {
            System.Threading.Monitor.Exit(GetStoredObject());
            exited = true;
        }

        return exited;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool AcquireModuleLock()
    {
        EnterModuleLock();
        return HasStoredValue();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseModuleLock()
    {
        LockDepth = LockDepth - 1;

        if (0 == LockDepth)
        {
            FreeStoredValue();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int iRet = 0;

        if (AcquireModuleLock() == true)
        {
            System.IntPtr pEnd = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            ExitListBegin = (delegate*<void>*)EncodePointer(pEnd.ToPointer());
            ExitListEnd = ExitListBegin;
            ExitListSize = 32;
            iRet = 1;
        }

        return iRet;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        if (AcquireModuleLock() == true)
        {
            System.IntPtr pEnd = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(pEnd.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }

        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    static internal System.ModuleHandle GetThisModuleHandle()
    {
        return typeof(Lifetime.ThisModule).Module.ModuleHandle;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        System.IntPtr ftnPtr = new System.IntPtr();
        System.RuntimeMethodHandle methodHandle;
        methodHandle = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken);
        ftnPtr = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)ftnPtr.ToPointer();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Exception_ptr* AssignExceptionPtr(std._Exception_ptr* a, std._Exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(a, _Rhs);
        return a;
    }

    internal static unsafe char* wmemcpy(char* _S1, char* _S2, ulong _N)
    {
        return (char*)memcpy((void*)_S1, (void*)_S2, (ulong)(_N * sizeof(char)));
    }

    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        return (char*)memmove((void*)_S1, (void*)_S2, (ulong)(_N * sizeof(char)));
    }

    internal static unsafe char* CopyWideRange(char* _First1, char* _First2, ulong _Count)
    {
        return wmemcpy(_First1, _First2, _Count);
    }

    internal static unsafe char* MoveWideRange(char* _First1, char* _First2, ulong _Count)
    {
        return wmemmove(_First1, _First2, _Count);
    }

    internal static unsafe void AssignWideChar(char* _Left, char* _Right)
    {
        *(char*)_Left = *(char*)_Right;
    }

    internal static unsafe void AssignIteratorContainer(std._Iterator_base12* a, std._Container_base12* _Parent)
    {
        if (null != _Parent)
        {
            *(long*)a = *(long*)_Parent;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeRecord04* AssignKi(std.NativeRecord04* a, std.NativeRecord04* b)
    {
        return a;
    }

    internal static unsafe void DestroyRuntimeError(std.runtime_error* a)
    {
        DestroyException((std.exception*)a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.locale* AssignLocale(std.locale* a, std.locale* _Right)
    {
        long t = *(long*)_Right;
        AddRefLocaleFacet((std.locale.facet*)t);
        ReleaseLocaleFacet((std.locale.facet*)*(long*)a);
        *(long*)a = t;
        return a;
    }

    internal static unsafe void DestroySystemError(std.system_error* a)
    {
        DestroyRuntimeError((std.runtime_error*)a);
    }

    internal static unsafe void DestroyIosFailure(std.ios_base.failure* a)
    {
        DestroySystemError((std.system_error*)a);
    }

    internal static unsafe void RunFacetTidy()
    {
        int iCookie = 0;
        std._Fac_node* pFirst;
        bool bIncrementedDomainCount = false;

        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                LockFacetRegistry(iCookie);
                bIncrementedDomainCount = true;
            }

            while (null != FacetListHead)
            {
                pFirst = FacetListHead;
                FacetListHead = (std._Fac_node*)*(long*)FacetListHead;
                ReleaseFacetNode(pFirst, 1U);
            }
        }
        finally
        {
            if (bIncrementedDomainCount)
            {
                UnlockFacetRegistry(iCookie);
            }
        }
    }

    internal static unsafe void* ReleaseFacetNode(std._Fac_node* a, uint b)
    {
        FacetNodeDestructor(a);

        if (0 != (b & 1U))
        {
            delete(a);
        }

        return a;
    }

    internal static unsafe void TidyFacets(std._Fac_tidy_reg_t* a)
    {
        RunFacetTidy();
    }

    internal static unsafe void RegisterFacetTidy()
    {
        _atexit_m_appdomain((delegate*<void>)(&TidyFacetsCallback));
    }

    internal static void TidyFacetsCallback()
    {
        RunFacetTidy();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeRecord01* AssignKt(std.NativeRecord01* a, std.NativeRecord01* _Right)
    {
        TidyNativeRecord01(a, false, 0);
        AssignNativeRecord01((std.NativeRecord01*)a, (std.NativeRecord01*)_Right, 0, ulong.MaxValue);
        return a;
    }

    internal static unsafe void DestroyKt(std.NativeRecord01* a)
    {
        TidyNativeRecord01(a, true, 0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeRecord02* AssignLf(std.NativeRecord02* a, std.NativeRecord02* b)
    {
        return a;
    }

    internal static unsafe std.NativeRecord05* ConstructLl(std.NativeRecord05* a, std.NativeRecord03* _Al)
    {
        return a;
    }

    internal static unsafe void DestroyLl(std.NativeRecord05* a)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeRecord03* AssignLh(std.NativeRecord03* a, std.NativeRecord03* b)
    {
        return a;
    }

    internal static unsafe void DeallocateChars(std.NativeRecord03* a, char* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe ulong GetMaxSizeKt(std.NativeRecord01* a)
    {
        return 9223372036854775806UL;
    }

    internal static unsafe char* AllocateChars(std.NativeRecord03* a, ulong _Count)
    {
        return (char*)AllocateBuffer(_Count, 0L);
    }

    internal static unsafe ulong GetMaxSizeLh(std.NativeRecord03* a)
    {
        return 9223372036854775807UL;
    }
#endif
}

#pragma warning restore 0162
#pragma warning restore 0169
#pragma warning restore 0219
#pragma warning restore 0414
#pragma warning restore 0626
