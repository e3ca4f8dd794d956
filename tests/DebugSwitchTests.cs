/*
 * Checks that the debug switch follows its flag file while running. The test sets and clears the
 * flag, waits until onChanged and isOn agree each time, and expects only the line logged while on
 * in the log file. A GUID module name keeps each run's flag and log apart.
 */
using System;
using System.IO;
using System.Threading;
using SOLNOTEC.SDK;
using SOLNOTEC.Support;
using Xunit;

public class DebugSwitchTests : IDisposable
{
    private readonly string module = "test." + Guid.NewGuid().ToString("N");
    private string logFile => Path.Combine(SOLNOTECFile.getSOLNOTECLogger, module + ".log");

    public void Dispose()
    {
        SOLNOTECFile.SetFlag(SOLNOTECFile.getSOLNOTECDirectory, module + SOLNOTECDebugSwitch.flagExtension, false);
        File.Delete(logFile);
    }

    private static void waitFor(Func<bool> done)
    {
        // Polls up to 100 times with 50 ms pauses, about five seconds, then asserts so that a
        // timeout fails the test.
        for (int i = 0; i < 100 && !done(); i++)
            Thread.Sleep(50);
        Assert.True(done());
    }

    [Fact]
    public void FlagFileTurnsTheSwitchOnAndOffWhileRunningAndLogWritesOnlyWhenOn()
    {
        using var debug = new SOLNOTECDebugSwitch(typeof(SOLNOTECDebugSwitch).Assembly, module, false);
        bool? changed = null;
        debug.onChanged = on => changed = on;
        debug.Start();
        debug.Log("while off");
        SOLNOTECFile.SetFlag(SOLNOTECFile.getSOLNOTECDirectory, module + SOLNOTECDebugSwitch.flagExtension, true);
        waitFor(() => changed == true && debug.isOn);
        debug.Log("while on");
        SOLNOTECFile.SetFlag(SOLNOTECFile.getSOLNOTECDirectory, module + SOLNOTECDebugSwitch.flagExtension, false);
        waitFor(() => changed == false && !debug.isOn);
        debug.Log("off again");
        string log = File.ReadAllText(logFile);
        Assert.Contains("while on", log);
        // off appears in both other messages, so this shows neither was written.
        Assert.DoesNotContain("off", log);
    }
}
