/*
 * Small static helpers that work on native memory through raw pointers, each reading or writing
 * one field through a struct's __Internal layout, forwarding to another helper, or returning its
 * argument. The ownership helpers keep a single object pointer in a _Myval or _Myptr field, and
 * they store, swap, release or destroy it. Destruction runs grj or gic on the object before
 * freeing a fixed-size block of 16 or 24 bytes. The iterator helpers advance, compare and
 * dereference a _ptr field over Entity* slots, and the element access reads a base pointer from a
 * container's first field. gwg and gwk read an __instance pointer that gwh or gwl must store
 * first.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Reads the __instance pointer from c's __Internal layout and hands it, with both schema and
    /// attribute pointers unchanged, to gtr, returning gtr's answer. __instance must already be
    /// set, for example by gwh; otherwise gtr receives whatever that field happens to hold.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gwg(global::weldavik.ifc.ac.__l2.xd* c, global::weldavik.ifc.def.schema.Attribute* attributeSchema, global::weldavik.ifc.AttributeBase* attribute)
    {
        return gtr(((global::weldavik.ifc.ac.__l2.xd.__Internal*) c)->__instance, attributeSchema, attribute);
    }

    /// <summary>
    /// Stores r as c's __instance and returns c itself so the call can be chained; this is the step
    /// that primes c for gwg.
    /// </summary>
    internal static unsafe global::weldavik.ifc.ac.__l2.xd* gwh(global::weldavik.ifc.ac.__l2.xd* c, global::f.__l8.td* r)
    {
        ((global::weldavik.ifc.ac.__l2.xd.__Internal*) c)->__instance = r;
        return c;
    }

    /// <summary>
    /// Same pattern as gwg for the inverse case: reads __instance from c and forwards it with both
    /// arguments to gtv. gwl is the matching setter and must run first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gwk(global::weldavik.ifc.ad.__l2.xe* c, global::weldavik.ifc.def.schema.AttributeInverse* attributeInverseSchema, global::weldavik.ifc.wj* inverseAttributeList)
    {
        return gtv(((global::weldavik.ifc.ad.__l2.xe.__Internal*) c)->__instance, attributeInverseSchema, inverseAttributeList);
    }

    /// <summary>
    /// Sets c's __instance to r and returns c, preparing it for gwk.
    /// </summary>
    internal static unsafe global::weldavik.ifc.ad.__l2.xe* gwl(global::weldavik.ifc.ad.__l2.xe* c, global::f.__l11.te* r)
    {
        ((global::weldavik.ifc.ad.__l2.xe.__Internal*) c)->__instance = r;
        return c;
    }

    /// <summary>
    /// Puts c in the empty state by nulling _Myval, so gyq then reports false and gys finds nothing
    /// to destroy.
    /// </summary>
    internal static unsafe global::std.cr* gwo(global::std.cr* c)
    {
        ((global::std.cr.__Internal*) c)->_Myval = null;
        return c;
    }

    /// <summary>
    /// Identity: returns _Arg as given, with no copy or check.
    /// </summary>
    internal static unsafe global::std.cr* gwu(global::std.cr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves the held pointer from _Right into c. The value is read first, then _Right is nulled,
    /// then c takes it, so afterward only c refers to the object and destroying both through gys
    /// frees it once. Whatever c held before is overwritten without being destroyed, so c is
    /// expected to be empty here, as after the one-argument gwo.
    /// </summary>
    internal static unsafe global::std.cr* gwo(global::std.cr* c, global::std.cr* _Right)
    {
        global::weldavik.ifc.types.IfcSelectBase* r = ((global::std.cr.__Internal*) _Right)->_Myval;
        ((global::std.cr.__Internal*) _Right)->_Myval = null;
        ((global::std.cr.__Internal*) c)->_Myval = r;
        return c;
    }

    /// <summary>
    /// Passes the same address to hdj twice, once viewed as zx and once as abd, so both parameters
    /// refer to one object.
    /// </summary>
    internal static unsafe void gwv(global::std.ws* c)
    {
        hdj((global::std.zx*) c, (global::std.abd*) c);
    }

    internal static unsafe void gwx(global::std.xs* c)
    {
        hgm((global::std.xs*) c);
    }

    /// <summary>
    /// Reinterprets c as a pointer to its first field, treating the start of xu as an Entity* slot.
    /// </summary>
    internal static unsafe global::weldavik.ifc.Entity** gxd(global::weldavik.ifc.xu* c)
    {
        return (global::weldavik.ifc.Entity**) c;
    }

    /// <summary>
    /// Forwards to hgk with both objects viewed as ws and returns c for chaining, in the manner of
    /// an assignment.
    /// </summary>
    internal static unsafe global::std.vf* mft(global::std.vf* c, global::std.vf* _Right)
    {
        hgk((global::std.ws*) c, (global::std.ws*) _Right);
        return c;
    }

    /// <summary>
    /// gxp, gxq, gxr, gxs, gxt, gxy, gxz, gya and gyb each pass c straight to hgs, hgy, hhe, hhk,
    /// hhq, hhs, hhy, hie and hik, in that order.
    /// </summary>
    internal static unsafe void gxp(global::std.yu* c)
    {
        hgs(c);
    }

    internal static unsafe void gxq(global::std.yv* c)
    {
        hgy(c);
    }

    internal static unsafe void gxr(global::std.yw* c)
    {
        hhe(c);
    }

    internal static unsafe void gxs(global::std.yx* c)
    {
        hhk(c);
    }

    internal static unsafe void gxt(global::std.ve* c)
    {
        hhq(c);
    }

    internal static unsafe global::std.wr* gxv(global::std.wr* c)
    {
        return c;
    }

    internal static unsafe void gxy(global::std.zc* c)
    {
        hhs(c);
    }

    internal static unsafe void gxz(global::std.zd* c)
    {
        hhy(c);
    }

    internal static unsafe void gya(global::std.ze* c)
    {
        hie(c);
    }

    internal static unsafe void gyb(global::std.vd* c)
    {
        hik(c);
    }

    internal static unsafe global::std.wq* gyd(global::std.wq* c)
    {
        return c;
    }

    /// <summary>
    /// Copies the one double at value into c and returns c. Both gyn and the two-argument gyo treat
    /// all of tw as a single 8-byte double.
    /// </summary>
    internal static unsafe global::weldavik.unit.tw* gyn(global::weldavik.unit.tw* c, global::weldavik.unit.tw* value)
    {
        *(double*) c = *(double*) value;
        return c;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::weldavik.unit.tw* gyo(global::weldavik.unit.tw* c, global::weldavik.unit.tw* value)
    {
        *(double*) c = *(double*) value;
        return c;
    }

    /// <summary>
    /// Sets the double in c to 0.0 and returns c.
    /// </summary>
    internal static unsafe global::weldavik.unit.tw* gyo(global::weldavik.unit.tw* c)
    {
        *(double*) c = default;
        return c;
    }

    /// <summary>
    /// Replaces the owned pointer with _Ptr and destroys the old one. The new value is stored
    /// before grj runs, so c never refers to an object being torn down. A non-null old value goes
    /// through grj and then has its 16-byte block freed; a null old value frees nothing.
    /// </summary>
    internal static unsafe void gyp(global::std.cr* c, global::weldavik.ifc.types.IfcSelectBase* _Ptr)
    {
        global::weldavik.ifc.types.IfcSelectBase* r = ((global::std.cr.__Internal*) c)->_Myval;
        ((global::std.cr.__Internal*) c)->_Myval = _Ptr;
        if (r != null)
        {
            grj(r);
            delete((void*) r, 16);
        }
    }

    /// <summary>
    /// True exactly when _Myval is non-null; the 1/0 byte step only turns the comparison into a
    /// bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gyq(global::std.cr* c)
    {
        var r = ((global::std.cr.__Internal*) c)->_Myval != default ? (byte) 1 : (byte) 0;
        return r != 0;
    }

    /// <summary>
    /// Returns the held pointer without giving up ownership, so c still destroys it later.
    /// </summary>
    internal static unsafe global::weldavik.ifc.types.IfcSelectBase* gyr(global::std.cr* c)
    {
        return ((global::std.cr.__Internal*) c)->_Myval;
    }

    /// <summary>
    /// Destroys the held object, if any, with grj and frees its 16-byte block. _Myval itself is not
    /// reset here.
    /// </summary>
    internal static unsafe void gys(global::std.cr* c)
    {
        global::weldavik.ifc.types.IfcSelectBase* r;
        if ((r = ((global::std.cr.__Internal*) c)->_Myval) != default)
        {
            grj(r);
            delete((void*) r, 16);
        }
    }

    /// <summary>
    /// Returns the buffer pointer that gyv stored from kbb.
    /// </summary>
    internal static unsafe char* gyt(global::msclr.interop.details.fp* c)
    {
        return ((global::msclr.interop.details.fp.__Internal*) c)->_Data;
    }

    /// <summary>
    /// Hands _Data to kbf, the counterpart of the kbb call in gyv.
    /// </summary>
    internal static unsafe void gyu(global::msclr.interop.details.fp* c)
    {
        kbf(((global::msclr.interop.details.fp.__Internal*) c)->_Data);
    }

    /// <summary>
    /// Requests room for _size two-byte chars and stores the pointer kbb returns in _Data. Example:
    /// _size = 5 asks kbb for 10.
    /// </summary>
    internal static unsafe global::msclr.interop.details.fp* gyv(global::msclr.interop.details.fp* c, ulong _size)
    {
        ulong r;
        // 9223372036854775807 is the largest count whose double, 18446744073709551614, still fits
        // in ulong. A larger count would wrap when doubled, for example 2^63 becomes 0, so the
        // size saturates to ulong.MaxValue instead of shrinking.
        if (_size <= 9223372036854775807UL)
        {
            r = _size * 2;
        }
        else
        {
            r = 18446744073709551615UL;
        }

        ((global::msclr.interop.details.fp.__Internal*) c)->_Data = kbb(r);
        return c;
    }

    /// <summary>
    /// Same replace-then-destroy order as gyp, applied to hw's _Myptr: _Ptr is stored first, then a
    /// non-null old pointer goes through gic and its 24-byte block is freed.
    /// </summary>
    internal static unsafe void gyw(global::std.hw* c, global::std.fg* _Ptr)
    {
        global::std.fg* r = ((global::std.hw.__Internal*) c)->_Myptr;
        ((global::std.hw.__Internal*) c)->_Myptr = _Ptr;
        if (r != null)
        {
            gic(r);
            delete((void*) r, 24);
        }
    }

    /// <summary>
    /// True when _Myptr is non-null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gyx(global::std.hw* c)
    {
        var r = ((global::std.hw.__Internal*) c)->_Myptr != default ? (byte) 1 : (byte) 0;
        return r != 0;
    }

    /// <summary>
    /// gyy and gyz both return _Myptr without transferring ownership.
    /// </summary>
    internal static unsafe global::std.fg* gyy(global::std.hw* c)
    {
        return ((global::std.hw.__Internal*) c)->_Myptr;
    }

    internal static unsafe global::std.fg* gyz(global::std.hw* c)
    {
        return ((global::std.hw.__Internal*) c)->_Myptr;
    }

    /// <summary>
    /// Locates element _Pos by reading fg's first field as a base address and advancing 8 bytes per
    /// element. Example: _Pos = 3 yields base + 24. No bounds check is made, so _Pos must be below
    /// the element count.
    /// </summary>
    internal static unsafe global::std.fh* gza(global::std.fg* c, ulong _Pos)
    {
        return (global::std.fh*) ((byte*) *(global::std.fh**) c + 8 * _Pos);
    }

    /// <summary>
    /// Returns the base address that gza indexes from, which is element 0.
    /// </summary>
    internal static unsafe global::std.fh* gzd(global::std.fg* c)
    {
        return *(global::std.fh**) c;
    }

    internal static unsafe void gze(global::std.fg* c, global::std.fh* _Val)
    {
        heh(c, _Val);
    }

    internal static unsafe void gzf(global::std.fg* c)
    {
        gic(c);
    }

    /// <summary>
    /// Returns fh's _Myfirst field.
    /// </summary>
    internal static unsafe global::weldavik.ifc.def.schema.Attribute* gzg(global::std.fh* c)
    {
        return ((global::std.fh.__Internal*) c)->_Myfirst;
    }

    internal static unsafe global::weldavik.ifc.def.schema.Attribute* gzi(global::std.hx* c)
    {
        return ((global::std.hx.__Internal*) c)->_Myptr;
    }

    /// <summary>
    /// Iterator inequality: true when the two _ptr fields differ. hir is the equality counterpart.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gzj(global::std.tl* c, global::std.tl* _Right)
    {
        return (((global::std.tl.__Internal*) c)->_ptr == ((global::std.tl.__Internal*) _Right)->_ptr ? (byte) 1 : (byte) 0) == 0;
    }

    /// <summary>
    /// Pre-increment: advances _ptr by one Entity* slot and returns c. The dereference in gzl reads
    /// the new position.
    /// </summary>
    internal static unsafe global::std.cg* gzk(global::std.cg* c)
    {
        ((global::std.cg.__Internal*) c)->_ptr = ((global::std.cg.__Internal*) c)->_ptr + 1;
        return c;
    }

    internal static unsafe global::weldavik.ifc.Entity** gzl(global::std.cg* c)
    {
        return ((global::std.cg.__Internal*) c)->_ptr;
    }

    /// <summary>
    /// Returns _Myfirst, the first-element slot; gzo and gzp forward to hem and hix.
    /// </summary>
    internal static unsafe global::weldavik.ifc.Entity** gzn(global::std.iw* c)
    {
        return ((global::std.iw.__Internal*) c)->_Myfirst;
    }

    internal static unsafe void gzo(global::std.iw* c, global::weldavik.ifc.Entity** _Val)
    {
        hem(c, _Val);
    }

    internal static unsafe void gzp(global::std.iw* c)
    {
        hix(c);
    }

    /// <summary>
    /// Reads em's first field as the address of its first Entity* slot. gzv puts the same value
    /// into an iterator.
    /// </summary>
    internal static unsafe global::weldavik.ifc.Entity** gzt(global::std.em* c)
    {
        return *(global::weldavik.ifc.Entity***) c;
    }

    /// <summary>
    /// Fills the caller-supplied iterator r with em's first field and returns r, so r starts at
    /// element 0.
    /// </summary>
    internal static unsafe global::std.cg* gzv(global::std.em* c, global::std.cg* r)
    {
        (*(global::std.cg.__Internal*) r)._ptr = *(global::weldavik.ifc.Entity***) c;
        return r;
    }

    internal static unsafe void gzw(global::std.em* c)
    {
        hiy(c);
    }

    internal static unsafe global::std.gj* gjj(global::std.gj* c)
    {
        return c;
    }

    internal static unsafe global::weldavik.ifc.def.schema.ObjectBase** gzy(global::std.ix* c)
    {
        return ((global::std.ix.__Internal*) c)->_Myfirst;
    }

    internal static unsafe void haa(global::std.ix* c)
    {
        hiz(c);
    }

    /// <summary>
    /// Returns _Myptr advanced by _Off bytes. Example: _Off = 4 points at the fifth byte; hag is
    /// the _Off = 0 case.
    /// </summary>
    internal static unsafe sbyte* haf(global::std.bh* c, ulong _Off)
    {
        return ((global::std.bh.__Internal*) c)->_Myptr + _Off;
    }

    internal static unsafe sbyte* hag(global::std.bh* c)
    {
        return ((global::std.bh.__Internal*) c)->_Myptr;
    }

    internal static unsafe global::std.fu* gji(global::std.fu* c)
    {
        return c;
    }

    /// <summary>
    /// Stores A_0 as the node pointer _Ptr and returns c; hgg does the same for abp.
    /// </summary>
    internal static unsafe global::std.tk* hav(global::std.tk* c, global::std.zw* A_0, global::std.zx* A_1)
    {
        ((global::std.tk.__Internal*) c)->_Ptr = A_0;
        return c;
    }

    internal static unsafe void hax(global::std.zz* c)
    {
        hor((global::std.abo*) c);
    }

    internal static unsafe void hay(global::std.aaa* c)
    {
        hon((global::std.abn*) c);
    }

    /// <summary>
    /// Points the iterator at A_0 and returns c; hiu does the same for tl.
    /// </summary>
    internal static unsafe global::std.cg* haz(global::std.cg* c, global::weldavik.ifc.Entity** A_0, global::std._Container_base0* A_1)
    {
        ((global::std.cg.__Internal*) c)->_ptr = A_0;
        return c;
    }

    internal static unsafe sbyte* hbd(sbyte** _It)
    {
        return *_It;
    }

    internal static unsafe global::weldavik.ifc.def.schema.Attribute** hbf(global::weldavik.ifc.def.schema.Attribute** _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.AttributeBase** hbg(global::weldavik.ifc.AttributeBase** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ulong hbj(ulong _Len)
    {
        return _Len;
    }

    internal static unsafe global::weldavik.ifc.def.schema.Attribute* hbl(global::weldavik.ifc.def.schema.Attribute* _Val)
    {
        return _Val;
    }

    internal static unsafe global::std.fh* hbm(global::std.fh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.Entity*** hbn(global::weldavik.ifc.Entity*** _Arg)
    {
        return _Arg;
    }

    internal static unsafe byte** hbp(byte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void hby(double** _First, double** _Last)
    {
    }

    internal static unsafe double** hca(double** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void hce(long** _First, long** _Last)
    {
    }

    internal static unsafe long** hcg(long** _Arg)
    {
        return _Arg;
    }

    internal static unsafe d.__l5.wi* hcn(d.__l5.wi* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// hcp through hcw share one body: each passes A_0, viewed as xs, to hgm and then returns false
    /// whatever c points to. gwx calls hgm in the same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcp(global::weldavik.ifc.yo* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcq(global::weldavik.ifc.ym* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcr(global::weldavik.ifc.yk* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcs(global::weldavik.ifc.AttributeString* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hct(global::weldavik.ifc.AttributeGuid* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcu(global::weldavik.ifc.AttributeLogical* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcv(global::weldavik.ifc.AttributeBinary* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hcw(global::weldavik.ifc.AttributeEnumeration* c, global::std.uz* A_0)
    {
        hgm((global::std.xs*) A_0);
        return false;
    }

    /// <summary>
    /// Unchecked reinterpretation: nothing tests whether pBase really is the target kind, so the
    /// caller must already know it. hda and hdb do the same for their types.
    /// </summary>
    internal static unsafe global::weldavik.ifc.AttributeArray* hcy(global::weldavik.ifc.AttributeBase* pBase)
    {
        return (weldavik.ifc.AttributeArray*) pBase;
    }

    internal static unsafe global::weldavik.ifc.AttributeList* hda(global::weldavik.ifc.AttributeBase* pBase)
    {
        return (weldavik.ifc.AttributeList*) pBase;
    }

    internal static unsafe global::weldavik.ifc.AttributeSet* hdb(global::weldavik.ifc.AttributeBase* pBase)
    {
        return (weldavik.ifc.AttributeSet*) pBase;
    }

    internal static unsafe global::e.__l2.wk* hdd(global::e.__l2.wk* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Starts the holder with a null _Myval.
    /// </summary>
    internal static unsafe global::std.aas* hdg(global::std.aas* c, global::std._Zero_then_variadic_args_t A_0)
    {
        ((global::std.aas.__Internal*) c)->_Myval = default;
        return c;
    }

    internal static unsafe global::std.aat* hdh(global::std.aat* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer that r refers to into _Myval; the tag argument only selects this
    /// overload.
    /// </summary>
    internal static unsafe global::std.aas* hdi(global::std.aas* c, global::std._One_then_variadic_args_t __unnamed000, global::std.aat* _Val1, global::weldavik.ifc.types.IfcSelectBase** r)
    {
        ((global::std.aas.__Internal*) c)->_Myval = *r;
        return c;
    }

    internal static unsafe weldavik.Guid* hdk(weldavik.Guid* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.Entity** hdl(global::weldavik.ifc.Entity** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.uz* hdm(std.uz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe weldavik.LogicalValue* hdn(weldavik.LogicalValue* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.vf* hdo(global::std.vf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.wr* hdq(global::std.wr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange: writes the new value, reinterpreted as long*, into *_Val and returns the previous
    /// one. Example: with *_Val = p and *_New_val = q, afterwards *_Val is q and p is returned.
    /// hdu, hed, hee and hnm follow the same order for their types.
    /// </summary>
    internal static unsafe long* hdr(long** _Val, void** _New_val)
    {
        var r = *_Val;
        *_Val = (long*) *_New_val;
        return r;
    }

    internal static unsafe global::std.wq* hdt(global::std.wq* _Arg)
    {
        return _Arg;
    }

    internal static unsafe double* hdu(double** _Val, void** _New_val)
    {
        var r = *_Val;
        *_Val = (double*) *_New_val;
        return r;
    }

    internal static unsafe global::std.ui* hdw(global::std.ui* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.uh* hdx(global::std.uh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.ug* hdy(global::std.ug* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.uf* hdz(global::std.uf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.ub* hea(global::std.ub* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.ua* heb(global::std.ua* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.tz* hec(global::std.tz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.types.IfcSelectBase* hed(global::weldavik.ifc.types.IfcSelectBase** _Val, global::weldavik.ifc.types.IfcSelectBase** _New_val)
    {
        var r = *_Val;
        *_Val = *_New_val;
        return r;
    }

    internal static unsafe global::std.fg* hee(global::std.fg** _Val, global::std.fg** _New_val)
    {
        var r = *_Val;
        *_Val = *_New_val;
        return r;
    }

    internal static unsafe std.fh* hef(std.fh* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.fh* heg(std.fh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.def.schema.Attribute* hej(global::weldavik.ifc.def.schema.Attribute* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe global::weldavik.ifc.Entity** hek(global::weldavik.ifc.Entity** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe global::weldavik.ifc.Entity** hel(global::weldavik.ifc.Entity** _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.Entity** heo(global::weldavik.ifc.Entity** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe global::std.nd* hep(global::std.nd* _Val)
    {
        return _Val;
    }

    internal static unsafe global::std.ej* het(global::std.ej* _Val)
    {
        return _Val;
    }

    internal static unsafe void heu(global::std.fu* _Left, global::std.fu* _Right)
    {
    }

    internal static unsafe global::std.zv* hew(global::std.zv* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns whichever argument holds the higher address, comparing the stored pointers as
    /// unsigned numbers. On a tie _Left is returned.
    /// </summary>
    internal static unsafe sbyte** hex(sbyte** _Left, sbyte** _Right)
    {
        return (ulong)*_Left >= (ulong)*_Right ? _Left : _Right;
    }

    internal static unsafe sbyte* hgc(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// hgd and hge forward to hon and hor, the same targets that hay and hax reach.
    /// </summary>
    internal static unsafe void hgd(global::std.abn* c)
    {
        hon((global::std.abn*) c);
    }

    internal static unsafe void hge(global::std.abo* c)
    {
        hor((global::std.abo*) c);
    }

    /// <summary>
    /// Returns c reinterpreted as aat; him does the same starting from cr.
    /// </summary>
    internal static unsafe global::std.aat* hgf(global::std.aas* c)
    {
        return (global::std.aat*) c;
    }

    internal static unsafe global::std.abp* hgg(global::std.abp* c, global::std.zw* _Pnode, global::std.zx* _Plist)
    {
        ((global::std.abp.__Internal*) c)->_Ptr = _Pnode;
        return c;
    }

    internal static unsafe global::std.abd* hgh(global::std.abd* c, global::std.abd* _Al)
    {
        return c;
    }

    /// <summary>
    /// hgi, hgj and mgf return ws at its own address, reinterpreted as zx or abd.
    /// </summary>
    internal static unsafe global::std.zx* hgi(global::std.ws* c)
    {
        return (global::std.zx*) c;
    }

    internal static unsafe global::std.abd* hgj(global::std.ws* c)
    {
        return (global::std.abd*) c;
    }

    internal static unsafe global::std.abd* mgf(global::std.ws* c)
    {
        return (global::std.abd*) c;
    }

    internal static unsafe global::std.wr* hhp(global::std.ve* c)
    {
        return (global::std.wr*) c;
    }

    internal static unsafe global::std.wq* hij(global::std.vd* c)
    {
        return (global::std.wq*) c;
    }

    /// <summary>
    /// Releases ownership: returns the held pointer and nulls _Myval, so later gys or gyp calls on
    /// c will not destroy it. The caller then answers for the object, for example by passing it to
    /// hin.
    /// </summary>
    internal static unsafe global::weldavik.ifc.types.IfcSelectBase* hil(global::std.cr* c)
    {
        var r = ((global::std.cr.__Internal*) c)->_Myval;
        ((global::std.cr.__Internal*) c)->_Myval = default;
        return r;
    }

    internal static unsafe global::std.aat* him(global::std.cr* c)
    {
        return (global::std.aat*) c;
    }

    /// <summary>
    /// Destroys a non-null _Ptr with grj and frees 16 bytes; a null _Ptr is ignored.
    /// </summary>
    internal static unsafe void hin(global::std.aat* c, global::weldavik.ifc.types.IfcSelectBase* _Ptr)
    {
        if (_Ptr != null)
        {
            grj(_Ptr);
            delete((void*) _Ptr, 16);
        }
    }

    internal static unsafe global::std.lg* hio(global::std.lf* c)
    {
        return (global::std.lg*) c;
    }

    /// <summary>
    /// Same as hin for fg: gic, then a 24-byte free, both skipped when _Ptr is null.
    /// </summary>
    internal static unsafe void hip(global::std.lg* c, global::std.fg* _Ptr)
    {
        if (_Ptr != null)
        {
            gic(_Ptr);
            delete((void*) _Ptr, 24);
        }
    }

    /// <summary>
    /// Iterator equality by _ptr address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hir(global::std.tl* c, global::std.tl* _Right)
    {
        return (byte) (((global::std.tl.__Internal*) c)->_ptr == ((global::std.tl.__Internal*) _Right)->_ptr ? (byte) 1 : (byte) 0) != 0;
    }

    internal static unsafe global::std.tl* his(global::std.tl* c)
    {
        ((global::std.tl.__Internal*) c)->_ptr = ((global::std.tl.__Internal*) c)->_ptr + 1;
        return c;
    }

    internal static unsafe global::weldavik.ifc.Entity** hit(global::std.tl* c)
    {
        return ((global::std.tl.__Internal*) c)->_ptr;
    }

    internal static unsafe global::std.tl* hiu(global::std.tl* c, global::weldavik.ifc.Entity** _Parg, global::std._Container_base0* _Pvector)
    {
        ((global::std.tl.__Internal*) c)->_ptr = _Parg;
        return c;
    }

    /// <summary>
    /// Returns -1 (all bits set), a value hjg can never produce, so it stays distinct from every
    /// character code.
    /// </summary>
    internal static int hjd()
    {
        return (int) ~0;
    }

    /// <summary>
    /// Maps -1 to 0 and leaves every other value unchanged. Example: hje(-1) is 0 and hje(65) is
    /// 65.
    /// </summary>
    internal static int hje(int _Meta)
    {
        return _Meta != ~0 ? _Meta : 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool hjf(int _Left, int _Right)
    {
        return (byte) (_Left == _Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Widens through byte, so results span 0..255: sbyte -1 becomes 255, never -1. This keeps the
    /// hjd value apart from any character.
    /// </summary>
    internal static int hjg(sbyte _Ch)
    {
        return (byte) _Ch;
    }

    /// <summary>
    /// Narrows by truncation, so 255 becomes -1 and 65 stays 65; hjh(hjg(ch)) gives back ch.
    /// </summary>
    internal static sbyte hjh(int _Meta)
    {
        return (sbyte) _Meta;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool hji(sbyte _Left, sbyte _Right)
    {
        return (byte) (_Left == _Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// These SpecialName overloads return c and copy nothing from A_0.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.wp* hjp(global::std.wp* c, global::std.wp* A_0)
    {
        return c;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.wq* gyd(global::std.wq* c, global::std.wq* A_0)
    {
        return c;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.wr* gxv(global::std.wr* c, global::std.wr* A_0)
    {
        return c;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.abd* hku(global::std.abd* c, global::std.abd* A_0)
    {
        return c;
    }

    /// <summary>
    /// Runs grj on c, then frees its 16-byte block only when bit 0 of A_0 is set. Example: A_0 = 1
    /// frees it, while A_0 = 0 or 2 leaves the memory allocated. The pointer is returned either
    /// way, so after a freeing call it must not be dereferenced.
    /// </summary>
    internal static unsafe void* hkv(global::weldavik.ifc.types.IfcSelectBase* c, uint A_0)
    {
        grj(c);
        if ((A_0 & 1) != 0)
        {
            delete((void*) c, 16);
        }

        return (void*) c;
    }

    /// <summary>
    /// Same as hkv for fg, using gic and a 24-byte block, with the free again chosen by bit 0 of
    /// A_0.
    /// </summary>
    internal static unsafe void* hkw(global::std.fg* c, uint A_0)
    {
        gic(c);
        if ((A_0 & 1) != 0)
        {
            delete((void*) c, 24);
        }

        return (void*) c;
    }

    internal static unsafe global::std.fu* hky(global::std.fu* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// hla and hlb read the pointer stored at the given address; hlj, hlk, hlp and hlq do the same
    /// for double and long.
    /// </summary>
    internal static unsafe global::weldavik.ifc.Entity** hla(global::weldavik.ifc.Entity*** _It)
    {
        return *_It;
    }

    internal static unsafe global::weldavik.ifc.Entity** hlb(global::weldavik.ifc.Entity*** _Val)
    {
        return *_Val;
    }

    internal static unsafe long* hlc(long* _Arg)
    {
        return _Arg;
    }

    internal static unsafe double* hld(double* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* hle(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte** hlf(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.wq* hlg(global::std.wq* _Arg)
    {
        return _Arg;
    }

    internal static unsafe double** hlh(double** _Arg)
    {
        return _Arg;
    }

    internal static unsafe double* hlj(double** _It)
    {
        return *_It;
    }

    internal static unsafe double* hlk(double** _Val)
    {
        return *_Val;
    }

    internal static unsafe std.vd* hll(std.vd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.wr* hlm(global::std.wr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe long** hln(long** _Arg)
    {
        return _Arg;
    }

    internal static unsafe long* hlp(long** _It)
    {
        return *_It;
    }

    internal static unsafe long* hlq(long** _Val)
    {
        return *_Val;
    }

    internal static unsafe global::std.ve* hlr(global::std.ve* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.Entity** hlv(global::weldavik.ifc.Entity** _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.tk* hly(global::std.tk* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* hlz(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.vf* hma(global::std.vf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe double** hmb(double** _Arg)
    {
        return _Arg;
    }

    internal static unsafe long** hmc(long** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns true whatever _Arg is; hmn does the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hmd(d.__l5.wi* _Arg)
    {
        return true;
    }

    /// <summary>
    /// hmf, hmg and hmh match hcp: each passes A_1, viewed as xs, to hgm and returns false,
    /// whatever A_0 holds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hmf(global::weldavik.ifc.ty* c, global::weldavik.ifc.def.schema.Attribute* A_0, global::std.uz* A_1)
    {
        hgm((global::std.xs*) A_1);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hmg(global::weldavik.ifc.ue* c, global::weldavik.ifc.def.schema.Attribute* A_0, global::std.uz* A_1)
    {
        hgm((global::std.xs*) A_1);
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hmh(global::weldavik.ifc.za* c, global::weldavik.ifc.def.schema.Attribute* A_0, global::std.uz* A_1)
    {
        hgm((global::std.xs*) A_1);
        return false;
    }

    internal static unsafe global::weldavik.ifc.ac.__l2.xd* hml(global::weldavik.ifc.ac.__l2.xd* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hmn(global::e.__l2.wk* _Arg)
    {
        return true;
    }

    internal static unsafe global::weldavik.ifc.ad.__l2.xe* hmp(global::weldavik.ifc.ad.__l2.xe* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::weldavik.ifc.types.IfcSelectBase** hmr(global::weldavik.ifc.types.IfcSelectBase** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Frees a 40-byte block at _Ptr.
    /// </summary>
    internal static unsafe void hmt(global::std.abd* _Al, global::std.zw* _Ptr)
    {
        delete((void*) _Ptr, 40);
    }

    internal static unsafe global::std.abd* hmu(global::std.abd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.wr* hmx(global::std.wr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.wq* hmy(global::std.wq* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.fh* hna(global::std.fh** _It)
    {
        return *_It;
    }

    internal static unsafe global::weldavik.ifc.Entity** hnd(global::weldavik.ifc.Entity** _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* hng(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe global::std.zx* hnh(global::std.zx* _Val)
    {
        return _Val;
    }

    internal static unsafe global::std.abd* hni(global::std.abd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void hnk(long* _First, long* _Last, global::std.wr* _Al)
    {
    }

    internal static unsafe void hnl(double* _First, double* _Last, global::std.wq* _Al)
    {
    }

    internal static unsafe global::weldavik.ifc.types.IfcSelectBase* hnm(global::weldavik.ifc.types.IfcSelectBase** _Val, void** _New_val)
    {
        var r = *_Val;
        *_Val = (global::weldavik.ifc.types.IfcSelectBase*) *_New_val;
        return r;
    }

    internal static unsafe global::std.aaa* hnn(global::std.aaa* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.zz* hno(global::std.zz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void hnp(global::weldavik.ifc.Entity** _First, global::weldavik.ifc.Entity** _Last, global::std.mi* _Al)
    {
    }

    internal static unsafe void hnq(global::weldavik.ifc.Entity** _First, global::weldavik.ifc.Entity** _Last, global::std.gj* _Al)
    {
    }

    internal static unsafe void hnt(global::weldavik.ifc.def.schema.ObjectBase** _First, global::weldavik.ifc.def.schema.ObjectBase** _Last, global::std.mj* _Al)
    {
    }

    /// <summary>
    /// Frees c's 24 bytes only when _Dealloc is true and otherwise does nothing; hoe behaves the
    /// same.
    /// </summary>
    internal static unsafe void hny(global::std.acy* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete((void*) c, 24);
        }
    }

    internal static unsafe void hoe(global::std.acx* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete((void*) c, 24);
        }
    }

    internal static unsafe global::weldavik.ifc.Entity** hol(global::weldavik.ifc.Entity** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Views c as adj and forwards to hub; hqx does the same for adz.
    /// </summary>
    internal static unsafe void hom(global::std.acw* c)
    {
        hub((global::std.adj*) c);
    }

    /// <summary>
    /// hov and mgk return adl at its own address as abd.
    /// </summary>
    internal static unsafe global::std.abd* hov(global::std.adl* c)
    {
        return (global::std.abd*) c;
    }

    internal static unsafe global::std.abd* mgk(global::std.adl* c)
    {
        return (global::std.abd*) c;
    }

    /// <summary>
    /// Calls hsn on the same object viewed as abd and only then stores its result in _Myhead.
    /// </summary>
    internal static unsafe void hox(global::std.ws* c)
    {
        ((global::std.ws.__Internal*) c)->_Myhead = hsn((global::std.abd*) c);
    }

    internal static unsafe global::std.abr* hoz(global::std.ws* c, global::std.abr* r)
    {
        return r;
    }

    internal static unsafe global::std.wr* hpb(global::std.aaq* c)
    {
        return (global::std.wr*) c;
    }

    /// <summary>
    /// Calls hhq on _Myfirst only when it is non-null, so an empty value is left alone. hpg and hqh
    /// follow the same pattern with hik and hiy.
    /// </summary>
    internal static unsafe void hpd(global::std.adn* c)
    {
        var first = ((global::std.adn.__Internal*) c)->_Myfirst;
        if (first != default)
        {
            hhq(first);
        }
    }

    internal static unsafe global::std.wq* hpe(global::std.aap* c)
    {
        return (global::std.wq*) c;
    }

    internal static unsafe void hpg(global::std.adp* c)
    {
        var first = ((global::std.adp.__Internal*) c)->_Myfirst;
        if (first != default)
        {
            hik(first);
        }
    }

    /// <summary>
    /// Compares the requested capacity with the bound from huy; above it, huw is called before hux
    /// is reached. Example: with a bound of 100, _Newcapacity = 101 takes the huw path but 100 does
    /// not, since the test is strictly greater.
    /// </summary>
    internal static unsafe void hpr(global::std.ve* c, ulong _Newcapacity)
    {
        if (_Newcapacity > huy(c))
        {
            huw();
        }

        hux(c, _Newcapacity);
    }

    /// <summary>
    /// Same check as hpr, using hvb for the bound, huz when it is exceeded and hva for the work.
    /// </summary>
    internal static unsafe void hpz(global::std.vd* c, ulong _Newcapacity)
    {
        if (_Newcapacity > hvb(c))
        {
            huz();
        }

        hva(c, _Newcapacity);
    }

    internal static unsafe global::std.km* gjo(global::std.km* c)
    {
        return c;
    }

    internal static unsafe void hqe(global::std.tl* c, global::std.tl* _Right)
    {
    }

    internal static unsafe global::std.gj* hqg(global::std.gj* c, global::std.gj* _Al)
    {
        return c;
    }

    internal static unsafe void hqh(global::std.ne* c)
    {
        var first = ((global::std.ne.__Internal*) c)->_Myfirst;
        if (first != default)
        {
            hiy(first);
        }
    }

    /// <summary>
    /// hqi, hql, mgo and hqo return the container at its own address under another struct type.
    /// </summary>
    internal static unsafe global::std.mi* hqi(global::std.iw* c)
    {
        return (global::std.mi*) c;
    }

    internal static unsafe global::std.mi* hqk(global::std.mi* c)
    {
        return c;
    }

    internal static unsafe global::std.gj* hql(global::std.em* c)
    {
        return (global::std.gj*) c;
    }

    internal static unsafe global::std.gj* mgo(global::std.em* c)
    {
        return (global::std.gj*) c;
    }

    /// <summary>
    /// Same check as hpr, using hvq, hvo and hvp.
    /// </summary>
    internal static unsafe void hqm(global::std.em* c, ulong _Newcapacity)
    {
        if (_Newcapacity > hvq(c))
        {
            hvo();
        }

        hvp(c, _Newcapacity);
    }

    internal static unsafe global::std.mj* hqo(global::std.ix* c)
    {
        return (global::std.mj*) c;
    }

    internal static unsafe global::std.mj* hqq(global::std.mj* c)
    {
        return c;
    }

    /// <summary>
    /// Copies _Count bytes with memmove, which allows the source and destination ranges to overlap,
    /// and returns the destination.
    /// </summary>
    internal static unsafe sbyte* hqr(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Translates mode bits into another bit set. Examples: _Mode = 0 gives 4|2 = 6; _Mode = 1
    /// gives 2; _Mode = 3 gives 0; _Mode = 12 gives 4|2|8|16 = 30.
    /// </summary>
    internal static int hqs(int _Mode)
    {
        var c = 0;
        // The base is 0 when bit 1 of _Mode is set and 4 otherwise.
        var r = (_Mode & 1) != 0 ? c : 4;
        c = r;
        // Bit 2 works inverted: it adds 2 to the result only when it is absent.
        if ((_Mode & 2) == 0)
        {
            c = c | 2;
        }

        if ((_Mode & 8) != 0)
        {
            c = c | 8;
        }

        // Input bit 4 turns into output bit 16, while input bit 8 passes through as 8.
        if ((_Mode & 4) != 0)
        {
            c = c | 16;
        }

        return c;
    }

    internal static unsafe void hqx(global::std.adz* c)
    {
        hub((global::std.adj*) c);
    }

    internal static unsafe global::std.abu* hqy(global::std.abu* c)
    {
        return c;
    }

    internal static unsafe global::weldavik.ifc.Entity** hrb(global::weldavik.ifc.Entity** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe double* hre(double* _Ptr)
    {
        return _Ptr;
    }
}
