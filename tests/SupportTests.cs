/*
 * Checks the SOLNOTEC.Support helpers: the scheduler, the ramping analog value, timers, the queue,
 * file writes and flag watching, the string and dump helpers, and the fill-ins file. Helpers that
 * work on their own threads are observed through concurrent queues filled from their callbacks and
 * polled with Until. Until waits at most five seconds by default.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using SOLNOTEC.Support;
using Xunit;

public class SupportTests
{
    /// <summary>
    /// The int overload of SpinUntil takes milliseconds and returns false on timeout.
    /// </summary>
    static bool Until(Func<bool> condition, int ms = 5000) => SpinWait.SpinUntil(condition, ms);

    [Fact]
    public void RescheduledEventFiresOnceAtItsNewTime()
    {
        var fired = new ConcurrentQueue<SOLNOTECScheduleEvent>();
        using var scheduler = new SOLNOTECScheduler { onEventFired = fired.Enqueue };
        var now = DateTime.UtcNow;
        scheduler.scheduleStart();
        scheduler.scheduleEvent("sunset", now.AddSeconds(1.5));
        // The same name is scheduled a second time with an earlier time. Only the 0.7 s event is
        // expected to fire, so the second call replaces the first instead of adding to it.
        scheduler.scheduleEvent("sunset", now.AddSeconds(0.7));
        Assert.True(Until(() => fired.Count > 0));
        Assert.Equal(now.AddSeconds(0.7), fired.Single().datetime);
        // Sleeps until 2 s after the start, past the original 1.5 s time, so a first schedule that
        // was still live would have fired before the final check.
        var rest = now.AddSeconds(2) - DateTime.UtcNow;
        if (rest > TimeSpan.Zero) Thread.Sleep(rest);
        Assert.Single(fired);
    }

    static SOLNOTECAnalog Analog(ConcurrentQueue<ushort> seen, ushort incrementTimer = 10)
    {
        var analog = new SOLNOTECAnalog { startTimer = 20, incrementTimer = incrementTimer };
        analog.onAnalog += seen.Enqueue;
        return analog;
    }

    [Fact]
    public void HeldRaiseRampsUpByStepsAndStopsAtRelease()
    {
        var seen = new ConcurrentQueue<ushort>();
        using var analog = Analog(seen);
        analog.Raise(true);
        // The button is held until the value has stepped to at least 5 and then released.
        Assert.True(Until(() => analog.uShortValue >= 5));
        analog.Raise(false);
        var stopped = analog.uShortValue;
        Thread.Sleep(100);
        Assert.Equal(stopped, analog.uShortValue);
        // Stopping below 100 shows that the release ended the ramp before the maximum.
        Assert.True(stopped < 100);
        Assert.Equal(stopped, seen.Last());
        // Sorting and removing duplicates leaves the sequence unchanged only if every reported
        // value is higher than the one before, with no repeats.
        Assert.Equal(seen.OrderBy(v => v).Distinct(), seen);

        analog.Lower(true);
        // Holding Lower brings the value down to 0, and the sleep after that shows it stays there.
        Assert.True(Until(() => analog.uShortValue == 0));
        Thread.Sleep(50);
        Assert.Equal(0, analog.uShortValue);
    }

    [Fact]
    public void HeldRaiseWithNoIncrementTimeRunsOnToTheMaximumAndHolds()
    {
        var seen = new ConcurrentQueue<ushort>();
        // With incrementTimer 0 the held raise is expected to run on to 100 and hold there.
        using var analog = Analog(seen, 0);
        analog.Raise(true);
        Assert.True(Until(() => analog.uShortValue == 100));
        Thread.Sleep(50);
        Assert.Equal(100, analog.uShortValue);
        Assert.Equal(100, seen.Last());
    }

    [Fact]
    public void TimerFiresOnceOrAutoResets()
    {
        int once = 0, repeated = 0;
        // The third argument is what differs between the two timers: false for the one counted as
        // firing once, true for the repeating one.
        using var single = new SOLNOTECTimer(() => Interlocked.Increment(ref once), 20, false, true);
        using var auto = new SOLNOTECTimer(() => Interlocked.Increment(ref repeated), 20, true, true);
        Assert.True(Until(() => Volatile.Read(ref repeated) >= 3 && Volatile.Read(ref once) == 1));
        // The extra sleep gives the one-shot timer time to fire again if it were going to, before
        // its count is checked a second time.
        Thread.Sleep(60);
        Assert.Equal(1, Volatile.Read(ref once));
    }

    [Fact]
    public void QueueRunsItemsInOrderOnItsThread()
    {
        var items = new ConcurrentQueue<int>();
        var threads = new ConcurrentDictionary<int, bool>();
        using var queue = new PCQueue<int>("test", ThreadPriority.Normal, 5);
        queue.onDequeued = i => { items.Enqueue(i); threads[Environment.CurrentManagedThreadId] = true; };
        for (int i = 0; i < 20; i++)
            queue.Enqueue(i);
        Assert.True(Until(() => items.Count == 20));
        // Items arrive in the order they were queued.
        Assert.Equal(Enumerable.Range(0, 20), items);
        Assert.Single(threads.Keys);
        // Every item ran on one thread, and that thread is not the test's own.
        Assert.DoesNotContain(Environment.CurrentManagedThreadId, threads.Keys);
    }

    [Fact]
    public void FileIsWrittenReadBackAndFlagChangesAreSeen()
    {
        // The trailing "/" is needed because the directory and the file name are joined by plain
        // concatenation, both here and in the calls below.
        var dir = Directory.CreateTempSubdirectory().FullName + "/";
        try
        {
            SOLNOTECFile.WriteAtomic(dir, "a.json", "one");
            // The second write replaces the first. List then shows a.json alone, so no other file
            // is left in the directory.
            SOLNOTECFile.WriteAtomic(dir, "a.json", "two");
            Assert.Equal("two", File.ReadAllText(dir + "a.json"));
            Assert.Equal(new[] { "a.json" }, SOLNOTECFile.List(dir));

            var changes = new ConcurrentQueue<bool>();
            // The watcher starts before the flag is set, so it sees both changes in order, true
            // and then false.
            using var flag = new SOLNOTECFileFlag(dir, "flag") { onChanged = changes.Enqueue };
            flag.Start();
            SOLNOTECFile.SetFlag(dir, "flag", true);
            Assert.True(Until(() => flag.isSet));
            SOLNOTECFile.SetFlag(dir, "flag", false);
            Assert.True(Until(() => !flag.isSet));
            Assert.Equal(new[] { true, false }, changes);
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void StringHelpersParseEventsEscapesAndDump()
    {
        // In "?1-3,5,x,7-6" the range 1-3 expands and 5 is kept, while "x", the reversed "7-6" and
        // the leading "?" add nothing, giving 1, 2, 3, 5.
        Assert.Equal(new[] { 1, 2, 3, 5 }, SOLNOTECString.toEvents("?1-3,5,x,7-6"));
        Assert.Equal("a\"b", SOLNOTECString.toString("a\\x22b"));
        // The escape \x22 becomes a quote. The incomplete "\x2" makes toString return null.
        Assert.Null(SOLNOTECString.toString("a\\x2"));
        // ToBinaryString leaves "\x2g" as written, because "g" is not a hex digit.
        Assert.Equal("a\\x2gb", SOLNOTECCopy.ToBinaryString("a\\x2gb"));
        Assert.Equal(new TimeSpan(7, 5, 0), SOLNOTECString.toDateTime("07:05"));
        Assert.Equal("> 41 FF", SOLNOTECDump.Hex("> ", SOLNOTECCopy.BytesToString(new byte[] { 0x41, 0xFF })));
        // The bytes run from 1 to 21, so the dump ends with 20 and 21, written in hex as 14 and
        // 15.
        Assert.EndsWith("14;  15", SOLNOTECDump.Hex("", Enumerable.Range(0, 21).Select(i => (byte) (i + 1)).ToArray()));
    }

    [Fact]
    public void FillInsFileOverridesAConfigurationItemsDefault()
    {
        // The fill-ins file sits under /USER and is named after the assembly that contains
        // CPLLCIO.
        var path = "/USER/" + typeof(SOLNOTEC.SDK.CPLLCIO).Assembly.GetName().Name + ".fillins";
        Directory.CreateDirectory("/USER");
        // The value is written with spaces around it. The assertions expect it trimmed to
        // "pool-host" in both DefaultValue and CurrentValue, while "other" has no entry and keeps
        // "x".
        File.WriteAllText(path, "[{\"key\":\"fillInTestHost\",\"value\":\"  pool-host \"}]");
        try
        {
            var items = new System.Collections.Generic.List<Crestron.DeviceDrivers.SDK.EntityModel.ConfigurationItemDefinition>
                { new() { Id = "fillInTestHost", DefaultValue = "" }, new() { Id = "other", DefaultValue = "x" } };
            SOLNOTEC.SDK.CPLLCIO.fillIn(items);
            Assert.Equal("pool-host", items[0].DefaultValue);
            Assert.Equal("pool-host", items[0].CurrentValue);
            Assert.Equal("x", items[1].DefaultValue);
        }
        finally { File.Delete(path); }
    }
}
