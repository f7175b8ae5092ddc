/*
 * Declares native entry points, as static extern members of one partial class, for GDI+ imaging,
 * the Ming SWF movie writer, MCI audio commands, Win32 windowing and timing, C runtime file and
 * string routines, and native C++ string, stream, locale and exception objects. Most entries bind
 * by name to the awnative library; others bind to gdiplus or libc, and a few name no library at
 * all. Native objects cross the boundary only as typed pointers, and nothing here frees them
 * automatically. Callers must pair each construct, open, create, load or startup call with its
 * matching destroy, close, dispose, free or shutdown call. The fixed-address static fields at the
 * top hold shared counters, flags and progress states whose storage never moves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static int at one address for its whole lifetime. A raw
	/// int* taken to it therefore stays valid across garbage collections, and that is the kind of
	/// pointer InterlockedExchange takes as its target.
	/// </summary>
	[FixedAddressValueType]
	internal static int PendingCount;

	/// <summary>
	/// One of four fixed-address fields of the same State type (Current, Last, Pending, Final).
	/// Because the storage does not move, native code that keeps its address sees later managed
	/// writes to it.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State CurrentProgressState;

	/// <summary>
	/// In managed memory this flag occupies one byte. Native code that reads it through a pointer
	/// must treat it as a one-byte value, not as a four-byte Win32 BOOL, or it will also read the
	/// three bytes that follow.
	/// </summary>
	[FixedAddressValueType]
	internal static bool IsRunning;

	/// <summary>
	/// Fixed-address State slot alongside CurrentProgressState. Copying one into the other is a
	/// plain value assignment between two separate fixed locations.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State LastProgressState;

	/// <summary>
	/// Fixed-address int counter. Like PendingCount, its address can be handed to native code or to
	/// an interlocked operation without pinning.
	/// </summary>
	[FixedAddressValueType]
	internal static int RetryCount;

	/// <summary>
	/// Fixed-address State slot, distinct from CurrentProgressState and LastProgressState.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State PendingProgressState;

	/// <summary>
	/// Fixed-address State slot, the fourth of the State-typed fields in this class.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State FinalProgressState;

	/// <summary>
	/// Fixed-address handle of type ProgressHandle. Its address stays constant, so native code may
	/// hold a pointer to it between calls.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.ProgressHandle ActiveHandle;

	/// <summary>
	/// Names no library: MethodImplOptions.Unmanaged marks the body as native code, and PreserveSig
	/// passes the signature through exactly as written. The untyped pointer it returns must be cast
	/// by the caller before use.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// In the C runtime this routine reports the given runtime error number and ends the process,
	/// so callers should not expect control back. As on every entry that sets SetLastError, the
	/// marshaller captures the thread's last-error value right after the call, readable through
	/// Marshal.GetLastWin32Error until the next such call overwrites it.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	/// <summary>
	/// Sets the value the C runtime uses for stack-buffer overrun checks. It must run early, before
	/// any native frame that saved the old value is live, because changing the value under such a
	/// frame makes that frame's check fail when it returns.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	/// <summary>
	/// StdCall matches the Win32 convention. The argument is in milliseconds: Sleep(0) only gives
	/// up the rest of the current time slice, and Sleep(500) blocks the calling thread for about
	/// half a second.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// Under the default character set the string is marshalled as a narrow, null-terminated copy
	/// that lives only for the duration of the call. Native code must copy the text if it needs it
	/// afterwards.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowLoadException(string p0, Exception p1);

	/// <summary>
	/// Overload taking only the message text, with no inner exception.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowLoadException(string p0);

	/// <summary>
	/// Takes no arguments and returns nothing, so success or failure can only be observed through
	/// state it changes or the captured last-error value.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ResetState();

	/// <summary>
	/// Takes two managed exceptions, in contrast to the single-exception ThrowLoadException
	/// overload above.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowNestedLoadException(Exception p0, Exception p1);

	/// <summary>
	/// The EventHandler is marshalled as a native function pointer that native code may keep after
	/// the call. The caller must hold a managed reference to the same delegate for as long as it
	/// may be invoked; otherwise the collector can reclaim it and the native callback lands on a
	/// freed thunk.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterUninitializer(EventHandler p0);

	/// <summary>
	/// Runs the C runtime's termination cleanup, such as exit handlers and stream flushing, without
	/// ending the process. Native code that needs the runtime afterwards cannot rely on that
	/// cleanup having been undone.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	/// <summary>
	/// The C++ terminate routine. By default it aborts the process, so it does not return to the
	/// managed caller.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// Receives an EXCEPTION_POINTERS block, which pairs the exception record with the CPU context
	/// record. The int it returns is a structured-exception filter disposition that tells the
	/// unwinder whether to run the handler or keep searching.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// ThisCall puts p0 in the C++ this slot (the ECX register on 32-bit x86; on 64-bit all these
	/// conventions become the single platform convention). The caller therefore supplies correctly
	/// sized storage for the object, and p1 is null-terminated wide text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* ConstructString(std.NativeString* p0, char* p1);

	/// <summary>
	/// Builds an exception object in p0's storage from p1, a pointer to a pointer to narrow text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* ConstructException(std.exception* p0, sbyte** p1);

	/// <summary>
	/// Tears down an exception built by any ConstructException overload. Run it exactly once per
	/// constructed object, on the same storage that was passed to the constructor.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyException(std.exception* p0);

	/// <summary>
	/// Returns narrow, null-terminated text. Marshal.PtrToStringAnsi turns it into a managed
	/// string.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* ExceptionMessage(std.exception* p0);

	/// <summary>
	/// Copy-construction form: builds p0 from the existing exception p1.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* ConstructException(std.exception* p0, std.exception* p1);

	/// <summary>
	/// Counterpart to the ConstructString overloads taking a pointer, wide text, or wide text plus
	/// a length. Each object built in caller storage needs exactly one call here.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyString(std.NativeString* p0);

	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseMemory(void* p0);

	/// <summary>
	/// Names no library, like _getFiberPtrId. The byte count is a 32-bit unsigned value, so a
	/// single request cannot exceed 4,294,967,295 bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* AllocateMemory(uint p0);

	/// <summary>
	/// Raises a native C++ exception: p0 is the thrown object and p1 describes its type to the
	/// handlers that match it. StdCall is used for this entry, unlike the neighbouring Cdecl
	/// runtime helpers.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Default-construction form of ConstructException, taking only the storage pointer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* ConstructException(std.exception* p0);

	/// <summary>
	/// Returns the buffer's contents as a narrow character pointer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* BufferText(std.NativeBuffer* p0);

	/// <summary>
	/// Copy-construction form: builds the buffer at p0 from the existing buffer at p1.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBuffer* ConstructBuffer(std.NativeBuffer* p0, std.NativeBuffer* p1);

	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	/// <summary>
	/// Counterpart to every ConstructBuffer overload; call it once per constructed buffer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyBuffer(std.NativeBuffer* p0);

	/// <summary>
	/// Builds a buffer from narrow, null-terminated text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBuffer* ConstructBuffer(std.NativeBuffer* p0, sbyte* p1);

	/// <summary>
	/// Takes the same kind of object pointer that __CxxRegisterExceptionObject receives as its
	/// first argument, plus an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// Returns an int with no inputs, so its result depends only on native runtime state.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	/// <summary>
	/// Inspects the object pointer it is given and reports the result as an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);

	/// <summary>
	/// Takes two untyped pointers and returns an int status.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	/// <summary>
	/// Takes two pointers, an int and a further pointer, and returns an int in the same style as
	/// __FrameUnwindFilter's disposition result.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// Returns wide text; Marshal.PtrToStringUni reads it up to the terminating null.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* StringText(std.NativeString* p0);

	/// <summary>
	/// Calls the C runtime's invalid-parameter handler, which by default ends the process instead
	/// of returning.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	/// <summary>
	/// Atomically stores p1 into *p0 and returns the previous value. For example, if *p0 is 0, the
	/// first caller exchanging 1 gets 0 back and knows it switched the flag, while every later
	/// caller gets 1. The target must stay at a fixed address during the call.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InterlockedExchange(int* p0, int p1);

	/// <summary>
	/// Blocks until the calling thread owns the section. The same thread may enter again without
	/// blocking, but it must then leave once for every entry.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Each leave must match an earlier enter on the same thread; leaving a section the thread does
	/// not own corrupts its state.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Sends a textual MCI command. p1 receives any reply text, p2 is that buffer's capacity in
	/// wide characters (128 for a 128-char buffer), and p3 is an optional notification window. A
	/// return of 0 means success; any other value is an error code for mciGetErrorStringW.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint mciSendStringW(char* p0, char* p1, uint p2, HWND__* p3);

	/// <summary>
	/// p0 receives the number of bytes written including the terminating null; p2 is the
	/// destination size in bytes and p4 caps the characters converted. Converting "abc" into a
	/// 16-byte buffer sets *p0 to 4. A nonzero return signals failure.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);

	/// <summary>
	/// Must run before any enter or leave on this structure. The structure must stay at one address
	/// from this call until DeleteCriticalSection, so it cannot live in movable managed memory.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// The return value reports whether the window was visible before the call, not whether the
	/// call succeeded, so zero is not an error.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ShowWindow(HWND__* p0, int p1);

	/// <summary>
	/// Returns nonzero when the window was brought to the foreground. The system can refuse the
	/// request, so a zero result has to be tolerated.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetForegroundWindow(HWND__* p0);

	/// <summary>
	/// Writes the current tick count into p0. Elapsed seconds are the tick difference divided by
	/// the frequency: two readings 3,000,000 ticks apart at a frequency of 10,000,000 give 0.3
	/// seconds.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);

	/// <summary>
	/// The counter frequency, in ticks per second, is fixed while the system runs, so it can be
	/// read once and reused for every interval.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* p0);

	/// <summary>
	/// ThisCall assignment: p0 is the target object and p1 is the source, and a pointer of the same
	/// type is returned.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.CopyAssignC* AssignCopyC(std.CopyAssignC* p0, std.CopyAssignC* p1);

	/// <summary>
	/// Same assignment shape as AssignCopyC, for the CopyAssignB type.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.CopyAssignB* AssignCopyB(std.CopyAssignB* p0, std.CopyAssignB* p1);

	/// <summary>
	/// Turns a nonzero code from mciSendStringW into readable text. p2 is the buffer capacity in
	/// wide characters, and the return is nonzero when the code was recognised.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int mciGetErrorStringW(uint p0, char* p1, uint p2);

	/// <summary>
	/// Releases the section's resources. It must come after the last leave; entering the section
	/// after this is undefined.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// On success *p1 holds a new string format owned by the caller, independent of p0. GDI+
	/// reports success as Status Ok, whose value is 0.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipCloneStringFormat(Gdiplus.GpStringFormat* p0, Gdiplus.GpStringFormat** p1);

	/// <summary>
	/// Clones a path into *p1; the clone has to be deleted separately from the original.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipClonePath(Gdiplus.GpPath* p0, Gdiplus.GpPath** p1);

	/// <summary>
	/// Appends the second native string to the first, in place.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* AppendString(std.NativeString* p0, std.NativeString* p1);

	/// <summary>
	/// MarshalAs U1 reads the return as a one-byte C++ bool. Without it, the default four-byte BOOL
	/// marshalling would also read three unrelated bytes, and stray bits there could turn false
	/// into true.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool BufferEquals(std.NativeBuffer* p0, std.NativeBuffer* p1);

	/// <summary>
	/// One-byte bool result, for the same reason as BufferEquals.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool BufferDiffers(std.NativeBuffer* p0, std.NativeBuffer* p1);

	/// <summary>
	/// Copy-construction form: builds the string at p0 from the existing string at p1.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* ConstructString(std.NativeString* p0, std.NativeString* p1);

	/// <summary>
	/// Copies a p3 by p4 pixel block from p5 at (p6, p7) to p0 at (p1, p2) using raster operation
	/// p8. With SRCCOPY, (10, 20, 100, 50) and source (0, 0), the source rectangle (0,0)-(100,50)
	/// lands at (10,20)-(110,70). Nonzero means success.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int BitBlt(HDC__* p0, int p1, int p2, int p3, int p4, HDC__* p5, int p6, int p7, uint p8);

	/// <summary>
	/// Counterpart to ConstructStream; call it once per constructed stream.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStream(std.NativeStream* p0);

	/// <summary>
	/// Appends null-terminated wide text to the native string.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* AppendString(std.NativeString* p0, char* p1);

	/// <summary>
	/// One-byte bool result, as with BufferEquals.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StringIsEmpty(std.NativeString* p0);

	/// <summary>
	/// Builds a string view in p0's storage from a 32-bit unsigned value.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStringView* ConstructStringView(std.NativeStringView* p0, uint p1);

	/// <summary>
	/// Builds a stream in p0's storage from two int arguments.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStream* ConstructStream(std.NativeStream* p0, int p1, int p2);

	/// <summary>
	/// Writes its result into the string storage supplied as p1 and returns a pointer of that type.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* StreamToString(std.NativeStream* p0, std.NativeString* p1);

	/// <summary>
	/// Replaces the stream's contents with the given native string.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SetStreamString(std.NativeStream* p0, std.NativeString* p1);

	/// <summary>
	/// MarshalAs U2 keeps the returned char at 16 bits; under the default narrow character set a
	/// char would otherwise be marshalled as a single byte.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public static extern unsafe char GetTraitsChar(std.NativeCharTraits* p0);

	/// <summary>
	/// Passes wide text and an int to the cache object, which sits in the this slot.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int QueryLocaleCache(std.NativeLocaleCache* p0, char* p1, int p2);

	/// <summary>
	/// Both the char argument and the char result are fixed at 16 bits by U2, for the reason given
	/// on the first GetTraitsChar.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public static extern unsafe char GetTraitsChar(std.NativeCharTraits* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	/// <summary>
	/// Assignment form: overwrites buffer p0 with the contents of p1.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBuffer* AssignBuffer(std.NativeBuffer* p0, std.NativeBuffer* p1);

	/// <summary>
	/// Exchanges the contents of two buffers in place.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SwapBuffer(std.NativeBuffer* p0, std.NativeBuffer* p1);

	/// <summary>
	/// Exchanges the contents of two native strings in place.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SwapString(std.NativeString* p0, std.NativeString* p1);

	/// <summary>
	/// Default-construction form: builds an empty buffer in the caller's storage.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBuffer* ConstructBuffer(std.NativeBuffer* p0);

	/// <summary>
	/// Destroys the facet at the given address.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyFacet(std.locale.facet* p0);

	/// <summary>
	/// Releases the facet at the given address; it is a separate entry point from DestroyFacet.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseFacet(std.locale.facet* p0);

	/// <summary>
	/// Counterpart to both ConstructBadCast overloads.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyBadCast(std.bad_cast* p0);

	/// <summary>
	/// Copy-construction form of ConstructBadCast.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.bad_cast* ConstructBadCast(std.bad_cast* p0, std.bad_cast* p1);

	/// <summary>
	/// Builds the object from narrow, null-terminated text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.bad_cast* ConstructBadCast(std.bad_cast* p0, sbyte* p1);

	/// <summary>
	/// Looks up a facet in the locale by a 32-bit id, such as one returned by GetLocaleIdValue.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.locale.facet* GetFacet(std.locale* p0, uint p1);

	/// <summary>
	/// Returns the numeric id held by the locale id object.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetLocaleIdValue(std.locale.NativeLocaleId* p0);

	/// <summary>
	/// Cdecl free function taking wide text; unlike ThisCall entries, it has no object pointer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint WideTextLength(char* p0);

	/// <summary>
	/// Two-argument form of StreamFlags: the int is passed to the stream and an int comes back.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamFlags(std.ios_base* p0, int p1);

	/// <summary>
	/// U2 keeps the char argument 16 bits wide; the result is a 16-bit mask.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ushort ClassifyChar(std.NativeLocaleCache* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	/// <summary>
	/// Returns the stream's width setting as an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamWidth(std.ios_base* p0);

	/// <summary>
	/// One-argument form of StreamFlags, which only reads the stream's flags.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamFlags(std.ios_base* p0);

	/// <summary>
	/// Converts a narrow sbyte into a 16-bit char, kept at 16 bits by U2.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public static extern unsafe char WidenChar(std.NativeCharConverter* p0, sbyte p1);

	/// <summary>
	/// Takes a pointer to a facet pointer, so the callee can read or replace the facet it holds,
	/// and returns a 32-bit value.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint LocateFacet(std.locale.facet** p0);

	/// <summary>
	/// Takes an int code and returns nothing.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RaiseError(int p0);

	/// <summary>
	/// Takes an int code and returns nothing, separate from RaiseError.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RaiseRangeError(int p0);

	/// <summary>
	/// Returns a 16-bit code.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ushort GetErrorCode();

	/// <summary>
	/// Compares two 16-bit codes through pointers, returning a one-byte bool.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool CodesEqual(ushort* p0, ushort* p1);

	/// <summary>
	/// Both the object pointer and the U1 bool flag travel with the int. U1 sends the flag as a
	/// single byte to match a C++ bool parameter.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitCharTraits(std.NativeCharTraits* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	/// <summary>
	/// Returns the locale cache attached to the traits object.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeLocaleCache* GetLocaleCache(std.NativeCharTraits* p0);

	/// <summary>
	/// Destroys a locale, such as the one GetStreamLocale fills.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyLocale(std.locale* p0);

	/// <summary>
	/// Writes the stream's locale into the storage supplied as p1; that locale is later passed to
	/// DestroyLocale.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.locale* GetStreamLocale(std.ios_base* p0, std.locale* p1);

	/// <summary>
	/// Destroys a locale cache initialised by InitLocaleCache.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyLocaleCache(std.NativeLocaleCache* p0);

	/// <summary>
	/// One-byte bool result with no inputs.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool HasPendingException();

	/// <summary>
	/// Counterpart to the string view constructors.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStringView(std.NativeStringView* p0);

	/// <summary>
	/// Builds an empty string view in the caller's storage.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStringView* ConstructEmptyStringView(std.NativeStringView* p0);

	/// <summary>
	/// Initialises the cache object at the given address.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitLocaleCache(std.NativeLocaleCache* p0);

	/// <summary>
	/// Returns a string view belonging to the traits object.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStringView* GetTraitsView(std.NativeCharTraits* p0);

	/// <summary>
	/// One-byte bool result reporting the stream's failure state.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StreamFailed(std.ios_base* p0);

	/// <summary>
	/// Cdecl free function rather than ThisCall: all three pointers, including the first, are
	/// passed on the stack.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* ConcatStrings(std.NativeString* p0, std.NativeString* p1, char* p2);

	/// <summary>
	/// Overload taking two native strings, rather than a string and wide text, after the first
	/// pointer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* ConcatStrings(std.NativeString* p0, std.NativeString* p1, std.NativeString* p2);

	/// <summary>
	/// Cdecl constructor-style entry taking the storage pointer and an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeAllocator* ConstructAllocator(std.NativeAllocator* p0, int p1);

	/// <summary>
	/// One-byte bool result comparing a native string to wide text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StringEquals(std.NativeString* p0, char* p1);

	/// <summary>
	/// Frees only memory from GdipAlloc.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void GdipFree(void* p0);

	/// <summary>
	/// Deletes a graphics object; it must come before the image it draws on is disposed.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipDeleteGraphics(Gdiplus.GpGraphics* p0);

	/// <summary>
	/// Returns nonzero on success. It fails if the file does not exist or another handle holds it
	/// open in a way that blocks deletion.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int DeleteFileW(char* p0);

	/// <summary>
	/// Closes every stream the C runtime opened except the standard input, output and error
	/// streams, and returns how many it closed. Any FILE pointer still held elsewhere, including
	/// one passed to a Ming constructor, is invalid afterwards.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _fcloseall();

	/// <summary>
	/// Names no library; it is the cleanup counterpart to Ming_init.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Ming_cleanup();

	/// <summary>
	/// p3 is a 5x5 colour matrix applied to each pixel, and p4 is the grayscale matrix used only by
	/// the matching flag. For example, setting the alpha-to-alpha entry to 0.5 turns a pixel with
	/// alpha 200 into alpha 100. p2 enables or disables the adjustment.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipSetImageAttributesColorMatrix(Gdiplus.GpImageAttributes* p0, Gdiplus.ColorAdjustType p1, int p2, Gdiplus.ColorMatrix* p3, Gdiplus.ColorMatrix* p4, Gdiplus.ColorMatrixFlags p5);

	/// <summary>
	/// Releases attributes from GdipCreateImageAttributes; call it once per created object.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipDisposeImageAttributes(Gdiplus.GpImageAttributes* p0);

	/// <summary>
	/// On success *p0 holds new attributes owned by the caller until GdipDisposeImageAttributes.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipCreateImageAttributes(Gdiplus.GpImageAttributes** p0);

	/// <summary>
	/// p2 is the encoder CLSID, found by scanning the GdipGetImageEncoders list for the wanted MIME
	/// type. p3 may be null to use that encoder's default parameters.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipSaveImageToFile(Gdiplus.GpImage* p0, char* p1, _GUID* p2, Gdiplus.EncoderParameters* p3);

	/// <summary>
	/// Cdecl constructor-style entry building a view at p0 over the native string at p1.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStringView* ConstructStringViewFrom(std.NativeStringView* p0, std.NativeString* p1);

	/// <summary>
	/// Returns a device context taken from this graphics object. Until this call, other GDI+
	/// drawing on the same graphics fails with a busy status, so it must follow each use of the
	/// context.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipReleaseDC(Gdiplus.GpGraphics* p0, HDC__* p1);

	/// <summary>
	/// StdCall entry in awnative that writes a device context into *p1 and reports a GDI+ Status.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GetDeviceContext(Gdiplus.GpGraphics* p0, HDC__** p1);

	/// <summary>
	/// Allocates from GDI+'s heap; the block must go back through GdipFree.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* GdipAlloc(uint p0);

	/// <summary>
	/// Creates a graphics object that draws into the image. Delete it with GdipDeleteGraphics
	/// before disposing the image.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipGetImageGraphicsContext(Gdiplus.GpImage* p0, Gdiplus.GpGraphics** p1);

	/// <summary>
	/// *p1 receives an independent copy of the image, which needs its own GdipDisposeImage call.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipCloneImage(Gdiplus.GpImage* p0, Gdiplus.GpImage** p1);

	/// <summary>
	/// Disposes an image once; any graphics created over it must already be deleted.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipDisposeImage(Gdiplus.GpImage* p0);

	/// <summary>
	/// p2 is the stride, meaning bytes per row, and GDI+ requires it to be a multiple of 4. At 24
	/// bits per pixel, a 101-pixel row needs 303 bytes, rounded up to 304. If p4 is null, GDI+
	/// allocates the pixels itself.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipCreateBitmapFromScan0(int p0, int p1, int p2, int p3, byte* p4, Gdiplus.GpBitmap** p5);

	/// <summary>
	/// Ming objects are created only after this call. Unlike most entries it does not set
	/// SetLastError, so no last-error value is captured.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int Ming_init();

	/// <summary>
	/// p1 is the destination size in wide characters including the terminator, so copying "hello"
	/// needs at least 6. Too small a buffer yields a nonzero result and an emptied destination.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);

	/// <summary>
	/// A nonzero p2 makes the copy fail when the destination file already exists; zero overwrites
	/// it. The return is nonzero on success.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CopyFileW(char* p0, char* p1, int p2);

	/// <summary>
	/// Overload comparing a buffer with narrow text, returning a one-byte bool.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool BufferDiffers(std.NativeBuffer* p0, sbyte* p1);

	/// <summary>
	/// Stores left, top, right and bottom in that order. SetRect(r, 10, 20, 110, 70) describes a
	/// 100 by 50 rectangle.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetRect(tagRECT* p0, int p1, int p2, int p3, int p4);

	/// <summary>
	/// Fills p1 with the window's bounds in screen coordinates, including borders and title bar.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

	/// <summary>
	/// A null p0 selects the current display device. The structure's dmSize member must be set
	/// before the call, or the function cannot tell which layout the caller passed.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int EnumDisplaySettingsW(char* p0, uint p1, _devicemodeW* p2);

	/// <summary>
	/// Returns null on failure. Each successful load raises the module's reference count and must
	/// be matched by FreeLibrary.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HINSTANCE__* LoadLibraryW(char* p0);

	/// <summary>
	/// Lowers the module's reference count; the module unloads when the count reaches zero.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int FreeLibrary(HINSTANCE__* p0);

	/// <summary>
	/// Default-construction form: builds an empty native string in the caller's storage.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* ConstructString(std.NativeString* p0);

	/// <summary>
	/// Takes the token written by GdiplusStartup. Every GDI+ object must be deleted before this
	/// call.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void GdiplusShutdown(uint p0);

	/// <summary>
	/// Writes a token into *p0 that GdiplusShutdown later needs. The input's version field must be
	/// 1, and p2 may be null unless the background thread is suppressed.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdiplusStartup(uint* p0, Gdiplus.GdiplusStartupInput* p1, Gdiplus.GdiplusStartupOutput* p2);

	/// <summary>
	/// Frees memory from malloc or _strdup.
	/// </summary>
	[DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void free(void* p0);

	/// <summary>
	/// Fills p2 with p0 entries using p1 bytes in total. The codec records come first and their
	/// strings follow, which is why the byte size exceeds the count times the record size.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipGetImageEncoders(uint p0, uint p1, Gdiplus.ImageCodecInfo* p2);

	/// <summary>
	/// Takes a 32-bit byte count and returns null when the request cannot be met.
	/// </summary>
	[DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* malloc(uint p0);

	/// <summary>
	/// Step one of encoder lookup: it reports, say, 5 encoders and 1040 bytes. The caller then
	/// mallocs 1040 bytes and passes 5, 1040 and that buffer to GdipGetImageEncoders.
	/// </summary>
	[DllImport("gdiplus", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Gdiplus.Status GdipGetImageEncodersSize(uint* p0, uint* p1);

	/// <summary>
	/// p2 is the destination size in wide characters, and p0 receives the count written including
	/// the terminator, so "abc" yields 4.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int mbstowcs_s(uint* p0, char* p1, uint p2, sbyte* p3, uint p4);

	/// <summary>
	/// Destroys a bitmap created by the Ming bitmap constructors below.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void destroySWFBitmap(SWFCharacter_s* p0);

	/// <summary>
	/// Builds a JPEG bitmap from an already opened file stream.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SWFJpegBitmap_s* newSWFJpegBitmap(_iobuf* p0);

	/// <summary>
	/// Takes narrow path and mode text and returns null on failure. Image and sound data need a
	/// binary mode such as "rb".
	/// </summary>
	[DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Names no library; it takes two open file streams, one for the JPEG data and one for the
	/// alpha data.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SWFJpegWithAlpha_s* newSWFJpegWithAlpha(_iobuf* p0, _iobuf* p1);

	/// <summary>
	/// Names no library; it builds a bitmap from one open file stream.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SWFDBLBitmap_s* newSWFDBLBitmap(_iobuf* p0);

	/// <summary>
	/// Writes the finished movie to the given file and returns an int result.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SWFMovie_save(SWFMovie_s* p0, char* p1);

	/// <summary>
	/// Sets Ming's output compression level globally, for movies saved afterwards.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int Ming_setSWFCompression(int p0);

	/// <summary>
	/// Ends the current frame. Playback time equals frames divided by rate, so 60 calls at a rate
	/// of 12 give 5 seconds.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SWFMovie_nextFrame(SWFMovie_s* p0);

	/// <summary>
	/// Places a block in the current frame and returns a display item for that placement.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SWFDisplayItem_s* SWFMovie_add(SWFMovie_s* p0, SWFBlock_s* p1);

	/// <summary>
	/// Attaches a sound stream that plays alongside the movie's frames.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SWFMovie_setSoundStream(SWFMovie_s* p0, SWFSoundStream_s* p1);

	/// <summary>
	/// Sets the movie's width and height as floats.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SWFMovie_setDimension(SWFMovie_s* p0, float p1, float p2);

	/// <summary>
	/// Sets frames per second, which together with the frame count determines playback length.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SWFMovie_setRate(SWFMovie_s* p0, float p1);

	/// <summary>
	/// Releases a movie from newSWFMovie.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void destroySWFMovie(SWFMovie_s* p0);

	/// <summary>
	/// Creates an empty movie; Ming_init has to run first.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SWFMovie_s* newSWFMovie();

	/// <summary>
	/// Releases a sound stream from newSWFSoundStream.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void destroySWFSoundStream(SWFSoundStream_s* p0);

	/// <summary>
	/// Wide path and mode variant of fopen, for example mode "rb". Returns null on failure.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe _iobuf* _wfopen(char* p0, char* p1);

	/// <summary>
	/// Builds a sound stream from an open file stream.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SWFSoundStream_s* newSWFSoundStream(_iobuf* p0);

	/// <summary>
	/// Builds a vector in the caller's storage from narrow data and an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeVector* ConstructVector(std.NativeVector* p0, sbyte* p1, int p2);

	/// <summary>
	/// Builds a vector in the caller's storage from two int arguments.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeVector* ConstructFilledVector(std.NativeVector* p0, int p1, int p2);

	/// <summary>
	/// Writes an iterator into the storage supplied as p1 and returns a pointer of that type.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeIterator* VectorBegin(std.NativeVector* p0, std.NativeIterator* p1);

	/// <summary>
	/// Builds a string builder from one int argument.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStringBuilder* ConstructStringBuilder(std.NativeStringBuilder* p0, int p1);

	/// <summary>
	/// Initialises the builder with wide text and two int arguments.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitStringBuilder(std.NativeStringBuilder* p0, char* p1, int p2, int p3);

	/// <summary>
	/// Counterpart to ConstructStringBuilder.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStringBuilder(std.NativeStringBuilder* p0);

	/// <summary>
	/// Builds a stream buffer from one int argument.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeStreamBuffer* ConstructStreamBuffer(std.NativeStreamBuffer* p0, int p1);

	/// <summary>
	/// Initialises the stream buffer with wide text and two int arguments.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitStreamBuffer(std.NativeStreamBuffer* p0, char* p1, int p2, int p3);

	/// <summary>
	/// Counterpart to ConstructStreamBuffer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStreamBuffer(std.NativeStreamBuffer* p0);

	/// <summary>
	/// Builds a buffer from narrow data with an explicit 32-bit count rather than a terminator.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBuffer* ConstructBuffer(std.NativeBuffer* p0, sbyte* p1, uint p2);

	/// <summary>
	/// BufferData and BufferLength are read together: the data pointer gives the start and
	/// BufferLength the count.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* BufferData(std.NativeBuffer* p0);

	/// <summary>
	/// Returns a 32-bit count for the buffer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint BufferLength(std.NativeBuffer* p0);

	/// <summary>
	/// Builds a native string from wide data with an explicit 32-bit count.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeString* ConstructString(std.NativeString* p0, char* p1, uint p2);

	/// <summary>
	/// StringData and StringLength are read together to walk the string's characters.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* StringData(std.NativeString* p0);

	/// <summary>
	/// Returns a 32-bit count for the string.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint StringLength(std.NativeString* p0);

	/// <summary>
	/// Takes narrow data and an int and returns an int result.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CollateCompare(std.NativeCollate* p0, sbyte* p1, int p2);

	/// <summary>
	/// Returns a narrow sbyte from the ctype object.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte GetCtypeChar(std.NativeCtype* p0);

	/// <summary>
	/// Builds the object in the caller's storage from narrow data and an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeNumPut* ConstructNumPut(std.NativeNumPut* p0, sbyte* p1, int p2);

	/// <summary>
	/// Assignment form that overwrites the buffer with narrow, null-terminated text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeBuffer* AssignBuffer(std.NativeBuffer* p0, sbyte* p1);

	/// <summary>
	/// Returns an int error code with no inputs.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int GetLastErrorCode();

	/// <summary>
	/// Passes one narrow sbyte to the collate object and returns an int.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CollateChar(std.NativeCollate* p0, sbyte p1);

	/// <summary>
	/// Compares two ints through pointers, returning a one-byte bool.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ValuesEqual(int* p0, int* p1);

	/// <summary>
	/// Counterpart to InitCollate.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyCollate(std.NativeCollate* p0);

	/// <summary>
	/// Counterpart to both ConstructNumPut forms.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyNumPut(std.NativeNumPut* p0);

	/// <summary>
	/// Default-construction form of ConstructNumPut, taking only the storage pointer.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeNumPut* ConstructEmptyNumPut(std.NativeNumPut* p0);

	/// <summary>
	/// Initialises the collate object at the given address.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitCollate(std.NativeCollate* p0);

	/// <summary>
	/// Returns the NativeNumPut belonging to the ctype object.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeNumPut* GetNumPut(std.NativeCtype* p0);

	/// <summary>
	/// Cdecl free function taking narrow text and returning a 32-bit count.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint TextLength(sbyte* p0);

	/// <summary>
	/// The U1 flag is sent as a single byte to match a C++ bool parameter.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitCtype(std.NativeCtype* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	/// <summary>
	/// Returns the NativeCollate belonging to the ctype object.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.NativeCollate* GetCollate(std.NativeCtype* p0);

	/// <summary>
	/// One-byte bool result comparing a buffer with narrow text.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool BufferEqualsText(std.NativeBuffer* p0, sbyte* p1);

	/// <summary>
	/// One-byte bool result for the stream's state.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StreamGood(std.ios_base* p0);

	/// <summary>
	/// Initialises an empty stream buffer at the given address.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitEmptyStreamBuffer(std.NativeStreamBuffer* p0);

	/// <summary>
	/// Initialises an empty string builder at the given address.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitEmptyStringBuilder(std.NativeStringBuilder* p0);

	/// <summary>
	/// Closes a stream from fopen, _wfopen or fopen_s exactly once and returns 0 on success. A
	/// stream already closed by _fcloseall must not be passed here.
	/// </summary>
	[DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int fclose(_iobuf* p0);

	/// <summary>
	/// Returns the number of whole items read, not bytes. fread(buf, 1, 4096, f) returns up to
	/// 4096, while fread(buf, 4096, 1, f) returns only 0 or 1.
	/// </summary>
	[DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

	/// <summary>
	/// Returns 0 on success and writes the stream into *p0. On failure it returns an error number
	/// and sets *p0 to null.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

	/// <summary>
	/// Allocates the copy with malloc, so it is released with free. A null input returns null.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* _strdup(sbyte* p0);

	/// <summary>
	/// Appends at most p3 characters of p2 to p1, where p1's buffer size is p0... corrected: p1 is
	/// the buffer size in bytes. The buffer must hold the existing text, the appended text and a
	/// null, so appending "cdef" to "ab" needs at least 7 bytes.
	/// </summary>
	[DllImport("awnative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int strncat_s(sbyte* p0, uint p1, sbyte* p2, uint p3);
}
