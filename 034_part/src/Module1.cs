/*
 * Provides low-level helpers over native memory for vectors of comment, topic and project actions,
 * strings and bytes, for linked lists, and for owned interface pointers used by the REST protocol
 * code. Most wrappers read or write the pointer stored at the start of a struct, so handles,
 * iterators, holders and owners are treated as one pointer slot, and allocator accessors return
 * the container's own address. Storage requests go through Buy, which checks MaxSize before
 * BuyRaw, and Allocate, which turns a count into bytes and then returns null or calls
 * AllocateAligned or @new depending on that size. Destroy overloads release owned objects through
 * reset or tidy routines, and tidy guards do nothing once their first word is zero. A few members
 * bridge to managed code: a GCHandle keeps the protocol module reachable, and DateTime values are
 * stored as millisecond doubles.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using weldavik.bridge.format.external.bcf.protocol.rest;
using weldavik.bridge.format.external.bcf.protocol.rest.details;
using weldavik.bridge.format.external.bcf.protocol.rest.entities;
using weldavik.bridge.format.external.bcf.protocol.rest.lambdas;
using weldavik.format.external.bcf.entities;
using weldavik.format.external.bcf.protocol;
using weldavik.format.external.bcf.protocol.rest.module;
using helpers;
using std;

internal partial class Module1
{
    /// <summary>
    /// The body of this routine is native code; PreserveSig means no HRESULT-to-exception
    /// translation is applied, and SuppressUnmanagedCodeSecurity drops the per-call security
    /// demand.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static unsafe extern void delete(void* pointer, ulong size);

    /// <summary>
    /// Every Forward, Move, Identity, Unfancy, ToAddress and Launder overload in this class returns
    /// its argument unchanged, so passing a pointer through them never copies the target or moves
    /// ownership.
    /// </summary>
    internal static unsafe ForwardedItem* Forward(ForwardedItem* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong size, void* _Where, unit1.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Empty body: destroying this interface touches no memory.
    /// </summary>
    internal static unsafe void Destroy(RestCommentInterface* self)
    {
    }

    /// <summary>
    /// The owner is reinterpreted as a RestCommentInterfacePtr, so its first field must be that
    /// pointer for ResetCommentInterface to release the right object.
    /// </summary>
    internal static unsafe void Destroy(RestCommentInterfaceOwner* self)
    {
        ResetCommentInterface((RestCommentInterfacePtr*)self);
    }

    internal static unsafe void Destroy(CommentInterface* self)
    {
    }

    /// <summary>
    /// A handle is read as a single pointer slot: the result is the RestComment address stored at
    /// offset zero, with no null check.
    /// </summary>
    internal static unsafe RestComment* Get(RestCommentHandle* self)
    {
        return *(RestComment**)self;
    }

    internal static unsafe RestTopicInterface* Get(RestTopicInterfaceHandle* self)
    {
        return *(RestTopicInterface**)self;
    }

    /// <summary>
    /// The result is marshalled as a one-byte boolean (U1), and the comparison itself comes
    /// entirely from CompareStrings.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreEqual(StdString* _Left, StdString* _Right)
    {
        return CompareStrings(_Left, _Right);
    }

    /// <summary>
    /// Same single-slot read as the other Get overloads. A null handle yields null, which HasValue
    /// below tests for.
    /// </summary>
    internal static unsafe RestCommentInterface* Get(RestCommentInterfaceHandle* self)
    {
        return *(RestCommentInterface**)self;
    }

    internal static unsafe void Destroy(RestTopicInterfaceOwner* self)
    {
        // Casts the owner to its pointer view so that ResetTopicInterface can release the held
        // topic interface.
        ResetTopicInterface((RestTopicInterfacePtr*)self);
    }

    internal static unsafe void Destroy(RestCommentInterfaceHolder* self)
    {
        // The holder shares the owner's layout, so the same ResetCommentInterface path releases
        // its comment interface.
        ResetCommentInterface((RestCommentInterfacePtr*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(RestCommentInterfaceHandle* self)
    {
        // True exactly when the stored interface pointer is non-null; nothing about the target
        // object is inspected.
        return *(RestCommentInterface**)self != null;
    }

    internal static unsafe void Destroy(CommentActionVector* self)
    {
        // All releasing of the vector's storage and elements is left to TidyCommentActions.
        TidyCommentActions(self);
    }

    internal static unsafe StdString* Assign(StdString* self, StdString* _Right)
    {
        // The self-assignment check is needed because TidyString(self) would otherwise clear the
        // very string that CopyString then reads from.
        if (self == _Right)
            return self;

        // Order matters: the old contents are tidied first, then the source is copied into the
        // emptied string.
        TidyString(self);
        CopyString(self, _Right);
        return self;
    }

    internal static unsafe RestTopicInterfaceHandle* Forward(RestTopicInterfaceHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// An iterator over comment actions is just a raw CommentAction pointer, so unwrapping and
    /// dereferencing both read that one slot.
    /// </summary>
    internal static unsafe CommentAction* UnwrapIterator(CommentActionIterator* _It)
    {
        return *(CommentAction**)_It;
    }

    internal static unsafe CommentAction* Dereference(CommentActionIterator* _It)
    {
        return *(CommentAction**)_It;
    }

    internal static unsafe RestCommentInterfaceHandle* Forward(RestCommentInterfaceHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe RestCommentHandle* Forward(RestCommentHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ForwardedValue* Forward(ForwardedValue* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ForwardedReference* Forward(ForwardedReference* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CommentActionVector* Move(CommentActionVector* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// No allocator exchange happens on swap; both allocators stay with their original containers.
    /// </summary>
    internal static unsafe void PropagateOnSwap(CommentActionAllocator* _Left, CommentActionAllocator* _Right)
    {
    }

    internal static unsafe void PropagateOnSwap(ProxyAllocator* _Left, ProxyAllocator* _Right)
    {
    }

    /// <summary>
    /// Writes the raw pointer into the first slot, overwriting any previous value without releasing
    /// it, and returns self for chaining.
    /// </summary>
    internal static unsafe RestCommentPtr* Initialize(RestCommentPtr* self, RestComment* _Ptr_)
    {
        *(RestComment**)self = _Ptr_;
        return self;
    }

    internal static unsafe RestComment* Get(RestCommentHolder* self)
    {
        return *(RestComment**)self;
    }

    /// <summary>
    /// Copying an allocator ignores _Al and returns self, because no allocator state is read or
    /// written here.
    /// </summary>
    internal static unsafe ProjectActionAllocator* CopyAllocator(ProjectActionAllocator* self, ProjectActionAllocator* _Al)
    {
        return self;
    }

    internal static unsafe ProjectActionAllocator* GetAllocator(ProjectActionVector* self)
    {
        // The allocator is taken to sit at offset zero of the vector, so its address is the
        // vector's own address reinterpreted.
        return (ProjectActionAllocator*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreNotEqual(CommentActionIterator* self, CommentActionIterator* _Right)
    {
        // Iterators compare only by the element address they hold; the owning container is never
        // consulted.
        return *(CommentAction**)self != *(CommentAction**)_Right;
    }

    internal static unsafe CommentActionAllocator* CopyAllocator(CommentActionAllocator* self, CommentActionAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// The owning pointer's first slot holds the managed object address; reading it neither
    /// transfers nor releases ownership.
    /// </summary>
    internal static unsafe RestTopicInterface* Get(RestTopicInterfacePtr* self)
    {
        return *(RestTopicInterface**)self;
    }

    internal static unsafe RestCommentInterface* Get(RestCommentInterfacePtr* self)
    {
        return *(RestCommentInterface**)self;
    }

    internal static unsafe TopicActionAllocator* CopyAllocator(TopicActionAllocator* self, TopicActionAllocator* _Al)
    {
        return self;
    }

    internal static unsafe StringAllocator* CopyAllocator(StringAllocator* self, StringAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Copy construction is delegated to ConstructHandle on the base view of both holders.
    /// </summary>
    internal static unsafe void Construct(HandlerHolder* self, HandlerHolder* _Other)
    {
        ConstructHandle((HandlerHolderBase*)self, (HandlerHolderBase*)_Other);
    }

    internal static unsafe StringAllocator* GetAllocator(StringVector* self)
    {
        return (StringAllocator*)self;
    }

    internal static unsafe TopicActionAllocator* GetAllocator(TopicActionVector* self)
    {
        return (TopicActionAllocator*)self;
    }

    internal static unsafe CommentActionAllocator* GetAllocator(CommentActionVector* self)
    {
        return (CommentActionAllocator*)self;
    }

    /// <summary>
    /// The const accessor returns the same address as GetAllocator; the two differ only in name.
    /// </summary>
    internal static unsafe CommentActionAllocator* GetConstAllocator(CommentActionVector* self)
    {
        return (CommentActionAllocator*)self;
    }

    /// <summary>
    /// The begin iterator copies the pointer stored at the vector's start, which acts as the
    /// first-element address.
    /// </summary>
    internal static unsafe CommentActionIterator* Begin(CommentActionVector* self, CommentActionIterator* result)
    {
        *(CommentAction**)result = *(CommentAction**)self;
        return result;
    }

    [SpecialName]
    internal static unsafe ProjectActionAllocator* AssignAllocator(ProjectActionAllocator* self, ProjectActionAllocator* other)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe TopicActionAllocator* AssignAllocator(TopicActionAllocator* self, TopicActionAllocator* other)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe CommentActionAllocator* AssignAllocator(CommentActionAllocator* self, CommentActionAllocator* other)
    {
        return self;
    }

    internal static unsafe void Destroy(RestCommentDeleter* self)
    {
    }

    /// <summary>
    /// No range validation is performed here; _First and _Last pass through unchecked.
    /// </summary>
    internal static unsafe void VerifyRange(CommentActionIterator* _First, CommentActionIterator* _Last)
    {
    }

    /// <summary>
    /// Stores the unwrapped pointer back into the iterator, which undoes UnwrapIterator.
    /// </summary>
    internal static unsafe void SeekWrapped(CommentActionIterator* _It, CommentAction** _UIt)
    {
        *(CommentAction**)_It = *(CommentAction**)_UIt;
    }

    internal static unsafe ProjectActionAllocator* Forward(ProjectActionAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ProjectAction** Forward(ProjectAction** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads one level through the double pointer, which gives the element address the iterator
    /// holds.
    /// </summary>
    internal static unsafe ProjectAction* UnwrapIterator(ProjectAction** _It)
    {
        return *(ProjectAction**)_It;
    }

    internal static unsafe ProjectAction* Load(ProjectAction** _Val)
    {
        return *(ProjectAction**)_Val;
    }

    internal static unsafe StringAllocator* Forward(StringAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe StdString** Forward(StdString** _Arg)
    {
        return _Arg;
    }

    internal static unsafe StdString* UnwrapIterator(StdString** _It)
    {
        return *(StdString**)_It;
    }

    internal static unsafe TopicActionAllocator* Forward(TopicActionAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe TopicAction** Forward(TopicAction** _Arg)
    {
        return _Arg;
    }

    internal static unsafe TopicAction* UnwrapIterator(TopicAction** _It)
    {
        return *(TopicAction**)_It;
    }

    internal static unsafe TopicAction* Load(TopicAction** _Val)
    {
        return *(TopicAction**)_Val;
    }

    internal static unsafe CommentAction** Forward(CommentAction** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CommentAction* UnwrapIterator(CommentAction** _It)
    {
        return *(CommentAction**)_It;
    }

    internal static unsafe CommentAction* Load(CommentAction** _Val)
    {
        return *(CommentAction**)_Val;
    }

    /// <summary>
    /// The result is whatever CopyNUnchecked returns for copying _Count elements from _First to
    /// _Dest.
    /// </summary>
    internal static unsafe CommentAction* CopyN(CommentAction* _First, ulong _Count, CommentAction* _Dest)
    {
        return CopyNUnchecked(_First, _Count, _Dest);
    }

    /// <summary>
    /// No per-element teardown is done, so each element in [_First, _Last) is left as it is in
    /// memory.
    /// </summary>
    internal static unsafe void DestroyRange(CommentAction* _First, CommentAction* _Last, CommentActionAllocator* _Al)
    {
    }

    internal static unsafe CommentActionAllocator* Forward(CommentActionAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CommentAction** Move(CommentAction** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyRange(ProjectAction* _First, ProjectAction* _Last, ProjectActionAllocator* _Al)
    {
    }

    internal static unsafe void DestroyRange(TopicAction* _First, TopicAction* _Last, TopicActionAllocator* _Al)
    {
    }

    /// <summary>
    /// Reads the handler interface address from the pointer's first slot.
    /// </summary>
    internal static unsafe ProtocolHandlerInterface* Get(ProtocolHandlerInterfacePtr* self)
    {
        return *(ProtocolHandlerInterface**)self;
    }

    internal static unsafe ProjectActionAllocator* GetAllocator(ProjectActionVectorPair* self)
    {
        return (ProjectActionAllocator*)self;
    }

    /// <summary>
    /// A guard's first 8 bytes hold a value that is passed to the tidy routine. Zero means the
    /// guard was disarmed, for example after the guarded operation finished, so nothing is tidied.
    /// </summary>
    internal static unsafe void Destroy(ProjectActionTidyGuard* self)
    {
        ulong num = *(ulong*)self;
        if (num != 0L)
            TidyProjectActions(num);
    }

    internal static unsafe ProjectActionAllocator* GetConstAllocator(ProjectActionVector* self)
    {
        return (ProjectActionAllocator*)self;
    }

    internal static unsafe void Buy(ProjectActionVector* self, ulong _Newcapacity)
    {
        // Capacity is checked before any memory is obtained. For example, 2^62 exceeds MaxSize
        // (2^62 - 1) and throws, while 2^62 - 1 goes on to BuyRaw.
        if (_Newcapacity > MaxSize(self))
            ThrowProjectActionsTooLong();
        BuyRaw(self, _Newcapacity);
    }

    internal static unsafe CommentActionAllocator* GetAllocator(CommentActionVectorPair* self)
    {
        return (CommentActionAllocator*)self;
    }

    internal static unsafe CommentActionAllocator* GetConstAllocator(CommentActionVectorPair* self)
    {
        return (CommentActionAllocator*)self;
    }

    internal static unsafe CommentAction* Get(CommentActionIterator* self)
    {
        return *(CommentAction**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreEqual(CommentActionIterator* self, CommentActionIterator* _Right)
    {
        return *(CommentAction**)self == *(CommentAction**)_Right;
    }

    /// <summary>
    /// Same disarm rule as the other tidy guards: the value is tidied only when it is non-zero.
    /// </summary>
    internal static unsafe void Destroy(CommentActionTidyGuard* self)
    {
        ulong num = *(ulong*)self;
        if (num != 0L)
            TidyCommentActions(num);
    }

    internal static unsafe TopicActionAllocator* GetAllocator(TopicActionVectorPair* self)
    {
        return (TopicActionAllocator*)self;
    }

    internal static unsafe void Destroy(TopicActionTidyGuard* self)
    {
        ulong num = *(ulong*)self;
        if (num != 0L)
            TidyTopicActions(num);
    }

    internal static unsafe StringAllocator* GetAllocator(StringVectorPair* self)
    {
        return (StringAllocator*)self;
    }

    internal static unsafe void Destroy(StringTidyGuard* self)
    {
        ulong num = *(ulong*)self;
        if (num != 0L)
            TidyStrings(num);
    }

    internal static unsafe StringAllocator* GetConstAllocator(StringVector* self)
    {
        return (StringAllocator*)self;
    }

    /// <summary>
    /// The string limit is 2^59 - 1 elements (see MaxSize), so requests above that throw before
    /// BuyRaw runs.
    /// </summary>
    internal static unsafe void Buy(StringVector* self, ulong _Newcapacity)
    {
        if (_Newcapacity > MaxSize(self))
            ThrowStringsTooLong();
        BuyRaw(self, _Newcapacity);
    }

    internal static unsafe TopicActionAllocator* GetConstAllocator(TopicActionVector* self)
    {
        return (TopicActionAllocator*)self;
    }

    internal static unsafe void Buy(TopicActionVector* self, ulong _Newcapacity)
    {
        if (_Newcapacity > MaxSize(self))
            ThrowTopicActionsTooLong();
        BuyRaw(self, _Newcapacity);
    }

    /// <summary>
    /// Identical pattern for comment actions: MaxSize check, throw on excess, then BuyRaw.
    /// </summary>
    internal static unsafe void Buy(CommentActionVector* self, ulong _Newcapacity)
    {
        if (_Newcapacity > MaxSize(self))
            ThrowCommentActionsTooLong();
        BuyRaw(self, _Newcapacity);
    }

    /// <summary>
    /// Same result as Begin; the const variant reads the same first slot.
    /// </summary>
    internal static unsafe CommentActionIterator* BeginConst(CommentActionVector* self, CommentActionIterator* result)
    {
        *(CommentAction**)result = *(CommentAction**)self;
        return result;
    }

    internal static unsafe CommentActionAllocator* Move(CommentActionAllocator* self)
    {
        return self;
    }

    internal static unsafe CommentAction** Identity(CommentAction** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ProjectAction** Move(ProjectAction** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ProjectAction* Unfancy(ProjectAction* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe StdString** Move(StdString** _Arg)
    {
        return _Arg;
    }

    internal static unsafe TopicAction** Move(TopicAction** _Arg)
    {
        return _Arg;
    }

    internal static unsafe TopicAction* Unfancy(TopicAction* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe CommentAction* Unfancy(CommentAction* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe StdString* Unfancy(StdString* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe CommentAction* ToAddress(CommentAction* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void Swap(RestProtocolHandlerInterface** _Left, RestProtocolHandlerInterface** _Right)
    {
        RestProtocolHandlerInterface* temp = *(RestProtocolHandlerInterface**)_Left;
        *(RestProtocolHandlerInterface**)_Left = *(RestProtocolHandlerInterface**)_Right;
        *(RestProtocolHandlerInterface**)_Right = temp;
    }

    internal static unsafe RestProtocolHandlerPtr* Move(RestProtocolHandlerPtr* _Val)
    {
        return _Val;
    }

    internal static unsafe void Destroy(EmptyDeleterA* self)
    {
    }

    internal static unsafe void Destroy(EmptyDeleterB* self)
    {
    }

    internal static unsafe void Destroy(EmptyDeleterC* self)
    {
    }

    internal static unsafe ProjectActionAllocator* GetConstAllocator(ProjectActionVectorPair* self)
    {
        return (ProjectActionAllocator*)self;
    }

    /// <summary>
    /// long.MaxValue &gt;&gt; 1 is 2^62 - 1. At 4 bytes per action that gives 2^64 - 4 bytes, the
    /// largest count whose byte size still fits in a ulong.
    /// </summary>
    internal static unsafe ulong MaxSize(ProjectActionVector* self)
    {
        return long.MaxValue >> 1;
    }

    internal static unsafe void SeekTo(CommentActionIterator* self, CommentAction* _It)
    {
        *(CommentAction**)self = _It;
    }

    internal static unsafe void CheckCompatible(CommentActionIterator* self, CommentActionIterator* _Right)
    {
    }

    /// <summary>
    /// Only _Parg is stored; _Pvector is accepted but never read, so the iterator records no
    /// container.
    /// </summary>
    internal static unsafe CommentActionIterator* Initialize(CommentActionIterator* self, CommentAction* _Parg, _Container_base0* _Pvector)
    {
        *(CommentAction**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Move construction: MoveCommentInterface takes the pointer from _Other into this holder, with
    /// both holders viewed as RestCommentInterfacePtr.
    /// </summary>
    internal static unsafe void Construct(RestCommentInterfaceHolder* self, RestCommentInterfaceHolder* _Other)
    {
        MoveCommentInterface((RestCommentInterfacePtr*)self, (RestCommentInterfacePtr*)_Other);
    }

    internal static unsafe TopicActionAllocator* GetConstAllocator(TopicActionVectorPair* self)
    {
        return (TopicActionAllocator*)self;
    }

    internal static unsafe StringAllocator* GetConstAllocator(StringVectorPair* self)
    {
        return (StringAllocator*)self;
    }

    /// <summary>
    /// ulong.MaxValue &gt;&gt; 5 is 2^59 - 1. At 32 bytes per string that gives 2^64 - 32 bytes, so
    /// the byte size cannot overflow.
    /// </summary>
    internal static unsafe ulong MaxSize(StringVector* self)
    {
        return ulong.MaxValue >> 5;
    }

    internal static unsafe ulong MaxSize(TopicActionVector* self)
    {
        return long.MaxValue >> 1;
    }

    internal static unsafe ulong MaxSize(CommentActionVector* self)
    {
        return long.MaxValue >> 1;
    }

    internal static unsafe ProjectAction* Forward(ProjectAction* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Project, topic and comment actions are constructed by plain struct assignment from value
    /// into _Ptr.
    /// </summary>
    internal static unsafe void Construct(ProjectActionAllocator* allocator, ProjectAction* _Ptr, ProjectAction* value)
    {
        *(ProjectAction*)_Ptr = *(ProjectAction*)value;
    }

    internal static unsafe StdString* Forward(StdString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Strings are built through CopyConstructString rather than the plain struct assignment used
    /// for the action types.
    /// </summary>
    internal static unsafe void Construct(StringAllocator* allocator, StdString* _Ptr, StdString* value)
    {
        CopyConstructString(_Ptr, value);
    }

    internal static unsafe TopicAction* Forward(TopicAction* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Construct(TopicActionAllocator* allocator, TopicAction* _Ptr, TopicAction* value)
    {
        *(TopicAction*)_Ptr = *(TopicAction*)value;
    }

    internal static unsafe CommentAction* Forward(CommentAction* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Construct(CommentActionAllocator* allocator, CommentAction* _Ptr, CommentAction* value)
    {
        *(CommentAction*)_Ptr = *(CommentAction*)value;
    }

    internal static unsafe RestProtocolHandlerInterface** Forward(RestProtocolHandlerInterface** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Convenience overload: dereferences the count and calls the by-value Allocate, so _Count must
    /// point to a valid ulong.
    /// </summary>
    internal static unsafe ProjectAction* Allocate(ProjectActionAllocator* _Al, ulong* _Count)
    {
        return Allocate(_Al, *(ulong*)_Count);
    }

    internal static unsafe CommentAction* Launder(CommentAction* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe StdString* Allocate(StringAllocator* _Al, ulong* _Count)
    {
        return Allocate(_Al, *(ulong*)_Count);
    }

    internal static unsafe TopicAction* Allocate(TopicActionAllocator* _Al, ulong* _Count)
    {
        return Allocate(_Al, *(ulong*)_Count);
    }

    internal static unsafe CommentAction* Allocate(CommentActionAllocator* _Al, ulong* _Count)
    {
        return Allocate(_Al, *(ulong*)_Count);
    }

    /// <summary>
    /// Allocator limits match the vector limits for actions (2^62 - 1) and strings (2^59 - 1).
    /// </summary>
    internal static unsafe ulong MaxSize(ProjectActionAllocator* allocator)
    {
        return long.MaxValue >> 1;
    }

    internal static unsafe ulong MaxSize(CommentActionAllocator* allocator)
    {
        return long.MaxValue >> 1;
    }

    internal static unsafe ulong MaxSize(TopicActionAllocator* allocator)
    {
        return long.MaxValue >> 1;
    }

    internal static unsafe ulong MaxSize(StringAllocator* allocator)
    {
        return ulong.MaxValue >> 5;
    }

    /// <summary>
    /// Classic three-step pointer swap through a temporary. Only the two pointer slots change; the
    /// objects they refer to are untouched.
    /// </summary>
    internal static unsafe void Swap(RestCommentInterface** _Left, RestCommentInterface** _Right)
    {
        RestCommentInterface* temp = *(RestCommentInterface**)_Left;
        *(RestCommentInterface**)_Left = *(RestCommentInterface**)_Right;
        *(RestCommentInterface**)_Right = temp;
    }

    /// <summary>
    /// Byte size for actions at 4 bytes each, after the same overflow limit as Allocate. For
    /// example, a count of 3 gives 12.
    /// </summary>
    internal static ulong ByteSizeOfActions(ulong _Count)
    {
        if (_Count > long.MaxValue >> 1)
            ThrowBadArrayLength();
        return _Count * 4L;
    }

    /// <summary>
    /// Converts an element count into bytes, then chooses how to obtain memory by size.
    /// </summary>
    internal static unsafe ProjectAction* Allocate(ProjectActionAllocator* self, ulong _Count)
    {
        // Rejects counts whose 4-byte size would overflow, before the multiplication.
        if (_Count > long.MaxValue >> 1)
            ThrowBadArrayLength();

        // For example, 1024 actions give 4096 bytes and take the aligned path, while 1023 give
        // 4092 bytes and go to @new.
        ulong num = _Count * 4L;
        void* result;
        // A zero-byte request returns null, and no allocator is called.
        if (num == 0L)
            result = null;
        else if (num >= 4096L)
            result = AllocateAligned(num);
        else
            result = @new(num);
        return (ProjectAction*)result;
    }

    internal static unsafe StdString* Allocate(StringAllocator* self, ulong _Count)
    {
        if (_Count > ulong.MaxValue >> 5)
            ThrowBadArrayLength();

        ulong num = _Count * 32L;
        void* result;
        if (num == 0L)
            result = null;
        else if (num >= 4096L)
            result = AllocateAligned(num);
        else
            result = @new(num);
        return (StdString*)result;
    }

    internal static unsafe TopicAction* Allocate(TopicActionAllocator* self, ulong _Count)
    {
        if (_Count > long.MaxValue >> 1)
            ThrowBadArrayLength();

        ulong num = _Count * 4L;
        void* result;
        if (num == 0L)
            result = null;
        else if (num >= 4096L)
            result = AllocateAligned(num);
        else
            result = @new(num);
        return (TopicAction*)result;
    }

    internal static unsafe CommentAction* Allocate(CommentActionAllocator* self, ulong _Count)
    {
        if (_Count > long.MaxValue >> 1)
            ThrowBadArrayLength();

        ulong num = _Count * 4L;
        void* result;
        if (num == 0L)
            result = null;
        else if (num >= 4096L)
            result = AllocateAligned(num);
        else
            result = @new(num);
        return (CommentAction*)result;
    }

    internal static unsafe RestCommentInterface** Forward(RestCommentInterface** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Byte size for strings at 32 bytes each. For example, 4 strings give 128; counts above 2^59 -
    /// 1 throw first.
    /// </summary>
    internal static ulong ByteSizeOfStrings(ulong _Count)
    {
        if (_Count > ulong.MaxValue >> 5)
            ThrowBadArrayLength();
        return _Count * 32L;
    }

    internal static unsafe void* @new(ulong size, void* _Where, unit2.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Always returns the default (zero) ProtocolType, whatever the project holds.
    /// </summary>
    internal static unsafe ProtocolType GetProtocolType(RestProject* self)
    {
        return default(ProtocolType);
    }

    internal static unsafe void Destroy(RestProjectInterface* self)
    {
    }

    internal static unsafe void Destroy(ProjectOwner* self)
    {
        // The owner is viewed as its base so that ResetProjectOwner releases the held project.
        ResetProjectOwner((ProjectOwnerBase*)self);
    }

    internal static unsafe void Destroy(ProjectInterface* self)
    {
    }

    internal static unsafe void Destroy(RestDocumentInterface* self)
    {
    }

    internal static unsafe void Destroy(DocumentOwner* self)
    {
        ResetDocumentOwner((DocumentOwnerBase*)self);
    }

    internal static unsafe void Destroy(DocumentInterface* self)
    {
    }

    internal static unsafe void Destroy(ProjectOwnerAlias* self)
    {
        ResetProjectOwner((ProjectOwnerBase*)self);
    }

    /// <summary>
    /// Vector storage release is delegated entirely to TidyProjectActions.
    /// </summary>
    internal static unsafe void Destroy(ProjectActionVector* self)
    {
        TidyProjectActions(self);
    }

    internal static unsafe void Destroy(DocumentList* self)
    {
        TidyDocumentList(self);
    }

    internal static unsafe void Destroy(ProjectList* self)
    {
        TidyProjectList(self);
    }

    /// <summary>
    /// Viewpoint lists are tidied through their base view, unlike the document and project lists,
    /// which are passed directly.
    /// </summary>
    internal static unsafe void Destroy(ViewPointList* self)
    {
        TidyViewPointList((ViewPointListBase*)self);
    }

    internal static unsafe void Destroy(DocumentOwnerAlias* self)
    {
        ResetDocumentOwner((DocumentOwnerBase*)self);
    }

    internal static unsafe DocumentListNode* Forward(DocumentListNode* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ProjectListNode* Forward(ProjectListNode* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// As with vectors, a list's allocator is its own address reinterpreted.
    /// </summary>
    internal static unsafe DocumentListAllocator* GetAllocator(DocumentList* self)
    {
        return (DocumentListAllocator*)self;
    }

    internal static unsafe ProjectListAllocator* GetAllocator(ProjectList* self)
    {
        return (ProjectListAllocator*)self;
    }

    internal static unsafe RestViewPointInterfacePtr* Unfancy(RestViewPointInterfacePtr* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe ViewPointNode* Unfancy(ViewPointNode* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe DocumentListAllocator* GetAllocator(DocumentListPair* self)
    {
        return (DocumentListAllocator*)self;
    }

    internal static unsafe ProjectListAllocator* GetAllocator(ProjectListPair* self)
    {
        return (ProjectListAllocator*)self;
    }

    internal static unsafe void* @new(ulong size, void* _Where, unit3.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void Destroy(DocumentReferenceInterface* self)
    {
    }

    /// <summary>
    /// Handle read: returns the project interface pointer from the first slot.
    /// </summary>
    internal static unsafe RestProjectInterface* Get(RestProjectInterfaceHandle* self)
    {
        return *(RestProjectInterface**)self;
    }

    /// <summary>
    /// True when the viewpoint pointer slot is non-null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(RestViewPointInterfacePtr* self)
    {
        return *(RestViewPointInterface**)self != null;
    }

    internal static unsafe void Destroy(RestProjectInterfaceOwner* self)
    {
        // Releases the project interface through its pointer view.
        ResetRestProjectInterface((RestProjectInterfacePtr*)self);
    }

    internal static unsafe DocumentInterface* Get(DocumentInterfaceHandle* self)
    {
        return *(DocumentInterface**)self;
    }

    internal static unsafe RestProjectInterface* Get(RestProjectInterfacePtr* self)
    {
        return *(RestProjectInterface**)self;
    }

    internal static unsafe RestProjectInterfaceHandle* Forward(RestProjectInterfaceHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong size, void* _Where, unit4.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe ForwardedArgumentA* Forward(ForwardedArgumentA* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ForwardedArgumentB* Forward(ForwardedArgumentB* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ForwardedArgumentC* Forward(ForwardedArgumentC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ByteAllocator* CopyAllocator(ByteAllocator* self, ByteAllocator* _Al)
    {
        return self;
    }

    internal static unsafe ByteAllocator* GetAllocator(ByteVector* self)
    {
        return (ByteAllocator*)self;
    }

    internal static unsafe ByteAllocator* GetConstAllocator(ByteVector* self)
    {
        return (ByteAllocator*)self;
    }

    [SpecialName]
    internal static unsafe ByteAllocator* AssignAllocator(ByteAllocator* self, ByteAllocator* other)
    {
        return self;
    }

    internal static unsafe @byte** Forward(@byte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe @byte* UnwrapIterator(@byte** _It)
    {
        return *(@byte**)_It;
    }

    internal static unsafe @byte* Load(@byte** _Val)
    {
        return *(@byte**)_Val;
    }

    internal static unsafe void DestroyRange(@byte* _First, @byte* _Last, ByteAllocator* _Al)
    {
    }

    internal static unsafe ByteAllocator* Forward(ByteAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe @byte** Move(@byte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// CopyBytes fills the destination, and the return value is the end of the copied range.
    /// </summary>
    internal static unsafe @byte* UninitializedCopy(@byte* _First, @byte* _Last, @byte* _Dest, ByteAllocator* _Al)
    {
        CopyBytes(_First, _Last, _Dest);
        // Pointer arithmetic gives one past the last written byte. For example, copying 10 bytes
        // returns _Dest + 10.
        return (@byte*)(_Last - _First + _Dest);
    }

    internal static unsafe ByteAllocator* GetAllocator(ByteVectorPair* self)
    {
        return (ByteAllocator*)self;
    }

    internal static unsafe ByteAllocator* GetConstAllocator(ByteVectorPair* self)
    {
        return (ByteAllocator*)self;
    }

    /// <summary>
    /// The byte guard follows the same rule: a zero first word means disarmed, and anything else
    /// goes to TidyBytes.
    /// </summary>
    internal static unsafe void Destroy(ByteTidyGuard* self)
    {
        ulong num = *(ulong*)self;
        if (num != 0L)
            TidyBytes(num);
    }

    /// <summary>
    /// Checks against the vector's limit of 2^63 - 1 bytes, which is lower than the allocator's own
    /// MaxSize.
    /// </summary>
    internal static unsafe void Buy(ByteVector* self, ulong _Newcapacity)
    {
        if (_Newcapacity > MaxSize(self))
            ThrowBytesTooLong();
        BuyRaw(self, _Newcapacity);
    }

    internal static unsafe @byte* Unfancy(@byte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void Destroy(EmptyDeleterD* self)
    {
    }

    /// <summary>
    /// ulong.MaxValue &gt;&gt; 1 is 2^63 - 1, the largest byte count a vector here may request.
    /// </summary>
    internal static unsafe ulong MaxSize(ByteVector* self)
    {
        return ulong.MaxValue >> 1;
    }

    internal static unsafe @byte* Forward(@byte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void Construct(ByteAllocator* allocator, @byte* _Ptr, @byte* value)
    {
        *(@byte*)_Ptr = *(@byte*)value;
    }

    internal static unsafe @byte* Allocate(ByteAllocator* _Al, ulong* _Count)
    {
        return Allocate(_Al, *(ulong*)_Count);
    }

    /// <summary>
    /// All bits set: the byte allocator reports the full ulong range as its limit.
    /// </summary>
    internal static unsafe ulong MaxSize(ByteAllocator* allocator)
    {
        return unchecked((ulong)-1L);
    }

    /// <summary>
    /// Here the count is already a byte count, so no multiplication or overflow check is needed.
    /// Zero gives null, and 4096 or more uses AllocateAligned.
    /// </summary>
    internal static unsafe @byte* Allocate(ByteAllocator* self, ulong _Count)
    {
        void* result;
        if (_Count == 0L)
            result = null;
        else if (_Count >= 4096L)
            result = AllocateAligned(_Count);
        else
            result = @new(_Count);
        return (@byte*)result;
    }

    internal static unsafe void* @new(ulong size, void* _Where, unit5.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* pointer, void* where, unit5.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Stores the raw double in the first 8 bytes of the DateTime struct.
    /// </summary>
    internal static unsafe weldavik.datetime.DateTime* Initialize(weldavik.datetime.DateTime* self, double date)
    {
        *(double*)self = date;
        return self;
    }

    internal static unsafe void Destroy(RestViewPointInterface* self)
    {
    }

    internal static unsafe void Destroy(RestViewPointOwner* self)
    {
        ResetRestViewPoint((RestViewPointOwnerBase*)self);
    }

    internal static unsafe void Destroy(ViewPointInterface* self)
    {
    }

    /// <summary>
    /// Adds _Off to the character pointer stored at the buffer's start; the offset is not checked
    /// against the buffer's length.
    /// </summary>
    internal static unsafe sbyte* GetCharPointer(CharBuffer* self, ulong _Off)
    {
        return *(sbyte**)self + _Off;
    }

    /// <summary>
    /// Converts a managed DateTime into milliseconds since the Unix epoch.
    /// </summary>
    internal static unsafe weldavik.datetime.DateTime* Initialize(weldavik.datetime.DateTime* self, DateTime* _from_obj)
    {
        DateTime source = *_from_obj;
        DateTime empty = default;
        // A default DateTime (year 1, tick 0) is treated as "no value" and handed to nwb instead
        // of being converted.
        if (source.Equals(empty))
        {
            nwb(self);
            return self;
        }

        // ToUniversalTime treats a Local or Unspecified kind as local time and shifts it to UTC; a
        // Utc value passes through unchanged.
        DateTime dateTime = source.ToUniversalTime();
        DateTime dateTime2 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // The result can be fractional or negative. For example, 1970-01-02 00:00 UTC gives
        // 86,400,000, and 1969-12-31 00:00 UTC gives -86,400,000.
        TimeSpan timeSpan = dateTime.Subtract(dateTime2);
        *(double*)self = timeSpan.TotalMilliseconds;
        return self;
    }

    /// <summary>
    /// Copy assignment is delegated to the base copy routine, and self is returned for chaining.
    /// </summary>
    internal static unsafe ValueHolder* CopyAssign(ValueHolder* self, ValueHolder* other)
    {
        CopyAssignBase((ValueHolderCopyBase*)self, (ValueHolderCopyBase*)other);
        return self;
    }

    /// <summary>
    /// Move assignment goes through the separate move base, so other is handed to MoveAssignBase
    /// rather than copied.
    /// </summary>
    internal static unsafe ValueHolder* MoveAssign(ValueHolder* self, ValueHolder* other)
    {
        MoveAssignBase((ValueHolderMoveBase*)self, (ValueHolderMoveBase*)other);
        return self;
    }

    internal static unsafe void Destroy(ComponentInterface* self)
    {
    }

    internal static unsafe void Destroy(RestOrthogonalCamera* self)
    {
    }

    internal static unsafe void Destroy(OrthogonalCameraInterface* self)
    {
    }

    internal static unsafe void Destroy(RestPerspectiveCamera* self)
    {
    }

    internal static unsafe void Destroy(PerspectiveCameraInterface* self)
    {
    }

    internal static unsafe void RegisterExitHandler()
    {
        // Passes DestroyGlobals's address as an unmanaged function pointer to _atexit_m.
        _atexit_m((delegate*<void>)&DestroyGlobals);
    }

    internal static unsafe RestProtocolModuleWrapper* Initialize(RestProtocolModuleWrapper* self)
    {
        // The GCHandle keeps the new RestProtocolModule reachable while native memory holds only
        // its handle value, which is stored in the wrapper's first slot.
        IntPtr value = (IntPtr)GCHandle.Alloc(new RestProtocolModule());
        *(void**)self = value.ToPointer();
        return self;
    }

    internal static unsafe IRestProtocolModule GetModule(RestProtocolModuleWrapper* self)
    {
        // Resolves the stored handle back to the managed module through GetTarget; Initialize must
        // have run first.
        return GetTarget((GcRoot*)self);
    }

    internal static unsafe void Destroy(RestProtocolHandlerInterface* self)
    {
    }

    internal static unsafe void Destroy(ProtocolHandlerInterface* self)
    {
    }

    /// <summary>
    /// Only the string's address is captured, not a copy, so the referenced StdString must stay
    /// valid for as long as the capture is used.
    /// </summary>
    internal static unsafe TopicIdCapture* Initialize(TopicIdCapture* self, StdString* __topicId)
    {
        *(StdString**)self = __topicId;
        return self;
    }
}
