/*
 * Fetches the shop's domain aliases from a web service, groups them by bare domain name with a
 * status for each of the four scheme and www combinations, and reports the result through
 * OnGetAliasesCompleted. GetListAsync reads the exchange credentials and starts the asynchronous
 * call. service_GetAliasesCompleted builds valuesAliases in fillList, adds ERROR entries for
 * combinations missing on the server, and hands the raw alias list to AuthenticityAlias for an
 * external check. The non-OK rows from that check are merged in before the event is raised with
 * the list. MainDomain should be set before the call completes, because it is passed to the
 * checker.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    class ListAliases
    {
        /// <summary>
        /// Rows keyed by bare domain name, compared case-insensitively; rebuilt by each fillList
        /// and merged into by addToValuesAliasesList.
        /// </summary>
        List<AliasStatus> valuesAliases = new List<AliasStatus>();
        public Exception Error { get; private set; }
        public string MainDomain { private get; set; }
        /// <summary>
        /// Starts true and is set false on every failure path; only the successful login branch
        /// sets it back to true.
        /// </summary>
        public bool isConnectOK = true;
        string ExchangeUser = null;
        string ExchangePassword = null;
        List<ReferenceCAConnect.Aliases> listAliasesValues = null;
        /// <summary>
        /// Bare names already passed through CheckFourDomain in the current load, so each name is
        /// checked once; cleared at the start of GetListAsync.
        /// </summary>
        List<CheckedDomain> checkedDomain = new List<CheckedDomain>();
        /// <summary>
        /// One args object is reused for every raise, so a failure raise carries whatever List an
        /// earlier success left in it, or null.
        /// </summary>
        AliasesEventArgs args = new AliasesEventArgs();

        public event EventHandler<AliasesEventArgs> OnGetAliasesCompleted;
        
        /// <summary>
        /// One row per bare domain. Each slot holds the status for one scheme and www combination,
        /// and Message collects entries of the form alias;;text, each ended by \r.
        /// </summary>
        public class AliasStatus
        {
            public string BareDomainName { get; set; }           
            public Status StatusHTTPNoWWW { get; set; }
            public Status StatusHTTPSNoWWW { get; set; }
            public Status StatusHTTPWithWWW { get; set; }
            public Status StatusHTTPSWithWWW { get; set; }
            public string Message { get; set; }
            /// <summary>
            /// True when at least one of the four slots is OK.
            /// </summary>
            public bool IsAnyOK
            {
                get { return (this.StatusHTTPNoWWW == Status.OK || this.StatusHTTPSNoWWW == Status.OK || this.StatusHTTPWithWWW == Status.OK || this.StatusHTTPSWithWWW == Status.OK); }
            }
        }

        public class CheckedDomain
        {
            public string CheckBareDomainName { get; set; }
        }
        public class AllDomains
        {
            public string DomainName { get; set; }
        }

        /// <summary>
        /// Reads the credentials from the shared infrastructure, which InitInfrastructure must
        /// already have set.
        /// </summary>
        private void Init()
        {
            ExchangeUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
            ExchangePassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
        }

        /// <summary>
        /// Each call builds a new proxy. An exception while starting the call only records the
        /// error and clears isConnectOK, without raising OnGetAliasesCompleted.
        /// </summary>
        public void GetListAsync(string urlWebService)
        {
            Init();
            checkedDomain.Clear();
            // Create and initialize an instance of Web service C# proxy class
            ReferenceCAConnect.Service serviceAliases = new ReferenceCAConnect.Service();
            serviceAliases.Url = urlWebService;
            serviceAliases.Timeout = 15000;

            // Call GetData Web method
            try
            {
                serviceAliases.GetAliasesCompleted += new ReferenceCAConnect.GetAliasesCompletedEventHandler(service_GetAliasesCompleted);
                serviceAliases.GetAliasesAsync(ExchangeUser, ExchangePassword);
            }
            catch (Exception ex)
            {
                isConnectOK = false;
                Error = ex;
            }
        }

        /// <summary>
        /// Maps by underlying numeric value, so the service's Status and the local Status must
        /// number their members the same way.
        /// </summary>
        private Status compareEnumWebService(ReferenceCAConnect.Status status)
        {
            Status stat;
            try
            {
                stat = (Status)status;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return Status.UNDEFINE;
            }
            return stat;
        }

        private void fillList(ReferenceCAConnect.Aliases[] resAliases)
        {
            valuesAliases = new List<AliasStatus>();

            listAliasesValues = new List<ReferenceCAConnect.Aliases>(resAliases);
            string reghttp = @"(^http:\/\/www.*)";
            string reghttps = @"(^https:\/\/www.*)";
            string reghttpNoWWW = @"(^http:\/\/)(?!.*www).*";
            string reghttpsNoWWW = @"(^https:\/\/)(?!.*www).*";
            Regex regHttp = new Regex(reghttp, RegexOptions.IgnoreCase);
            Regex regHttps = new Regex(reghttps, RegexOptions.IgnoreCase);
            Regex regHttpNoWWW = new Regex(reghttpNoWWW, RegexOptions.IgnoreCase);
            Regex regHttpsNoWWW = new Regex(reghttpsNoWWW, RegexOptions.IgnoreCase);
            string BareDomainName = "";
            string Mess = "";

            foreach (ReferenceCAConnect.Aliases item in listAliasesValues)
            {
                if (!item.IsDeleted)
                {
                    Mess = "";
                    //http://
                    Match matchHttp = regHttp.Match(item.AliasName);
                    Match matchHttps = regHttps.Match(item.AliasName);
                    Match matchHttpNoWWW = regHttpNoWWW.Match(item.AliasName);
                    Match matchHttpsNoWWW = regHttpsNoWWW.Match(item.AliasName);
                    if (matchHttp.Success)
                    {
                        BareDomainName = item.AliasName.Replace("http://www.", "");
                        // A non-empty server message is recorded as alias;;message\r so that
                        // several entries can be appended to one row.
                        if (item.Message != "") { Mess = item.AliasName + ";;" + item.Message + "\r"; }
                        addToValuesAliasesList(BareDomainName, Status.NULL, Status.NULL, compareEnumWebService(item.StatusDomain), Status.NULL, Mess);
                    }
                    else if (matchHttps.Success)
                    {
                        BareDomainName = item.AliasName.Replace("https://www.", "");
                        if (item.Message != "") { Mess = item.AliasName + ";;" + item.Message + "\r"; }
                        addToValuesAliasesList(BareDomainName, Status.NULL, Status.NULL, Status.NULL, compareEnumWebService(item.StatusDomain), Mess);

                    }
                    else if (matchHttpNoWWW.Success)
                    {
                        BareDomainName = item.AliasName.Replace("http://", "");
                        if (item.Message != "") { Mess = item.AliasName + ";;" + item.Message + "\r"; }
                        addToValuesAliasesList(BareDomainName, compareEnumWebService(item.StatusDomain), Status.NULL, Status.NULL, Status.NULL, Mess);
                    }
                    else if (matchHttpsNoWWW.Success)
                    {
                        BareDomainName = item.AliasName.Replace("https://", "");
                        if (item.Message != "") { Mess = item.AliasName + ";;" + item.Message + "\r"; }
                        addToValuesAliasesList(BareDomainName, Status.NULL, compareEnumWebService(item.StatusDomain), Status.NULL, Status.NULL, Mess);
                    }
                }

                // Runs for every item, deleted ones included, with the most recent non-empty bare
                // name; checkedDomain keeps repeats from adding rows twice.
                if (!String.IsNullOrEmpty(BareDomainName))
                {
                    CheckFourDomain(listAliasesValues, BareDomainName);
                }
            }
        }
        /// <summary>
        /// Does nothing without a subscriber. A transport error or a failed login raises the event
        /// at once with Result false. On success the event is deferred until the external check
        /// finishes.
        /// </summary>
        private void service_GetAliasesCompleted(object sender, ReferenceCAConnect.GetAliasesCompletedEventArgs e)
        {
            if (OnGetAliasesCompleted != null)
            {
                if (e.Error != null)
                {
                    Error = e.Error;
                    isConnectOK = false;
                    args.Result = false;
                    OnGetAliasesCompleted(this, args);
                }
                else if (!e.Result.IsLoggedIn)
                {
                    Exception error = new Exception("Zkontrolujte přihlašovací údaje pro \"" + ExchangeUser + "\"");
                    args.Result = false;
                    isConnectOK = false;
                    Error = error;
                    OnGetAliasesCompleted(this, args);
                }
                else
                {
                    try
                    {
                        if (e.Error == null && !e.Cancelled)
                        {
                            args.Result = true;
                            isConnectOK = true;
                            ReferenceCAConnect.Aliases[] resAliases = e.Result.ListAliases;
                            fillList(resAliases);
                            // Starts the external check on the raw server list stored by fillList,
                            // deleted entries included, which AuthenticityAlias skips itself; its
                            // completion raises the event.
                            AuthenticityAlias check = new AuthenticityAlias();
                            check.RunWorkerCompleted += authenticityAlias_RunWorkerCompleted;
                            check.AsyncRunExternalCheckAliases(listAliasesValues, MainDomain);
                        }
                    }
                    catch (BackgroundworkerIsBusy ex)
                    {
                        args.Result = false;
                        isConnectOK = false;
                        Error = ex;
                    }
                    catch (Exception ex)
                    {
                        args.Result = false;
                        isConnectOK = false;
                        Error = ex;
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Merges the checker's rows, skipping any whose message is exactly OK, then raises the
        /// event with Result already true and the full list.
        /// </summary>
        private void authenticityAlias_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            List<TempValuesAliases> tempValuesAliases = (List<TempValuesAliases>)e.Result;
            foreach (TempValuesAliases alias in tempValuesAliases)
            {
                if (alias.Message != Status.OK.ToString())
                {
                    addToValuesAliasesList(alias.BareDomainName, alias.StatusHTTPNoWWW, alias.StatusHTTPSNoWWW, alias.StatusHTTPWithWWW, alias.StatusHTTPSWithWWW, alias.Alias + ";;" + alias.Message + "\r");
                }
            }
            args.List = valuesAliases;
            OnGetAliasesCompleted(this, args);
        }
        private void CheckFourDomain(List<ReferenceCAConnect.Aliases> listAliasesValues, string BareDomainName)
        {
            string[] bfrDomain = new string[] { "http://www.", "http://","https://www.","https://" };
            if (!checkedDomain.Exists(d => d.CheckBareDomainName == BareDomainName))
            {
                checkedDomain.Add(new CheckedDomain() { CheckBareDomainName = BareDomainName });

                for (int i = 0; i < bfrDomain.Length; i++)
                {
                    if (!listAliasesValues.Exists(x => x.AliasName == bfrDomain[i] + BareDomainName))
                    {
                        string domainName = BareDomainName;
                        if (bfrDomain[i].EndsWith("www.")) domainName = "www." + domainName;

                        // Indexes 2 and 3 are the https prefixes, which get the second message
                        // wording.
                        bool isHTTPS = i > 1;
                        string infoMessage = string.Empty;
                        if (!isHTTPS)
                            infoMessage = string.Format("Doména '{0}' není na serveru evidována a zřejmě nemá ani nastavené vazby", domainName);
                        else
                            infoMessage = string.Format("Doména 'https://{0}' není na serveru evidována ani nemá nastavenou vazbu", domainName);

                        switch (i)
                        {
                            case 0:
                                addToValuesAliasesList(BareDomainName, Status.NULL, Status.NULL, Status.ERROR, Status.NULL, bfrDomain[i] + BareDomainName + ";;" + infoMessage+ "\r");
                                break;
                            case 1:
                                addToValuesAliasesList(BareDomainName, Status.ERROR, Status.NULL, Status.NULL, Status.NULL, bfrDomain[i] + BareDomainName + ";;" + infoMessage + "\r");
                                break;
                            case 2:
                                addToValuesAliasesList(BareDomainName, Status.NULL, Status.NULL, Status.NULL, Status.ERROR, bfrDomain[i] + BareDomainName + ";;" + infoMessage + "\r");
                                break;
                            case 3:
                                addToValuesAliasesList(BareDomainName, Status.NULL, Status.ERROR, Status.NULL, Status.NULL, bfrDomain[i] + BareDomainName + ";;" + infoMessage + "\r");
                                break;
                            default: break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Case-insensitive match on bare name; returns the first row found, or null.
        /// </summary>
        private AliasStatus findAliasByDomain(string bareDomainName)
        {           
            AliasStatus aliasStatus = valuesAliases.Find(va => String.Compare(va.BareDomainName, bareDomainName, true) == 0);
            return aliasStatus;
        }

        /// <summary>
        /// Merges into an existing row or appends a new one, and messages are always appended. A
        /// slot is overwritten when it is still NULL, when the incoming value is ERROR, or when a
        /// WARNING arrives over OK; otherwise the existing value stays. As a result, ERROR is never
        /// replaced by OK or WARNING. Example: an existing OK with an incoming NULL keeps OK, while
        /// an existing OK with an incoming WARNING becomes WARNING.
        /// </summary>
        private void addToValuesAliasesList(string bareDomainName, Status statHttpNoWWW, Status statHttpsNoWWW, Status statHttpWWW, Status statHttpsWWW,string Mess)
        {          
            AliasStatus AlreadyHaveAlias = findAliasByDomain(bareDomainName);
            if (AlreadyHaveAlias!=null)
            {                
                string mess = AlreadyHaveAlias.Message + Mess;
                AlreadyHaveAlias.Message = mess;


                if ((AlreadyHaveAlias.StatusHTTPNoWWW == Status.NULL || statHttpNoWWW == Status.ERROR) || (statHttpNoWWW == Status.WARNING && AlreadyHaveAlias.StatusHTTPNoWWW == Status.OK))
                {
                    AlreadyHaveAlias.StatusHTTPNoWWW = statHttpNoWWW;
                }
                if ((AlreadyHaveAlias.StatusHTTPSNoWWW == Status.NULL || statHttpsNoWWW == Status.ERROR) || (statHttpsNoWWW == Status.WARNING && AlreadyHaveAlias.StatusHTTPSNoWWW == Status.OK))
                {
                    AlreadyHaveAlias.StatusHTTPSNoWWW = statHttpsNoWWW;
                }
                if ((AlreadyHaveAlias.StatusHTTPWithWWW == Status.NULL || statHttpWWW == Status.ERROR) || (statHttpWWW == Status.WARNING && AlreadyHaveAlias.StatusHTTPWithWWW == Status.OK))
                {
                    AlreadyHaveAlias.StatusHTTPWithWWW = statHttpWWW;
                }
                if ((AlreadyHaveAlias.StatusHTTPSWithWWW == Status.NULL || statHttpsWWW == Status.ERROR) || (statHttpsWWW == Status.WARNING && AlreadyHaveAlias.StatusHTTPSWithWWW == Status.OK))
                {
                    AlreadyHaveAlias.StatusHTTPSWithWWW = statHttpsWWW;
                }
                return;
            }

            valuesAliases.Add(new AliasStatus()
            {
                BareDomainName = bareDomainName,
                StatusHTTPNoWWW = statHttpNoWWW,
                StatusHTTPSNoWWW = statHttpsNoWWW,
                StatusHTTPWithWWW = statHttpWWW,
                StatusHTTPSWithWWW = statHttpsWWW,
                Message = Mess
            });     
        }
    }

}
