/*
 * Checks that a CredentialProvider's handlers follow LogonScreen's advise, unadvise and close
 * events in order, stop once it is disposed, and that a second Dispose is allowed.
 */
using System.Collections.Generic;
using Xunit;

public class CredentialProviderTests
{
    [Fact]
    public void HandlersRunForEachLogonScreenEventUntilDisposed()
    {
        var seen = new List<string>();
        var provider = new CredentialProvider();
        provider.OnAdvise += () => seen.Add("advise");
        provider.OnUnAdvise += () => seen.Add("unadvise");
        provider.OnClose += () => seen.Add("close");

        LogonScreen.Advise();
        LogonScreen.UnAdvise();
        LogonScreen.Close();
        Assert.Equal(new[] { "advise", "unadvise", "close" }, seen);

        // After Dispose no handler may run, so the later events leave the list at its three
        // entries.
        provider.Dispose();
        LogonScreen.Advise();
        LogonScreen.Close();
        Assert.Equal(3, seen.Count);

        // A second Dispose releases nothing twice.
        provider.Dispose();
    }
}
