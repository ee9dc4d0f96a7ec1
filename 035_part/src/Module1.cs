internal partial class Module1
{
    /// <summary>
    /// DomainUnload sets this to 1 with Interlocked.Exchange, and only the caller that gets back
    /// the old value 0 runs the teardown, so the teardown runs at most once until
    /// ResetUninitialized puts it back to 0. FixedAddressValueType keeps each of these static
    /// fields at one fixed address, so native code can hold a pointer to it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int moduleUninitialized;

    /// <summary>
    /// Progress marker for the vtable stage; ResetVtablesProgress returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress vtablesProgress;

    /// <summary>
    /// Progress marker for the native stage; ResetNativeProgress returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress nativeProgress;

    /// <summary>
    /// Gate for DomainUnload: while this is 0 an unload event does nothing. ResetInitialized writes
    /// 0 here, which turns any later DomainUnload call into a no-op.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int moduleInitialized;

    /// <summary>
    /// Cleared to false by ResetIsDefaultDomain.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isDefaultDomain;

    /// <summary>
    /// Per-process progress marker; ResetPerProcessProgress returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress perProcessProgress;

    /// <summary>
    /// Per-app-domain progress marker; ResetPerAppDomainProgress returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress perAppDomainProgress;

    /// <summary>
    /// End of the app-domain exit list. _initatexit_app_domain sets it equal to the begin pointer,
    /// so a new list starts empty (begin equals end) with room for 32 entries.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw value of a GCHandle to the lock object. GetLockHandle turns it back into a GCHandle only
    /// when it is non-null, and CreateLock sets it to null before handing the new object to bdr.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Count of InitializeLock calls not yet matched by ReleaseLock. AddLockRef resets it to 0 when
    /// it creates the lock and then increments it; RemoveLockRef calls bdt once it falls back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit list in entries. The list gets 256 bytes, and 256 / 32 = 8
    /// bytes per entry, one 64-bit function pointer each.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list. It holds the value EncodePointer returned, not the plain
    /// address, so a reader must pass it through DecodePointer before dereferencing it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows DecodePointer reverses EncodePointer within the same process. It gives back the
    /// original address only for values that EncodePointer produced.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint="DecodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static unsafe extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Windows EncodePointer. Both _initatexit methods pass their exit-list buffer through it, so
    /// the list address is never stored in plain form.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint="EncodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static unsafe extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Windows conversion from UTF-16 to a multibyte code page. With a null output buffer and an
    /// output size of 0 it returns the number of bytes the result needs instead of converting.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// Native allocation used by AllocateAnsiBuffer and AllocateWideBuffer; FreeAnsiBuffer and
    /// FreeWideBuffer give that memory back through the one-argument FreeMemory.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* AllocateMemory(ulong p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

    /// <summary>
    /// Windows conversion from a multibyte string to UTF-16. GetWideCharCount calls it with a null
    /// output buffer and size 0 so that it only reports the number of UTF-16 units needed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// Sized native delete. The wrapper delete helpers pass 8 bytes, the size of the single handle
    /// slot each wrapper writes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    /// <summary>
    /// Native allocation of a byte count; AllocateBytes calls it directly, and Allocate calls it
    /// for requests of 1 to 4095 bytes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeMemory(void* p0, ulong p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeMemory(void* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ThrowRuntimeError(sbyte* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _invoke_watson(char* p0, char* p1, char* p2, uint p3, ulong p4);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Native runtime exit step; ExitNative calls it only when the ahl flag is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint="", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// Placement form of new: it allocates nothing and returns _Where, so the object is built in
    /// memory the caller already owns. The size and tag arguments only select this overload.
    /// </summary>
    internal static unsafe void* @new(ulong size, void* _Where, c.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Placement new without a tag; like the tagged forms it returns _Where unchanged and ignores
    /// _Size.
    /// </summary>
    internal static unsafe void* @new(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Returns the constant false; the U1 attribute marshals the bool to native callers as a single
    /// byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool AlwaysFalse()
    {
        return false;
    }

    /// <summary>
    /// Forwards the exception_ptr address to the native __ExceptionPtrDestroy, which owns the
    /// release of whatever the pointer holds.
    /// </summary>
    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* self)
    {
        Module1.__ExceptionPtrDestroy((void*)self);
    }

    /// <summary>
    /// Copy construction of a type with no fields: nothing is copied and self is returned for
    /// chaining.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.bd* CopyConstructEmpty(std.bd* self, std.bd* other)
    {
        return self;
    }

    /// <summary>
    /// Copies the first 8 bytes of _Right into self, one pointer-sized field, and returns self so
    /// the call can be chained like a C++ assignment.
    /// </summary>
    internal static unsafe std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
    {
        *(long*)self = *(long*)_Right;
        return self;
    }

    /// <summary>
    /// Destroying this reference-count base needs no work, so the body is empty.
    /// </summary>
    internal static unsafe void DestroyRefCount(std._Ref_count_base* self)
    {
    }

    /// <summary>
    /// Reports that there is no custom deleter: the result is null whatever type_info is asked for.
    /// </summary>
    internal static unsafe void* GetDeleter(std._Ref_count_base* self, type_info* other)
    {
        return null;
    }

    /// <summary>
    /// Copy assignment for the camera callback: both objects are viewed as std.bg, boi does the
    /// copy, and self is returned for chaining.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallback* CopyCameraCallback(ter.fld.TerCameraProviderCallback* self, ter.fld.TerCameraProviderCallback* other)
    {
        Module1.boi((std.bg*)self, (std.bg*)other);
        return self;
    }

    /// <summary>
    /// Move counterpart of CopyCameraCallback; anh does the transfer on the same std.bg view, and
    /// self is returned.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallback* MoveCameraCallback(ter.fld.TerCameraProviderCallback* self, ter.fld.TerCameraProviderCallback* other)
    {
        Module1.anh((std.bg*)self, (std.bg*)other);
        return self;
    }

    /// <summary>
    /// Returns the size, in UTF-16 units and counting one terminator slot, that a buffer needs for
    /// the converted _str of _count bytes. Any content or locale problem surfaces as an exception
    /// rather than as a zero count.
    /// </summary>
    internal static unsafe ulong GetWideCharCount(sbyte* _str, ulong _count)
    {
        // The native API takes the length as an int, so any count above 2147483647 is rejected
        // before the (int) cast further down could make it negative.
        if (_count > 2147483647uL)
        {
            throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // Null output buffer with size 0 is the sizing call: the result is the number of UTF-16
        // units needed, and nothing is written.
        ulong count = (ulong)Module1.MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
        // A 0 result is an error only when the input had bytes. An empty input (_count 0) converts
        // to 0 units legitimately, passes this check and returns 1.
        if (count == 0L && _count != 0L)
        {
            throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // Adds one slot for the terminator: input that converts to 5 UTF-16 units yields 6, and
        // empty input yields 1.
        return count + 1;
    }

    /// <summary>
    /// A camera callback counts as valid only if it points to a wrapper and the wrapper's handle
    /// still resolves to a live managed object. Every camera forwarding method checks this first.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsCameraCallbackValid(ter.fld.TerCameraProviderCallback* self)
    {
        // The first 8 bytes of the callback object hold the wrapper's address; the first 8 bytes
        // of the wrapper in turn hold the GCHandle value.
        ulong wrapper = (ulong)(*(long*)self);
        // The && short-circuits, so the handle is read only when the wrapper pointer is nonzero; a
        // handle whose target is null also makes the result false.
        return wrapper != 0L && Module1.GetCameraCallbackTarget((msclr.bq*)wrapper) != null;
    }

    /// <summary>
    /// Forwards a native frame to the managed callback. The call does nothing when the callback is
    /// not valid, and it reports no result or error back to the native caller.
    /// </summary>
    internal static unsafe void HandleCameraFrame(ter.fld.TerCameraProviderCallback* self, int frameDataLength, void* frameData)
    {
        // Every exception from the handle lookup or from the managed HandleFrame call is caught
        // and dropped here, so none reaches the native caller.
        try
        {
            // Without this check a zero wrapper pointer would be dereferenced just below.
            if (Module1.IsCameraCallbackValid(self))
            {
                // Same wrapper pointer that IsCameraCallbackValid just checked, read again from
                // the object's first 8 bytes.
                ter.fld.TerCameraProviderCallbackWrapper* wrapper = (ter.fld.TerCameraProviderCallbackWrapper*)*(long*)self;
                GalleTraCommon.ITerCameraProviderCallback callback = Module1.GetCameraCallback((msclr.bq*)wrapper);
                // Only the address is wrapped; the frame bytes are not copied, so HandleFrame
                // reads the caller's memory directly. frameDataLength is passed on unchanged.
                System.IntPtr frame = new System.IntPtr(frameData);
                callback.HandleFrame(frameDataLength, frame);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Forwards a native error string to the managed callback's HandleError. It uses the same
    /// validity check and the same catch-all as HandleCameraFrame, so failures stay silent.
    /// </summary>
    internal static unsafe void HandleCameraError(ter.fld.TerCameraProviderCallback* self, std.be* errorMessage)
    {
        try
        {
            if (Module1.IsCameraCallbackValid(self))
            {
                ter.fld.TerCameraProviderCallbackWrapper* wrapper = (ter.fld.TerCameraProviderCallbackWrapper*)*(long*)self;
                GalleTraCommon.ITerCameraProviderCallback callback = Module1.GetCameraCallback((msclr.bq*)wrapper);
                // The native string is turned into a managed string by amk before the callback is
                // called; an exception in that conversion is swallowed like one in the callback.
                string message = Module1.amk(errorMessage);
                callback.HandleError(message);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Returns its argument unchanged; the pointer is only passed through.
    /// </summary>
    internal static unsafe std.bg* ForwardCallbackPtr(std.bg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the wrapper address from the holder's first 8 bytes without checking it for zero;
    /// HasCameraCallbackWrapper is the check to call first.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallbackWrapper* GetCameraCallbackWrapper(std.bg* self)
    {
        return (ter.fld.TerCameraProviderCallbackWrapper*)*(long*)self;
    }

    /// <summary>
    /// Delegates to amk to build a managed string from the native string; ConvertToManagedString
    /// has the same body.
    /// </summary>
    internal static unsafe string ToManagedString(std.be* from)
    {
        return Module1.amk(from);
    }

    /// <summary>
    /// Move construction: it takes _Right's pointer, zeroes _Right, then stores the pointer in
    /// self, so afterwards exactly one holder owns it. If self and _Right are the same address, the
    /// pointer is written back and survives.
    /// </summary>
    internal static unsafe std.bm* ConstructCallbackPtr(std.bm* self, std.bm* _Right)
    {
        ter.fld.TerCameraProviderCallback* callback = (ter.fld.TerCameraProviderCallback*)*(long*)_Right;
        *(long*)_Right = 0L;
        *(long*)self = (long)callback;
        return self;
    }

    /// <summary>
    /// Turns the stored handle value back into a GCHandle and casts its Target to the callback
    /// interface. A null target gives null, and a target of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraCommon.ITerCameraProviderCallback GetCameraCallback(msclr.bq* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraCommon.ITerCameraProviderCallback)handle.Target;
    }

    /// <summary>
    /// Same body as GetCameraCallback; IsCameraCallbackValid uses this one to test whether the
    /// target is non-null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraCommon.ITerCameraProviderCallback GetCameraCallbackTarget(msclr.bq* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraCommon.ITerCameraProviderCallback)handle.Target;
    }

    /// <summary>
    /// Hands the buffer pointer to the caller and zeroes the slot, so the holder no longer refers
    /// to the buffer; from then on the caller is responsible for it.
    /// </summary>
    internal static unsafe sbyte* ReleaseAnsiBuffer(msclr.interop.details.bl* self)
    {
        long buffer = *(long*)self;
        *(long*)self = 0L;
        return (sbyte*)buffer;
    }

    /// <summary>
    /// Reads the buffer pointer without changing who owns it.
    /// </summary>
    internal static unsafe sbyte* GetAnsiBuffer(msclr.interop.details.bl* self)
    {
        return (sbyte*)*(long*)self;
    }

    /// <summary>
    /// Frees the buffer through FreeMemory; the slot keeps the old address, so the holder must not
    /// be read afterwards.
    /// </summary>
    internal static unsafe void FreeAnsiBuffer(msclr.interop.details.bl* self)
    {
        Module1.FreeMemory((void*)*(long*)self);
    }

    /// <summary>
    /// Allocates _size bytes, one per 8-bit character, and stores the address in the holder's first
    /// 8 bytes; the caller includes room for a terminator in _size.
    /// </summary>
    internal static unsafe msclr.interop.details.bl* AllocateAnsiBuffer(msclr.interop.details.bl* self, ulong _size)
    {
        *(long*)self = (long)Module1.AllocateMemory(_size);
        return self;
    }

    /// <summary>
    /// Reads the UTF-16 buffer pointer from the holder without changing ownership.
    /// </summary>
    internal static unsafe char* GetWideBuffer(msclr.interop.details.bk* self)
    {
        return (char*)*(long*)self;
    }

    /// <summary>
    /// Frees the UTF-16 buffer through FreeMemory; the slot is left holding the old address.
    /// </summary>
    internal static unsafe void FreeWideBuffer(msclr.interop.details.bk* self)
    {
        Module1.FreeMemory((void*)*(long*)self);
    }

    /// <summary>
    /// Allocates room for _size UTF-16 units, two bytes each, and stores the address in the holder.
    /// </summary>
    internal static unsafe msclr.interop.details.bk* AllocateWideBuffer(msclr.interop.details.bk* self, ulong _size)
    {
        ulong byteCount;
        // Guards the doubling: 9223372036854775807 is the largest count whose double still fits in
        // a ulong.
        if (_size <= 9223372036854775807uL)
        {
            // Example: 10 UTF-16 units need 20 bytes.
            byteCount = _size * 2uL;
        }
        else
        {
            // Counts above the limit would wrap around when doubled and ask for a small buffer;
            // requesting the largest ulong instead keeps the request from ever being smaller than
            // the true need.
            byteCount = 18446744073709551615uL;
        }
        *(long*)self = (long)Module1.AllocateMemory(byteCount);
        return self;
    }

    /// <summary>
    /// Releases the provider pointer: it returns the stored address and zeroes the holder, so the
    /// holder drops ownership without destroying anything.
    /// </summary>
    internal static unsafe ter.fld.ITerCameraProvider* ReleaseCameraProvider(std.ai* self)
    {
        long provider = *(long*)self;
        *(long*)self = 0L;
        return (ter.fld.ITerCameraProvider*)provider;
    }

    /// <summary>
    /// True when the holder's first 8 bytes are nonzero, meaning it points to a wrapper; the handle
    /// inside the wrapper is not checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasCameraCallbackWrapper(std.bg* self)
    {
        return *(long*)self != 0L;
    }

    /// <summary>
    /// Destructor for the callback holder. It passes the held pointer to aoj together with the
    /// holder's own address viewed as std.cl.
    /// </summary>
    internal static unsafe void DestroyCallbackPtr(std.bm* self)
    {
        ulong callback = (ulong)(*(long*)self);
        // An empty holder (pointer 0) has nothing to destroy, so aoj is not called.
        if (callback != 0L)
        {
            Module1.aoj((std.cl*)self, (ter.fld.TerCameraProviderCallback*)callback);
        }
    }

    /// <summary>
    /// Passes the string's own address to aok as std.cc and returns the character pointer aok gives
    /// back.
    /// </summary>
    internal static unsafe sbyte* GetStringData(std.be* self)
    {
        return Module1.aok((std.cc*)self);
    }

    /// <summary>
    /// Returns its argument unchanged; the pointer is only passed through.
    /// </summary>
    internal static unsafe GalleTraCommon.ITerCameraProviderCallback* ForwardCallbackInterface(GalleTraCommon.ITerCameraProviderCallback* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ter.fld.TerCameraProviderCallbackWrapper* ForwardCameraWrapper(ter.fld.TerCameraProviderCallbackWrapper* _Val)
    {
        return _Val;
    }

    internal static unsafe std.bg* ForwardCallbackWrapperPtr(std.bg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Takes ownership of a raw pointer: the address is stored as is, and no other holder is
    /// emptied.
    /// </summary>
    internal static unsafe std.bm* ConstructCallbackPtr(std.bm* self, ter.fld.TerCameraProviderCallback* _Ptr)
    {
        *(long*)self = (long)_Ptr;
        return self;
    }

    internal static unsafe std.cl* ForwardCallbackDeleter(std.cl* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the pointer-plus-deleter pair. The tag and _Val1 are ignored and only the pointer at
    /// target is copied, because the deleter has no state to store.
    /// </summary>
    internal static unsafe std.cm* ConstructCallbackPair(std.cm* self, std._One_then_variadic_args_t tag, std.cl* _Val1, ter.fld.TerCameraProviderCallback** target)
    {
        *(long*)self = *(long*)target;
        return self;
    }

    /// <summary>
    /// Stores *_New_val in *_Val and returns the previous value. Example: if *_Val held A and
    /// *_New_val held B, *_Val becomes B and A is returned; the caller now owns A.
    /// </summary>
    internal static unsafe ter.fld.ITerCameraProvider* ExchangeCameraProvider(ter.fld.ITerCameraProvider** _Val, void** _New_val)
    {
        long previous = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (ter.fld.ITerCameraProvider*)previous;
    }

    /// <summary>
    /// Same conversion as ToManagedString: delegates to amk.
    /// </summary>
    internal static unsafe string ConvertToManagedString(std.be* from)
    {
        return Module1.amk(from);
    }

    /// <summary>
    /// The deleter has no storage of its own and shares the pair's address, so its pointer is the
    /// pair's pointer cast.
    /// </summary>
    internal static unsafe std.cl* GetCallbackDeleter(std.cm* self)
    {
        return (std.cl*)self;
    }

    /// <summary>
    /// Same as GetCallbackDeleter, for the provider pair.
    /// </summary>
    internal static unsafe std.cq* GetProviderDeleter(std.cp* self)
    {
        return (std.cq*)self;
    }

    /// <summary>
    /// Reads the wrapper address from the first 8 bytes without checking it for zero.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallbackWrapper* GetCameraWrapperPointer(std.bh* self)
    {
        return (ter.fld.TerCameraProviderCallbackWrapper*)*(long*)self;
    }

    /// <summary>
    /// Swaps two camera callback holders by viewing both as std.bh and calling aow.
    /// </summary>
    internal static unsafe void SwapCameraCallback(std.bg* self, std.bg* _Other)
    {
        Module1.aow((std.bh*)self, (std.bh*)_Other);
    }

    /// <summary>
    /// Returns the held callback pointer and zeroes the holder, so the later destructor sees 0 and
    /// destroys nothing.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallback* ReleaseCallbackPtr(std.bm* self)
    {
        long callback = *(long*)self;
        *(long*)self = 0L;
        return (ter.fld.TerCameraProviderCallback*)callback;
    }

    /// <summary>
    /// The deleter shares the holder's address, so the holder pointer is reinterpreted.
    /// </summary>
    internal static unsafe std.cl* GetCallbackPtrDeleter(std.bm* self)
    {
        return (std.cl*)self;
    }

    /// <summary>
    /// Copy of an allocator with no state: nothing to copy, self is returned.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ci* CopyEmptyAllocator(std.ci* self, std.ci* other)
    {
        return self;
    }

    /// <summary>
    /// Copy of the char allocator, which also has no state; self is returned.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ch* CharAllocator(std.ch* self, std.ch* other)
    {
        return self;
    }

    /// <summary>
    /// Reads the managed reference stored at self and allocates a normal GCHandle to it, which
    /// keeps the callback alive until FreeCameraCallbackHandle. The handle value goes into the
    /// wrapper's first 8 bytes, the slot the getters read.
    /// </summary>
    internal static unsafe void ConstructCameraWrapper(ter.fld.TerCameraProviderCallbackWrapper* _Obj, GalleTraCommon.ITerCameraProviderCallback* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    /// <summary>
    /// Same as ConstructCallbackPair, without a deleter argument: only the pointer at target is
    /// copied into the pair.
    /// </summary>
    internal static unsafe std.cm* ConstructCallbackPairDefault(std.cm* self, std._Zero_then_variadic_args_t tag, ter.fld.TerCameraProviderCallback** target)
    {
        *(long*)self = *(long*)target;
        return self;
    }

    internal static unsafe ter.fld.TerCameraProviderCallback** ForwardCallbackPointer(ter.fld.TerCameraProviderCallback** _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* ForwardCharPointer(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Destructor of the camera wrapper: it frees the GCHandle so the managed callback can be
    /// collected, and leaves the wrapper's memory alone.
    /// </summary>
    internal static unsafe void DestroyCameraWrapper(ter.fld.TerCameraProviderCallbackWrapper* _Obj)
    {
        Module1.FreeCameraCallbackHandle((msclr.bq*)_Obj);
    }

    /// <summary>
    /// Same work as DestroyCameraWrapper: frees the handle and zeroes the slot.
    /// </summary>
    internal static unsafe void DisposeCameraWrapper(ter.fld.TerCameraProviderCallbackWrapper* self)
    {
        Module1.FreeCameraCallbackHandle((msclr.bq*)self);
    }

    /// <summary>
    /// Exchange for callback pointers: stores *_New_val and returns the old value, whose ownership
    /// passes to the caller.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallback* ExchangeCameraCallback(ter.fld.TerCameraProviderCallback** _Val, void** _New_val)
    {
        long previous = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (ter.fld.TerCameraProviderCallback*)previous;
    }

    /// <summary>
    /// Deleting destructor. The handle is always freed; the wrapper's own 8 bytes are freed only
    /// when bit 0 of flags is set. Example: flags 1 frees both, flags 0 only the handle, which
    /// suits a wrapper in memory owned elsewhere.
    /// </summary>
    internal static unsafe void* DeleteCameraWrapper(ter.fld.TerCameraProviderCallbackWrapper* self, uint flags)
    {
        // The handle goes first, because after the delete below the wrapper's memory can no longer
        // be read.
        Module1.FreeCameraCallbackHandle((msclr.bq*)self);
        if ((flags & 1u) != 0u)
        {
            Module1.delete(self, 8uL);
        }
        // self comes back even when its memory was just freed; the returned address must not be
        // used in that case.
        return self;
    }

    /// <summary>
    /// Like ConstructCameraWrapper, but returns _Location so the call can serve as a placement
    /// construction expression.
    /// </summary>
    internal static unsafe ter.fld.TerCameraProviderCallbackWrapper* PlaceCameraWrapper(ter.fld.TerCameraProviderCallbackWrapper* _Location, GalleTraCommon.ITerCameraProviderCallback* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    internal static unsafe ter.fld.TerCameraProviderCallback** ForwardCallbackPointerRef(ter.fld.TerCameraProviderCallback** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps two wrapper pointers through a temporary; the wrappers themselves are not touched.
    /// </summary>
    internal static unsafe void SwapCameraWrappers(ter.fld.TerCameraProviderCallbackWrapper** _Left, ter.fld.TerCameraProviderCallbackWrapper** _Right)
    {
        ter.fld.TerCameraProviderCallbackWrapper* left = *_Left;
        *_Left = *_Right;
        *_Right = left;
    }

    /// <summary>
    /// Swaps two reference-count pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapRefCounts(std._Ref_count_base** _Left, std._Ref_count_base** _Right)
    {
        std._Ref_count_base* left = *_Left;
        *_Left = *_Right;
        *_Right = left;
    }

    /// <summary>
    /// Frees the GCHandle stored in the slot, so the managed callback can be collected, and then
    /// writes 0 into the slot so validity checks treat the wrapper as empty.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeCameraCallbackHandle(msclr.bq* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for target, stores its value in the slot and returns self. Any
    /// handle value already in the slot is overwritten.
    /// </summary>
    internal static unsafe msclr.bq* AllocCameraCallbackHandle(msclr.bq* self, GalleTraCommon.ITerCameraProviderCallback target)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    internal static unsafe ter.fld.TerCameraProviderCallbackWrapper** ForwardCameraWrapperPointer(ter.fld.TerCameraProviderCallbackWrapper** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Ref_count_base** ForwardRefCountPointer(std._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong size, void* _Where, d.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Copy assignment for the email object through bon on the std.eg view; self is returned for
    /// chaining.
    /// </summary>
    internal static unsafe ter.fld.TerEmail* CopyEmail(ter.fld.TerEmail* self, ter.fld.TerEmail* other)
    {
        Module1.bon((std.eg*)self, (std.eg*)other);
        return self;
    }

    /// <summary>
    /// Move assignment through apy on the std.eg view; self is returned.
    /// </summary>
    internal static unsafe ter.fld.TerEmail* MoveEmail(ter.fld.TerEmail* self, ter.fld.TerEmail* other)
    {
        Module1.apy((std.eg*)self, (std.eg*)other);
        return self;
    }

    /// <summary>
    /// An email object is valid only if its wrapper pointer is nonzero and the wrapper's handle
    /// still resolves to a non-null client; the &amp;&amp; skips the handle read for a zero
    /// pointer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmailValid(ter.fld.TerEmail* self)
    {
        ulong wrapper = (ulong)(*(long*)self);
        return wrapper != 0L && Module1.GetEmailClientTarget((msclr.ej*)wrapper) != null;
    }

    /// <summary>
    /// Sends one mail through the managed client and returns true only when SendMail comes back
    /// without throwing. It returns false when the object is not valid or when any step throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SendEmail(ter.fld.TerEmail* self, std.be* address, std.be* subject, std.be* body, std.ei* attachments)
    {
        try
        {
            // Without this check a zero wrapper pointer would be dereferenced below.
            if (Module1.IsEmailValid(self))
            {
                ter.fld.TerEmailWrapper* wrapper = (ter.fld.TerEmailWrapper*)*(long*)self;
                GalleTraEmail.EmailClient client = Module1.GetEmailClient((msclr.ej*)wrapper);
                // The native attachment list is converted into a managed List of paths by aqh
                // before any string is converted.
                System.Collections.Generic.List<string> attachmentList = Module1.aqh(attachments);
                // All three strings are converted before SendMail, so a failed conversion aborts
                // the send before the client is reached.
                string bodyText = Module1.amk(body);
                string subjectText = Module1.amk(subject);
                string addressText = Module1.amk(address);
                // Arguments go in the order address, subject, body, attachments.
                client.SendMail(addressText, subjectText, bodyText, attachmentList);
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        // Reached when the object is not valid or when an exception was caught above.
        return false;
    }

    internal static unsafe std.eg* ForwardEmailPtr(std.eg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the wrapper address without a zero check; HasEmailWrapper is the check.
    /// </summary>
    internal static unsafe ter.fld.TerEmailWrapper* GetEmailWrapper(std.eg* self)
    {
        return (ter.fld.TerEmailWrapper*)*(long*)self;
    }

    /// <summary>
    /// Delegates to aqh, the same conversion SendEmail uses for attachments.
    /// </summary>
    internal static unsafe System.Collections.Generic.List<string> ToManagedStringList(std.ei* from)
    {
        return Module1.aqh(from);
    }

    /// <summary>
    /// Turns the stored handle value into a GCHandle and casts its Target to the email client; a
    /// null target gives null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraEmail.EmailClient GetEmailClient(msclr.ej* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraEmail.EmailClient)handle.Target;
    }

    /// <summary>
    /// Same body as GetEmailClient; IsEmailValid uses it to check the target for null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraEmail.EmailClient GetEmailClientTarget(msclr.ej* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraEmail.EmailClient)handle.Target;
    }

    /// <summary>
    /// True when the wrapper pointer is nonzero; the handle is not checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasEmailWrapper(std.eg* self)
    {
        return *(long*)self != 0L;
    }

    internal static unsafe GalleTraEmail.EmailClient* ForwardEmailClient(GalleTraEmail.EmailClient* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ter.fld.TerEmailWrapper* ForwardEmailWrapper(ter.fld.TerEmailWrapper* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the wrapper address from the first 8 bytes without checking it.
    /// </summary>
    internal static unsafe ter.fld.TerEmailWrapper* GetEmailWrapperPointer(std.eh* self)
    {
        return (ter.fld.TerEmailWrapper*)*(long*)self;
    }

    /// <summary>
    /// Swaps two email holders by viewing them as std.eh and calling aqv.
    /// </summary>
    internal static unsafe void SwapEmail(std.eg* self, std.eg* _Other)
    {
        Module1.aqv((std.eh*)self, (std.eh*)_Other);
    }

    /// <summary>
    /// Pins nothing; it allocates a normal GCHandle for the client read from self, which keeps the
    /// client alive, and writes the handle value into the wrapper's first 8 bytes.
    /// </summary>
    internal static unsafe void ConstructEmailWrapper(ter.fld.TerEmailWrapper* _Obj, GalleTraEmail.EmailClient* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    /// <summary>
    /// Destructor: frees the client's handle and zeroes the slot.
    /// </summary>
    internal static unsafe void DestroyEmailWrapper(ter.fld.TerEmailWrapper* _Obj)
    {
        Module1.FreeEmailClientHandle((msclr.ej*)_Obj);
    }

    /// <summary>
    /// Same work as DestroyEmailWrapper.
    /// </summary>
    internal static unsafe void DisposeEmailWrapper(ter.fld.TerEmailWrapper* self)
    {
        Module1.FreeEmailClientHandle((msclr.ej*)self);
    }

    /// <summary>
    /// Reads the first 8 bytes of the list object as a string pointer.
    /// </summary>
    internal static unsafe std.be* GetFirstString(std.ei* self)
    {
        return (std.be*)*(long*)self;
    }

    /// <summary>
    /// Deleting destructor: the handle is freed first, then the 8-byte wrapper too if bit 0 of
    /// flags is set (flags 1 frees both, flags 0 only the handle). The returned self must not be
    /// used after a delete.
    /// </summary>
    internal static unsafe void* DeleteEmailWrapper(ter.fld.TerEmailWrapper* self, uint flags)
    {
        Module1.FreeEmailClientHandle((msclr.ej*)self);
        if ((flags & 1u) != 0u)
        {
            Module1.delete(self, 8uL);
        }
        return self;
    }

    /// <summary>
    /// Placement variant of ConstructEmailWrapper that returns _Location.
    /// </summary>
    internal static unsafe ter.fld.TerEmailWrapper* PlaceEmailWrapper(ter.fld.TerEmailWrapper* _Location, GalleTraEmail.EmailClient* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    internal static unsafe std.be* ForwardStringPointer(std.be* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Swaps two email wrapper pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapEmailWrappers(ter.fld.TerEmailWrapper** _Left, ter.fld.TerEmailWrapper** _Right)
    {
        ter.fld.TerEmailWrapper* left = *_Left;
        *_Left = *_Right;
        *_Right = left;
    }

    /// <summary>
    /// Frees the client's GCHandle and zeroes the slot, so IsEmailValid reports false afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeEmailClientHandle(msclr.ej* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the given client and stores its value in the slot; an
    /// earlier value is overwritten.
    /// </summary>
    internal static unsafe msclr.ej* AllocEmailClientHandle(msclr.ej* self, GalleTraEmail.EmailClient target)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    internal static unsafe ter.fld.TerEmailWrapper** ForwardEmailWrapperPointer(ter.fld.TerEmailWrapper** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong size, void* _Where, g.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Passes the byte count straight to native new with no special case; unlike Allocate, a count
    /// of 0 also goes to new.
    /// </summary>
    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        return Module1.@new(_Bytes);
    }

    /// <summary>
    /// Container base with no debug state: construction does nothing.
    /// </summary>
    internal static unsafe void ConstructContainerBase(std._Container_base0* self)
    {
    }

    /// <summary>
    /// Copying the container base has nothing to copy.
    /// </summary>
    internal static unsafe void CopyContainerBase(std._Container_base0* self, std._Container_base0* other)
    {
    }

    /// <summary>
    /// No proxy is allocated for this container base, so the call does nothing.
    /// </summary>
    internal static unsafe void AllocContainerProxy(std._Container_base0* self, std._Fake_allocator* allocator)
    {
    }

    /// <summary>
    /// Copy assignment for the GPS provider through bor on the std.ew view; self is returned.
    /// </summary>
    internal static unsafe ter.fld.ExternalGpsProvider* CopyGpsProvider(ter.fld.ExternalGpsProvider* self, ter.fld.ExternalGpsProvider* other)
    {
        Module1.bor((std.ew*)self, (std.ew*)other);
        return self;
    }

    /// <summary>
    /// Move assignment through asd; self is returned.
    /// </summary>
    internal static unsafe ter.fld.ExternalGpsProvider* MoveGpsProvider(ter.fld.ExternalGpsProvider* self, ter.fld.ExternalGpsProvider* other)
    {
        Module1.asd((std.ew*)self, (std.ew*)other);
        return self;
    }

    /// <summary>
    /// The provider is valid only if the wrapper pointer is nonzero and its handle target is
    /// non-null; the second check runs only when the first passes.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsGpsProviderValid(ter.fld.ExternalGpsProvider* self)
    {
        ulong wrapper = (ulong)(*(long*)self);
        return wrapper != 0L && Module1.GetGpsProviderTarget((msclr.ey*)wrapper) != null;
    }

    /// <summary>
    /// Returns the pointer to the smaller value, not the value itself.
    /// </summary>
    internal static unsafe ulong* MinPointer(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        // Ties go to _Left: with 3 and 3 the result is _Left; with 5 on the left and 2 on the
        // right it is _Right.
        if (*_Right >= *_Left)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    internal static unsafe std.ew* ForwardGpsProviderPtr(std.ew* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the GPS wrapper address without a zero check; HasGpsProviderWrapper is the check.
    /// </summary>
    internal static unsafe ter.fld.ExternalGpsProviderWrapper* GetGpsProviderWrapper(std.ew* self)
    {
        return (ter.fld.ExternalGpsProviderWrapper*)*(long*)self;
    }

    /// <summary>
    /// Turns the stored handle value into a GCHandle and casts its Target to the GPS provider type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraExternalGpsProvider.GalleTraExternalGpsProvider GetGpsProvider(msclr.ey* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraExternalGpsProvider.GalleTraExternalGpsProvider)handle.Target;
    }

    /// <summary>
    /// Same body as GetGpsProvider; the validity check uses it to test the target for null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraExternalGpsProvider.GalleTraExternalGpsProvider GetGpsProviderTarget(msclr.ey* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraExternalGpsProvider.GalleTraExternalGpsProvider)handle.Target;
    }

    /// <summary>
    /// True when the wrapper pointer is nonzero; the handle is not checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasGpsProviderWrapper(std.ew* self)
    {
        return *(long*)self != 0L;
    }

    /// <summary>
    /// Nothing to release for the string base, so destruction is empty.
    /// </summary>
    internal static unsafe void DestroyStringBase(std.cb* self)
    {
    }

    /// <summary>
    /// Destruction of the string value part is also empty; any buffer is freed elsewhere.
    /// </summary>
    internal static unsafe void DestroyStringValue(std.cc* self)
    {
    }

    internal static unsafe GalleTraExternalGpsProvider.GalleTraExternalGpsProvider* ForwardGpsProvider(GalleTraExternalGpsProvider.GalleTraExternalGpsProvider* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ter.fld.ExternalGpsProviderWrapper* ForwardGpsWrapper(ter.fld.ExternalGpsProviderWrapper* _Val)
    {
        return _Val;
    }

    internal static unsafe std.ch* ForwardCharAllocator(std.ch* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the GPS wrapper address from the first 8 bytes.
    /// </summary>
    internal static unsafe ter.fld.ExternalGpsProviderWrapper* GetGpsWrapperPointer(std.ex* self)
    {
        return (ter.fld.ExternalGpsProviderWrapper*)*(long*)self;
    }

    /// <summary>
    /// Swaps two GPS holders by viewing them as std.ex and calling atv.
    /// </summary>
    internal static unsafe void SwapGpsProvider(std.ew* self, std.ew* _Other)
    {
        Module1.atv((std.ex*)self, (std.ex*)_Other);
    }

    /// <summary>
    /// The buffer union has nothing to release.
    /// </summary>
    internal static unsafe void DestroyStringBuffer(std.cc._Bxty* self)
    {
    }

    /// <summary>
    /// The char allocator has no storage and shares the string's address, so the string pointer is
    /// reinterpreted.
    /// </summary>
    internal static unsafe std.ch* GetStringAllocator(std.be* self)
    {
        return (std.ch*)self;
    }

    /// <summary>
    /// Returns the allocator pointer unchanged.
    /// </summary>
    internal static unsafe std.ch* CharAllocator(std.ch* self)
    {
        return self;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the provider read from self and stores its value in the
    /// wrapper's first 8 bytes, keeping the provider alive until the handle is freed.
    /// </summary>
    internal static unsafe void ConstructGpsWrapper(ter.fld.ExternalGpsProviderWrapper* _Obj, GalleTraExternalGpsProvider.GalleTraExternalGpsProvider* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    internal static unsafe std.ch* ForwardCharAllocatorRef(std.ch* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates one byte more than the capacity, room for the terminator, while leaving *_Capacity
    /// as it was on entry.
    /// </summary>
    internal static unsafe sbyte* AllocateForCapacity(std.ch* _Al, ulong* _Capacity)
    {
        *(long*)_Capacity += 1L;
        // Example: capacity 15 is raised to 16, and 16 bytes are requested from Allocate.
        void* buffer = Module1.Allocate((ulong)(*(long*)_Capacity));
        *(long*)_Capacity += -1L;
        return (sbyte*)buffer;
    }

    /// <summary>
    /// Copies the char pointer value; the characters it points to are not copied.
    /// </summary>
    internal static unsafe void ConstructCharPointer(sbyte** _Obj, sbyte** self)
    {
        *(long*)_Obj = *(long*)self;
    }

    /// <summary>
    /// Destructor of the GPS wrapper: frees the handle and zeroes the slot.
    /// </summary>
    internal static unsafe void DestroyGpsWrapper(ter.fld.ExternalGpsProviderWrapper* _Obj)
    {
        Module1.FreeGpsProviderHandle((msclr.ey*)_Obj);
    }

    /// <summary>
    /// Same work as DestroyGpsWrapper.
    /// </summary>
    internal static unsafe void DisposeGpsWrapper(ter.fld.ExternalGpsProviderWrapper* self)
    {
        Module1.FreeGpsProviderHandle((msclr.ey*)self);
    }

    internal static unsafe std.cc* ForwardStringValue(std.cc* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Assigns the pointer value only, not the characters.
    /// </summary>
    internal static unsafe void AssignCharPointer(sbyte** _Obj, sbyte** self)
    {
        *(long*)_Obj = *(long*)self;
    }

    /// <summary>
    /// The allocator shares the string base's address, so the pointer is reinterpreted.
    /// </summary>
    internal static unsafe std.ch* GetStringBaseAllocator(std.cb* self)
    {
        return (std.ch*)self;
    }

    internal static unsafe void ConstructStringBuffer(std.cc._Bxty* self)
    {
    }

    internal static unsafe void ConstructStringValue(std.cc* self)
    {
    }

    /// <summary>
    /// Returns the pointer to the larger value; on a tie _Left wins, as in MinPointer.
    /// </summary>
    internal static unsafe ulong* MaxPointer(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        if (*_Left >= *_Right)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    /// <summary>
    /// Copying the string proxy has nothing to copy, so the call is empty.
    /// </summary>
    internal static unsafe void CopyStringProxy(std.be* self, std.be* _Right)
    {
    }

    /// <summary>
    /// Largest string length reported: the highest signed 64-bit value.
    /// </summary>
    internal static unsafe ulong GetMaxStringSize(std.be* self)
    {
        return 9223372036854775807uL;
    }

    /// <summary>
    /// Adds back the terminator byte that AllocateForCapacity added, so avb is told the true size:
    /// a capacity of 15 releases 16 bytes.
    /// </summary>
    internal static unsafe void DeallocateForCapacity(std.ch* _Al, sbyte* _Old_ptr, ulong _Capacity)
    {
        Module1.avb((void*)_Old_ptr, _Capacity + 1uL);
    }

    /// <summary>
    /// Copies one character.
    /// </summary>
    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Deleting destructor for the GPS wrapper: the handle is always freed, and the 8 bytes are
    /// freed too when bit 0 of flags is set. The returned self is not usable after a delete.
    /// </summary>
    internal static unsafe void* DeleteGpsWrapper(ter.fld.ExternalGpsProviderWrapper* self, uint flags)
    {
        Module1.FreeGpsProviderHandle((msclr.ey*)self);
        if ((flags & 1u) != 0u)
        {
            Module1.delete(self, 8uL);
        }
        return self;
    }

    /// <summary>
    /// Placement variant of ConstructGpsWrapper that returns _Location.
    /// </summary>
    internal static unsafe ter.fld.ExternalGpsProviderWrapper* PlaceGpsWrapper(ter.fld.ExternalGpsProviderWrapper* _Location, GalleTraExternalGpsProvider.GalleTraExternalGpsProvider* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    /// <summary>
    /// Requests *_Count bytes, one per character; a count of 0 gives null through Allocate.
    /// </summary>
    internal static unsafe sbyte* AllocateChars(std.ch* _Al, ulong* _Count)
    {
        return (sbyte*)Module1.Allocate((ulong)(*(long*)_Count));
    }

    internal static unsafe sbyte** ForwardCharPointerRef(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte** ForwardCharPointerArg(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer value into _Location and returns _Location for use as a placement
    /// construction expression.
    /// </summary>
    internal static unsafe sbyte** PlaceCharPointer(sbyte** _Location, sbyte** self)
    {
        *(long*)_Location = *(long*)self;
        return _Location;
    }

    internal static unsafe sbyte** ForwardCharPointerValue(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as PlaceCharPointer: a pointer value copy that returns _Location.
    /// </summary>
    internal static unsafe sbyte** PlaceCharPointerCopy(sbyte** _Location, sbyte** self)
    {
        *(long*)_Location = *(long*)self;
        return _Location;
    }

    /// <summary>
    /// Swaps two GPS wrapper pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapGpsWrappers(ter.fld.ExternalGpsProviderWrapper** _Left, ter.fld.ExternalGpsProviderWrapper** _Right)
    {
        ter.fld.ExternalGpsProviderWrapper* left = *_Left;
        *_Left = *_Right;
        *_Right = left;
    }

    /// <summary>
    /// A char pointer needs no destruction.
    /// </summary>
    internal static unsafe void DestroyCharPointer(sbyte** _Obj)
    {
    }

    /// <summary>
    /// Largest distance reported: the highest signed 64-bit value.
    /// </summary>
    internal static long GetMaxDifference()
    {
        return 9223372036854775807L;
    }

    /// <summary>
    /// Frees the provider's GCHandle and zeroes the slot, so IsGpsProviderValid reports false
    /// afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGpsProviderHandle(msclr.ey* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the given provider and stores its value in the slot,
    /// overwriting what was there.
    /// </summary>
    internal static unsafe msclr.ey* AllocGpsProviderHandle(msclr.ey* self, GalleTraExternalGpsProvider.GalleTraExternalGpsProvider target)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    /// <summary>
    /// The allocator reports the full ulong range as its maximum size.
    /// </summary>
    internal static unsafe ulong GetMaxAllocatorSize(std.ch* allocator)
    {
        return 18446744073709551615uL;
    }

    internal static unsafe std.ch* GetStringAllocatorRef(std.be* self)
    {
        return (std.ch*)self;
    }

    /// <summary>
    /// Copies one character.
    /// </summary>
    internal static unsafe void CopyChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Releases _Count bytes exactly, without the extra terminator byte that DeallocateForCapacity
    /// adds; it matches buffers from AllocateChars and AllocateCharCount.
    /// </summary>
    internal static unsafe void DeallocateChars(std.ch* self, sbyte* _Ptr, ulong _Count)
    {
        Module1.avb((void*)_Ptr, _Count);
    }

    internal static unsafe ter.fld.ExternalGpsProviderWrapper** ForwardGpsWrapperPointer(ter.fld.ExternalGpsProviderWrapper** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ch* GetStringBaseAllocatorRef(std.cb* self)
    {
        return (std.ch*)self;
    }

    /// <summary>
    /// Requests _Count bytes through Allocate, so a count of 0 gives null.
    /// </summary>
    internal static unsafe sbyte* AllocateCharCount(std.ch* self, ulong _Count)
    {
        return (sbyte*)Module1.Allocate(_Count);
    }

    /// <summary>
    /// Chooses an allocation path by size: 0 bytes gives null with no allocation, 4096 bytes or
    /// more go to avf, and anything smaller goes to native new.
    /// </summary>
    internal static unsafe void* Allocate(ulong _Bytes)
    {
        // Zero-size requests allocate nothing, so the matching release must accept a null pointer.
        if (_Bytes == 0L)
        {
            return null;
        }
        // Example: 4096 bytes take the avf path; 4095 bytes fall through to new.
        if (_Bytes >= 4096uL)
        {
            return Module1.avf(_Bytes);
        }
        return Module1.@new(_Bytes);
    }

    /// <summary>
    /// Returns the count unchanged: one byte per element.
    /// </summary>
    internal static ulong GetByteCount(ulong _Count)
    {
        return _Count;
    }

    /// <summary>
    /// Placement new: returns _Where and allocates nothing.
    /// </summary>
    internal static unsafe void* @new(ulong size, void* _Where, i.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// The proxy has no state, so construction only returns self.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* ConstructProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        return self;
    }

    /// <summary>
    /// Proxy destruction has no work.
    /// </summary>
    internal static unsafe void DestroyProxy(std._Fake_proxy_ptr_impl* self)
    {
    }

    /// <summary>
    /// Copy assignment for the managed UI through bpf on the std.fn view; self is returned.
    /// </summary>
    internal static unsafe ter.fld.TerManagedUi* CopyManagedUi(ter.fld.TerManagedUi* self, ter.fld.TerManagedUi* other)
    {
        Module1.bpf((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// Move assignment for the managed UI through axq; self is returned.
    /// </summary>
    internal static unsafe ter.fld.TerManagedUi* MoveManagedUi(ter.fld.TerManagedUi* self, ter.fld.TerManagedUi* other)
    {
        Module1.axq((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// Copy construction of a derived UI type. Both objects are reinterpreted as the base
    /// TerManagedUi and passed to avi, which works only because the derived object begins with the
    /// base layout.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ter.fld.InfoBoxManagedUi* ConstructInfoBoxUi(ter.fld.InfoBoxManagedUi* self, ter.fld.InfoBoxManagedUi* other)
    {
        Module1.avi((ter.fld.TerManagedUi*)self, (ter.fld.TerManagedUi*)other);
        return self;
    }

    /// <summary>
    /// Copy assignment goes through the same bpf helper as the base type.
    /// </summary>
    internal static unsafe ter.fld.InfoBoxManagedUi* CopyInfoBoxUi(ter.fld.InfoBoxManagedUi* self, ter.fld.InfoBoxManagedUi* other)
    {
        Module1.bpf((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// Move assignment goes through the same axq helper as the base type.
    /// </summary>
    internal static unsafe ter.fld.InfoBoxManagedUi* MoveInfoBoxUi(ter.fld.InfoBoxManagedUi* self, ter.fld.InfoBoxManagedUi* other)
    {
        Module1.axq((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// Copy construction through the base view, as for the info box.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ter.fld.RegisterBoxManagedUi* ConstructRegisterBoxUi(ter.fld.RegisterBoxManagedUi* self, ter.fld.RegisterBoxManagedUi* other)
    {
        Module1.avi((ter.fld.TerManagedUi*)self, (ter.fld.TerManagedUi*)other);
        return self;
    }

    internal static unsafe ter.fld.RegisterBoxManagedUi* CopyRegisterBoxUi(ter.fld.RegisterBoxManagedUi* self, ter.fld.RegisterBoxManagedUi* other)
    {
        Module1.bpf((std.fn*)self, (std.fn*)other);
        return self;
    }

    internal static unsafe ter.fld.RegisterBoxManagedUi* MoveRegisterBoxUi(ter.fld.RegisterBoxManagedUi* self, ter.fld.RegisterBoxManagedUi* other)
    {
        Module1.axq((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// Copy construction through the base view, as for the info box.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ter.fld.SettingsManagedUi* ConstructSettingsUi(ter.fld.SettingsManagedUi* self, ter.fld.SettingsManagedUi* other)
    {
        Module1.avi((ter.fld.TerManagedUi*)self, (ter.fld.TerManagedUi*)other);
        return self;
    }

    internal static unsafe ter.fld.SettingsManagedUi* CopySettingsUi(ter.fld.SettingsManagedUi* self, ter.fld.SettingsManagedUi* other)
    {
        Module1.bpf((std.fn*)self, (std.fn*)other);
        return self;
    }

    internal static unsafe ter.fld.SettingsManagedUi* MoveSettingsUi(ter.fld.SettingsManagedUi* self, ter.fld.SettingsManagedUi* other)
    {
        Module1.axq((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// Copy construction through the base view, as for the info box.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ter.fld.MapAreasManagedUi* ConstructMapAreasUi(ter.fld.MapAreasManagedUi* self, ter.fld.MapAreasManagedUi* other)
    {
        Module1.avi((ter.fld.TerManagedUi*)self, (ter.fld.TerManagedUi*)other);
        return self;
    }

    internal static unsafe ter.fld.MapAreasManagedUi* CopyMapAreasUi(ter.fld.MapAreasManagedUi* self, ter.fld.MapAreasManagedUi* other)
    {
        Module1.bpf((std.fn*)self, (std.fn*)other);
        return self;
    }

    internal static unsafe ter.fld.MapAreasManagedUi* MoveMapAreasUi(ter.fld.MapAreasManagedUi* self, ter.fld.MapAreasManagedUi* other)
    {
        Module1.axq((std.fn*)self, (std.fn*)other);
        return self;
    }

    /// <summary>
    /// A dummy type with nothing to set up; self is returned.
    /// </summary>
    internal static unsafe std._Nontrivial_dummy_type* ConstructDummy(std._Nontrivial_dummy_type* self)
    {
        return self;
    }

    /// <summary>
    /// The UI is valid only when the wrapper pointer is nonzero and its handle target is non-null;
    /// the handle read is skipped for a zero pointer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsManagedUiValid(ter.fld.TerManagedUi* self)
    {
        ulong wrapper = (ulong)(*(long*)self);
        return wrapper != 0L && Module1.GetManagedUiTarget((msclr.fv*)wrapper) != null;
    }

    /// <summary>
    /// Calls StopUI on the managed UI. It returns true only when the call completes, and false when
    /// the UI is not valid or anything throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StopManagedUi(ter.fld.TerManagedUi* self)
    {
        try
        {
            // Without this check a zero wrapper pointer would be dereferenced below.
            if (Module1.IsManagedUiValid(self))
            {
                ter.fld.TerManagedUiWrapper* wrapper = (ter.fld.TerManagedUiWrapper*)*(long*)self;
                Module1.GetManagedUi((msclr.fv*)wrapper).StopUI();
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// Converts data to a managed string and passes it to UpdateUI; it returns true on success and
    /// false when the UI is not valid or a step throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UpdateManagedUi(ter.fld.TerManagedUi* self, std.be* data)
    {
        try
        {
            if (Module1.IsManagedUiValid(self))
            {
                ter.fld.TerManagedUiWrapper* wrapper = (ter.fld.TerManagedUiWrapper*)*(long*)self;
                GalleTraCommon.ITerManagedUI managedUi = Module1.GetManagedUi((msclr.fv*)wrapper);
                // The conversion happens before UpdateUI, so an exception during conversion means
                // UpdateUI is never called.
                string value = Module1.amk(data);
                managedUi.UpdateUI(value);
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    internal static unsafe std.fn* ForwardManagedUiPtr(std.fn* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the UI wrapper address without a zero check; HasManagedUiWrapper is the check.
    /// </summary>
    internal static unsafe ter.fld.TerManagedUiWrapper* GetManagedUiWrapper(std.fn* self)
    {
        return (ter.fld.TerManagedUiWrapper*)*(long*)self;
    }

    internal static unsafe std.ai* ForwardCameraProviderPtr(std.ai* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Move construction of the provider holder: the pointer moves from _Right to self and _Right
    /// is zeroed, leaving a single owner.
    /// </summary>
    internal static unsafe std.ai* MoveCameraProviderPtr(std.ai* self, std.ai* _Right)
    {
        ter.fld.ITerCameraProvider* provider = (ter.fld.ITerCameraProvider*)*(long*)_Right;
        *(long*)_Right = 0L;
        *(long*)self = (long)provider;
        return self;
    }

    internal static unsafe std.fl* ForwardUiCallbackPtr(std.fl* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Move construction of the UI callback holder: the same transfer as for the provider, with
    /// _Right zeroed.
    /// </summary>
    internal static unsafe std.fl* MoveUiCallbackPtr(std.fl* self, std.fl* _Right)
    {
        ter.fld.ITerManagedUiCallback* callback = (ter.fld.ITerManagedUiCallback*)*(long*)_Right;
        *(long*)_Right = 0L;
        *(long*)self = (long)callback;
        return self;
    }

    /// <summary>
    /// Turns the stored handle value into a GCHandle and casts its Target to the UI interface.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraCommon.ITerManagedUI GetManagedUi(msclr.fv* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraCommon.ITerManagedUI)handle.Target;
    }

    /// <summary>
    /// Same body as GetManagedUi; IsManagedUiValid uses it to test for a null target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraCommon.ITerManagedUI GetManagedUiTarget(msclr.fv* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraCommon.ITerManagedUI)handle.Target;
    }

    /// <summary>
    /// True when the holder's pointer is nonzero. The byte result is turned into a bool and then
    /// marshalled as one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasCameraProvider(std.ai* self)
    {
        byte result;
        if (*(long*)self == 0L)
        {
            result = 0;
            return result != 0;
        }
        result = 1;
        return result != 0;
    }

    /// <summary>
    /// Returns the held UI callback pointer and zeroes the holder, so the holder no longer owns it.
    /// </summary>
    internal static unsafe ter.fld.ITerManagedUiCallback* ReleaseUiCallback(std.fl* self)
    {
        long callback = *(long*)self;
        *(long*)self = 0L;
        return (ter.fld.ITerManagedUiCallback*)callback;
    }

    /// <summary>
    /// True when the UI wrapper pointer is nonzero; the handle is not checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasManagedUiWrapper(std.fn* self)
    {
        return *(long*)self != 0L;
    }

    internal static unsafe a.fm* ForwardUiArgument(a.fm* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.cq* ForwardProviderDeleter(std.cq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the provider pair: the tag and the deleter argument are ignored, and only the pointer
    /// at target is copied.
    /// </summary>
    internal static unsafe std.cp* ConstructProviderPair(std.cp* self, std._One_then_variadic_args_t tag, std.cq* _Val1, ter.fld.ITerCameraProvider** target)
    {
        *(long*)self = *(long*)target;
        return self;
    }

    internal static unsafe std.fy* ForwardUiCallbackDeleter(std.fy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the UI callback pair the same way: only the pointer is copied.
    /// </summary>
    internal static unsafe std.fz* ConstructUiCallbackPair(std.fz* self, std._One_then_variadic_args_t tag, std.fy* _Val1, ter.fld.ITerManagedUiCallback** target)
    {
        *(long*)self = *(long*)target;
        return self;
    }

    internal static unsafe GalleTraCommon.GalleTraInfoBoxManagedUI* ForwardInfoBoxUi(GalleTraCommon.GalleTraInfoBoxManagedUI* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ter.fld.TerManagedUiWrapper* ForwardManagedUiWrapper(ter.fld.TerManagedUiWrapper* _Val)
    {
        return _Val;
    }

    internal static unsafe GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI* ForwardRegisterBoxUi(GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI* _Arg)
    {
        return _Arg;
    }

    internal static unsafe GalleTraSettingsManagedUI.GalleTraSettingsManagedUI* ForwardSettingsUi(GalleTraSettingsManagedUI.GalleTraSettingsManagedUI* _Arg)
    {
        return _Arg;
    }

    internal static unsafe GalleTraCommon.GalleTraMapAreasManagedUI* ForwardMapAreasUi(GalleTraCommon.GalleTraMapAreasManagedUI* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *_New_val and returns the previous UI callback pointer, whose ownership passes to the
    /// caller.
    /// </summary>
    internal static unsafe ter.fld.ITerManagedUiCallback* ExchangeUiCallback(ter.fld.ITerManagedUiCallback** _Val, void** _New_val)
    {
        long previous = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (ter.fld.ITerManagedUiCallback*)previous;
    }

    /// <summary>
    /// The deleter shares the pair's address, so the pointer is reinterpreted.
    /// </summary>
    internal static unsafe std.fy* GetUiCallbackPairDeleter(std.fz* self)
    {
        return (std.fy*)self;
    }

    /// <summary>
    /// The provider holder's deleter shares its address, so the pointer is reinterpreted.
    /// </summary>
    internal static unsafe std.cq* GetProviderPtrDeleter(std.ai* self)
    {
        return (std.cq*)self;
    }

    /// <summary>
    /// The UI callback holder's deleter shares its address, so the pointer is reinterpreted.
    /// </summary>
    internal static unsafe std.fy* GetUiCallbackDeleter(std.fl* self)
    {
        return (std.fy*)self;
    }

    /// <summary>
    /// Reads the UI wrapper address from the first 8 bytes.
    /// </summary>
    internal static unsafe ter.fld.TerManagedUiWrapper* GetManagedUiWrapperPointer(std.fo* self)
    {
        return (ter.fld.TerManagedUiWrapper*)*(long*)self;
    }

    /// <summary>
    /// Swaps two UI holders by viewing them as std.fo and calling azp.
    /// </summary>
    internal static unsafe void SwapManagedUi(std.fn* self, std.fn* _Other)
    {
        Module1.azp((std.fo*)self, (std.fo*)_Other);
    }

    /// <summary>
    /// Returns the length unchanged.
    /// </summary>
    internal static ulong GetLength(ulong _Len)
    {
        return _Len;
    }

    internal static unsafe ter.fld.ITerCameraProvider** ForwardProviderPointer(ter.fld.ITerCameraProvider** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ter.fld.ITerManagedUiCallback** ForwardUiCallbackPointer(ter.fld.ITerManagedUiCallback** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the info-box UI read from self and stores its value in the
    /// wrapper slot. The three constructors that follow do the same for the other UI kinds, so one
    /// wrapper type serves all four.
    /// </summary>
    internal static unsafe void ConstructInfoBoxWrapper(ter.fld.TerManagedUiWrapper* _Obj, GalleTraCommon.GalleTraInfoBoxManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    internal static unsafe void ConstructRegisterBoxWrapper(ter.fld.TerManagedUiWrapper* _Obj, GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    internal static unsafe void ConstructSettingsWrapper(ter.fld.TerManagedUiWrapper* _Obj, GalleTraSettingsManagedUI.GalleTraSettingsManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    internal static unsafe void ConstructMapAreasWrapper(ter.fld.TerManagedUiWrapper* _Obj, GalleTraCommon.GalleTraMapAreasManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    /// <summary>
    /// Destructor of the UI wrapper: frees the handle and zeroes the slot.
    /// </summary>
    internal static unsafe void DestroyManagedUiWrapper(ter.fld.TerManagedUiWrapper* _Obj)
    {
        Module1.FreeManagedUiHandle((msclr.fv*)_Obj);
    }

    /// <summary>
    /// Same work as DestroyManagedUiWrapper.
    /// </summary>
    internal static unsafe void DisposeManagedUiWrapper(ter.fld.TerManagedUiWrapper* self)
    {
        Module1.FreeManagedUiHandle((msclr.fv*)self);
    }

    /// <summary>
    /// Deleting destructor: the handle is always freed, and the 8-byte wrapper too when bit 0 of
    /// flags is set. The returned self must not be used after a delete.
    /// </summary>
    internal static unsafe void* DeleteManagedUiWrapper(ter.fld.TerManagedUiWrapper* self, uint flags)
    {
        Module1.FreeManagedUiHandle((msclr.fv*)self);
        if ((flags & 1u) != 0u)
        {
            Module1.delete(self, 8uL);
        }
        return self;
    }

    /// <summary>
    /// Placement variants for the four UI kinds: each allocates the handle, stores it at _Location
    /// and returns _Location.
    /// </summary>
    internal static unsafe ter.fld.TerManagedUiWrapper* PlaceInfoBoxWrapper(ter.fld.TerManagedUiWrapper* _Location, GalleTraCommon.GalleTraInfoBoxManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    internal static unsafe ter.fld.TerManagedUiWrapper* PlaceRegisterBoxWrapper(ter.fld.TerManagedUiWrapper* _Location, GalleTraRegisterBoxManagedUI.GalleTraRegisterBoxManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    internal static unsafe ter.fld.TerManagedUiWrapper* PlaceSettingsWrapper(ter.fld.TerManagedUiWrapper* _Location, GalleTraSettingsManagedUI.GalleTraSettingsManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    internal static unsafe ter.fld.TerManagedUiWrapper* PlaceMapAreasWrapper(ter.fld.TerManagedUiWrapper* _Location, GalleTraCommon.GalleTraMapAreasManagedUI* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    internal static unsafe std.be* ForwardString(std.be* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps two UI wrapper pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapManagedUiWrappers(ter.fld.TerManagedUiWrapper** _Left, ter.fld.TerManagedUiWrapper** _Right)
    {
        ter.fld.TerManagedUiWrapper* left = *_Left;
        *_Left = *_Right;
        *_Right = left;
    }

    /// <summary>
    /// Frees the UI's GCHandle and zeroes the slot, so IsManagedUiValid reports false afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeManagedUiHandle(msclr.fv* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the given UI and stores its value in the slot, overwriting
    /// what was there.
    /// </summary>
    internal static unsafe msclr.fv* AllocManagedUiHandle(msclr.fv* self, GalleTraCommon.ITerManagedUI target)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    internal static unsafe ter.fld.TerManagedUiWrapper** ForwardManagedUiWrapperPointer(ter.fld.TerManagedUiWrapper** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Placement new: returns _Where and allocates nothing.
    /// </summary>
    internal static unsafe void* @new(ulong size, void* _Where, j.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Copy assignment for the zip archive through bpj on the std.gm view; self is returned.
    /// </summary>
    internal static unsafe ter.fld.TerZipArchive* CopyZipArchive(ter.fld.TerZipArchive* self, ter.fld.TerZipArchive* other)
    {
        Module1.bpj((std.gm*)self, (std.gm*)other);
        return self;
    }

    /// <summary>
    /// Move assignment through bbc; self is returned.
    /// </summary>
    internal static unsafe ter.fld.TerZipArchive* MoveZipArchive(ter.fld.TerZipArchive* self, ter.fld.TerZipArchive* other)
    {
        Module1.bbc((std.gm*)self, (std.gm*)other);
        return self;
    }

    /// <summary>
    /// The archive is valid only if the wrapper pointer is nonzero and its handle target is
    /// non-null; the handle read is skipped for a zero pointer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsZipArchiveValid(ter.fld.TerZipArchive* self)
    {
        ulong wrapper = (ulong)(*(long*)self);
        return wrapper != 0L && Module1.GetZipArchiveTarget((msclr.gp*)wrapper) != null;
    }

    /// <summary>
    /// Opens the archive at the given path with openMode passed through unchanged. It returns true
    /// only when Open completes, and false when the archive is not valid or anything throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool OpenZipArchive(ter.fld.TerZipArchive* self, std.be* archiveAbsolutePath, int openMode)
    {
        try
        {
            if (Module1.IsZipArchiveValid(self))
            {
                ter.fld.TerZipArchiveWrapper* wrapper = (ter.fld.TerZipArchiveWrapper*)*(long*)self;
                GalleTraZipArchive.TerZipArchive archive = Module1.GetZipArchive((msclr.gp*)wrapper);
                // The path is converted before Open, so a conversion failure never reaches the
                // archive.
                string path = Module1.amk(archiveAbsolutePath);
                archive.Open(path, openMode);
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// Adds a file on disk to the archive under entryName; it returns true on success and false
    /// when the archive is not valid or a step throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AddZipFile(ter.fld.TerZipArchive* self, std.be* absolutePath, std.be* entryName)
    {
        try
        {
            if (Module1.IsZipArchiveValid(self))
            {
                ter.fld.TerZipArchiveWrapper* wrapper = (ter.fld.TerZipArchiveWrapper*)*(long*)self;
                GalleTraZipArchive.TerZipArchive archive = Module1.GetZipArchive((msclr.gp*)wrapper);
                string entry = Module1.amk(entryName);
                string path = Module1.amk(absolutePath);
                // Argument order is path first, then entry name, the reverse of the native
                // parameter order.
                archive.AddFile(path, entry);
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// Closes the archive; it returns true only when Close completes, and false when the archive is
    /// not valid or Close throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CloseZipArchive(ter.fld.TerZipArchive* self)
    {
        try
        {
            if (Module1.IsZipArchiveValid(self))
            {
                ter.fld.TerZipArchiveWrapper* wrapper = (ter.fld.TerZipArchiveWrapper*)*(long*)self;
                Module1.GetZipArchive((msclr.gp*)wrapper).Close();
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// Extracts one entry to a destination path. The overwrite flag arrives as one byte and is
    /// passed through as a bool; the result is true on success and false when the archive is not
    /// valid or a step throws.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ExtractZipEntry(ter.fld.TerZipArchive* self, std.be* entryName, std.be* destinationAbsolutePath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool overwrite)
    {
        try
        {
            if (Module1.IsZipArchiveValid(self))
            {
                ter.fld.TerZipArchiveWrapper* wrapper = (ter.fld.TerZipArchiveWrapper*)*(long*)self;
                GalleTraZipArchive.TerZipArchive archive = Module1.GetZipArchive((msclr.gp*)wrapper);
                string destination = Module1.amk(destinationAbsolutePath);
                string entry = Module1.amk(entryName);
                // The entry goes first and the destination second, the reverse of the order in
                // which they were converted.
                archive.ExtractEntryToFile(entry, destination, overwrite);
                return true;
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    internal static unsafe std.gm* ForwardZipArchivePtr(std.gm* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the zip wrapper address without a zero check; HasZipArchiveWrapper is the check.
    /// </summary>
    internal static unsafe ter.fld.TerZipArchiveWrapper* GetZipArchiveWrapper(std.gm* self)
    {
        return (ter.fld.TerZipArchiveWrapper*)*(long*)self;
    }

    /// <summary>
    /// Turns the stored handle value into a GCHandle and casts its Target to the archive type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraZipArchive.TerZipArchive GetZipArchive(msclr.gp* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraZipArchive.TerZipArchive)handle.Target;
    }

    /// <summary>
    /// Same body as GetZipArchive; IsZipArchiveValid uses it to test for a null target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe GalleTraZipArchive.TerZipArchive GetZipArchiveTarget(msclr.gp* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (GalleTraZipArchive.TerZipArchive)handle.Target;
    }

    /// <summary>
    /// True when the wrapper pointer is nonzero; the handle is not checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasZipArchiveWrapper(std.gm* self)
    {
        return *(long*)self != 0L;
    }

    internal static unsafe GalleTraZipArchive.TerZipArchive* ForwardZipArchive(GalleTraZipArchive.TerZipArchive* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ter.fld.TerZipArchiveWrapper* ForwardZipWrapper(ter.fld.TerZipArchiveWrapper* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the zip wrapper address from the first 8 bytes.
    /// </summary>
    internal static unsafe ter.fld.TerZipArchiveWrapper* GetZipWrapperPointer(std.gn* self)
    {
        return (ter.fld.TerZipArchiveWrapper*)*(long*)self;
    }

    /// <summary>
    /// Swaps two archive holders by viewing them as std.gn and calling bbv.
    /// </summary>
    internal static unsafe void SwapZipArchive(std.gm* self, std.gm* _Other)
    {
        Module1.bbv((std.gn*)self, (std.gn*)_Other);
    }

    /// <summary>
    /// Allocates a normal GCHandle for the archive read from self and stores its value in the
    /// wrapper slot, keeping the archive alive until the handle is freed.
    /// </summary>
    internal static unsafe void ConstructZipWrapper(ter.fld.TerZipArchiveWrapper* _Obj, GalleTraZipArchive.TerZipArchive* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Obj = (long)value.ToPointer();
    }

    /// <summary>
    /// Destructor of the zip wrapper: frees the handle and zeroes the slot.
    /// </summary>
    internal static unsafe void DestroyZipWrapper(ter.fld.TerZipArchiveWrapper* _Obj)
    {
        Module1.FreeZipArchiveHandle((msclr.gp*)_Obj);
    }

    /// <summary>
    /// Same work as DestroyZipWrapper.
    /// </summary>
    internal static unsafe void DisposeZipWrapper(ter.fld.TerZipArchiveWrapper* self)
    {
        Module1.FreeZipArchiveHandle((msclr.gp*)self);
    }

    /// <summary>
    /// Deleting destructor: the handle is always freed, and the 8-byte wrapper too when bit 0 of
    /// flags is set. The returned self must not be used after a delete.
    /// </summary>
    internal static unsafe void* DeleteZipWrapper(ter.fld.TerZipArchiveWrapper* self, uint flags)
    {
        Module1.FreeZipArchiveHandle((msclr.gp*)self);
        if ((flags & 1u) != 0u)
        {
            Module1.delete(self, 8uL);
        }
        return self;
    }

    /// <summary>
    /// Placement variant of ConstructZipWrapper that returns _Location.
    /// </summary>
    internal static unsafe ter.fld.TerZipArchiveWrapper* PlaceZipWrapper(ter.fld.TerZipArchiveWrapper* _Location, GalleTraZipArchive.TerZipArchive* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(*(object*)self);
        *(long*)_Location = (long)value.ToPointer();
        return _Location;
    }

    /// <summary>
    /// Swaps two zip wrapper pointers through a temporary.
    /// </summary>
    internal static unsafe void SwapZipWrappers(ter.fld.TerZipArchiveWrapper** _Left, ter.fld.TerZipArchiveWrapper** _Right)
    {
        ter.fld.TerZipArchiveWrapper* left = *_Left;
        *_Left = *_Right;
        *_Right = left;
    }

    /// <summary>
    /// Frees the archive's GCHandle and zeroes the slot, so IsZipArchiveValid reports false
    /// afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeZipArchiveHandle(msclr.gp* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the given archive and stores its value in the slot,
    /// overwriting what was there.
    /// </summary>
    internal static unsafe msclr.gp* AllocZipArchiveHandle(msclr.gp* self, GalleTraZipArchive.TerZipArchive target)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    internal static unsafe ter.fld.TerZipArchiveWrapper** ForwardZipWrapperPointer(ter.fld.TerZipArchiveWrapper** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reports a second failure that happened while cleaning up after the first; both exceptions go
    /// into the thrown exception, so neither is lost.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Throws a load failure carrying only a message.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Throws a load failure whose message comes from the error-message handle and whose inner
    /// exception is the original cause.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the uninitializer list; RegisterUnloadEvents uses it to hook
    /// DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Returns true only when __scrt_native_dllmain_reason is neither 0 nor 1. Example: 0 gives
    /// false, 1 gives false, and 2 gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint reason = Module1.__scrt_native_dllmain_reason;
        if (reason != 0u)
        {
            if (reason != 1u)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The cookie is ignored and the result is always 0; the KeepAlive call is the only other
    /// effect.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        System.GC.KeepAlive(2147483647);
        return 0;
    }

    /// <summary>
    /// True in either of two cases: bck() holds and ahi is false, or bcl() holds, aho is false and
    /// native startup is still uninitialized. The &amp;&amp; conditions short-circuit, so bcl() is
    /// called only when the first case fails.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldInitializeNative()
    {
        return (Module1.bck() && !Module1.ahi) || (Module1.bcl() && !Module1.aho && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    /// <summary>
    /// Returns the ahg flag unchanged.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GetInitializedFlag()
    {
        return Module1.ahg;
    }

    /// <summary>
    /// Setting 0 here disables DomainUnload, which acts only while moduleInitialized is nonzero.
    /// </summary>
    internal static void ResetInitialized()
    {
        Module1.moduleInitialized = 0;
    }

    /// <summary>
    /// Setting 0 here lets the next DomainUnload win the Exchange and run the teardown again.
    /// </summary>
    internal static void ResetUninitialized()
    {
        Module1.moduleUninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        Module1.isDefaultDomain = false;
    }

    internal static void ResetPerProcessProgress()
    {
        Module1.perProcessProgress = b.Progress.NotStarted;
    }

    internal static void ResetVtablesProgress()
    {
        Module1.vtablesProgress = b.Progress.NotStarted;
    }

    internal static void ResetPerAppDomainProgress()
    {
        Module1.perAppDomainProgress = b.Progress.NotStarted;
    }

    internal static void ResetNativeProgress()
    {
        Module1.nativeProgress = b.Progress.NotStarted;
    }

    /// <summary>
    /// Sets the error message for this stage before calling bco, so a failure inside bco is
    /// reported with this message by Initialize.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* self)
    {
        Module1.SetErrorMessage((hf*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.bco();
    }

    /// <summary>
    /// Sets the stage message first, then registers DomainUnload with the uninitializer, so a
    /// failed registration reports this stage.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* self)
    {
        Module1.SetErrorMessage((hf*)self, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterModuleUninitializer(new System.EventHandler(Module1.DomainUnload));
    }

    /// <summary>
    /// Runs the app exit callbacks by calling _app_exit_callback.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void RunAppExitCallbacks()
    {
        Module1._app_exit_callback();
    }

    /// <summary>
    /// Native shutdown step: it runs _exit_callback, clears ahi, and clears aho at the end. The
    /// cookie is ignored and the result is always 0.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int ExitNative(void* cookie)
    {
        Module1._exit_callback();
        Module1.ahi = false;
        // _cexit and the startup-state reset happen only while ahl is set, and ahl is cleared
        // afterwards, so a second call skips them.
        if (Module1.ahl)
        {
            Module1._cexit();
            // Returning the state to uninitialized is part of the condition ShouldInitializeNative
            // tests.
            Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            Module1.ahl = false;
        }
        Module1.aho = false;
        return 0;
    }

    /// <summary>
    /// Unload handler registered by RegisterUnloadEvents. It does its work only after
    /// initialization and at most once, even when several threads raise the event.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object sender, System.EventArgs e)
    {
        // The && skips the Exchange while moduleInitialized is 0, so an early event does not use
        // up the once-only flag. Of the callers that reach the Exchange, only the one that gets
        // back 0 goes on.
        if (Module1.moduleInitialized != 0 && System.Threading.Interlocked.Exchange(ref Module1.moduleUninitialized, 1) == 0)
        {
            // The decrement undoes the increment Initialize made. Its result is taken before the
            // callbacks run, so the decision to call bdf depends on the count at this moment.
            bool lastReference = System.Threading.Interlocked.Decrement(ref Module1.ahj) == 0;
            Module1.RunAppExitCallbacks();
            // Only the caller that brought the count to 0 calls bdf; earlier unloads run only
            // their own callbacks.
            if (lastReference)
            {
                Module1.bdf();
            }
        }
    }

    /// <summary>
    /// Undoes a counted Initialize after a failure. It decrements ahj, runs the exit callbacks and
    /// calls bdf when the count reaches 0. A failure here is rethrown together with the original
    /// exception, so both stay visible.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void Cleanup(b.LanguageSupport* self, System.Exception innerException)
    {
        try
        {
            // Same decrement-then-callbacks order as DomainUnload, so bdf again runs only for the
            // last reference.
            bool lastReference = System.Threading.Interlocked.Decrement(ref Module1.ahj) == 0;
            Module1.RunAppExitCallbacks();
            if (lastReference)
            {
                Module1.bdf();
            }
        }
        catch (System.Exception nestedException)
        {
            Module1.ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }

    /// <summary>
    /// Allocates the error-message handle that SetErrorMessage, GetErrorMessage and
    /// FreeErrorMessage all use, so construction must come before any of them.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* self)
    {
        Module1.AllocErrorMessage((hf*)self);
        return self;
    }

    /// <summary>
    /// Frees the error-message handle; after this the slot is 0 and the message methods must not be
    /// called.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* self)
    {
        Module1.FreeErrorMessage((hf*)self);
    }

    /// <summary>
    /// Counts the module in ahj, then runs bdc. On failure it undoes the count through Cleanup and
    /// throws a load exception with the most recently set stage message and the cause as inner
    /// exception.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Initialize(b.LanguageSupport* self)
    {
        // Records whether the increment happened, so the catch undoes the count only when there is
        // a count to undo.
        bool counted = false;
        // PrepareConstrainedRegions before a try marks the finally below as a constrained region,
        // so the increment and the flag are not split by a thread abort.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Default message, used unless a later stage replaces it before failing.
            Module1.SetErrorMessage((hf*)self, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // Inside the finally, the increment and setting counted always happen together;
                // without that, Cleanup could decrement a count that was never raised.
                System.Threading.Interlocked.Increment(ref Module1.ahj);
                counted = true;
            }
            // bdc can replace the message through the stage methods, such as
            // InitializeDefaultAppDomain and RegisterUnloadEvents, so the message thrown below
            // names the stage that failed.
            Module1.bdc(self);
        }
        catch (System.Exception innerException)
        {
            // When counted is false the increment never ran, and calling Cleanup would push ahj
            // below its true value.
            if (counted)
            {
                Module1.Cleanup(self, innerException);
            }
            // Cleanup may throw first with a nested exception; otherwise this throw carries the
            // stage message and the original cause.
            Module1.ThrowModuleLoadException(Module1.GetErrorMessage((hf*)self), innerException);
        }
    }

    /// <summary>
    /// Reads the message through the handle; before any SetErrorMessage call the target is the null
    /// from AllocErrorMessage.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(hf* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        return (string)handle.Target;
    }

    /// <summary>
    /// Replaces the handle's target in place without allocating a new handle, so stages can change
    /// the message repeatedly; returns self.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe hf* SetErrorMessage(hf* self, string message)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Target = message;
        return self;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeErrorMessage(hf* self)
    {
        System.IntPtr value = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target; SetErrorMessage later fills the target.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe hf* AllocErrorMessage(hf* self)
    {
        System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from lockHandle and returns it boxed. The ValueType return type allows
    /// null, which is returned when no handle value is stored.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetLockHandle()
    {
        if (Module1.lockHandle != null)
        {
            System.IntPtr source = new System.IntPtr(Module1.lockHandle);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(source);
        }
        return null;
    }

    /// <summary>
    /// Sets lockHandle to null before passing the new lock object to bdr.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void CreateLock(object value)
    {
        Module1.lockHandle = null;
        Module1.bdr(value);
    }

    /// <summary>
    /// The lock exists when bds() returns a non-null object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return Module1.bds() != null;
    }

    /// <summary>
    /// Adds one reference, creating the lock on first use. Example: the first call creates the
    /// lock, sets the count to 0 and then to 1; a second call only raises it to 2.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void AddLockRef()
    {
        // The count restarts at 0 only when a new lock object is made, so earlier references are
        // not carried over to the new lock.
        if (!Module1.IsLockCreated())
        {
            Module1.CreateLock(new object());
            Module1.lockRefCount = 0;
        }
        Module1.lockRefCount++;
    }

    /// <summary>
    /// Drops one reference; at 0 it calls bdt. With two references, the first release leaves 1 and
    /// nothing else happens, and the second reaches 0 and calls bdt.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void RemoveLockRef()
    {
        Module1.lockRefCount--;
        if (Module1.lockRefCount == 0)
        {
            Module1.bdt();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object from bds() blocks until this thread owns the lock; each call
    /// must be paired with ExitLock on the same thread.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterLock()
    {
        System.Threading.Monitor.Enter(Module1.bds());
    }

    /// <summary>
    /// Monitor.Exit on the same object; the calling thread must own the lock or Monitor throws.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitLock()
    {
        System.Threading.Monitor.Exit(Module1.bds());
    }

    /// <summary>
    /// Enters the lock only when it exists and returns whether it did; when the lock exists it
    /// still blocks like EnterLock.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (Module1.IsLockCreated())
        {
            Module1.EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Exits the lock only when it exists and returns whether it did.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (Module1.IsLockCreated())
        {
            Module1.ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference and reports whether the lock now exists; the _initatexit methods build
    /// their lists only when it does.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Security.SecurityCritical]
    internal static bool InitializeLock()
    {
        Module1.AddLockRef();
        return Module1.IsLockCreated();
    }

    /// <summary>
    /// Gives back one reference taken by InitializeLock.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseLock()
    {
        Module1.RemoveLockRef();
    }

    /// <summary>
    /// Sets up the exit list that aji, ajm and ajj describe: a 256-byte buffer with 32 slots, begin
    /// and end equal so the list starts empty. It returns 1 on success and 0 when the lock could
    /// not be set up.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        // Comparing with a true local is a plain check that the lock exists after the reference
        // was added.
        if (Module1.InitializeLock() == expected)
        {
            // 256 bytes hold 32 function pointers of 8 bytes each, matching the size stored below.
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            // The buffer address is stored only in encoded form, and the end pointer copies that
            // encoded value.
            Module1.aji = (delegate*<void>*)Module1.EncodePointer(buffer.ToPointer());
            Module1.ajm = Module1.aji;
            // Size in entries, not bytes: 32 slots of 8 bytes.
            Module1.ajj = 32uL;
            // Success is reported only when the lock exists and the list was created.
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// App-domain twin of _initatexit_m, filling the __onexit*_app_domain fields with the same
    /// 256-byte, 32-slot layout.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        bool expected = true;
        if (Module1.InitializeLock() == expected)
        {
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(buffer.ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32uL;
        }
        // Unlike _initatexit_m this always returns 1, even when the lock was not set up and the
        // list fields were left unchanged.
        return 1;
    }

    /// <summary>
    /// Handle of the module that contains the ThisModule type, used to resolve method tokens within
    /// it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer value as a metadata token, resolves it to a method in this
    /// module and returns that method's native entry point as a callable function pointer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        System.ModuleHandle module = Module1.GetModuleHandle();
        // The value is narrowed to int before resolution, so only its low 32 bits count as the
        // token.
        System.RuntimeMethodHandle method = module.ResolveMethodHandle((int)(nint)((void*)methodToken));
        System.IntPtr pointer = method.GetFunctionPointer();
        // GetFunctionPointer gives the native entry address, which is reinterpreted as an
        // unmanaged function pointer for the caller.
        return (delegate*<void*>)pointer.ToPointer();
    }
}
