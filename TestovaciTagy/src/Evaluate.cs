/*
 * Defines Evaluate, an EvaluateTagProvider preset with _boolResult false, and If, a subclass
 * preset with _boolResult true that turns the evaluated result into one of two strings. If
 * converts the tag result with Convert.ToBoolean, picks SuccessResult or AlternativeResult, and
 * hands the chosen string back to the base ProcessTagResult. Then and Else are second names for
 * the same two fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.InShopModule;
using System.ComponentModel;

namespace Quaretix.InShop.Modules
{
    [
    ToolboxData("<{0}:Evaluate runat=server></{0}:Evaluate>")
    ]
    public class Evaluate : EvaluateTagProvider
    {
        public Evaluate()
        {
            _boolResult = false;
        }
    }

    [
    ToolboxData("<{0}:Evaluate runat=server></{0}:Evaluate>")
    ]
    public class If : Evaluate
    {
        public If()
        {
            _boolResult = true;
        }

        private string _SuccessResult;
        
        [
            Category("Data"),
            Bindable(true),
            ParsingType(ParseType.CodedText)
        ]     
        public string SuccessResult
        {
            get
            {
                return _SuccessResult;
            }
            set
            {
                _SuccessResult = value;
            }
        }

        /// <summary>
        /// Alias of SuccessResult: both read and write _SuccessResult, so whichever is set last
        /// wins.
        /// </summary>
        public string Then
        {
            get
            {
                return _SuccessResult;
            }
            set
            {
                _SuccessResult = value;
            }
        }

        private string _AlternativeResult;
        
        [
            Category("Data"),
            Bindable(true),
            ParsingType(ParseType.CodedText)
        ]
        public string AlternativeResult
        {
            get
            {
                return _AlternativeResult;
            }
            set
            {
                _AlternativeResult = value;
            }
        }

        /// <summary>
        /// Alias of AlternativeResult, sharing _AlternativeResult.
        /// </summary>
        public string Else
        {
            get
            {
                return _AlternativeResult; 
            }
            set
            {
                _AlternativeResult = value; 
            }
        }

        protected override void ProcessTagResult(object tagResult)
        {
            string result = string.Empty;
            // Convert.ToBoolean maps null to false and accepts "true" or "false" in any letter
            // case, so "TRUE" selects SuccessResult; a string like "yes" throws FormatException.
            if (Convert.ToBoolean(tagResult))
                result = SuccessResult;
            else
                result = AlternativeResult;
            base.ProcessTagResult(result);
        }
    }

}
