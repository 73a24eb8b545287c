/*
 * Exercises Module1's start-up, exit-list, lock and unload state. The tests share one collection
 * that runs without parallelism, because they change the same statics, and each test saves, resets
 * or rebuilds what it touches before it returns. Push appends an encoded function to an exit list,
 * ran records which entries ran and in what order, and Restart loads the module again after bw has
 * taken it down.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Tests in this collection never run alongside other collections, so no two tests change Module1's
/// statics at once.
/// </summary>
[CollectionDefinition("Module state", DisableParallelization = true)]
public class ModuleStateCollection
{
}

// These tests change the module's shared state and put it back before they end.
[Collection("Module state")]
public unsafe class ModuleStateTests
{
	static readonly List<int> ran = new List<int>();

	static void First() => ran.Add(1);

	static void Second() => ran.Add(2);

	static void Throws() => throw new InvalidOperationException("cleanup");

	/// <summary>
	/// Repeats the static constructor's ca, bz, cb sequence, with cb in a finally.
	/// </summary>
	static void Restart()
	{
		LanguageSupport languageSupport = default;
		Module1.ca(&languageSupport);
		try
		{
			Module1.bz(&languageSupport);
		}
		finally
		{
			Module1.cb(&languageSupport);
		}
	}

	/// <summary>
	/// Decodes end, writes the encoded function into that slot (or the encoded null marker when f
	/// is null) and stores end re-encoded one slot further on; callers keep their pushes within the
	/// list's room.
	/// </summary>
	static void Push(ref void** end, delegate*<void> f)
	{
		void** e = (void**)Module1._decode_pointer(end);
		*e = f == null ? Module1._encoded_null() : Module1._encode_pointer(f);
		end = (void**)Module1._encode_pointer(e + 1);
	}

	[Fact]
	public void StartLeavesModuleLoaded()
	{
		Assert.Equal(1, Module1.aa);
	}

	[Fact]
	public void StartSetsUpProcessAndDomain()
	{
		Assert.Equal(AppDomain.CurrentDomain.IsDefaultAppDomain(), Module1.s);
		Assert.True(Module1.ai && Module1.ak && Module1.ao);
		Assert.Equal(__enative_startup_state.initialized, Module1.__native_startup_state);
		Assert.Equal(1, Module1.al);
		// After a full start, bd is expected false and ax is expected to be 2.
		Assert.False(Module1.bd());
		Assert.Equal(2, Module1.ax);
	}

	[Fact]
	public void LockLivesUntilCountReturnsToZero()
	{
		void* aw = Module1.aw;
		int ax = Module1.ax;
		Module1.aw = null;
		Module1.ax = 0;
		// aw and ax were cleared above, so cm starts with no handle and a zero count and is
		// expected to create the gate object.
		Assert.True(Module1.cm());
		object gate = Module1.ci();
		Assert.NotNull(gate);
		// cl raises the count, so the first cn below must leave the gate in place.
		Module1.cl();
		Module1.cn();
		Assert.Same(gate, Module1.ci());
		// The second cn brings the count to zero, and the test then expects no gate and aw null.
		Module1.cn();
		Assert.Null(Module1.ci());
		Assert.True(Module1.aw == null);
		Module1.aw = aw;
		Module1.ax = ax;
	}

	[Fact]
	public void ExitListsRunNewestFirstAndAreFreed()
	{
		void** au = Module1.au, av = Module1.av;
		uint at = Module1.at;
		ran.Clear();
		// _initatexit_m is expected to return 1 and make room for 32 entries, which at reports.
		Assert.Equal(1, Module1._initatexit_m());
		Assert.Equal(32u, Module1.at);
		Push(ref Module1.av, &First);
		// The null push stores the encoded-null marker, which _run_exit_list skips, so ran ends up
		// holding only 2 and then 1.
		Push(ref Module1.av, null);
		Push(ref Module1.av, &Second);
		Module1._exit_callback();
		Assert.Equal(new[] { 2, 1 }, ran);
		Assert.True(Module1.au == null && Module1.av == null && Module1.at == 0);
		// Putting the saved list back keeps the module's own exit list for later tests.
		Module1.au = au;
		Module1.av = av;
		Module1.at = at;

		void** begin = Module1.__onexitbegin_app_domain, end = Module1.__onexitend_app_domain;
		ran.Clear();
		Assert.Equal(1, Module1._initatexit_app_domain());
		Push(ref Module1.__onexitend_app_domain, &First);
		Push(ref Module1.__onexitend_app_domain, &Second);
		Module1._app_exit_callback();
		Assert.Equal(new[] { 2, 1 }, ran);
		Assert.True(Module1.__onexitbegin_app_domain == null && Module1.__exit_list_size_app_domain == 0);
		Module1.__onexitbegin_app_domain = begin;
		Module1.__onexitend_app_domain = end;
		// The size is set back by value because it was not saved above.
		Module1.__exit_list_size_app_domain = 32;
		Assert.Equal(2, Module1.ax);
	}

	[Fact]
	public void FailedLoadIsUndoneAndReported()
	{
		var inner = new InvalidOperationException();
		// cu is expected to wrap the text and the inner exception in a plain Exception.
		var reported = Assert.Throws<Exception>(() => Module1.cu("text", inner));
		Assert.Equal("text", reported.Message);
		Assert.Same(inner, reported.InnerException);

		// bx undoes a load; when its exit list throws, cw reports both exceptions.
		Push(ref Module1.__onexitend_app_domain, &Throws);
		// With a throwing entry in the app-domain list, bx is expected to report the original
		// exception first and the cleanup exception second, and to leave al at 0.
		var both = Assert.Throws<AggregateException>(() => Module1.bx(null, inner));
		Assert.Same(inner, both.InnerExceptions[0]);
		Assert.Equal("cleanup", both.InnerExceptions[1].Message);
		Assert.Equal(0, Module1.al);
		// Setting end back to begin empties the list, so the leftover entry cannot run again.
		Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
		Module1.al = 1;

	}


	[Fact]
	public void UnloadRunsOnceAndTearsDownTheLastLoad()
	{
		ran.Clear();
		Push(ref Module1.__onexitend_app_domain, &First);
		// The second bw call is expected to do nothing further, so First runs once and the flags,
		// state and gate are found reset.
		Module1.bw(null, EventArgs.Empty);
		Module1.bw(null, EventArgs.Empty);
		Assert.Equal(new[] { 1 }, ran);
		Assert.Equal(0, Module1.al);
		Assert.False(Module1.ai || Module1.ak || Module1.ao);
		Assert.Equal(__enative_startup_state.uninitialized, Module1.__native_startup_state);
		Assert.True(Module1.bd());
		Assert.Null(Module1.ci());
		// Restart is expected to bring aa, al and ao back and make bd false again.
		Restart();
		Assert.True(Module1.aa == 1 && Module1.al == 1 && Module1.ao && !Module1.bd());
	}

	[Fact]
	public void StateChecksAndResets()
	{
		// With both reasons at uint.MaxValue, az is expected true; dllmain 0 or 1 gives false,
		// vcclrit 0 gives true again even with dllmain at 1, and dllmain 2 gives true.
		Assert.True(Module1.az());
		Module1.__native_dllmain_reason = 0;
		Assert.False(Module1.az());
		Module1.__native_dllmain_reason = 1;
		Assert.False(Module1.az());
		Module1.__native_vcclrit_reason = 0;
		Assert.True(Module1.az());
		Module1.__native_vcclrit_reason = uint.MaxValue;
		Module1.__native_dllmain_reason = 2;
		Assert.True(Module1.az());
		Module1.__native_dllmain_reason = uint.MaxValue;

		// bd is expected true when ai is false, false when ai is true and ak is false, and true
		// again once the state is uninitialized.
		Module1.ai = false;
		Assert.True(Module1.bd());
		Module1.ai = true;
		Module1.ak = false;
		Assert.False(Module1.bd());
		Module1.__native_startup_state = __enative_startup_state.uninitialized;
		Assert.True(Module1.bd());
		Module1.__native_startup_state = __enative_startup_state.initialized;
		Module1.ak = true;

		bool s = Module1.s;
		// Each field is moved off its reset value so the calls to bf through bl must be seen to
		// reset all of them.
		Module1.l = Module1.aa = 5;
		Module1.s = true;
		Module1.o = Module1.w = Module1.ad = Module1.ag = (Progress.State)1;
		Module1.bf();
		Module1.bg();
		Module1.bh();
		Module1.bi();
		Module1.bj();
		Module1.bk();
		Module1.bl();
		Assert.True(Module1.aa == 0 && Module1.l == 0 && !Module1.s);
		Assert.Equal(new[] { Progress.State.Uncertain, Progress.State.Uncertain, Progress.State.Uncertain, Progress.State.Uncertain }, new[] { Module1.o, Module1.w, Module1.ad, Module1.ag });
		Module1.aa = 1;
		Module1.s = s;
	}

	[Fact]
	public void MethodTokenBecomesCallablePointer()
	{
		// bf's metadata token, cast to a pointer, is expected to become a callable pointer through
		// cp; calling it resets aa to 0.
		int token = typeof(Module1).GetMethod("bf", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).MetadataToken;
		var bf = (delegate*<void>)Module1.cp((delegate*<void*>)token);
		bf();
		Assert.Equal(0, Module1.aa);
		Module1.aa = 1;
	}
}
