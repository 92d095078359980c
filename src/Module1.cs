/*
 * Declares the native entry points this assembly calls for memory, strings, meshes, point clouds,
 * splines, threading and scanner control, and gives managed bodies to the small helpers around
 * them. Module load runs through ConstructLanguageSupport, which allocates a GCHandle slot for the
 * failure message. InitializeLanguageSupport then stores that message, counts the domain in dfv
 * and calls exb; if that fails, it rolls back the count and throws ModuleLoadException with the
 * message stored last. DomainUnload, registered by InitializeUninitializer, runs the exit
 * callbacks once per domain and calls exe only when the count reaches zero. Many helpers read the
 * first eight bytes of a native struct as a pointer or GCHandle, so struct layouts must match
 * those casts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml;
using DentalBaseDotNet;

#nullable disable
internal partial class Module1
{
  /// <summary>
  /// FixedAddressValueType keeps each of these static value-type fields at one address for the
  /// field's lifetime, so a native pointer taken to any of them stays valid while the domain lives.
  /// </summary>
  [FixedAddressValueType]
  internal static j.aks staticState1;
  [FixedAddressValueType]
  internal static j.aks staticState2;
  [FixedAddressValueType]
  internal static j.aks staticState3;
  [FixedAddressValueType]
  internal static j.alk staticList1;
  [FixedAddressValueType]
  internal static j.aks staticState4;
  [FixedAddressValueType]
  internal static j.alk staticList2;
  [FixedAddressValueType]
  internal static j.aks staticState5;
  [FixedAddressValueType]
  internal static j.aks staticState6;
  [FixedAddressValueType]
  internal static j.aks staticState7;
  [FixedAddressValueType]
  internal static j.aks staticState8;
  [FixedAddressValueType]
  internal static j.aks staticState9;
  [FixedAddressValueType]
  internal static j.aks staticState10;
  [FixedAddressValueType]
  internal static j.aks staticState11;
  /// <summary>
  /// Set to 1 by the first DomainUnload through Interlocked.Exchange; while it is nonzero, every
  /// later DomainUnload returns at once. ResetUninitialized puts it back to 0, which lets one more
  /// unload pass run.
  /// </summary>
  [FixedAddressValueType]
  internal static int uninitialized;
  /// <summary>
  /// This field and the other l.Progress fields below are cleared to their default value only by
  /// the matching Reset* methods near the end of the class.
  /// </summary>
  [FixedAddressValueType]
  internal static l.Progress initializedVtables;
  [FixedAddressValueType]
  internal static l.Progress initializedNative;
  /// <summary>
  /// While this is 0, DomainUnload returns before touching uninitialized or dfv, so no exit
  /// callbacks run; ResetInitialized sets it back to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int initialized;
  [FixedAddressValueType]
  internal static bool isDefaultDomain;
  [FixedAddressValueType]
  internal static l.Progress initializedPerProcess;
  [FixedAddressValueType]
  internal static l.Progress initializedPerAppDomain;
  /// <summary>
  /// End pointer of the per-domain exit list; right after _initatexit_app_domain it holds the same
  /// encoded value as __onexitbegin_app_domain.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitend_app_domain;
  /// <summary>
  /// Raw GCHandle value for the lock object. A null value makes GetLockHandle return null instead
  /// of a boxed GCHandle.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe void* lockHandle;
  /// <summary>
  /// Counts AddLockReference calls not yet matched by RemoveLockReference. AddLockReference
  /// restarts it at 0 whenever it finds no lock object, so the first call on a fresh module leaves
  /// it at 1.
  /// </summary>
  [FixedAddressValueType]
  internal static int lockReferenceCount;
  /// <summary>
  /// Capacity of the per-domain exit list in entries: _initatexit_app_domain sets 32 for a 256-byte
  /// block, which gives eight bytes per entry.
  /// </summary>
  [FixedAddressValueType]
  internal static ulong __exit_list_size_app_domain;
  /// <summary>
  /// Start of the per-domain exit list, kept in its EncodePointer form; the raw block address comes
  /// back only through DecodePointer.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitbegin_app_domain;

  /// <summary>
  /// Kernel32 DecodePointer reverses EncodePointer. A pointer stored in encoded form, such as the
  /// exit-list heads set up below, gives its usable address only after passing through here.
  /// </summary>
  [DllImport("KERNEL32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "DecodePointer", PreserveSig = true, CallingConvention = CallingConvention.Winapi)]
  [SuppressUnmanagedCodeSecurity]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  public static extern unsafe void* DecodePointer(void* _Ptr);

  /// <summary>
  /// Kernel32 EncodePointer returns an encoded form of the pointer. _initatexit_m and
  /// _initatexit_app_domain store only the encoded form of their HGlobal blocks.
  /// </summary>
  [DllImport("KERNEL32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "EncodePointer", PreserveSig = true, CallingConvention = CallingConvention.Winapi)]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  [SuppressUnmanagedCodeSecurity]
  public static extern unsafe void* EncodePointer(void* _Ptr);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe _Cvtvec* GetConversionInfo(std._Locinfo* locinfo, _Cvtvec* conversion);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ushort* GetWideDayNames(std._Locinfo* locinfo);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ushort* GetWideMonthNames(std._Locinfo* locinfo);

  /// <summary>
  /// CopyStopToken calls this with 1 on the shared stop state whenever it copies a non-null token;
  /// the value returned is not used there.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern unsafe uint AtomicFetchAdd(std.ke* counter, uint value, std.memory_order order);

  /// <summary>
  /// IsCancellationRequested reads the cancellation flag through this call, passing the default
  /// memory order.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool AtomicLoad(std.vr* flag, std.memory_order order);

  /// <summary>
  /// AllocateEntries uses this for both hash-table entry types, at 40 bytes per entry.
  /// ReallocateEntries grows those blocks with realloc, not my_realloc, so the two allocator
  /// families stay separate.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* malloc(ulong size);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe IScannerController* GetScannerController();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void _invalid_parameter_noinfo_noreturn();

  /// <summary>
  /// Reallocate and ReallocateArray resize the int, 12-byte and 40-byte element arrays through this
  /// call; those arrays start life in my_malloc and are released with my_free.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* my_realloc(void* pointer, ulong size);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsStylusValid(CStylusDetails* details);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int __CxxQueryExceptionSize();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void _CxxThrowException(void* exception, _s__ThrowInfo* throwInfo);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern unsafe void* AllocateArray(ulong size);

  /// <summary>
  /// Release side of my_malloc and my_realloc: every FreeArray and Free overload in this class ends
  /// here.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void my_free(void* pointer);

  /// <summary>
  /// acos below forwards its float argument here and returns the result unchanged.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern float acosf(float value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void __CxxUnregisterExceptionObject(void* frameInfo, int rethrow);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __CxxExceptionFilter(void* exception, void* type, int flags, void* handler);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void* __RTDynamicCast(void* source, int offset, void* sourceType, void* targetType, int isReference);

  /// <summary>
  /// Both sqrt and Sqrt forward their argument here unchanged.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern float sqrtf(float value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void __ExceptionPtrDestroy(void* exceptionPtr);

  /// <summary>
  /// Sized delete. The size differs by caller: DeleteString passes 40, DeleteMutexPointer 8 and
  /// each DeleteThis 16.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern unsafe void delete(void* pointer, ulong size);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyProgressTracker(solveren.threading.IProgressTracker* tracker);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetProgressTrackerSteps(solveren.threading.IProgressTracker* tracker, uint steps);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe solveren.threading.CancellationToken* GetNoneCancellationToken();

  /// <summary>
  /// Every mutex-slot helper here calls this only after finding a nonzero pointer in the slot, and
  /// it zeroes the slot afterwards, so a slot is never deleted twice through these helpers.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DeleteMutex(solveren.threading.recursive_timed_mutex* mutex);

  /// <summary>
  /// IsCancellationRequested reads the first eight bytes of the token returned here as a pointer to
  /// its flag.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe solveren.threading.CancellationToken* GetCancellationToken(solveren.threading.PollingCancellationTokenSource* source);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe solveren.threading.ProgressTracker* GetSupervisorTracker(solveren.threading.Supervisor* supervisor);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe solveren.threading.ProgressTracker* GetSupervisorSubTracker(solveren.threading.Supervisor* supervisor);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SetSupervisorRange(solveren.threading.Supervisor* supervisor, uint first, uint count);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe solveren.file_system.Path* GetDefaultPath();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe solveren.file_system.Path* ConstructPath(solveren.file_system.Path* path, DentalBase.String* text);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.String* PathToString(solveren.file_system.Path* path, DentalBase.String* result);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyVertexList(DentalBase.VertexList* list);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void CopyVertexList(DentalBase.VertexList* list, DentalBase.VertexList* source);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.SplineTubeDrawingObject* ConstructSplineTube(DentalBase.SplineTubeDrawingObject* tube);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void SetSplineTubeSegments(DentalBase.SplineTubeDrawingObject* tube, int first, int second);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void SmoothMesh(DentalBase.IMesh* mesh, float strength, int iterations, solveren.threading.IProgressTracker* tracker);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.IMesh* DecimateMesh(DentalBase.IMesh* mesh, float tolerance, solveren.threading.IProgressTracker* tracker);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void CleanMesh(DentalBase.IMesh* mesh, solveren.threading.IProgressTracker* tracker);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void CopyMesh(DentalBase.IMesh* target, DentalBase.IMesh* source);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe DentalBase.IMesh* CreateMesh();

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseRenderLock(DentalBase.IMesh.RenderLock* renderLock, [MarshalAs(UnmanagedType.U1)] bool invalidate);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void AcquireRenderLock(DentalBase.IMesh.RenderLock* renderLock, DentalBase.IMesh* mesh);

  /// <summary>
  /// Destroys the text in place. DestroyString, DestroyStringDotNet and both DeleteString overloads
  /// route here; only DeleteString can also free the object's memory.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyNativeString(DentalBase.String* text);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe DentalBase.String* CopyConstructString(DentalBase.String* target, DentalBase.String* source);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe DentalBase.String* ConstructString(DentalBase.String* text);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.String* CreateEmptyString();

  /// <summary>
  /// ToManagedString checks this first, so an empty native string becomes a null .NET string rather
  /// than an empty one.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsStringEmpty(DentalBase.String* text);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe char* GetStringBuffer(DentalBase.String* text);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe char* GetStringChars(DentalBase.String* text);

  /// <summary>
  /// The four AssignString overloads take a native string, an int, a narrow char pointer or a wide
  /// char pointer as the source. Only this first one returns a String pointer.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.String* AssignString(DentalBase.String* target, DentalBase.String* source);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AssignString(DentalBase.String* target, int value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AssignString(DentalBase.String* target, sbyte* value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void AssignString(DentalBase.String* target, char* value);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetStringLength(DentalBase.String* text);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.String* ConcatenateStrings(DentalBase.String* result, DentalBase.String* left, DentalBase.String* right);

  /// <summary>
  /// Every KeysEqual overload in this class comes down to this call, so all of them compare key
  /// text the same way.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool StringsEqual(DentalBase.String* left, DentalBase.String* right);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe char* GetWideText(int* id);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe sbyte* GetText(int* id);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ulong HashBytes(sbyte* data, int length);

  /// <summary>
  /// The result is an rz slot, which the mutex helpers below read as a recursive timed mutex
  /// pointer or zero. The timeout is an eu duration, whose count ConstructDuration writes into its
  /// first eight bytes.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe solveren.threading.rz* TryLockViewer(DentalBase.Viewer* viewer, solveren.threading.rz* result, std.chrono.eu timeout);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.MeshWay* ConstructMeshWay(DentalBase.MeshWay* way);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyMeshWay(DentalBase.MeshWay* way);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.PointSearch* ConstructPointSearch(DentalBase.PointSearch* search, DentalBase.IVertexList* points, [MarshalAs(UnmanagedType.U1)] bool firstOption, [MarshalAs(UnmanagedType.U1)] bool secondOption);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyPointSearch(DentalBase.PointSearch* search);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.IVertexList* ConstructVertexListInterface(DentalBase.IVertexList* list);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void ResizeVertexList(DentalBase.IVertexList* list, int count, int flags);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void DestroyVertexListInterface(DentalBase.IVertexList* list);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe DentalBase.PointCloud.NormalEstimation* ConstructNormalEstimation(DentalBase.PointCloud.NormalEstimation* estimation, DentalBase.IVertexList* points);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void DestroyNormalEstimation(DentalBase.PointCloud.NormalEstimation* estimation);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void EstimateNormals(DentalBase.PointCloud.NormalEstimation* estimation);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe int CountLabels(DentalBase.PointCloud.NormalEstimation* estimation, DentalBase.FeatureLabel label, float threshold);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void OrientNormals(DentalBase.PointCloud.NormalEstimation* estimation, DentalBase.bl* direction, float first, float second);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.PointCloud.Subset* ConstructSubset(DentalBase.PointCloud.Subset* subset, DentalBase.IVertexList* points);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void SelectSubset(DentalBase.PointCloud.Subset* subset, int count, float spacing);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroySubset(DentalBase.PointCloud.Subset* subset);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe ulong HashMemory(void* data, ulong size);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.SplineDrawingObjectInformation.SplineControlPoint* GetControlPoint(DentalBase.SplineCurveDrawingObject* curve, int index);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.SplineCurveDrawingObject* ConstructSplineCurve(DentalBase.SplineCurveDrawingObject* curve, [MarshalAs(UnmanagedType.U1)] bool closed, int degree);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.bl* EvaluateSpline(DentalBase.SplineCurveDrawingObject* curve, DentalBase.bl* result, float parameter, [MarshalAs(UnmanagedType.U1)] bool normalized, DentalBase.bl* tangent);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe DentalBase.me* FindNearestPosition(DentalBase.SplineCurveDrawingObject* curve, DentalBase.me* result, DentalBase.bl* point, [MarshalAs(UnmanagedType.U1)] bool normalized);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int IntersectSpline(DentalBase.SplineCurveDrawingObject* curve, DentalBase.bl* origin, DentalBase.bl* direction, int first, [MarshalAs(UnmanagedType.U1)] bool option, int second);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe float GetSegmentLength(DentalBase.SplineCurveDrawingObject* curve, int first, int second, int third, int fourth);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal SaveMesh(DentalBase.IMesh* mesh, DentalBase.mesh.io.MeshFileFormat format, solveren.file_system.Path* path);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.RetVal SaveMeshWithOptions(DentalBase.IMesh* mesh, DentalBase.mesh.io.MeshFileFormat format, solveren.file_system.Path* path, DentalBase.bn* transform, DentalBase.mesh.io.MESH_STORAGE_BIT storage, void* context);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void DestroySEException(DentalBase.SE_Exception* exception);

  /// <summary>
  /// Every Release overload casts its object to ReferenceBase and calls this, so each of those
  /// types must begin with the ReferenceBase layout.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseReferenceBase(DentalBase.ReferenceBase* reference);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void SetReference(DentalBase.ReferenceBase* reference, DentalBase.ReferenceAble* target);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void ReleaseAcquirationLock(DentalBase.Renderer.AcquirationLock* acquirationLock);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void MoveAcquirationLock(DentalBase.Renderer.AcquirationLock* target, DentalBase.Renderer.AcquirationLock* source);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal SmoothMeshArea(DentalBase.IMesh* mesh, float strength, float radius, DentalBase.AreaOfEffect* area, [MarshalAs(UnmanagedType.U1)] bool option, int first, int second, int third, int fourth);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.RetVal MergeMeshes(DentalBase.IMesh* target, DentalBase.IMesh* source, [MarshalAs(UnmanagedType.U1)] bool option1, int value1, int value2, [MarshalAs(UnmanagedType.U1)] bool option2, int value3, int value4, [MarshalAs(UnmanagedType.U1)] bool option3, [MarshalAs(UnmanagedType.U1)] bool option4);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void RemoveSmallComponents(DentalBase.IMesh* mesh, int first, int second);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int FillHoles(DentalBase.IMesh* mesh, int first, [MarshalAs(UnmanagedType.U1)] bool option, int second, float size, int third, int fourth, DentalBase.IMesh* result);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.IMesh* CutMeshByPlane(DentalBase.IMesh* mesh, DentalBase.CPlane* plane, int first, int second);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal RepairMesh(DentalBase.IMesh* mesh, int first, int second, [MarshalAs(UnmanagedType.U1)] bool option);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal RemeshMesh(DentalBase.IMesh* mesh, float edgeLength, int first, int second);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.RetVal RemeshMeshAdaptive(DentalBase.IMesh* mesh, float edgeLength, int first, int second, float factor);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal ReconstructMesh(DentalBase.IMesh* mesh, float first, float second, int value1, int value2, int value3, DentalBase.ato* settings, int value4, int value5, int value6);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ComputeMeshStatistics(DentalBase.IMesh* mesh, DentalBase.avd* statistics);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal OffsetMesh(DentalBase.IMesh* mesh, float distance, DentalBase.nr* settings);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.RetVal ReconstructSurface(DentalBase.IMesh* mesh, float first, float second, int value1, [MarshalAs(UnmanagedType.U1)] bool option1, int value2, int value3, int value4, DentalBase.atm* settings, solveren.threading.CancellationToken* cancellation, [MarshalAs(UnmanagedType.U1)] bool option2);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ProjectMeshOntoPoints(DentalBase.IMesh* mesh, DentalBase.IPointSearch* search, float distance, int value1, [MarshalAs(UnmanagedType.U1)] bool option, int value2, int value3);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe DentalBase.IMesh* CreateMeshFromPoints(DentalBase.IMesh* points, float first, [MarshalAs(UnmanagedType.U1)] bool option, float second, float third, float fourth, float fifth, int value1, float sixth, int value2, solveren.threading.IProgressTracker* tracker);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.IMesh* SimplifyMesh(DentalBase.IMesh* mesh, float tolerance, solveren.threading.IProgressTracker* tracker);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.OBox3* ConstructOrientedBox(DentalBase.OBox3* box);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe DentalBase.RetVal FitOrientedBox(DentalBase.OBox3* box, DentalBase.bl* points, int count, [MarshalAs(UnmanagedType.U1)] bool option1, [MarshalAs(UnmanagedType.U1)] bool option2, [MarshalAs(UnmanagedType.U1)] bool option3, DentalBase.bl* firstAxis, DentalBase.bl* secondAxis, DentalBase.bl* thirdAxis);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyOpObserver(IScannerControllerOpObserver* observer);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe IScannerControllerOpObserver* ConstructOpObserver(IScannerControllerOpObserver* observer);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __std_exception_copy(__std_exception_data* source, __std_exception_data* target);

  /// <summary>
  /// ReallocateEntries grows entry blocks that came from malloc through this call, asking for n
  /// times 40 bytes.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void* realloc(void* pointer, ulong size);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void RaiseNativeError(sbyte* message);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void RaiseBadAlloc();

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void __ExceptionPtrCopy(void* target, void* source);

  /// <summary>
  /// Small-size path of the byte allocators. AllocateChars, AllocateWideChars, AllocateAligned and
  /// AllocateParameters use it for nonzero sizes below 4096 bytes, while AllocateBytes uses it for
  /// every size.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern unsafe void* @new(ulong size);

  /// <summary>
  /// IsNaN(float) treats any nonzero result from this as NaN.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int _isnanf(float value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _iobuf* __acrt_iob_func(uint index);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void* my_malloc(ulong size);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* frameInfo);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void fpreset();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError SetFifthValue(CScanDefinition* definition, double value);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe ScannerControllerError SetSixthValue(CScanDefinition* definition, double value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* memmove(void* target, void* source, ulong size);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  internal static extern unsafe void* calloc(ulong count, ulong size);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int _Mbrtowc(char* target, sbyte* source, ulong count, _Mbstatet* state, _Cvtvec* conversion);

  /// <summary>
  /// IsNaN(double) and IsNotFinite treat any nonzero result as NaN.
  /// </summary>
  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int _isnan(double value);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe ScannerControllerError SetThirdValue(CScanDefinition* definition, double value);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DeleteArray(void* pointer, ulong size);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void __std_exception_destroy(__std_exception_data* data);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void exit(int code);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe CPickPoint* ConstructPickPoint(CPickPoint* pickPoint);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* _getFiberPtrId();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _cexit();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void Sleep(uint milliseconds);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void abort();

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void __security_init_cookie();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void** __current_exception_context();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void terminate();

  [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern unsafe void** __current_exception();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _Init_thread_wait(uint timeout);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _Init_thread_notify();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _Init_thread_unlock();

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void _Init_thread_lock();

  /// <summary>
  /// Placement form: returns _Where unchanged and allocates nothing, so the object lives in storage
  /// the caller already owns.
  /// </summary>
  internal static unsafe void* @new(ulong size, void* _Where, q.__clr_placement_new_t placement)
  {
    return _Where;
  }

  internal static unsafe void delete(void* pointer, void* where, q.__clr_placement_new_t placement)
  {
  }

  /// <summary>
  /// Widens to double for Math.Abs and narrows back; -2.5f gives 2.5f, and fabs and abs(float) do
  /// the same.
  /// </summary>
  internal static float fabsf(float _X) => (float) System.Math.Abs((double) _X);

  internal static double abs(double _Xx) => System.Math.Abs(_Xx);

  internal static float abs(float _Xx) => (float) System.Math.Abs((double) _Xx);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsExact() => false;

  internal static long MaxLong() => long.MaxValue;

  /// <summary>
  /// Reinterprets a fixed 32-bit integer pattern with BitConverter.Int32BitsToSingle, so every call
  /// returns identical bits. QuietNaN(float) uses the same pattern.
  /// </summary>
  internal static float QuietNaNFloat() => BitConverter.Int32BitsToSingle(2143289344);

  internal static double MaxDouble() => double.MaxValue;

  internal static double LowestDouble() => double.MinValue;

  internal static unsafe void* @new(ulong _Size, void* _Where) => _Where;

  /// <summary>
  /// Destroys the exception_ptr in place through __ExceptionPtrDestroy; the memory holding it stays
  /// with the caller.
  /// </summary>
  internal static unsafe void Destroy(std.exception_ptr* self) => Module1.__ExceptionPtrDestroy((void*) self);

  /// <summary>
  /// Copies _Rhs into self through __ExceptionPtrCopy and returns self, so the call can be used
  /// where an assignment result is expected.
  /// </summary>
  [SpecialName]
  internal static unsafe std.exception_ptr* Assign(std.exception_ptr* self, std.exception_ptr* _Rhs)
  {
    Module1.__ExceptionPtrCopy((void*) self, (void*) _Rhs);
    return self;
  }

  /// <summary>
  /// Assignment for this type copies no bytes and returns self.
  /// </summary>
  [SpecialName]
  internal static unsafe std.jb* Assign(std.jb* self, std.jb* other) => self;

  internal static unsafe void* AllocateBytes(ulong _Bytes) => Module1.@new(_Bytes);

  /// <summary>
  /// The container-base hooks here (destroy, swap, allocate proxy) have empty bodies, so calling
  /// them has no effect on either object.
  /// </summary>
  internal static unsafe void Destroy(std._Container_base0* self)
  {
  }

  internal static unsafe void SwapProxy(std._Container_base0* self, std._Container_base0* other)
  {
  }

  internal static unsafe void AllocateProxy(std._Container_base0* self, std._Fake_allocator* allocator)
  {
  }

  /// <summary>
  /// Copies only the first eight bytes of _Right over self and returns self.
  /// </summary>
  internal static unsafe std._Iterator_base12* Assign(std._Iterator_base12* self, std._Iterator_base12* _Right)
  {
    *(long*) self = *(long*) _Right;
    return self;
  }

  /// <summary>
  /// Returns self without touching the allocator or the container.
  /// </summary>
  internal static unsafe std._Fake_proxy_ptr_impl* ConstructProxy(
    std._Fake_proxy_ptr_impl* self,
    std._Fake_allocator* allocator,
    std._Container_base0* container)
  {
    return self;
  }

  internal static unsafe void Destroy(std._Fake_proxy_ptr_impl* self)
  {
  }

  internal static float acos(float _Xx) => Module1.acosf(_Xx);

  internal static float fabs(float _Xx) => (float) System.Math.Abs((double) _Xx);

  internal static float sqrt(float _Xx) => Module1.sqrtf(_Xx);

  internal static float Sqrt(float x) => Module1.sqrtf(x);

  /// <summary>
  /// Squares in double and narrows once: 3f gives 9f. For 1e20f the double product 1e40 exceeds
  /// float range, so the narrowing yields infinity.
  /// </summary>
  internal static float Sqr(float x)
  {
    double wide = (double) x;
    return (float) (wide * wide);
  }

  /// <summary>
  /// Inclusive band: d equal to plus or minus epsilon counts as zero. A negative epsilon makes the
  /// band empty, so every d gives false, and NaN gives false too.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isZero(double d, double epsilon) => d >= -epsilon && d <= epsilon;

  /// <summary>
  /// The float overload compares after widening to double; isZero(0.001f, 0.001f) is true because
  /// both bounds are inclusive.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isZero(float f, float epsilon) => (double) f >= (double) -epsilon && (double) f <= (double) epsilon;

  /// <summary>
  /// Squares epsilon in double, narrows to float, and tests f against plus or minus that square.
  /// With epsilon 0.01 the band is about 1e-4, so f = 5e-5 passes and 2e-4 fails. A negative
  /// epsilon squares to a positive value, so unlike isZero it still gives a band.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isZeroSqr(float f, float epsilon)
  {
    double wideEpsilon = (double) epsilon;
    float epsilonSqr = (float) (wideEpsilon * wideEpsilon);
    return (double) f >= (double) -epsilonSqr && (double) f <= (double) epsilonSqr;
  }

  /// <summary>
  /// Fixed inclusive tolerance of the float value 1e-4 widened to double; NaN fails both
  /// comparisons and gives false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isAlmostZero(float f) => (double) f >= -0.00010000000474974513 && (double) f <= 0.00010000000474974513;

  /// <summary>
  /// Subtracts in float first, then applies the same 1e-4 band: 1.00005f against 1.0f passes, while
  /// 1.001f against 1.0f fails. The tolerance is absolute, so for large operands a single float
  /// step can already exceed it.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isAlmostEqual(float f1, float f2)
  {
    float diff = f1 - f2;
    return (double) diff >= -0.00010000000474974513 && (double) diff <= 0.00010000000474974513;
  }

  /// <summary>
  /// Returns a null pointer whatever it is given.
  /// </summary>
  internal static unsafe void* NullData(void* bogus_to_detect_TData_including_polymorphic_cases) => (void*) 0;

  /// <summary>
  /// Returns a pointer to the smaller value. On equal values it returns _Left, because the test is
  /// *_Right &gt;= *_Left.
  /// </summary>
  internal static unsafe ulong* Min(ulong* _Left, ulong* _Right) => *_Right >= *_Left ? _Left : _Right;

  internal static void _Check_memory_order(uint _Order)
  {
  }

  /// <summary>
  /// Reads a pointer from the token's first eight bytes and atomically loads the flag it points to,
  /// so the token must hold a valid flag pointer before this is called.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsCancellationRequested(solveren.threading.CancellationToken* self) => Module1.AtomicLoad((std.vr*) *(long*) self, default(std.memory_order));

  /// <summary>
  /// Each DestroyThreadRunner overload reinterprets self and passes it on: jc to edh, jd to ede, je
  /// to eda. These are the same targets the DestroyRunner overloads use.
  /// </summary>
  internal static unsafe void DestroyThreadRunner(std.jc* self) => Module1.edh((std.vq*) self);

  internal static unsafe void DestroyThreadRunner(std.jd* self) => Module1.ede((std.vp*) self);

  internal static unsafe void DestroyThreadRunner(std.je* self) => Module1.eda((std.vn*) self);

  /// <summary>
  /// The InvokeLambda bodies do nothing: the int-returning ones give 0 and the others leave their
  /// argument alone. InvokeCallable and InvokeStored further down follow the same pattern.
  /// </summary>
  internal static unsafe int InvokeLambda(solveren.threading.aj.__l1.jf* self) => 0;

  internal static unsafe void InvokeLambda(solveren.threading.aj.__l1.jg* self, uint value)
  {
  }

  internal static unsafe int InvokeLambda(solveren.threading.aj.__l1.jh* self) => 0;

  internal static unsafe void InvokeLambda(solveren.threading.aj.__l1.ji* self, uint value)
  {
  }

  internal static unsafe void InvokeLambda(solveren.threading.aj.__l1.jj* self)
  {
  }

  /// <summary>
  /// Stores *_Val as the duration's count in its first eight bytes; DurationCount reads that same
  /// field back.
  /// </summary>
  internal static unsafe std.chrono.eu* ConstructDuration(std.chrono.eu* self, long* _Val)
  {
    *(long*) self = *_Val;
    return self;
  }

  internal static unsafe long DurationCount(std.chrono.eu* self) => *(long*) self;

  /// <summary>
  /// Stores an unsigned count as a signed one, so a value above long.MaxValue comes back negative
  /// from DurationCount: ulong.MaxValue reads back as -1.
  /// </summary>
  internal static unsafe std.chrono.jn* ConstructDuration(std.chrono.jn* self, ulong _Val)
  {
    *(long*) self = (long) _Val;
    return self;
  }

  internal static unsafe std._Nontrivial_dummy_type* ConstructDummy(std._Nontrivial_dummy_type* self) => self;

  /// <summary>
  /// Copies the stop-state pointer and, when it is not null, adds 1 to the shared state through
  /// AtomicFetchAdd to count the new copy. A token without state copies as null and touches
  /// nothing.
  /// </summary>
  [SpecialName]
  internal static unsafe std.stop_token* CopyStopToken(std.stop_token* self, std.stop_token* _Other)
  {
    long state = *(long*) _Other;
    *(long*) self = state;
    std._Stop_state* stopState = (std._Stop_state*) state;
    if ((void*) stopState != null)
      Module1.AtomicFetchAdd((std.ke*) stopState, 1U, default(std.memory_order));
    return self;
  }

  /// <summary>
  /// Pointer-returning max: on a tie it returns _Left, since the test is *_Left &gt;= *_Right.
  /// </summary>
  internal static unsafe ulong* Max(ulong* _Left, ulong* _Right) => *_Left >= *_Right ? _Left : _Right;

  /// <summary>
  /// Reinterprets self as std.sr and forwards to ecc, the same call that DestroyPromise(std.sr*)
  /// makes.
  /// </summary>
  internal static unsafe void DestroyPromise(std.le* self) => Module1.ecc((std.sr*) self);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsEmpty(DentalBase.String* self) => Module1.IsStringEmpty(self);

  /// <summary>
  /// Empty native text maps to null, not string.Empty, so callers must handle null. Otherwise new
  /// string(char*) copies characters up to the first zero char.
  /// </summary>
  internal static unsafe string ToManagedString(DentalBase.String* self) => !Module1.IsStringEmpty(self) ? new string(Module1.GetStringChars(self)) : (string) null;

  /// <summary>
  /// Treats the StringDotNet as a String in layout and assigns str into it; DestroyStringDotNet
  /// relies on the same layout.
  /// </summary>
  internal static unsafe void AssignStringDotNet(DentalBase.StringDotNet* self, DentalBase.String* str) => Module1.AssignString((DentalBase.String*) self, str);

  internal static unsafe void DestroyStringDotNet(DentalBase.StringDotNet* self) => Module1.DestroyNativeString((DentalBase.String*) self);

  /// <summary>
  /// Converts by multiplying the stored count by 1,000,000: a jn count of 5 becomes an eu count of
  /// 5,000,000.
  /// </summary>
  internal static unsafe std.chrono.eu* ConstructDuration(std.chrono.eu* self, std.chrono.jn* _Dur)
  {
    *(long*) self = *(long*) _Dur * 1000000L;
    return self;
  }

  internal static unsafe long DurationCount(std.chrono.jn* self) => *(long*) self;

  /// <summary>
  /// Any nonzero result from _isnanf counts as NaN and becomes true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNaN(float f) => Module1._isnanf(f) != 0;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNaN(double f) => Module1._isnan(f) != 0;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool HasQuietNaN() => true;

  /// <summary>
  /// Returns the segment's own address cast to bl, with no copy, so writes through the result
  /// change the segment.
  /// </summary>
  internal static unsafe DentalBase.bl* AsVector(DentalBase.LineSegment* self) => (DentalBase.bl*) self;

  /// <summary>
  /// Writes the enum value into the label's first 32-bit field and returns self.
  /// </summary>
  internal static unsafe DentalBase.FeatureLabel* ConstructFeatureLabel(DentalBase.FeatureLabel* self, DentalBase.FeatureLabel.__intern_EFeatureLabel label)
  {
    *(int*) self = (int) label;
    return self;
  }

  /// <summary>
  /// Hashes only the string; self is not read, so every lv instance hashes a given key the same
  /// way.
  /// </summary>
  internal static unsafe ulong HashKey(DentalBase.lv* self, DentalBase.String* data) => Module1.HashString(data);

  /// <summary>
  /// AsVector and PositionOf both return the vertex address cast to bl, so the vertex must begin
  /// with that field.
  /// </summary>
  internal static unsafe DentalBase.bl* AsVector(DentalBase.CVertex* self) => (DentalBase.bl*) self;

  internal static unsafe DentalBase.bl* PositionOf(DentalBase.CVertex* self) => (DentalBase.bl*) self;

  /// <summary>
  /// The six Release overloads, for bt, bw, bx, cb, cg and co, all cast to ReferenceBase and call
  /// ReleaseReferenceBase.
  /// </summary>
  internal static unsafe void Release(DentalBase.bt* self) => Module1.ReleaseReferenceBase((DentalBase.ReferenceBase*) self);

  /// <summary>
  /// Both path Assign overloads pass self and other to eaf reinterpreted as std.jy and return self,
  /// so the two path types share one copy route.
  /// </summary>
  [SpecialName]
  internal static unsafe std.filesystem.path* Assign(std.filesystem.path* self, std.filesystem.path* other)
  {
    Module1.eaf((std.jy*) self, (std.jy*) other);
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.file_system.Path* Assign(solveren.file_system.Path* self, solveren.file_system.Path* other)
  {
    Module1.eaf((std.jy*) self, (std.jy*) other);
    return self;
  }

  internal static unsafe void Release(DentalBase.bw* self) => Module1.ReleaseReferenceBase((DentalBase.ReferenceBase*) self);

  internal static unsafe void Release(DentalBase.bx* self) => Module1.ReleaseReferenceBase((DentalBase.ReferenceBase*) self);

  internal static unsafe void Release(DentalBase.cb* self) => Module1.ReleaseReferenceBase((DentalBase.ReferenceBase*) self);

  internal static unsafe void Release(DentalBase.cg* self) => Module1.ReleaseReferenceBase((DentalBase.ReferenceBase*) self);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool HasInfinity() => true;

  internal static unsafe void Release(DentalBase.co* self) => Module1.ReleaseReferenceBase((DentalBase.ReferenceBase*) self);

  /// <summary>
  /// DefaultTolerance and DefaultSpacing each return 0.2f independently; changing one does not
  /// change the other.
  /// </summary>
  internal static float DefaultTolerance() => 0.2f;

  internal static float DefaultSpacing() => 0.2f;

  /// <summary>
  /// Destroys a Subset by treating it as an IVertexList, so the subset must begin with a
  /// vertex-list layout.
  /// </summary>
  internal static unsafe void DestroySubsetList(DentalBase.PointCloud.Subset* self) => Module1.DestroyVertexListInterface((DentalBase.IVertexList*) self);

  /// <summary>
  /// Passes freeAllMemoryNow through to ebe unchanged.
  /// </summary>
  internal static unsafe void DestroyViewer(DentalBase.ev* self, [MarshalAs(UnmanagedType.U1)] bool freeAllMemoryNow) => Module1.ebe(self, freeAllMemoryNow);

  /// <summary>
  /// GCHandle slot pattern: the struct's first eight bytes hold a GCHandle converted to an integer.
  /// The getter casts the handle's Target, so a slot holding another type throws
  /// InvalidCastException, and a freed slot (zero) makes GCHandle.FromIntPtr throw.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe ViewerObject GetViewerObject(of* self) => (ViewerObject) GCHandle.FromIntPtr(new IntPtr(*(long*) self)).Target;

  /// <summary>
  /// Replaces the Target of the existing handle instead of allocating a new one, so the slot keeps
  /// the same handle value.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe of* SetViewerObject(of* self, ViewerObject t)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Target = (object) t;
    return self;
  }

  /// <summary>
  /// Frees the handle and zeroes the slot; a second call would pass zero to GCHandle.FromIntPtr,
  /// which throws.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeViewerObjectHandle(of* self)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// Allocates a normal GCHandle with a null target for SetViewerObject to fill later. Each
  /// allocation needs a matching FreeViewerObjectHandle, or the handle stays in the runtime's
  /// handle table.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe of* AllocateViewerObjectHandle(of* self)
  {
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return self;
  }

  /// <summary>
  /// The og slot uses the same handle pattern to hold a string; LanguageSupport keeps its current
  /// failure message in such a slot.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe string GetString(og* self) => (string) GCHandle.FromIntPtr(new IntPtr(*(long*) self)).Target;

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe og* SetString(og* self, string t)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Target = (object) t;
    return self;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeStringHandle(og* self)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Free();
    *(long*) self = 0L;
  }

  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal static unsafe og* AllocateStringHandle(og* self)
  {
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return self;
  }

  /// <summary>
  /// The same handle pattern for the execute-control object; GetExecuteControl and
  /// GetExecuteControlTarget have identical bodies.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe DentalScannerPRIDENEX.PRIDENEXExecuteControl GetExecuteControl(nu* self) => (DentalScannerPRIDENEX.PRIDENEXExecuteControl) GCHandle.FromIntPtr(new IntPtr(*(long*) self)).Target;

  /// <summary>
  /// Copies r's target into self's existing handle. Both slots then refer to one object through two
  /// separate handles, and each must be freed on its own.
  /// </summary>
  internal static unsafe nu* AssignExecuteControl(nu* self, nu* r)
  {
    DentalScannerPRIDENEX.PRIDENEXExecuteControl t = Module1.GetExecuteControlTarget(r);
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Target = (object) t;
    return self;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeExecuteControlHandle(nu* self)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// Allocates a fresh handle to r's target instead of sharing r's handle, so freeing one slot
  /// leaves the other valid. Call it only on a slot holding no handle, because the old value is
  /// overwritten.
  /// </summary>
  [SpecialName]
  internal static unsafe nu* CopyExecuteControlHandle(nu* self, nu* r)
  {
    GCHandle source = GCHandle.FromIntPtr(new IntPtr(*(long*) r));
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
    return self;
  }

  /// <summary>
  /// Allocates a handle that already targets t, doing in one step what the null-target overload and
  /// a later assign do in two.
  /// </summary>
  internal static unsafe nu* AllocateExecuteControlHandle(nu* self, DentalScannerPRIDENEX.PRIDENEXExecuteControl t)
  {
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc((object) t));
    return self;
  }

  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe nu* AllocateExecuteControlHandle(nu* self)
  {
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return self;
  }

  /// <summary>
  /// Scanner slots repeat the execute-control pattern for the scanner object: get, assign, free,
  /// copy and two allocate overloads.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe DentalScannerPRIDENEX.DentalScannerPRIDENEX GetScanner(nt* self) => (DentalScannerPRIDENEX.DentalScannerPRIDENEX) GCHandle.FromIntPtr(new IntPtr(*(long*) self)).Target;

  internal static unsafe nt* AssignScanner(nt* self, nt* r)
  {
    DentalScannerPRIDENEX.DentalScannerPRIDENEX t = Module1.GetScannerTarget(r);
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Target = (object) t;
    return self;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeScannerHandle(nt* self)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*) self));
    handle.Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// As with CopyExecuteControlHandle, each copy owns a new handle and needs its own
  /// FreeScannerHandle.
  /// </summary>
  [SpecialName]
  internal static unsafe nt* CopyScannerHandle(nt* self, nt* r)
  {
    GCHandle source = GCHandle.FromIntPtr(new IntPtr(*(long*) r));
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
    return self;
  }

  internal static unsafe nt* AllocateScannerHandle(nt* self, DentalScannerPRIDENEX.DentalScannerPRIDENEX t)
  {
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc((object) t));
    return self;
  }

  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe nt* AllocateScannerHandle(nt* self)
  {
    *(long*) self = (long) GCHandle.ToIntPtr(GCHandle.Alloc((object) null));
    return self;
  }

  internal static unsafe void Destroy(DentalBase.nd* self)
  {
  }

  /// <summary>
  /// Forwards to dxt and returns self, so the call can be used where an assignment result is
  /// expected.
  /// </summary>
  [SpecialName]
  internal static unsafe DentalBase.bz* Assign(DentalBase.bz* self, DentalBase.bz* w)
  {
    Module1.dxt(self, w);
    return self;
  }

  /// <summary>
  /// VectorBegin and VectorData both read the vector's first pointer, so they return the same
  /// address.
  /// </summary>
  internal static unsafe exoception.ParameterBase** VectorBegin(std.ru* self) => *(exoception.ParameterBase***) self;

  internal static unsafe exoception.ParameterBase** VectorData(std.ru* self) => *(exoception.ParameterBase***) self;

  /// <summary>
  /// Appends by passing the element's address on to ehy.
  /// </summary>
  internal static unsafe void PushBack(std.ru* self, exoception.ParameterBase** _Val)
  {
    Module1.ehy(self, _Val);
  }

  internal static unsafe void DestroyVector(std.ru* self)
  {
    Module1.ebl(self);
  }

  /// <summary>
  /// Deletes the mutex held in the slot, if any, then zeroes the slot, so a repeat call finds zero
  /// and does nothing. ClearMutexPointer has the same body.
  /// </summary>
  internal static unsafe void ResetMutexPointer(solveren.threading.rz* self)
  {
    ulong pointer = (ulong) *(long*) self;
    if (pointer != 0UL)
      Module1.DeleteMutex((solveren.threading.recursive_timed_mutex*) pointer);
    *(long*) self = 0L;
  }

  /// <summary>
  /// Passes freeAllMemoryNow to ebo; DestroyVertices does the same with ebt.
  /// </summary>
  internal static unsafe void DestroyEdges(DentalBase.mi* self, [MarshalAs(UnmanagedType.U1)] bool freeAllMemoryNow) => Module1.ebo(self, freeAllMemoryNow);

  internal static unsafe void DestroyVertices(DentalBase.mg* self, [MarshalAs(UnmanagedType.U1)] bool freeAllMemoryNow) => Module1.ebt(self, freeAllMemoryNow);

  /// <summary>
  /// Argument order changes on the way to eiw: matrix, then input v, then output b, and b is
  /// returned. MultiplyPoint calls eiw the same way, so both give the same result for the same
  /// input.
  /// </summary>
  internal static unsafe DentalBase.bl* MultiplyVector(DentalBase.bn* self, DentalBase.bl* b, DentalBase.bl* v)
  {
    Module1.eiw((float*) self, (float*) v, (float*) b);
    return b;
  }

  internal static unsafe void Destroy(DentalBase.bn* self)
  {
  }

  internal static unsafe DentalBase.bl* AsVector(DentalBase.bl* self) => self;

  internal static unsafe void DestroyPromise(std.sr* self) => Module1.ecc(self);

  /// <summary>
  /// Reports long.MaxValue minus one as the size limit for jy, while AllocatorMaxSize for vj
  /// reports long.MaxValue itself.
  /// </summary>
  internal static unsafe ulong MaxSize(std.jy* self) => 9223372036854775806;

  internal static unsafe void Destroy(std.vi* self)
  {
  }

  internal static unsafe void Destroy(std.mk* self)
  {
  }

  internal static unsafe void Destroy(std.vk* self)
  {
  }

  internal static unsafe void Destroy(std.uo* self)
  {
  }

  internal static unsafe void DestroyRunner(std.vn* self) => Module1.eda(self);

  internal static unsafe void DestroyRunner(std.vp* self) => Module1.ede(self);

  internal static unsafe void DestroyRunner(std.vq* self) => Module1.edh(self);

  [SecuritySafeCritical]
  internal static unsafe DentalScannerPRIDENEX.PRIDENEXExecuteControl GetExecuteControlTarget(nu* self) => (DentalScannerPRIDENEX.PRIDENEXExecuteControl) GCHandle.FromIntPtr(new IntPtr(*(long*) self)).Target;

  [SecuritySafeCritical]
  internal static unsafe DentalScannerPRIDENEX.DentalScannerPRIDENEX GetScannerTarget(nt* self) => (DentalScannerPRIDENEX.DentalScannerPRIDENEX) GCHandle.FromIntPtr(new IntPtr(*(long*) self)).Target;

  internal static unsafe void ClearMutexPointer(solveren.threading.rz* self)
  {
    ulong pointer = (ulong) *(long*) self;
    if (pointer != 0UL)
      Module1.DeleteMutex((solveren.threading.recursive_timed_mutex*) pointer);
    *(long*) self = 0L;
  }

  internal static unsafe DentalBase.bl* MultiplyPoint(DentalBase.bn* self, DentalBase.bl* b, DentalBase.bl* u)
  {
    Module1.eiw((float*) self, (float*) u, (float*) b);
    return b;
  }

  /// <summary>
  /// AsFloats and ComponentsOf both reinterpret the bl address as float*, so its values are read as
  /// consecutive floats from index 0.
  /// </summary>
  internal static unsafe float* AsFloats(DentalBase.bl* self) => (float*) self;

  internal static unsafe float* ComponentsOf(DentalBase.bl* self) => (float*) self;

  /// <summary>
  /// The allocator accessors return self recast, so each allocator is read at offset zero of its
  /// owner.
  /// </summary>
  internal static unsafe std.vj* GetAllocator(std.jy* self) => (std.vj*) self;

  internal static unsafe std.vj* GetAllocatorReference(std.jy* self) => (std.vj*) self;

  internal static unsafe void Destroy(std.mk._Bxty* self)
  {
  }

  internal static unsafe std.vj* ConstructAllocator(std.vj* self, std.vj* _Al) => self;

  /// <summary>
  /// Allocator limits differ by type. vj reports long.MaxValue and vl reports ulong.MaxValue. acn
  /// reports 2305843009213693951, the largest count whose eight-byte size, 18446744073709551608,
  /// still fits in a ulong.
  /// </summary>
  internal static unsafe ulong AllocatorMaxSize(std.vj* allocator) => 9223372036854775807;

  internal static unsafe std.vl* GetAllocator(std.ei* self) => (std.vl*) self;

  internal static unsafe std.vl* GetAllocatorReference(std.ei* self) => (std.vl*) self;

  internal static unsafe void Destroy(std.uo._Bxty* self)
  {
  }

  internal static unsafe std.vl* ConstructAllocator(std.vl* self, std.vl* _Al) => self;

  internal static unsafe sbyte* AllocateChars(std.vl* self, ulong _Count) => _Count >= 4096UL ? (sbyte*) (void*) Module1.enc(_Count) : (_Count != 0UL ? (sbyte*) (void*) Module1.@new(_Count) : (sbyte*) (void*) 0L);

  /// <summary>
  /// Copies one 16-bit char; CopyChar(char*, char*) behaves the same.
  /// </summary>
  internal static unsafe void AssignChar(char* _Left, char* _Right) => *(ushort*) _Left = *(ushort*) _Right;

  internal static unsafe void Destroy(google.xo.ValInfo* self)
  {
  }

  internal static unsafe void Destroy(google.xo.xp* self)
  {
  }

  [SpecialName]
  internal static unsafe std.vj* Assign(std.vj* self, std.vj* other) => self;

  [SpecialName]
  internal static unsafe std.vl* Assign(std.vl* self, std.vl* other) => self;

  /// <summary>
  /// A null pointer returns at once, so FreeArray(null) does nothing, and any other pointer goes to
  /// my_free. The Free overloads lower down pass pointers straight through without this check.
  /// </summary>
  internal static unsafe void FreeArray(int* p)
  {
    if ((void*) p == null)
      return;
    Module1.my_free((void*) p);
  }

  internal static unsafe void FreeArray(DentalBase.RenderPoint* p)
  {
    if ((void*) p == null)
      return;
    Module1.my_free((void*) p);
  }

  internal static unsafe void FreeArray(DentalBase.mi* p)
  {
    if ((void*) p == null)
      return;
    Module1.my_free((void*) p);
  }

  /// <summary>
  /// The Null* and Empty* factory methods all return a null pointer of their type.
  /// </summary>
  internal static unsafe DentalBase.mi* NullEdgeArray() => (DentalBase.mi*) 0L;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NeedsDestruction(DentalBase.ev* self) => false;

  internal static unsafe void FreeArray(DentalBase.bl* p)
  {
    if ((void*) p == null)
      return;
    Module1.my_free((void*) p);
  }

  internal static unsafe DentalBase.RenderPoint* NullRenderPointArray() => (DentalBase.RenderPoint*) 0L;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsValid(DentalBase.pk* self) => true;

  /// <summary>
  /// Returns the fixed id 7 for every bz, whatever its contents.
  /// </summary>
  internal static unsafe int TypeId(DentalBase.bz* self) => 7;

  internal static unsafe std.acn* GetAllocator(std.ru* self) => (std.acn*) self;

  /// <summary>
  /// True while the slot holds a nonzero mutex pointer; the reset, clear, delete and move helpers
  /// leave a slot they empty reading false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasValue(solveren.threading.rz* self) => *(long*) self != 0L;

  internal static unsafe int* NullIntArray() => (int*) 0L;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsTrivial(DentalBase.mi* self) => true;

  internal static unsafe DentalBase.bl* NullVectorArray() => (DentalBase.bl*) 0L;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsTrivial(DentalBase.mg* self) => true;

  /// <summary>
  /// These Destroy bodies for the hash-table helper types are empty, so nothing is released when
  /// they run.
  /// </summary>
  internal static unsafe void Destroy(google.acq* self)
  {
  }

  internal static unsafe std.vj* GetAllocator(std.vi* self) => (std.vj*) self;

  internal static unsafe std.vj* GetAllocatorReference(std.vi* self) => (std.vj*) self;

  internal static unsafe void CopyProxy(std.jy* self, std.jy* _Right)
  {
  }

  internal static unsafe void Tidy(std.mk* self)
  {
  }

  internal static unsafe std.vl* GetAllocator(std.vk* self) => (std.vl*) self;

  internal static unsafe std.vl* GetAllocatorReference(std.vk* self) => (std.vl*) self;

  internal static unsafe void CopyProxy(std.ei* self, std.ei* _Right)
  {
  }

  internal static unsafe void Tidy(std.uo* self)
  {
  }

  internal static unsafe void CopyChar(sbyte* _Left, sbyte* _Right) => *_Left = *_Right;

  internal static unsafe void CopyChar(char* _Left, char* _Right) => *(ushort*) _Left = *(ushort*) _Right;

  /// <summary>
  /// Destroys the string in place and, only when bit 0 of flags is set, frees its 40 bytes with
  /// sized delete. Flags 1 destroys and frees; flags 0 only destroys. The pointer is returned in
  /// both cases.
  /// </summary>
  internal static unsafe void* DeleteString(std.acs* self, uint flags)
  {
    Module1.DestroyNativeString((DentalBase.String*) self);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 40UL);
    return (void*) self;
  }

  internal static unsafe void DestroyString(std.acs* self) => Module1.DestroyNativeString((DentalBase.String*) self);

  /// <summary>
  /// Three cases. A null pOld allocates nNewElems ints with my_malloc, an unchanged count returns
  /// pOld untouched, and any other count resizes with my_realloc. Shrinking from 10 to 4 ints asks
  /// for 16 bytes. The same shape repeats below for 12-byte and 40-byte elements.
  /// </summary>
  internal static unsafe int* Reallocate(int* pOld, ulong nOldElems, ulong nNewElems, [MarshalAs(UnmanagedType.U1)] bool copyData) => pOld == null ? (int*) Module1.my_malloc(nNewElems * 4UL) : (nOldElems == nNewElems ? pOld : (int*) Module1.my_realloc((void*) pOld, nNewElems * 4UL));

  /// <summary>
  /// Zero elements give null instead of a zero-byte allocation; 10 elements ask my_malloc for 40
  /// bytes. AllocateVectors and AllocateEdges follow with 12 and 40 bytes per element.
  /// </summary>
  internal static unsafe int* AllocateInts(ulong nElems) => nElems == 0UL ? (int*) 0L : (int*) Module1.my_malloc(nElems * 4UL);

  internal static unsafe DentalBase.bl* Reallocate(DentalBase.bl* pOld, ulong nOldElems, ulong nNewElems, [MarshalAs(UnmanagedType.U1)] bool copyData) => pOld == null ? (DentalBase.bl*) Module1.my_malloc(nNewElems * 12UL) : (nOldElems == nNewElems ? pOld : (DentalBase.bl*) Module1.my_realloc((void*) pOld, nNewElems * 12UL));

  internal static unsafe DentalBase.bl* AllocateVectors(ulong nElems) => nElems == 0UL ? (DentalBase.bl*) 0L : (DentalBase.bl*) Module1.my_malloc(nElems * 12UL);

  internal static unsafe std.acn* GetAllocator(std.aeo* self) => (std.acn*) self;

  internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right) => *_Left = *_Right;

  internal static unsafe DentalBase.mi* Reallocate(DentalBase.mi* pOld, ulong nOldElems, ulong nNewElems, [MarshalAs(UnmanagedType.U1)] bool copyData) => pOld == null ? (DentalBase.mi*) Module1.my_malloc(nNewElems * 40UL) : (nOldElems == nNewElems ? pOld : (DentalBase.mi*) Module1.my_realloc((void*) pOld, nNewElems * 40UL));

  internal static unsafe DentalBase.mi* AllocateEdges(ulong nElems) => nElems == 0UL ? (DentalBase.mi*) 0L : (DentalBase.mi*) Module1.my_malloc(nElems * 40UL);

  /// <summary>
  /// Copies the unsigned count's 64 bits into the signed count field without change.
  /// </summary>
  internal static unsafe std.chrono.jn* ConstructDuration(std.chrono.jn* self, ulong* _Val)
  {
    *(long*) self = *(long*) _Val;
    return self;
  }

  /// <summary>
  /// Swaps through a local, as Exchange(int*, int*) does; passing one address for both leaves the
  /// value unchanged.
  /// </summary>
  internal static unsafe void Swap(int* _Left, int* _Right)
  {
    int saved = *_Left;
    *_Left = *_Right;
    *_Right = saved;
  }

  /// <summary>
  /// Returns _Left on ties, since the test is *_Left &gt;= *_Right.
  /// </summary>
  internal static unsafe int* Max(int* _Left, int* _Right) => *_Left >= *_Right ? _Left : _Right;

  /// <summary>
  /// Only the two infinities lie beyond double.MaxValue and double.MinValue, so this is true
  /// exactly for plus or minus infinity; NaN fails both comparisons.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInfinite(double f) => f > double.MaxValue || f < double.MinValue;

  internal static unsafe void Destroy(DentalBase.lr* self)
  {
  }

  /// <summary>
  /// Returns 0 for u, 1 for v or 2 for w, whichever has the largest absolute value, with ties going
  /// to the earlier index. u = 3, v = -3, w = 1 gives 0; u = 1, v = 2, w = -2 gives 1. u = -3, v =
  /// 2, w = 1 gives 0, because magnitudes are compared.
  /// </summary>
  internal static unsafe int MaxAbsComponentIndex(float* u, float* v, float* w)
  {
    float wValue = *w;
    float absW = Math.Abs(wValue);
    float vValue = *v;
    float absV = Math.Abs(vValue);
    float uValue = *u;
    float absU = Math.Abs(uValue);
    if ((double) absU < (double) absV)
      return (double) absV < (double) absW ? 2 : 1;
    return (double) absU < (double) absW ? 2 : 0;
  }

  /// <summary>
  /// Calls the float overload of Math.Abs directly, without the round trip through double that
  /// fabsf takes.
  /// </summary>
  internal static float AbsoluteValue(float v) => Math.Abs(v);

  /// <summary>
  /// Tests min before max, so when min exceeds max a value below min returns min. NaN fails both
  /// tests and comes back unchanged. Clamp(5, 0, 3) is 3, and Clamp(-1, 0, 3) is 0.
  /// </summary>
  internal static float Clamp(float val, float min, float max) => (double) val < (double) min ? min : ((double) val > (double) max ? max : val);

  internal static unsafe void Exchange(int* a, int* b)
  {
    int saved = *a;
    *a = *b;
    *b = saved;
  }

  internal static unsafe char* CheckedPointer(char* _Ptr) => _Ptr;

  /// <summary>
  /// True for NaN or either infinity: _isnan plus the same range tests as IsInfinite.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNotFinite(double f) => Module1._isnan(f) != 0 || f > double.MaxValue || f < double.MinValue;

  /// <summary>
  /// Passes flags 0 to DeleteMutexPointer, so the mutex is deleted but the slot's own eight bytes
  /// are not freed.
  /// </summary>
  internal static unsafe void DestroyObject(solveren.threading.rz* _Obj) => Module1.DeleteMutexPointer(_Obj, 0U);

  /// <summary>
  /// The Forward, Move, MoveValue, ForwardArgument, ForwardCallable and ForwardTarget overloads all
  /// return the pointer they receive, unchanged, and move nothing themselves.
  /// </summary>
  internal static unsafe DentalBase.cg* Forward(DentalBase.cg* _Arg) => _Arg;

  internal static unsafe exoception.ParameterBase** Forward(exoception.ParameterBase** _Arg) => _Arg;

  internal static unsafe DentalBase.bx* Forward(DentalBase.bx* _Arg) => _Arg;

  internal static unsafe int* Forward(int* _Arg) => _Arg;

  internal static unsafe DentalBase.bl* Forward(DentalBase.bl* _Arg) => _Arg;

  internal static unsafe DentalBase.bt* Forward(DentalBase.bt* _Arg) => _Arg;

  /// <summary>
  /// Uses the same fixed bit pattern as QuietNaNFloat; the float argument only selects this
  /// overload.
  /// </summary>
  internal static float QuietNaN(float bogusToMakeCompilerFindOutTReal) => BitConverter.Int32BitsToSingle(2143289344);

  internal static unsafe std.le* Forward(std.le* _Arg) => _Arg;

  internal static unsafe sbyte* CheckedPointer(sbyte* _Ptr) => _Ptr;

  /// <summary>
  /// Both BitCast overloads reinterpret the source pointer in place without copying.
  /// </summary>
  internal static unsafe int* BitCast(std.afr* _Source) => (int*) _Source;

  internal static unsafe std.mk* Move(std.mk* _Val) => _Val;

  internal static unsafe std.mk* MoveValue(std.mk* _Val) => _Val;

  internal static unsafe std.vj* Forward(std.vj* _Arg) => _Arg;

  internal static unsafe std.uo* Move(std.uo* _Val) => _Val;

  internal static unsafe std.vl* Forward(std.vl* _Arg) => _Arg;

  internal static unsafe std.je* Forward(std.je* _Arg) => _Arg;

  internal static unsafe sbyte* BitCast(std.afs* _Source) => (sbyte*) _Source;

  internal static unsafe sbyte* Move(sbyte* _Val) => _Val;

  /// <summary>
  /// Destroys nothing: the range holds ParameterBase pointers, and the objects they point to are
  /// left alone.
  /// </summary>
  internal static unsafe void DestroyRange(exoception.ParameterBase** _First, exoception.ParameterBase** _Last, std.acn* _Al)
  {
  }

  internal static unsafe void Exchange(DentalBase.bl** a, DentalBase.bl** b)
  {
    DentalBase.bl* saved = *a;
    *a = *b;
    *b = saved;
  }

  internal static unsafe void Destroy(char** _Obj)
  {
  }

  /// <summary>
  /// Construct, ConstructAt, ConstructInPlace and PlaceAt for char** and sbyte** copy the
  /// eight-byte pointer value and leave the source as it was.
  /// </summary>
  internal static unsafe void Construct(char** _Obj, char** source) => *(long*) _Obj = *(long*) source;

  internal static unsafe void Destroy(sbyte** _Obj)
  {
  }

  internal static unsafe void Construct(sbyte** _Obj, sbyte** source) => *(long*) _Obj = *(long*) source;

  internal static ulong CheckedCount(ulong _Count) => _Count;

  internal static unsafe void* AllocateAligned(ulong _Bytes) => _Bytes >= 4096UL ? (void*) Module1.enc(_Bytes) : (_Bytes != 0UL ? (void*) Module1.@new(_Bytes) : (void*) null);

  /// <summary>
  /// Unlike FreeArray, these Free overloads pass the pointer to my_free without testing it for
  /// null.
  /// </summary>
  internal static unsafe void Free(int* ptr) => Module1.my_free((void*) ptr);

  internal static unsafe void Free(DentalBase.RenderPoint* ptr) => Module1.my_free((void*) ptr);

  internal static unsafe void Free(DentalBase.mi* ptr) => Module1.my_free((void*) ptr);

  internal static unsafe DentalBase.mi* EmptyEdgeArray() => (DentalBase.mi*) 0L;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool PropagateOnSwap() => false;

  internal static unsafe void Free(DentalBase.bl* ptr) => Module1.my_free((void*) ptr);

  internal static unsafe DentalBase.RenderPoint* EmptyRenderPointArray() => (DentalBase.RenderPoint*) 0L;

  internal static unsafe int* EmptyIntArray() => (int*) 0L;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsAlwaysEqual() => true;

  internal static unsafe DentalBase.bl* EmptyVectorArray() => (DentalBase.bl*) 0L;

  internal static unsafe void ConstructAt(char** _Obj, char** source) => *(long*) _Obj = *(long*) source;

  internal static unsafe std.uo* MoveValue(std.uo* _Val) => _Val;

  internal static unsafe char* Move(char* _Val) => _Val;

  /// <summary>
  /// Writes one char at _Location and returns _Location; the sbyte overload does the same for one
  /// byte.
  /// </summary>
  internal static unsafe char* ConstructChar(char* _Location, char* source)
  {
    *(ushort*) _Location = *(ushort*) source;
    return _Location;
  }

  /// <summary>
  /// Unlike AllocateInts, there is no zero check, so 0 elements ask my_malloc for 0 bytes.
  /// ReallocateArray resizes to nElems times 4 bytes, with no null or same-size shortcut.
  /// </summary>
  internal static unsafe int* MallocInts(ulong nElems) => (int*) Module1.my_malloc(nElems * 4UL);

  internal static unsafe int* ReallocateArray(int* ptr, ulong nElems) => (int*) Module1.my_realloc((void*) ptr, nElems * 4UL);

  internal static unsafe DentalBase.mi* Forward(DentalBase.mi* _Arg) => _Arg;

  /// <summary>
  /// 12 bytes per element, as in AllocateVectors; ReallocateArray(bl*) uses the same multiplier.
  /// </summary>
  internal static unsafe DentalBase.bl* MallocVectors(ulong nElems) => (DentalBase.bl*) Module1.my_malloc(nElems * 12UL);

  internal static unsafe DentalBase.bl* ReallocateArray(DentalBase.bl* ptr, ulong nElems) => (DentalBase.bl*) Module1.my_realloc((void*) ptr, nElems * 12UL);

  internal static unsafe sbyte* ConstructChar(sbyte* _Location, sbyte* source)
  {
    *_Location = *source;
    return _Location;
  }

  /// <summary>
  /// 40 bytes per element, matching AllocateEdges and Reallocate(mi*).
  /// </summary>
  internal static unsafe DentalBase.mi* MallocEdges(ulong nElems) => (DentalBase.mi*) Module1.my_malloc(nElems * 40UL);

  internal static unsafe DentalBase.mi* ReallocateArray(DentalBase.mi* ptr, ulong nElems) => (DentalBase.mi*) Module1.my_realloc((void*) ptr, nElems * 40UL);

  /// <summary>
  /// Swaps the two pointer values, not the ints they point to.
  /// </summary>
  internal static unsafe void Swap(int** a, int** b)
  {
    int* saved = *a;
    *a = *b;
    *b = saved;
  }

  /// <summary>
  /// Deletes the held mutex and zeroes the slot. If bit 0 of flags is set, it also frees the
  /// eight-byte slot itself with sized delete; DestroyObject passes 0 so the slot survives. Returns
  /// self in both cases.
  /// </summary>
  internal static unsafe void* DeleteMutexPointer(solveren.threading.rz* self, uint flags)
  {
    ulong pointer = (ulong) *(long*) self;
    if (pointer != 0UL)
      Module1.DeleteMutex((solveren.threading.recursive_timed_mutex*) pointer);
    *(long*) self = 0L;
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 8UL);
    return (void*) self;
  }

  /// <summary>
  /// These Assign overloads copy nothing and return self.
  /// </summary>
  [SpecialName]
  internal static unsafe std.yf* Assign(std.yf* self, std.yf* other) => self;

  [SpecialName]
  internal static unsafe std.yg* Assign(std.yg* self, std.yg* other) => self;

  [SpecialName]
  internal static unsafe std.yh* Assign(std.yh* self, std.yh* other) => self;

  [SpecialName]
  internal static unsafe std.ve* Assign(std.ve* self, std.ve* other) => self;

  [SpecialName]
  internal static unsafe std.vh* Assign(std.vh* self, std.vh* other) => self;

  internal static unsafe std.acn* GetReference(std.acn* self) => self;

  /// <summary>
  /// ReleaseBuffer for char and sbyte frees nothing.
  /// </summary>
  internal static unsafe void ReleaseBuffer(char* _Ptr, ulong _Size)
  {
  }

  internal static unsafe char* AllocateWideChars(std.vj* self, ulong _Count)
  {
    if (_Count > 9223372036854775807UL)
      Module1.dkb();
    ulong byteCount = _Count * 2UL;
    return byteCount >= 4096UL ? (char*) (void*) Module1.enc(byteCount) : (byteCount != 0UL ? (char*) (void*) Module1.@new(byteCount) : (char*) (void*) 0L);
  }

  internal static unsafe ulong MaxSize(std.ei* self) => 9223372036854775807;

  internal static unsafe void ReleaseBuffer(sbyte* _Ptr, ulong _Size)
  {
  }

  internal static unsafe ulong AllocatorMaxSize(std.vl* allocator) => ulong.MaxValue;

  internal static unsafe void Destroy(google.agq.ValInfo* self)
  {
  }

  internal static unsafe void Destroy(google.agq.agr* self)
  {
  }

  internal static unsafe void Destroy(google.agy* self)
  {
  }

  /// <summary>
  /// Same as DeleteString(std.acs*): destroy in place, then free 40 bytes only when bit 0 of flags
  /// is set.
  /// </summary>
  internal static unsafe void* DeleteString(std.aha* self, uint flags)
  {
    Module1.DestroyNativeString((DentalBase.String*) self);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 40UL);
    return (void*) self;
  }

  internal static unsafe void DestroyString(std.aha* self) => Module1.DestroyNativeString((DentalBase.String*) self);

  /// <summary>
  /// KeysEqual and HashKey ignore their container argument and work only on the string text, going
  /// through StringsEqual and HashString. The xo, agq, ahk, lv and ahm overloads all compare and
  /// hash keys the same way.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool KeysEqual(google.xo* c, DentalBase.String* a, DentalBase.String* b) => Module1.StringsEqual(a, b);

  internal static unsafe ulong HashKey(google.xo* self, DentalBase.String* v) => Module1.HashString(v);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool KeysEqual(google.xo.KeyInfo* c, DentalBase.String* a, DentalBase.String* b) => Module1.StringsEqual(a, b);

  internal static unsafe ulong HashKey(google.sparsehash_internal.ahk* self, DentalBase.String* v) => Module1.HashString(v);

  /// <summary>
  /// Returns the hash unchanged, so no extra bit mixing is applied after HashString.
  /// </summary>
  internal static ulong MixHash(ulong hash) => hash;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool KeysEqual(std.ahm* self, DentalBase.String* _Left, DentalBase.String* _Right) => Module1.StringsEqual(_Left, _Right);

  internal static unsafe void* VoidPointer(char* _It) => (void*) _It;

  internal static unsafe char* Forward(char* _Arg) => _Arg;

  internal static unsafe void* VoidPointer(sbyte* _It) => (void*) _It;

  internal static unsafe sbyte* Forward(sbyte* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jf* Forward(solveren.threading.aj.__l1.jf* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jg* Forward(solveren.threading.aj.__l1.jg* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jh* Forward(solveren.threading.aj.__l1.jh* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.ji* Forward(solveren.threading.aj.__l1.ji* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jj* Forward(solveren.threading.aj.__l1.jj* _Arg) => _Arg;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsPositiveInfinity(double f) => f > double.MaxValue;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNegativeInfinity(double f) => f < double.MinValue;

  /// <summary>
  /// Signed counterpart of MaxAbsComponentIndex: u = 1, v = -5, w = 0 gives 0, because -5 is the
  /// smallest value here, not the largest. Ties again go to the earlier index: u = 1, v = 3, w = 3
  /// gives 1.
  /// </summary>
  internal static unsafe int MaxComponentIndex(float* u, float* v, float* w)
  {
    float uValue = *u;
    float vValue = *v;
    if ((double) uValue < (double) vValue)
      return (double) vValue < (double) *w ? 2 : 1;
    return (double) uValue < (double) *w ? 2 : 0;
  }

  internal static unsafe solveren.threading.rz* Forward(solveren.threading.rz* _Arg) => _Arg;

  internal static unsafe exoception.ParameterBase** ForwardArgument(exoception.ParameterBase** _Arg) => _Arg;

  internal static unsafe std.vj* ForwardArgument(std.vj* _Arg) => _Arg;

  internal static unsafe void ConstructAt(sbyte** _Obj, sbyte** source) => *(long*) _Obj = *(long*) source;

  internal static unsafe std.vl* ForwardArgument(std.vl* _Arg) => _Arg;

  internal static unsafe void Swap(DentalBase.bl** _Left, DentalBase.bl** _Right)
  {
    DentalBase.bl* saved = *_Left;
    *_Left = *_Right;
    *_Right = saved;
  }

  internal static unsafe char** Move(char** _Val) => _Val;

  internal static unsafe char** Forward(char** _Arg) => _Arg;

  internal static unsafe char** ConstructInPlace(char** _Location, char** source)
  {
    *(long*) _Location = *(long*) source;
    return _Location;
  }

  internal static unsafe void* VoidPointer(char** _It) => (void*) _It;

  internal static unsafe sbyte** Move(sbyte** _Val) => _Val;

  internal static unsafe sbyte** Forward(sbyte** _Arg) => _Arg;

  internal static unsafe sbyte** ConstructInPlace(sbyte** _Location, sbyte** source)
  {
    *(long*) _Location = *(long*) source;
    return _Location;
  }

  internal static unsafe void* VoidPointer(sbyte** _It) => (void*) _It;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NeedsDestruction(DentalBase.mi* pPtr) => false;

  internal static unsafe char** ForwardArgument(char** _Arg) => _Arg;

  internal static unsafe char** PlaceAt(char** _Location, char** source)
  {
    *(long*) _Location = *(long*) source;
    return _Location;
  }

  internal static unsafe void Exchange(int** _Left, int** _Right)
  {
    int* saved = *_Left;
    *_Left = *_Right;
    *_Right = saved;
  }

  /// <summary>
  /// Same guard as AllocateWideChars: counts above long.MaxValue go to dkb, then the count is
  /// doubled into a byte size, so 50 chars give 100.
  /// </summary>
  internal static ulong ByteCountForChars(ulong _Count)
  {
    if (_Count > 9223372036854775807UL)
      Module1.dkb();
    return _Count * 2UL;
  }

  /// <summary>
  /// The GetKey and ExtractKey overloads return the entry address recast as String, so each hash
  /// entry must begin with its string key.
  /// </summary>
  internal static unsafe DentalBase.String* GetKey(google.xo* self, std.acs* v) => (DentalBase.String*) v;

  /// <summary>
  /// Frees 16 bytes with sized delete only when _Dealloc is true; with false the object stays with
  /// its owner. DeleteThis for aik, ail, aim and ain follows the same rule.
  /// </summary>
  internal static unsafe void DeleteThis(std.aij* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
  {
    if (!_Dealloc)
      return;
    Module1.delete((void*) self, 16UL);
  }

  internal static unsafe void Destroy(std.aij* self)
  {
  }

  internal static unsafe void DeleteThis(std.aik* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
  {
    if (!_Dealloc)
      return;
    Module1.delete((void*) self, 16UL);
  }

  /// <summary>
  /// The Call bodies do nothing: the uint-returning overloads give 0, and the pointer overloads
  /// leave *value untouched.
  /// </summary>
  internal static unsafe void Call(std.aik* self, uint* value)
  {
  }

  internal static unsafe void DeleteThis(std.ail* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
  {
    if (!_Dealloc)
      return;
    Module1.delete((void*) self, 16UL);
  }

  internal static unsafe uint Call(std.ail* self) => 0;

  internal static unsafe void DeleteThis(std.aim* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
  {
    if (!_Dealloc)
      return;
    Module1.delete((void*) self, 16UL);
  }

  internal static unsafe void Call(std.aim* self, uint* value)
  {
  }

  internal static unsafe void DeleteThis(std.ain* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
  {
    if (!_Dealloc)
      return;
    Module1.delete((void*) self, 16UL);
  }

  internal static unsafe uint Call(std.ain* self) => 0;

  internal static unsafe void OrphanRange(std.ru* self, exoception.ParameterBase** first, exoception.ParameterBase** last)
  {
  }

  internal static unsafe ulong MaxSize(std.ru* self) => 2305843009213693951;

  internal static unsafe exoception.ParameterBase** AllocateParameters(std.acn* self, ulong _Count)
  {
    if (_Count > 2305843009213693951UL)
      Module1.dkb();
    ulong byteCount = _Count * 8UL;
    return byteCount >= 4096UL ? (exoception.ParameterBase**) (void*) Module1.enc(byteCount) : (byteCount != 0UL ? (exoception.ParameterBase**) (void*) Module1.@new(byteCount) : (exoception.ParameterBase**) (void*) 0L);
  }

  internal static unsafe std.acn* GetAllocatorReference(std.ru* self) => (std.acn*) self;

  internal static unsafe ulong AllocatorMaxSize(std.acn* allocator) => 2305843009213693951;

  internal static unsafe std.acn* GetAllocatorReference(std.aeo* self) => (std.acn*) self;

  [SpecialName]
  internal static unsafe google.agq.ValInfo* Assign(google.agq.ValInfo* self, google.agq.ValInfo* other) => self;

  [SpecialName]
  internal static unsafe google.agq.agr* Assign(google.agq.agr* self, google.agq.agr* other) => self;

  [SpecialName]
  internal static unsafe google.xo.ValInfo* Assign(google.xo.ValInfo* self, google.xo.ValInfo* other) => self;

  [SpecialName]
  internal static unsafe google.xo.xp* Assign(google.xo.xp* self, google.xo.xp* other) => self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool KeysEqual(google.agq* c, DentalBase.String* a, DentalBase.String* b) => Module1.StringsEqual(a, b);

  internal static unsafe ulong HashKey(google.agq* self, DentalBase.String* v) => Module1.HashString(v);

  [SpecialName]
  internal static unsafe google.agy* Assign(google.agy* self, google.agy* other) => self;

  /// <summary>
  /// Entry blocks come from malloc at 40 bytes per entry, so 16 entries take 640 bytes;
  /// ReallocateEntries later resizes them with realloc.
  /// </summary>
  internal static unsafe std.acs* AllocateEntries(google.acq* self, ulong n, std.acs* __unnamed001) => (std.acs*) Module1.malloc(n * 40UL);

  [SpecialName]
  internal static unsafe google.acq* Assign(google.acq* self, google.acq* other) => self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool KeysEqual(google.agq.KeyInfo* c, DentalBase.String* a, DentalBase.String* b) => Module1.StringsEqual(a, b);

  internal static unsafe std.aha* AllocateEntries(google.agy* self, ulong n, std.aha* __unnamed001) => (std.aha*) Module1.malloc(n * 40UL);

  /// <summary>
  /// Stores the seed in the first eight bytes of self.
  /// </summary>
  internal static unsafe void SetSeed(google.sparsehash_internal.ahk* self, ulong t) => *(long*) self = (long) t;

  /// <summary>
  /// IsCallable reports true for each of the five lambda types.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsCallable(solveren.threading.aj.__l1.jf* _Arg) => true;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsCallable(solveren.threading.aj.__l1.jg* _Arg) => true;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsCallable(solveren.threading.aj.__l1.jh* _Arg) => true;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsCallable(solveren.threading.aj.__l1.ji* _Arg) => true;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsCallable(solveren.threading.aj.__l1.jj* _Arg) => true;

  internal static double MaxOf(double bogusToMakeCompilerFindOutTReal) => double.MaxValue;

  internal static double LowestOf(double bogusToMakeCompilerFindOutTReal) => double.MinValue;

  /// <summary>
  /// Moves the mutex pointer into _Obj and zeroes source, so only one slot holds the mutex and only
  /// that slot's reset deletes it.
  /// </summary>
  internal static unsafe void MoveConstruct(solveren.threading.rz* _Obj, solveren.threading.rz* source)
  {
    *(long*) _Obj = *(long*) source;
    *(long*) source = 0L;
  }

  /// <summary>
  /// Copies the ParameterBase pointer and leaves source as it was, unlike the rz moves, which zero
  /// their source.
  /// </summary>
  internal static unsafe void Construct(exoception.ParameterBase** _Obj, exoception.ParameterBase** source) => *(long*) _Obj = *(long*) source;

  internal static unsafe exoception.ParameterBase** CheckedPointer(exoception.ParameterBase** _Ptr) => _Ptr;

  internal static unsafe void Construct(std.acn* __unnamed000, exoception.ParameterBase** _Ptr, exoception.ParameterBase** source) => *(long*) _Ptr = *(long*) source;

  /// <summary>
  /// Unwrap and Dereference both return the pointer the iterator holds.
  /// </summary>
  internal static unsafe exoception.ParameterBase** Unwrap(exoception.ParameterBase*** _It) => *_It;

  internal static unsafe sbyte** ForwardArgument(sbyte** _Arg) => _Arg;

  internal static unsafe sbyte** PlaceAt(sbyte** _Location, sbyte** source)
  {
    *(long*) _Location = *(long*) source;
    return _Location;
  }

  internal static unsafe DentalBase.bl** Forward(DentalBase.bl** _Arg) => _Arg;

  internal static unsafe int** Forward(int** _Arg) => _Arg;

  internal static unsafe std.acs* Forward(std.acs* _Arg) => _Arg;

  internal static unsafe DentalBase.String* GetKey(google.xo.KeyInfo* self, std.acs* v) => (DentalBase.String*) v;

  internal static unsafe uint* Forward(uint* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jj* Move(solveren.threading.aj.__l1.jj* _Val) => _Val;

  internal static unsafe void InvokeCallable(solveren.threading.aj.__l1.jj* _Func)
  {
  }

  internal static unsafe solveren.threading.aj.__l1.jj* ForwardCallable(solveren.threading.aj.__l1.jj* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.ji* Move(solveren.threading.aj.__l1.ji* _Val) => _Val;

  internal static unsafe void InvokeCallable(solveren.threading.aj.__l1.ji* _Func, uint* value)
  {
  }

  internal static unsafe solveren.threading.aj.__l1.ji* ForwardCallable(solveren.threading.aj.__l1.ji* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jh* Move(solveren.threading.aj.__l1.jh* _Val) => _Val;

  internal static unsafe uint InvokeCallable(solveren.threading.aj.__l1.jh* _Func) => 0;

  internal static unsafe solveren.threading.aj.__l1.jh* ForwardCallable(solveren.threading.aj.__l1.jh* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jg* Move(solveren.threading.aj.__l1.jg* _Val) => _Val;

  internal static unsafe void InvokeCallable(solveren.threading.aj.__l1.jg* _Func, uint* value)
  {
  }

  internal static unsafe solveren.threading.aj.__l1.jg* ForwardCallable(solveren.threading.aj.__l1.jg* _Arg) => _Arg;

  internal static unsafe solveren.threading.aj.__l1.jf* Move(solveren.threading.aj.__l1.jf* _Val) => _Val;

  internal static unsafe uint InvokeCallable(solveren.threading.aj.__l1.jf* _Func) => 0;

  internal static unsafe solveren.threading.aj.__l1.jf* ForwardCallable(solveren.threading.aj.__l1.jf* _Arg) => _Arg;

  /// <summary>
  /// Counts above 2305843009213693951 go to dkb; otherwise the count is multiplied by 8, so 3
  /// pointers give 24 bytes.
  /// </summary>
  internal static ulong ByteCountForPointers(ulong _Count)
  {
    if (_Count > 2305843009213693951UL)
      Module1.dkb();
    return _Count * 8UL;
  }

  internal static unsafe DentalBase.String* GetKey(google.agq* self, std.aha* v) => (DentalBase.String*) v;

  internal static unsafe DentalBase.String* ExtractKey(google.agq* self, std.aha* v) => (DentalBase.String*) v;

  internal static unsafe DentalBase.String* ExtractKey(google.xo* self, std.acs* v) => (DentalBase.String*) v;

  internal static unsafe std.adk* GetReference(std.adk* self) => self;

  internal static unsafe std.adj* GetReference(std.adj* self) => self;

  internal static unsafe std.adi* GetReference(std.adi* self) => self;

  /// <summary>
  /// The li to lm lambda types and lg copy their single eight-byte field on assignment, while the
  /// aj overloads and those for ak lf and am lh copy nothing.
  /// </summary>
  [SpecialName]
  internal static unsafe solveren.threading.al.__l1.lm* Assign(solveren.threading.al.__l1.lm* self, solveren.threading.al.__l1.lm* other)
  {
    *(long*) self = *(long*) other;
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.threading.al.__l1.ll* Assign(solveren.threading.al.__l1.ll* self, solveren.threading.al.__l1.ll* other)
  {
    *(long*) self = *(long*) other;
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.threading.al.__l1.lk* Assign(solveren.threading.al.__l1.lk* self, solveren.threading.al.__l1.lk* other)
  {
    *(long*) self = *(long*) other;
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.threading.al.__l1.lj* Assign(solveren.threading.al.__l1.lj* self, solveren.threading.al.__l1.lj* other)
  {
    *(long*) self = *(long*) other;
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.threading.al.__l1.li* Assign(solveren.threading.al.__l1.li* self, solveren.threading.al.__l1.li* other)
  {
    *(long*) self = *(long*) other;
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.threading.am.__l1.lh* Assign(solveren.threading.am.__l1.lh* self, solveren.threading.am.__l1.lh* other) => self;

  [SpecialName]
  internal static unsafe solveren.threading.am.__l1.lg* Assign(solveren.threading.am.__l1.lg* self, solveren.threading.am.__l1.lg* other)
  {
    *(long*) self = *(long*) other;
    return self;
  }

  [SpecialName]
  internal static unsafe solveren.threading.ak.__l1.lf* Assign(solveren.threading.ak.__l1.lf* self, solveren.threading.ak.__l1.lf* other) => self;

  [SpecialName]
  internal static unsafe solveren.threading.aj.__l1.jj* Assign(solveren.threading.aj.__l1.jj* self, solveren.threading.aj.__l1.jj* other) => self;

  [SpecialName]
  internal static unsafe solveren.threading.aj.__l1.ji* Assign(solveren.threading.aj.__l1.ji* self, solveren.threading.aj.__l1.ji* other) => self;

  [SpecialName]
  internal static unsafe solveren.threading.aj.__l1.jh* Assign(solveren.threading.aj.__l1.jh* self, solveren.threading.aj.__l1.jh* other) => self;

  [SpecialName]
  internal static unsafe solveren.threading.aj.__l1.jg* Assign(solveren.threading.aj.__l1.jg* self, solveren.threading.aj.__l1.jg* other) => self;

  [SpecialName]
  internal static unsafe solveren.threading.aj.__l1.jf* Assign(solveren.threading.aj.__l1.jf* self, solveren.threading.aj.__l1.jf* other) => self;

  internal static unsafe void Destroy(std.aje* self)
  {
  }

  internal static unsafe solveren.threading.rz* MoveAssign(solveren.threading.rz* self, solveren.threading.rz* other)
  {
    // The slot owns its mutex: the one it held is deleted before it takes the other's.
    long pointer = *(long*) other;
    *(long*) other = 0L;
    // Other has already been zeroed, so on a self-move self reads zero here, nothing is deleted,
    // and the next line restores the pointer; self keeps its mutex.
    Module1.ResetMutexPointer(self);
    *(long*) self = pointer;
    return self;
  }

  /// <summary>
  /// Resizes an entry block to n times 40 bytes with realloc, matching the malloc used by
  /// AllocateEntries.
  /// </summary>
  internal static unsafe std.aha* ReallocateEntries(google.agy* self, std.aha* p, ulong n) => (std.aha*) Module1.realloc((void*) p, n * 40UL);

  internal static unsafe std.acs* ReallocateEntries(google.acq* self, std.acs* p, ulong n) => (std.acs*) Module1.realloc((void*) p, n * 40UL);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsIec559(double bogusToMakeCompilerFindOutTReal) => true;

  internal static unsafe solveren.threading.rz* Move(solveren.threading.rz* _Val) => _Val;

  /// <summary>
  /// Same transfer as MoveConstruct: the pointer moves to _Location and source becomes zero.
  /// </summary>
  internal static unsafe solveren.threading.rz* ConstructInPlace(solveren.threading.rz* _Location, solveren.threading.rz* source)
  {
    *(long*) _Location = *(long*) source;
    *(long*) source = 0L;
    return _Location;
  }

  internal static unsafe void* VoidPointer(solveren.threading.rz* _It) => (void*) _It;

  internal static unsafe exoception.ParameterBase** Move(exoception.ParameterBase** _Val) => _Val;

  /// <summary>
  /// Copies the pointer value and leaves source unchanged.
  /// </summary>
  internal static unsafe exoception.ParameterBase** ConstructInPlace(exoception.ParameterBase** _Location, exoception.ParameterBase** source)
  {
    *(long*) _Location = *(long*) source;
    return _Location;
  }

  internal static unsafe void* VoidPointer(exoception.ParameterBase** _It) => (void*) _It;

  internal static unsafe exoception.ParameterBase** Dereference(exoception.ParameterBase*** _Val) => *_Val;

  internal static unsafe DentalBase.String* GetKey(google.vy.SelectKey* self, std.acs* p) => (DentalBase.String*) p;

  internal static unsafe void InvokeStored(solveren.threading.aj.__l1.jj* _Obj)
  {
  }

  internal static unsafe solveren.threading.aj.__l1.jj* ForwardTarget(solveren.threading.aj.__l1.jj* _Arg) => _Arg;

  internal static unsafe void InvokeStored(solveren.threading.aj.__l1.ji* _Obj, uint* _Arg1)
  {
  }

  internal static unsafe solveren.threading.aj.__l1.ji* ForwardTarget(solveren.threading.aj.__l1.ji* _Arg) => _Arg;

  internal static unsafe int InvokeStored(solveren.threading.aj.__l1.jh* _Obj) => 0;

  internal static unsafe solveren.threading.aj.__l1.jh* ForwardTarget(solveren.threading.aj.__l1.jh* _Arg) => _Arg;

  internal static unsafe void InvokeStored(solveren.threading.aj.__l1.jg* _Obj, uint* _Arg1)
  {
  }

  internal static unsafe solveren.threading.aj.__l1.jg* ForwardTarget(solveren.threading.aj.__l1.jg* _Arg) => _Arg;

  internal static unsafe int InvokeStored(solveren.threading.aj.__l1.jf* _Obj) => 0;

  internal static unsafe solveren.threading.aj.__l1.jf* ForwardTarget(solveren.threading.aj.__l1.jf* _Arg) => _Arg;

  internal static unsafe std.aha* Forward(std.aha* _Arg) => _Arg;

  internal static unsafe std.acs* ForwardArgument(std.acs* _Arg) => _Arg;

  internal static unsafe std.aha* ForwardArgument(std.aha* _Arg) => _Arg;

  internal static unsafe DentalBase.String* GetKey(google.agq.KeyInfo* self, std.aha* v) => (DentalBase.String*) v;

  internal static unsafe DentalBase.String* ExtractKey(google.agq.KeyInfo* self, std.aha* v) => (DentalBase.String*) v;

  internal static unsafe DentalBase.String* ExtractKey(google.xo.KeyInfo* self, std.acs* v) => (DentalBase.String*) v;

  [SpecialName]
  internal static unsafe google.act* Assign(google.act* self, google.act* other) => self;

  internal static unsafe exoception.ParameterBase** MoveValue(exoception.ParameterBase** _Val) => _Val;

  internal static unsafe DentalBase.String* GetKey(google.agm.SelectKey* self, std.aha* p) => (DentalBase.String*) p;

  internal static unsafe DentalBase.String* ExtractKey(google.agm.SelectKey* self, std.aha* p) => (DentalBase.String*) p;

  internal static unsafe DentalBase.String* ExtractKey(google.vy.SelectKey* self, std.acs* p) => (DentalBase.String*) p;

  /// <summary>
  /// Wraps both the primary failure and the one raised during cleanup in one exception, so neither
  /// is lost; CleanupLanguageSupport calls this from its catch block.
  /// </summary>
  internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) => throw new l.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);

  internal static void ThrowModuleLoadException(string errorMessage) => throw new l.ModuleLoadException(errorMessage);

  internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) => throw new l.ModuleLoadException(errorMessage, innerException);

  /// <summary>
  /// Adds the handler to the module uninitializer; InitializeUninitializer registers DomainUnload
  /// this way.
  /// </summary>
  internal static void RegisterModuleUninitializer(EventHandler handler) => l.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

  /// <summary>
  /// Casts the reason field to unsigned and compares it with 1: values 0 and 1 give false and any
  /// higher value gives true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool __scrt_is_safe_for_managed_code()
  {
    return (uint) Module1.__scrt_native_dllmain_reason > 1U;
  }

  /// <summary>
  /// Keeps a boxed int reachable with GC.KeepAlive and returns 0 without reading the cookie.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe int DefaultDomainCallback(void* cookie)
  {
    GC.KeepAlive((object) int.MaxValue);
    return 0;
  }

  /// <summary>
  /// Native startup is needed in two cases: ewj() is true and dfu is false, or ewk() is true, dga
  /// is false and the native startup state is still 0. DomainExitCallback clears dfu and dga, so
  /// after it runs these checks can pass again.
  /// </summary>
  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNativeInitializationNeeded()
  {
    return Module1.ewj() && !Module1.dfu || Module1.ewk() && !Module1.dga && (int) Module1.__scrt_current_native_startup_state == 0;
  }

  /// <summary>
  /// Reports dfs as stored.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool GetInitializationFlag() => Module1.dfs;

  /// <summary>
  /// These Reset* methods return each flag, counter and l.Progress field to 0, false or its default
  /// value.
  /// </summary>
  internal static void ResetInitialized() => Module1.initialized = 0;

  internal static void ResetUninitialized() => Module1.uninitialized = 0;

  internal static void ResetIsDefaultDomain() => Module1.isDefaultDomain = false;

  internal static void ResetInitializedPerProcess() => Module1.initializedPerProcess = default(l.Progress);

  internal static void ResetInitializedVtables() => Module1.initializedVtables = default(l.Progress);

  internal static void ResetInitializedPerAppDomain() => Module1.initializedPerAppDomain = default(l.Progress);

  internal static void ResetInitializedNative() => Module1.initializedNative = default(l.Progress);

  /// <summary>
  /// Stores this stage's message in self's handle slot before calling ewn, so an error report that
  /// reads the slot afterwards names the default-domain step.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe void InitializeDefaultDomain(l.LanguageSupport* self)
  {
    Module1.SetString((og*) self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    Module1.ewn();
  }

  /// <summary>
  /// Same pattern: the message naming the unload-event step is stored before DomainUnload is
  /// registered.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void InitializeUninitializer(l.LanguageSupport* self)
  {
    Module1.SetString((og*) self, "The C++ module failed to load during registration for the unload events.\n");
    Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
  }

  /// <summary>
  /// DomainUnload and CleanupLanguageSupport both call this after decrementing dfv and before
  /// deciding whether to call exe.
  /// </summary>
  [SecurityCritical]
  internal static void RunAppExitCallbacks() => Module1._app_exit_callback();

  /// <summary>
  /// Runs _exit_callback, then clears dfu. Only when dfx is set does it call _cexit, reset the
  /// native startup state to default and clear dfx; dga is cleared last in every case.
  /// </summary>
  [SecurityCritical]
  internal static unsafe int DomainExitCallback(void* cookie)
  {
    Module1._exit_callback();
    Module1.dfu = false;
    if (Module1.dfx)
    {
      Module1._cexit();
      Module1.__scrt_current_native_startup_state = default(__scrt_native_startup_state);
      Module1.dfx = false;
    }
    Module1.dga = false;
    return 0;
  }

  /// <summary>
  /// Runs at most once per domain: it returns when initialized is 0, and Interlocked.Exchange on
  /// uninitialized lets only the first caller through. That caller decrements dfv, runs the exit
  /// callbacks and calls exe only if the count reached zero. With two domains loaded, the first
  /// unload leaves dfv at 1 and skips exe.
  /// </summary>
  [SecurityCritical]
  [PrePrepareMethod]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static void DomainUnload(object sender, EventArgs e)
  {
    if (Module1.initialized == 0 || Interlocked.Exchange(ref Module1.uninitialized, 1) != 0)
      return;
    bool isLastDomain = Interlocked.Decrement(ref Module1.dfv) == 0;
    Module1.RunAppExitCallbacks();
    if (!isLastDomain)
      return;
    Module1.exe();
  }

  /// <summary>
  /// Reverses the dfv increment made by InitializeLanguageSupport along the same path as
  /// DomainUnload. Any exception from the callbacks or exe is combined with innerException and
  /// thrown as a nested module-load exception.
  /// </summary>
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  internal static unsafe void CleanupLanguageSupport(l.LanguageSupport* self, Exception innerException)
  {
    try
    {
      bool isLastDomain = Interlocked.Decrement(ref Module1.dfv) == 0;
      Module1.RunAppExitCallbacks();
      if (!isLastDomain)
        return;
      Module1.exe();
    }
    catch (Exception ex)
    {
      Module1.ThrowNestedModuleLoadException(innerException, ex);
    }
  }

  /// <summary>
  /// Allocates the null-target handle that holds the current failure message;
  /// DestroyLanguageSupport frees it.
  /// </summary>
  [SecurityCritical]
  internal static unsafe l.LanguageSupport* ConstructLanguageSupport(l.LanguageSupport* self)
  {
    Module1.AllocateStringHandle((og*) self);
    return self;
  }

  /// <summary>
  /// Frees the message handle and zeroes the slot, so GetString must not be called on this
  /// LanguageSupport afterwards.
  /// </summary>
  [SecurityCritical]
  internal static unsafe void DestroyLanguageSupport(l.LanguageSupport* self) => Module1.FreeStringHandle((og*) self);

  /// <summary>
  /// The increment and the incremented flag sit in a finally block inside a constrained region, so
  /// dfv cannot be raised while the flag stays false. On failure the count is rolled back only if
  /// it was raised. ModuleLoadException then carries whatever message the slot holds, which is the
  /// text of the stage that was running.
  /// </summary>
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  internal static unsafe void InitializeLanguageSupport(l.LanguageSupport* self)
  {
    bool incremented = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
      Module1.SetString((og*) self, "The C++ module failed to load.\n");
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        Interlocked.Increment(ref Module1.dfv);
        incremented = true;
      }
      Module1.exb(self);
    }
    catch (Exception ex)
    {
      if (incremented)
        Module1.CleanupLanguageSupport(self, ex);
      Module1.ThrowModuleLoadException(Module1.GetString((og*) self), ex);
    }
  }

  /// <summary>
  /// Widens the int count to ulong and forwards to the ulong overload with the same element size
  /// and destructor.
  /// </summary>
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void __ehvec_dtor(
    void* ptr,
    ulong size,
    int count,
    delegate*<void*, void> destructor)
  {
    Module1.__ehvec_dtor(ptr, size, (ulong) count, destructor);
  }

  /// <summary>
  /// Widens the int count to ulong and forwards to the ulong overload with the same constructor and
  /// destructor.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void __ehvec_ctor(
    void* ptr,
    ulong size,
    int count,
    delegate*<void*, void> constructor,
    delegate*<void*, void> destructor)
  {
    Module1.__ehvec_ctor(ptr, size, (ulong) count, constructor, destructor);
  }

  /// <summary>
  /// Returns the handle boxed as a ValueType, or null when lockHandle is null, so callers can tell
  /// a missing lock from a present one.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe ValueType GetLockHandle()
  {
    return Module1.lockHandle != null ? (ValueType) GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle)) : (ValueType) null;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void SetLockObject(object value)
  {
    // The raw handle field is cleared before the new lock object is handed to StoreLockObject.
    Module1.lockHandle = (void*) 0L;
    Module1.StoreLockObject(value);
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsLockInitialized() => Module1.GetLockObject() != null;

  /// <summary>
  /// The first reference creates the lock object and restarts the count at 0 before incrementing,
  /// so two calls on a fresh module leave the count at 2.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void AddLockReference()
  {
    if (!Module1.IsLockInitialized())
    {
      Module1.SetLockObject(new object());
      Module1.lockReferenceCount = 0;
    }
    Module1.lockReferenceCount = Module1.lockReferenceCount + 1;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void RemoveLockReference()
  {
    // When the count reaches zero, FreeLockObject runs. Calls must stay paired, or the lock is
    // released while still in use.
    Module1.lockReferenceCount = Module1.lockReferenceCount + -1;
    if (Module1.lockReferenceCount != 0)
      return;
    Module1.FreeLockObject();
  }

  /// <summary>
  /// Calls Monitor.Enter on whatever GetLockObject returns; TryEnterLock checks that a lock object
  /// exists first.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void EnterLock() => Monitor.Enter(Module1.GetLockObject());

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ExitLock() => Monitor.Exit(Module1.GetLockObject());

  /// <summary>
  /// Enters the monitor only when a lock object exists and reports whether it did. A false result
  /// means no lock was taken, so no ExitLock should follow.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryEnterLock()
  {
    bool entered = false;
    if (Module1.IsLockInitialized())
    {
      Module1.EnterLock();
      entered = true;
    }
    return entered;
  }

  /// <summary>
  /// Exits only when a lock object exists; the calling thread must hold the monitor, since
  /// Monitor.Exit throws SynchronizationLockException otherwise.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryExitLock()
  {
    bool exited = false;
    if (Module1.IsLockInitialized())
    {
      Module1.ExitLock();
      exited = true;
    }
    return exited;
  }

  /// <summary>
  /// Adds a reference, creating the lock object if none exists, and reports whether a lock object
  /// is now present. Each call needs a matching ReleaseLockReference.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool InitializeLock()
  {
    Module1.AddLockReference();
    return Module1.IsLockInitialized();
  }

  /// <summary>
  /// Drops one reference; at zero, RemoveLockReference frees the lock object.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ReleaseLockReference() => Module1.RemoveLockReference();

  /// <summary>
  /// Returns 0 when InitializeLock reports no lock, leaving dic, dig and did untouched. Otherwise
  /// it allocates 256 bytes of unmanaged memory and stores the encoded pointer in both dic and dig.
  /// It then sets did to 32, one per eight-byte slot, and returns 1.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe int _initatexit_m()
  {
    int result = 0;
    if (Module1.InitializeLock() == true)
    {
      Module1.dic = (delegate*<void>*) Module1.EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
      Module1.dig = Module1.dic;
      Module1.did = 32UL;
      result = 1;
    }
    return result;
  }

  /// <summary>
  /// The same setup for the per-domain list, except that it returns 1 even when InitializeLock
  /// reports no lock; in that case the begin, end and size fields keep their old values.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe int _initatexit_app_domain()
  {
    if (Module1.InitializeLock() == true)
    {
      Module1.__onexitbegin_app_domain = (delegate*<void>*) Module1.EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
      Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
      Module1.__exit_list_size_app_domain = 32UL;
    }
    return 1;
  }

  /// <summary>
  /// Handle of the module containing l.ThisModule; ResolveFunctionPointer resolves tokens against
  /// it.
  /// </summary>
  [DebuggerStepThrough]
  internal static ModuleHandle GetThisModuleHandle() => typeof (l.ThisModule).Module.ModuleHandle;

  /// <summary>
  /// The incoming pointer value is a metadata token, not an address. It is narrowed to int,
  /// resolved to a method in this module, and that method's native entry point is returned, so only
  /// the low 32 bits of the value count.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
  {
    ModuleHandle module = Module1.GetThisModuleHandle();
    RuntimeMethodHandle method = module.ResolveMethodHandle((int) (nint) methodToken);
    return (delegate*<void*>) method.GetFunctionPointer().ToPointer();
  }
}
