/*
 * Tests drive EInvOperatorAdapter against the in-memory server, which keeps saved operators inside
 * the Session, one data set per service path. Each test builds a new Session, so saved rows never
 * carry over between tests, while two adapters on one Session see the same rows. The Stored helper
 * connects through a Launcher, adds codes and saves them. Codes reads the codes back out of a
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Erp.Adapters;
using Ice.Bpm.Context;
using Ice.Core;
using Ice.Lib.Framework;
using Ice.Lib.Searches;
using Xunit;

public class EInvOperatorAdapterTests
{
    // A connected adapter on the session, as the example joins it, with the codes saved.
    private static EInvOperatorAdapter Stored(Session session, params string[] codes)
    {
        EInvOperatorAdapter adapter = new EInvOperatorAdapter(new Launcher { Session = session });
        adapter.BOConnect();
        foreach (string code in codes)
        {
            adapter.EInvOperatorData.Tables["EInvOperator"].Rows.Add(code);
        }
        adapter.Update();
        return adapter;
    }

    private static string[] Codes(DataSet ds)
    {
        // Select() with no filter returns only current rows, so rows marked deleted are not
        // counted.
        return ds.Tables["EInvOperator"].Select().Select(row => (string)row["ELIOperatorCode"]).ToArray();
    }

    [Fact]
    public void ConnectMakesTheProxyOnceAndNeedsALauncherWithASession()
    {
        Launcher launcher = new Launcher();
        EInvOperatorAdapter adapter = new EInvOperatorAdapter(launcher);
        // The stub EpiString hands back its key unchanged, so the exception message is the bare
        // key "invalidSender".
        Assert.Equal("invalidSender", Assert.Throws<ApplicationException>(() => adapter.BOConnect()).Message);
        Assert.Null(adapter.BusinessObject);
        launcher.Session = new Session();
        Assert.True(adapter.BOConnect());
        object proxy = adapter.BusinessObject;
        Assert.NotNull(proxy);
        // A second connect keeps the proxy made by the first one.
        adapter.BOConnect();
        Assert.Same(proxy, adapter.BusinessObject);
        // A sender that is neither a Session nor an ILaunch fails the same way.
        Assert.Equal("invalidSender", Assert.Throws<ApplicationException>(() => new EInvOperatorAdapter(new object()).BOConnect()).Message);
    }

    [Fact]
    public void LoadLeavesOnlyThatOperatorAndGetByIDLeavesTheDataAlone()
    {
        EInvOperatorAdapter adapter = Stored(new Session(), "OP1", "OP2");
        // Loading OP2 after OP1 replaces the loaded data instead of adding to it.
        adapter.GetEInvOperator("OP1");
        Assert.True(adapter.GetEInvOperator("OP2"));
        Assert.Equal(new[] { "OP2" }, Codes(adapter.EInvOperatorData));
        // GetByID returns its own data set and leaves the loaded OP2 in place.
        Assert.Equal(new[] { "OP1" }, Codes(adapter.GetByID("OP1")));
        Assert.Equal(new[] { "OP2" }, Codes(adapter.EInvOperatorData));
        // The proxy throws for an unknown code, and the failed load still leaves EInvOperatorData
        // empty.
        Assert.Throws<KeyNotFoundException>(() => adapter.GetEInvOperator("NONE"));
        Assert.Empty(Codes(adapter.EInvOperatorData));
    }

    [Fact]
    public void SaveStoresAddedChangedAndDeletedRows()
    {
        EInvOperatorAdapter adapter = Stored(new Session(), "OP1", "OP2");
        DataRowCollection rows = adapter.EInvOperatorData.Tables["EInvOperator"].Rows;
        // The stored row is found by the original key, OP1, and then overwritten with OP3.
        rows.Find("OP1")["ELIOperatorCode"] = "OP3";
        rows.Find("OP2").Delete();
        adapter.Update();
        Assert.Equal(new[] { "OP3" }, Codes(adapter.GetByID("OP3")));
        Assert.Throws<KeyNotFoundException>(() => adapter.GetByID("OP1"));
        Assert.Throws<KeyNotFoundException>(() => adapter.GetByID("OP2"));
    }

    [Fact]
    public void ListAndSearchFillTheirOwnDataSetsByPrefix()
    {
        EInvOperatorAdapter adapter = Stored(new Session(), "OP1", "OP2", "XY");
        // The ordinal prefix "OP" drops XY, so the list keeps OP1 and OP2.
        adapter.GetList("OP");
        Assert.Equal(new[] { "OP1", "OP2" }, Codes(adapter.EInvOperatorList));
        adapter.GetEInvOperator("XY");
        // RowsDataSet mode reads the proxy's GetRows, and ListDataSet mode reads GetList.
        DataSet rows = adapter.InvokeSearch(SearchDataSetMode.RowsDataSet, "OP");
        Assert.Same(adapter.GetCurrentSearchDataSet(SearchDataSetMode.RowsDataSet), rows);
        Assert.Equal(new[] { "OP1", "OP2" }, Codes(rows));
        DataSet list = adapter.InvokeSearch(SearchDataSetMode.ListDataSet, "X");
        Assert.Same(adapter.GetCurrentSearchDataSet(SearchDataSetMode.ListDataSet), list);
        // The list search fills a data set of its own, not EInvOperatorList.
        Assert.NotSame(adapter.EInvOperatorList, list);
        Assert.Equal(new[] { "XY" }, Codes(list));
        // Searches leave the XY operator loaded earlier untouched.
        Assert.Equal(new[] { "XY" }, Codes(adapter.EInvOperatorData));
        // Mode values outside the enum give data sets with no tables.
        Assert.Empty(adapter.GetCurrentDataSet((DataSetMode)9).Tables);
        Assert.Empty(adapter.GetCurrentSearchDataSet((SearchDataSetMode)9).Tables);
    }

    [Fact]
    public void BpmContextIsKeptOnlyOnceConnected()
    {
        EInvOperatorAdapter adapter = new EInvOperatorAdapter(new Launcher { Session = new Session() });
        adapter.BpmContext = new ContextDataSet();
        // A context set before connecting is not kept.
        Assert.Null(adapter.BpmContext);
        adapter.BOConnect();
        ContextDataSet context = new ContextDataSet();
        adapter.BpmContext = context;
        Assert.Same(context, adapter.BpmContext);
    }

    [Fact]
    public void SessionSenderCreatesTheProxyWithoutConnecting()
    {
        Session session = new Session();
        // The rows are saved through a separate adapter on the same Session.
        Stored(session, "OP1");
        EInvOperatorAdapter adapter = new EInvOperatorAdapter(session);
        adapter.CreateImpl();
        Assert.Equal(new[] { "OP1" }, Codes(adapter.GetByID("OP1")));
        // CreateImpl works with a bare Session, but BOConnect does not accept one.
        Assert.Equal("invalidSender", Assert.Throws<ApplicationException>(() => adapter.BOConnect()).Message);
    }

    [Fact]
    public void DisposeDropsTheProxyAndTheDataSets()
    {
        EInvOperatorAdapter adapter = Stored(new Session(), "OP1");
        adapter.Dispose();
        // Disposing drops the proxy and empties the loaded data.
        Assert.Null(adapter.BusinessObject);
        Assert.Empty(Codes(adapter.EInvOperatorData));
    }
}
