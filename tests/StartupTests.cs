/*
 * Checks the module's start-up and shut-down, counted through Mfc's raw DllMain counters. Main
 * runs the native start-up, which makes one attach call, and OnDomainUnload undoes it once. Also
 * covered are the module's exit list, the clean-up after a failed load, the instance record kept
 * by PostDllMain and the resolving of a method from its metadata token. The tests share the
 * module's static start-up state, so parallel test runs are turned off.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartupTests
{
    /// <summary>
    /// Counts the runs of Counted and keeps the detach count as seen at its last run, which shows
    /// whether exit entries ran before the DllMain detach.
    /// </summary>
    static int calls;

    static int detachesSeen;

    static void Counted()
    {
        calls++;
        detachesSeen = Mfc.RawDllMainDetaches;
    }

    [Fact]
    public void StartThenUnloadRunsAndUndoesTheNativeStartUp()
    {
        int attaches = Mfc.RawDllMainAttaches, detaches = Mfc.RawDllMainDetaches;
        // Main returns 0 after one attach. The start-up state then reads initialized and the lock
        // exists.
        Assert.Equal(0, Module1.Main());
        Assert.Equal(attaches + 1, Mfc.RawDllMainAttaches);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
        Assert.True(Module1.IsLockInitialized());

        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.Equal(detaches + 1, Mfc.RawDllMainDetaches);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
        Assert.False(Module1.IsLockInitialized());
        Assert.Equal(0, Module1.lockDepth);

        // A second unload finds nothing left to undo, so no further detach is counted.
        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.Equal(detaches + 1, Mfc.RawDllMainDetaches);
    }

    [Fact]
    public void ExitListRunsLastToFirstAndRefusesWhenFullOrGone()
    {
        Module1.Main();
        calls = 0;
        int added = 0;
        // _atexit_m returns 0 while an entry fits and -1 once the list is full; the loop counts
        // the entries that fit.
        while (Module1._atexit_m(&Counted) == 0) {
            added++;
        }
        // 128 bytes of 8-byte entries, the first of which is the raw DllMain detach.
        Assert.Equal(15, added);
        int detaches = Mfc.RawDllMainDetaches;

        Module1.OnDomainUnload(null, EventArgs.Empty);
        Assert.Equal(15, calls);
        // detachesSeen equals the count from before the unload, so all 15 entries ran before the
        // DllMain detach, which was registered first and runs last.
        Assert.Equal(detaches, detachesSeen);
        Assert.Equal(detaches + 1, Mfc.RawDllMainDetaches);
        // After the unload the list is gone, and registering is refused with -1.
        Assert.Equal(-1, Module1._atexit_m(&Counted));
    }

    [Fact]
    public void CleanupAfterFailureTearsDownOnlyWhenTheLastLoadGoes()
    {
        Module1.Main();
        // The extra count stands for a second load: the first CleanupAfterFailure only lowers the
        // count, and the second one tears everything down.
        System.Threading.Interlocked.Increment(ref Module1.loadCount);
        int detaches = Mfc.RawDllMainDetaches;

        Module1.CleanupAfterFailure(null, new Exception());
        Assert.Equal(detaches, Mfc.RawDllMainDetaches);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);

        Module1.CleanupAfterFailure(null, new Exception());
        Assert.Equal(detaches + 1, Mfc.RawDllMainDetaches);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
        Assert.False(Module1.IsLockInitialized());
    }

    [Fact]
    public void AnExeRecordsItsInstanceAndCallsNoDllMain()
    {
        PostDllMain post;
        Module1.InitPostDllMain(&post);
        // The first int of PostDllMain is asserted 0 and the second holds the module's instance
        // handle.
        Assert.Equal(0, *(int*)&post);
        Assert.Equal((int)Module1.AfxGetInstanceHandleHelper(), *((int*)&post + 1));
        Module1.FinishPostDllMain(&post);
    }

    [Fact]
    public void ResolveMethodPointerCallsTheMethodOfTheToken()
    {
        // Takes the metadata token of the private static DefaultStringManager.
        // ResolveMethodPointer accepts the token in place of a function pointer and returns a
        // pointer whose call must give the same result as a direct call.
        int token = typeof(Module1).GetMethod("DefaultStringManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).MetadataToken;
        delegate*<void*> method = Module1.ResolveMethodPointer((delegate*<void*>)(void*)token);
        Assert.Equal((IntPtr)Module1.DefaultStringManager(), (IntPtr)method());
    }
}
