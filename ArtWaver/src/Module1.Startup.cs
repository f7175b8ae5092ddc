/*
 * Holds the start-up logic for the C runtime and the program, plus helpers that work on native
 * structures through raw pointers. The runtime part tracks the DllMain and vcclrit reasons,
 * several initialization flags and a shared DomainCount. Initialize raises that count and runs the
 * per-domain setup, while DomainUnload or Cleanup lower it, and only the call that brings it to
 * zero runs the native exit path. A GC handle stored in the first word of a LanguageSupport block
 * holds the failure message for the stage that is running. PrepareRun decides whether start-up
 * goes on: when another instance is found, it leaves the command-line file in the registry for
 * that instance, brings the instance's window forward and returns false. The other helpers read
 * and write fixed byte offsets of string and layer vectors with their checked iterators, a
 * critical-section locker, and float and int rectangles and vectors, so each offset has to match
 * the native layout.
 */
using Microsoft.VisualC;
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using ArtWaver;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;
using ctrls;
using System.Globalization;
using System.Resources;

[assembly: AssemblyVersion("1.3.2.341")]

/// <summary>
/// The C runtime's start-up and the single-instance hand-off at the program's start, then the
/// helpers of the native value types: strings and their vectors, the layer vector, the locker,
/// rectangles and vectors.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// The value uint.MaxValue in __native_dllmain_reason marks that no DllMain reason is current,
    /// so any other value means the code is running inside DllMain.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    /// <summary>
    /// Reason 1 is the process-attach notification and reason 0 is process-detach, which are the
    /// standard DllMain reason codes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// Uses the same uint.MaxValue sentinel test, here on __native_vcclrit_reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// Managed code counts as safe in three cases: outside DllMain, inside the vcclrit path, or
    /// under a DllMain reason other than attach or detach. For example, reason 2 returns true,
    /// while reason 1 without vcclrit returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Ignores its cookie and returns 0.
    /// </summary>
    internal static int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        // Initialization is needed in either of two cases: IsNativeInitialized holds and
        // InitializedPerModule is clear, or IsDefaultDomain holds, InitializedNative is clear and
        // startup is still uninitialized.
        return IsNativeInitialized() && !InitializedPerModule || IsDefaultDomain() && !InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    /// <summary>
    /// Uninitialization is due exactly when the per-domain flag is set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return InitializedPerAppDomain;
    }

    /// <summary>
    /// These resets return the counters to 0, the domain flag to false and the four progress states
    /// to NotStarted.
    /// </summary>
    internal static void ResetInitializedFlag()
    {
        Initialized = 0;
    }

    internal static void ResetUninitializedFlag()
    {
        Uninitialized = 0;
    }

    internal static void ResetDomainFlag()
    {
        ModuleInitialized = false;
    }

    internal static void ResetFirstProgressState()
    {
        FirstProgressState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetSecondProgressState()
    {
        SecondProgressState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetThirdProgressState()
    {
        ThirdProgressState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetFourthProgressState()
    {
        FourthProgressState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    /// <summary>
    /// Stores this stage's failure message in the handle before InitializeNative runs, so the
    /// handle names this stage if that call fails.
    /// </summary>
    internal static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self)
    {
        SetGcRootTarget((gcroot*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeNative();
    }

    /// <summary>
    /// Sets its own stage message, then registers DomainUnload as the handler for the domain's
    /// unload event.
    /// </summary>
    [DebuggerStepThrough]
    internal static void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* self)
    {
        SetGcRootTarget((gcroot*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    internal static void RunAppExitCallbacks()
    {
        _app_exit_callback();
    }

    internal static int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        // The flags are cleared after the exit callback. _cexit runs only when CexitNeeded was set,
        // and the startup state is then reset to uninitialized, so a later check of
        // NeedsInitialization can succeed again.
        InitializedPerModule = false;
        if (CexitNeeded)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            CexitNeeded = false;
        }
        InitializedNative = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // The exchange on Uninitialized makes the unload work run at most once per domain.
        // Initialized must be nonzero, so a domain that never finished initializing does nothing
        // here.
        if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
        {
            // Only the call that brings the shared counter DomainCount to zero runs
            // RunNativeExitCallback after the exit callbacks. Earlier domains only run their own
            // callbacks.
            bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
            _app_exit_callback();
            if (lastDomain)
            {
                RunNativeExitCallback();
            }
        }
    }

    /// <summary>
    /// Runs when initialization fails after DomainCount was raised. It lowers the count, runs this
    /// domain's exit callbacks and, for the last domain, the native ones. An exception from that
    /// work is passed together with innerException to ThrowNestedModuleLoadException.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void Cleanup(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
            RunAppExitCallbacks();
            if (lastDomain)
            {
                RunNativeExitCallback();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
    }

    /// <summary>
    /// Sets the general load-failure message, counts this domain, then runs the per-domain
    /// initialization. A throw ends in ThrowModuleLoadException with whichever message is current
    /// at that point.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void Initialize(CrtImplementationDetails.LanguageSupport* self)
    {
        bool counted = false;
        // The inner finally keeps the increment and the counted flag together. A failure during
        // InitializePerAppDomain then only calls Cleanup when DomainCount was actually raised, so
        // the counter stays balanced.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetGcRootTarget((gcroot*)self, "The C++ module failed to load.\n");
            // The empty try, with the work placed in its finally block, runs the increment and the
            // flag update inside a constrained region that a thread abort does not split.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref DomainCount);
                counted = true;
            }
            // Any failure from here on reaches the handler below with counted already true.
            InitializePerAppDomain(self);
        }
        catch (Exception ex)
        {
            // Cleanup runs only when the increment happened. The handle's target string, set last,
            // then becomes the message passed to ThrowModuleLoadException.
            if (counted)
            {
                Cleanup(self, ex);
            }
            ThrowModuleLoadException(GetGcRootTarget((gcroot*)self), ex);
        }
    }

    /// <summary>
    /// A LanguageSupport block starts with a gcroot, so constructing or destroying it only
    /// allocates or frees that handle.
    /// </summary>
    internal static CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        ConstructGcRoot((gcroot*)self);
        return self;
    }

    internal static void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        DestroyGcRoot((gcroot*)self);
    }

    /// <summary>
    /// Allocates a GC handle with a null target and stores its value in the block's first 32-bit
    /// word. The handle stays allocated until DestroyGcRoot frees it.
    /// </summary>
    [DebuggerStepThrough]
    internal static gcroot* ConstructGcRoot(gcroot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the stored handle and zeroes the word, so the block no longer refers to that handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static void DestroyGcRoot(gcroot* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Replaces the handle's target. The setup stages use this to hold the message for the stage in
    /// progress, so the last string set tells where a failure happened.
    /// </summary>
    [DebuggerStepThrough]
    internal static gcroot* SetGcRootTarget(gcroot* self, string t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Reads the target back as a string. The cast relies on SetGcRootTarget being the only setter,
    /// and it takes only strings.
    /// </summary>
    internal static string GetGcRootTarget(gcroot* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        return (string)handle.Target;
    }

    /// <summary>
    /// Adds ModuleExitCallback to the domain's exit list.
    /// </summary>
    internal static void RegisterAppDomainExit()
    {
        _atexit_m_appdomain(&ModuleExitCallback);
    }

    /// <summary>
    /// Sets the module flag when it is clear, then returns the flag as read back, so a false result
    /// means setting it did not take effect.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureModuleInitialized()
    {
        if (!IsModuleInitialized())
        {
            SetModuleInitialized();
        }
        return IsModuleInitialized();
    }

    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        int result = 0;
        if (EnsureModuleInitialized())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)intPtr.ToPointer();
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        if (EnsureModuleInitialized())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)intPtr.ToPointer();
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Zeroes the handle word first, so SetBoxedHandle starts from no handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ConstructBoxedHandle(CrtImplementationDetails.BoxedHandle* self, object value)
    {
        *(int*)self = 0;
        SetBoxedHandle(self, value);
    }

    /// <summary>
    /// A zero word means no value was stored, which gives null; otherwise the handle's target is
    /// returned as a boxed value type.
    /// </summary>
    [DebuggerStepThrough]
    internal static ValueType GetBoxedHandleValue(CrtImplementationDetails.BoxedHandle* self)
    {
        uint handleValue = (uint)(*(int*)self);
        if (handleValue != 0u)
        {
            return (ValueType)GCHandle.FromIntPtr(new IntPtr(handleValue)).Target;
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer value as a metadata token, resolves it to a method of this
    /// module and returns that method's native entry point. Callers must therefore pass a method
    /// token, not an address.
    /// </summary>
    [DebuggerStepThrough]
    internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken)
            .GetFunctionPointer().ToPointer();
    }

    /// <summary>
    /// Returns the first listed process other than this one, or null. The list holds the processes
    /// that share this process's name, or, under Mono, those that RunsThisProgram accepts.
    /// </summary>
    internal static Process GetRunningInstance()
    {
        Process currentProcess = Process.GetCurrentProcess();
        Process[] processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
        // Under Mono only this process has the program's name: the others, copies of this program
        // too, are listed under the runtime's (mono, mono-sgen), so those that run it are taken.
        if (Type.GetType("Mono.Runtime") != null)
        {
            processesByName = Array.FindAll(Process.GetProcesses(), RunsThisProgram);
        }
        // With one entry or none, null is returned without comparing any Ids.
        if (processesByName.Length > 1)
        {
            for (int i = 0; i < processesByName.Length; i++)
            {
                Process process = processesByName[i];
                if (process.Id != currentProcess.Id)
                {
                    return process;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True when the process is this runtime running this program's file: its command line (Linux's
    /// /proc) has that file first past the runtime's options. A wrapper that only names the file
    /// (xvfb-run, timeout, sh -c) is not counted.
    /// </summary>
    internal static bool RunsThisProgram(Process process)
    {
        string program = System.IO.Path.GetFileName(typeof(Module1).Assembly.Location);
        try
        {
            string[] arguments = System.IO.File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0');
            // The cmdline file holds NUL-separated arguments. Element 0 is the runtime executable,
            // so the scan starts at 1 and stops at the first argument that does not begin with a
            // dash.
            for (int i = 1; i < arguments.Length; i++)
            {
                if (!arguments[i].StartsWith("-"))
                {
                    // The MainModule comparison also requires the other process to run the same
                    // runtime binary as this one.
                    return string.Equals(System.IO.Path.GetFileName(arguments[i]), program, StringComparison.OrdinalIgnoreCase)
                        && process.MainModule.FileName == Process.GetCurrentProcess().MainModule.FileName;
                }
            }
        }
        catch (Exception)
        {
            // Ended meanwhile, or no /proc.
        }
        return false;
    }

    /// <summary>
    /// OpenFile receives the first argument, or an empty string when there is none. The program's
    /// key under HKCU\Software is created if it is missing, so later reads find a key.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PrepareRun(string[] args, ref string OpenFile)
    {
        OpenFile = string.Empty;
        if (args.Length > 0)
        {
            OpenFile = args[0];
        }
        Process runningInstance = Module1.GetRunningInstance();
        if (Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("ArtWaver") == null)
        {
            Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("ArtWaver");
        }
        // When another instance is running, the file to open is written into a fresh open subkey
        // for it. Deleting the old subkey with throwOnMissing false replaces any earlier request
        // without failing when none exists. The instance's window is then brought to the
        // foreground and shown with command 3, and false tells the caller to stop.
        if (runningInstance != null)
        {
            if (!string.IsNullOrEmpty(OpenFile))
            {
                RegistryKey appKey = Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("ArtWaver", true);
                appKey.DeleteSubKey("open", false);
                RegistryKey registryKey = appKey.CreateSubKey("open");
                registryKey.SetValue("file", OpenFile);
            }
            Module1.SetForegroundWindow((HWND__*)runningInstance.MainWindowHandle);
            Module1.ShowWindow((HWND__*)runningInstance.MainWindowHandle, 3);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets the application's culture and this thread's UI culture to ru-RU before creating the
    /// manager, so lookups through it on this thread resolve Russian resources first. The culture
    /// change stays in effect after the call returns.
    /// </summary>
    internal static ResourceManager GetBuildResourceStringManager()
    {
        Application.CurrentCulture = new CultureInfo("ru-RU");
        Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
        return new ResourceManager("ArtWaver.Common", Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Returns an empty tag whose only role is to select the DestroyRange overload that takes a
    /// category.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag GetPointerCategory(std.NativeNarrowString** first, std.NativeNarrowString** last)
    {
        std._Nonscalar_ptr_iterator_tag category = default(std._Nonscalar_ptr_iterator_tag);
        return category;
    }

    /// <summary>
    /// Destroys each string from _First up to, but not including, _Last, stepping 28 bytes per
    /// element. No memory is freed, and an empty range does nothing.
    /// </summary>
    internal static void DestroyRange(std.NativeNarrowString* _First, std.NativeNarrowString* _Last, std.StringAllocator* _Al, std._Nonscalar_ptr_iterator_tag category)
    {
        if (_First != _Last)
        {
            do
            {
                DestroyNarrowString(_First);
                _First = (std.NativeNarrowString*)((byte*)_First + 28);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// The allocator is not used; only the string's contents are destroyed.
    /// </summary>
    internal static void DestroyWithAllocator(std.StringAllocator* self, std.NativeNarrowString* _Ptr)
    {
        DestroyNarrowString(_Ptr);
    }

    internal static void DestroyElement(std.NativeNarrowString* _Ptr)
    {
        DestroyNarrowString(_Ptr);
    }

    /// <summary>
    /// Always destroys the contents, and bit 0 of flags also frees the object's memory. So flags 1
    /// deletes the object, while flags 0 only destructs it; self is returned either way.
    /// </summary>
    internal static void* DeletingDestructor(std.NativeNarrowString* self, uint flags)
    {
        DestroyNarrowString(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    /// <summary>
    /// The message string sits 12 bytes into the exception object; LogicErrorWhat reads the same
    /// offset.
    /// </summary>
    internal static sbyte* RuntimeErrorWhat(std.runtime_error* self)
    {
        return NarrowStringToChars((std.NativeNarrowString*)((byte*)self + 12));
    }

    /// <summary>
    /// Layers are 52 bytes each, stored between the first pointer at offset 4 and the last pointer
    /// at offset 8. A position at or past the count, or a vector with no storage, goes to the
    /// invalid-parameter handler. For example, with first at 0x1000 and last at 0x109C the count is
    /// 156/52 = 3, position 2 gives 0x1068 and position 3 is rejected.
    /// </summary>
    internal static ArtWaver.eLayer* LayerAt(std.LayerVector* self, uint _Pos)
    {
        uint first = (uint)(*(int*)((byte*)self + 4));
        if (first == 0u || _Pos >= (uint)((*(int*)((byte*)self + 8) - (int)first) / 52))
        {
            _invalid_parameter_noinfo();
        }
        return (ArtWaver.eLayer*)(_Pos * 52u + (uint)(*(int*)((byte*)self + 4)));
    }

    /// <summary>
    /// The count is (last - first) / 52, or 0 when no storage was allocated.
    /// </summary>
    internal static uint LayerCount(std.LayerVector* self)
    {
        uint first = (uint)(*(int*)((byte*)self + 4));
        int result;
        if (first == 0u)
        {
            result = 0;
        }
        else
        {
            result = (*(int*)((byte*)self + 8) - (int)first) / 52;
        }
        return (uint)result;
    }

    /// <summary>
    /// The locker keeps the critical-section pointer at offset 0 and a locked flag at offset 4.
    /// With immediate_lock the flag is set before the section is entered; otherwise the locker
    /// starts unlocked.
    /// </summary>
    internal static CLocker* ConstructLocker(CLocker* self, _RTL_CRITICAL_SECTION* cs, [MarshalAs(UnmanagedType.U1)] bool immediate_lock)
    {
        *(int*)self = (int)cs;
        int* locked = (int*)((byte*)self + 4);
        *locked = 0;
        if (immediate_lock)
        {
            InterlockedExchange(locked, 1);
            EnterCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
        }
        return self;
    }

    /// <summary>
    /// Enters only when the flag is 0, so a second Lock on the same locker does not enter the
    /// section again, and one Unlock balances both calls.
    /// </summary>
    internal static void Lock(CLocker* self)
    {
        int* locked = (int*)((byte*)self + 4);
        if (0 == *locked)
        {
            InterlockedExchange(locked, 1);
            EnterCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
        }
    }

    /// <summary>
    /// Leaves only when the flag is 1, so Unlock on an unlocked locker does nothing.
    /// </summary>
    internal static void Unlock(CLocker* self)
    {
        int* locked = (int*)((byte*)self + 4);
        if (1 == *locked)
        {
            InterlockedExchange(locked, 0);
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
        }
    }

    /// <summary>
    /// Releases the section if it is still held, so destroying a locked locker also leaves its
    /// critical section.
    /// </summary>
    internal static void DestroyLocker(CLocker* self)
    {
        int* locked = (int*)((byte*)self + 4);
        if (1 == *locked)
        {
            InterlockedExchange(locked, 0);
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
        }
    }

    /// <summary>
    /// Rectangles store left, top, right and bottom as floats at offsets 0, 4, 8 and 12. Width is
    /// right minus left, which is negative for an inverted rectangle.
    /// </summary>
    internal static float RectWidth(sArea* self)
    {
        return *(float*)((byte*)self + 8) - *(float*)self;
    }

    internal static float RectHeight(sArea* self)
    {
        return *(float*)((byte*)self + 12) - *(float*)((byte*)self + 4);
    }

    /// <summary>
    /// x takes f1, and the other three components are set to 0.
    /// </summary>
    internal static sVector4* ConstructVector4(sVector4* self, float f1)
    {
        *(float*)self = f1;
        *(float*)((byte*)self + 4) = 0f;
        *(float*)((byte*)self + 8) = 0f;
        *(float*)((byte*)self + 12) = 0f;
        return self;
    }

    /// <summary>
    /// Leaves all four components as they were.
    /// </summary>
    internal static sVector4* ConstructVector4(sVector4* self)
    {
        return self;
    }

    /// <summary>
    /// Copies the four floats one at a time.
    /// </summary>
    internal static sVector4* ConstructVector4(sVector4* self, sVector4* @ref)
    {
        *(float*)self = *(float*)@ref;
        *(float*)((byte*)self + 4) = *(float*)((byte*)@ref + 4);
        *(float*)((byte*)self + 8) = *(float*)((byte*)@ref + 8);
        *(float*)((byte*)self + 12) = *(float*)((byte*)@ref + 12);
        return self;
    }

    /// <summary>
    /// The vector's pointers sit at offset 4 (first), 8 (last) and 12 (end of capacity), and all
    /// three being zero means no storage.
    /// </summary>
    internal static std.StringVector* ConstructStringVector(std.StringVector* self)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        return self;
    }

    /// <summary>
    /// Nothing is built or copied; self is returned unchanged.
    /// </summary>
    internal static std.StringVectorVal* ConstructVectorVal(std.StringVectorVal* self, std.StringAllocator* _Al)
    {
        return self;
    }

    internal static std.StringAllocator* CopyAllocator(std.StringAllocator* self, std.StringAllocator* other)
    {
        return self;
    }

    internal static std.StringAllocator* CopyAllocator(std.StringAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// Sizes an empty vector to hold _Capacity strings. First and last both point at the new block,
    /// and the capacity end lies 28 bytes per element past it, so capacity 3 puts it 84 bytes after
    /// storage. Capacity 0 leaves all three pointers zero and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllocateStringVector(std.StringVector* self, uint _Capacity)
    {
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        // 153391689 elements of 28 bytes each come to 4294967292 bytes, which still fits in 32
        // bits. Any larger capacity is handed to ThrowStringVectorTooLong before allocation, so the
        // size product cannot wrap.
        if (153391689u < _Capacity)
        {
            ThrowStringVectorTooLong();
        }
        std.NativeNarrowString* storage = AllocateStrings((std.StringAllocator*)self, _Capacity);
        *(int*)((byte*)self + 4) = (int)storage;
        *(int*)((byte*)self + 8) = (int)storage;
        *(int*)((byte*)self + 12) = (int)_Capacity * 28 + (int)storage;
        return true;
    }

    /// <summary>
    /// Returns the same element limit that AllocateStringVector checks.
    /// </summary>
    internal static uint StringVectorMaxSize(std.StringVector* self)
    {
        return 153391689u;
    }

    internal static uint AllocatorMaxSize(std.StringAllocator* self)
    {
        return 153391689u;
    }

    internal static sbyte* LogicErrorWhat(std.logic_error* self)
    {
        return NarrowStringToChars((std.NativeNarrowString*)((byte*)self + 12));
    }

    internal static void DestroyStringVector(std.StringVector* self)
    {
        TidyStringVector(self);
    }

    /// <summary>
    /// Destroys only the strings between first and last, not the unused capacity, and then frees
    /// the block. The pointers are zeroed afterwards, so a second call finds first at zero and only
    /// zeroes them again.
    /// </summary>
    internal static void TidyStringVector(std.StringVector* self)
    {
        uint first = (uint)(*(int*)((byte*)self + 4));
        if (first != 0u)
        {
            std.NativeNarrowString* last = (std.NativeNarrowString*)(*(int*)((byte*)self + 8));
            std.NativeNarrowString* current = (std.NativeNarrowString*)first;
            if (current != last)
            {
                do
                {
                    DestroyNarrowString(current);
                    current = (std.NativeNarrowString*)((byte*)current + 28);
                }
                while (current != last);
            }
            delete((void*)(*(int*)((byte*)self + 4)));
        }
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
    }

    /// <summary>
    /// Destroys the strings in the range without freeing their memory or changing the vector's own
    /// pointers.
    /// </summary>
    internal static void DestroyStringRange(std.StringVector* self, std.NativeNarrowString* _First, std.NativeNarrowString* _Last)
    {
        std.NativeNarrowString* current = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyNarrowString(current);
                current = (std.NativeNarrowString*)((byte*)current + 28);
            }
            while (current != _Last);
        }
    }

    internal static void DestroyRange(std.NativeNarrowString* _First, std.NativeNarrowString* _Last, std.StringAllocator* _Al)
    {
        std.NativeNarrowString* current = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyNarrowString(current);
                current = (std.NativeNarrowString*)((byte*)current + 28);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Frees the block as a whole; count is not used.
    /// </summary>
    internal static void DeallocateElements(std.StringAllocator* self, std.NativeNarrowString* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Iterators hold their container at offset 0 and their element pointer at offset 4. An
    /// iterator with no container, or two iterators from different containers, go to the
    /// invalid-parameter handler before the pointers are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringIteratorNotEqual(std.StringConstIterator* self, std.StringConstIterator* _Right)
    {
        uint container = (uint)(*(int*)self);
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) != *(int*)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringIteratorEqual(std.StringConstIterator* self, std.StringConstIterator* _Right)
    {
        uint container = (uint)(*(int*)self);
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) == *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Builds an iterator at the last pointer, owned by self. A first pointer above last is
    /// reported to the invalid-parameter handler.
    /// </summary>
    internal static std.StringIterator* StringVectorEnd(std.StringVector* self, std.StringIterator* result)
    {
        std.NativeNarrowString* last = (std.NativeNarrowString*)(*(int*)((byte*)self + 8));
        *(int*)result = 0;
        if (!((uint)(*(int*)((byte*)self + 4)) <= (uint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = (int)self;
        *(int*)((byte*)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Accepts any pointer from first to last inclusive, so the end position is valid. A null
    /// container or a pointer outside that range goes to the invalid-parameter handler.
    /// </summary>
    internal static std.StringIterator* ConstructStringIterator(std.StringIterator* self, std.NativeNarrowString* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)self = 0;
        if (_Pvector == null || (uint)(*(int*)((byte*)_Pvector + 4)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((byte*)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = (int)_Pvector;
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    internal static std.StringConstIterator* ConstructStringConstIterator(std.StringConstIterator* self, std.NativeNarrowString* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)self = 0;
        if (_Pvector == null || (uint)(*(int*)((byte*)_Pvector + 4)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((byte*)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = (int)_Pvector;
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    /// <summary>
    /// Clears only the container word.
    /// </summary>
    internal static std.RangedIterator* ClearRangedIterator(std.RangedIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static std._Iterator_base* ClearIteratorBase(std._Iterator_base* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Divides the byte distance by the 28-byte element size, so pointers 84 bytes apart give 3 and
    /// the reversed pair gives -3.
    /// </summary>
    internal static int StringIteratorDifference(std.StringIterator* self, std.StringConstIterator* _Right)
    {
        uint container = (uint)(*(int*)self);
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((byte*)self + 4) - *(int*)((byte*)_Right + 4)) / 28;
    }

    internal static int StringConstIteratorDifference(std.StringConstIterator* self, std.StringConstIterator* _Right)
    {
        uint container = (uint)(*(int*)self);
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((byte*)self + 4) - *(int*)((byte*)_Right + 4)) / 28;
    }

    /// <summary>
    /// Works like StringVectorEnd but positions the iterator at the first element.
    /// </summary>
    internal static std.StringIterator* StringVectorBegin(std.StringVector* self, std.StringIterator* result)
    {
        std.NativeNarrowString* first = (std.NativeNarrowString*)(*(int*)((byte*)self + 4));
        *(int*)result = 0;
        if (!((uint)first <= (uint)(*(int*)((byte*)self + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = (int)self;
        *(int*)((byte*)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Zeroes only the two four-float blocks at offsets 36 and 76; every other field keeps whatever
    /// it held.
    /// </summary>
    internal static ArtWaver.sSceneRenderParams* ConstructSceneRenderParams(ArtWaver.sSceneRenderParams* self)
    {
        *(float*)((byte*)self + 36 + 12) = 0f;
        *(float*)((byte*)self + 36 + 8) = 0f;
        *(float*)((byte*)self + 36 + 4) = 0f;
        *(float*)((byte*)self + 36) = 0f;
        *(float*)((byte*)self + 76 + 12) = 0f;
        *(float*)((byte*)self + 76 + 8) = 0f;
        *(float*)((byte*)self + 76 + 4) = 0f;
        *(float*)((byte*)self + 76) = 0f;
        return self;
    }

    /// <summary>
    /// Zeroes only the four floats starting at offset 12.
    /// </summary>
    internal static ArtWaver.sDcDrawParams* ConstructDcDrawParams(ArtWaver.sDcDrawParams* self)
    {
        *(float*)((byte*)self + 12 + 12) = 0f;
        *(float*)((byte*)self + 12 + 8) = 0f;
        *(float*)((byte*)self + 12 + 4) = 0f;
        *(float*)((byte*)self + 12) = 0f;
        return self;
    }

    /// <summary>
    /// Sets all four edges to 0, which gives an empty rectangle at the origin.
    /// </summary>
    internal static sArea* ConstructRect(sArea* self)
    {
        *(float*)((byte*)self + 12) = 0f;
        *(float*)((byte*)self + 8) = 0f;
        *(float*)((byte*)self + 4) = 0f;
        *(float*)self = 0f;
        return self;
    }

    internal static void ClearRect(sArea* self)
    {
        *(float*)((byte*)self + 12) = 0f;
        *(float*)((byte*)self + 8) = 0f;
        *(float*)((byte*)self + 4) = 0f;
        *(float*)self = 0f;
    }

    internal static sArea* ConstructRect(sArea* self, float left, float top, float right, float bottom)
    {
        *(float*)self = left;
        *(float*)((byte*)self + 4) = top;
        *(float*)((byte*)self + 8) = right;
        *(float*)((byte*)self + 12) = bottom;
        return self;
    }

    internal static sVector2* ConstructPoint(sVector2* self, float x, float y)
    {
        *(float*)self = x;
        *(float*)((byte*)self + 4) = y;
        return self;
    }

    internal static sAreaInt* ConstructIntRect(sAreaInt* self)
    {
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = 0;
        return self;
    }

    internal static void ClearIntRect(sAreaInt* self)
    {
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = 0;
    }

    /// <summary>
    /// Edges are inclusive: with edges 0, 0, 10, 10 the point (10, 10) is inside and (10.5, 5) is
    /// not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool RectContains(sArea* self, float x, float y)
    {
        return x >= *(float*)self && y >= *(float*)((byte*)self + 4) && x <= *(float*)((byte*)self + 8) && y <= *(float*)((byte*)self + 12);
    }

    /// <summary>
    /// Each corner helper writes x and y into result and returns it; top-right pairs the right edge
    /// with the top edge.
    /// </summary>
    internal static sVector2* RectTopRight(sArea* self, sVector2* result)
    {
        float x = *(float*)((byte*)self + 8);
        float y = *(float*)((byte*)self + 4);
        *(float*)result = x;
        *(float*)((byte*)result + 4) = y;
        return result;
    }

    internal static sVector2* RectBottomRight(sArea* self, sVector2* result)
    {
        float x = *(float*)((byte*)self + 8);
        float y = *(float*)((byte*)self + 12);
        *(float*)result = x;
        *(float*)((byte*)result + 4) = y;
        return result;
    }

    internal static sVector2* RectTopLeft(sArea* self, sVector2* result)
    {
        float x = *(float*)self;
        float y = *(float*)((byte*)self + 4);
        *(float*)result = x;
        *(float*)((byte*)result + 4) = y;
        return result;
    }

    internal static sVector2* RectBottomLeft(sArea* self, sVector2* result)
    {
        float x = *(float*)self;
        float y = *(float*)((byte*)self + 12);
        *(float*)result = x;
        *(float*)((byte*)result + 4) = y;
        return result;
    }

    /// <summary>
    /// Shifts both horizontal edges by dx and both vertical edges by dy, so width and height stay
    /// the same.
    /// </summary>
    internal static void OffsetRect(sArea* self, float dx, float dy)
    {
        *(float*)self = *(float*)self + dx;
        *(float*)((byte*)self + 8) = *(float*)((byte*)self + 8) + dx;
        *(float*)((byte*)self + 4) = dy + *(float*)((byte*)self + 4);
        *(float*)((byte*)self + 12) = *(float*)((byte*)self + 12) + dy;
    }

    internal static sAreaInt* ConstructIntRect(sAreaInt* self, int left, int top, int right, int bottom)
    {
        *(int*)self = left;
        *(int*)((byte*)self + 4) = top;
        *(int*)((byte*)self + 8) = right;
        *(int*)((byte*)self + 12) = bottom;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IntRectIsEmpty(sAreaInt* self)
    {
        // Empty when it has no width or no height: a 0-wide, 3-high rect counts as empty, and a
        // 5-wide, 5-high one does not.
        return *(int*)((byte*)self + 12) <= *(int*)((byte*)self + 4) || *(int*)((byte*)self + 8) <= *(int*)self;
    }

    /// <summary>
    /// Right minus left with no check, so an inverted rectangle gives a negative width.
    /// </summary>
    internal static int IntRectWidth(sAreaInt* self)
    {
        return *(int*)((byte*)self + 8) - *(int*)self;
    }

    internal static int IntRectHeight(sAreaInt* self)
    {
        return *(int*)((byte*)self + 12) - *(int*)((byte*)self + 4);
    }

    /// <summary>
    /// Grows self edge by edge to the bounds of both rectangles, without testing either one for
    /// emptiness. For example, self 0, 0, 5, 5 with rct 10, 10, 10, 10 becomes 0, 0, 10, 10.
    /// </summary>
    internal static void UnionIntRect(sAreaInt* self, sAreaInt* rct)
    {
        int left = *(int*)rct;
        if (*(int*)self > left)
        {
            *(int*)self = left;
        }
        int top = *(int*)((byte*)rct + 4);
        if (*(int*)((byte*)self + 4) > top)
        {
            *(int*)((byte*)self + 4) = top;
        }
        int right = *(int*)((byte*)rct + 8);
        if (*(int*)((byte*)self + 8) < right)
        {
            *(int*)((byte*)self + 8) = right;
        }
        int bottom = *(int*)((byte*)rct + 12);
        if (*(int*)((byte*)self + 12) < bottom)
        {
            *(int*)((byte*)self + 12) = bottom;
        }
    }

    /// <summary>
    /// The element count is (last - first) / 28, or 0 when there is no storage.
    /// </summary>
    internal static uint StringVectorSize(std.StringVector* self)
    {
        uint first = (uint)(*(int*)((byte*)self + 4));
        int result;
        if (first == 0u)
        {
            result = 0;
        }
        else
        {
            result = (*(int*)((byte*)self + 8) - (int)first) / 28;
        }
        return (uint)result;
    }

    /// <summary>
    /// Layer iterators use the same layout as string iterators, container at offset 0 and element
    /// pointer at offset 4; begin uses the first pointer.
    /// </summary>
    internal static std.LayerIterator* LayerVectorBegin(std.LayerVector* self, std.LayerIterator* result)
    {
        ArtWaver.eLayer* first = (ArtWaver.eLayer*)(*(int*)((byte*)self + 4));
        *(int*)result = 0;
        if (!((uint)first <= (uint)(*(int*)((byte*)self + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = (int)self;
        *(int*)((byte*)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Uses the same bounds rule as the string iterators, with the end position allowed.
    /// </summary>
    internal static std.LayerIterator* ConstructLayerIterator(std.LayerIterator* self, ArtWaver.eLayer* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)self = 0;
        if (_Pvector == null || (uint)(*(int*)((byte*)_Pvector + 4)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((byte*)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = (int)_Pvector;
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    internal static std.LayerConstIterator* ConstructLayerConstIterator(std.LayerConstIterator* self, ArtWaver.eLayer* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)self = 0;
        if (_Pvector == null || (uint)(*(int*)((byte*)_Pvector + 4)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((byte*)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = (int)_Pvector;
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    internal static std.LayerIteratorBase* ClearLayerIteratorBase(std.LayerIteratorBase* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Both iterators must belong to the same nonzero container, as with the string iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LayerIteratorNotEqual(std.LayerConstIterator* self, std.LayerConstIterator* _Right)
    {
        uint container = (uint)(*(int*)self);
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) != *(int*)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LayerIteratorEqual(std.LayerConstIterator* self, std.LayerConstIterator* _Right)
    {
        uint container = (uint)(*(int*)self);
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) == *(int*)((byte*)_Right + 4);
    }
}
