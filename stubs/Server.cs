// Small working replacement for the application server and its e-invoicing operator service,
// which cannot be had here: it keeps the operators in the session, one data set per service path.
namespace Epicor.ServiceModel.Channels
{
    using System;
    using System.Data;
    using Ice.Bpm.Context;
    using Ice.Core;

    public class ImplBase : IDisposable
    {
        private readonly Session session;

        private readonly string uriPath;

        public ImplBase(Session session, string uriPath)
        {
            this.session = session;
            this.uriPath = uriPath;
        }

        public ContextDataSet BpmContext { get; set; }

        // The session's stored data set for this service path, made on first use.
        protected T Stored<T>() where T : DataSet, new()
        {
            if (!this.session.stored.TryGetValue(this.uriPath, out DataSet ds))
            {
                this.session.stored[this.uriPath] = ds = new T();
            }
            return (T)ds;
        }

        // The stand-in opens no channel, so there is nothing to close.
        public void Dispose()
        {
        }
    }

    public class ImplBase<TContract> : ImplBase
    {
        public ImplBase(Session session, string uriPath) : base(session, uriPath)
        {
        }

        // "Erp/BO/EInvOperator" for EInvOperatorSvcContract.
        public static string UriPath
        {
            get
            {
                return "Erp/BO/" + typeof(TContract).Name.Replace("SvcContract", "");
            }
        }
    }
}

namespace Erp.BO
{
    using System.Data;

    public class EInvOperatorDataSet : DataSet
    {
        public EInvOperatorDataSet()
        {
            DataTable table = this.Tables.Add("EInvOperator");
            table.PrimaryKey = new[] { table.Columns.Add("ELIOperatorCode") };
        }
    }

    public class EInvOperatorListDataSet : DataSet
    {
        public EInvOperatorListDataSet()
        {
            DataTable table = this.Tables.Add("EInvOperator");
            table.PrimaryKey = new[] { table.Columns.Add("ELIOperatorCode") };
        }
    }
}

namespace Erp.Contracts
{
    using Erp.BO;

    public interface EInvOperatorSvcContract
    {
        EInvOperatorDataSet GetByID(string eLIOperatorCode);

        EInvOperatorListDataSet GetList();

        EInvOperatorDataSet GetRows();

        void Update(EInvOperatorDataSet ds);
    }
}

namespace Erp.Proxy.BO
{
    using System.Collections.Generic;
    using System.Data;
    using Epicor.ServiceModel.Channels;
    using Erp.BO;
    using Erp.Contracts;
    using Ice.Core;

    public class EInvOperatorImpl : ImplBase<EInvOperatorSvcContract>, EInvOperatorSvcContract
    {
        public EInvOperatorImpl(Session session, string uriPath) : base(session, uriPath)
        {
        }

        private DataTable operators
        {
            get
            {
                return this.Stored<EInvOperatorDataSet>().Tables["EInvOperator"];
            }
        }

        public EInvOperatorDataSet GetByID(string eLIOperatorCode)
        {
            DataRow row = this.operators.Rows.Find(eLIOperatorCode) ?? throw new KeyNotFoundException(eLIOperatorCode);
            EInvOperatorDataSet ds = new EInvOperatorDataSet();
            ds.Tables["EInvOperator"].ImportRow(row);
            return ds;
        }

        public EInvOperatorListDataSet GetList()
        {
            EInvOperatorListDataSet ds = new EInvOperatorListDataSet();
            ds.Merge(this.operators);
            return ds;
        }

        public EInvOperatorDataSet GetRows()
        {
            EInvOperatorDataSet ds = new EInvOperatorDataSet();
            ds.Merge(this.operators);
            return ds;
        }

        // Applies the sent rows by their row states, then accepts them on both sides as a saved
        // data set comes back from the server.
        public void Update(EInvOperatorDataSet ds)
        {
            foreach (DataRow row in ds.Tables["EInvOperator"].Rows)
            {
                if (row.RowState == DataRowState.Added)
                {
                    this.operators.ImportRow(row);
                }
                else if (row.RowState != DataRowState.Unchanged)
                {
                    DataRow storedRow = this.operators.Rows.Find(row["ELIOperatorCode", DataRowVersion.Original]);
                    if (row.RowState == DataRowState.Deleted)
                    {
                        storedRow.Delete();
                    }
                    else
                    {
                        storedRow.ItemArray = row.ItemArray;
                    }
                }
            }
            this.operators.AcceptChanges();
            ds.AcceptChanges();
        }
    }
}
