/*
 * Plugs web administration into the shop as a module that handles one action and advertises grid
 * tags. Initialize must run first, because the action path and the anonymous check read the stored
 * infrastructure. For the WebAdmin action, ProcessAction sends anonymous users and users outside
 * the administrator and reseller roles to a login layout. Everyone else gets a main bar template
 * chosen from the SubAction parameter by getMainBarFile, which maps known subactions to admin
 * pages and hands unknown ones to the base shop manager, possibly following a nextsubaction or a
 * redirect. Tag processing answers only DrawDataGridView.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Desktop;
using Quaretix.InShop.Misc;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.WebAdmin
{
    public class WebAdmin : IInShopModule, IInShopModuleActionProcessor, IInShopModuleTagProcessor
    {
        private static StringBuilder myStringBuilder = new StringBuilder();
        private static StringWriter myStringWriter = new StringWriter(myStringBuilder);
        private static HtmlTextWriter myHtmlTextWriter = new HtmlTextWriter(myStringWriter);


        /// <summary>
        /// True when the session's account ID equals the anonymous account's ID.
        /// </summary>
        private bool IsAnonymousAccount()
        {
            return _Infrastructure.BusinessCore.GetAnonymousAccount().IDAccount == _Infrastructure.BusinessCore.UserSession.IDAccount;
        }

        #region IInShopModuleActionProcessor Members

        /// <summary>
        /// No page identifiers are supported, so the list is empty.
        /// </summary>
        List<InshopModulePageIdentifierInfo> IInShopModuleActionProcessor.GetSupportedPageIdentifiers()
        {
            List<InshopModulePageIdentifierInfo> myList = new List<InshopModulePageIdentifierInfo>();
            return myList;
        }

        /// <summary>
        /// Advertises a single action, WebAdmin, with one SubAction parameter.
        /// </summary>
        List<InShopModuleActionInfo> IInShopModuleActionProcessor.GetSupportedActions()
        {
            List<InShopModuleActionInfo> myList = new List<InShopModuleActionInfo>();
            InShopModuleActionInfo moduleInfo = new InShopModuleActionInfo("WebAdmin", "Webová administrace");
            moduleInfo.ActionParameters.Add(new InShopModuleActionInfoParam("SubAction", "Popisuje subakci, tj. co se bude administrovat", string.Empty, false));
            myList.Add(moduleInfo);

            return myList;
        }

        /// <summary>
        /// Resolves the subaction, compared in lower case, to a main bar template path, or to a URL
        /// when Redirect comes back true. Unknown subactions run through the base shop manager. On
        /// success, a nextsubaction parameter naming a different subaction is resolved in its
        /// place; otherwise the manager's redirect URL or main bar template is used, or an empty
        /// string when it gives neither. On failure, its main bar template is used if present, else
        /// the last main template.
        /// </summary>
        private string getMainBarFile(string subaction, InShopModuleParametersTable parameters, out bool Redirect)
        {
            Redirect = false;

            string mainBarFile = "~/admin/pages/MainPage.ascx";

            switch (subaction.ToLower())
            {
                case "enquirylist":
                    mainBarFile = "~/admin/pages/EnquiryList.ascx";
                    break;
                case "enquirydetail":
                    mainBarFile = "~/admin/pages/EnquiryDetail.ascx";
                    break;
                case "newslist":
                    mainBarFile = "~/admin/pages/NewsList.ascx";
                    break;
                case "discussionlist":
                    mainBarFile = "~/admin/pages/DiscussionList.ascx";
                    break;
                case "testeditor":
                    mainBarFile = "~/admin/pages/sample02.ascx";
                    break;
                case "partnerslist":
                    mainBarFile = "~/admin/pages/PartnersList.ascx";
                    break;
                default:
                    InShopModuleActionProcessorResult processResult = _Infrastructure.BaseShopManager.ProcessAction(subaction, parameters);
                    if (processResult.Result)
                    {
                        // Example: subaction "saveitem" with nextsubaction "newslist" runs the
                        // save action, then resolves "newslist" to NewsList.ascx. The inequality
                        // check stops the method from calling itself again for the same subaction.
                        string nextSubAction = (string)parameters.GetValue("nextsubaction", typeof(string), string.Empty);
                        if (!string.IsNullOrEmpty(nextSubAction) && !string.Equals(nextSubAction, subaction, StringComparison.OrdinalIgnoreCase))
                        {
                            mainBarFile = getMainBarFile(nextSubAction, parameters, out Redirect);
                            return mainBarFile;
                        }
                        else
                        {
                            if (processResult.Redirected)
                            {
                                Redirect = true;
                                mainBarFile = processResult.RedirectUrl;
                            }
                            else
                            {
                                if (processResult.TemplatesPath != null && processResult.TemplatesPath.Contains("mainbar"))
                                {
                                    mainBarFile = (string)processResult.TemplatesPath["mainbar"];
                                }
                                else
                                {
                                    mainBarFile = string.Empty;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (processResult.TemplatesPath != null && processResult.TemplatesPath.Contains(GlobalConstants.TemplatePosition.MainBar.ToString().ToLower()))
                        {
                            mainBarFile = (string)processResult.TemplatesPath["mainbar"];
                        }
                        else
                        {
                            mainBarFile = _Infrastructure.BaseShopManager.LastMainTemplate;
                        }
                    }
                    break;
            }
            return mainBarFile;
        }

        /// <summary>
        /// Handles only the WebAdmin action name, case-insensitively; any other name returns Result
        /// false with "error" as the main bar.
        /// </summary>
        InShopModuleActionProcessorResult IInShopModuleActionProcessor.ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult myInfo = new InShopModuleActionProcessorResult();

            int IDRole = _Infrastructure.BusinessCore.UserSession.UserAccount.IDRole;
            bool needRedirect = false;
            if (actionName.ToLower() == "webadmin")
            {
                // Because && binds tighter than ||, this reads: anonymous, or a role that is
                // neither Administrator nor Reseller.
                if (IsAnonymousAccount() || (IDRole != (int)EnumRole.Administrator) && !(IDRole == (int)EnumRole.Reseller))
                {
                    //	has to log in.
                    myInfo.Result = true;
                    myInfo.PageIdentifier = "statistics";
                    myInfo.TemplatesPath = new Hashtable();
                    myInfo.TemplatesPath.Add(GlobalConstants.TemplatePosition.Layout, "../admin/pages/Layout.ascx");
                    myInfo.TemplatesPath.Add(GlobalConstants.TemplatePosition.MainBar, "../admin/pages/login.ascx");
                    myInfo.TemplatesPath.Add(GlobalConstants.TemplatePosition.Header, "../admin/pages/Header.ascx");
                    myInfo.TemplatesPath.Add(GlobalConstants.TemplatePosition.LeftBar, "../admin/pages/LeftBar.ascx");
                    // The next action repeats WebAdmin with the same parameters. The login
                    // templates are keyed by TemplatePosition values, not by the lower-case
                    // strings used further down.
                    myInfo.NextAction = new InShopNextAction();
                    myInfo.NextAction.NextActionName = "WebAdmin";
                    myInfo.NextAction.Parameters = parameters;
                    return myInfo;
                }
                //	get file for main bar
                string mainBarFile = string.Empty;
                // A missing subaction, or "mainpage", goes straight to the main page without
                // consulting getMainBarFile.
                if (!parameters.IsAnyDefined("subaction", string.Empty) || parameters.GetValue("subaction", typeof(string), string.Empty).ToString().ToLower() == "mainpage")
                {
                    mainBarFile = "~/admin/pages/MainPage.ascx";
                }
                else
                {
                    string subaction = parameters.GetValue("SubAction", typeof(string), string.Empty).ToString();
                    mainBarFile = this.getMainBarFile(subaction, parameters, out needRedirect);
                }
                // A redirect sets only the URL; no templates are added in that case.
                if (needRedirect)
                {
                    myInfo.Redirected = true;
                    myInfo.RedirectUrl = mainBarFile;
                }
                else
                {
                    myInfo.PageIdentifier = "staticpage";
                    myInfo.TemplatesPath = new Hashtable();
                    myInfo.TemplatesPath.Add("layout", "~/admin/pages/Layout.ascx");
                    myInfo.TemplatesPath.Add("header", "~/admin/pages/Header.ascx");
                    myInfo.TemplatesPath.Add("leftbar", "~/admin/pages/LeftBar.ascx");
                    myInfo.TemplatesPath.Add("mainbar", mainBarFile);
                    myInfo.TemplatesPath.Add("footer", "~/admin/pages/Footer.ascx");
                }
                // Result is true here even when getMainBarFile returned an empty main bar path.
                myInfo.Result = true;
            }
            else
            {
                myInfo.PageIdentifier = "staticpage";
                myInfo.TemplatesPath = new Hashtable();
                myInfo.TemplatesPath.Add("mainbar", "error");
                myInfo.Result = false;
            }
            return myInfo;
        }
        #endregion 

        #region IInShopModuleTagProcessor Members



        public bool RegisterTagProcessor()
        {
            return true;
        }

        /// <summary>
        /// Only "drawdatagridview" is recognized, case-insensitively; any other tag name returns
        /// null.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object myObject = null;
            switch (tagName.ToLower())
            {
                case "drawdatagridview":
                    myObject = GetDataGridView(string.Empty, parameters);
                    break;
            }
            return myObject;
        }

        /// <summary>
        /// Same as the two-argument form, but passes the parent identity on to GetDataGridView.
        /// </summary>
        public object ProcessTag(string ParentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            object myObject = null;
            switch (tagName.ToLower())
            {
                case "drawdatagridview":
                    myObject = GetDataGridView(ParentIdentity, parameters);
                    break;
            }
            return myObject;
        }

        /// <summary>
        /// Returns a boxed false whatever the arguments.
        /// </summary>
        public object GetDataGridView(string ParentIdentity, InShopModuleParametersTable parameters)
        {
            return false;
        }

        #region Helping methods

        /// <summary>
        /// Renders the control through an HTML 3.2 writer into a new string writer and returns the
        /// markup.
        /// </summary>
        public static string RenderControlToString(Control c)
        {
            StringWriter tw = new StringWriter();
            HtmlTextWriter hw = new Html32TextWriter(tw);
            c.RenderControl(hw);
            return tw.ToString();
        }

        #endregion Helping methods

        /// <summary>
        /// DrawDataGridView takes one CollectionName parameter; DrawDataGridViewForEnquiry is
        /// declared with parent identity and no parameters.
        /// </summary>
        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> myList = new List<InShopModuleTagInfo>();
            InShopModuleTagInfo myProductsTagInfo = new InShopModuleTagInfo("DrawDataGridView", "Vrátí data grid view", InShopModuleTagType.Outputable, InShopModulePrecompilableType.Predefined);
            myProductsTagInfo.TagParameters.Add(new InShopModuleTagInfoParam("CollectionName", "Název kolekce", string.Empty, true));
            myList.Add(myProductsTagInfo);
            myProductsTagInfo = new InShopModuleTagInfo("DrawDataGridViewForEnquiry", "Vrátí data grid view pro ankety", InShopModuleTagType.OutputableWithParentIdentity, InShopModulePrecompilableType.Predefined);
            myList.Add(myProductsTagInfo);
            return myList;
        }



        #endregion IInShopModuleTagProcessor Members

        #region IInShopModule Members

        public string GetModuleName()
        {
            return "WebAdmin";
        }

        public string GetModuleDescription()
        {
            return "WebAdmin - administrace z webu";
        }

        public string GetAuthor()
        {
            return "Jan Svoboda";
        }

        public string GetCompany()
        {
            return "Quaretix a. s.";
        }

        public string GetCopyright()
        {
            return "© Quaretix a. s.";
        }

        /// <summary>
        /// Together with GetMinorVersion, this reports version 1.1.
        /// </summary>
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

        BusinessCore _Core = null;
        InShopModuleInfrastructure _Infrastructure = null;

        /// <summary>
        /// Stores the infrastructure and its business core, and always returns true.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;
            _Core = _Infrastructure.BusinessCore;
            return true;
        }

        #endregion IInShopModule Members

        #region IInShopModuleTagProcessor Members


        /// <summary>
        /// Interface calls reach this explicit implementation rather than the public
        /// RegisterTagProcessor; both return true.
        /// </summary>
        bool IInShopModuleTagProcessor.RegisterTagProcessor()
        {
            return true;
        }

        /// <summary>
        /// Neither GetCollection overload supplies a collection; both return null.
        /// </summary>
        IInShopCollection IInShopModuleTagProcessor.GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            return null;
        }

        IInShopCollection IInShopModuleTagProcessor.GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            return null;
        }

        #endregion IInShopModuleTagProcessor Members
    }
}
