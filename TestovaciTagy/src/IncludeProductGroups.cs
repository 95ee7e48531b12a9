/*
 * Chooses which component-selection template an IncludeTemplate loads. An explicit ChoosingMethod
 * decides TemplatePath, or, if none was set, the value the shop manager returns for the
 * GetComponentGroup tag does. The path is set before the base builds child controls.
 */
using System;
using System.Web.UI;
using Quaretix.InShop.InShopModule;
using System.Web;


namespace Quaretix.InShop.Modules {
    public class IncludeProductGroups : IncludeTemplate {
        [
            System.ComponentModel.Bindable(false),
            System.ComponentModel.Category("Data"),
            NotParseableAttribute(true)
        ]
        public int ChoosingMethod {
            get { return _ChoosingMethod; }
            set { _ChoosingMethod = value; }
        }
        
        protected override void CreateChildControls()
        {
            int opt = 0;
            // int.MinValue marks an unset attribute; any explicit value, including 0, bypasses the
            // lookup.
            if (_ChoosingMethod == int.MinValue)
            {
                InShopModuleParametersTable p = new InShopModuleParametersTable();
                p.Add("Property", "ChoosingMethod");
                
                object res = this.SM.ProcessTag("GetComponentGroup", p);
                // Convert.ToInt32 turns a null result into 0, which falls through to
                // ComponentSelect; a returned "2" gives VerticalComponentSelect.
                opt = Convert.ToInt32(res); 
            }
            else
                opt = _ChoosingMethod;
            switch (opt)
            {
                case 1:
                    {
                        this.TemplatePath = "HorizontalComponentSelect";
                        break;
                    }
                case 2:
                    {
                        this.TemplatePath = "VerticalComponentSelect";
                        break;
                    }
                default:
                    {
                        this.TemplatePath = "ComponentSelect";
                        break;
                    }
            }
            
            base.CreateChildControls();
        }

        private int _ChoosingMethod = int.MinValue;
    }
}
