using System;
using Erp.Adapters;
using Ice.Core;
using Ice.Lib.Framework;
using Xunit;

public class EInvOperatorAdapterTests
{
    [Fact]
    public void ConnectMakesTheProxyOnceAndNeedsALauncherWithASession()
    {
        Launcher launcher = new Launcher();
        EInvOperatorAdapter adapter = new EInvOperatorAdapter(launcher);
        Assert.Equal("invalidSender", Assert.Throws<ApplicationException>(() => adapter.BOConnect()).Message);
        Assert.Null(adapter.BusinessObject);
        launcher.Session = new Session();
        Assert.True(adapter.BOConnect());
        object proxy = adapter.BusinessObject;
        Assert.NotNull(proxy);
        adapter.BOConnect();
        Assert.Same(proxy, adapter.BusinessObject);
        Assert.Throws<ApplicationException>(() => new EInvOperatorAdapter(new object()).BOConnect());
    }
}
