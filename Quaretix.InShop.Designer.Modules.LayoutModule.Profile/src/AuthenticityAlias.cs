/*
 * Checks each live alias by running an external checker program on a background worker and
 * collects the aliases it does not report as OK. AsyncRunExternalCheckAliases stores the alias
 * list and main domain in fields and then starts the worker. DoWork runs the checker once per
 * alias whose StatusDomain is OK and that is not deleted, and splits the first output line on
 * "&&". Completion turns each non-OK answer into a TempValuesAliases row, with a WARNING in the
 * slot matching the URL's scheme and www prefix. The rows accumulate in tempValuesAliases, which
 * goes back as the worker's Result through this class's RunWorkerCompleted event.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Thrown by getDomainPrefixType when an alias starts with none of the four recognised scheme
    /// prefixes; the message includes the alias.
    /// </summary>
    class EUnknownDomainProtocol : Exception
    {
        public EUnknownDomainProtocol(string domain) : base("Nelze určit protokol: " + domain) { }
    }

    class AuthenticityAlias
    {
        /// <summary>
        /// Re-raises the worker's completion, with the tempValuesAliases list as Result. A handler
        /// must be attached before starting, because the completion handler invokes it directly.
        /// </summary>
        public event System.ComponentModel.RunWorkerCompletedEventHandler RunWorkerCompleted;

        /// <summary>
        /// Non-OK results gathered by DoWork; the list is created once per instance and is only
        /// added to.
        /// </summary>
        List<TempValuesAliases> tempValuesAliases = new List<TempValuesAliases>();
        
        List<ReferenceCAConnect.Aliases> listAliasesValues = new List<ReferenceCAConnect.Aliases>();
        
        private System.ComponentModel.BackgroundWorker backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
        
        private string mainDomain;
        public AuthenticityAlias()
        {
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);            
        }

        /// <summary>
        /// Both arguments are stored first because DoWork reads them from fields on the worker
        /// thread. If a run is already in progress, the busy exception is thrown and caught right
        /// here. The caller then sees only a message box and no new run starts, although the fields
        /// have already been assigned.
        /// </summary>
        public void AsyncRunExternalCheckAliases(List<ReferenceCAConnect.Aliases> listAliasesValues, string mainDomain)
        {
            this.mainDomain = mainDomain;
            this.listAliasesValues = listAliasesValues;
            try
            {
                if (!backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.RunWorkerAsync();
                }
                else
                {
                    throw new BackgroundworkerIsBusy("BackgroundWorker je zaneprázněn");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// A checker answer of the form message&amp;&amp;url splits into two parts. An answer
        /// without the separator, such as the default "-", leaves split with one element, so
        /// split[1] throws and its message is shown. An EUnknownDomainProtocol thrown from
        /// Completion is shown the same way.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            foreach (ReferenceCAConnect.Aliases item in listAliasesValues)
            {
                if (item.StatusDomain == ReferenceCAConnect.Status.OK	&& !item.IsDeleted)
                {
                    string mess = RunExternalCheckAliases(item.AliasName);
                    try
                    {
                        string[] split = mess.Split(new string[]{"&&"},StringSplitOptions.None);
                        Completion(split[0], split[1]);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }                
            }
            e.Result = tempValuesAliases;
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            RunWorkerCompleted(this, e);
        }
        /// <summary>
        /// Runs CheckerDomainShop.exe without a window, passing the quoted alias and main domain,
        /// and reads its standard output in code page 852. Only the first output line is kept,
        /// because the loop breaks after one read. If the process fails to start or writes nothing,
        /// "-" is returned.
        /// </summary>
        private string RunExternalCheckAliases(string alias)
        {
            string data="-";
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "CheckerDomainShop.exe",
                    Arguments = QuoteArgument(alias) + " " + QuoteArgument(mainDomain),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    StandardOutputEncoding = Encoding.GetEncoding(852),
                    CreateNoWindow = true
                };

                p.Start();

                while (!p.StandardOutput.EndOfStream)
                {
                    data = p.StandardOutput.ReadLine();
                    break;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return data;
        }
        /// <summary>
        /// Wraps a value in double quotes and backslash-escapes inner quotes, so a"b becomes
        /// "a\"b". Null or empty is returned unchanged, so it adds nothing to the argument string.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }
        /// <summary>
        /// Only answers other than the exact text OK are recorded; url is the second field of the
        /// checker's answer and becomes the row's alias.
        /// </summary>
        private void Completion(string message, string url)
        {
            if (message != "OK")
            {
                AddToTempValuesAliases(message, url);
            }
        }
        enum EnumDomainProtocol
        {
            HTTP = 0,
            HTTPS = 1
        };
        enum EnumDomainWWW
        {
            NOWWW = 0,
            WWW = 1
        };
        private Tuple<EnumDomainProtocol, EnumDomainWWW> getDomainPrefixType(string alias)
        {
            string[] bfrDomain = new string[] { "http://www.", "http://","https://www.","https://" };
            Tuple<EnumDomainProtocol, EnumDomainWWW>[] valueDomain = new Tuple<EnumDomainProtocol, EnumDomainWWW>[4];
            valueDomain[0] = new Tuple<EnumDomainProtocol, EnumDomainWWW>(EnumDomainProtocol.HTTP, EnumDomainWWW.WWW);
            valueDomain[1] = new Tuple<EnumDomainProtocol, EnumDomainWWW>(EnumDomainProtocol.HTTP, EnumDomainWWW.NOWWW);
            valueDomain[2] = new Tuple<EnumDomainProtocol, EnumDomainWWW>(EnumDomainProtocol.HTTPS, EnumDomainWWW.WWW);
            valueDomain[3] = new Tuple<EnumDomainProtocol, EnumDomainWWW>(EnumDomainProtocol.HTTPS, EnumDomainWWW.NOWWW);

            for (int i = 0; i < bfrDomain.Length; i++)
            {
                if (alias.ToLower().StartsWith(bfrDomain[i])) return valueDomain[i];
            }
            throw new EUnknownDomainProtocol(alias);
        }
        /// <summary>
        /// Classifies the alias, strips its prefix and records one row; an alias with an
        /// unrecognised prefix throws before anything is added.
        /// </summary>
        private void AddToTempValuesAliases(string message, string alias)
        {
            

            Tuple<EnumDomainProtocol, EnumDomainWWW> tupleDomainPrefixType = getDomainPrefixType(alias);

            string BareDomainName = "";
            Status StatusHTTPNoWWW = Status.NULL;
            Status StatusHTTPSNoWWW = Status.NULL;
            Status StatusHTTPWithWWW = Status.NULL;
            Status StatusHTTPSWithWWW = Status.NULL;
            Tuple<string, Status, Status, Status, Status> tupleBareDomainNameAndStatus = getBareDomainAndStates(alias, tupleDomainPrefixType.Item1, tupleDomainPrefixType.Item2);
            BareDomainName = tupleBareDomainNameAndStatus.Item1;
            StatusHTTPNoWWW = tupleBareDomainNameAndStatus.Item2;
            StatusHTTPSNoWWW = tupleBareDomainNameAndStatus.Item3;
            StatusHTTPWithWWW = tupleBareDomainNameAndStatus.Item4;
            StatusHTTPSWithWWW = tupleBareDomainNameAndStatus.Item5;

            tempValuesAliases.Add(new TempValuesAliases
            {
                Alias = alias,
                BareDomainName = BareDomainName,
                StatusHTTPNoWWW = StatusHTTPNoWWW,
                StatusHTTPSNoWWW = StatusHTTPSNoWWW,
                StatusHTTPWithWWW = StatusHTTPWithWWW,
                StatusHTTPSWithWWW = StatusHTTPSWithWWW,
                Message = message
            });
        }
        private static Tuple<string, Status, Status, Status, Status> getBareDomainAndStates(string alias, EnumDomainProtocol protocol, EnumDomainWWW www)
        {
            Status StatusHTTPNoWWW = Status.NULL;            
            Status StatusHTTPSNoWWW = Status.NULL;                     
            Status StatusHTTPWithWWW = Status.NULL;
            Status StatusHTTPSWithWWW = Status.NULL;
            string BareDomainName = alias;
            if (protocol==EnumDomainProtocol.HTTP)
            {
                if (www == EnumDomainWWW.NOWWW)
                {
                    BareDomainName = alias.Replace("http://", "");
                    StatusHTTPNoWWW = Status.WARNING;
                }
                else if(www == EnumDomainWWW.WWW)
                {
                    BareDomainName = alias.Replace("http://www.", "");
                    StatusHTTPWithWWW = Status.WARNING;
                }
            }
            else if (protocol == EnumDomainProtocol.HTTPS)
            {
                if (www == EnumDomainWWW.NOWWW)
                {
                    BareDomainName = alias.Replace("https://", "");
                    StatusHTTPSNoWWW = Status.WARNING;
                }
                else
                {
                    BareDomainName = alias.Replace("https://www.", "");
                    StatusHTTPSWithWWW = Status.WARNING;
                }
            }


            return new Tuple<string, Status, Status, Status, Status>(BareDomainName, StatusHTTPNoWWW, StatusHTTPSNoWWW, StatusHTTPWithWWW, StatusHTTPSWithWWW);            
        }
    }
    /// <summary>
    /// One non-OK checker result per alias, using the same four status slots as
    /// ListAliases.AliasStatus so that it can be merged into that list.
    /// </summary>
    public class TempValuesAliases
    {
        public string Alias { get; set; }
        public string BareDomainName { get; set; }
        public Status StatusHTTPNoWWW { get; set; }
        public Status StatusHTTPSNoWWW { get; set; }
        public Status StatusHTTPWithWWW { get; set; }
        public Status StatusHTTPSWithWWW { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Thrown by AsyncRunExternalCheckAliases when its worker is still running.
    /// </summary>
    public class BackgroundworkerIsBusy : Exception
    {
        public BackgroundworkerIsBusy(string message) : base(message) { }
    }
}
