using System;
using System.ComponentModel;
using SelroVik;

// The logon screen (a stand-in) advises, unadvises and closes a credential provider.
var provider = new CredentialProvider();
provider.OnAdvise += () => Console.WriteLine("CredentialProvider: advised");
provider.OnUnAdvise += () => Console.WriteLine("CredentialProvider: unadvised");
provider.OnClose += () => Console.WriteLine("CredentialProvider: closed");
LogonScreen.Advise();
LogonScreen.UnAdvise();
LogonScreen.Close();
provider.Dispose();

// A licensing session with a custom host id; the stand-in library refuses the checkout.
var lmx = new LMX();
lmx.Init();
lmx.SetOption(LMX_SETTINGS.LMX_OPT_CUSTOM_HOSTID_FUNCTION, (LMX_HOSTID[] hostids, ref int nHostids) =>
{
    hostids[0].strDescription = "machine";
    hostids[0].strValue = Environment.MachineName;
    nHostids = 1;
    return LMX_STATUS.LMX_SUCCESS;
});
LMX_STATUS status = lmx.Checkout("editor", 1, 0, 1);
Console.WriteLine($"Checkout: {status}: {lmx.GetErrorMessage()} ({lmx.GetErrorMessageSimple(status)})");
Console.WriteLine($"Checkin: {lmx.Checkin("editor", 1)}");
lmx.Free();

// A component licensed through LicenseManager.
try
{
    new Editor();
}
catch (LicenseException e)
{
    Console.WriteLine($"Editor: {e.Message}");
}

[LicenseProvider(typeof(LmxLicenseProvider))]
class Editor
{
    private string strFeatureName = "editor";
    private int nMajorVer = 1, nMinorVer = 0, nCount = 1;

    public Editor() => LicenseManager.Validate(typeof(Editor), this);
}
