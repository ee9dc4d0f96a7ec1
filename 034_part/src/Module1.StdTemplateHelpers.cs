/*
 * A set of small pointer helpers used by the rest of Module1. Most return their argument
 * unchanged, reinterpret an address as another type, read, write or swap a 64-bit pointer slot, or
 * hand their arguments straight to another Module1 method. The allocators check an element count
 * against a fixed limit and multiply it by the element size. They then return null, call ivm or
 * call @new, depending on the byte size. The limit methods return the same constants the
 * allocators check, so a caller that compares against them and the allocator agree. No state is
 * shared: each method works only on the memory its arguments point to.
 */
using System.Runtime.CompilerServices;
using weldavik.bridge.format.external.bcf.protocol.rest.details;
using weldavik.bridge.format.external.bcf.protocol.rest.entities;
using weldavik.format.external.bcf.entities;

internal partial class Module1
{
    /// <summary>
    /// Returns the first pointer unchanged and never reads A_0. The one-argument leb further down
    /// returns the same pointer, so both overloads give the same result for the same c.
    /// </summary>
    [SpecialName]
    internal unsafe static std.aht* leb(std.aht* c, std.aht* A_0)
    {
        return c;
    }

    /// <summary>
    /// Same pattern as leb: the first pointer comes back as given and A_0 is ignored. This also
    /// holds for led, lee, lef, leg and leh below.
    /// </summary>
    [SpecialName]
    internal unsafe static std.ahv* lec(std.ahv* c, std.ahv* A_0)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.aaw* led(std.aaw* c, std.aaw* A_0)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.ahx* lee(std.ahx* c, std.ahx* A_0)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.aax* lef(std.aax* c, std.aax* A_0)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.ahz* leg(std.ahz* c, std.ahz* A_0)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.xg* leh(std.xg* c, std.xg* A_0)
    {
        return c;
    }

    /// <summary>
    /// The body is empty, so the object at c is left exactly as it was.
    /// </summary>
    internal unsafe static void lej(std.agp* c)
    {
    }

    /// <summary>
    /// Pass-through with no copy and no check: a null argument comes back as null. The many
    /// one-line methods of this shape below behave the same way.
    /// </summary>
    internal unsafe static std.wg* lek(std.wg* _Arg)
    {
        return _Arg;
    }

    internal unsafe static weldavik.datetime.DateTime* lev(weldavik.datetime.DateTime* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.yi* ley(std.yi* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes both pointers to jfr in the same order, _Obj first and c second, so jfr sees the
    /// target before the source.
    /// </summary>
    internal unsafe static void lez(std.yi* _Obj, std.yi* c)
    {
        jfr(_Obj, c);
    }

    internal unsafe static std.yl* lfb(std.yl* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void lfc(std.yl* _Obj, std.yl* c)
    {
        jfw(_Obj, c);
    }

    /// <summary>
    /// Hands the component and the three std.fq pointers to kax in the order received, without
    /// reading or changing them here.
    /// </summary>
    internal unsafe static void lfd(RestComponent* _Obj, std.fq* c, std.fq* r, std.fq* s)
    {
        kax(_Obj, c, r, s);
    }

    internal unsafe static void lfp(RestProtocolModuleWrapper* _Obj)
    {
        kdn(_Obj);
    }

    internal unsafe static std.hh** lfs(std.hh** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Delegates to lgb with _First, _Count and _Dest untouched and returns whatever destination
    /// pointer lgb produces.
    /// </summary>
    internal unsafe static std.@byte* lgc(std.@byte* _First, ulong _Count, std.@byte* _Dest)
    {
        return lgb(_First, _Count, _Dest);
    }

    internal unsafe static std.@byte** lgd(std.@byte** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ach* lge(std.ach* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ProjectAction* lgg(ProjectAction* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ProjectAction** lgj(ProjectAction** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the 8 bytes at _It as an address and returns it typed as std.fq*, so this dereferences
    /// a pointer-to-pointer. _It itself must point to readable memory, though the address stored
    /// there may be null.
    /// </summary>
    internal unsafe static std.fq* lgk(std.fq** _It)
    {
        return (std.fq*)(*(long*)_It);
    }

    internal unsafe static std.fq** lgo(std.fq** _Arg)
    {
        return _Arg;
    }

    internal unsafe static TopicAction* lgp(TopicAction* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TopicAction** lgs(TopicAction** _Arg)
    {
        return _Arg;
    }

    internal unsafe static CommentAction* lgt(CommentAction* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CommentAction** lgw(CommentAction** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.acf** lgx(std.acf** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same 8-byte dereference as lgk, typed for std.acf elements.
    /// </summary>
    internal unsafe static std.acf* lgy(std.acf** _It)
    {
        return (std.acf*)(*(long*)_It);
    }

    internal unsafe static std.acf* lhc(std.acf* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ace* lhf(std.ace* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.acf** lhg(std.acf** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aby* lhh(std.aby* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ahr* lhk(std.ahr* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aby** lhl(std.aby** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.yq* lhm(std.yq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aht* lhp(std.aht* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.yq** lhq(std.yq** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afw* lhr(std.afw* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ahv* lhu(std.ahv* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afw** lhv(std.afw** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aav* lhw(std.aav* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aaw* lhz(std.aaw* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aav** lia(std.aav** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afs* lib(std.afs* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ahx* lie(std.ahx* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afs** lif(std.afs** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.hh* lig(std.hh* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.hh* lim(std.hh* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aax* lip(std.aax* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.hh** liq(std.hh** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.hh** lir(std.hh** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same 8-byte dereference as lgk, typed for std.hh elements.
    /// </summary>
    internal unsafe static std.hh* lis(std.hh** _It)
    {
        return (std.hh*)(*(long*)_It);
    }

    internal unsafe static std.iq* liu(std.iq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ahz* lix(std.ahz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.iq** liy(std.iq** _Arg)
    {
        return _Arg;
    }

    internal unsafe static AvailableServer* liz(AvailableServer* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.xg* ljc(std.xg* _Arg)
    {
        return _Arg;
    }

    internal unsafe static AvailableServer** ljd(AvailableServer** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Casts the wrapper to afx before calling kjt. Only the static type changes, not the address.
    /// lne and lnd make the same call on the same pointer.
    /// </summary>
    internal unsafe static void ljg(RestProtocolModuleWrapper* _Obj)
    {
        kjt((afx*)_Obj);
    }

    internal unsafe static std.afj* ljo(std.afj* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afi* ljq(std.afi* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afh* ljs(std.afh* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.afe* lju(std.afe* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.aan* lke(std.aan* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterpret cast: the address is returned as it is, and only the static type changes from
    /// std.ahs to std.ahr. The other one-line casts below (lkn, lkq, lkv, lkx, lln, pui, pst, lmf,
    /// prw, ptx, pty, ptz, psq, pua, pub, puc) follow the same rule.
    /// </summary>
    internal unsafe static std.ahr* lkk(std.ahs* c)
    {
        return (std.ahr*)c;
    }

    internal unsafe static std.aht* lkn(std.ahu* c)
    {
        return (std.aht*)c;
    }

    internal unsafe static std.ahx* lkq(std.ahy* c)
    {
        return (std.ahx*)c;
    }

    internal unsafe static std.ahz* lkv(std.aia* c)
    {
        return (std.ahz*)c;
    }

    internal unsafe static std.xg* lkx(std.wy* c)
    {
        return (std.xg*)c;
    }

    /// <summary>
    /// Both operands are reinterpreted as std.adt and passed to lru in the same order. The
    /// addresses are not altered.
    /// </summary>
    internal unsafe static void llg(std.ads* c, std.ads* _Other)
    {
        lru((std.adt*)c, (std.adt*)_Other);
    }

    internal unsafe static std.ace* lln(std.acg* c)
    {
        return (std.ace*)c;
    }

    internal unsafe static std.ace* pui(std.acg* c)
    {
        return (std.ace*)c;
    }

    internal unsafe static std.aax* pst(std.abb* c)
    {
        return (std.aax*)c;
    }

    /// <summary>
    /// Writes the address _It into the first 8 bytes of c, overwriting whatever value was there
    /// before.
    /// </summary>
    internal unsafe static void llv(std.ho* c, std.hh* _It)
    {
        *(long*)c = (long)_It;
    }

    /// <summary>
    /// Reads the first 8 bytes at c as an unsigned value. jrl is called only when that value is
    /// nonzero, so a zeroed slot causes no call at all.
    /// </summary>
    internal unsafe static void llx(std.ain* c)
    {
        ulong num = (ulong)(*(long*)c);
        if (num != 0)
        {
            jrl(num);
        }
    }

    internal unsafe static std.yz* jiy(std.yz* c)
    {
        return c;
    }

    internal unsafe static std.ahv* lmf(std.ahw* c)
    {
        return (std.ahv*)c;
    }

    internal unsafe static std.fq* prw(std.wg* c)
    {
        return (std.fq*)c;
    }

    internal unsafe static std.ms* isq(std.ms* c)
    {
        return c;
    }

    internal unsafe static std.zb* jiz(std.zb* c)
    {
        return c;
    }

    internal unsafe static std.ace* ldz(std.ace* c)
    {
        return c;
    }

    internal unsafe static std.ahr* lea(std.ahr* c)
    {
        return c;
    }

    internal unsafe static std.aht* leb(std.aht* c)
    {
        return c;
    }

    internal unsafe static std.ahv* lec(std.ahv* c)
    {
        return c;
    }

    internal unsafe static std.aaw* led(std.aaw* c)
    {
        return c;
    }

    internal unsafe static std.ahx* lee(std.ahx* c)
    {
        return c;
    }

    /// <summary>
    /// Stores _Ptr into the 8-byte slot at r and returns r, so the caller can use the result
    /// directly. The object at c is never read.
    /// </summary>
    internal unsafe static std.adq* lmu(std.hn* c, std.adq* r, std.hh* _Ptr)
    {
        *(long*)r = (long)_Ptr;
        return r;
    }

    internal unsafe static void lmv(std.hn* c, std.hh* A_0, std.hh* A_1)
    {
    }

    /// <summary>
    /// luh returns the fixed limit 1152921504606846975, so lud is reached only when _Newcapacity
    /// exceeds it. For example, a capacity of 10 skips lud entirely. luf then receives _Newcapacity
    /// unchanged.
    /// </summary>
    internal unsafe static void lmw(std.hn* c, ulong _Newcapacity)
    {
        if (_Newcapacity > luh(c))
        {
            lud();
        }
        luf(c, _Newcapacity);
    }

    internal unsafe static std.aax* lef(std.aax* c)
    {
        return c;
    }

    internal unsafe static std.ahz* leg(std.ahz* c)
    {
        return c;
    }

    internal unsafe static std.xg* leh(std.xg* c)
    {
        return c;
    }

    /// <summary>
    /// kjt runs first in every case. The 8-byte block is freed only when bit 0 of A_0 is set. For
    /// example, A_0 = 1 frees it, while A_0 = 0 or A_0 = 2 only runs kjt. The pointer is returned
    /// either way, even after it has been freed.
    /// </summary>
    internal unsafe static void* lnd(RestProtocolModuleWrapper* c, uint A_0)
    {
        kjt((afx*)c);
        if ((A_0 & 1) != 0)
        {
            delete((void*)c, 8uL);
        }
        return c;
    }

    /// <summary>
    /// Runs the same kjt step as lnd but never frees the memory, whatever the caller intends.
    /// </summary>
    internal unsafe static void lne(RestProtocolModuleWrapper* c)
    {
        kjt((afx*)c);
    }

    internal unsafe static std.hh* lno(std.hh* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Forwards to pre with the target first and the source second. lof uses the same call and
    /// ignores its allocator argument.
    /// </summary>
    internal unsafe static void lnq(std.fq* _Obj, std.fq* c)
    {
        pre(_Obj, c);
    }

    internal unsafe static void lns(std.yr* _Obj, std.yr* c)
    {
        prx(_Obj, c);
    }

    internal unsafe static void lnt(std.yi* _Obj, std.yi* c)
    {
        psd(_Obj, c);
    }

    internal unsafe static void lnu(std.yl* _Obj, std.yl* c)
    {
        psf(_Obj, c);
    }

    /// <summary>
    /// Copies only the first 4 bytes of c into _Obj, so the value is treated as one 32-bit integer.
    /// Any bytes beyond those 4 are not touched. loh and lol do the same for their types.
    /// </summary>
    internal unsafe static void loa(ProjectAction* _Obj, ProjectAction* c)
    {
        *(int*)_Obj = *(int*)c;
    }

    /// <summary>
    /// The allocator argument _Al is never read; only the 4-byte copy into _Ptr takes place. loi
    /// and lom below work the same way.
    /// </summary>
    internal unsafe static void lob(std.yz* _Al, ProjectAction* _Ptr, ProjectAction* c)
    {
        *(int*)_Ptr = *(int*)c;
    }

    internal unsafe static ProjectAction* loc(ProjectAction** _It)
    {
        return (ProjectAction*)(*(long*)_It);
    }

    internal unsafe static void lof(std.ms* _Al, std.fq* _Ptr, std.fq* c)
    {
        pre(_Ptr, c);
    }

    internal unsafe static void loh(TopicAction* _Obj, TopicAction* c)
    {
        *(int*)_Obj = *(int*)c;
    }

    internal unsafe static void loi(std.zb* _Al, TopicAction* _Ptr, TopicAction* c)
    {
        *(int*)_Ptr = *(int*)c;
    }

    internal unsafe static TopicAction* loj(TopicAction** _It)
    {
        return (TopicAction*)(*(long*)_It);
    }

    internal unsafe static void lol(CommentAction* _Obj, CommentAction* c)
    {
        *(int*)_Obj = *(int*)c;
    }

    internal unsafe static void lom(std.zc* _Al, CommentAction* _Ptr, CommentAction* c)
    {
        *(int*)_Ptr = *(int*)c;
    }

    internal unsafe static CommentAction* lon(CommentAction** _It)
    {
        return (CommentAction*)(*(long*)_It);
    }

    internal unsafe static std.acf* loq(std.acf* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.acf* lot(std.ace* _Al, ulong* _Count)
    {
        return lyo(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.acf* lov(std.acf** _It)
    {
        return (std.acf*)(*(long*)_It);
    }

    /// <summary>
    /// Same as lot, but the count goes to lyq for std.aby elements.
    /// </summary>
    internal unsafe static std.aby* loy(std.ahr* _Al, ulong* _Count)
    {
        return lyq(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.aby* loz(std.aby* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.aby* lpb(std.aby** _It)
    {
        return (std.aby*)(*(long*)_It);
    }

    /// <summary>
    /// Same as lot, but the count goes to lys for std.yq elements.
    /// </summary>
    internal unsafe static std.yq* lpe(std.aht* _Al, ulong* _Count)
    {
        return lys(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.yq* lpf(std.yq* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.yq* lph(std.yq** _It)
    {
        return (std.yq*)(*(long*)_It);
    }

    /// <summary>
    /// Same as lot, but the count goes to lyu for std.afw elements.
    /// </summary>
    internal unsafe static std.afw* lpk(std.ahv* _Al, ulong* _Count)
    {
        return lyu(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.afw* lpl(std.afw* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.afw* lpn(std.afw** _It)
    {
        return (std.afw*)(*(long*)_It);
    }

    /// <summary>
    /// Same as lot, but the count goes to lyx for std.aav elements.
    /// </summary>
    internal unsafe static std.aav* lpq(std.aaw* _Al, ulong* _Count)
    {
        return lyx(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.aav* lps(std.aav** _It)
    {
        return (std.aav*)(*(long*)_It);
    }

    /// <summary>
    /// Same as lot, but the count goes to lyz for std.afs elements.
    /// </summary>
    internal unsafe static std.afs* lpv(std.ahx* _Al, ulong* _Count)
    {
        return lyz(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.afs* lpw(std.afs* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.afs* lpy(std.afs** _It)
    {
        return (std.afs*)(*(long*)_It);
    }

    /// <summary>
    /// Same as lot, but the count goes to lzb for std.hh elements.
    /// </summary>
    internal unsafe static std.hh* lqb(std.aax* _Al, ulong* _Count)
    {
        return lzb(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.hh* lqc(std.hh** _It)
    {
        return (std.hh*)(*(long*)_It);
    }

    internal unsafe static std.hh** lqf(std.hh** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as lot, but the count goes to lzd for std.iq elements.
    /// </summary>
    internal unsafe static std.iq* lqi(std.ahz* _Al, ulong* _Count)
    {
        return lzd(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static std.iq* lqj(std.iq* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.iq* lql(std.iq** _It)
    {
        return (std.iq*)(*(long*)_It);
    }

    internal unsafe static AvailableServer* lqn(AvailableServer* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the target and source to kef in that order. The allocator argument _Al is not read.
    /// </summary>
    internal unsafe static void lqo(std.xg* _Al, AvailableServer* _Ptr, AvailableServer* c)
    {
        kef(_Ptr, c);
    }

    /// <summary>
    /// Forwards the dereferenced count to lzg, which uses 96-byte elements and a lower limit than
    /// the other allocators.
    /// </summary>
    internal unsafe static AvailableServer* lqp(std.xg* _Al, ulong* _Count)
    {
        return lzg(_Al, (ulong)(*(long*)_Count));
    }

    internal unsafe static AvailableServer* lqq(AvailableServer** _It)
    {
        return (AvailableServer*)(*(long*)_It);
    }

    /// <summary>
    /// Calls keg on the element but frees no memory. lvg, by contrast, also calls keg and then may
    /// free 96 bytes.
    /// </summary>
    internal unsafe static void lqx(std.xg* _Al, AvailableServer* _Ptr)
    {
        keg(_Ptr);
    }

    /// <summary>
    /// Swaps two 64-bit pointer slots through a temporary. After the call, *_Left holds the old
    /// *_Right and *_Right holds the old *_Left. lqz, lra, lrc, lrd and lwy swap their slots the
    /// same way.
    /// </summary>
    internal unsafe static void lqy(RestViewPointInterface** _Left, RestViewPointInterface** _Right)
    {
        RestViewPointInterface* ptr = (RestViewPointInterface*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal unsafe static void lqz(PerspectiveCameraInterface** _Left, PerspectiveCameraInterface** _Right)
    {
        PerspectiveCameraInterface* ptr = (PerspectiveCameraInterface*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal unsafe static void lra(OrthogonalCameraInterface** _Left, OrthogonalCameraInterface** _Right)
    {
        OrthogonalCameraInterface* ptr = (OrthogonalCameraInterface*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal unsafe static std.hh* lrb(std.hh* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void lrc(RestTopicInterface** _Left, RestTopicInterface** _Right)
    {
        RestTopicInterface* ptr = (RestTopicInterface*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    internal unsafe static void lrd(RestProtocolModuleWrapper** _Left, RestProtocolModuleWrapper** _Right)
    {
        RestProtocolModuleWrapper* ptr = (RestProtocolModuleWrapper*)(*(long*)_Left);
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = (long)ptr;
    }

    /// <summary>
    /// Stores the exception pointer in the first 8 bytes of c and returns c, so c then refers to
    /// that exception.
    /// </summary>
    internal unsafe static std.aix* lro(std.aix* c, std.exception* _Ptr_)
    {
        *(long*)c = (long)_Ptr_;
        return c;
    }

    /// <summary>
    /// Both pointers are reinterpreted as std.aas and passed to lyc; lrz, lsn and ltd follow the
    /// same cast-and-forward form.
    /// </summary>
    internal unsafe static void lrw(std.aao* c, std.aao* _Other)
    {
        lyc((std.aas*)c, (std.aas*)_Other);
    }

    internal unsafe static void lrz(std.acb* c, std.acb* _Other)
    {
        lye((std.acd*)c, (std.acd*)_Other);
    }

    internal unsafe static void lsf(std.yr* c, ProjectAction* A_0, ProjectAction* A_1)
    {
    }

    internal unsafe static void lsn(std.aig* c, std.aig* _Other)
    {
        lyl((std.agn*)c, (std.agn*)_Other);
    }

    /// <summary>
    /// Casts c to std.agn and passes it to lyk with no other work.
    /// </summary>
    internal unsafe static void lso(std.aig* c)
    {
        lyk((std.agn*)c);
    }

    internal unsafe static void lsp(std.gr* c, std.fq* A_0, std.fq* A_1)
    {
    }

    internal unsafe static void lsr(std.yi* c, TopicAction* A_0, TopicAction* A_1)
    {
    }

    internal unsafe static void lsu(std.yl* c, CommentAction* A_0, CommentAction* A_1)
    {
    }

    internal unsafe static void lsx(std.abv* c, std.acf* A_0, std.acf* A_1)
    {
    }

    /// <summary>
    /// Returns the same limit lyo checks before allocating. It is the largest count whose product
    /// with 16 still fits in 64 bits: 2^60 − 1, since 2^60 × 16 = 2^64. lti, ltn, lts, ltx, luc,
    /// luh, lun and the lxv–lyj group return the same value.
    /// </summary>
    internal unsafe static ulong ltc(std.abv* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static void ltd(std.acf* c, std.acf* _Other)
    {
        lyb((std.acr*)c, (std.acr*)_Other);
    }

    internal unsafe static void lte(std.afv* c, std.aby* A_0, std.aby* A_1)
    {
    }

    internal unsafe static ulong lti(std.afv* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static void ltj(std.aft* c, std.yq* A_0, std.yq* A_1)
    {
    }

    internal unsafe static ulong ltn(std.aft* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static void lto(std.afp* c, std.afw* A_0, std.afw* A_1)
    {
    }

    internal unsafe static ulong lts(std.afp* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static void ltt(std.aam* c, std.aav* A_0, std.aav* A_1)
    {
    }

    internal unsafe static ulong ltx(std.aam* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static void lty(std.afr* c, std.afs* A_0, std.afs* A_1)
    {
    }

    internal unsafe static ulong luc(std.afr* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong luh(std.hn* c)
    {
        return 1152921504606846975uL;
    }

    /// <summary>
    /// Casts both std.hh pointers to std.lt and forwards them to lxx, with c first.
    /// </summary>
    internal unsafe static void lui(std.hh* c, std.hh* _Other)
    {
        lxx((std.lt*)c, (std.lt*)_Other);
    }

    internal unsafe static void luj(std.afn* c, std.iq* A_0, std.iq* A_1)
    {
    }

    internal unsafe static ulong lun(std.afn* c)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static void luo(std.ws* c, AvailableServer* A_0, AvailableServer* A_1)
    {
    }

    /// <summary>
    /// The limit is lower here because these elements are 96 bytes. 192153584101141162 × 96 = 2^64
    /// − 64, and one more element would overflow. It matches the guard in lzg.
    /// </summary>
    internal unsafe static ulong lus(std.ws* c)
    {
        return 192153584101141162uL;
    }

    /// <summary>
    /// keg runs first, then 96 bytes are freed only if bit 0 of A_0 is set. The 96 matches the
    /// per-element size lzg allocates. c is returned regardless of whether it was freed.
    /// </summary>
    internal unsafe static void* lvg(AvailableServer* c, uint A_0)
    {
        keg(c);
        if ((A_0 & 1) != 0)
        {
            delete(c, 96uL);
        }
        return c;
    }

    internal unsafe static void lvi(std.aiq* c)
    {
    }

    internal unsafe static ProjectAction* lvs(ProjectAction* _Val)
    {
        return _Val;
    }

    internal unsafe static TopicAction* lvu(TopicAction* _Val)
    {
        return _Val;
    }

    internal unsafe static CommentAction* lvw(CommentAction* _Val)
    {
        return _Val;
    }

    internal unsafe static std.acf* lvy(std.acf* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.acf* lwa(std.acf* _Val)
    {
        return _Val;
    }

    internal unsafe static std.aby* lwc(std.aby* _Val)
    {
        return _Val;
    }

    internal unsafe static std.yq* lwe(std.yq* _Val)
    {
        return _Val;
    }

    internal unsafe static std.afw* lwg(std.afw* _Val)
    {
        return _Val;
    }

    internal unsafe static std.aav* lwi(std.aav* _Val)
    {
        return _Val;
    }

    internal unsafe static std.afs* lwk(std.afs* _Val)
    {
        return _Val;
    }

    internal unsafe static std.hh* lwn(std.hh* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.iq* lwp(std.iq* _Val)
    {
        return _Val;
    }

    internal unsafe static AvailableServer* lwr(AvailableServer* _Arg)
    {
        return _Arg;
    }

    internal unsafe static RestViewPointInterface** lwt(RestViewPointInterface** _Arg)
    {
        return _Arg;
    }

    internal unsafe static PerspectiveCameraInterface** lwu(PerspectiveCameraInterface** _Arg)
    {
        return _Arg;
    }

    internal unsafe static OrthogonalCameraInterface** lwv(OrthogonalCameraInterface** _Arg)
    {
        return _Arg;
    }

    internal unsafe static RestTopicInterface** lww(RestTopicInterface** _Arg)
    {
        return _Arg;
    }

    internal unsafe static RestProtocolModuleWrapper** lwx(RestProtocolModuleWrapper** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two exception pointer slots through a temporary, in the same way as lqy.
    /// </summary>
    internal unsafe static void lwy(std.exception** _Left, std.exception** _Right)
    {
        std.exception* ptr = (std.exception*)(*(long*)_Left);
        *(long*)_Left = (long)(*(long*)_Right);
        *(long*)_Right = (long)ptr;
    }

    /// <summary>
    /// Rejects counts above the 16-byte limit by calling iek, then returns the byte size. For
    /// example, _Count 3 gives 48. The guard keeps _Count * 16 from wrapping past 2^64.
    /// </summary>
    internal static ulong lwz(ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        return _Count * 16;
    }

    internal unsafe static ulong lxv(std.ahr* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong lxw(std.aht* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong lxy(std.ahx* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong lxz(std.ahz* A_0)
    {
        return 1152921504606846975uL;
    }

    /// <summary>
    /// Returns the 96-byte element limit, the same value lzg checks, not the 16-byte limit used
    /// elsewhere.
    /// </summary>
    internal unsafe static ulong lya(std.xg* A_0)
    {
        return 192153584101141162uL;
    }

    internal unsafe static ulong lyd(std.ace* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong lyg(std.aaw* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong lyh(std.aax* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static ulong lyj(std.ahv* A_0)
    {
        return 1152921504606846975uL;
    }

    internal unsafe static std.acf* lyo(std.ace* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.acf*)ptr;
    }

    internal unsafe static std.ahr* ptx(std.afv* c)
    {
        return (std.ahr*)c;
    }

    internal unsafe static std.aby* lyq(std.ahr* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.aby*)ptr;
    }

    internal unsafe static std.aht* pty(std.aft* c)
    {
        return (std.aht*)c;
    }

    /// <summary>
    /// Same steps as lyo for std.yq elements. A count of 0 yields null rather than an allocated
    /// block.
    /// </summary>
    internal unsafe static std.yq* lys(std.aht* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.yq*)ptr;
    }

    internal unsafe static std.ahv* ptz(std.afp* c)
    {
        return (std.ahv*)c;
    }

    internal unsafe static std.afw* lyu(std.ahv* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.afw*)ptr;
    }

    internal unsafe static std.aaw* psq(std.aam* c)
    {
        return (std.aaw*)c;
    }

    /// <summary>
    /// Same steps as lyo for std.aav elements.
    /// </summary>
    internal unsafe static std.aav* lyx(std.aaw* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.aav*)ptr;
    }

    internal unsafe static std.ahx* pua(std.afr* c)
    {
        return (std.ahx*)c;
    }

    /// <summary>
    /// Same steps as lyo for std.afs elements.
    /// </summary>
    internal unsafe static std.afs* lyz(std.ahx* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.afs*)ptr;
    }

    /// <summary>
    /// Same steps as lyo for std.hh elements.
    /// </summary>
    internal unsafe static std.hh* lzb(std.aax* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.hh*)ptr;
    }

    internal unsafe static std.ahz* pub(std.afn* c)
    {
        return (std.ahz*)c;
    }

    /// <summary>
    /// Same steps as lyo for std.iq elements.
    /// </summary>
    internal unsafe static std.iq* lzd(std.ahz* c, ulong _Count)
    {
        if (_Count > 1152921504606846975uL)
        {
            iek();
        }
        ulong size = _Count * 16;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (std.iq*)ptr;
    }

    internal unsafe static std.xg* puc(std.ws* c)
    {
        return (std.xg*)c;
    }

    internal unsafe static AvailableServer* lzg(std.xg* c, ulong _Count)
    {
        if (_Count > 192153584101141162uL)
        {
            iek();
        }
        ulong size = _Count * 96;
        void* ptr;
        if (size == 0)
        {
            ptr = null;
        }
        else if (size >= 4096)
        {
            ptr = ivm(size);
        }
        else
        {
            ptr = @new(size);
        }
        return (AvailableServer*)ptr;
    }

    internal unsafe static AvailableServer* lzi(AvailableServer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the target and source to pul. The allocator argument _Al is not read, as in lqo.
    /// </summary>
    internal unsafe static void lzj(std.xg* _Al, AvailableServer* _Ptr, AvailableServer* c)
    {
        pul(_Ptr, c);
    }

    /// <summary>
    /// Returns the exception slot pointer unchanged, so a null argument stays null.
    /// </summary>
    internal unsafe static std.exception** lzk(std.exception** _Arg)
    {
        return _Arg;
    }
}
