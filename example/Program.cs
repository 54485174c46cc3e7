// Does the host's part: a session, a launcher and the adapter, then saves, lists and loads operators.
using System;
using System.Data;
using Erp.Adapters;
using Ice.Core;
using Ice.Lib.Framework;

if (args.Length == 0)
{
    Console.WriteLine("usage: dotnet run --project example -- OPERATORCODE [OPERATORCODE ...]");
    return 1;
}
using EInvOperatorAdapter adapter = new EInvOperatorAdapter(new Launcher { Session = new Session() });
adapter.BOConnect();
foreach (string code in args)
{
    adapter.EInvOperatorData.Tables["EInvOperator"].Rows.Add(code);
}
adapter.Update();
foreach (DataRow row in adapter.GetList("").Tables["EInvOperator"].Rows)
{
    Console.WriteLine("stored: " + row["ELIOperatorCode"]);
}
adapter.GetEInvOperator(args[0]);
Console.WriteLine("loaded: " + adapter.EInvOperatorData.Tables["EInvOperator"].Rows[0]["ELIOperatorCode"]);
return 0;
