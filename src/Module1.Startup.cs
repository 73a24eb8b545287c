/*
 * Holds Module1's start-up and shut-down state. The static constructor makes a LanguageSupport
 * record on the stack and passes it to ca, then bz, with cb in a finally so cb runs even when bz
 * throws. bs resets state through bf to bl, records whether the domain is the default one and
 * marks aa loaded. ch, ci and cj keep one object behind a GCHandle whose pointer lives in aw. The
 * two exit callbacks run their encoded lists newest first, then call cn.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static uint __native_dllmain_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static uint __native_vcclrit_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static __enative_startup_state __native_startup_state;

	[FixedAddressValueType]
	internal static bool ai;

	[FixedAddressValueType]
	internal static bool ak;

	[FixedAddressValueType]
	internal static bool ao;

	[FixedAddressValueType]
	internal static int al;

	[FixedAddressValueType]
	internal unsafe static void** au;

	[FixedAddressValueType]
	internal unsafe static void** av;

	[FixedAddressValueType]
	internal static uint at;

	unsafe static Module1()
	{
		LanguageSupport languageSupport = default;
		ca(&languageSupport);
		try
		{
			bz(&languageSupport);
		}
		finally
		{
			cb(&languageSupport);
		}
	}

	internal unsafe static void bs(LanguageSupport* threadContext)
	{
		bf();
		bg();
		bh();
		bi();
		bj();
		bk();
		bl();
		s = AppDomain.CurrentDomain.IsDefaultAppDomain();
		if (bd())
		{
			bn(threadContext);
		}
		_initatexit_app_domain();
		aa = 1;
		br(threadContext);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bb()
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bc()
	{
		return true;
	}

	/// <summary>
	/// Each step runs at most once: ai guards _initatexit_m and ak guards the state move, and ao is
	/// set only when this call finds the state still uninitialized.
	/// </summary>
	internal static void be()
	{
		if (bb() && !ai)
		{
			_initatexit_m();
			ai = true;
		}
		if (bc() && !ak)
		{
			if (__native_startup_state == __enative_startup_state.uninitialized)
			{
				__native_startup_state = __enative_startup_state.initialized;
				ao = true;
			}
			ak = true;
		}
	}

	internal unsafe static void bv()
	{
		bu(null);
	}

	/// <summary>
	/// cg's handle is reused when there is one; setting Target through the unboxed copy works
	/// because a GCHandle copy refers to the same handle.
	/// </summary>
	internal unsafe static void ch(object value)
	{
		ValueType handle = cg();
		if (handle == null)
		{
			aw = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		}
		else
		{
			GCHandle held = (GCHandle)handle;
			held.Target = value;
		}
	}

	internal static object ci()
	{
		ValueType handle = cg();
		return (handle == null) ? null : ((GCHandle)handle).Target;
	}

	internal unsafe static void cj()
	{
		ValueType handle = cg();
		if (handle != null)
		{
			((GCHandle)handle).Free();
			aw = null;
		}
	}

	internal unsafe static void _exit_callback()
	{
		// A zero count means the list was never set up or has already run, so a repeated call does
		// nothing.
		if (at != 0)
		{
			_run_exit_list(au, av);
			au = null;
			av = null;
			at = 0;
			cn();
		}
	}

	internal unsafe static void _app_exit_callback()
	{
		if (__exit_list_size_app_domain != 0)
		{
			_run_exit_list(__onexitbegin_app_domain, __onexitend_app_domain);
			__onexitbegin_app_domain = null;
			__onexitend_app_domain = null;
			__exit_list_size_app_domain = 0;
			cn();
		}
	}

	/// <summary>
	/// Calls the encoded entries between the encoded begin and end, newest first, then frees the block.
	/// </summary>
	private unsafe static void _run_exit_list(void** encodedBegin, void** encodedEnd)
	{
		void** begin = (void**)_decode_pointer(encodedBegin);
		void** end = (void**)_decode_pointer(encodedEnd);
		// The predecrement steps back from one past the last entry, so with three entries the
		// calls run on slots 2, 1 and 0.
		while (--end >= begin)
		{
			if (*end != _encoded_null())
			{
				((delegate*<void>)_decode_pointer(*end))();
			}
		}
		Marshal.FreeHGlobal(new IntPtr(begin));
	}
}
