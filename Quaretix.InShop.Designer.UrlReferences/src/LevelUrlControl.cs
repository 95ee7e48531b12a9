/*
 * A URL-reference control for levels. In standard page mode it adds a language-independent Daily
 * reference with the address "CATALOGUE" and loads its data. Its settings buttons open tag-control
 * forms in another module through the inter-module invoker.
 */
namespace Quaretix.InShop.Designer.UrlReferences
{
    using System;
    using System.Text;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.Modules;

    /// <summary>
    /// Control for Level URL
    /// </summary>
    public class LevelUrlControl : UrlReferenceControl
    {
        public LevelUrlControl(DesignerInfrastructure infrastructure, ISObjectBase isObjectBase) 
            : base(infrastructure, isObjectBase)
        {
        }

        protected override void SetStandardPageMode()
        {
            URLReference urlReference = ISObjectBase.ISObject.AddNewUrlReference();
            urlReference.LangInDependent = true;
            urlReference.ReferenceType = (short)URLReference.EnumUrlReferenceType.Daily;
            urlReference.URLAddress = "CATALOGUE";
            SetPageMode(urlReference.URLAddress);
            SetPageRange(true);
            // Loads data using the reference's file list and the root identity computed from the
            // new reference.
            this.GetData(urlReference.FileList, UrlReferenceControl.CreateIndentityRoot(urlReference), false);
        }

        protected override void UpdateVisibleComponents()
        {
            btnOwnPageSettingVisible = true;
            // Shows the own-page settings button and hides the page position.
            PagePositionVisible = false;
        }

        protected override void OnOwnPageSettingClick()
        {
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}"), "ShowTagControlForm", "Catalogue", "LevelStartPage", infrastructure.LanguageManager.GetString(2611));
        }

        protected override void ShowSettingWelcomePage()
        {
            // The two key and caption arrays are paired by index: each start-page key goes with
            // the localized string at the same position.
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}"), "ShowTagControlForm", "Catalogue", "LevelStandardStartPage", infrastructure.LanguageManager.GetString(2611), 
                new String[] { "LevelStandardStartPage", "LevelStartPage" }, new String[] { infrastructure.LanguageManager.GetString(2619), infrastructure.LanguageManager.GetString(2620) });
        }
    }
}
