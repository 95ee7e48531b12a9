using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    /// <summary>
    /// Base for providers that select and update data of a channel and report the outcome through
    /// events.
    /// </summary>
    public abstract class DataProvider {

        protected DataProvider(Configurations.Configuration configuration, IRelationDatabase relationDatabase) {

            Configuration = configuration;
            RelationDatabase = relationDatabase;
        }

        protected IRelationDatabase RelationDatabase {
            get { return relationDatabase; }
            private set { relationDatabase = value; }
        }
        private IRelationDatabase relationDatabase;

        protected Configuration Configuration;

        #region Abstract methods

        public abstract void Select(Channel channel);
        public abstract void Update(Channel channel);

        #endregion

        #region Events

        /// <summary>
        /// Event na ukonceni selectu
        /// </summary>
        public event EventHandler<EventArgs<States>> SelectCompleted;


        /// <summary>
        /// Event na selhání selectu
        /// </summary>
        public event EventHandler<EventArgs<Exception>> SelectFailed;


        /// <summary>
        /// Event pro dokonceni updatu
        /// </summary>
        public event EventHandler<EventArgs<States>> UpdateCompleted;


        /// <summary>
        /// Event na selhání updatu
        /// </summary>
        public event EventHandler<EventArgs<Exception>> UpdateFailed;

        #endregion

        #region Overridable methods

        /// <summary>
        /// Syntax raw parametru z query stringu je {:IDENTIFIKATOR}, kde IDENTIFIKATOR je textova cast volajici funkce
        /// </summary>
        /// <param name="mode">Required mode</param>
        /// <param name="query"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected virtual string ParseQueryString(Mode mode, string query, IEnumerable<QueryParameter> parameters) {
            // Null or empty query gives an empty string; a query without "{:" is returned
            // unchanged.
            if (string.IsNullOrEmpty(query))
                return string.Empty;

            // Each part after the first begins with an identifier closed by '}'; a part without
            // '}' is copied verbatim, so the text before the first "{:" passes through.
            string[] lParts = query.Split(new string[] { "{:" }, StringSplitOptions.None);
            if (lParts.Length == 1)
                return query;

            StringBuilder sbNew = new StringBuilder();
            string sIdentifier = null;
            string sValueToAppend = null;
            QueryParameter requiredParameter = null;

            foreach (string sPart in lParts) {
                int iIndex = sPart.IndexOf('}');
                if (iIndex < 0) {
                    sbNew.Append(sPart);
                    continue;
                }
                sIdentifier = sPart.Substring(0, iIndex);
                sValueToAppend = null;
                requiredParameter = null;

                // Candidates are narrowed in two steps so an unknown identifier and an ambiguous
                // mode both throw ParseQueryStringException.
                List<QueryParameter> requiredParameters = new List<QueryParameter>(parameters);

                requiredParameters = new List<QueryParameter>(requiredParameters.Where(par => par.Identifier == sIdentifier));

                // Check before filter by compare mode
                if (requiredParameters.Count == 0)
                    throw new ParseQueryStringException(string.Format(ExceptionsMessages.ParseQueryStringException, query, sIdentifier));

                // Filter parameters by compare mode
                List<QueryParameter> identifierParameters = requiredParameters;
                requiredParameters = new List<QueryParameter>(requiredParameters.Where(par => par.Mode == mode));


                // With no parameter for this mode the subclass hook decides; the base hook throws
                // NotImplementedException.
                if (requiredParameters.Count == 0) {
                    // When no parameter for required mode is defined, alternative method of getting parameter is called
                    requiredParameter = GetParameterForUknowMode(mode, sIdentifier, identifierParameters);
                } else if (requiredParameters.Count == 1) {
                    requiredParameter = requiredParameters[0];
                } else {
                    throw new ParseQueryStringException(string.Format(ExceptionsMessages.ParseQueryStringException, query, sIdentifier));
                }
                // A placeholder becomes Name followed by Value, e.g. Name "id=" and Value "5" give
                // "id=5"; with an empty value it becomes Name alone when Always or IfNotNull
                // with a non-null value, else it is dropped.
                if ((requiredParameter.UsageRule == QueryParameter.UsageRules.Always || !string.IsNullOrEmpty(requiredParameter.Value)) ||
                   (requiredParameter.UsageRule == QueryParameter.UsageRules.IfNotNull && requiredParameter.Value != null)) {
                    sValueToAppend = string.Format("{0}{1}", requiredParameter.Name, requiredParameter.Value);
                } else {
                    sValueToAppend = string.Empty;
                }
                // The text after the closing brace is kept, so "a{:X}b" becomes "a" + substitution
                // + "b".
                sbNew.AppendFormat("{0}{1}", sValueToAppend, sPart.Substring(iIndex + 1));
            }
            return sbNew.ToString();
        }

        /// <summary>
        /// Returns parameter suiting to required unknown mode.
        /// Each DataBinding should implement this method.
        /// If not implemented, each query parameter must have mode configured.
        /// </summary>
        /// <param name="mode">Query mode</param>
        /// <param name="identifier">Parameter identifier from query string</param>
        /// <param name="parameters">Parameters that fits identifier parameter and has mode configured</param>
        /// <returns></returns>
        protected virtual QueryParameter GetParameterForUknowMode(Mode mode, string identifier, List<QueryParameter> parameters) {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Defaults to Undefine; providers override to report a real state.
        /// </summary>
        protected virtual States AnalyzeSelectResult(Channel channel) {
            return States.Undefine;
        }

        protected virtual States AnalyzeUpdateResult(Channel channel) {
            return States.Undefine;
        }

        protected virtual void debugMessage(string msg) {

            OnDebugEvent(new DebugEventArgs() { Message = msg });
        }

        #endregion

        /// <summary>
        /// Funkce vola event
        /// </summary>
        /// <param name="e">eventargs</param>
        protected virtual void OnSelectCompleted(EventArgs<States> e) {
            // The null check avoids calling an event with no subscribers.
            if (SelectCompleted != null)
                SelectCompleted(this, e);
        }

        /// <summary>
        /// Funkce vola event
        /// </summary>
        /// <param name="e">eventargs</param>
        protected virtual void OnSelectFailed(EventArgs<Exception> e) {
            if (SelectFailed != null)
                SelectFailed(this, e);
        }

        /// <summary>
        /// Funkce vola event
        /// </summary>
        /// <param name="e">eventargs</param>
        protected virtual void OnUpdateCompleted(EventArgs<States> e) {
            if (UpdateCompleted != null)
                UpdateCompleted(this, e);
        }

        /// <summary>
        /// Funkce vola event
        /// </summary>
        /// <param name="e">eventargs</param>
        protected virtual void OnUpdateFailed(EventArgs<Exception> e) {
            if (UpdateFailed != null)
                UpdateFailed(this, e);
        }

        public event EventHandler<DebugEventArgs> DebugEvent;

        protected virtual void OnDebugEvent(DebugEventArgs e) {
            if (DebugEvent != null)
                this.DebugEvent(this, e);
        }

        public enum CheckFilesMethod {
            Exists,
            NotExists
        }
        /// <summary>
        /// Metoda slouzi ke kontrole zaveru zapisu atd.
        /// </summary>
        /// <param name="method">Typ kontroly</param>
        /// <param name="files">Seznam kontrolovaných souborů</param>
        /// <returns></returns>
        protected virtual bool CheckFiles(CheckFilesMethod method, IEnumerable<string> files) {
            // True only when every file meets the condition; an empty list gives true.
            foreach (var file in files) {
                if (
                    method == CheckFilesMethod.Exists && !File.Exists(file) ||
                    method == CheckFilesMethod.NotExists && File.Exists(file))
                        return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda v ni se bude cekat na uvolneni vsech souboru bud do existuji nebo do jsou pryc, slouzi ke kontrole na datasource
        /// </summary>
        /// <param name="method">Zadava se CheckFilesMethod.Exists nebo CheckFilesMethod.NotExists</param>
        /// <param name="files">Zadava se enumerator ke kontrole</param>
        /// <param name="timeout">Zdava se ve vterinach doba cekani</param>
        protected virtual void CheckFiles(CheckFilesMethod method, IEnumerable<string> files, int timeout)
        {
            //Vypocitani casu do ktereho se bude cekat
            DateTime dtToTimeOut = DateTime.Now.AddSeconds(timeout);

            //Vytvoreni novy enumeratoru proc
            var fileList = new List<string>(files);

            while (fileList.Count > 0)
            {
                // Throws MethodTimeoutException once the deadline passes; the check runs before
                // every pass.
                if (dtToTimeOut < DateTime.Now) throw new MethodTimeoutException(ExceptionsMessages.MethodTimeoutException);

                try
                {
                    //Provedeni kontrol na soubor podle methodi
                    for (int i=0; i<fileList.Count;i++) {
                        var file  =fileList[i];
                        if (
                            method == CheckFilesMethod.Exists && File.Exists(file) ||
                            method == CheckFilesMethod.NotExists && !File.Exists(file))
                        {
                            LogManager.DataProviderMessage(MessageType.Info, String.Format("CheckFiles : File {0} {1}.", file, method));

                            //Zde se dela koleckce s chytanim exceptionu a tak je treba ji mazat zde, protoze ceka se, s chybou se proiteruje dokola
                            fileList.RemoveAt(i);

                            //Protoze tady se provadi mazani ze seznamu fileu a zaroven iteruji rekurzivne dokola tak se musi dekrementovat cislo i aby se melo
                            //vraceni v cyklu dokola o jednu zpet (protoze se opet vraci vetsi pocet prvku)
                            i--;

                            break;
                        }
                    }
                }
                catch
                {
                    //I v pripade chyby se musi cekat interval
                    Thread.Sleep(100);
                }
            }
        }


        /// <summary>
        /// One path per route, so a transform with several routes gives several target files.
        /// </summary>
        protected virtual IEnumerable<string> GetTargetDataFiles(Channel channel, IEnumerable<ExchangeEntity> entites) {
            var filesToMove = new List<string>();

            foreach (var entity in entites) {
                foreach (Transform transfer in entity.Transfers) {
                    foreach (var route in transfer.Routes) {
                        filesToMove.Add(Path.Combine(channel.Locations.TargetDataLocation, route.TargetDataFile));
                    }
                }
            }
            return filesToMove;
        }

        
        /// <summary>
        /// Paths are trimmed before combining, so stray whitespace in configuration does not change
        /// the file name; a null location or file name throws.
        /// </summary>
        protected virtual IEnumerable<string> GetSourceDataFiles(Channel channel, IEnumerable<ExchangeEntity> entites) {
            var files = new List<string>();

            foreach (var entity in entites) {
                foreach (Transform transfer in entity.Transfers) {
                        files.Add(Path.Combine(channel.Locations.SourceDataLocation.Trim(), transfer.SourceDataFile.Trim()));
                }
            }
            return files;
        }

        /// <summary>
        /// Same as GetSourceDataFiles, but only for transforms that request a source-file existence
        /// check.
        /// </summary>
        protected virtual IEnumerable<string> GetSourceDataFilesWithCheckAttribute(Channel channel, IEnumerable<ExchangeEntity> entites) {
            var files = new List<string>();

            foreach (var entity in entites) {
                foreach (Transform transfer in entity.Transfers) {
                    if (transfer.CheckExistSourceDataFile) {
                        files.Add(Path.Combine(channel.Locations.SourceDataLocation.Trim(), transfer.SourceDataFile.Trim()));
                    }
                }
            }
            return files;
        }
    }
}
