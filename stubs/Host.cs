// Stand-in for the host's client framework, which cannot be had here: only the members that the
// adapter and the example call, enough to let the adapter run against the stand-in server.
namespace Ice.Core
{
    using System.Collections.Generic;
    using System.Data;

    public class Session
    {
        // The stand-in server's stored data, one data set per service path.
        internal readonly Dictionary<string, DataSet> stored = new Dictionary<string, DataSet>();
    }
}

namespace Ice.Bpm.Context
{
    public class ContextDataSet : System.Data.DataSet
    {
    }
}

namespace Ice.Lib.Adapters
{
    public interface IEpiAdapter
    {
    }

    public interface ISearch
    {
    }
}

namespace Ice.Lib.Searches
{
    public enum DataSetMode { ListDataSet, RowsDataSet }

    public enum SearchDataSetMode { ListDataSet, RowsDataSet }
}

namespace Ice.Lib.ClassAttribute
{
    public static class ClassAttributeHandler
    {
        public static void GetAttributes(System.Data.DataSet ds, string table, string boNamespace, Ice.Core.Session session)
        {
        }
    }
}

namespace Ice.Lib.Framework
{
    using System;
    using System.Data;
    using Epicor.ServiceModel.Channels;
    using Ice.Core;
    using Ice.Lib.Searches;

    public interface ILaunch
    {
        object Session { get; }
    }

    public class Launcher : ILaunch
    {
        public object Session { get; set; }
    }

    public static class EpiString
    {
        // The key is the host's hidden text and stays a key here.
        public static string GetString(string key)
        {
            return key;
        }
    }

    public static class WCFServiceSupport
    {
        public static T CreateImpl<T>(Session session, string uriPath) where T : ImplBase
        {
            return (T)Activator.CreateInstance(typeof(T), session, uriPath);
        }
    }

    public abstract class EpiBaseAdapter : IDisposable
    {
        protected object sender;

        protected bool isConnected;

        protected EpiBaseAdapter(object sender)
        {
            this.sender = sender;
        }

        public Session Session
        {
            get
            {
                return this.sender as Session ?? (Session)((ILaunch)this.sender).Session;
            }
        }

        protected abstract string primaryTable { get; }

        protected abstract string primaryColumn { get; }

        protected abstract string startsWithColumn { get; }

        protected abstract string like { get; }

        protected abstract string searchFormName { get; }

        protected abstract string serviceNamespace { get; }

        public abstract string BusinessObjectName { get; }

        public abstract object BusinessObject { get; }

        public abstract Ice.Bpm.Context.ContextDataSet BpmContext { get; set; }

        protected abstract void onBOConnect();

        protected abstract void OnCreateImpl();

        protected abstract DataSet OnGetByID(string ID);

        protected abstract void OnUpdate();

        public abstract DataSet GetCurrentDataSet(DataSetMode dsMode);

        public abstract DataSet GetCurrentSearchDataSet(SearchDataSetMode dsMode);

        public bool BOConnect()
        {
            this.onBOConnect();
            return this.isConnected;
        }

        public void CreateImpl()
        {
            this.OnCreateImpl();
        }

        public DataSet GetByID(string ID)
        {
            return this.OnGetByID(ID);
        }

        public void Update()
        {
            this.OnUpdate();
        }

        public DataSet GetList(string startsWith)
        {
            return this.Fill(this.GetCurrentDataSet(DataSetMode.ListDataSet), "GetList", startsWith);
        }

        public DataSet InvokeSearch(SearchDataSetMode mode, string startsWith)
        {
            string method = mode == SearchDataSetMode.ListDataSet ? "GetList" : "GetRows";
            return this.Fill(this.GetCurrentSearchDataSet(mode), method, startsWith);
        }

        // Replaces the target's rows with the proxy's rows whose startsWithColumn begins with the text.
        private DataSet Fill(DataSet target, string method, string startsWith)
        {
            DataSet rows = (DataSet)this.BusinessObject.GetType().GetMethod(method).Invoke(this.BusinessObject, null);
            foreach (DataRow row in rows.Tables[this.primaryTable].Select())
            {
                if (!row[this.startsWithColumn].ToString().StartsWith(startsWith, StringComparison.Ordinal))
                {
                    row.Delete();
                }
            }
            rows.AcceptChanges();
            target.Clear();
            target.Merge(rows, false, MissingSchemaAction.Ignore);
            return target;
        }

        public void setDSExtendedPropsForSecurity(DataSet ds)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
