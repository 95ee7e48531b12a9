/*
 * Runs one import or export for a connector, raising begin, completed and failed events around
 * each stage. Import asks the data provider to select data and then transforms it inside the
 * provider's SelectCompleted callback. Export does the reverse: it transforms first and then asks
 * the provider to update. Both paths drop entities whose Mode is None. A configuration listener, a
 * log listener and the listener types named in the configuration are wired once, on the first run.
 * Any ExecuteBegin handler can cancel a stage, which is then reported as a failure. Continuous
 * providers call the per-element methods to report begin, failure and end for each element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using System.Collections;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Records how a run was started: the parameterless constructor marks it MANUAL, and the other
    /// marks it SCHEDULED with the task id, run id and description it is given.
    /// </summary>
    public class ExchangeInvokeInfo
    {
        public EnumExchangeInvokeType InvokeType;
        public int IDScheduledTask;
        public int IDRun;
        public string Description;
        /// <summary>
        /// Field initializers run before either constructor body, so every instance captures the
        /// current process's user and file name when it is created.
        /// </summary>
        public string ProcessUserName = Quaretix.Utils.ProcessInfo.ExGetUserNameByCurrentProcess();
        public string ProcessFileName = Quaretix.Utils.ProcessInfo.ExGetCurrentProcessFileName();

        public ExchangeInvokeInfo()
        {
            InvokeType = EnumExchangeInvokeType.MANUAL;
        }

        public ExchangeInvokeInfo(int IDScheduledTask, int IDRun, string Description)
        {
            InvokeType = EnumExchangeInvokeType.SCHEDULED;
            this.IDScheduledTask = IDScheduledTask;
            this.IDRun = IDRun;
            this.Description = Description;
        }

    }

    /// <summary>
    /// Abstract class for Data Connector
    /// </summary>
    public abstract class DataConnector
    {
        #region variables

        /// <summary>
        /// Filled lazily by the DataProvider property from GetDataProvider.
        /// </summary>
        private DataProvider _dataProvider;
        private DataConnectorTransformator _dataTransformator;
        private FileDownloader _fileDownloader;
        private Configurations.Configuration _configuration;

        /// <summary>
        /// These modes are exposed through the properties marked ExchangeEntityMapper, which
        /// ExecuteImport and ExecuteExport pass to ExchangeEntityMapperAttribute.ApplyMappers.
        /// </summary>
        private Mode _importCustomer;
        private Mode _importOrder;
        private Mode _importProduct;
        private Mode _importStore;
        private Mode _exportCustomer;
        private Mode _exportOrder;

        /// <summary>
        /// Only read in SetupDataConnector, where it is handed to the log listener.
        /// </summary>
        private Log.File.DataStoreInfo _dataStore;

        /// <summary>
        /// Subclasses supply the provider. A null result is not cached, so the DataProvider getter
        /// calls this again on its next access.
        /// </summary>
        protected abstract DataProvider GetDataProvider();

        /// <summary>
        /// Loads the configuration from the given path, then continues in the configuration-based
        /// constructor.
        /// </summary>
        protected DataConnector(String configurationPath, Log.File.DataStoreInfo dataStore, Relations.IRelationDatabase relationDatabase)
            : this(Configurations.ConfigurationManager.Load(configurationPath), dataStore, relationDatabase)
        {
        }

        /// <summary>
        /// Used by GetCanDeleteItem. It is separate from GetRelationDatabase, which the
        /// transformator receives and which defaults to the configuration's relation database.
        /// </summary>
        protected Relations.IRelationDatabase relationDatabase;

        private bool _joinDifferentStore = false;
        private bool _differentiateStorerooms = false;
        /// <summary>
        /// Keeps SetupDataConnector to one run per instance. Without it, each import, export or
        /// element call would subscribe the listeners again, and every event would reach them
        /// several times.
        /// </summary>
        private bool isDataConnectorSetup = false;
        private bool _useOrderPreferenceLastChangeDate = false;
        /// <summary>
        /// These flags ensure the provider's completion and failure lambdas are added only once,
        /// however many runs this connector performs.
        /// </summary>
        private bool _importHandlersAttached = false;
        private bool _exportHandlersAttached = false;
        /// <summary>
        /// The lambdas read these fields when they fire, so they report on the channel passed to
        /// the most recent call.
        /// </summary>
        private Channel _importChannel;
        private Channel _exportChannel;

        protected DataConnector(Configurations.Configuration configuration, Log.File.DataStoreInfo dataStore, Relations.IRelationDatabase relationDatabase)
        {
            Configuration = configuration;
            _dataStore = dataStore;
            this.relationDatabase = relationDatabase;
        }


        #endregion

        #region properties

        protected DataProvider DataProvider
        {
            get
            {
                if (_dataProvider == null)
                    _dataProvider = GetDataProvider();
                return _dataProvider;
            }
        }

        /// <summary>
        /// Created on first use. Registering a transform listener touches this property, so
        /// SetupDataConnector builds the transformator before any transform runs.
        /// </summary>
        public DataConnectorTransformator DataTransformator
        {
            get
            {
                if (_dataTransformator == null)
                    _dataTransformator = GetDataTransformator();
                return _dataTransformator;
            }
        }

        /// <summary>
        /// One downloader per connector; the import path hands it to the transformator before each
        /// transform.
        /// </summary>
        public FileDownloader FileDownloader
        {
            get
            {
                if (_fileDownloader == null)
                    _fileDownloader = new FileDownloader();
                return _fileDownloader;
            }
        }

        public Configurations.Configuration Configuration
        {
            get
            {
                return _configuration;
            }
            private set
            {
                _configuration = value;
            }
        }

        /// <summary>
        /// Only subclasses can change this flag.
        /// </summary>
        public bool useOrderPreferenceLastChangeDate
        {
            get
            {
                return _useOrderPreferenceLastChangeDate;
            }
            protected set
            {
                _useOrderPreferenceLastChangeDate = value;
            }
        }

        [ExchangeEntityMapper]
        public Mode ExportCustomer
        {
            get
            {
                return _exportCustomer;
            }
            set
            {
                _exportCustomer = value;
            }
        }

        [ExchangeEntityMapper]
        public Mode ExportOrder
        {
            get
            {
                return _exportOrder;
            }
            set
            {
                _exportOrder = value;
            }
        }

        [ExchangeEntityMapper]
        public Mode ImportCustomer
        {
            get
            {
                return _importCustomer;
            }
            set
            {
                _importCustomer = value;
            }
        }

        [ExchangeEntityMapper]
        public Mode ImportOrder
        {
            get
            {
                return _importOrder;
            }
            set
            {
                _importOrder = value;
            }
        }

        [ExchangeEntityMapper]
        public Mode ImportProduct
        {
            get
            {
                return _importProduct;
            }
            set
            {
                _importProduct = value;
            }
        }

        [ExchangeEntityMapper]
        public Mode ImportStore
        {
            get
            {
                return _importStore;
            }
            set
            {
                _importStore = value;
            }
        }

        public bool JoinDifferentStore
        {
            get
            {
                return _joinDifferentStore;
            }
            set
            {
                _joinDifferentStore = value;
            }
        }

        public bool DifferentiateStorerooms
        {
            get
            {
                return _differentiateStorerooms;
            }
            set
            {
                _differentiateStorerooms = value;
            }
        }

        /// <summary>
        /// Set at the start of ExecuteImport and, for exports, after the continuous-writer early
        /// return.
        /// </summary>
        public Channel CurrentChannel { get; set; }
        /// <summary>
        /// Only read when SetupDataConnector builds the log listener, so a value set after the
        /// first run no longer reaches that listener.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo { get; set; }

        #endregion

        #region Event

        /// <summary>
        /// Occurs when an action begins
        /// </summary>
        public event EventHandler<ExecutedBeginEventArgs> ExecuteBegin;

        /// <summary>
        /// Occurs when an action completes
        /// </summary>
        public event EventHandler<ExecutedCompletedEventArgs> ExecuteCompleted;

        /// <summary>
        /// Occurs when an action fails
        /// </summary>
        public event EventHandler<ExecutedFailEventArgs> ExecuteFailed;

        /// <summary>
        /// Occurs when a debug message is reported
        /// </summary>
        public event EventHandler<DebugEventArgs> DebugEvent;

        #endregion

        /// <summary>
        /// Builds the default transformator from the configuration and GetRelationDatabase.
        /// Subclasses may override either method.
        /// </summary>
        protected virtual DataConnectorTransformator GetDataTransformator()
        {
            return new DataConnectorTransformator(Configuration, GetRelationDatabase());
        }

        protected virtual Relations.IRelationDatabase GetRelationDatabase()
        {
            return Configuration.DefaultRelationDatabase;
        }

        # region execute Import

        /// <summary>
        /// Mappers are applied to the configured import entities before the run filters them by
        /// mode.
        /// </summary>
        public void ExecuteImport()
        {
            ExchangeEntityMapperAttribute.ApplyMappers(this, Configuration.Channels.Import.Entites);
            ExecuteImport(Configuration.Channels.Import);
        }

        /// <summary>
        /// Hook for subclasses. It runs after filtering and before the Import begin event, so it
        /// sees only entities whose mode is not None.
        /// </summary>
        protected virtual void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
        {
        }

        protected virtual void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
        {
        }

        /// <summary>
        /// Subscribes the configuration listener and the log listener to the connector events, the
        /// log listener to the transform events, and forwards provider debug messages. It then adds
        /// the listener types listed in the runtime configuration. Built-in listeners are
        /// subscribed first, so they are invoked before the configured ones.
        /// </summary>
        private void SetupDataConnector()
        {
            if (isDataConnectorSetup) return;
            isDataConnectorSetup = true;

            var logListener = new Log.LogManagerListener(Configuration, _dataStore, InvokeInfo);
            var listener = new Configurations.ConfigurationManagerListener(Configuration);

            RegisterListener((IDataConnectorListener)listener);
            RegisterListener((IDataConnectorListener)logListener);
            RegisterListener((DataTransformLayer.ITransformListener)logListener);

            if (DataProvider != null)
                DataProvider.DebugEvent += DataProvider_DebugEvent;

            foreach (var item in Configurations.ListenerType.GetListenersInstance<IDataConnectorListener>(Configuration.Runtime.DataConnectorConfiguration.ListenerTypes))
            {
                RegisterListener(item);
            }

            // Each configured transform listener type is loaded as ITransformListener here.
            foreach (DataTransformLayer.ITransformListener item in Configurations.ListenerType.GetListenersInstance<DataTransformLayer.ITransformListener>(Configuration.Runtime.TransformConfiguration.ListenerTypes))
            {
                RegisterListener(item);
            }
        }

        /// <summary>
        /// Re-raises the provider's debug message with the connector as the sender.
        /// </summary>
        private void DataProvider_DebugEvent(object sender, DebugEventArgs e)
        {
            if (DebugEvent != null)
                DebugEvent(this, e);
        }

        // Executing, executed, failed
        private void ExecuteImport(Channel channel)
        {
            // Set before the continuous check, so a run that returns early still exposes its
            // channel.
            CurrentChannel = channel;
            // kontinualni nacitani a transformace dat
            if (this is IContinuousDataAccessProvider)
            {
                // When the continuous provider reads the elements itself, only InitConnector
                // success is reported. Setup, filtering and Select are skipped; the per-element
                // methods then drive the run.
                if ((this as IContinuousDataAccessProvider).ImplementXmlReaderElementOperations)
                {
                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.InitConnector, true, States.Success, channel.Entites));
                    return;
                }
            }

            SetupDataConnector();

            // Replaces the channel's entity list with the filtered copy, so all later events and
            // the provider see only the active entities.
            channel.Entites = FilterEntites(channel.Entites);
            BeforeExecuteImport(channel.Entites);

            // event executing start
            if (IsEventCancel(ActionsIdentifier.Import, channel.Entites))
                return;


            // These handlers are attached once per connector and use the channel of the latest
            // call. They must be attached before Select, because Select can finish at once.
            _importChannel = channel;
            if (!_importHandlersAttached)
            {
                _importHandlersAttached = true;
                // Transforms the selected data, then reports TransformData and Import as
                // completed. If the transform throws, a TransformData failure is raised and the
                // Import completion is skipped. A cancelled TransformData stops here after its
                // failure event.
                DataProvider.SelectCompleted += (sender, e) =>
                {
                    // Reads the field once, so every event raised in this callback reports the
                    // same channel's entities.
                    var importChannel = _importChannel;
                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.DataProviderSelectData, importChannel.Entites));
                    try
                    {
                        if (IsEventCancel(ActionsIdentifier.TransformData, importChannel.Entites))
                            return;

                        var tra = DataTransformator;
                        // The downloader must be assigned before Transform runs.
                        tra.FileDownloader = this.FileDownloader;
                        tra.Transform(importChannel);
                    }
                    catch (Exception ex)
                    {
                        OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.TransformData, ex.Message, ex, importChannel.Entites));
                        return;
                    }
                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, importChannel.Entites));

                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Import, true, States.Success, importChannel.Entites));
                };

                DataProvider.SelectFailed += (sender, e) =>
                {
                    // The provider's failure argument carries the exception, whose message is
                    // reported.
                    OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.DataProviderSelectData, e.Data.Message, e.Data, _importChannel.Entites));
                };
            }

            // Checked after the handlers are attached, so a cancel here only stops the Select
            // call.
            if (IsEventCancel(ActionsIdentifier.DataProviderSelectData, channel.Entites))
                return;

            DataProvider.Select(channel);
        }

        /// <summary>
        /// Returns Ignored if the Import begin is cancelled or, for non-continuous connectors, if
        /// the TransformData begin is cancelled; otherwise it returns Success. isFirstElement is
        /// passed on to the begin events.
        /// </summary>
        public States ExecuteImportElementBegin(Channel channel, bool isFirstElement)
        {
            SetupDataConnector();
            BeforeExecuteImport(channel.Entites);
            if (IsEventCancel(ActionsIdentifier.Import, channel.Entites, isFirstElement))
                return States.Ignored;
            else
            {
                if (!(this is IContinuousDataAccessProvider) &&
                    IsEventCancel(ActionsIdentifier.TransformData, channel.Entites, isFirstElement))
                    return States.Ignored;
            }

            return States.Success;
        }

        public void ExecuteImportElementFailed(ActionsIdentifier actionIdentifier, Channel channel, Exception ex)
        {
            OnExecuteFailed(new ExecutedFailEventArgs(actionIdentifier, ex.Message, ex, channel.Entites));
        }

        /// <summary>
        /// Mirrors ExecuteImportElementBegin: TransformData completion is raised only for
        /// non-continuous connectors. Import completion always carries the given state, with
        /// break-on-failed set to false.
        /// </summary>
        public void ExecuteImportElementEnd(Channel channel, States state)
        {
            if (!(this is IContinuousDataAccessProvider))
                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));
            var breakOnFailed = false;
            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Import, breakOnFailed, state, channel.Entites));
        }
        #endregion

        #region execute Export

        /// <summary>
        /// Mappers are applied to the configured export entities before the run filters them by
        /// mode.
        /// </summary>
        public void ExecuteExport()
        {
            ExchangeEntityMapperAttribute.ApplyMappers(this, Configuration.Channels.Export.Entites);
            ExecuteExport(Configuration.Channels.Export);
        }

        private void ExecuteExport(Channel channel)
        {
            if (this is IContinuousDataAccessProvider)
            {
                // When the continuous provider writes the elements itself, only Export success is
                // reported, and setup and filtering are skipped.
                if ((this as IContinuousDataAccessProvider).ImplementXmlWriterElementOperations)
                {
                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Export, true, States.Success, channel.Entites));
                    return;
                }
            }

            // Unlike import, the channel is recorded only after the continuous-writer return.
            CurrentChannel = channel;
            SetupDataConnector();

            channel.Entites = FilterEntites(channel.Entites);

            BeforeExecuteExport(channel.Entites);

            // event executing start
            if (IsEventCancel(ActionsIdentifier.Export, channel.Entites))
                return;

            // The transform runs before the provider update. If it throws, the failure is reported
            // as TransformData and Update is never called.
            try
            {
                if (IsEventCancel(ActionsIdentifier.TransformData, channel.Entites))
                    return;

                DataTransformator.Transform(channel);
            }
            catch (Exception ex)
            {
                OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.TransformData, ex.Message, ex, channel.Entites));
                return;
            }
            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));

            // Like the select handlers, these are added once and use the channel of the latest call.
            _exportChannel = channel;
            if (!_exportHandlersAttached)
            {
                _exportHandlersAttached = true;
                // The provider's state is reported twice: DataProviderUpdateData with
                // break-on-failed false, then Export with break-on-failed true.
                DataProvider.UpdateCompleted += (sender, e) =>
                {
                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.DataProviderUpdateData, false, e.Data, _exportChannel.Entites));
                    OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Export, true, e.Data, _exportChannel.Entites));
                };

                DataProvider.UpdateFailed += (sender, e) =>
                {
                    OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.DataProviderUpdateData, e.Data.Message, e.Data, _exportChannel.Entites));
                };
            }

            if (IsEventCancel(ActionsIdentifier.DataProviderUpdateData, channel.Entites))
                return;

            DataProvider.Update(channel);
        }

        /// <summary>
        /// Unlike the import variant, both the Export and TransformData begin checks run for every
        /// connector.
        /// </summary>
        public States ExecuteExportElementBegin(Channel channel, bool isFirst)
        {
            SetupDataConnector();
            BeforeExecuteExport(channel.Entites);
            // event executing start
            if (IsEventCancel(ActionsIdentifier.Export, channel.Entites, isFirst))
                return States.Ignored;
            else if (IsEventCancel(ActionsIdentifier.TransformData, channel.Entites, isFirst))
                return States.Ignored;

            return States.Success;
        }


        /// <summary>
        /// Reports the failure under TransformData.
        /// </summary>
        public void ExecuteExportElementFailed(Channel channel, Exception ex)
        {
            ExecuteExportElementFailed(ActionsIdentifier.TransformData, channel, ex);
        }

        public void ExecuteExportElementFailed(ActionsIdentifier action, Channel channel, Exception ex)
        {
            OnExecuteFailed(new ExecutedFailEventArgs(action, ex.Message, ex, channel.Entites));
        }

        /// <summary>
        /// break-on-failed is true only when the state is Failed and BreakOnFailed is set. For
        /// example, Failed with true gives true, while Success with true gives false. For
        /// continuous connectors, the element is marked finished, and so is the entity when this
        /// element is its last one.
        /// </summary>
        public void ExecuteExportElementEnd(Channel channel, ExchangeEntity entity, DataTransformLayer.TransformElement element, States state, bool BreakOnFailed)
        {
            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));
            var breakOnFailed = false;
            if (state == States.Failed & BreakOnFailed)
                breakOnFailed = true;

            if (this is IContinuousDataAccessProvider)
            {
                // na konci zapisu dat nastavit odpovidajici informace
                if (entity.isLastElement(element))
                {
                    if (channel.isLastEntity(entity))
                    { 
                    }
                    entity.Finished = true;
                }
                element.Finished = true;
            }

            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Export, breakOnFailed, state, channel.Entites));
        }
        #endregion

        /// <summary>
        /// Subscribing the same listener twice makes it receive each event twice; each
        /// UnRegisterListener call removes one subscription.
        /// </summary>
        public void RegisterListener(IDataConnectorListener eventlistener)
        {
            ExecuteBegin += eventlistener.ExecuteBeginHandler;
            ExecuteCompleted += eventlistener.ExecuteCompletedHandler;
            ExecuteFailed += eventlistener.ExecuteFailedHandler;
        }

        public void UnRegisterListener(IDataConnectorListener eventlistener)
        {
            ExecuteBegin -= eventlistener.ExecuteBeginHandler;
            ExecuteCompleted -= eventlistener.ExecuteCompletedHandler;
            ExecuteFailed -= eventlistener.ExecuteFailedHandler;
        }

        /// <summary>
        /// Accessing DataTransformator here creates the transformator if it does not exist yet.
        /// </summary>
        public void RegisterListener(DataTransformLayer.ITransformListener eventlistener)
        {
            DataTransformator.BeforeTransform += eventlistener.BeforeTransformHandler;
            DataTransformator.AfterTransform += eventlistener.AfterTransformHandler;
            DataTransformator.XsltMessageEncountered += eventlistener.XsltMessageEncounteredHandler;
        }

        public void UnRegisterListener(DataTransformLayer.ITransformListener eventlistener)
        {
            DataTransformator.BeforeTransform -= eventlistener.BeforeTransformHandler;
            DataTransformator.AfterTransform -= eventlistener.AfterTransformHandler;
            DataTransformator.XsltMessageEncountered -= eventlistener.XsltMessageEncounteredHandler;
        }

        /// <summary>
        /// Treats the call as the first element.
        /// </summary>
        private bool IsEventCancel(ActionsIdentifier actionsIdentifier, IEnumerable<ExchangeEntity> exchangeEntites)
        {
            return IsEventCancel(actionsIdentifier, exchangeEntites, true);
        }

        /// <summary>
        /// Raises ExecuteBegin with the entities and first-element flag. Returns true only if
        /// CancelRequired is set after the handlers run; in that case it also raises a failure
        /// carrying an ExecutedStornoException.
        /// </summary>
        private bool IsEventCancel(ActionsIdentifier actionsIdentifier, IEnumerable<ExchangeEntity> exchangeEntites, bool isFirst)
        {
            ExecutedBeginEventArgs exBEArgs = new ExecutedBeginEventArgs(actionsIdentifier);
            exBEArgs.ExchangeEntites = exchangeEntites;
            exBEArgs.IsFirst = isFirst;

            OnExecuteBegin(exBEArgs);
            if (exBEArgs.CancelRequired)
            {
                OnExecuteFailed(new ExecutedFailEventArgs(actionsIdentifier, "User action storno.", new Exceptions.ExecutedStornoException(), exchangeEntites));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns a new list and leaves the input sequence untouched.
        /// </summary>
        private List<ExchangeEntity> FilterEntites(IEnumerable<ExchangeEntity> items)
        {
            // An entity in mode None is never imported or exported.
            return items.Where(var => var.Mode != Mode.None).ToList();
        }

        protected void OnExecuteBegin(ExecutedBeginEventArgs e)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave it null.
            var handler = ExecuteBegin;
            if (handler != null)
                handler(this, e);
        }

        protected void OnExecuteCompleted(ExecutedCompletedEventArgs e)
        {
            var handler = ExecuteCompleted;
            if (handler != null)
                handler(this, e);
        }

        protected void OnExecuteFailed(ExecutedFailEventArgs e)
        {
            var handler = ExecuteFailed;
            if (handler != null)
                handler(this, e);
        }

        protected void OnDebugEvent(DebugEventArgs e)
        {
            if (this.DebugEvent != null) this.DebugEvent(this, e);
        }

        /// <summary>
        /// Wraps a plain message in DebugEventArgs and raises DebugEvent.
        /// </summary>
        protected void debugMessage(string msg)
        {
            OnDebugEvent(new DebugEventArgs() { Message = msg });
        }

        /// <summary>
        /// Determines whether the item may be deleted
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public virtual bool GetCanDeleteItem(BusinessLayer.BaseBusinessObject item, String ConfigName, BusinessLayer.DataExchangeConfig.ExchConfigItem config, int Mode)
        {
            // Restrictions apply only to Product items, under a config name that equals "PRODUCT"
            // after ToUpper, with Mode 0. Mirror modes allow deletion. All and AllWithFiles allow
            // it only when the relation database has the item under "Products". Every other import
            // mode denies it, and every other item may be deleted. The int parameter named Mode
            // hides the enum, which is why the enum is fully qualified here.
            if (item is BusinessLayer.Product && ConfigName.ToUpper() == "PRODUCT" && Mode == 0)
                switch (ImportProduct)
                {
                    case DataConnectors.Mode.AllMirror:
                    case DataConnectors.Mode.AllWithFilesMirror:
                        return true;
                    case DataConnectors.Mode.All:
                    case DataConnectors.Mode.AllWithFiles:

                        string itemInShopID = (item as BusinessLayer.ISObjectBase).UniqueID;

                        bool existsRelation = relationDatabase.ExistsByInShopID(itemInShopID, "Products");
                        return existsRelation;

                    default:
                        return false;
                }
            else return true;
        }
    }
}
