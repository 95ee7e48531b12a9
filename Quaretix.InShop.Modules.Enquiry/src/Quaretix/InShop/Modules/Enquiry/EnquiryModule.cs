/*
 * Runs a voting poll module for the shop: it answers template tags that load a poll, render its
 * properties, counts and percentages and draw captcha images, and it handles form actions that
 * cast a vote, reset counts and check a captcha. A tag such as IncludeEnquiry chooses the poll and
 * its display settings and stores both in the page cache. Later GetEnquiry tags read that cache,
 * or the current item of a GetEnquires collection. A vote passes through ProcessAction to
 * AnswerIncrement. AnswerIncrement checks the captcha, then the voter's IP address through stored
 * procedures, then a cookie, and writes the new count with plain SQL. Before any data access,
 * Initialize must run so that both _Infrastructure and _Core are set.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.SessionState;

using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using System.Collections;

namespace Quaretix.InShop.Modules.Enquiry
{
    /// <summary>
    /// Implements the module, action-processor and tag-processor interfaces at once, so one
    /// instance serves actions and tags. All data access goes through the _Infrastructure and _Core
    /// fields declared at the end of the class.
    /// </summary>
    public class EnquiryModule : IInShopModule, IInShopModuleActionProcessor
      , IInShopModuleTagProcessor
    {
        /// <summary>
        /// These page cache keys link the tags. LoadEnquiry writes the chosen Enquiry and its
        /// settings Hashtable under them, and GetEnquiry reads them back when no parent collection
        /// identity is given.
        /// </summary>
        public const string ENQUIRY_PAGECACHE = "currentenquiry";
        public const string ENQUIRYSETTINGS_PAGECACHE = "currentenquirysettings";

        #region K O N S T R U K T O R Y   D E S T R U K T O R Y
        /// <summary>
        /// This constructor sets up no infrastructure. Initialize must be called before any other
        /// member is used, because almost every method dereferences _Infrastructure or _Core.
        /// </summary>
        public EnquiryModule()
        {
        }

        /// <summary>
        /// Konstruktor pro pouziti v InShop 2007 MapHandleru
        /// </summary>
        /// <param name="dbEngine"></param>
        /// <param name="logObject"></param>
        /// <param name="cacheManager"></param>
        /// <param name="businessCore"></param>
        public EnquiryModule(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore)
        {
            // Only _Infrastructure is set here, and the last two infrastructure arguments are
            // null. _Core stays null, so paths that use _Core (AnswerIncrement, resetcount,
            // UpdateAnswerCount and the captcha HTML builders) still need Initialize.
            this._Infrastructure = new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, null, null);
        }
        #endregion

        /// <summary>
        /// Looks a poll up by its external identifier through the business core.
        /// </summary>
        public Enquiry GetEnquiry(string ExternalID)
        {
            Enquiry _Enquiry = null;
            // A missing poll shows up as EdbItmNotExists and gives null. Any other exception from
            // the constructor reaches the caller.
            try
            {
                _Enquiry = new Enquiry(this._Infrastructure.BusinessCore, ExternalID, 1, true);
            }
            catch (EdbItmNotExists)
            {
            }
            return _Enquiry;
        }

        private bool IsAnonymousAccount()
        {
            // The user counts as anonymous when the session account ID equals the shop's anonymous
            // account ID. The administrative actions use this to refuse access before they check
            // the role.
            return _Infrastructure.BusinessCore.GetAnonymousAccount().IDAccount == _Infrastructure.BusinessCore.UserSession.IDAccount;
        }

        #region I I n S h o p M o d u l e A c t i o n P r o c e s s o r


        #region I I n S h o p M o d u l e A c t i o n P r o c e s s o r   M e m b e r s



        /// <summary>
        /// No page identifiers are registered, so this module acts only through the named actions
        /// below.
        /// </summary>
        List<InshopModulePageIdentifierInfo> IInShopModuleActionProcessor.GetSupportedPageIdentifiers()
        {
            List<InshopModulePageIdentifierInfo> retVal = new List<InshopModulePageIdentifierInfo>();


            return retVal;
        }

        /// <summary>
        /// Describes each action name and its parameters for the host. ProcessAction matches these
        /// names case-insensitively.
        /// </summary>
        List<InShopModuleActionInfo> IInShopModuleActionProcessor.GetSupportedActions()
        {
            List<InShopModuleActionInfo> retVal = new List<InShopModuleActionInfo>();

            InShopModuleActionInfo act = new InShopModuleActionInfo("EnquiryVote", "Hlasování v anketě");
            retVal.Add(act);
            act.ActionParameters.Add(new InShopModuleActionInfoParam("answer", "Číslo odpovědi", "", false));
            act.ActionParameters.Add(new InShopModuleActionInfoParam("captchacode", "Opsaný kód captchy", "", false));

            retVal.Add(act);

            act = new InShopModuleActionInfo("EnquiryAdministration", "Administrace ankety pro vynulování / odebrání");
            retVal.Add(act);

            act = new InShopModuleActionInfo("ResetCount", "Vynuluje anketu");
            act.ActionParameters.Add(new InShopModuleActionInfoParam("ide", "Číslo ankety", "", false));
            retVal.Add(act);


            act = new InShopModuleActionInfo("ValidateCaptcha", "Validuje captchu");
            retVal.Add(act);

            return retVal;
        }

        /// <summary>
        /// Sends each supported action to its handler. An unknown action name returns a new, empty
        /// result with no page identifier and no Result set.
        /// </summary>
        InShopModuleActionProcessorResult IInShopModuleActionProcessor.ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult retVal = new InShopModuleActionProcessorResult();

            // The role is read before the switch, so every action, voting included, needs a
            // session with a loaded UserAccount.
            int intUserRole = this._Infrastructure.BusinessCore.UserSession.UserAccount.IDRole;

            switch (actionName.ToLower())
            {
                case "enquiryvote":
                    int answer = (int)parameters.GetValue("answer", typeof(int), 0);
                    // Only answers 1 to 10 are accepted, which matches the ten count columns. For
                    // example, answer=0 (also the default when the parameter is missing) or
                    // answer=11 skips voting, but the request still returns to the current page.
                    bool accept = (answer > 0 && answer < 11);
                    if (accept)
                    {
                        string captchaCode = (string)parameters.GetValue("captchacode", typeof(string), string.Empty);
                        // Adds "prefix"="enquiry" so that getCaptchaParameters, when no
                        // "captchaprefix" is given, looks for enquiry_captchacode,
                        // enquiry_challenge or the enquiry_CAPTCHA session key.
                        parameters.Add("prefix", "enquiry");
                        EnquiryModule.CaptchaParameters captchaParams = getCaptchaParameters(parameters);
                        // The entered code is then replaced by the plain "captchacode" parameter,
                        // whatever field name getCaptchaParameters resolved.
                        captchaParams.enteredCode = captchaCode;
                        int ideEnquiry = (int)parameters.GetValue("enquiryid", typeof(int), 0);
                        // The boolean result is ignored. Success or failure reaches the templates
                        // only through the page cache keys "enquiryresult" and
                        // "enquiryresultmessage", which GetEnquiry's "message" property reads.
                        this.AnswerIncrement(answer, captchaParams, ideEnquiry);
                    }
                    retVal.PageIdentifier = this._Infrastructure.BaseShopManager.ActualPageIdentifier;
                    break;

                case "enquiryadministration":
                    // Access is refused to the anonymous account and to any role other than
                    // Administrator or Reseller.
                    bool deny = IsAnonymousAccount() || (intUserRole != (int)EnumRole.Administrator && intUserRole != (int)EnumRole.Reseller);
                    if (deny)
                    {
                        // On refusal, a fresh result sends the user to the login_request page.
                        // NextAction carries EnquiryAdministration with the original parameters,
                        // so the host can resume after login.
                        retVal = new InShopModuleActionProcessorResult();
                        retVal.Result = true;
                        retVal.PageIdentifier = "login_request";
                        retVal.NextAction = new InShopNextAction();
                        retVal.NextAction.NextActionName = "EnquiryAdministration";
                        retVal.NextAction.Parameters = parameters;
                        return retVal;
                    }


                    // Renders the administration template in the "mainbar" slot of a static page.
                    retVal.PageIdentifier = "staticpage";
                    retVal.TemplatesPath = new Hashtable();
                    retVal.TemplatesPath.Add("mainbar", "EnquiryAdministration");
                    retVal.Result = true;
                    break;

                case "resetcount":
                    // Uses the same permission rule as enquiryadministration. On refusal the
                    // resumed action is EnquiryAdministration, not ResetCount.
                    deny = IsAnonymousAccount() || (intUserRole != (int)EnumRole.Administrator && intUserRole != (int)EnumRole.Reseller);
                    if (deny)
                    {
                        retVal = new InShopModuleActionProcessorResult();
                        retVal.Result = true;
                        retVal.PageIdentifier = "login_request";
                        retVal.NextAction = new InShopNextAction();
                        retVal.NextAction.NextActionName = "EnquiryAdministration";
                        retVal.NextAction.Parameters = parameters;
                        return retVal;
                    }


                    // A missing "ide" gives 0, and 0 is passed to the stored procedure unchanged.
                    int intIDEnquiry = (int)parameters.GetValue("ide", typeof(int), 0);

                    SqlParameter[] procparam = new SqlParameter[1];
                    procparam[0] = new SqlParameter("@intIDEnquiry", intIDEnquiry);
                    this._Core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_ENQ_ResetCount", procparam);

                    retVal.PageIdentifier = "staticpage";
                    retVal.TemplatesPath = new Hashtable();
                    retVal.TemplatesPath.Add("mainbar", "EnquiryAdministration");
                    retVal.Result = true;
                    break;

                case "validatecaptcha":
                    // Replaces the default result with the result of the captcha check, which
                    // contains the debug fields and the match outcome.
                    retVal = validateCaptcha(parameters);
                    break;
            }
            return retVal;
        }

        #endregion


        #endregion

        #region Q u e s t i o n   v y p l n e n i   p r o   I P

        /// <summary>
        /// Returns true when the stored procedure's scalar converts to 1. CanVote and
        /// AnswerIncrement both treat true as "this IP may vote". When CreateNew is true, a true
        /// result also records the IP with the current time, so a later check sees the vote.
        /// </summary>
        private bool GetIPAddressByDate(int intIDEnquiry, string IPAddress, bool CreateNew)
        {
            bool retVal = false;

            SqlParameter[] procparam = new SqlParameter[2];
            // An empty address is sent to the procedure as the literal string "NULL", not as a
            // database null.
            if (IPAddress == string.Empty)
            {
                IPAddress = "NULL";
            }

            procparam[0] = new SqlParameter("@intIDEnquiry", intIDEnquiry);
            procparam[1] = new SqlParameter("@strIPAddress", IPAddress);

            object objRetVal = this._Core.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure,
                  "sp_read_ENQ_EnquiryVoted_TESTALL", procparam);

            // Convert.ToInt32 turns a null scalar into 0, which gives false. A scalar that cannot
            // be converted throws, and both callers catch that.
            retVal = (Convert.ToInt32(objRetVal) == Convert.ToInt32(1));

            // The vote row is written only for an allowed IP and only when the caller asks for it.
            // CanVote passes false so that it only checks. AnswerIncrement passes true.
            if (retVal == true && (CreateNew == true))
            {
                SqlParameter[] procparam2 = new SqlParameter[3];
                procparam2[0] = new SqlParameter("@intIDEnquiry", intIDEnquiry);
                procparam2[1] = new SqlParameter("@strIPAddress", IPAddress);
                procparam2[2] = new SqlParameter("@datLastVoted", DateTime.Now);

                this._Core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure,
                      "sp_create_ENQ_EnquiryVoted", procparam2);
            }
            return retVal;
        }


        #endregion



        /// <summary>
        /// Checks a posted captcha for the ValidateCaptcha action. ResultData holds the challenge,
        /// entered code and prefix. The two expected codes are removed, so the correct answer is
        /// never sent back.
        /// </summary>
        public static InShopModuleActionProcessorResult validateCaptcha(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult retVal = new InShopModuleActionProcessorResult();
            CaptchaParameters captchaParams = getCaptchaParameters(parameters);
            // toTable adds every key, including those with null values, so both Remove calls
            // always find their key.
            Hashtable debugData = captchaParams.toTable();
            debugData.Remove("validCode");
            debugData.Remove("sessionCode");
            foreach (object key in debugData.Keys)
            {
                retVal.ResultData.Add(key, debugData[key]);
            }
            retVal.Result = validateCaptchaCode(captchaParams);
            return retVal;
        }
        /// <summary>
        /// Generuje parametry captchy pro dalsi reseni
        /// </summary>
        /// <param name="parameters">Vstupni parametry modulu</param>
        /// <returns>Parametry captchy</returns>
        private static CaptchaParameters getCaptchaParameters(InShopModuleParametersTable parameters)
        {
            CaptchaParameters captchaParams = new CaptchaParameters();
            captchaParams.prefix = ((string)parameters.GetValue("captchaprefix", typeof(string), string.Empty));
            // "captchaprefix" takes priority. "prefix" is used only when it is empty or missing.
            if (string.IsNullOrEmpty(captchaParams.prefix)) captchaParams.prefix = (string)parameters.GetValue("prefix", typeof(string), string.Empty);
            string captchaPrefix = captchaParams.prefix;
            if (!string.IsNullOrEmpty(captchaPrefix)) captchaPrefix += "_";

            string captchaCodeName = captchaPrefix + "captchacode";
            // An explicit "captchaCodeName" parameter overrides the field name, and an empty
            // override falls back to the name built from the prefix.
            captchaCodeName = (string)parameters.GetValue("captchaCodeName", typeof(string), captchaCodeName);
            if (string.IsNullOrEmpty(captchaCodeName)) captchaCodeName = captchaPrefix + "captchacode";

            captchaParams.enteredCode = (string)parameters.GetValue(captchaCodeName, typeof(string), string.Empty);
            // When a prefix is in use and the prefixed field is empty, the unprefixed
            // "captchacode" field is tried as well.
            if (string.IsNullOrEmpty(captchaParams.enteredCode) && !string.IsNullOrEmpty(captchaPrefix)) captchaParams.enteredCode = (string)parameters.GetValue("captchacode", typeof(string), string.Empty);
            string challenge = (string)parameters.GetValue(captchaPrefix + "challenge", typeof(string), string.Empty);
            captchaParams.challenge = challenge;
            // A posted challenge means the Captcha2 flow: the expected code is decrypted from the
            // challenge, and no session state is used.
            if (!string.IsNullOrEmpty(captchaParams.challenge))
            {
                EVBENIAAntiBot digestClass = new EVBENIAAntiBot();
                captchaParams.validCode = digestClass.Decrypt(challenge);
            }
            else
            {
                // Without a challenge the expected code comes from the session, so this branch
                // needs HttpContext.Current and its Session. A missing session entry converts to
                // an empty string.
                captchaParams.sessionCode = Convert.ToString(System.Web.HttpContext.Current.Session[captchaPrefix + "CAPTCHA"]);
            }
            return captchaParams;
        }
        /// <summary>
        /// Zvaliduje kod captchy s kodem z parametru
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static bool validateCaptchaCode(CaptchaParameters parameters)
        {
            bool retVal = false;
            if (!string.IsNullOrEmpty(parameters.enteredCode))
            {
                if (!string.IsNullOrEmpty(parameters.challenge))
                {
                    retVal = parameters.validCode == parameters.enteredCode;
                }
                else retVal = parameters.enteredCode == parameters.sessionCode;
            }
            return retVal;
        }

        #region V o l b a   v   a n k e t e   a   k o n t r o l a   k u k ů   a k   j i n e
        /// <summary>
        /// Returns true when the request has no EnquiryNextVote cookie, when that cookie belongs to
        /// a different poll, or when the cookie's Expires is later than now. The cookie is read
        /// from the request only. The response collection and the new cookie are created but never
        /// written here.
        /// </summary>
        private bool CanVoteByCookies(int IDEnquiry)
        {
            HttpCookieCollection cookies = System.Web.HttpContext.Current.Response.Cookies;
            HttpCookieCollection cookies_test = System.Web.HttpContext.Current.Request.Cookies;
            HttpCookie cookie = new HttpCookie("EnquiryNextVote", Convert.ToString(IDEnquiry));
            object value = string.Empty;
            object mydate = string.Empty;
            try
            {
                HttpCookie jecookie = cookies_test.Get("EnquiryNextVote");
                if (jecookie != null)
                {
                    // Any conversion failure in this block goes to the catch below, which treats
                    // the cookie as missing and so allows the vote.
                    mydate = Convert.ToDateTime(jecookie.Expires);

                    // The cookie stores the ID of the last poll voted on. A cookie for another
                    // poll is dropped from the request collection and does not block this poll.
                    if (cookies_test.Get("EnquiryNextVote").Value != Convert.ToString(IDEnquiry))
                    {
                        cookies_test.Remove("EnquiryNextVote");
                        mydate = string.Empty;
                    }
                }
            }
            catch
            {
                mydate = string.Empty;
            }
            // An empty mydate means no usable cookie, and the vote is allowed. The date test runs
            // only when mydate holds a DateTime, because || stops at the first true operand.
            return (Convert.ToString(mydate) == string.Empty || (Convert.ToDateTime(mydate)) > DateTime.Now ) ;
        }
        /// <summary>
        /// Decides, without recording anything, whether the current visitor may vote. GetEnquiry's
        /// voted, votenabled and message properties use it.
        /// </summary>
        private bool CanVote(int IDEnquiry)
        {
            // The "CheckUnique" setting chooses which checks run. A flag preset to true means that
            // check is skipped and counts as passed. "all", the default, presets nothing, so both
            // checks run. "cookies" checks only the IP address, and "ipaddress" checks only the
            // cookie. Any other value behaves like "all".
            string checkType = (string)this._Infrastructure.BaseShopManager.GetConfigValue("enquiryconfig", "CheckUnique", typeof(string), "all");
            bool Cookies = false, IPAddress = false;
            switch (checkType)
            {
                case "all":
                    break;
                case "cookies":
                    Cookies = true;
                    IPAddress = false;
                    break;
                case "ipaddress":
                    Cookies = false;
                    IPAddress = true;
                    break;
            }
            string UserIPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
            if (IPAddress == false)
            {
                try
                {
                    // CreateNew is false here, so checking never records a vote.
                    bool retVal = this.GetIPAddressByDate(Convert.ToInt32(IDEnquiry), UserIPAddress, false);
                    if (retVal == true)
                    {
                        IPAddress = true;
                    }
                    else
                    {
                        IPAddress = false;
                    }
                }
                catch
                {
                    // A database failure during the IP check counts as allowed, so it never blocks
                    // voting.
                    IPAddress = true;
                }
            }
            if (Cookies == false)
            {
                Cookies = CanVoteByCookies(IDEnquiry);
            }

            // The visitor may vote only when both the IP and cookie checks pass or were skipped.
            return (Cookies && IPAddress);
        }

        #endregion
        /// <summary>
        /// Records one vote. It loads the poll, checks the captcha when the poll requires one, then
        /// checks and records the IP, then checks and sets the cookie, and finally increments the
        /// chosen answer's count. The steps after the captcha run only while pokracuj stays true.
        /// The return value is the cookie flag, not whether a count was written.
        /// </summary>
        internal bool AnswerIncrement(
            int SelectedAnswer, CaptchaParameters captchaParameters, int idenquiry)
        {
            InShopModuleActionProcessorResult retVal = new InShopModuleActionProcessorResult();


            Enquiry _CurrentEnquiry = null;

            // Uses the same "CheckUnique" mapping as CanVote. A flag preset to true skips that
            // check.
            string checkType = (string)this._Infrastructure.BaseShopManager.GetConfigValue("enquiryconfig", "CheckUnique", typeof(string), "all");
            bool Cookies = false, IPAddress = false;
            switch (checkType )
            {
                case "all":
                    break;
                case "cookies":
                    Cookies = true;
                    IPAddress = false;
                    break;
                case "ipaddress":
                    Cookies = false;
                    IPAddress = true;
                    break;
            }

            try
            {
                // The poll is loaded through _Core by numeric ID. Only a poll whose Enabled is
                // ACTUAL can receive votes. Any load failure leaves it null, and the method then
                // returns false.
                _CurrentEnquiry = new Enquiry(this._Core, idenquiry);

                if (_CurrentEnquiry.Enabled != Enquiry.EnumEnquiryAvailability.ACTUAL)
                    _CurrentEnquiry = null;
            }
            catch
            {
            }

            if (_CurrentEnquiry == null)
                return false;

            // Stores the voted poll's ID before the checks, so GetEnquiry's "message" property can
            // report this vote's outcome. In random mode, LoadEnquiry shows this same poll again.
            this._Infrastructure.BaseShopManager.UpdatePageCache("answerenquiryid", idenquiry);

            bool pokracuj = true;
            bool captchaValid = false;

            // A poll with Captcha off skips validation. A failed captcha stores the text key
            // "EInvalidCaptcha", which GetEnquiry turns into a message.
            if (Convert.ToBoolean(_CurrentEnquiry.GetValue("Captcha")) == false)
            {
                captchaValid = true;
            }
            else
            {
                if (validateCaptchaCode(captchaParameters) == false)
                {
                    this._Infrastructure.BaseShopManager.UpdatePageCache("enquiryresultmessage", "EInvalidCaptcha");
                    captchaValid = false;
                }
                else
                {
                    captchaValid = true;
                }
            }
            pokracuj = captchaValid;






            if (pokracuj)
            {



                if (IPAddress == false)
                {
                    string UserIPAddress = null;

                    UserIPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;

                    try
                    {
                        // CreateNew is true, so an allowed IP is recorded now, before the cookie
                        // check and before the count is written.
                        bool ipAllowed = this.GetIPAddressByDate(_CurrentEnquiry.IDEnquiry, UserIPAddress, true);

                        if (ipAllowed == true)
                        {
                            IPAddress = true;
                        }
                        else
                        {
                            IPAddress = false;
                        }
                    }
                    catch
                    {
                        // A database failure counts as allowed, as it does in CanVote.
                        IPAddress = true;
                    }
                }

                pokracuj = IPAddress;
            }





            if (pokracuj)
            {
                //ok IPAddress
                if (Cookies == false)
                {
                    // Repeats the cookie check from CanVoteByCookies and, when it passes, writes a
                    // new EnquiryNextVote cookie to the response.
                    HttpCookieCollection cookies = System.Web.HttpContext.Current.Response.Cookies;
                    HttpCookieCollection cookies_test = System.Web.HttpContext.Current.Request.Cookies;
                    HttpCookie cookie = new HttpCookie("EnquiryNextVote", Convert.ToString(_CurrentEnquiry.IDEnquiry));
                    object value = string.Empty;
                    object mydate = string.Empty;
                    try
                    {
                        // A missing request cookie throws a NullReferenceException here. The catch
                        // turns that into an empty mydate, which allows the vote.
                        mydate = Convert.ToDateTime((cookies_test.Get("EnquiryNextVote")).Expires);
                        if (mydate != null)
                        {
                            if ((cookies_test.Get("EnquiryNextVote")).Value != Convert.ToString(_CurrentEnquiry.IDEnquiry))
                            {
                                cookies_test.Remove("EnquiryNextVote");
                                mydate = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                        mydate = string.Empty;
                    }
                    if (Convert.ToString(mydate) == string.Empty || (Convert.ToDateTime(mydate)) > DateTime.Now)
                    {
                        Cookies = true;
                        cookie.Value = Convert.ToString(_CurrentEnquiry.IDEnquiry);
                        // A negative Period becomes 10. The cookie then expires Period days from
                        // now; for example, Period 7 sets it to expire in 7 days.
                        if (_CurrentEnquiry.Period < 0) _CurrentEnquiry.Period = 10;
                        cookie.Expires = DateTime.Now.AddDays(Convert.ToDouble(_CurrentEnquiry.Period));
                        cookies.Add(cookie);
                    }
                    else
                    {
                        Cookies = false;
                    }
                }
            }
            // && binds tighter than ||. The count is written when both flags are true, or when the
            // cookie flag is false while the IP flag is true and the captcha passed. With a failed
            // captcha neither branch can hold, because the presets never make both flags true.
            if (Cookies == true && IPAddress == true || (Cookies == false && IPAddress != false && captchaValid))
            {
                try
                {
                    // Each new count is the loaded count plus one, or 1 when the stored count is
                    // negative (for example int.MinValue for an empty value). An answer outside 1
                    // to 10 writes nothing but still sets "enquiryresult".
                    switch (SelectedAnswer)
                    {
                        case 1:
                            int new_count1 = _CurrentEnquiry.Count1 < 0 ? 1 : _CurrentEnquiry.Count1 + 1;
                            this.UpdateAnswerCount("intCount1", new_count1, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 2:
                            int new_count2 = _CurrentEnquiry.Count2 < 0 ? 1 : _CurrentEnquiry.Count2 + 1;
                            this.UpdateAnswerCount("intCount2", new_count2, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 3:
                            int new_count3 = _CurrentEnquiry.Count3 < 0 ? 1 : _CurrentEnquiry.Count3 + 1;
                            this.UpdateAnswerCount("intCount3", new_count3, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 4:
                            int new_count4 = _CurrentEnquiry.Count4 < 0 ? 1 : _CurrentEnquiry.Count4 + 1;
                            this.UpdateAnswerCount("intCount4", new_count4, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 5:
                            int new_count5 = _CurrentEnquiry.Count5 < 0 ? 1 : _CurrentEnquiry.Count5 + 1;
                            this.UpdateAnswerCount("intCount5", new_count5, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 6:
                            int new_count6 = _CurrentEnquiry.Count6 < 0 ? 1 : _CurrentEnquiry.Count6 + 1;
                            this.UpdateAnswerCount("intCount6", new_count6, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 7:
                            int new_count7 = _CurrentEnquiry.Count7 < 0 ? 1 : _CurrentEnquiry.Count7 + 1;
                            this.UpdateAnswerCount("intCount7", new_count7, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 8:
                            int new_count8 = _CurrentEnquiry.Count8 < 0 ? 1 : _CurrentEnquiry.Count8 + 1;
                            this.UpdateAnswerCount("intCount8", new_count8, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 9:
                            int new_count9 = _CurrentEnquiry.Count9 < 0 ? 1 : _CurrentEnquiry.Count9 + 1;
                            this.UpdateAnswerCount("intCount9", new_count9, _CurrentEnquiry.IDEnquiry);
                            break;
                        case 10:
                            int new_count10 = _CurrentEnquiry.Count10 < 0 ? 1 : _CurrentEnquiry.Count10 + 1;
                            this.UpdateAnswerCount("intCount10", new_count10, _CurrentEnquiry.IDEnquiry);
                            break;
                    }
                    // "enquiryresult" is set only after the update succeeds. A database exception
                    // is swallowed and leaves it unset, so GetEnquiry then shows the
                    // unsuccessful-vote text.
                    this._Infrastructure.BaseShopManager.UpdatePageCache("enquiryresult", true);
                }
                catch (Exception)
                {
                }
            }
            return Cookies;
        }

        /// <summary>
        /// Sets one count column to newCount for one poll. The column name is joined directly into
        /// the SQL text, and the only caller passes one of the fixed names intCount1 to intCount10.
        /// The values are sent as parameters.
        /// </summary>
        private void UpdateAnswerCount(string columnName, int newCount, int idEnquiry)
        {
            SqlParameter[] procparam = new SqlParameter[2];
            procparam[0] = new SqlParameter("@intCount", newCount);
            procparam[1] = new SqlParameter("@intIDEnquiry", idEnquiry);
            this._Core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ENQ_Enquiry SET " + columnName + "=@intCount WHERE intIDEnquiry=@intIDEnquiry", procparam);
        }

        #region P o m o c n e    f u n k c e
        /// <summary>
        /// Formats one answer's result according to the "showresults" setting. "count", null or any
        /// unknown value gives the number with group separators: 1234 gives "1,234" under an
        /// English culture. "procentual" gives the share of the poll's Sum, for example 3 of 8
        /// gives "37 %". "none" gives an empty string. int.MinValue is treated as 0.
        /// </summary>
        public object FormatValue(int CurrentValue, Enquiry enq, string showresults)
        {
            switch (showresults)
            {
                case "count":
                default:
                    if (CurrentValue == int.MinValue) CurrentValue = 0;
                    return (CurrentValue).ToString("#,##0");
                case "procentual":
                    if (CurrentValue == int.MinValue) CurrentValue = 0;
                    return string.Format("{0} %", RuleOfProportion(CurrentValue, enq).ToString("#,##0"));
                case "none":
                    return string.Empty;
            }

        }



        /// <summary>
        /// Returns an answer's share of the total as a whole percentage. Integer division
        /// truncates, so 2 of 3 votes gives 66. A total or value of 0 or less gives 0, which also
        /// prevents division by zero.
        /// </summary>
        public int RuleOfProportion(int CurrentValue, Enquiry enq)
        {
            int result = 0;
            if ((enq.Sum) > 0 && CurrentValue > 0)
                result = 100 * CurrentValue / (enq.Sum);

            return result;
        }

        /// <summary>
        /// Returns a value as a percentage of the largest answer count, not of the total, so the
        /// leading answer scores 100. It loads the poll with the same constructor that
        /// LoadEnquiry's "new" mode uses. For example, counts 4 and 2 with value 2 give 50.
        /// </summary>
        public object RuleOfProportion(int CurrentValue)
        {
            Enquiry enq = new Enquiry(this._Core, true);
            int maxCount = 0;
            int result = 0;
            // Counts that are not positive never raise the maximum, so a poll with no votes leaves
            // maxCount at 0.
            for (int i = 1; i < 11; i++)
            {
                switch (i)
                {
                    case 1:
                        if (enq.Count1 > maxCount)
                        { maxCount = enq.Count1; }
                        break;
                    case 2:
                        if (enq.Count2 > maxCount)
                        { maxCount = enq.Count2; }
                        break;
                    case 3:
                        if (enq.Count3 > maxCount)
                        { maxCount = enq.Count3; }
                        break;
                    case 4:
                        if (enq.Count4 > maxCount)
                        { maxCount = enq.Count4; }
                        break;
                    case 5:
                        if (enq.Count5 > maxCount)
                        { maxCount = enq.Count5; }
                        break;
                    case 6:
                        if (enq.Count6 > maxCount)
                        { maxCount = enq.Count6; }
                        break;
                    case 7:
                        if (enq.Count7 > maxCount)
                        { maxCount = enq.Count7; }
                        break;
                    case 8:
                        if (enq.Count8 > maxCount)
                        { maxCount = enq.Count8; }
                        break;
                    case 9:
                        if (enq.Count9 > maxCount)
                        { maxCount = enq.Count9; }
                        break;
                    case 10:
                        if (enq.Count10 > maxCount)
                        { maxCount = enq.Count10; }
                        break;
                }
            }
            try
            {
                // When maxCount is 0 this throws DivideByZeroException, and the catch returns 0.
                result = 100 * CurrentValue / maxCount;
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        #endregion
        #region I n S h o p M o d u l e T a g P r o c e s s o r   m e m b e r s

        /// <summary>
        /// Returns the poll list for the GetEnquires collection tag. Any other tag returns null.
        /// Identity is trimmed first, so a null identity throws.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            Identity = Identity.Trim();

            switch (tagName.ToLower())
            {
                case "getenquires":
                    return this.ShowEnquiryCollection(Identity, parameters);
                default:
                    return null;
            }
        }

        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLower())
            {
                case "getenquires":
                    return this.ShowEnquiryCollection(string.Empty, parameters);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The parent identity and parameters are not used. Every call returns a new collection
        /// named "enquires".
        /// </summary>
        private EnquiryCollection ShowEnquiryCollection(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            EnquiryCollection retVal = null;

            retVal = new EnquiryCollection(this._Infrastructure.BusinessCore, "enquires");
            // votes and resets write the counts by SQL, which the collection cache does not see
            retVal.CacheEnabled = false;

            return retVal;
        }

        /// <summary>
        /// Handles tags that have no parent identity. GetEnquiry reads the poll stored in the page
        /// cache, and IncludeEnquiry chooses that poll and stores it.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object retVal = null;

            switch (tagName.ToLower())
            {
                case "getenquiry":
                    retVal = this.GetEnquiry(string.Empty, parameters);
                    break;
                case "includeenquiry":
                    retVal = this.LoadEnquiry(parameters);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Chooses the poll and its display settings and stores both in the page cache for later
        /// GetEnquiry tags on the page, so this tag must run before them. It returns true when a
        /// poll was found. Each setting takes the tag parameter first, then the "Enquiryconfig"
        /// value, then a fixed default.
        /// </summary>
        public object LoadEnquiry(InShopModuleParametersTable parameters)
        {
            Hashtable settings = new Hashtable();

            int enquiryId = (int)parameters.GetValue("enquiryid", typeof(int), 0);

            settings["mode"] = (string)parameters.GetValue("mode", typeof(string), (string)this._Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "mode", typeof(string), "new"));
            settings["showresults"] = (string)parameters.GetValue("showresults", typeof(string), (string)this._Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "showresults", typeof(string), "count"));
            settings["answerselecttype"] = (string)parameters.GetValue("AnswerSelectType", typeof(string), (string)this._Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "AnswerSelectType", typeof(string), "radio"));
            settings["SumVoice"] = (bool)parameters.GetValue("SumVoice", typeof(bool), (bool)this._Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "SumVoice", typeof(bool), true));
            settings["VotedDisabled"] = (bool)parameters.GetValue("VotedDisabled", typeof(bool), (bool)this._Infrastructure.BaseShopManager.GetConfigValue("Enquiryconfig", "VotedDisabled", typeof(bool), true));


            // After a vote in this request, random mode keeps showing the poll that was just voted
            // on instead of picking a new one.
            if ((string)settings["mode"] == "random")
            {
                object cacheenqid = this._Infrastructure.BaseShopManager.LoadDataFromPageCache("answerenquiryid");
                if (cacheenqid != null && cacheenqid is int) enquiryId = (int)cacheenqid;
            }

            Enquiry _Enquiry = null;
            // A given ID loads that poll. A failed load, or a poll that is not ACTUAL, gives null
            // rather than falling back to another poll.
            if (enquiryId > 0)
            {
                // konkretni anketa
                try
                {
                    _Enquiry = new Enquiry(this._Infrastructure.BusinessCore, enquiryId);
                }
                catch
                {
                }
                if (_Enquiry != null && _Enquiry.Enabled != Enquiry.EnumEnquiryAvailability.ACTUAL)
                    _Enquiry = null;
            }
            else
            {
                switch ((string)settings["mode"])
                {
                    case "new":
                    default:
                        try
                        {
                            // "new" mode and unknown modes load a poll through the true-flag
                            // constructor. Only EdbItmNotExists is caught. Other exceptions reach
                            // the template engine.
                            _Enquiry = new Enquiry(this._Infrastructure.BusinessCore, true);
                        }
                        catch (EdbItmNotExists)
                        {
                            _Enquiry = null;
                        }
                        break;
                    case "random":
                        EnquiryCollection enqcol = new EnquiryCollection(this._Infrastructure.BusinessCore, "enquires");
                        // Only valid polls are included in the random choice.
                        enqcol.ValidEnquiry = true;
                        if (enqcol.Count > 0)
                        {
                            Random random = new Random();
                            // Random.Next(Count) returns an index from 0 to Count-1. For example,
                            // with 3 valid polls it picks index 0, 1 or 2. An empty collection
                            // leaves the poll null.
                            int rand = random.Next(enqcol.Count);
                            _Enquiry = enqcol[rand];
                        }
                        break;

                }
            }
            // A null poll is also stored. GetEnquiry then returns false for "enabled" and null for
            // every other property.
            this._Infrastructure.BaseShopManager.UpdatePageCache(ENQUIRY_PAGECACHE, _Enquiry);
            this._Infrastructure.BaseShopManager.UpdatePageCache(ENQUIRYSETTINGS_PAGECACHE, settings);
            return _Enquiry != null;
        }

        /// <summary>
        /// Handles tags that carry a parent identity. GetEnquiry reads the current item of that
        /// collection. Captcha chooses the session image, or the challenge image when version=2.
        /// Captcha2 always builds the challenge image.
        /// </summary>
        public object ProcessTag(string ParentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            object retVal = null;

            switch (tagName.ToLower())
            {
                case "getenquiry":
                    retVal = this.GetEnquiry(ParentIdentity, parameters);
                    break;
                case "captcha":
                    int captchaVersion = (int)parameters.GetValue("version", typeof(int), 1);
                    if (captchaVersion == 2) retVal = getCaptcha2Html(parameters); else
                    retVal = getCaptchaHtml(parameters);
                    break;
                case "captcha2":
                    retVal = getCaptcha2Html(parameters);
                    break;
            }

            return retVal;
        }
        /// <summary>
        /// Builds an img tag pointing at Scripts/captcha.ashx on the shop domain. The scheme
        /// follows the current request, and the prefix is added as a query parameter when given.
        /// With no challenge field posted, getCaptchaParameters checks the entered code against the
        /// session value under the prefix and "_CAPTCHA".
        /// </summary>
        private string getCaptchaHtml(InShopModuleParametersTable parameters)
        {

            string txt = string.Empty;

            string prefix = (string)parameters.GetValue("prefix", typeof(string), string.Empty);

            string http = "http://";

            if (System.Web.HttpContext.Current != null)
            {
                if (System.Web.HttpContext.Current.Request != null)
                {
                    if (System.Web.HttpContext.Current.Request.IsSecureConnection) http = "https://";
                }
            }

            if (string.IsNullOrEmpty(prefix)) txt = "<img src=\"" + http + this._Core.WebAppDomain + "/" + "Scripts/captcha.ashx\" alt=\"Captcha\" />";
                else txt = "<img src=\"" + http + this._Core.WebAppDomain + "/" + "Scripts/captcha.ashx?prefix=" + prefix + "\" alt=\"Captcha\" />";

            return txt;

        }

        /// <summary>
        /// Builds a captcha that needs no session. A random code is encrypted, and the encrypted
        /// text goes both into the image URL and into a hidden field named prefix_challenge.
        /// getCaptchaParameters later decrypts that field to get the expected code.
        /// </summary>
        private string getCaptcha2Html(InShopModuleParametersTable parameters)
        {
            string txt = string.Empty;

            string prefix = (string)parameters.GetValue("prefix", typeof(string), string.Empty);

            int length = (int)parameters.GetValue("length", typeof(int), 5);
            // Codes are at least 4 characters long; the default is 5.
            if (length < 4) length = 4;

            bool refresh = (bool)parameters.GetValue("refresh", typeof(bool), true);
            bool scriptInserted = false;
            bool contentOnly = (bool)parameters.GetValue("contentonly", typeof(bool), false);

            bool onlyLowerCase = (bool)parameters.GetValue("onlyLowerCase", typeof(bool), false);
            bool onlyUpperCase = (bool)parameters.GetValue("onlyUpperCase", typeof(bool), false);
            string btnClass = (string)parameters.GetValue("btnClass", typeof(string), "icon-repeat");

            // Numeric-only codes are the default for every prefix except "disc"
            // (case-insensitive). An explicit "onlynumbers" parameter overrides this.
            bool onlyNumbers = prefix.ToLower() != "disc";
            if (parameters.IsDefined("onlynumbers", string.Empty))
            {
                onlyNumbers = (bool)parameters.GetValue("onlynumbers", typeof(bool), onlyNumbers);
            }
            // A page cache flag makes sure the refresh script is sent only once per page, even
            // when several captchas are rendered.
            object cachedScriptInserted = this._Infrastructure.BaseShopManager.PageCache["CaptchaRefreshScriptInserted"];
            if (cachedScriptInserted != null && cachedScriptInserted is bool) scriptInserted = (bool)cachedScriptInserted;

            EVBENIAAntiBot digestClass = new EVBENIAAntiBot();
            digestClass.OnlyUpperCase = onlyUpperCase;
            digestClass.OnlyLowerCase = onlyLowerCase;
            string captchaCode;
            if (onlyNumbers == false) captchaCode = digestClass.GetRandomText(length);
            else captchaCode = digestClass.GetRandomNumber(length);
            string encryptedCode = digestClass.Encrypt(captchaCode);

            string http = "http://";

            if (System.Web.HttpContext.Current != null)
            {
                if (System.Web.HttpContext.Current.Request != null)
                {
                    if (System.Web.HttpContext.Current.Request.IsSecureConnection) http = "https://";
                }
            }
            // prefix2 keeps the prefix without the trailing underscore. The refresh call passes it
            // as a query parameter.
            string prefix2 = prefix;

            
            // Both branches build the same image markup. The prefix only changes the hidden
            // field's name, which is set below.
            if (string.IsNullOrEmpty(prefix)) txt = "<img src=\"" + http + this._Core.WebAppDomain + "/" + "Scripts/captcha2.ashx?challenge={0}\" alt=\"Captcha\" />";
           
            else txt = "<img src=\"" + http + this._Core.WebAppDomain + "/" + "Scripts/captcha2.ashx?challenge={0}\" alt=\"Captcha\" />";
            txt += "<input type=\"hidden\" name=\"{1}\" value=\"{0}\" />";


            if (!string.IsNullOrEmpty(prefix)) prefix += "_";
            string uniqueIDdef = prefix + "captcha";
            string uniqueID = (string)parameters.GetValue("UniqueID", typeof(string), uniqueIDdef);
            string challengeName = prefix + "challenge";
            // {0} becomes the encrypted code in the image URL and the hidden field value, and {1}
            // becomes the field name. The script is added only after this Format call, so its
            // braces are never read as placeholders.
            txt = string.Format(txt, encryptedCode, challengeName);
            // '$' is replaced with '_' so that the ID can be used as the "#id" selector in the
            // refresh script.
            uniqueID = uniqueID.Replace('$', '_');
            // contentOnly returns only the image and hidden field, without the wrapping span, the
            // refresh button or the script.
            if (!contentOnly)
            {
                txt = "<span id=\"" + uniqueID + "\">"
                   + txt
                   + "</span>";
                if (refresh) txt = txt
                   + "<span class=\"captchaRefresh btn\" onclick=\"captchaRefresh('#" + uniqueID + "','" + prefix2
                   + "', " + onlyNumbers.ToString().ToLower() + "," + length.ToString()
                   + ")\"><i class=\"" + btnClass + "\"></i>&nbsp;</span>";
            }
            if (scriptInserted == false && contentOnly == false)
            {
                string js = "<script type=\"text/javascript\">\r\n";
                js += "   function captchaRefresh(elementID, prefix, onlynumbers, length){\r\n";
                // The refresh reloads the captcha2.ascx template into the wrapping span through
                // jQuery's load, passing the same prefix, onlynumbers and length.
                js += "      $(elementID).load('scripts/shop.aspx?action=viewtemplate&path=captcha2.ascx&LayoutNotIncluded=1&prefix='+prefix+'&onlynumbers='+onlynumbers+'&length='+length);\r\n";
                js += "    }\r\n";
                js += "</script>\r\n";
                txt = js + txt;
                this._Infrastructure.BaseShopManager.PageCache["CaptchaRefreshScriptInserted"] = true;
            }
            return txt;
        }

        /// <summary>
        /// Returns one property of a poll, named by the "Property" parameter. With a parent
        /// identity the poll is that collection's current item, and no settings are available.
        /// Otherwise the poll and settings come from the page cache filled by LoadEnquiry. Unnamed
        /// properties go to the poll's GetValue.
        /// </summary>
        public object GetEnquiry(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            /*
             * Vraci pozadovanou vlastnost ankety, primo jeji hodnotu
             */

            #region Z i s k a n i   a n k e t y
            object retVal = null;
            Enquiry _CurrentEnquiry;
            Hashtable mySettings = null;
            if (!string.IsNullOrEmpty(ParentIdentity))
            {
                IInShopCollection col = this._Infrastructure.BaseShopManager.GetCollectionByKey(ParentIdentity);
                // The cast assumes that the collection under this key holds Enquiry items.
                _CurrentEnquiry = (Enquiry)col.CurrentItem();
            }
            else
            {
                _CurrentEnquiry = this._Infrastructure.BaseShopManager.LoadDataFromPageCache(ENQUIRY_PAGECACHE) as Enquiry;
                mySettings = this._Infrastructure.BaseShopManager.LoadDataFromPageCache(ENQUIRYSETTINGS_PAGECACHE) as Hashtable; ;
            }
            string propName = Convert.ToString(parameters.GetValue("Property", typeof(string), string.Empty));
            #endregion

            if (_CurrentEnquiry != null)
            {
                object cachedEnquiryId = null;
                int new_id_anki = 0;
                // Without settings, showresults stays null and FormatValue falls back to plain
                // counts.
                string showresults = mySettings != null ? (string)mySettings["showresults"] : null;
                switch (propName.ToLower())
                {
                    #region N a s t a v e n i   v l a s t n o s t i   a n k e t y
                    case "enabled":
                        retVal = true;
                        break;
                    case "voted":
                        // Returns true when CanVote's IP or cookie check refuses this visitor.
                        retVal = !CanVote(_CurrentEnquiry.IDEnquiry);
                        break;
                    case "votenabled":
                    case "votelinkenabled":
                        // Voting is enabled when the visitor may vote. If the visitor may not, a
                        // VotedDisabled setting of false still enables it. This case reads
                        // mySettings.
                        bool result = CanVote(_CurrentEnquiry.IDEnquiry);
                        if (!result) result = !(bool)mySettings["VotedDisabled"];
                        retVal = result;
                        break;
                    case "sumvoice":
                        retVal = (bool)mySettings["SumVoice"];
                        break;
                    case "widthcount1":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count1, _CurrentEnquiry);
                        break;
                    case "widthcount2":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count2, _CurrentEnquiry);
                        break;
                    case "message":
                        new_id_anki = 0;
                        // The result text applies only to the poll voted on in this request.
                        // Success shows Enquiry_SuccessVoice. A failure shows the stored message
                        // key, such as EInvalidCaptcha, or otherwise Enquiry_UnSuccessVoice.
                        cachedEnquiryId = this._Infrastructure.BaseShopManager.LoadDataFromPageCache("answerenquiryid");
                        if (cachedEnquiryId != null && cachedEnquiryId is int) new_id_anki = (int)cachedEnquiryId;
                        if (_CurrentEnquiry.IDEnquiry == new_id_anki)
                        {
                            object cachedEnquiryResult = this._Infrastructure.BaseShopManager.LoadDataFromPageCache("enquiryresult");
                            if (cachedEnquiryResult != null && cachedEnquiryResult is bool && ((bool)cachedEnquiryResult))
                                retVal = this._Infrastructure.BaseShopManager.GetTextValue("Enquiry_SuccessVoice");
                            else
                            {
                                object cachedEnquiryResultMessage = this._Infrastructure.BaseShopManager.LoadDataFromPageCache("enquiryresultmessage");
                                if (cachedEnquiryResultMessage != null && cachedEnquiryResultMessage is string && !string.IsNullOrEmpty((string)cachedEnquiryResultMessage))
                                    retVal = this._Infrastructure.BaseShopManager.GetTextValue((string)cachedEnquiryResultMessage);
                                else retVal = this._Infrastructure.BaseShopManager.GetTextValue("Enquiry_UnSuccessVoice");
                            }
                        }
                        else if (!CanVote(_CurrentEnquiry.IDEnquiry))
                            retVal = this._Infrastructure.BaseShopManager.GetTextValue("Enquiry_AlreadyVoted");
                        else retVal = string.Empty;
                        break;
                    case "widthcount3":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count3, _CurrentEnquiry);
                        break;
                    case "widthcount4":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count4, _CurrentEnquiry);
                        break;
                    case "widthcount5":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count5, _CurrentEnquiry);
                        break;
                    case "widthcount6":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count6, _CurrentEnquiry);
                        break;
                    case "widthcount7":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count7, _CurrentEnquiry);
                        break;
                    case "widthcount8":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count8, _CurrentEnquiry);
                        break;
                    case "widthcount9":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count9, _CurrentEnquiry);
                        break;
                    case "widthcount10":
                        retVal = RuleOfProportion(_CurrentEnquiry.Count10, _CurrentEnquiry);
                        break;
                    case "mode":
                        if (mySettings != null)
                            retVal = mySettings["mode"];

                        break;
                    case "showresults":
                        if (mySettings != null)
                            retVal = mySettings["showresults"];
                        break;
                    case "answerselecttype":
                        if (mySettings != null)
                            retVal = mySettings["answerselecttype"];
                        // A poll with captcha enabled always uses radio selection, whatever the
                        // setting says.
                        if (_CurrentEnquiry.Captcha)
                            retVal = "radio";
                        break;
                    #endregion

                    #region V ý s l e d e k   == c i s l o   h l a s u
                    case "count1":
                        // int.MinValue is the poll's empty value. It is reported as 0 so templates
                        // always get a number.
                        retVal = _CurrentEnquiry.Count1 == int.MinValue ? 0 : _CurrentEnquiry.Count1;
                        break;
                    case "count2":
                        retVal = _CurrentEnquiry.Count2 == int.MinValue ? 0 : _CurrentEnquiry.Count2;
                        break;
                    case "count3":
                        retVal = _CurrentEnquiry.Count3 == int.MinValue ? 0 : _CurrentEnquiry.Count3;
                        break;
                    case "count4":
                        retVal = _CurrentEnquiry.Count4 == int.MinValue ? 0 : _CurrentEnquiry.Count4;
                        break;
                    case "count5":
                        retVal = _CurrentEnquiry.Count5 == int.MinValue ? 0 : _CurrentEnquiry.Count5;
                        break;
                    case "count6":
                        retVal = _CurrentEnquiry.Count6 == int.MinValue ? 0 : _CurrentEnquiry.Count6;
                        break;
                    case "count7":
                        retVal = _CurrentEnquiry.Count7 == int.MinValue ? 0 : _CurrentEnquiry.Count7;
                        break;
                    case "count8":
                        retVal = _CurrentEnquiry.Count8 == int.MinValue ? 0 : _CurrentEnquiry.Count8;
                        break;
                    case "count9":
                        retVal = _CurrentEnquiry.Count9 == int.MinValue ? 0 : _CurrentEnquiry.Count9;
                        break;
                    case "count10":
                        retVal = _CurrentEnquiry.Count10 == int.MinValue ? 0 : _CurrentEnquiry.Count10;
                        break;
                    #endregion
                    #region V ý s l e d e k   n a f o r m â t o v a n y   p o d l e   n a s t a v e n i 
                    case "formatedcount1":
                        // Each formatted count uses the showresults setting through FormatValue.
                        retVal = FormatValue(_CurrentEnquiry.Count1, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount2":
                        retVal = FormatValue(_CurrentEnquiry.Count2, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount3":
                        retVal = FormatValue(_CurrentEnquiry.Count3, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount4":
                        retVal = FormatValue(_CurrentEnquiry.Count4, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount5":
                        retVal = FormatValue(_CurrentEnquiry.Count5, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount6":
                        retVal = FormatValue(_CurrentEnquiry.Count6, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount7":
                        retVal = FormatValue(_CurrentEnquiry.Count7, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount8":
                        retVal = FormatValue(_CurrentEnquiry.Count8, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount9":
                        retVal = FormatValue(_CurrentEnquiry.Count9, _CurrentEnquiry, showresults);
                        break;
                    case "formatedcount10":
                        retVal = FormatValue(_CurrentEnquiry.Count10, _CurrentEnquiry, showresults);
                        break;
                    #endregion

                    #region O  s t a t n i m e n n o s t i ...
                    default:
                        // Any property not listed above is read from the poll by name.
                        retVal = _CurrentEnquiry.GetValue(propName);
                        break;
                        #endregion

                }
            }
            else
            {
                // With no poll available, only "enabled" gives a value (false), so templates can
                // hide the poll. Every other property gives null.
                if (propName.ToLower() == "enabled") retVal = false;
            }
            return retVal;
        }

        #endregion

        #region I I n S h o p M o d u l e T a g P r o c e s s o r   M e m b e r s

        /// <summary>
        /// Lists the tags and their kinds for the host: GetEnquiry, Captcha, Captcha2 and
        /// IncludeEnquiry are property tags, and GetEnquires is a collection tag. ProcessTag and
        /// GetCollection match these names case-insensitively.
        /// </summary>
        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> retVal = new List<InShopModuleTagInfo>();
            InShopModuleTagInfo tag = new InShopModuleTagInfo("GetEnquiry", "Vrátí vlastnost ankety", InShopModuleTagType.Property, InShopModulePrecompilableType.None);
            retVal.Add(tag);

            tag = new InShopModuleTagInfo("GetEnquires", "Vrátí seznam anket", InShopModuleTagType.Collection, InShopModulePrecompilableType.None);

            retVal.Add(tag);
            
            tag = new InShopModuleTagInfo("Captcha", "Zobrazí obrázek cpatchy, instance session je uložena jako SESSION_CAPTCHA", InShopModuleTagType.Property, InShopModulePrecompilableType.None);
            retVal.Add(tag);
            
            tag = new InShopModuleTagInfo("Captcha2", "Zobrazí obrázek cpatchy, kód se předává šifrovaný ve skrytém formulářovém poli s názvem challenge", InShopModuleTagType.Property, InShopModulePrecompilableType.None);
            retVal.Add(tag);

            tag = new InShopModuleTagInfo("IncludeEnquiry", "Vlozi sablonu enquiry", InShopModuleTagType.Property, InShopModulePrecompilableType.None);
            retVal.Add(tag);

            return retVal;
        }


        public string GetModuleName()
        {
            return "Enquiry";
        }

        public string GetModuleDescription()
        {
            return "Enquiry - kategorie a clanky";
        }

        public string GetAuthor()
        {
            return "Jan Novak";
        }

        public string GetCompany()
        {
            return "Quaretix a. s.";
        }

        public string GetCopyright()
        {
            return "© Quaretix a. s.";
        }

        public int GetMajorVersion()
        {
            return 1;
        }

        public int GetMinorVersion()
        {
            return 1;
        }

        public string GetActivationKey()
        {
            return "1234567890";
        }

        public bool RegisterActionProcessor()
        {
            return true;
        }

        /// <summary>
        /// Must run before use. It sets both fields, with _Core being the infrastructure's business
        /// core, which the vote, reset and captcha paths use.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            this._Infrastructure = infrastructure;
            this._Core = this._Infrastructure.BusinessCore;
            return true;
        }


        bool IInShopModuleTagProcessor.RegisterTagProcessor()
        {
            return true;
        }



        #endregion

        /// <summary>
        /// Carries one captcha check between getCaptchaParameters and validateCaptchaCode. Either
        /// challenge and validCode (the Captcha2 flow) or sessionCode (the session flow) is filled.
        /// </summary>
        internal class CaptchaParameters
        {
            public string challenge;
            public string enteredCode;
            public string sessionCode;
            public string validCode;
            public string prefix;

            /// <summary>
            /// Copies every field into a Hashtable, null values included. validateCaptcha removes
            /// the two expected codes before returning the table.
            /// </summary>
            public Hashtable toTable()
            {
                Hashtable retVal = new Hashtable();
                retVal.Add("challenge", challenge);
                retVal.Add("enteredCode", enteredCode);
                retVal.Add("sessionCode", sessionCode);
                retVal.Add("validCode", validCode);
                retVal.Add("prefix", prefix);
                return retVal;
            }
        }

        /// <summary>
        /// Holds the business core set by Initialize. It is used for database calls and for loading
        /// polls by ID.
        /// </summary>
        private BusinessCore _Core = null;
        /// <summary>
        /// Holds the shop infrastructure, set by Initialize or the four-argument constructor. It
        /// gives access to configuration, the page cache, text values and the session.
        /// </summary>
        private InShopModuleInfrastructure _Infrastructure = null;
    }
}
