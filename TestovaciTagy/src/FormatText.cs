/*
 * Declares a text-formatting tag provider holding the value and nine settings as plain properties.
 * Value, TypeFormat, Count and ClearHtml take part in parsing, with the last three marked for
 * integer parsing. Etc, EtcLink, Padding, TextAlign and Side are marked NotParseable, so they are
 * flagged to stay out of that parsing.
 */
using System.ComponentModel;
using System.Web.UI;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:FormatText runat=server />")]
    public class FormatText : InShopBaseTagProvider, IPropertyListProvider
    {
        /// <summary>
        /// All string fields start as null and ClearHtml starts as false, so an unset attribute
        /// reads as null or false.
        /// </summary>
        private string _Value;
        private string _TypeFormat;
        private string _Count;
        private bool _ClearHtml;
        private string _Etc;
        private string _EtcLink;
        private string _Padding;
        private string _TextAlign;
        private string _Side;
       
        [Bindable(true)]
        [Category("Data")]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        /// <summary>
        /// TypeFormat and Count are strings even though they carry integer parsing, so any
        /// conversion to a number happens wherever they are consumed.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public string TypeFormat
        {
            get
            {
                return _TypeFormat;
            }
            set
            {
                _TypeFormat = value;
            }
        }

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public string Count
        {
            get
            {
                return _Count;
            }
            set
            {
                _Count = value;
            }
        }

        /// <summary>
        /// This flag is declared as bool but carries the integer ParsingType marker.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public bool ClearHtml
        {
            get { return _ClearHtml; }
            set { _ClearHtml = value; }
        }


        /// <summary>
        /// These five properties are marked NotParseable, so they are set apart from the parsed
        /// properties above.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public string Etc
        {
            get { return _Etc; }
            set { _Etc = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public string EtcLink
        {
            get { return _EtcLink; }
            set { _EtcLink = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public string Padding
        {
            get { return _Padding; }
            set { _Padding = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public string TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public string Side
        {
            get { return _Side; }
            set { _Side = value; }
        }
    }
}
