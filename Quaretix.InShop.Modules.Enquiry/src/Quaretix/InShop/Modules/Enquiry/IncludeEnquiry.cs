/*
 * Template include tag for an enquiry. It sends its tag parameters to SM under the name
 * "includeenquiry". Only when that call returns true does it point the template path at "Enquiry",
 * and then it lets the base class build the child controls. Any other outcome leaves TemplatePath
 * as it was.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.Tags;
using System.Web;
using System.Web.UI;
using System.Security;
using System.Security.Cryptography;


namespace Quaretix.InShop.Modules.Enquiry
{
    [ToolboxData("<{0}:IncludeEnquiry runat=server />")]
    public class IncludeEnquiry : IncludeTemplate
    {
        /// <summary>
        /// Defaults to "0" when no ID is given.
        /// </summary>
        private string _ID = "0";
        private string _Mode = string.Empty;
        private string _SumVoice;
        private string _ShowResults;
        private string _AnswerSelectType;

        public string ID { get { return _ID; } set { _ID = value; } }
        public string Mode { get { return _Mode; } set { _Mode = value; } }

        public string SumVoice { get { return _SumVoice; } set { _SumVoice = value; } }
        public string ShowResults { get { return _ShowResults; } set { _ShowResults = value; } }

        public string AnswerSelectType { get { return _AnswerSelectType; } set { _AnswerSelectType = value; } }

        protected override void CreateChildControls()
        {
            InShopModuleParametersTable tables = SM.GetTagParams(this);
            object res = SM.ProcessTag("includeenquiry", tables);

            // A result that is not a bool, such as null, leaves TemplatePath unchanged, and so
            // does false.
            if ((res is bool) && ((bool)res == true))
            {
                TemplatePath = "Enquiry";
            }

            // Runs after TemplatePath is chosen, so the base build uses that path.
            base.CreateChildControls();
        }

    }
}
