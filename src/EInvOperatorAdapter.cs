/*
 * Connects a client form to the server-side EInvOperator business object through a proxy and keeps
 * four lazily built datasets: working rows, working list, search rows and search list. The proxy
 * is created once, either in onBOConnect from the launching sender's session or in OnCreateImpl
 * from the base session. After that, GetEInvOperator and OnGetByID fetch records, and OnUpdate
 * sends the working rows back. Each dataset, on first read, takes class attributes and security
 * properties from the sender's session, so the sender must be an ILaunch with a session before any
 * dataset is touched. Dispose releases the proxy and whichever datasets were created.
 */
namespace Erp.Adapters
{
    using System;
    using System.Data;
    using Ice.Lib.Framework;
    using Ice.Lib.Searches;
    using Ice;
    using Ice.Core;
    using Epicor.ServiceModel.Channels;
    using System.ServiceModel;
    using Erp.BO;
    
    
    /// <summary>
    /// The string overrides below give the base adapter its table, key column, starts-with column
    /// and table-qualified column; the three column values all name ELIOperatorCode.
    /// </summary>
    public class EInvOperatorAdapter : Ice.Lib.Framework.EpiBaseAdapter, Ice.Lib.Adapters.IEpiAdapter, Ice.Lib.Adapters.ISearch
    {
        /// <summary>
        /// Proxy used by every data call; it is null until onBOConnect or OnCreateImpl runs and
        /// again after Dispose.
        /// </summary>
        private Erp.Proxy.BO.EInvOperatorImpl eInvOperatorBO;
        
        /// <summary>
        /// Backing fields for the lazy properties below; Dispose nulls them so a later read would
        /// build fresh empty sets.
        /// </summary>
        private Erp.BO.EInvOperatorDataSet _eInvOperatorData;
        
        /// <summary>
        /// Search copies are separate objects from the working sets, so filling search results
        /// leaves the record being edited untouched.
        /// </summary>
        private Erp.BO.EInvOperatorDataSet _eInvOperatorDataSearch;
        
        private Erp.BO.EInvOperatorListDataSet _eInvOperatorList;
        
        private Erp.BO.EInvOperatorListDataSet _eInvOperatorListSearch;
        
        protected override string primaryTable
        {
            get
            {
                return "EInvOperator";
            }
        }
        
        protected override string primaryColumn
        {
            get
            {
                return "ELIOperatorCode";
            }
        }
        
        protected override string startsWithColumn
        {
            get
            {
                return "ELIOperatorCode";
            }
        }
        
        protected override string like
        {
            get
            {
                return "EInvOperator.ELIOperatorCode";
            }
        }
        
        protected override string searchFormName
        {
            get
            {
                return EpiString.GetString("");
            }
        }

        /// <summary>
        /// Does nothing once isConnected is set. Otherwise the sender must expose ILaunch with a
        /// non-null Session, or an ApplicationException with a localized message is thrown and the
        /// adapter stays unconnected.
        /// </summary>
        protected override void onBOConnect()
        {
            if (this.isConnected)
            {
                return;
            }
            try
            {
                // The interface is looked up by name on the sender's runtime type before the cast,
                // so a sender without ILaunch reaches the else branch instead of failing the cast.
                if (((this.sender != null) 
                            && (((this.sender.GetType().GetInterface("ILaunch") != null) 
                            && (((Ice.Lib.Framework.ILaunch)(this.sender)).Session != null)))))
                {
                    Session session = ((Session)(((Ice.Lib.Framework.ILaunch)(this.sender)).Session));
                    this.eInvOperatorBO = Ice.Lib.Framework.WCFServiceSupport.CreateImpl<Erp.Proxy.BO.EInvOperatorImpl>(session, ImplBase<Erp.Contracts.EInvOperatorSvcContract>.UriPath);
                }
                else
                {
                    throw new ApplicationException(EpiString.GetString("invalidSender"));
                }
                // Reached only after the proxy was created, so a failed attempt leaves isConnected
                // false and a later call tries again.
                this.isConnected = true;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Passes the working dataset, not a search copy, so only rows loaded or edited through
        /// EInvOperatorData are sent.
        /// </summary>
        protected override void OnUpdate()
        {
            this.eInvOperatorBO.Update(this.eInvOperatorData);
        }
        
        protected override System.Data.DataSet OnGetByID(string ID)
        {
            return this.eInvOperatorBO.GetByID(ID);
        }
        
        /// <summary>
        /// Clears the working rows before calling the server, so if GetByID throws, the dataset is
        /// left empty and the exception reaches the caller. Merge with preserveChanges false and
        /// MissingSchemaAction.Ignore copies only tables and columns the local schema already has.
        /// Returns true when the fetch succeeds.
        /// </summary>
        public bool GetEInvOperator(string operatorCode)
        {
            Erp.BO.EInvOperatorDataSet serverData;
            bool returnValue = true;
            try
            {
                this.eInvOperatorData.Clear();
                serverData = this.eInvOperatorBO.GetByID(operatorCode);
                this.eInvOperatorData.Merge(serverData, false, MissingSchemaAction.Ignore);
            }
            catch (System.Exception)
            {
                returnValue = false;
                throw;
            }
            return returnValue;
        }
        
        /// <summary>
        /// First read creates the dataset, applies class attributes for "EInvOperator" in "Erp.BO"
        /// using the sender's session, then sets security properties; the setter stores a value
        /// without those steps.
        /// </summary>
        private Erp.BO.EInvOperatorDataSet eInvOperatorData
        {
            get
            {
                if ((this._eInvOperatorData == null))
                {
                    this._eInvOperatorData = new Erp.BO.EInvOperatorDataSet();
                    Ice.Lib.ClassAttribute.ClassAttributeHandler.GetAttributes(this._eInvOperatorData, "EInvOperator", "Erp.BO", ((Ice.Core.Session)(((Ice.Lib.Framework.ILaunch)(this.sender)).Session)));
                    this.setDSExtendedPropsForSecurity(this._eInvOperatorData);
                }
                return this._eInvOperatorData;
            }
            set
            {
                this._eInvOperatorData = value;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as eInvOperatorData, kept for row-mode search results.
        /// </summary>
        private Erp.BO.EInvOperatorDataSet eInvOperatorDataSearch
        {
            get
            {
                if ((this._eInvOperatorDataSearch == null))
                {
                    this._eInvOperatorDataSearch = new Erp.BO.EInvOperatorDataSet();
                    Ice.Lib.ClassAttribute.ClassAttributeHandler.GetAttributes(this._eInvOperatorDataSearch, "EInvOperator", "Erp.BO", ((Ice.Core.Session)(((Ice.Lib.Framework.ILaunch)(this.sender)).Session)));
                    this.setDSExtendedPropsForSecurity(this._eInvOperatorDataSearch);
                }
                return this._eInvOperatorDataSearch;
            }
            set
            {
                this._eInvOperatorDataSearch = value;
            }
        }
        
        /// <summary>
        /// Same lazy pattern for the list-shaped working dataset.
        /// </summary>
        private Erp.BO.EInvOperatorListDataSet eInvOperatorList
        {
            get
            {
                if ((this._eInvOperatorList == null))
                {
                    this._eInvOperatorList = new Erp.BO.EInvOperatorListDataSet();
                    Ice.Lib.ClassAttribute.ClassAttributeHandler.GetAttributes(this._eInvOperatorList, "EInvOperator", "Erp.BO", ((Ice.Core.Session)(((Ice.Lib.Framework.ILaunch)(this.sender)).Session)));
                    this.setDSExtendedPropsForSecurity(this._eInvOperatorList);
                }
                return this._eInvOperatorList;
            }
            set
            {
                this._eInvOperatorList = value;
            }
        }
        
        /// <summary>
        /// Same lazy pattern for list-mode search results.
        /// </summary>
        private Erp.BO.EInvOperatorListDataSet eInvOperatorListSearch
        {
            get
            {
                if ((this._eInvOperatorListSearch == null))
                {
                    this._eInvOperatorListSearch = new Erp.BO.EInvOperatorListDataSet();
                    Ice.Lib.ClassAttribute.ClassAttributeHandler.GetAttributes(this._eInvOperatorListSearch, "EInvOperator", "Erp.BO", ((Ice.Core.Session)(((Ice.Lib.Framework.ILaunch)(this.sender)).Session)));
                    this.setDSExtendedPropsForSecurity(this._eInvOperatorListSearch);
                }
                return this._eInvOperatorListSearch;
            }
            set
            {
                this._eInvOperatorListSearch = value;
            }
        }
        
        /// <summary>
        /// Replaces every slash in the contract's URI path with a colon; a path "a/b/c" becomes
        /// "a:b:c".
        /// </summary>
        protected override string serviceNamespace
        {
            get
            {
                return ImplBase<Erp.Contracts.EInvOperatorSvcContract>.UriPath.Replace('/', ':');
            }
        }
        
        /// <summary>
        /// Builds the proxy from base.Session instead of the sender, and unlike onBOConnect leaves
        /// isConnected unchanged.
        /// </summary>
        protected override void OnCreateImpl()
        {
            this.eInvOperatorBO = Ice.Lib.Framework.WCFServiceSupport.CreateImpl<Erp.Proxy.BO.EInvOperatorImpl>(base.Session, ImplBase<Erp.Contracts.EInvOperatorSvcContract>.UriPath);
        }

        /// <summary>
        /// Forwards to the proxy; before a proxy exists the getter returns null and the setter
        /// discards the value.
        /// </summary>
        public override Ice.Bpm.Context.ContextDataSet BpmContext { 
            get
            {
                if (this.eInvOperatorBO != null)
                {
                    return this.eInvOperatorBO.BpmContext;
                }
                return null;
            }
            set
            {
                if (this.eInvOperatorBO != null)
                {
                    this.eInvOperatorBO.BpmContext = value;
                }
            }
        }

        /// <summary>
        /// Returns the same lazily built instance the adapter fills and updates, so reading it
        /// forces creation and needs the sender's session.
        /// </summary>
        public Erp.BO.EInvOperatorDataSet EInvOperatorData
        {
            get
            {
                return this.eInvOperatorData;
            }
        }
        
        public Erp.BO.EInvOperatorListDataSet EInvOperatorList
        {
            get
            {
                return this.eInvOperatorList;
            }
        }
        
        public override string BusinessObjectName
        {
            get
            {
                return "Erp.BO.EInvOperator";
            }
        }
        
        public override object BusinessObject
        {
            get
            {
                return this.eInvOperatorBO;
            }
        }
        
        /// <summary>
        /// ListDataSet maps to the list search copy and RowsDataSet to the row search copy; any
        /// other mode gets a new empty DataSet on each call, which nothing here keeps.
        /// </summary>
        public override System.Data.DataSet GetCurrentSearchDataSet(SearchDataSetMode dsMode)
        {
            if ((dsMode == Ice.Lib.Searches.SearchDataSetMode.ListDataSet))
            {
                return this.eInvOperatorListSearch;
            }
            else
            {
                if ((dsMode == Ice.Lib.Searches.SearchDataSetMode.RowsDataSet))
                {
                    return this.eInvOperatorDataSearch;
                }
            }
            return new DataSet();
        }
        
        /// <summary>
        /// Same mapping over the working datasets; callers editing the returned set change what
        /// OnUpdate later sends.
        /// </summary>
        public override System.Data.DataSet GetCurrentDataSet(Ice.Lib.Searches.DataSetMode dsMode)
        {
            if (dsMode == DataSetMode.ListDataSet)
            {
                return this.eInvOperatorList;
            }
            else
            {
                if (dsMode == DataSetMode.RowsDataSet)
                {
                    return this.eInvOperatorData;
                }
            }
            return new DataSet();
        }
        
        /// <summary>
        /// Stores the sender through the base constructor; no proxy is created and no server call
        /// is made here.
        /// </summary>
        public EInvOperatorAdapter(object Sender) : 
                base(Sender)
        {
        }
        
        /// <summary>
        /// Datasets are disposed only inside the proxy check, so sets built while no proxy existed
        /// are not released here. The proxy is disposed first and nulled last, and base.Dispose
        /// runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.eInvOperatorBO != null))
                {
                    this.eInvOperatorBO.Dispose();
                    if ((this._eInvOperatorData != null))
                    {
                        this._eInvOperatorData.Dispose();
                        this._eInvOperatorData = null;
                    }
                    if ((this._eInvOperatorDataSearch != null))
                    {
                        this._eInvOperatorDataSearch.Dispose();
                        this._eInvOperatorDataSearch = null;
                    }
                    if ((this._eInvOperatorList != null))
                    {
                        this._eInvOperatorList.Dispose();
                        this._eInvOperatorList = null;
                    }
                    if ((this._eInvOperatorListSearch != null))
                    {
                        this._eInvOperatorListSearch.Dispose();
                        this._eInvOperatorListSearch = null;
                    }
                    this.eInvOperatorBO = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
