/*
 * Tests call LicenseKey directly, each with a GUID id so every test has its own trial file, which
 * Dispose deletes. start makes a key for the driver assembly with that id and an empty bundle.
 * setTrialBack moves the stored trial start three hours into the past, and the tests then check
 * isLicensed and how often onLicensed fires.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using SOLNOTEC.License;
using Xunit;

// The licence runs behind the stand-in licence server (stubs/License), which refuses every key.
public class LicenseTests : IDisposable
{
    private readonly string id = "test." + Guid.NewGuid().ToString("N");
    private readonly Assembly driver = typeof(LicenseKey).Assembly;
    private string trialFile => Path.Combine(LicenseKey.licenseDirectory, id + LicenseKey.trialExtension);

    public void Dispose() => File.Delete(trialFile);

    private LicenseKey start()
    {
        var key = new LicenseKey(driver, 7200);
        key.setID(id);
        key.setBundle(string.Empty);
        return key;
    }

    /// <summary>
    /// Written as a round-trip UTC time, three hours before now.
    /// </summary>
    private void setTrialBack() => File.WriteAllText(trialFile, DateTime.UtcNow.AddHours(-3).ToString("o"));

    [Fact]
    public void NewStartIsLicensedByTheTrial()
    {
        using var key = start();
        Assert.True(key.isLicensed);
    }

    [Fact]
    public void RestartKeepsTheStoredTrialStart()
    {
        // The first key stores a trial start. Moving that start back makes the second key's result
        // depend on reading the stored start instead of writing a new one.
        start().Dispose();
        setTrialBack();
        string stored = File.ReadAllText(trialFile);
        using var key = start();
        Assert.False(key.isLicensed);
        Assert.Equal(stored, File.ReadAllText(trialFile));
    }

    [Fact]
    public void TrialRunOutUnlicensesAndFiresOnLicensed()
    {
        using var key = start();
        int fired = 0;
        key.onLicensed = () => fired++;
        setTrialBack();
        // Applying with no key checks the trial again; the change to unlicensed fires onLicensed
        // exactly once.
        key.applyKey(false, false, null);
        Assert.False(key.isLicensed);
        Assert.Equal(1, fired);
    }

    [Fact]
    public async Task KeyIsRefusedByTheLicenseServer()
    {
        var server = Stubs.License.LicenseServer.Start(0, out string url);
        string before = Environment.GetEnvironmentVariable(LicenseKey.serverVariable);
        try
        {
            // Points the licence at the stub server; the variable's earlier value is put back in
            // finally.
            Environment.SetEnvironmentVariable(LicenseKey.serverVariable, url);
            start().Dispose();
            setTrialBack();
            using var key = start();
            int fired = 0;
            key.onLicensed = () => fired++;
            key.applyKey(true, true, "AAAA-BBBB-CCCC-DDDD");
            Assert.False(key.isLicensed);
            // The trial had already run out before this key, and the server refuses it, so the
            // state does not change and onLicensed never fires.
            Assert.Equal(0, fired);
        }
        finally
        {
            Environment.SetEnvironmentVariable(LicenseKey.serverVariable, before);
            await server.StopAsync();
            await server.DisposeAsync();
        }
    }
}
