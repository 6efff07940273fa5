/*
 * Lets native-layout structs hold managed objects, builds two pointer containers with checked
 * iterators, and runs module start-up and shutdown. Wrapper structs keep a 32-bit GCHandle value
 * at offset 0, so Init, Get and Release calls on them allocate, read and free that handle.
 * Container and iterator routines link each iterator to its container through a one-slot auxiliary
 * block. Main, InitializeModule and RunInitializers perform start-up once per process and once per
 * domain, recording progress in the static fields below. Shutdown runs two exit lists that share
 * one lock counted by lockDepth, from OnDomainUnload or after a failed load.
 */
#pragma warning disable 0169, 0414, 1591, 0029, 0169, 0649

using System;
using std;

internal unsafe partial class Module1 {
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address for the domain's lifetime,
    /// so native code may hold pointers to them. OnDomainUnload sets exitInProgress to 1 with
    /// Interlocked.Exchange, so only the first unload call in a domain does the work;
    /// RunInitializers clears it on every load.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int exitInProgress;

    /// <summary>
    /// RunInitializers resets this to NotStarted on every load through ResetStartupProgress; the
    /// other progress states below are reset the same way.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State startupProgress;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool moduleLoaded;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State unloadProgress;

    /// <summary>
    /// Nonzero once RunInitializers has finished registering the unload handler; OnDomainUnload
    /// does nothing while it is 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int exitHookRegistered;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State registrationProgress;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State shutdownProgress;

    /// <summary>
    /// Entry capacity of the per-domain exit list, 32 after _initatexit_app_domain and 0 once
    /// RunExitList has run it; a value of 0 marks the list as missing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Begin and end of the per-domain exit list, both stored in encoded form, so every read goes
    /// through _decode_pointer.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* __onexitbegin_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* __onexitend_app_domain;

    /// <summary>
    /// Holds the IntPtr form of a GCHandle to the lock object, or null when no lock exists;
    /// GetLockHandle rebuilds the GCHandle from it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* lockHandle;

    /// <summary>
    /// Counts InitLock calls not yet matched by ReleaseLock; the lock object is freed when it drops
    /// back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockDepth;

    /// <summary>
    /// These three flags are set together when native start-up runs; NativeExitCallback clears them
    /// so a later load can start again.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool defaultDomainStarted;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool nativeStarted;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool startedCrt;

    /// <summary>
    /// Number of loads that have passed the increment in InitializeModule; whoever decrements it to
    /// 0 runs the final native teardown.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int loadCount;

    /// <summary>
    /// Begin and end of the process-wide exit list, encoded like the per-domain pair;
    /// RunRawDllMainAttach registers its detach call here.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* __onexitbegin_m;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* __onexitend_m;

    /// <summary>
    /// Entry capacity of the process-wide list; _atexit_m refuses to append when it is 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size;

    /// <summary>
    /// Moves from __uninitialized to __initializing to __initialized in RunInitializers and back to
    /// __uninitialized in NativeExitCallback; ShouldInitialize reads it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// uint.MaxValue means no reason has been recorded; CanRunManagedCode treats that value as
    /// permission to run managed code.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// Extern members here have native bodies because of MethodImplOptions.Unmanaged; the members
    /// with bodies forward their arguments unchanged to Mfc, Crt or CrtImplementationDetails.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.STAThread]
    public static extern uint _wWinMainCRTStartup();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern std.exception* ConstructException(std.exception* p0, std.exception* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern ATL.g* AssignString(ATL.g* p0, char* p1);

    /// <summary>
    /// DefaultStringManager reaches the string manager through this forwarder.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static ATL.IAtlStringMgr* AfxGetStringManager() { return Mfc.AfxGetStringManager(); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern ATL.aa* ConstructSimpleString(ATL.aa* p0, ATL.IAtlStringMgr* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void DestroySimpleString(ATL.aa* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void FinalizeString(ATL.g* p0) { Mfc.FinalizeString(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReleaseMemory(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void delete(void* p0) { Crt.delete(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void DestroyException(std.exception* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern std.f* ConstructStdError(std.f* p0, std.f* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void DestroyStdError(std.f* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static ATL.g* ConstructString(ATL.g* p0, sbyte* p1, ATL.IAtlStringMgr* p2) { return Mfc.ConstructString(p0, p1, p2); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern ATL.IAtlStringMgr* GetStringManager(ATL.g* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static int CompareString(ATL.g* p0, char* p1) { return Mfc.CompareString(p0, p1); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern std.f* ConstructStdError(std.f* p0, sbyte* p1);

    /// <summary>
    /// The iterator checks below call this whenever a pointer falls outside its container or two
    /// iterators belong to different containers.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void _invalid_parameter_noinfo() { Crt._invalid_parameter_noinfo(); }

    /// <summary>
    /// AllocateStringStorage, AllocateIntStorage and AllocateAuxStorage get their memory from this,
    /// asking for the byte count they computed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void* @new(uint p0) { return Crt.@new(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static ATL.g* ConstructString(ATL.g* p0, ATL.g* p1) { return Mfc.ConstructString(p0, p1); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static ATL.g* AssignString(ATL.g* p0, ATL.g* p1) { return Mfc.AssignString(p0, p1); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static char* GetStringBuffer(ATL.aa* p0) { return Mfc.GetStringBuffer(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxDetectRethrow(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern std.exception* ConstructException(std.exception* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern std.exception* ConstructException(std.exception* p0, sbyte** p1);

    /// <summary>
    /// The int copy routines use this with the destination size equal to the byte count, so the
    /// size check passes and overlapping ranges are handled by the move.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static int memmove_s(void* p0, uint p1, void* p2, uint p3) { return Crt.memmove_s(p0, p1, p2, p3); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowOleException(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowMemoryException();

    /// <summary>
    /// InitPostDllMain and FinishPostDllMain call this with reason 1 and reason 0 when the flag
    /// they stored is set.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static int AfxIsModuleDll() { return Mfc.AfxIsModuleDll(); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static HINSTANCE__* AfxGetInstanceHandleHelper() { return Mfc.AfxGetInstanceHandleHelper(); }

    /// <summary>
    /// RunRawDllMainAttach, RunRawDllMainDetach and InitPostRawDllMain call this with a null
    /// instance handle.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static int RawDllMain(HINSTANCE__* p0, uint p1, void* p2) { return Mfc.RawDllMain(p0, p1, p2); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* _getFiberPtrId();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// InitializeModule raises load failures through this, passing the message held in the
    /// b.LanguageSupport slot.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void ThrowModuleLoadException(string p0, System.Exception p1) { CrtImplementationDetails.ThrowModuleLoadException(p0, p1); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReportLoadFailure();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void ThrowNestedLoadException(System.Exception p0, System.Exception p1) { CrtImplementationDetails.ThrowNestedLoadException(p0, p1); }

    /// <summary>
    /// RegisterUnloadEvents hands OnDomainUnload to this.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void RegisterModuleUninitializer(System.EventHandler p0) { CrtImplementationDetails.RegisterModuleUninitializer(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void _cexit() { Crt._cexit(); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// The exit lists keep both their bounds and their entries in encoded form, and every read is
    /// matched by _decode_pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void* _encode_pointer(void* p0) { return Crt._encode_pointer(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static void* _decode_pointer(void* p0) { return Crt._decode_pointer(p0); }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* _encoded_null();

    /// <summary>
    /// Reads the managed object behind a wrapper by treating its first 32 bits as a GCHandle; a
    /// slot whose handle has a null target yields null.
    /// </summary>
    internal static object GetTarget(CMObject* i) {
        return GetHandleTarget((HandleSlot*)i);
    }

    internal static object AsObject(CMObject* i) {
        return GetTarget(i);
    }

    /// <summary>
    /// Returns 1 when ObjectsEqual returns 0 and 0 otherwise, so it inherits ObjectsEqual's
    /// behaviour on a null target.
    /// </summary>
    internal static int ObjectsDiffer(CMObject* i, CMObject* r) {
        return ObjectsEqual(i, r) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Copy construction: a new GCHandle is allocated for i that points at the same object as o's
    /// handle, so each wrapper frees its own handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static CMException* InitException(CMException* i, CMException* o) {
        InitObject((CMObject*)i, (CMObject*)o);
        return i;
    }

    /// <summary>
    /// The cast throws InvalidCastException when the target is not a System.Exception; a null
    /// target passes through as null.
    /// </summary>
    internal static System.Exception GetException(CMException* i) {
        return (System.Exception)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Exception AsException(CMException* i) {
        return GetException(i);
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot; each Release method for the derived wrappers ends up
    /// here.
    /// </summary>
    internal static void ReleaseObject(CMObject* i) {
        FreeHandle((HandleSlot*)i);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static CMArgumentException* InitArgumentException(CMArgumentException* i, CMArgumentException* o) {
        InitException((CMException*)i, (CMException*)o);
        return i;
    }

    internal static System.ArgumentException GetArgumentException(CMArgumentException* i) {
        return (System.ArgumentException)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.ArgumentException AsArgumentException(CMArgumentException* i) {
        return GetArgumentException(i);
    }

    internal static void ReleaseException(CMException* i) {
        ReleaseObject((CMObject*)i);
    }

    /// <summary>
    /// Allocates a handle with a null target; AssignObject or CopyHandleTarget can later point it
    /// at an object.
    /// </summary>
    internal static CMObject* InitObject(CMObject* i) {
        AllocHandle((HandleSlot*)i);
        return i;
    }

    /// <summary>
    /// Both wrappers afterwards refer to the same managed object through different handles.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static CMObject* InitObject(CMObject* i, CMObject* o) {
        AllocHandle((HandleSlot*)i, (HandleSlot*)o);
        return i;
    }

    /// <summary>
    /// Retargets i's existing handle to r's object without allocating, so i must already hold a
    /// live handle.
    /// </summary>
    internal static CMObject* AssignObject(CMObject* i, CMObject* r) {
        CopyHandleTarget((HandleSlot*)i, (HandleSlot*)r);
        return i;
    }

    /// <summary>
    /// Uses the managed Equals of i's target; if that target is null, the call throws
    /// NullReferenceException.
    /// </summary>
    internal static int ObjectsEqual(CMObject* i, CMObject* r) {
        return AsObject(i).Equals(GetTarget(r)) ? 1 : 0;
    }

    /// <summary>
    /// Returns 1 when the handle exists but has no target, for example straight after
    /// InitObject(i).
    /// </summary>
    internal static int IsNullObject(CMObject* i) {
        return GetHandleTarget((HandleSlot*)i) == null ? 1 : 0;
    }

    /// <summary>
    /// Stores the handle value truncated to 32 bits at offset 0; every other handle routine reads
    /// it back from there.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static HandleSlot* AllocHandle(HandleSlot* i) {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)i = (int)handle.ToPointer();
        return i;
    }

    /// <summary>
    /// Reads r's handle, then allocates a second, independent handle to the same target. Freeing
    /// either one leaves the other valid.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static HandleSlot* AllocHandle(HandleSlot* i, HandleSlot* r) {
        System.IntPtr handle = new System.IntPtr(*(int*)r);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        System.IntPtr handle2 = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(gCHandle.Target);
        *(int*)i = (int)handle2.ToPointer();
        return i;
    }

    /// <summary>
    /// Zeroing the slot after Free keeps it from naming a freed handle; a second FreeHandle would
    /// then find 0 and fail in the GCHandle conversion.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeHandle(HandleSlot* i) {
        System.IntPtr handle = new System.IntPtr(*(int*)i);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gCHandle.Free();
        *(int*)i = 0;
    }

    /// <summary>
    /// Changes only the target; i's handle value at offset 0 stays the same.
    /// </summary>
    internal static HandleSlot* CopyHandleTarget(HandleSlot* i, HandleSlot* r) {
        object value = GetHandleTarget(r);
        System.IntPtr handle = new System.IntPtr(*(int*)i);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gCHandle.Target = value;
        return i;
    }

    /// <summary>
    /// Every Get and As accessor for a wrapper type ends in this read.
    /// </summary>
    internal static object GetHandleTarget(HandleSlot* i) {
        System.IntPtr handle = new System.IntPtr(*(int*)i);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return gCHandle.Target;
    }

    internal static ATL.IAtlStringMgr* DefaultStringManager() {
        return AfxGetStringManager();
    }

    /// <summary>
    /// The auxiliary block holds one value, the address of its owning container, written at offset
    /// 0.
    /// </summary>
    internal static std._Aux_cont* InitAuxContainer(std._Aux_cont* i, std._Container_base_aux* _Pcont) {
        *(int*)i = (int)_Pcont;
        return i;
    }

    /// <summary>
    /// Reads back the owner address that InitAuxContainer stored, as GetIteratorContainer does when
    /// checking bounds.
    /// </summary>
    internal static std._Container_base_aux* GetAuxContainerOwner(std._Aux_cont* i) {
        return (std._Container_base_aux*)*(int*)i;
    }

    /// <summary>
    /// Neither the container base constructor nor its destructor touches memory; the container
    /// setup is done in InitStringVector and InitIntVector.
    /// </summary>
    internal static std._Container_base_aux* InitContainerBase(std._Container_base_aux* i) {
        return i;
    }

    internal static void DestroyContainerBase(std._Container_base_aux* i) {
    }

    /// <summary>
    /// A zero at offset 0 marks an iterator that belongs to no container, which HasContainer
    /// reports as false.
    /// </summary>
    internal static std._Iterator_base_aux* InitIteratorBase(std._Iterator_base_aux* i) {
        *(int*)i = 0;
        return i;
    }

    /// <summary>
    /// Copies the container's auxiliary block address, its first field, into the iterator, so all
    /// iterators of one container share that address.
    /// </summary>
    internal static void AdoptContainer(std._Iterator_base_aux* i, std._Container_base_aux* _Pcont) {
        *(int*)i = *(int*)_Pcont;
    }

    /// <summary>
    /// Two iterators match when they hold the same auxiliary block address, meaning the same
    /// container.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool SameContainer(std._Iterator_base_aux* i, std._Iterator_base_aux* _Other) {
        return *(int*)i == *(int*)_Other;
    }

    /// <summary>
    /// Advance and distance operations call _invalid_parameter_noinfo when this is false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasContainer(std._Iterator_base_aux* i) {
        return *(int*)i != 0;
    }

    /// <summary>
    /// Wraps an existing managed object; the typed Init methods below all come here.
    /// </summary>
    internal static CMObject* InitObject(CMObject* i, object o) {
        AllocHandle((HandleSlot*)i, o);
        return i;
    }

    internal static CMException* InitException(CMException* i, System.Exception o) {
        InitObject((CMObject*)i, (object)o);
        return i;
    }

    internal static CMArgumentException* InitArgumentException(CMArgumentException* i, System.ArgumentException o) {
        InitException((CMException*)i, (System.Exception)o);
        return i;
    }

    /// <summary>
    /// The regex wrappers share one layout: Match is initialised through Group, Group through
    /// Capture, Capture through InitObject, so each holds a single handle.
    /// </summary>
    internal static CMCapture* InitCapture(CMCapture* i, System.Text.RegularExpressions.Capture o) {
        InitObject((CMObject*)i, (object)o);
        return i;
    }

    internal static System.Text.RegularExpressions.Capture GetCapture(CMCapture* i) {
        return (System.Text.RegularExpressions.Capture)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.Capture AsCapture(CMCapture* i) {
        return GetCapture(i);
    }

    internal static CMCaptureCollection* InitCaptureCollection(CMCaptureCollection* i, System.Text.RegularExpressions.CaptureCollection o) {
        InitObject((CMObject*)i, (object)o);
        return i;
    }

    internal static System.Text.RegularExpressions.CaptureCollection GetCaptureCollection(CMCaptureCollection* i) {
        return (System.Text.RegularExpressions.CaptureCollection)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.CaptureCollection AsCaptureCollection(CMCaptureCollection* i) {
        return GetCaptureCollection(i);
    }

    /// <summary>
    /// A Group is stored as a Capture, so AsCapture and the capture accessors work on group
    /// wrappers too.
    /// </summary>
    internal static CMGroup* InitGroup(CMGroup* i, System.Text.RegularExpressions.Group o) {
        InitCapture((CMCapture*)i, o);
        return i;
    }

    internal static System.Text.RegularExpressions.Group GetGroup(CMGroup* i) {
        return (System.Text.RegularExpressions.Group)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.Group AsGroup(CMGroup* i) {
        return GetGroup(i);
    }

    internal static void ReleaseCapture(CMCapture* i) {
        ReleaseObject((CMObject*)i);
    }

    internal static CMGroupCollection* InitGroupCollection(CMGroupCollection* i, System.Text.RegularExpressions.GroupCollection o) {
        InitObject((CMObject*)i, (object)o);
        return i;
    }

    internal static System.Text.RegularExpressions.GroupCollection GetGroupCollection(CMGroupCollection* i) {
        return (System.Text.RegularExpressions.GroupCollection)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.GroupCollection AsGroupCollection(CMGroupCollection* i) {
        return GetGroupCollection(i);
    }

    /// <summary>
    /// A Match wrapper is built through InitGroup and released through ReleaseGroup, ReleaseCapture
    /// and ReleaseObject in turn.
    /// </summary>
    internal static CMMatch* InitMatch(CMMatch* i, System.Text.RegularExpressions.Match o) {
        InitGroup((CMGroup*)i, o);
        return i;
    }

    internal static System.Text.RegularExpressions.Match GetMatch(CMMatch* i) {
        return (System.Text.RegularExpressions.Match)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.Match AsMatch(CMMatch* i) {
        return GetMatch(i);
    }

    internal static void ReleaseGroup(CMGroup* i) {
        ReleaseCapture((CMCapture*)i);
    }

    internal static CMMatchCollection* InitMatchCollection(CMMatchCollection* i, System.Text.RegularExpressions.MatchCollection o) {
        InitObject((CMObject*)i, (object)o);
        return i;
    }

    internal static System.Text.RegularExpressions.MatchCollection GetMatchCollection(CMMatchCollection* i) {
        return (System.Text.RegularExpressions.MatchCollection)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.MatchCollection AsMatchCollection(CMMatchCollection* i) {
        return GetMatchCollection(i);
    }

    /// <summary>
    /// The cast throws InvalidCastException when the slot holds some other managed type.
    /// </summary>
    internal static System.Text.RegularExpressions.Regex GetRegex(CMRegex* i) {
        return (System.Text.RegularExpressions.Regex)GetHandleTarget((HandleSlot*)i);
    }

    internal static System.Text.RegularExpressions.Regex AsRegex(CMRegex* i) {
        return GetRegex(i);
    }

    /// <summary>
    /// Index and Length come straight from the wrapped Capture; as Match and Group are stored the
    /// same way, these work on them too.
    /// </summary>
    internal static int CaptureIndex(CMCapture* i) {
        return AsCapture(i).Index;
    }

    internal static int CaptureLength(CMCapture* i) {
        return AsCapture(i).Length;
    }

    internal static int CaptureCollectionCount(CMCaptureCollection* i) {
        return AsCaptureCollection(i).Count;
    }

    /// <summary>
    /// The boolean properties of the collections are returned as 1 or 0 for the native side.
    /// </summary>
    internal static int CaptureCollectionIsReadOnly(CMCaptureCollection* i) {
        return AsCaptureCollection(i).IsReadOnly ? 1 : 0;
    }

    internal static int CaptureCollectionIsSynchronized(CMCaptureCollection* i) {
        return AsCaptureCollection(i).IsSynchronized ? 1 : 0;
    }

    internal static void ReleaseArgumentException(CMArgumentException* i) {
        ReleaseException((CMException*)i);
    }

    /// <summary>
    /// Returns the Success flag of the wrapped Group, marshalled as a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GroupSuccess(CMGroup* i) {
        return AsGroup(i).Success;
    }

    internal static void ReleaseCaptureCollection(CMCaptureCollection* i) {
        ReleaseObject((CMObject*)i);
    }

    internal static int GroupCollectionCount(CMGroupCollection* i) {
        return AsGroupCollection(i).Count;
    }

    internal static int GroupCollectionIsReadOnly(CMGroupCollection* i) {
        return AsGroupCollection(i).IsReadOnly ? 1 : 0;
    }

    internal static int GroupCollectionIsSynchronized(CMGroupCollection* i) {
        return AsGroupCollection(i).IsSynchronized ? 1 : 0;
    }

    /// <summary>
    /// Release walks down the same chain as Init; each level adds no work, and the last frees the
    /// single handle.
    /// </summary>
    internal static void ReleaseMatch(CMMatch* i) {
        ReleaseGroup((CMGroup*)i);
    }

    internal static void ReleaseGroupCollection(CMGroupCollection* i) {
        ReleaseObject((CMObject*)i);
    }

    internal static int MatchCollectionCount(CMMatchCollection* i) {
        return AsMatchCollection(i).Count;
    }

    internal static int MatchCollectionIsReadOnly(CMMatchCollection* i) {
        return AsMatchCollection(i).IsReadOnly ? 1 : 0;
    }

    internal static int MatchCollectionIsSynchronized(CMMatchCollection* i) {
        return AsMatchCollection(i).IsSynchronized ? 1 : 0;
    }

    /// <summary>
    /// Copies the null-terminated UTF-16 text at s into a managed string, compiles it, and wraps
    /// the Regex; an invalid pattern throws ArgumentException from the Regex constructor and no
    /// handle is allocated.
    /// </summary>
    internal static CMRegex* InitRegex(CMRegex* i, char* s) {
        InitObject((CMObject*)i, (object)NewRegex(s));
        return i;
    }

    /// <summary>
    /// opt is cast directly to RegexOptions, so its bits must use the RegexOptions values.
    /// </summary>
    internal static CMRegex* InitRegexWithOptions(CMRegex* i, char* s, int opt) {
        InitObject((CMObject*)i, (object)NewRegexWithOptions(s, opt));
        return i;
    }

    /// <summary>
    /// The input is copied into a managed string on every call; nothing is cached between calls.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsMatch(CMRegex* i, char* input) {
        return AsRegex(i).IsMatch(new string(input));
    }

    /// <summary>
    /// beg is a character index into input; Regex.IsMatch throws ArgumentOutOfRangeException when
    /// it is outside the string.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsMatch(CMRegex* i, char* input, int beg) {
        return AsRegex(i).IsMatch(new string(input), beg);
    }

    /// <summary>
    /// Uses the static Regex.IsMatch, so no wrapper or handle is involved.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsMatch(char* input, char* pattern) {
        return System.Text.RegularExpressions.Regex.IsMatch(new string(input), new string(pattern));
    }

    internal static void ReleaseMatchCollection(CMMatchCollection* i) {
        ReleaseObject((CMObject*)i);
    }

    /// <summary>
    /// Handle to a given object; the single-argument AllocHandle above uses a null target instead.
    /// </summary>
    internal static HandleSlot* AllocHandle(HandleSlot* i, object t) {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)i = (int)handle.ToPointer();
        return i;
    }

    /// <summary>
    /// Releases the object's auxiliary block through its std.ak view; the element storage is
    /// handled by TidyStringVector.
    /// </summary>
    internal static void DestroyStringVector(std.ai* i) {
        ReleaseStringAuxContainer((std.ak*)i);
    }

    internal static void DestroyIntVector(std.aj* i) {
        ReleaseIntAuxContainer((std.al*)i);
    }

    /// <summary>
    /// Compares str1 with the character buffer that GetStringBuffer returns for str2, true whenever
    /// CompareString reports a nonzero result.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool StringsDiffer(ATL.g* str1, ATL.g* str2) {
        return CompareString(str1, GetStringBuffer((ATL.aa*)str2)) != 0;
    }

    /// <summary>
    /// Layout used here and below: offset 0 holds the auxiliary block address, offset 8 the
    /// allocator, 12 the first element, 16 the end of the elements in use, 20 the end of the
    /// storage; elements are 4 bytes apart.
    /// </summary>
    internal static void TidyStringVector(std.ag* i) {
        // A null first pointer means no storage was bought, so there is nothing to destroy or
        // free.
        if (*(int*)((nint)i + 12) != 0) {
            DestroyStringRange(i, (ATL.g*)*(int*)((nint)i + 12), (ATL.g*)*(int*)((nint)i + 16));
            // The count is the storage's byte length divided by 4; for storage from 0x1000 to
            // 0x1010 that is 16 >> 2 = 4 elements.
            DeallocateStrings((PointerAssigner*)((nint)i + 8), (ATL.g*)*(int*)((nint)i + 12), (uint)((*(int*)((nint)i + 20) - *(int*)((nint)i + 12)) >> 2));
        }
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 20) = 0;
    }

    /// <summary>
    /// Same steps as TidyStringVector, except that destroying int elements does no per-element
    /// work.
    /// </summary>
    internal static void TidyIntVector(std.ah* i) {
        if (*(int*)((nint)i + 12) != 0) {
            DestroyIntRange(i, (int*)*(int*)((nint)i + 12), (int*)*(int*)((nint)i + 16));
            DeallocateInts((PointerMover*)((nint)i + 8), (int*)*(int*)((nint)i + 12), (uint)((*(int*)((nint)i + 20) - *(int*)((nint)i + 12)) >> 2));
        }
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 20) = 0;
    }

    /// <summary>
    /// Destroys each element in [_First, _Last) in place; the memory stays allocated until
    /// DeallocateStrings.
    /// </summary>
    internal static void DestroyStringRange(std.ag* i, ATL.g* _First, ATL.g* _Last) {
        DestroyStringElements(_First, _Last, (PointerAssigner*)((nint)i + 8));
    }

    /// <summary>
    /// The count argument is ignored; the whole block goes back through delete in one call.
    /// </summary>
    internal static void DeallocateStrings(PointerAssigner* i, ATL.g* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    internal static void DeallocateAuxContainers(std.an* i, std._Aux_cont* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// The int range is handed to DestroyIntElements; DestroyInts for this element tag does nothing.
    /// </summary>
    internal static void DestroyIntRange(std.ah* i, int* _First, int* _Last) {
        DestroyIntElements(_First, _Last, (PointerMover*)((nint)i + 8));
    }

    internal static void DeallocateInts(PointerMover* i, int* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns 0 when nothing was bought; otherwise the storage length in elements, for example
    /// (0x1018 - 0x1000) &gt;&gt; 2 = 6.
    /// </summary>
    internal static uint StringVectorCapacity(std.ag* i) {
        return *(int*)((nint)i + 12) == 0 ? 0 : (uint)((*(int*)((nint)i + 20) - *(int*)((nint)i + 12)) >> 2);
    }

    /// <summary>
    /// Begin and end iterators are checked iterators over the first pointer and the in-use end
    /// pointer, tied to this container through its auxiliary block.
    /// </summary>
    internal static std.ad* StringVectorBegin(std.ag* i, std.ad* m) {
        InitStringIterator(m, (ATL.g*)*(int*)((nint)i + 12), (std._Container_base_aux*)i);
        return m;
    }

    internal static std.ac* StringVectorBegin(std.ag* i, std.ac* m) {
        InitStringConstIterator(m, (ATL.g*)*(int*)((nint)i + 12), (std._Container_base_aux*)i);
        return m;
    }

    internal static std.ad* StringVectorEnd(std.ag* i, std.ad* m) {
        InitStringIterator(m, (ATL.g*)*(int*)((nint)i + 16), (std._Container_base_aux*)i);
        return m;
    }

    internal static std.ac* StringVectorEnd(std.ag* i, std.ac* m) {
        InitStringConstIterator(m, (ATL.g*)*(int*)((nint)i + 16), (std._Container_base_aux*)i);
        return m;
    }

    /// <summary>
    /// Elements in use, from the in-use end: with first 0x1000 and end 0x100C the size is 12
    /// &gt;&gt; 2 = 3.
    /// </summary>
    internal static uint StringVectorSize(std.ag* i) {
        return (uint)((*(int*)((nint)i + 16) - *(int*)((nint)i + 12)) >> 2);
    }

    /// <summary>
    /// Delegates to the allocator's fixed limit, the bound StringVectorBuy checks before
    /// allocating.
    /// </summary>
    internal static uint StringVectorMaxSize(std.ag* i) {
        return StringAllocatorMaxSize((PointerAssigner*)((nint)i + 8));
    }

    /// <summary>
    /// Example: a capacity of 3 with storage at P sets first to P, in-use end to P (empty) and
    /// storage end to P + 12.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool StringVectorBuy(std.ag* i, uint _Capacity) {
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 20) = 0;
        bool result;
        if (_Capacity == 0) {
            result = false;
        }
        else {
            // A request above the maximum calls ThrowVectorTooLong and never allocates here.
            if (StringVectorMaxSize(i) < _Capacity) {
                ThrowVectorTooLong();
            }
            else {
                *(int*)((nint)i + 12) = (int)AllocateStrings((PointerAssigner*)((nint)i + 8), _Capacity);
                *(int*)((nint)i + 16) = *(int*)((nint)i + 12);
                *(int*)((nint)i + 20) = *(int*)((nint)i + 12) + (int)_Capacity * 4;
            }
            // Also reached after ThrowVectorTooLong returns, so true does not by itself prove
            // storage was allocated.
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Constructs _Count copies of *_Val from _Ptr onward and returns the address just past the
    /// last copy; a count of 2 at P returns P + 8.
    /// </summary>
    internal static ATL.g* StringVectorFill(std.ag* i, ATL.g* _Ptr, uint _Count, ATL.g* _Val) {
        ConstructStrings(_Ptr, _Count, _Val, (PointerAssigner*)((nint)i + 8));
        return (ATL.g*)((nint)_Ptr + (int)(_Count * 4u));
    }

    /// <summary>
    /// The allocators carry no state, so their constructors return i unchanged and the copy form
    /// ignores m.
    /// </summary>
    internal static PointerAssigner* InitStringAllocator(PointerAssigner* i) {
        return i;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static PointerAssigner* InitStringAllocator(PointerAssigner* i, PointerAssigner* m) {
        return i;
    }

    /// <summary>
    /// The second argument picks the counted allocation helper; the storage is _Count * 4 bytes.
    /// </summary>
    internal static ATL.g* AllocateStrings(PointerAssigner* i, uint _Count) {
        return AllocateStringStorage(_Count, 0);
    }

    /// <summary>
    /// Same computation as StringVectorCapacity, over the int container's fields.
    /// </summary>
    internal static uint IntVectorCapacity(std.ah* i) {
        return *(int*)((nint)i + 12) == 0 ? 0 : (uint)((*(int*)((nint)i + 20) - *(int*)((nint)i + 12)) >> 2);
    }

    internal static std.af* IntVectorBegin(std.ah* i, std.af* m) {
        InitIntIterator(m, (int*)*(int*)((nint)i + 12), (std._Container_base_aux*)i);
        return m;
    }

    internal static std.ae* IntVectorBegin(std.ah* i, std.ae* m) {
        InitIntConstIterator(m, (int*)*(int*)((nint)i + 12), (std._Container_base_aux*)i);
        return m;
    }

    internal static std.af* IntVectorEnd(std.ah* i, std.af* m) {
        InitIntIterator(m, (int*)*(int*)((nint)i + 16), (std._Container_base_aux*)i);
        return m;
    }

    internal static std.ae* IntVectorEnd(std.ah* i, std.ae* m) {
        InitIntConstIterator(m, (int*)*(int*)((nint)i + 16), (std._Container_base_aux*)i);
        return m;
    }

    internal static uint IntVectorSize(std.ah* i) {
        return (uint)((*(int*)((nint)i + 16) - *(int*)((nint)i + 12)) >> 2);
    }

    internal static uint IntVectorMaxSize(std.ah* i) {
        return IntAllocatorMaxSize((PointerMover*)((nint)i + 8));
    }

    /// <summary>
    /// Same rule as StringVectorBuy: the pointers are cleared first, zero capacity returns false,
    /// over-maximum calls ThrowVectorTooLong.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IntVectorBuy(std.ah* i, uint _Capacity) {
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 20) = 0;
        bool result;
        if (_Capacity == 0) {
            result = false;
        }
        else {
            if (IntVectorMaxSize(i) < _Capacity) {
                ThrowVectorTooLong();
            }
            else {
                *(int*)((nint)i + 12) = (int)AllocateInts((PointerMover*)((nint)i + 8), _Capacity);
                *(int*)((nint)i + 16) = *(int*)((nint)i + 12);
                *(int*)((nint)i + 20) = *(int*)((nint)i + 12) + (int)_Capacity * 4;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Fills _Count ints with *_Val through UninitFillInts and returns _Ptr + _Count * 4.
    /// </summary>
    internal static int* IntVectorFill(std.ah* i, int* _Ptr, uint _Count, int* _Val) {
        UninitFillInts(_Ptr, _Count, _Val, (PointerMover*)((nint)i + 8));
        return (int*)((nint)_Ptr + (int)(_Count * 4u));
    }

    internal static PointerMover* InitIntAllocator(PointerMover* i) {
        return i;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static PointerMover* InitIntAllocator(PointerMover* i, PointerMover* m) {
        return i;
    }

    internal static int* AllocateInts(PointerMover* i, uint _Count) {
        return AllocateIntStorage(_Count, 0);
    }

    /// <summary>
    /// The constant is positive, so the comparison below always picks it. 1073741823 * 4 =
    /// 4294967292, the largest multiple of 4 that fits in a uint, so a buy within this limit does
    /// not overflow the byte count.
    /// </summary>
    internal static uint StringAllocatorMaxSize(PointerAssigner* i) {
        uint num = 1073741823u;
        uint result;
        if (0u < num) {
            result = num;
        }
        else {
            result = 1u;
        }
        return result;
    }

    internal static uint IntAllocatorMaxSize(PointerMover* i) {
        uint num = 1073741823u;
        uint result;
        if (0u < num) {
            result = num;
        }
        else {
            result = 1u;
        }
        return result;
    }

    /// <summary>
    /// Resets the iterator to no container, checks that _Ptr lies within the container's first and
    /// in-use end pointers inclusive, then records the container and the pointer.
    /// </summary>
    internal static std.ac* InitStringConstIterator(std.ac* i, ATL.g* _Ptr, std._Container_base_aux* _Pvector) {
        InitStringIteratorBase((std.ap*)i);
        // Comparisons are unsigned and allow _Ptr equal to the in-use end, so an end iterator
        // passes; a null container fails.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (uint)(nint)_Ptr || !((uint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16)))) {
            _invalid_parameter_noinfo();
        }
        // After adoption, offset 0 holds the auxiliary block address and offset 4 the element
        // pointer.
        AdoptContainer((std._Iterator_base_aux*)i, _Pvector);
        *(int*)((nint)i + 4) = (int)_Ptr;
        return i;
    }

    /// <summary>
    /// The iterators must belong to one container, or _invalid_parameter_noinfo is called.
    /// </summary>
    internal static int StringIteratorDistance(std.ac* i, std.ac* _Right) {
        if (!HasContainer((std._Iterator_base_aux*)i) || !SameContainer((std._Iterator_base_aux*)i, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        // Signed byte difference divided by 4: positions 0x1010 and 0x1000 give 4, and the reverse
        // order gives -16 >> 2 = -4.
        return (*(int*)((nint)i + 4) - *(int*)((nint)_Right + 4)) >> 2;
    }

    /// <summary>
    /// Mutable and const iterators share a layout, so the mutable form reuses the const constructor
    /// and its checks.
    /// </summary>
    internal static std.ad* InitStringIterator(std.ad* i, ATL.g* _Ptr, std._Container_base_aux* _Pvector) {
        InitStringConstIterator((std.ac*)i, _Ptr, _Pvector);
        return i;
    }

    /// <summary>
    /// Same checks and layout as the string iterator, over the int container.
    /// </summary>
    internal static std.ae* InitIntConstIterator(std.ae* i, int* _Ptr, std._Container_base_aux* _Pvector) {
        InitIntIteratorBase((std.aq*)i);
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (uint)(nint)_Ptr || !((uint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16)))) {
            _invalid_parameter_noinfo();
        }
        AdoptContainer((std._Iterator_base_aux*)i, _Pvector);
        *(int*)((nint)i + 4) = (int)_Ptr;
        return i;
    }

    internal static int IntIteratorDistance(std.ae* i, std.ae* _Right) {
        if (!HasContainer((std._Iterator_base_aux*)i) || !SameContainer((std._Iterator_base_aux*)i, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)i + 4) - *(int*)((nint)_Right + 4)) >> 2;
    }

    internal static std.af* InitIntIterator(std.af* i, int* _Ptr, std._Container_base_aux* _Pvector) {
        InitIntConstIterator((std.ae*)i, _Ptr, _Pvector);
        return i;
    }

    /// <summary>
    /// These base constructors chain down to InitIteratorBase, whose only effect is the zero
    /// written at offset 0.
    /// </summary>
    internal static std.ap* InitStringIteratorBase(std.ap* i) {
        InitStringRanitBase((std.ar*)i);
        return i;
    }

    internal static std.aq* InitIntIteratorBase(std.aq* i) {
        InitIntRanitBase((std.at*)i);
        return i;
    }

    internal static std.ar* InitStringRanitBase(std.ar* i) {
        InitIteratorBase((std._Iterator_base_aux*)i);
        return i;
    }

    internal static std.at* InitIntRanitBase(std.at* i) {
        InitIteratorBase((std._Iterator_base_aux*)i);
        return i;
    }

    /// <summary>
    /// Asks for _Count 4-byte slots; InitStringVector and InitIntVector request one.
    /// </summary>
    internal static std._Aux_cont* AllocateAuxContainers(std.an* i, uint _Count) {
        return AllocateAuxStorage(_Count, 0);
    }

    /// <summary>
    /// Mutable advance reuses the const version, so the same bounds checks apply.
    /// </summary>
    internal static std.ad* AdvanceStringIterator(std.ad* i, int _Off) {
        AdvanceStringConstIterator((std.ac*)i, _Off);
        return i;
    }

    internal static std.af* AdvanceIntIterator(std.af* i, int _Off) {
        AdvanceIntConstIterator((std.ae*)i, _Off);
        return i;
    }

    /// <summary>
    /// Requires an owning container, then checks that the moved pointer stays within that
    /// container's first and in-use end pointers before storing it.
    /// </summary>
    internal static std.ac* AdvanceStringConstIterator(std.ac* i, int _Off) {
        if (!HasContainer((std._Iterator_base_aux*)i)) {
            _invalid_parameter_noinfo();
        }
        // The container is found through the auxiliary block. Example: with first P and in-use end
        // P + 12, an iterator at P + 4 may move by -1 or +2, but -2 gives P - 4, which is below
        // first.
        if ((uint)(*(int*)((nint)i + 4) + _Off * 4) > (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)i) + 16)) || (uint)(*(int*)((nint)i + 4) + _Off * 4) < (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)i) + 12))) {
            _invalid_parameter_noinfo();
        }
        *(int*)((nint)i + 4) = *(int*)((nint)i + 4) + _Off * 4;
        return i;
    }

    /// <summary>
    /// Same bounds rule as AdvanceStringConstIterator, applied to the int container.
    /// </summary>
    internal static std.ae* AdvanceIntConstIterator(std.ae* i, int _Off) {
        if (!HasContainer((std._Iterator_base_aux*)i)) {
            _invalid_parameter_noinfo();
        }
        if ((uint)(*(int*)((nint)i + 4) + _Off * 4) > (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)i) + 16)) || (uint)(*(int*)((nint)i + 4) + _Off * 4) < (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)i) + 12))) {
            _invalid_parameter_noinfo();
        }
        *(int*)((nint)i + 4) = *(int*)((nint)i + 4) + _Off * 4;
        return i;
    }

    /// <summary>
    /// Returns an empty tag that selects the element-by-element overload of DestroyStrings.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag StringPointerCategory(ATL.g** i, ATL.g** m) {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    /// <summary>
    /// Runs each element's destructor without freeing memory, 4 bytes at a time until _First
    /// reaches _Last.
    /// </summary>
    internal static void DestroyStrings(ATL.g* _First, ATL.g* _Last, PointerAssigner* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003) {
        while (_First != _Last) {
            DestroyString(_Al, _First);
            _First = (ATL.g*)((nint)_First + 4);
        }
    }

    /// <summary>
    /// The scalar tag selects DestroyInts, which does nothing, and the memmove-based int copies.
    /// </summary>
    internal static std._Scalar_ptr_iterator_tag IntPointerCategory(int** i, int** m) {
        std._Scalar_ptr_iterator_tag result = default;
        return result;
    }

    internal static void DestroyInts(int* _First, int* _Last, PointerMover* _Al, std._Scalar_ptr_iterator_tag __unnamed003) {
    }

    /// <summary>
    /// Unwraps the checked iterators to raw pointers and copy-constructs the range at _Ptr using
    /// the allocator at offset 8; the result is the end of the new elements.
    /// </summary>
    internal static ATL.g* CopyStringConstRange(std.ag* i, std.ac _First, std.ac _Last, ATL.g* _Ptr) {
        return UninitMoveStringConstRange(_First, _Last, _Ptr, (PointerAssigner*)((nint)i + 8));
    }

    internal static ATL.g* CopyStringRange(std.ag* i, std.ad _First, std.ad _Last, ATL.g* _Ptr) {
        return UninitMoveStringRange(_First, _Last, _Ptr, (PointerAssigner*)((nint)i + 8));
    }

    internal static int* CopyIntConstRange(std.ah* i, std.ae _First, std.ae _Last, int* _Ptr) {
        return UninitMoveIntConstRange(_First, _Last, _Ptr, (PointerMover*)((nint)i + 8));
    }

    internal static int* CopyIntRange(std.ah* i, std.af _First, std.af _Last, int* _Ptr) {
        return UninitMoveIntRange(_First, _Last, _Ptr, (PointerMover*)((nint)i + 8));
    }

    /// <summary>
    /// Despite the name, the path ends in CopyConstructStrings, so the source elements stay
    /// constructed.
    /// </summary>
    internal static ATL.g* MoveStrings(std.ag* i, ATL.g* _First, ATL.g* _Last, ATL.g* _Ptr) {
        return UninitMoveStrings(_First, _Last, _Ptr, (PointerAssigner*)((nint)i + 8));
    }

    /// <summary>
    /// Returns i untouched; nothing is copied from the element allocator.
    /// </summary>
    internal static std.an* InitAuxAllocatorFromStrings(std.an* i, PointerAssigner* m) {
        return i;
    }

    internal static int* MoveInts(std.ah* i, int* _First, int* _Last, int* _Ptr) {
        return UninitMoveInts(_First, _Last, _Ptr, (PointerMover*)((nint)i + 8));
    }

    internal static std.an* InitAuxAllocatorFromInts(std.an* i, PointerMover* m) {
        return i;
    }

    /// <summary>
    /// Destroys one element in place through DestroySingleString.
    /// </summary>
    internal static void DestroyString(PointerAssigner* i, ATL.g* _Ptr) {
        DestroySingleString(_Ptr);
    }

    /// <summary>
    /// Forwards to UncheckedFillInts; the allocator and tag arguments only pick this overload.
    /// </summary>
    internal static void FillInts(int* _First, uint _Count, int* _Val, PointerMover* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        UncheckedFillInts(_First, _Count, _Val);
    }

    /// <summary>
    /// The tag argument picks the overload that reads the raw pointer stored at _It.
    /// </summary>
    internal static ATL.g* UncheckedStringBase(ATL.g** _It) {
        return UncheckedStringBase(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    /// <summary>
    /// Assigns *_Val to each already constructed element in [_First, _Last); an empty range assigns
    /// nothing.
    /// </summary>
    internal static void FillStrings(ATL.g* _First, ATL.g* _Last, ATL.g* _Val) {
        while (_First != _Last) {
            AssignString(_First, _Val);
            _First = (ATL.g*)((nint)_First + 4);
        }
    }

    /// <summary>
    /// These category helpers return their argument or an empty tag; the tags only steer overload
    /// choice.
    /// </summary>
    internal static std.random_access_iterator_tag* InitStringCategory(std.random_access_iterator_tag* i, ATL.g** m, ATL.g** n) {
        return i;
    }

    internal static std._Undefined_move_tag StringMoveCategory(ATL.g** i) {
        std._Undefined_move_tag result = default;
        return result;
    }

    internal static int* UncheckedIntBase(int** _It) {
        return UncheckedIntBase(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    /// <summary>
    /// Writes *_Val into each int from _First up to _Last; equal pointers write nothing.
    /// </summary>
    internal static void FillIntRange(int* _First, int* _Last, int* _Val) {
        while (_First != _Last) {
            *_First = *_Val;
            _First = (int*)((nint)_First + 4);
        }
    }

    internal static std.random_access_iterator_tag* InitIntCategory(std.random_access_iterator_tag* i, int** m, int** n) {
        return i;
    }

    internal static std._Undefined_move_tag IntMoveCategory(int** i) {
        std._Undefined_move_tag result = default;
        return result;
    }

    /// <summary>
    /// Flag 0 finalizes the element without freeing its memory, which belongs to the container's
    /// storage block.
    /// </summary>
    internal static void DestroySingleString(ATL.g* _Ptr) {
        DeleteString(_Ptr, 0u);
    }

    /// <summary>
    /// Always finalizes; the block is passed to delete only when bit 0 of m is set, for example m =
    /// 1.
    /// </summary>
    internal static void* DeleteString(ATL.g* i, uint m) {
        FinalizeString(i);
        if ((m & 1u) != 0) {
            delete((void*)i);
        }
        return (void*)i;
    }

    /// <summary>
    /// Builds a copy of *_Val in the storage at _Ptr, which must not yet hold a constructed
    /// element.
    /// </summary>
    internal static void ConstructStringAt(PointerAssigner* i, ATL.g* _Ptr, ATL.g* _Val) {
        ConstructStringInPlace(_Ptr, _Val);
    }

    /// <summary>
    /// Unwraps a checked iterator to the raw element pointer it holds at offset 4.
    /// </summary>
    internal static ATL.g* CheckedStringConstBase(std.ac* _It) {
        return StringConstIteratorPointer(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static std._Nonscalar_ptr_iterator_tag StringConstPointerCategory(std.ac* i, ATL.g** m) {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    internal static ATL.g* CheckedStringBase(std.ad* _It) {
        return StringIteratorPointer(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    /// <summary>
    /// The tags only fix the overload; the work is CopyConstructStrings.
    /// </summary>
    internal static ATL.g* UninitCopyStrings(ATL.g* _First, ATL.g* _Last, ATL.g* _Dest, PointerAssigner* _Al, std._Undefined_move_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        return CopyConstructStrings(_First, _Last, _Dest, _Al);
    }

    internal static int* CheckedIntConstBase(std.ae* _It) {
        return IntConstIteratorPointer(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static std._Scalar_ptr_iterator_tag IntConstPointerCategory(std.ae* i, int** m) {
        std._Scalar_ptr_iterator_tag result = default;
        return result;
    }

    /// <summary>
    /// Copies the ints with memmove_s and returns the destination end; both the copy length and the
    /// destination size are num * 4 bytes.
    /// </summary>
    internal static int* CopyIntsForward(int* _First, int* _Last, int* _Dest, PointerMover* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        // Element count from the byte gap: _First P and _Last P + 12 give 12 >> 2 = 3.
        uint num = (uint)((int)((nint)_Last - (nint)_First) >> 2);
        int* result;
        int* ptr = (int*)((nint)_Dest + (int)(num * 4));
        // An empty range skips the memmove_s call and returns _Dest unchanged.
        if (num > 0) {
            memmove_s((void*)_Dest, num * 4, (void*)_First, num * 4);
        }
        result = ptr;
        return result;
    }

    internal static int* CheckedIntBase(std.af* _It) {
        return IntIteratorPointer(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static int* UninitCopyInts(int* _First, int* _Last, int* _Dest, PointerMover* _Al, std._Undefined_move_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        return CopyConstructInts(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// Reads the pointer stored at _It back as a 32-bit value.
    /// </summary>
    internal static ATL.g* UncheckedStringBase(ATL.g** _It, std._Unchanged_checked_iterator_base_type_tag __unnamed001) {
        return (ATL.g*)*(int*)_It;
    }

    internal static int* UncheckedIntBase(int** _It, std._Unchanged_checked_iterator_base_type_tag __unnamed001) {
        return (int*)*(int*)_It;
    }

    /// <summary>
    /// _Dest is the end of the target range. Example: three ints and _Dest at Q + 20 copy into Q +
    /// 8 to Q + 20, and Q + 8 is returned.
    /// </summary>
    internal static int* CopyIntsBackward(int* _First, int* _Last, int* _Dest, std.random_access_iterator_tag __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        int num = (int)((int)((nint)_Last - (nint)_First) >> 2);
        // The target start is found by stepping back num elements from _Dest.
        int* ptr = (int*)((nint)_Dest - num * 4);
        if (num > 0) {
            memmove_s((void*)ptr, (uint)(num * 4), (void*)_First, (uint)(num * 4));
        }
        int* result = ptr;
        return result;
    }

    internal static ATL.g* StringConstIteratorPointer(std.ac* _It, std._Different_checked_iterator_base_type_tag __unnamed001) {
        return ConstStringPointer(_It);
    }

    internal static ATL.g* StringIteratorPointer(std.ad* _It, std._Different_checked_iterator_base_type_tag __unnamed001) {
        return MutableStringPointer(_It);
    }

    internal static int* IntConstIteratorPointer(std.ae* _It, std._Different_checked_iterator_base_type_tag __unnamed001) {
        return ConstIntPointer(_It);
    }

    internal static int* IntIteratorPointer(std.af* _It, std._Different_checked_iterator_base_type_tag __unnamed001) {
        return MutableIntPointer(_It);
    }

    internal static std.random_access_iterator_tag* InitIntCategoryFrom(std.random_access_iterator_tag* i, int** m) {
        return i;
    }

    /// <summary>
    /// Assigns from the last element toward the first; for overlapping ranges that move toward
    /// higher addresses this reads each source before it is overwritten. Returns the new start of
    /// the destination.
    /// </summary>
    internal static ATL.g* CopyStringsBackward(ATL.g* _First, ATL.g* _Last, ATL.g* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        while (_First != _Last) {
            _Last = (ATL.g*)((nint)_Last - 4);
            _Dest = (ATL.g*)((nint)_Dest - 4);
            AssignString(_Dest, _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Each of these four reads the element pointer an iterator keeps at offset 4.
    /// </summary>
    internal static ATL.g* ConstStringPointer(std.ac* i) {
        return (ATL.g*)*(int*)((nint)i + 4);
    }

    internal static ATL.g* MutableStringPointer(std.ad* i) {
        return (ATL.g*)*(int*)((nint)i + 4);
    }

    internal static int* ConstIntPointer(std.ae* i) {
        return (int*)*(int*)((nint)i + 4);
    }

    internal static int* MutableIntPointer(std.af* i) {
        return (int*)*(int*)((nint)i + 4);
    }

    /// <summary>
    /// Same steps as CopyIntsForward: memmove_s over num * 4 bytes and a return of _Dest + num * 4.
    /// </summary>
    internal static int* CopyIntsUnchecked(int* _First, int* _Last, int* _Dest, PointerMover* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        uint num = (uint)((int)((nint)_Last - (nint)_First) >> 2);
        int* result;
        int* ptr = (int*)((nint)_Dest + (int)(num * 4));
        if (num > 0) {
            memmove_s((void*)_Dest, num * 4, (void*)_First, num * 4);
        }
        result = ptr;
        return result;
    }

    /// <summary>
    /// Writes *_Val _Count times from _First onward; a count of 0 writes nothing.
    /// </summary>
    internal static void FillIntCount(int* _First, uint _Count, int* _Val, std._Range_checked_iterator_tag __unnamed003) {
        while (_Count > 0) {
            _Count--;
            *_First = *_Val;
            _First = (int*)((nint)_First + 4);
        }
    }

    /// <summary>
    /// Placement delete: there is nothing to free, because the storage belongs to the caller.
    /// </summary>
    internal static void delete(void* i, void* m) {
    }

    /// <summary>
    /// Returns _Where as is, so ConstructStringInPlace builds its element in existing storage
    /// without allocating.
    /// </summary>
    internal static void* @new(uint __unnamed000, void* _Where) {
        return _Where;
    }

    /// <summary>
    /// Offset 0 holds the result of AfxIsModuleDll and offset 4 the instance handle, which
    /// FinishPostDllMain reuses for the reason-0 call.
    /// </summary>
    internal static PostDllMain* InitPostDllMain(PostDllMain* i) {
        *(int*)i = 0;
        *(int*)i = AfxIsModuleDll();
        HINSTANCE__* hINSTANCE__ = AfxGetInstanceHandleHelper();
        *(int*)((nint)i + 4) = (int)hINSTANCE__;
        // InternalDllMain runs with reason 1 only when the stored flag is nonzero.
        if (*(int*)i != 0) {
            InternalDllMain(hINSTANCE__, 1u, (void*)0);
        }
        return i;
    }

    /// <summary>
    /// Depends on the fields InitPostDllMain stored; with a zero flag nothing is called.
    /// </summary>
    internal static void FinishPostDllMain(PostDllMain* i) {
        if (*(int*)i != 0) {
            InternalDllMain((HINSTANCE__*)*(int*)((nint)i + 4), 0u, (void*)0);
        }
    }

    /// <summary>
    /// Calls RawDllMain with reason 1 and returns i with no fields written.
    /// </summary>
    internal static PostRawDllMain* InitPostRawDllMain(PostRawDllMain* i) {
        RawDllMain((HINSTANCE__*)0, 1u, (void*)0);
        return i;
    }

    /// <summary>
    /// Runs the reason-1 call, then puts the matching reason-0 call on the process-wide exit list,
    /// so _exit_callback runs it at teardown.
    /// </summary>
    internal static void RunRawDllMainAttach() {
        RawDllMain((HINSTANCE__*)0, 1u, (void*)0);
        // Registration fails with -1, without throwing, when _initatexit_m has not created the
        // list or the list is full; in that case the detach call is never queued.
        _atexit_m((delegate*<void>)(&RunRawDllMainDetach));
    }

    /// <summary>
    /// Entry on the process-wide exit list, run by RunExitList through _exit_callback.
    /// </summary>
    internal static void RunRawDllMainDetach() {
        RawDllMain((HINSTANCE__*)0, 0u, (void*)0);
    }

    /// <summary>
    /// Decides from the two recorded reasons whether managed start-up may run now.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CanRunManagedCode() {
        bool result;
        // No reason recorded means managed code may run; an override reason other than
        // uint.MaxValue also allows it.
        if (__native_dllmain_reason == uint.MaxValue) {
            result = true;
        }
        else if (__native_vcclrit_reason != uint.MaxValue) {
            result = true;
        }
        else {
            // Otherwise reasons 1 and 0 block managed code and any other value allows it; for
            // example reason 1 with no override gives false.
            result = __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
        }
        return result;
    }

    /// <summary>
    /// Ignores cookie and returns 0; the boxed value is only kept alive up to the call.
    /// </summary>
    internal static int KeepAliveCallback(void* cookie) {
        System.GC.KeepAlive((object)int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Parsed as (default domain and not started) or (managed code allowed, native side not
    /// started, state __uninitialized). The first load in the default domain passes the first half;
    /// a second domain fails both once nativeStarted is true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldInitialize() {
        return IsDefaultDomain() && !defaultDomainStarted || CanRunManagedCode() && !nativeStarted && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    /// <summary>
    /// RunInitializers calls these resets on every load so each domain starts from clear flags.
    /// </summary>
    internal static void ResetExitHook() {
        exitHookRegistered = 0;
    }

    internal static void ResetExitInProgress() {
        exitInProgress = 0;
    }

    internal static void ResetModuleLoaded() {
        moduleLoaded = false;
    }

    internal static void ResetRegistrationProgress() {
        registrationProgress = b.Progress.State.NotStarted;
    }

    internal static void ResetUnloadProgress() {
        unloadProgress = b.Progress.State.NotStarted;
    }

    internal static void ResetShutdownProgress() {
        shutdownProgress = b.Progress.State.NotStarted;
    }

    internal static void ResetStartupProgress() {
        startupProgress = b.Progress.State.NotStarted;
    }

    /// <summary>
    /// Writes the failure message first, so an exception in the steps that follow is reported with
    /// it.
    /// </summary>
    internal static void InitializeDefaultAppDomain(b.LanguageSupport* i) {
        SetSlotMessage((NativeHandleSlot*)i, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        KeepAliveCallback(null);
    }

    /// <summary>
    /// The message is replaced before registration, so a failure here names this phase;
    /// OnDomainUnload is the handler registered.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void RegisterUnloadEvents(b.LanguageSupport* i) {
        SetSlotMessage((NativeHandleSlot*)i, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(OnDomainUnload));
    }

    /// <summary>
    /// Runs the per-domain exit list; used on the failure path in CleanupAfterFailure.
    /// </summary>
    internal static void RunAppExitCallback() {
        _app_exit_callback();
    }

    /// <summary>
    /// Clears the startup state only when startedCrt is set, after _cexit, so a later start sees
    /// state 0; nativeStarted is cleared in every case.
    /// </summary>
    internal static int NativeExitCallback(void* cookie) {
        // Runs the process-wide exit list first, which includes the queued reason-0 RawDllMain
        // call, before the CRT exit.
        _exit_callback();
        defaultDomainStarted = false;
        if (startedCrt) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            startedCrt = false;
        }
        nativeStarted = false;
        return 0;
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnDomainUnload(object source, System.EventArgs arguments) {
        // Both conditions must hold: registration has finished, and this is the first caller to
        // swap exitInProgress from 0 to 1.
        if (exitHookRegistered != 0 && System.Threading.Interlocked.Exchange(ref exitInProgress, 1) == 0) {
            // Only the caller that brings loadCount to zero runs NativeExitCallback, so the final
            // teardown happens once even with several loads.
            bool flag = System.Threading.Interlocked.Decrement(ref loadCount) == 0;
            // The per-domain list runs for every unloading domain, before any process-wide
            // teardown.
            _app_exit_callback();
            if (flag) {
                NativeExitCallback(null);
            }
        }
    }

    /// <summary>
    /// Undoes the loadCount increment made by InitializeModule and runs the exit callback; a failure
    /// here is wrapped together with the original exception.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void CleanupAfterFailure(b.LanguageSupport* i, System.Exception innerException) {
        try {
            // Same order as OnDomainUnload: decrement, domain list, then native teardown if the
            // count reached 0.
            bool flag = System.Threading.Interlocked.Decrement(ref loadCount) == 0;
            RunAppExitCallback();
            if (flag) {
                NativeExitCallback(null);
            }
        }
        catch (System.Exception ex) {
            // When cleanup itself throws, the original load exception and the cleanup exception
            // are reported together.
            ThrowNestedLoadException(innerException, ex);
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void InitializeModule(b.LanguageSupport* i) {
        // flag records whether loadCount was incremented, so cleanup after a failure decrements only
        // what was actually added.
        bool flag = false;
        // The empty try with work in its finally, after PrepareConstrainedRegions, keeps the
        // increment and the flag assignment from being separated by a thread abort.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            // Default message, replaced by later phases, so the message reported names the last
            // phase that started.
            SetSlotMessage((NativeHandleSlot*)i, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            }
            finally {
                System.Threading.Interlocked.Increment(ref loadCount);
                flag = true;
            }
            // Any exception from the initializers reaches the catch below with flag already true.
            RunInitializers(i);
        }
        catch (System.Exception ex) {
            if (flag) {
                CleanupAfterFailure(i, ex);
            }
            // The slot still holds its message here; Main frees it only in its finally, after this
            // exception leaves InitializeModule.
            ThrowModuleLoadException(GetSlotMessage((NativeHandleSlot*)i), ex);
        }
    }

    /// <summary>
    /// b.LanguageSupport is used as a slot holding one GCHandle, which carries the current failure
    /// message.
    /// </summary>
    internal static b.LanguageSupport* InitLanguageSupport(b.LanguageSupport* i) {
        AllocSlot((NativeHandleSlot*)i);
        return i;
    }

    internal static void DestroyLanguageSupport(b.LanguageSupport* i) {
        FreeSlot((NativeHandleSlot*)i);
    }

    /// <summary>
    /// The handle starts with a null target; SetSlotMessage fills it and GetSlotMessage reads it
    /// back.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static NativeHandleSlot* AllocSlot(NativeHandleSlot* i) {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)i = (int)handle.ToPointer();
        return i;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeSlot(NativeHandleSlot* i) {
        System.IntPtr handle = new System.IntPtr(*(int*)i);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gCHandle.Free();
        *(int*)i = 0;
    }

    /// <summary>
    /// Replaces the target string without allocating a new handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static NativeHandleSlot* SetSlotMessage(NativeHandleSlot* i, string t) {
        System.IntPtr handle = new System.IntPtr(*(int*)i);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gCHandle.Target = t;
        return i;
    }

    /// <summary>
    /// The cast to string assumes the target was set by SetSlotMessage; a null target returns null.
    /// </summary>
    internal static string GetSlotMessage(NativeHandleSlot* i) {
        System.IntPtr handle = new System.IntPtr(*(int*)i);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Returns the boxed GCHandle, or null when no lock exists, so callers can test for null before
    /// casting.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ValueType GetLockHandle() {
        if (lockHandle != null) {
            System.IntPtr handle = new System.IntPtr(lockHandle);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    /// <summary>
    /// A lock exists when the handle exists and its target is not null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockInitialized() {
        return GetLockObject() != null;
    }

    /// <summary>
    /// Counts every call; only a call that finds no lock creates the object and restarts the count
    /// from 0, so the first call leaves lockDepth at 1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void InitLock() {
        if (!IsLockInitialized()) {
            object value = new object();
            // lockHandle is cleared before SetLockObject allocates the new handle.
            lockHandle = null;
            SetLockObject(value);
            lockDepth = 0;
        }
        lockDepth++;
    }

    /// <summary>
    /// Returns true only when it actually entered the monitor; with no lock it does nothing and
    /// returns false.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnterLock() {
        bool result = false;
        if (IsLockInitialized()) {
            System.Threading.Monitor.Enter(GetLockObject());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Mirrors EnterLock: Monitor.Exit is called only when a lock exists.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ExitLock() {
        bool result = false;
        if (IsLockInitialized()) {
            System.Threading.Monitor.Exit(GetLockObject());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Every call increments lockDepth, so each exit-list setup must be matched by one ReleaseLock.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnsureLock() {
        InitLock();
        return IsLockInitialized();
    }

    /// <summary>
    /// Decrements the nesting depth and tears the lock down through FreeLockHandle only at zero.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLock() {
        lockDepth--;
        if (lockDepth == 0) {
            FreeLockHandle();
        }
    }

    /// <summary>
    /// Creates the process-wide exit list: 128 unmanaged bytes with begin and end set to the same
    /// encoded start, meaning empty. Returns 0 when no lock could be set up.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int _initatexit_m() {
        int result = 0;
        if (EnsureLock()) {
            // 128 bytes hold 32 entries of 4 bytes, the figure stored as the list size.
            System.IntPtr handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_m = _encode_pointer(handle.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the per-domain list, but it returns 1 in every case; with no lock, its size
    /// stays as it was.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int _initatexit_app_domain() {
        if (EnsureLock()) {
            System.IntPtr handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = _encode_pointer(handle.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// The module that contains b.ThisModule, the one whose metadata ResolveMethodPointer resolves
    /// against.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle CurrentModuleHandle() {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a metadata token, resolves it to a method in this module and
    /// returns that method's native entry point.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        System.IntPtr functionPointer = CurrentModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// The slot lives on the stack for the whole call; the finally frees its handle after any load
    /// exception has read the message. Returns 0 whenever InitializeModule returns.
    /// </summary>
    [System.STAThread]
    internal static int Main() {
        b.LanguageSupport languageSupport;
        InitLanguageSupport(&languageSupport);
        try {
            InitializeModule(&languageSupport);
        }
        finally {
            DestroyLanguageSupport(&languageSupport);
        }
        return 0;
    }

    /// <summary>
    /// RunInitializers uses this, through ShouldInitialize, to tell the first domain apart from
    /// later ones.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDefaultDomain() {
        return System.AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    /// <summary>
    /// Native start-up runs once per process, before the per-domain initialisers that run on every
    /// load.
    /// </summary>
    internal static void RunInitializers(b.LanguageSupport* i) {
        // On a second domain ShouldInitialize is false, so only the per-domain steps from
        // ResetExitHook onward run.
        if (ShouldInitialize()) {
            InitializeDefaultAppDomain(i);
            // The state reads __initializing while the process-wide list is set up and the
            // reason-1 call runs, and __initialized after.
            __native_startup_state = __enative_startup_state.__initializing;
            _initatexit_m();
            RunRawDllMainAttach();
            __native_startup_state = __enative_startup_state.__initialized;
            defaultDomainStarted = true;
            nativeStarted = true;
            startedCrt = true;
        }
        // These resets run before the unload handler is registered, so a handler call can never
        // see flags left from an earlier load.
        ResetExitHook();
        ResetExitInProgress();
        ResetModuleLoaded();
        ResetRegistrationProgress();
        ResetUnloadProgress();
        ResetShutdownProgress();
        ResetStartupProgress();
        // Each per-domain list setup takes one more lockDepth count, which RunExitList gives back.
        _initatexit_app_domain();
        RegisterUnloadEvents(i);
        // Set last, so OnDomainUnload does nothing until every step above has succeeded.
        exitHookRegistered = 1;
    }

    /// <summary>
    /// Appends f, encoded, to the process exit list: 0, or -1 when the list does not exist or its
    /// __exit_list_size * 4 bytes hold no further entry.
    /// </summary>
    internal static int _atexit_m(delegate*<void> f) {
        // Starts as failure; only an append that fits sets 0.
        int result = -1;
        // The returned bool is not checked; ExitLock below also does nothing when no lock exists.
        EnterLock();
        void** end = (void**)_decode_pointer(__onexitend_m);
        // With 4-byte pointers and 32 entries from begin B, the limit is B + 128: an end at B +
        // 124 still accepts the 32nd entry, and an end at B + 128 is refused.
        if (__exit_list_size != 0 && (nint)(end + 1) <= (nint)_decode_pointer(__onexitbegin_m) + __exit_list_size * 4) {
            *end = _encode_pointer(f);
            __onexitend_m = _encode_pointer(end + 1);
            result = 0;
        }
        ExitLock();
        return result;
    }

    /// <summary>
    /// Both callbacks pass the static size field by reference, so RunExitList can mark the list as
    /// run.
    /// </summary>
    internal static void _exit_callback() {
        RunExitList(ref __exit_list_size, __onexitbegin_m, __onexitend_m);
    }

    internal static void _app_exit_callback() {
        RunExitList(ref __exit_list_size_app_domain, __onexitbegin_app_domain, __onexitend_app_domain);
    }

    /// <summary>
    /// When the list exists, calls its entries from the last to the first, frees it, sets its size
    /// to 0 and releases the lock that its _initatexit call took.
    /// </summary>
    internal static void RunExitList(ref uint size, void* begin, void* end) {
        // The size field alone marks a live list; begin and end are passed by value and are not
        // reset here.
        if (size != 0) {
            void** first = (void**)_decode_pointer(begin);
            // Walks from the end toward the start, so entries run in reverse order of
            // registration.
            for (void** entry = (void**)_decode_pointer(end); entry != first;) {
                entry--;
                ((delegate*<void>)_decode_pointer(*entry))();
            }
            // The list memory came from AllocHGlobal in the _initatexit methods, so FreeHGlobal
            // releases it.
            System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)first);
            // Setting the size to 0 turns a second call for the same list into a no-op, which also
            // prevents a second ReleaseLock.
            size = 0;
            // With both lists set up lockDepth is 2; running the first list leaves 1, and the
            // second frees the lock object.
            ReleaseLock();
        }
    }

    /// <summary>
    /// Returns null when there is no handle; otherwise the handle's target.
    /// </summary>
    internal static object GetLockObject() {
        System.ValueType handle = GetLockHandle();
        return handle == null ? null : ((System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Allocates a normal GCHandle to value and keeps its IntPtr form in lockHandle.
    /// </summary>
    internal static void SetLockObject(object value) {
        lockHandle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// Frees the handle and clears lockHandle, so IsLockInitialized reports false until InitLock
    /// runs again.
    /// </summary>
    internal static void FreeLockHandle() {
        ((System.Runtime.InteropServices.GCHandle)GetLockHandle()).Free();
        lockHandle = null;
    }

    /// <summary>
    /// Both factories copy the null-terminated text into a new managed string before compiling it.
    /// </summary>
    internal static System.Text.RegularExpressions.Regex NewRegex(char* s) {
        return new System.Text.RegularExpressions.Regex(new string(s));
    }

    internal static System.Text.RegularExpressions.Regex NewRegexWithOptions(char* s, int opt) {
        return new System.Text.RegularExpressions.Regex(new string(s), (System.Text.RegularExpressions.RegexOptions)opt);
    }

    /// <summary>
    /// The allocator structs are copied as plain values; they carry no pointers of their own.
    /// </summary>
    internal static PointerAssigner* AssignStringAllocator(PointerAssigner* destination, PointerAssigner* source) {
        *destination = *source;
        return destination;
    }

    internal static PointerMover* AssignIntAllocator(PointerMover* destination, PointerMover* source) {
        *destination = *source;
        return destination;
    }

    /// <summary>
    /// Byte count is _Count * 4 in unsigned arithmetic; the max-size limit keeps it within a uint.
    /// </summary>
    internal static ATL.g* AllocateStringStorage(uint _Count, int __unnamed001) {
        return (ATL.g*)@new(_Count * 4);
    }

    internal static int* AllocateIntStorage(uint _Count, int __unnamed001) {
        return (int*)@new(_Count * 4);
    }

    internal static std._Aux_cont* AllocateAuxStorage(uint _Count, int __unnamed001) {
        return (std._Aux_cont*)@new(_Count * 4);
    }

    /// <summary>
    /// Throws ArgumentException with a fixed message on every call.
    /// </summary>
    internal static void ThrowVectorTooLong() {
        throw new System.ArgumentException("vector<T> too long");
    }

    /// <summary>
    /// Constructs _Count copies of *_Val in place, 4 bytes apart; a count of 0 constructs nothing.
    /// </summary>
    internal static void ConstructStrings(ATL.g* _First, uint _Count, ATL.g* _Val, PointerAssigner* _Al) {
        while (_Count > 0) {
            _Count--;
            ConstructStringAt(_Al, _First, _Val);
            _First = (ATL.g*)((nint)_First + 4);
        }
    }

    internal static void ConstructStringInPlace(ATL.g* _Ptr, ATL.g* _Val) {
        ConstructString((ATL.g*)@new(4u, (void*)_Ptr), _Val);
    }

    /// <summary>
    /// Copy-constructs [_First, _Last) at _Dest and returns the end of the new strings.
    /// </summary>
    internal static ATL.g* CopyConstructStrings(ATL.g* _First, ATL.g* _Last, ATL.g* _Dest, PointerAssigner* _Al) {
        while (_First != _Last) {
            ConstructStringAt(_Al, _Dest, _First);
            _First = (ATL.g*)((nint)_First + 4);
            _Dest = (ATL.g*)((nint)_Dest + 4);
        }
        return _Dest;
    }

    /// <summary>
    /// The tag from IntPointerCategory picks FillInts, which fills through UncheckedFillInts and
    /// FillIntCount.
    /// </summary>
    internal static void UninitFillInts(int* _First, uint _Count, int* _Val, PointerMover* _Al) {
        FillInts(_First, _Count, _Val, _Al, IntPointerCategory(&_First, &_First), default(std._Range_checked_iterator_tag));
    }

    internal static void UncheckedFillInts(int* _First, uint _Count, int* _Val) {
        FillIntCount(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// Chooses the memmove-based forward copy through the scalar tag.
    /// </summary>
    internal static int* CopyConstructInts(int* _First, int* _Last, int* _Dest, PointerMover* _Al) {
        return CopyIntsForward(_First, _Last, _Dest, _Al, IntPointerCategory(&_First, &_Dest), default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// The non-scalar tag picks the element-by-element destructor loop in DestroyStrings.
    /// </summary>
    internal static void DestroyStringElements(ATL.g* _First, ATL.g* _Last, PointerAssigner* _Al) {
        DestroyStrings(_First, _Last, _Al, StringPointerCategory(&_First, &_First));
    }

    /// <summary>
    /// The scalar tag picks DestroyInts, so no per-element work is done for ints.
    /// </summary>
    internal static void DestroyIntElements(int* _First, int* _Last, PointerMover* _Al) {
        DestroyInts(_First, _Last, _Al, IntPointerCategory(&_First, &_First));
    }

    /// <summary>
    /// Both iterators are unwrapped to the raw pointers at their offset 4 before the copy.
    /// </summary>
    internal static ATL.g* UninitMoveStringConstRange(std.ac _First, std.ac _Last, ATL.g* _Dest, PointerAssigner* _Al) {
        return UninitCopyStrings(CheckedStringConstBase(&_First), CheckedStringConstBase(&_Last), _Dest, _Al, StringMoveCategory(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static ATL.g* UninitMoveStringRange(std.ad _First, std.ad _Last, ATL.g* _Dest, PointerAssigner* _Al) {
        return UninitCopyStrings(CheckedStringBase(&_First), CheckedStringBase(&_Last), _Dest, _Al, StringMoveCategory(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static int* UninitMoveIntConstRange(std.ae _First, std.ae _Last, int* _Dest, PointerMover* _Al) {
        return UninitCopyInts(CheckedIntConstBase(&_First), CheckedIntConstBase(&_Last), _Dest, _Al, IntMoveCategory(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static int* UninitMoveIntRange(std.af _First, std.af _Last, int* _Dest, PointerMover* _Al) {
        return UninitCopyInts(CheckedIntBase(&_First), CheckedIntBase(&_Last), _Dest, _Al, IntMoveCategory(&_Dest), default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// Raw pointers pass through UncheckedStringBase unchanged before the same copy-construct path.
    /// </summary>
    internal static ATL.g* UninitMoveStrings(ATL.g* _First, ATL.g* _Last, ATL.g* _Dest, PointerAssigner* _Al) {
        return UninitCopyStrings(UncheckedStringBase(&_First), UncheckedStringBase(&_Last), _Dest, _Al, StringMoveCategory(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static int* UninitMoveInts(int* _First, int* _Last, int* _Dest, PointerMover* _Al) {
        return UninitCopyInts(UncheckedIntBase(&_First), UncheckedIntBase(&_Last), _Dest, _Al, IntMoveCategory(&_Dest), default(std._Range_checked_iterator_tag));
    }

    /// <summary>
    /// The container that the iterator belongs to: the owner of the _Aux_cont whose address the
    /// iterator holds.
    /// </summary>
    internal static std._Container_base_aux* GetIteratorContainer(std._Iterator_base_aux* i) {
        return GetAuxContainerOwner((std._Aux_cont*)*(int*)i);
    }

    /// <summary>
    /// Frees the single auxiliary block at offset 0 and clears that field, which detaches iterators
    /// that compare by block address from any container.
    /// </summary>
    internal static void ReleaseStringAuxContainer(std.ak* i) {
        DeallocateAuxContainers((std.an*)((nint)i + 4), (std._Aux_cont*)*(int*)i, 1u);
        *(int*)i = 0;
    }

    /// <summary>
    /// Same as ReleaseStringAuxContainer, for the int container.
    /// </summary>
    internal static void ReleaseIntAuxContainer(std.al* i) {
        DeallocateAuxContainers((std.an*)((nint)i + 4), (std._Aux_cont*)*(int*)i, 1u);
        *(int*)i = 0;
    }

    /// <summary>
    /// Constructs an empty vector whose _Aux_cont, at +0, names the vector as its owner; the vector
    /// must lie in memory from @new, since its address goes into a 32-bit slot.
    /// </summary>
    internal static std.ag* InitStringVector(std.ag* i) {
        *(int*)i = (int)InitAuxContainer(AllocateAuxContainers((std.an*)((nint)i + 4), 1u), (std._Container_base_aux*)i);
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 20) = 0;
        return i;
    }

    /// <summary>
    /// Same setup as InitStringVector: one auxiliary block naming this object as owner, and three
    /// null element pointers, so StringVectorBuy or IntVectorBuy must run before elements exist.
    /// </summary>
    internal static std.ah* InitIntVector(std.ah* i) {
        *(int*)i = (int)InitAuxContainer(AllocateAuxContainers((std.an*)((nint)i + 4), 1u), (std._Container_base_aux*)i);
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 20) = 0;
        return i;
    }
}
