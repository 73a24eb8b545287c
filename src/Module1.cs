/*
 * Sets up and tears down a module that mixes managed and native code, and declares native
 * functions that take pointers to document, page, word, outline, link and parameter structures.
 * Loading goes through bz, which counts the load in the shared al inside a constrained region and
 * reports a failure using a message kept in a GCHandle slot in the LanguageSupport context (cc,
 * ce, cf, cd). Unloading is driven by bw, which cx registers for both DomainUnload and
 * ProcessExit; the l flag lets it act once, and it calls bv only when al reaches zero. cl, cm and
 * cn keep a call count in ax, and the _initatexit methods allocate exit lists held in encoded
 * form. ct turns native error codes into managed exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// bw sets this to 1 atomically the first time it passes its check, so a second unload event
	/// does nothing; bg sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int l;

	/// <summary>
	/// bl resets this to Progress.State.Uncertain; w, ad and ag have matching resets in bj, bi and
	/// bk.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State o;

	[FixedAddressValueType]
	internal static bool s;

	[FixedAddressValueType]
	internal static Progress.State w;

	/// <summary>
	/// bw does its exit work only while this is nonzero; bf sets it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int aa;

	[FixedAddressValueType]
	internal static Progress.State ad;

	[FixedAddressValueType]
	internal static Progress.State ag;

	/// <summary>
	/// Capacity of the app-domain exit list in entries; _initatexit_app_domain sets it to 32 to
	/// match its 128-byte buffer.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list, stored as returned by _encode_pointer, so it has to go
	/// through _decode_pointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void** __onexitbegin_app_domain;

	/// <summary>
	/// End of the used part of the list; it starts equal to the start pointer, so a new list holds
	/// no entries.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void** __onexitend_app_domain;

	/// <summary>
	/// When non-null, cg wraps it as a GCHandle; cl sets it to null whenever ck reports false.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* aw;

	/// <summary>
	/// Counter kept by cl and cn: every cl raises it, every cn lowers it, and cj runs when it
	/// returns to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int ax;

	/// <summary>
	/// Declared as unmanaged with PreserveSig and without DllImport, so its body is native code
	/// bound inside this module; the same holds for the other externs marked this way.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void* _getFiberPtrId();

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	/// <summary>
	/// Win32 Sleep blocks the calling thread for the given number of milliseconds; 0 gives up the
	/// rest of the time slice.
	/// </summary>
	[DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// Never returns, because it always throws; bz depends on this so that nothing after its catch
	/// blocks runs.
	/// </summary>
	public static void cu(string message, Exception innerException)
	{
		throw new Exception(message, innerException);
	}

	public static void cu(string message)
	{
		throw new Exception(message);
	}

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void cv();

	/// <summary>
	/// Throws an AggregateException that holds only the non-null arguments; with innerException
	/// null and cleanupException set it holds one exception, and with both null it holds none.
	/// </summary>
	public static void cw(Exception innerException, Exception cleanupException)
	{
		throw new AggregateException(Array.FindAll(new Exception[] { innerException, cleanupException }, e => e != null));
	}

	/// <summary>
	/// Hooks the same handler to both DomainUnload and ProcessExit, so the handler can be called
	/// twice; bw guards against that with l.
	/// </summary>
	public static void cx(EventHandler handler)
	{
		AppDomain.CurrentDomain.DomainUnload += handler;
		AppDomain.CurrentDomain.ProcessExit += handler;
	}

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	/// <summary>
	/// _encode_pointer and _decode_pointer are inverse C runtime calls; a pointer stored encoded,
	/// such as the exit-list starts below, has to be decoded before use.
	/// </summary>
	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encode_pointer(void* pointer);

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _decode_pointer(void* pointer);

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encoded_null();

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// C++ operator new and delete from the C runtime; the @ lets C# use the keyword as a name.
	/// Memory passed to delete, as in cq and cs, has to come from this allocator.
	/// </summary>
	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* @new(uint size);

	[DllImport("msvcr80", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void delete(void* pointer);

	/// <summary>
	/// Each native function from here on takes a pointer to a native structure as its first
	/// argument. char* results are 16-bit character strings, sbyte* results are byte strings, and
	/// bool results and arguments are marshalled as a single byte (U1).
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void cz(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int da(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double db(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dc(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dd(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double de(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double df(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool dg(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool dh(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool di(LinkDestInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int dj(LinkActionInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern sbyte* dk(LinkActionInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern sbyte* dl(LinkActionInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void dm(LinkInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dn(LinkInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dp(LinkInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dq(LinkInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dr(LinkInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern LinkActionInterop* ds(LinkInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void dt(PDFPageInterop* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* du(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool dv(PDFPageInterop* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int dw(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dx(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double dy(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int dz(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern sbyte* ea(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern PDFTextWordInterop* eb(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern OutlineItemInterop* ec(OutlineItemInterop* p0, void* p1, AFPDFDocInterop* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* ed(OutlineItemInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int ee(OutlineItemInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int ef(OutlineItemInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int eg(OutlineItemInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int eh(OutlineItemInterop* p0);

	/// <summary>
	/// Reads the link to the next word directly from the structure; a null result ends the chain,
	/// the same test cs uses to stop.
	/// </summary>
	public unsafe static PDFTextWordInterop* ei(PDFTextWordInterop* word)
	{
		return word->nextStringFar;
	}

	/// <summary>
	/// Results come back through the four double pointers, which must point at writable storage.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ej(PDFTextWordInterop* p0, double* p1, double* p2, double* p3, double* p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int ek(PDFTextWordInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* el(PDFTextWordInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern sbyte* em(PDFTextWordInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double en(PDFTextWordInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void eo(PDFTextWordInterop* p0, double* p1, double* p2, double* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern AFPDFDocInterop* ep(AFPDFDocInterop* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void eq(AFPDFDocInterop* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void er(AFPDFDocInterop* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void es(AFPDFDocInterop* p0, int p1, int p2, int p3, int p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool et(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int eu(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ew(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ex(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ey(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int ez(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fa(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fb(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fc(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fd(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fe(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ff(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fg(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fh(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fi(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fj(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fk(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fl(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fm(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fn(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern float fo(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fp(AFPDFDocInterop* p0, float p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool fq(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void fr(AFPDFDocInterop* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern double fs(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ft(AFPDFDocInterop* p0, double p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern SearchResultInterop* fu(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int fv(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* fw(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* fx(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* fy(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* fz(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* ga(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* gb(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern sbyte* gc(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern sbyte* gd(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool ge(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool gf(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void gg(AFPDFDocInterop* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void gh(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gi(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* gj(PDFPageInterop* p0, int p1, int p2, int p3, int p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void gk(PDFPageInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern byte* gl(PDFPageInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gm(PDFPageInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gn(PDFPageInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int go(PDFPageInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gp(PDFPageInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gq(PDFPageInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void gr(PDFPageInterop* p0, double p1, int p2, uint p3, uint p4, int p5);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gs(AFPDFDocInterop* p0, int p1, int p2, int p3, int p4, double p5, [MarshalAs(UnmanagedType.U1)] bool p6, void* p7, [MarshalAs(UnmanagedType.U1)] bool p8);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool gt(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern PDFPageInterop* gu(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gv(AFPDFDocInterop* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gw(AFPDFDocInterop* p0, void* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gx(AFPDFDocInterop* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int gy(AFPDFDocInterop* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void gz(AFPDFDocInterop* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ha(AFPDFDocInterop* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hb(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hc(AFPDFDocInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int hd(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int he(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int hf(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int hg(AFPDFDocInterop* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int hh(AFPDFDocInterop* p0, sbyte* p1, int p2, int p3);

	/// <summary>
	/// hi and hj each take two input doubles and write two results through pointers: ints for hi
	/// and doubles for hj.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hi(AFPDFDocInterop* p0, double p1, double p2, int* p3, int* p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hj(AFPDFDocInterop* p0, double p1, double p2, double* p3, double* p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern XPDFParamsInterop* hk(XPDFParamsInterop* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hl(XPDFParamsInterop* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hm(XPDFParamsInterop* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool hn(XPDFParamsInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ho(XPDFParamsInterop* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool hp(XPDFParamsInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hq(XPDFParamsInterop* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool hr(XPDFParamsInterop* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void hs(XPDFParamsInterop* p0, sbyte* p1);

	/// <summary>
	/// Returns false only when the DllMain reason is 0 or 1 and the vcclrit reason is still
	/// uint.MaxValue; for example, reason 1 with vcclrit at uint.MaxValue gives false, while reason
	/// 2 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool az()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// Ignores the cookie and returns 0 in every case.
	/// </summary>
	internal unsafe static int ba(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True in either of two cases: bb() holds while ai is false, or bc() holds while ak is false
	/// and native startup is still uninitialized. bu clears ai and ak and can set startup back to
	/// uninitialized, so this can become true again.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bd()
	{
		return (bb() && !ai) || (bc() && !ak && __native_startup_state == __enative_startup_state.uninitialized);
	}

	/// <summary>
	/// bf through bl each reset one shared field: the counters to 0, s to false and the
	/// Progress.State fields to Uncertain.
	/// </summary>
	internal static void bf()
	{
		aa = 0;
	}

	internal static void bg()
	{
		l = 0;
	}

	internal static void bh()
	{
		s = false;
	}

	internal static void bi()
	{
		ad = Progress.State.Uncertain;
	}

	internal static void bj()
	{
		w = Progress.State.Uncertain;
	}

	internal static void bk()
	{
		ag = Progress.State.Uncertain;
	}

	internal static void bl()
	{
		o = Progress.State.Uncertain;
	}

	/// <summary>
	/// Stores the failure text in the context's handle slot before calling be, so if be throws, the
	/// text later read through cf names this step.
	/// </summary>
	internal unsafe static void bn(LanguageSupport* threadContext)
	{
		ce((gcroot<string>*)threadContext, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		be();
	}

	/// <summary>
	/// Records its own failure text, then registers bw for domain unload and process exit through
	/// cx.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void br(LanguageSupport* threadContext)
	{
		ce((gcroot<string>*)threadContext, "The C++ module failed to load during registration for the unload events.\n");
		cx(bw);
	}

	/// <summary>
	/// Runs _app_exit_callback; bx reaches it through this wrapper, while bw calls it directly.
	/// </summary>
	internal static void bt()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Reverses startup. After _exit_callback it clears ai; only if ao is set does it shut the C
	/// runtime down with _cexit and set native startup back to uninitialized. It then clears ao and
	/// ak and returns 0 whatever the cookie.
	/// </summary>
	internal unsafe static int bu(void* cookie)
	{
		_exit_callback();
		ai = false;
		if (ao)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.uninitialized;
			ao = false;
		}
		ak = false;
		return 0;
	}

	/// <summary>
	/// PrePrepareMethod and the reliability contract mark this handler for preparation ahead of use
	/// as part of a constrained execution region, so it can run during unload.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void bw(object source, EventArgs arguments)
	{
		// Runs only when aa is nonzero, and only for the first caller: Interlocked.Exchange
		// returns the old value of l, so every later DomainUnload or ProcessExit sees 1 and skips.
		if (aa != 0 && Interlocked.Exchange(ref l, 1) == 0)
		{
			// Decrements the shared load count al. With al at 2 this gives 1 and bv is skipped;
			// with al at 1 it gives 0, and bv runs after _app_exit_callback.
			bool lastLoad = Interlocked.Decrement(ref al) == 0;
			_app_exit_callback();
			if (lastLoad)
			{
				bv();
			}
		}
	}

	/// <summary>
	/// Undoes a counted load after a failure, using the same decrement-then-bv rule as bw. If the
	/// cleanup itself throws, cw throws an AggregateException of both errors; if cleanup succeeds,
	/// it returns normally and the caller raises its own exception.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void bx(LanguageSupport* threadContext, Exception innerException)
	{
		try
		{
			bool lastLoad = Interlocked.Decrement(ref al) == 0;
			bt();
			if (lastLoad)
			{
				bv();
			}
		}
		catch (Exception ex)
		{
			// cw throws here, so the AggregateException leaves bx and replaces whatever bz would
			// have thrown next.
			cw(innerException, ex);
		}
		catch
		{
			// Catches any thrown object not caught as Exception above; no object is available, so
			// null is passed as the cleanup error.
			cw(innerException, null);
		}
	}

	/// <summary>
	/// Sets a default failure text, counts the load in al and then calls bs. Any exception is
	/// rethrown as an Exception whose message is the text currently in the handle slot, after bx
	/// has undone the count if it was taken.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void bz(LanguageSupport* threadContext)
	{
		bool incremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			ce((gcroot<string>*)threadContext, "The C++ module failed to load.\n");
			// The increment sits in the finally of an empty try inside a constrained region, so
			// the increment and the incremented flag are set together even if the thread is
			// aborted.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref al);
				incremented = true;
			}
			bs(threadContext);
		}
		catch (Exception ex)
		{
			// Undo the count only if it was taken; otherwise al would drop below the number of
			// loads.
			if (incremented)
			{
				bx(threadContext, ex);
			}
			// cf returns the text last stored for this context, which is the default set above
			// unless later code replaced it.
			cu(cf((gcroot<string>*)threadContext), ex);
		}
		catch
		{
			if (incremented)
			{
				bx(threadContext, null);
			}
			cu(cf((gcroot<string>*)threadContext), null);
		}
	}

	/// <summary>
	/// Creates the handle slot at the start of threadContext and returns the context; cb is the
	/// matching release. The context is treated as a gcroot&lt;string&gt;, so its first four bytes
	/// hold the handle.
	/// </summary>
	internal unsafe static LanguageSupport* ca(LanguageSupport* threadContext)
	{
		cc((gcroot<string>*)threadContext);
		return threadContext;
	}

	internal unsafe static void cb(LanguageSupport* threadContext)
	{
		cd((gcroot<string>*)threadContext);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores it in the slot as a 32-bit int, the
	/// same width that cd, ce and cf read back.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static gcroot<string>* cc(gcroot<string>* handleSlot)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)handleSlot = handle.ToInt32();
		return handleSlot;
	}

	[DebuggerStepThrough]
	internal unsafe static void cd(gcroot<string>* handleSlot)
	{
		// If the slot holds 0, because cc never ran or cd already freed it, converting it to a
		// GCHandle throws InvalidOperationException; ce and cf behave the same way.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Free();
		*(int*)handleSlot = 0;
	}

	/// <summary>
	/// Replaces the handle's target with t and returns the same slot, so calls can be chained. The
	/// handle keeps the string reachable until cd frees it.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static gcroot<string>* ce(gcroot<string>* handleSlot, string t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Target = t;
		return handleSlot;
	}

	/// <summary>
	/// Returns the stored string, or null if no target has been set since cc.
	/// </summary>
	internal unsafe static string cf(gcroot<string>* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (string)handle.Target;
	}

	/// <summary>
	/// Returns aw wrapped as a boxed GCHandle, or null when aw is null; the ValueType return type
	/// is what allows the null case.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType cg()
	{
		if (aw != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(aw));
		}
		return null;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ck()
	{
		return ci() != null;
	}

	/// <summary>
	/// When ck is false it starts a new count: aw is cleared, ch gets a fresh object, and ax is set
	/// to 0 before the increment. Otherwise it only increments, so if ck is true by the second
	/// call, two calls leave ax at 2.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void cl()
	{
		if (!ck())
		{
			aw = null;
			ch(new object());
			ax = 0;
		}
		ax++;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool cm()
	{
		// Counts this caller and reports whether ck holds afterwards; each call is meant to be
		// balanced by cn.
		cl();
		return ck();
	}

	/// <summary>
	/// The reverse of cl. With ax at 2, one call leaves 1, and a second reaches 0 and calls cj.
	/// With ax already at 0, a call takes it to -1 and does not call cj.
	/// </summary>
	[DebuggerStepThrough]
	internal static void cn()
	{
		ax--;
		if (ax == 0)
		{
			cj();
		}
	}

	/// <summary>
	/// Returns 1 only when cm succeeds. au then gets a 128-byte unmanaged buffer in encoded form,
	/// av starts equal to it so the list is empty, and at records room for 32 entries, which
	/// matches 4-byte slots. AllocHGlobal throws OutOfMemoryException rather than returning null.
	/// When cm fails, it returns 0 and leaves these fields alone.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (cm())
		{
			au = (void**)_encode_pointer(Marshal.AllocHGlobal(128).ToPointer());
			av = au;
			at = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain exit list, but it returns 1 even when cm fails and nothing is
	/// allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (cm())
		{
			__onexitbegin_app_domain = (void**)_encode_pointer(Marshal.AllocHGlobal(128).ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle co()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the incoming value as a metadata method token of this module: it is cast to int,
	/// resolved through the module handle and turned into a callable native function pointer. A
	/// token that names no method in the module makes ResolveMethodHandle throw.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> cp(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)co().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
	}

	/// <summary>
	/// Frees the four pointers held at byte offsets 4, 28, 32 and 52 with C++ delete, reading them
	/// as 32-bit values. cr zeroes the same four offsets, and delete of a null pointer does
	/// nothing, so cq right after cr frees nothing.
	/// </summary>
	internal unsafe static void cq(SaveSWFParams* saveSwfParams)
	{
		delete((void*)*(int*)((nint)saveSwfParams + 4));
		delete((void*)*(int*)((nint)saveSwfParams + 28));
		delete((void*)*(int*)((nint)saveSwfParams + 32));
		delete((void*)*(int*)((nint)saveSwfParams + 52));
	}

	/// <summary>
	/// Writes fixed starting values field by field at byte offsets, ending with offset 0. Bytes it
	/// does not name, such as 1 to 3, 9 to 15, 26 to 27 and 50 to 51, keep whatever the memory held
	/// before.
	/// </summary>
	internal unsafe static void cr(SaveSWFParams* saveSwfParams)
	{
		*(int*)((nint)saveSwfParams + 4) = 0;
		*(sbyte*)((nint)saveSwfParams + 8) = 1;
		*(double*)((nint)saveSwfParams + 16) = 72.0;
		*(sbyte*)((nint)saveSwfParams + 24) = 1;
		*(sbyte*)((nint)saveSwfParams + 25) = 0;
		*(int*)((nint)saveSwfParams + 28) = 0;
		*(int*)((nint)saveSwfParams + 32) = 0;
		*(int*)((nint)saveSwfParams + 36) = 8;
		*(int*)((nint)saveSwfParams + 40) = 85;
		*(sbyte*)((nint)saveSwfParams + 44) = 0;
		*(sbyte*)((nint)saveSwfParams + 45) = 0;
		*(sbyte*)((nint)saveSwfParams + 46) = 1;
		*(sbyte*)((nint)saveSwfParams + 48) = 0;
		*(sbyte*)((nint)saveSwfParams + 49) = 0;
		*(int*)((nint)saveSwfParams + 52) = 0;
		*(sbyte*)((nint)saveSwfParams + 56) = 0;
		*(sbyte*)((nint)saveSwfParams + 57) = 0;
		*(sbyte*)((nint)saveSwfParams + 47) = 0;
		*(sbyte*)saveSwfParams = 1;
	}

	internal unsafe static void* cs(PDFTextWordInterop* word, uint i)
	{
		// The chain is walked recursively, so its length sets the recursion depth. Every following
		// word is deleted because 1 is passed for it; bit 0 of i decides whether this word is
		// deleted as well.
		PDFTextWordInterop* next = word->nextStringFar;
		// With the chain A to B to C and i = 0, cs(B,1) runs cs(C,1), which deletes C; then B is
		// deleted and A is kept. Words are freed from the far end back.
		if (next != null)
		{
			cs(next, 1u);
		}
		if ((i & 1u) != 0)
		{
			delete(word);
		}
		// The returned pointer is always word, so after a delete with bit 0 set it refers to freed
		// memory and may only be compared, not read.
		return word;
	}

	/// <summary>
	/// Turns a native error code into an exception; 0 and negative codes return normally. Codes 1
	/// and 10 give IOException, 2 and 3 give InvalidDataException with their own messages, 4 gives
	/// SecurityException, and any other positive code, for example 5, gives a plain Exception.
	/// </summary>
	internal static void ct(int errCode)
	{
		if (errCode > 0)
		{
			switch (errCode)
			{
			default:
				throw new Exception("Unexpected exception");
			case 1:
			case 10:
				throw new IOException();
			case 2:
				throw new InvalidDataException("The catalog of the files is damaged");
			case 3:
				throw new InvalidDataException("File is damaged or it is not a PDF File");
			case 4:
				throw new SecurityException();
			}
		}
	}
}
