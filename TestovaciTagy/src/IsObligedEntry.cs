/*
 * Defines a tag control that outputs its Mark text when processing a tag named after its runtime
 * type yields a value converting to true. It has two paths. During page creation,
 * CreateChildControls fetches tag parameters from the shop manager itself; Precompile instead
 * receives a manager and a parameter table from its caller, syncs the table with the public
 * properties through reflection, and returns Mark or null. Both paths share the parameters and
 * shopManager fields, and CheckProperties fills them only while parameters is still null.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BL;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using XmlSetting;
    using GlobalConstants;

    [ToolboxData("<{0}:IsObligedEntry  runat=server />")]
    public class IsObligedEntry : InShopBaseTagProvider, IInShopPrecompilableTag
    {

        string _Mark;
        string _Config;
        ShopManager.ShopManager _SM;
        /// <summary>
        /// Set either by Precompile or from SM in CheckProperties. SM hands it to
        /// GetShopManagerForControl on its first lookup.
        /// </summary>
        IBaseShopManager shopManager;
        private InShopModuleParametersTable parameters;

        [Bindable(true)]
        [Category("Data")]

        [NotParseableAttribute(true)]
        public string Mark
        {
            get
            {
                return _Mark;
            }

            set
            {
                _Mark = value;
            }
        }

        [Bindable(true)]
        [Category("Data")]

        [NotParseableAttribute(true)]
        public string Config
        {
            get
            {
                return _Config;
            }

            set
            {
                _Config = value;
            }
        }

        /// <summary>
        /// Looks up the control's shop manager once and caches it, passing along any manager
        /// Precompile has already supplied.
        /// </summary>
        public override ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                    _SM = ShopManager.ShopManager.GetShopManagerForControl(this, shopManager);
                return _SM;
            }
        }

      

        protected override void CreateChildControls()
        {
            CheckProperties();
            // Convert.ToBoolean turns a null result into false and leaves Text as is. A string
            // result must read "True" or "False", and any other string throws FormatException.
            Boolean _Result = Convert.ToBoolean(DoProcessTag(this.GetType().Name, parameters));
            if (_Result == true)
                this.Text = Mark;
        }

        /// <summary>
        /// Reading SM here also caches _SM. After Precompile has stored a table, that table is
        /// reused unchanged.
        /// </summary>
        public void CheckProperties()
        {
            //intialize paremeters either no parameters are present or for precompiled tag
            if (parameters == null)
            {
                shopManager = this.SM;
                parameters = shopManager.GetTagParams(this);
            }
        }

    
        /// <summary>
        /// please provide special behaviour frame per specifik control
        /// AssignParams or Overide in descendant which should not be followed for particularity control usage.
        /// </summary>
        public void AssignParams()
        {
            Object value;
            Type _propertyType;
            // For each public property except Controls: if the table has an entry of that name,
            // the entry is converted to the property type and written to the property; if not, the
            // property's current value is converted and added to the table. Example: an entry
            // Mark="*" sets Mark to "*", while a missing Config entry gets Config's current value
            // added.
            var props = this.GetType().GetProperties();
            
            foreach (var field in props)
            {
                // A getter that throws surfaces from GetValue as TargetInvocationException, which
                // is caught so that only this property is skipped.
                try
                {
                    if (field.Name == "Controls") continue;
              
                    value = field.GetValue(this,null); ;
                    _propertyType = field.PropertyType;
                    // A Height or Width entry of 0 leaves that property unchanged. The casts
                    // expect those two entries to be boxed Int32 values.
                    if (parameters.Contains(field.Name))
                        //if header does not contain predefined value 
                        if 
                            ((field.Name == "Height" &&
                            (Int32)parameters[field.Name] == 0)
                             ||
                            (field.Name == "Width" &&
                            (Int32)parameters[field.Name] == 0)
                             )
                        {
                        }
                        else
                        shopManager.SetPropertyValue(this, field.Name, shopManager.ConvertToSystemType(parameters[field.Name], _propertyType));
                    else
                                parameters.Add(field.Name, shopManager.ConvertToSystemType(value, _propertyType));
                }
                catch (System.Reflection.TargetInvocationException) { }
            }
        }

        /// <summary>
        /// Stores the given manager and table first, because AssignParams reads both. A false or
        /// null result yields null, and so does any exception, including a failed Boolean
        /// conversion; only a true result returns Mark.
        /// </summary>
        public object Precompile(IBaseShopManager shopMan, InShopModuleParametersTable pars)
        {
            String _Result = null;
            shopManager = shopMan;
            parameters = pars;

            try
            {
                AssignParams();
                Boolean _ResultValue = Convert.ToBoolean(DoProcessTag(this.GetType().Name, parameters));
                if (_ResultValue == true)
                    _Result = Mark;
            }
            catch { }
            return _Result;
        }


    }
}
