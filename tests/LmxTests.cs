/*
 * Exercises the LMX wrapper over the native lmx library: a refused checkout and its messages,
 * SetOption before and after Init, custom host ids sent during checkout, LicenseManager validation
 * through LmxLicenseProvider, and copying a hand-built native license record into
 * LMX_LICENSE_INFO. The last test lays records out by byte offset, so its offsets must match those
 * the managed copies read.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using SelroVik;
using Xunit;

public class LmxTests
{
    [Fact]
    public void SessionRefusesCheckoutAndSaysWhy()
    {
        var lmx = new LMX();
        Assert.Equal(LMX_STATUS.LMX_SUCCESS, lmx.Init());
        Assert.True(lmx.GetVersion() > 0);
        // Version 2.1 is asked for so the error message can be matched on it below.
        Assert.Equal(LMX_STATUS.LMX_LICENSE_NOT_FOUND, lmx.Checkout("editor", 2, 1, 1));
        Assert.Contains("feature editor version 2.1", lmx.GetErrorMessage());
        Assert.Equal("License not found", lmx.GetErrorMessageSimple(LMX_STATUS.LMX_LICENSE_NOT_FOUND));
        Assert.Equal(LMX_STATUS.LMX_FEATURE_NOT_CHECKED_OUT, lmx.Checkin("editor", 1));
        lmx.Free();
        Assert.Equal(LMX_STATUS.LMX_INVALID_PARAMETER, lmx.Checkin("editor", 1));
    }

    [Fact]
    public void SetOptionReachesTheLibraryOnlyAfterInit()
    {
        using var lmx = new LMX();
        // Before Init, LMX_Init has not yet set m_LmxHandle, and both overloads are refused.
        Assert.Equal(LMX_STATUS.LMX_INVALID_PARAMETER, lmx.SetOption(LMX_SETTINGS.LMX_OPT_TRIAL_DAYS, 30));
        Assert.Equal(LMX_STATUS.LMX_INVALID_PARAMETER, lmx.SetOption(LMX_SETTINGS.LMX_OPT_HOSTID_ENABLED, LMX_HOSTID_TYPE.LMX_HOSTID_HOSTNAME));
        lmx.Init();
        Assert.Equal(LMX_STATUS.LMX_SUCCESS, lmx.SetOption(LMX_SETTINGS.LMX_OPT_TRIAL_DAYS, 30));
        Assert.Equal(LMX_STATUS.LMX_SUCCESS, lmx.SetOption(LMX_SETTINGS.LMX_OPT_HOSTID_ENABLED, LMX_HOSTID_TYPE.LMX_HOSTID_HOSTNAME));
    }

    [Fact]
    public void CustomHostidsReachTheLibraryDuringCheckout()
    {
        using var lmx = new LMX();
        lmx.Init();
        string value = "A1";
        // The callback runs during Checkout through the delegate Init registered, and reads value
        // at that time, so changing value changes what the next checkout sends.
        lmx.SetOption(LMX_SETTINGS.LMX_OPT_CUSTOM_HOSTID_FUNCTION, (LMX_HOSTID[] hostids, ref int nHostids) =>
        {
            hostids[0].strDescription = "disk";
            hostids[0].strValue = value;
            hostids[1].strDescription = "board";
            hostids[1].strValue = "B2";
            nHostids = 2;
            return LMX_STATUS.LMX_SUCCESS;
        });
        Assert.Equal(LMX_STATUS.LMX_LICENSE_NOT_FOUND, lmx.Checkout("editor", 1, 0, 1));
        // The message lists the host ids as description=value pairs, in the order they were
        // filled.
        Assert.EndsWith("disk=A1 board=B2", lmx.GetErrorMessage());

        // 257 characters leave no room for the closing zero in szValue's 257 bytes, so the copy
        // fails and the checkout is refused.
        value = new string('x', 257);
        Assert.Equal(LMX_STATUS.LMX_INVALID_PARAMETER, lmx.Checkout("editor", 1, 0, 1));
    }

    [LicenseProvider(typeof(LmxLicenseProvider))]
    private class Licensed
    {
        /// <summary>
        /// LmxLicenseProvider reads the feature and checkout arguments from these private fields by
        /// name.
        /// </summary>
        private string strFeatureName = "editor";
        private int nMajorVer = 1, nMinorVer = 0, nCount = 1;

        public Licensed() => LicenseManager.Validate(typeof(Licensed), this);
    }

    [LicenseProvider(typeof(LmxLicenseProvider))]
    private class WithoutFields
    {
        public WithoutFields() => LicenseManager.Validate(typeof(WithoutFields), this);
    }

    [Fact]
    public void LicenseManagerRefusesComponents()
    {
        Assert.Throws<LicenseException>(() => new Licensed());
        // Without those fields the provider fails before any checkout, with its own message.
        Assert.Equal("Unable to get fields' values!", Assert.Throws<LicenseException>(() => new WithoutFields()).Message);
        // The refused licenses' finalizers check in and free, after their LMX may have freed itself.
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    [Fact]
    public unsafe void LicenseInfoCopiesEveryChain()
    {
        // Sizes are those of license info, feature info, user, lease (two, to form a chain) and
        // queue records.
        byte* info = Record(2600), feature = Record(86024), user = Record(1064);
        byte* lease = Record(1880), lease2 = Record(1880), queue = Record(344);
        // Vendor name at 2064, port at 2060, and the feature and user list heads at 2584 and 2592.
        Put(info, 2064, "vendor");
        *(int*)(info + 2060) = 6200;
        *(byte**)(info + 2584) = feature;
        *(byte**)(info + 2592) = user;
        // Feature name at 0, major version at 59288, host id count 2 at 59576, then 784-byte host
        // id records from 59584.
        Put(feature, 0, "editor");
        *(int*)(feature + 59288) = 3;
        *(int*)(feature + 59576) = 2;
        // Each host id record keeps type at 0, description at 4 and value at 261.
        Put(feature, 59584 + 4, "disk");
        Put(feature, 59584 + 261, "A1");
        *(int*)(feature + 59584 + 784) = (int)LMX_HOSTID_TYPE.LMX_HOSTID_HOSTNAME;
        // The second record carries a hostname type and value but no description, which stays
        // empty.
        Put(feature, 59584 + 784 + 261, "B2");
        *(int*)(feature + 84972) = -5;
        *(int*)(feature + 84976) = 1;
        *(int*)(feature + 85996) = 2;
        // User name at 257, lease list at 1032, queue list at 1040; the first lease links to the
        // second at 1872.
        Put(user, 257, "alice");
        *(byte**)(user + 1032) = lease;
        *(byte**)(user + 1040) = queue;
        *(byte**)(lease + 1872) = lease2;
        *(int*)(lease2 + 324) = 4;
        // Queue feature name at 0 and queue count at 68.
        Put(queue, 0, "editor");
        *(int*)(queue + 68) = 2;

        // The copy follows each pointer, so the assertions below see every list and both chained
        // leases.
        var copy = new LMX_LICENSE_INFO((_LMX_LICENSE_INFO*)info);

        Assert.Equal(("vendor", 6200), (copy.strVendorName, copy.nPort));
        LMX_FEATURE_INFO f = Assert.Single(copy.FeatureList);
        Assert.Equal(("editor", 3), (f.strFeatureName, f.nMajorVer));
        Assert.Equal(new[] { "A1", "B2" }, f.ClientLicenseHostid.Select(h => h.strValue));
        Assert.Equal(("disk", LMX_HOSTID_TYPE.LMX_HOSTID_HOSTNAME), (f.ClientLicenseHostid[0].strDescription, f.ClientLicenseHostid[1].eHostidType));
        Assert.Equal(new[] { -5, 1 }, f.sTimeZones);
        LMX_CLIENT_USER u = Assert.Single(copy.UserList);
        Assert.Equal("alice", u.strUsername);
        // The first lease's count stays zeroed; only the chained second one was set to 4.
        Assert.Equal(new[] { 0, 4 }, u.LeaseList.Select(l => l.nLeaseCount));
        LMX_CLIENT_QUEUE q = Assert.Single(u.QueueList);
        Assert.Equal(("editor", 2), (q.strFeatureName, q.nQueueCount));
    }

    /// <summary>
    /// Zeroed so that any field or pointer the test leaves unset reads as 0 or null.
    /// </summary>
    private static unsafe byte* Record(int size) => (byte*)NativeMemory.AllocZeroed((nuint)size);

    /// <summary>
    /// Writes the ASCII bytes with no closing zero; the zeroed record already holds one after the
    /// text.
    /// </summary>
    private static unsafe void Put(byte* record, int offset, string text) =>
        Encoding.ASCII.GetBytes(text).CopyTo(new Span<byte>(record + offset, text.Length));
}
