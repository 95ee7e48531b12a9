/*
 * Renders a range as two text inputs, each in its own div with a label, inside an outer div. It
 * also emits client script that steps values with the arrow keys and normalises them when the form
 * is submitted. CreateChildControls builds and lays out the children. RenderContents then resolves
 * the enclosing form and writes, in order, the shared script, the child markup, a per-instance
 * registration script and hidden min/max fields. Flags in the shop manager's PageCache guard the
 * shared script and each form's hook. The client script pairs the inputs by an id stem plus _from
 * or _to.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// The outer element is a div (see TagKey), and its children are created on demand through
	/// EnsureChildControls.
	/// </summary>
	public class RangeTextBox : CompositeControl
	{

		//paramteres used in UC // list of parameter names of control
		private InShopModuleParametersTable _parameters;
		
		//composite containing all controls from both sides
		private HtmlGenericControl _fromContainer;
		/// <summary>
		/// Each container is a div holding one label followed by one input; SetupStyles decides
		/// whether the two sit side by side.
		/// </summary>
		private HtmlGenericControl _toContainer;

		//inputs
		private BasicTextBox _fromTextBox;
		private BasicTextBox _toTextBox;

		//labels
		private Label _lbFromText;
		private Label _lbToText;

		//hidden field with operatr (AND / OR)
		private Hidden _hfOperator;
		
		/// <summary>
		/// This is the nearest enclosing HtmlForm or Form, found at render time. When it is null,
		/// the script hooks submit on window instead of on a form.
		/// </summary>
		private Control parentForm;
		/// <summary>
		/// Name sets the posted field names (Name_from, Name_to, Name_min, Name_max), independently
		/// of ID, which sets the element ids.
		/// </summary>
		public string Name { get; set; }
		public string ValueFrom { get; set; }
		public string ValueTo { get; set; }
		/// <summary>
		/// When true, inputs that are still empty after ValueFrom and ValueTo are applied get
		/// MinValue and MaxValue.
		/// </summary>
		public bool ShowMinMax { get; set; }
		/// <summary>
		/// Suppresses the emitted script blocks and the onkeyup handlers; the OnChange attribute
		/// and the hidden min/max fields are still written.
		/// </summary>
		public bool NoScript { get; set; }

		/// <summary>
		/// The bounds are kept as strings. valueToJS turns them into JS numbers when they parse,
		/// into quoted strings otherwise, and into null when empty.
		/// </summary>
		public string MinValue { get; set; }
		public string MaxValue { get; set; }

		/// <summary>
		/// OnChange is attached verbatim to both inputs. OnKeyUp is appended after the built-in key
		/// handler and is dropped entirely when NoScript is set.
		/// </summary>
		public string OnChange { get; set; }
		public string OnKeyUp { get; set; }

		private ShopManager.ShopManager _SM;
		/// <summary>
		/// Holds the parent form's ClientID and keys the per-form flag. It stays null when no form
		/// is found, so the key is then the bare prefix.
		/// </summary>
		private string _formId;

		private const string CJSINSERTED = "RANGETEXTBOX-JSINSERTED";
		/// <summary>
		/// The per-form key gets the form id appended, e.g. form1 gives
		/// RANGETEXTBOX-JSFORFORMINSERTED followed by form1, so each form has its own flag.
		/// </summary>
		private const string CJSFORFORMINSERTED = "RANGETEXTBOX-JSFORFORMINSERTED";

		/// <summary>
		/// Resolves the shop manager from this control, whereas the other constructor takes one
		/// from the caller. Both set the default "to" label to an en dash.
		/// </summary>
		public RangeTextBox()
		{
			_toLabelText = "–";
			_SM = LoadShopManager();
		}

		public RangeTextBox(ShopManager.ShopManager shopManager)
		{
			_toLabelText = "–";
			_SM = shopManager;
		}

		
		/// <summary>
		/// Creation must precede layout: InitializeComponents builds and configures the children,
		/// and CreateLayout adds them to the tree and assigns ids and names.
		/// </summary>
		protected override void CreateChildControls()
		{
			InitializeComponents();
			CreateLayout();
			base.CreateChildControls();
		}



		protected void DoProcessTag()
		{
			try
			{
				
			}
			catch (Exception exc)
			{
				_SM.SetLastError(exc);
			}
		}

		/// <summary>
		/// The order matters. The form is resolved first because both script writers depend on
		/// parentForm and _formId. The shared functions come before the inputs, and the
		/// registration call comes after them because it looks the inputs up by id.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			EnsureChildControls();
			parentForm = GetParentForm();
			if (parentForm != null)
				_formId = parentForm.ClientID;
			if (!NoScript)
				writeJSFunctions(writer);
			base.RenderContents(writer);
			if (!NoScript)
				writeAfterScript(writer);
			writeHiddenMinMaxFields(writer);
		}

		/// <summary>
		/// A missing entry or a non-bool value in PageCache counts as false.
		/// </summary>
		internal bool JSFunctionsInserted
		{
			get
			{
				object res = _SM.PageCache[CJSINSERTED];
				if (res == null)
					return false;
				if (res is bool)
					return (bool)res;
				return false;
			}
			set
			{
				_SM.PageCache[CJSINSERTED] = value;
			}
		}

		internal bool JSForFormInserted
		{
			get
			{
				object res = _SM.PageCache[CJSFORFORMINSERTED + _formId];
				if (res == null)
					return false;
				if (res is bool)
					return (bool)res;
				return false;
			}
			set
			{
				_SM.PageCache[CJSFORFORMINSERTED + _formId] = value;
			}
		}

		/// <summary>
		/// Emits the shared client library and the first form hook in one script element, then sets
		/// the flag so later instances write only their registration call.
		/// </summary>
		private void writeJSFunctions(HtmlTextWriter writer)
		{
			if (JSFunctionsInserted)
				return;
			writer.WriteBeginTag("script");
			writer.WriteAttribute("type", "text/javascript");
			writer.WriteAttribute("language", "javascript");
			writer.WriteLine(">");
			// Generated keyup handler. It strips _from or _to from the sender id to find the
			// partner input, reads that input's value as a number, and acts only on the Up (38)
			// and Down (40) arrow keys.
			writer.WriteLine("function rangeHandleKey( sender, event, isFrom, minValue, maxValue){ ");
			writer.WriteLine("	var id = sender.id; ");
			writer.WriteLine("	var otherValue; ");
			writer.WriteLine("	var otherInput; ");
			writer.WriteLine("	if (endsWith(id, \"_from\"))  ");
			writer.WriteLine("		  id = id.substr(0, id.length-5); ");
			writer.WriteLine("	if (endsWith(id, \"_to\"))  ");
			writer.WriteLine("		  id = id.substr(0, id.length-3); ");
			writer.WriteLine("	if (isFrom) ");
			writer.WriteLine("		   otherInput = document.getElementById(id+'_to');  ");
			writer.WriteLine("	else   ");
			writer.WriteLine("		   otherInput = document.getElementById(id+'_from');  ");
			writer.WriteLine("	if (otherInput) otherValue = otherInput.value;  ");
			writer.WriteLine("	otherValue = Number(otherValue);  ");
			writer.WriteLine("	  ");
			writer.WriteLine("	  ");
			writer.WriteLine("	if (event.keyCode == 38) rangeHandleArrowKey(sender, true, isFrom, minValue, maxValue, otherValue); ");
			writer.WriteLine("	if (event.keyCode == 40) rangeHandleArrowKey(sender, false, isFrom, minValue, maxValue, otherValue); ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			// Steps the value by one and clamps it, using the partner value to narrow the bound on
			// its side. For example, with from=6, to=6 and max 10, pressing Up gives 7, which is
			// clamped to 6. An empty input jumps to the min (from side) or the max (to side). Zero
			// or null bounds and partner values are skipped because the checks test truthiness.
			writer.WriteLine("function rangeHandleArrowKey( sender, up, isFrom, minValue, maxValue, otherValue) ");
			writer.WriteLine("{ ");
			writer.WriteLine("	if (otherValue && otherValue != NaN){ ");
			writer.WriteLine("		if (isFrom) maxValue = Math.min(maxValue, otherValue); ");
			writer.WriteLine("		else minValue = Math.max(minValue, otherValue); ");
			writer.WriteLine("	}");
			writer.WriteLine("	  var value = sender.value;");
			writer.WriteLine("	 if (value && value != '')");
			writer.WriteLine("	 {");
			writer.WriteLine("		  var numValue = parseFloat(value); ");
			writer.WriteLine("		  if (Number(numValue) != NaN) ");
			writer.WriteLine("		  { ");
			writer.WriteLine("			   if (up)");
			writer.WriteLine("				    numValue++; ");
			writer.WriteLine("			   else");
			writer.WriteLine("				    numValue--; ");
			writer.WriteLine("			   if (maxValue) numValue = checkMaxValue(numValue, maxValue); ");
			writer.WriteLine("			   if (minValue) numValue = checkMinValue(numValue, minValue); ");
			writer.WriteLine("			   sender.value = numValue; ");
			writer.WriteLine("		 }");
			writer.WriteLine("	 }");
			writer.WriteLine("	 else ");
			writer.WriteLine("	 { ");
			writer.WriteLine("		   if (isFrom) sender.value= minValue; ");
			writer.WriteLine("		   if (!isFrom) sender.value= maxValue; ");
			writer.WriteLine("	 } ");
			writer.WriteLine("");
			writer.WriteLine("} ");
			writer.WriteLine("function checkMinValue( value, minValue){ ");
			writer.WriteLine("	if (value < minValue) ");
			writer.WriteLine("	     return minValue; ");
			writer.WriteLine("	else ");
			writer.WriteLine("	     return value; ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			writer.WriteLine("function checkMaxValue( value, maxValue){ ");
			writer.WriteLine("	if (value > maxValue) ");
			writer.WriteLine("	     return maxValue; ");
			writer.WriteLine("	else ");
			writer.WriteLine("	     return value; ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			writer.WriteLine("function startsWith(str, prefix) { ");
			writer.WriteLine("   return str.lastIndexOf(prefix, 0) == 0;  ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			writer.WriteLine("function endsWith(str, suffix) { ");
			writer.WriteLine("   return str.indexOf(suffix, str.length - suffix.length) != -1; ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			// Submit-time normalisation. A "from" value at or below the minimum is cleared, and
			// one above the maximum is lowered to it. A "to" value at or above the maximum is
			// cleared, and one below the minimum is raised to it. If "to" still ends below "from",
			// the two are swapped. Example with min 0 and max 100: from 150 and to 20 first become
			// from 100, then the swap gives from 20 and to 100.
			writer.WriteLine("function rangeClearMinMax(inputFrom, inputTo, minValue, maxValue) { ");
			writer.WriteLine("   //obsahuji-li vstupni prvky minimalni nebo maximalni hodnoty nebo jsou mimo rozsah, tak je vyprazdnim  ");
			writer.WriteLine("   var numMinValue = Number(minValue);");
			writer.WriteLine("   var numMaxValue = Number(maxValue);");
			writer.WriteLine("   if (numMinValue == NaN) numMinValue = parseFloat(minValue);  ");
			writer.WriteLine("   if (numMaxValue == NaN) numMaxValue = parseFloat(maxValue);  ");
			writer.WriteLine("   var toValue = parseFloat(inputTo.value);  ");
			writer.WriteLine("   var fromValue = parseFloat(inputFrom.value);  ");
			writer.WriteLine("   if(inputFrom.value && inputFrom.value != ''){  ");
			writer.WriteLine("      if (numMinValue != NaN && (fromValue == NaN || fromValue<=numMinValue)){  ");
			writer.WriteLine("          inputFrom.value = '';  ");
			writer.WriteLine("          fromValue = NaN;  ");
			writer.WriteLine("      }  ");
			writer.WriteLine("      var maxTo = (maxValue == null || maxValue === '') ? NaN : numMaxValue;  ");
			writer.WriteLine("      if (!isNaN(maxTo) && !isNaN(fromValue) && (fromValue > maxTo)){  ");
			writer.WriteLine("          inputFrom.value = maxTo;  ");
			writer.WriteLine("          fromValue = maxTo;  ");
			writer.WriteLine("      } ");
			writer.WriteLine("   } ");
			writer.WriteLine("   if(inputTo.value && inputTo.value != ''){  ");
			writer.WriteLine("      if (maxValue != null && maxValue !== '' && !isNaN(numMaxValue) && (isNaN(toValue) || toValue>=numMaxValue)){  ");
			writer.WriteLine("          inputTo.value = '';  ");
			writer.WriteLine("          toValue = NaN;  ");
			writer.WriteLine("      }");
			writer.WriteLine("      var minFrom = numMinValue;  ");
			writer.WriteLine("      if (!isNaN(minFrom) && !isNaN(toValue) && (toValue < minFrom)){  ");
			writer.WriteLine("          inputTo.value = minFrom;  ");
			writer.WriteLine("          toValue = minFrom;  ");
			writer.WriteLine("      }  ");
			writer.WriteLine("      if(fromValue != NaN && toValue != NaN && toValue < fromValue){  ");
			writer.WriteLine("          inputFrom.value = toValue; ");
			writer.WriteLine("          inputTo.value = fromValue; ");
			writer.WriteLine("      } ");
			writer.WriteLine("   } ");
			writer.WriteLine("   ");
			writer.WriteLine("   return true; ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			// Stores the bounds as extra properties on the two inputs and appends the stem to the
			// form's rangeControls list. The list must already exist, which the form hook
			// guarantees.
			writer.WriteLine("function rangeRegisterControl(id, minValue, maxValue) { ");
			writer.WriteLine("   //register range control for checking on submit against min/max values");
			writer.WriteLine("   var inputFrom = document.getElementById(id+'_from');");
			writer.WriteLine("   var inputTo = document.getElementById(id+'_to');");
			writer.WriteLine("   inputFrom.MinValue = minValue;");
			writer.WriteLine("   inputTo.MaxValue = maxValue;");
			writer.WriteLine("   var form = inputFrom.form;");
			writer.WriteLine("   form.rangeControls[form.lastRangeControl] = id; ");
			writer.WriteLine("   form.lastRangeControl++; ");
			writer.WriteLine("} ");
			writer.WriteLine("");
			// Runs rangeClearMinMax for every stem registered on the form, using the bounds stored
			// on its inputs.
			writer.WriteLine("function checkRangeControls(form){ ");
			writer.WriteLine("   for(var i = 0; i < form.rangeControls.length; i++){");
			writer.WriteLine("      var id = form.rangeControls[i]; ");
			writer.WriteLine("      var inputFrom = document.getElementById(id+'_from'); ");
			writer.WriteLine("      var inputTo = document.getElementById(id+'_to'); ");
			writer.WriteLine("      var minValue = inputFrom.MinValue;");
			writer.WriteLine("      var maxValue = inputTo.MaxValue;");
			writer.WriteLine("      rangeClearMinMax(inputFrom, inputTo, minValue, maxValue);");
			writer.WriteLine("      ");
			writer.WriteLine("   }");
			writer.WriteLine("} ");
			writeJSForForm(writer);
			writer.WriteEndTag("script");
			writer.WriteLine("");
			JSFunctionsInserted = true;
		}

		/// <summary>
		/// With a form, this attaches checkRangeControls to the form's submit event and creates the
		/// registration list only if it is absent, so registrations already on that form are kept.
		/// Without a form, it hooks submit on window, and because the flag is not set in that case,
		/// each instance writes the hook again.
		/// </summary>
		private void writeJSForForm(HtmlTextWriter writer)
		{
			if (parentForm != null)
			{
				writer.WriteLine(string.Format("var form = document.getElementById('{0}'); ", parentForm.ClientID));
				writer.WriteLine("if (form) form.addEventListener('submit', function(){checkRangeControls(form);}, false); ");
				writer.WriteLine("if (!form.rangeControls) {");
				writer.WriteLine("    form.rangeControls = new Array(); ");
				writer.WriteLine("    form.lastRangeControl = 0; ");
				writer.WriteLine("}");
				JSForFormInserted = true;
			}
			else
			{
				writer.WriteLine("window.addEventListener('submit', checkRangeControls, false); ");
			}
		}

		/// <summary>
		/// Walks up from Parent, or from _SM.CurrentControl when the control has no parent, until
		/// it reaches an HtmlForm or a Form. Returns null when it runs out of ancestors.
		/// </summary>
		private Control GetParentForm()
		{
			Control ctr = Parent;
			if (ctr == null)
			ctr = _SM.CurrentControl;
			while (ctr != null && !(ctr is HtmlForm) && !(ctr is Form))
			{
				ctr = ctr.Parent;
			}
			return ctr;
		}

		private void writeAfterScript(HtmlTextWriter writer)
		{
			writer.WriteLine("");
			writer.WriteBeginTag("script");
			writer.WriteAttribute("type", "text/javascript");
			writer.WriteAttribute("language", "javascript");
			writer.WriteLine(">");
			// The shared block only set the flag for the first instance's form. A control inside
			// another form finds its own flag unset, so it writes that form's hook here.
			if (!JSForFormInserted)
			{
				writeJSForForm(writer);
			}
			// For example, a from box whose ClientID is ctl00_price_from registers the stem
			// ctl00_price, which is the stem the client script rebuilds ids from.
			string id = getInputId(_fromTextBox.ClientID);
			writer.WriteLine(string.Format("rangeRegisterControl('{0}', {1}, {2}); ", id, valueToJS(MinValue), valueToJS(MaxValue)));
			writer.WriteEndTag("script");
			writer.WriteLine("");
		}

		/// <summary>
		/// Writes the bounds as hidden fields; with Name price they are price_min and price_max.
		/// Null bounds are skipped, an empty string still produces a field, and names and values
		/// are attribute-encoded.
		/// </summary>
		private void writeHiddenMinMaxFields(HtmlTextWriter writer)
		{
			writer.WriteLine("");
			if (MinValue != null)
				writer.WriteLine("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(string.Format("{0}_min", Name)) + "' value='" + HttpUtility.HtmlAttributeEncode(MinValue) + "'>");
			if (MaxValue != null)
				writer.WriteLine("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(string.Format("{0}_max", Name)) + "' value='" + HttpUtility.HtmlAttributeEncode(MaxValue) + "'>");

		}

		/// <summary>
		/// Removes a trailing _from (5 characters); any other value, including null, is returned
		/// unchanged.
		/// </summary>
		private string getInputId(string value)
		{
			if (value != null && value.EndsWith("_from"))
				return value.Substring(0, value.Length - 5);
			return value;
		}

		/// <summary>
		/// Builds fresh labels, inputs and containers. Explicit ValueFrom and ValueTo take
		/// priority; with ShowMinMax, for example, ValueFrom null and MinValue 10 leave the from
		/// box showing 10.
		/// </summary>
		private void InitializeComponents()
		{
			CheckParameters();
			_lbFromText = new Label();
			_lbToText = new Label();
			_fromTextBox = new BasicTextBox();
			_toTextBox = new BasicTextBox();
			if (ValueFrom != null)
				_fromTextBox.Value = ValueFrom;
			if (ValueTo != null)
				_toTextBox.Value = ValueTo;
			if (ShowMinMax)
			{
				if (string.IsNullOrEmpty(_fromTextBox.Value))
					_fromTextBox.Value = MinValue;
				if (string.IsNullOrEmpty(_toTextBox.Value))
					_toTextBox.Value = MaxValue;
			}
			if (!string.IsNullOrEmpty(OnChange))
			{
				_fromTextBox.Attributes.Add("onchange", OnChange);
				_toTextBox.Attributes.Add("onchange", OnChange);
			}
			string onKeyUpFrom = string.Empty;
			string onKeyUpTo = string.Empty;
			if (!NoScript)
			{
				// Passes the side flag and both bounds as JS literals. For example, MinValue 0 and
				// MaxValue 100 give rangeHandleKey(this, event, true, 0, 100); and OnKeyUp text is
				// concatenated directly after it.
				onKeyUpFrom = string.Format("rangeHandleKey(this, event, {0}, {1}, {2});", "true", valueToJS(MinValue), valueToJS(MaxValue));
				onKeyUpTo = string.Format("rangeHandleKey(this, event, {0}, {1}, {2});", "false", valueToJS(MinValue), valueToJS(MaxValue));
				if (!string.IsNullOrEmpty(OnKeyUp))
				{
					onKeyUpFrom += OnKeyUp;
					onKeyUpTo += OnKeyUp;
				}
			}
			// With NoScript both strings stay empty, so no onkeyup attribute is added.
			if (!string.IsNullOrEmpty(onKeyUpFrom))
			_fromTextBox.Attributes.Add("onkeyup", onKeyUpFrom);
		if (!string.IsNullOrEmpty(onKeyUpTo))
			_toTextBox.Attributes.Add("onkeyup", onKeyUpTo); 
		 
			_fromContainer = new HtmlGenericControl("div");
			_toContainer = new HtmlGenericControl("div");
		}

		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				return HtmlTextWriterTag.Div;
			}
		}

		/// <summary>
		/// Defaults to Horizontal through its backing field, which affects floating and the
		/// clearing div in SetupStyles.
		/// </summary>
		public RepeatDirection Direction
		{
			get
			{
				return _direction;
			}
			set
			{
				_direction = value;
			}
		}

		public string FromCssClass
		{
			get
			{
				return _fromCssClass;
			}
			set
			{
				_fromCssClass = value;
			}
		}

		public string ToCssClass
		{
			get
			{
				return _toCssClass;
			}
			set
			{
				_toCssClass = value;
			}
		}

		[Bindable(true), ParsingType(ParseType.String)]
		public String FromLabelText
		{
			get
			{
				return _fromLabelText;
			}
			set
			{
				_fromLabelText = value;
			}
		}

		/// <summary>
		/// Starts as an en dash, set by both constructors; CreateLayout copies it into the "to"
		/// label.
		/// </summary>
		[Bindable(true), ParsingType(ParseType.String)]
		public String ToLabelText
		{
			get
			{
				return _toLabelText;
			}
			set
			{
				_toLabelText = value;
			}
		}

		[ParsingType(ParseType.String)]
		public string Action
		{
			get
			{
				return _action;
			}
			set
			{
				_action = value;
			}
		}

		public InShopModuleParametersTable ActionParams
		{
			get
			{
				return _actionParams;
			}
			set
			{
				_actionParams = value;
			}
		}

		[Bindable(true), ParsingType(ParseType.String)]
		public string Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}

		#region UC parameters
		private string _fromLabelText;
		private string _toLabelText;
		private string _fromCssClass;
		private string _toCssClass;

		private string _action;
		private InShopModuleParametersTable _actionParams;
		private string _operator;
		private RepeatDirection _direction = RepeatDirection.Horizontal;
		#endregion

		private Quaretix.InShop.ShopManager.ShopManager LoadShopManager()
		{
			ShopManager.ShopManager SM = ShopManager.ShopManager.GetShopManagerForControl(this);
			return SM;
		}
		/// <summary>
		/// Fetches the tag parameters from the shop manager only once and keeps the cached table on
		/// later calls. It relies on _SM having been set by a constructor.
		/// </summary>
		public void CheckParameters()
		{
			if (_parameters == null) _parameters = _SM.GetTagParams(this);
		}

		/// <summary>
		/// Both inputs get a fixed 65px width and right-aligned text. A container CSS class
		/// replaces the default positioning; without one, horizontal layout floats the container
		/// left and vertical layout only left-aligns it.
		/// </summary>
		private void SetupStyles()
		{
			_fromTextBox.Style.Add(HtmlTextWriterStyle.Width, "65px");
			_toTextBox.Style.Add(HtmlTextWriterStyle.Width, "65px");
			_fromTextBox.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
			_toTextBox.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
			bool horizontal = Direction == RepeatDirection.Horizontal;
			if (string.IsNullOrEmpty(_fromCssClass))
			{
				if (horizontal)
					_fromContainer.Style.Add("float", "left");
				else
					_fromContainer.Style.Add(HtmlTextWriterStyle.TextAlign, "left");
			}
			else
				_fromContainer.Attributes["class"] = _fromCssClass;
			if (string.IsNullOrEmpty(_toCssClass))
			{
				if (horizontal)
					_toContainer.Style.Add("float", "left");
				else
					_toContainer.Style.Add(HtmlTextWriterStyle.TextAlign, "left");
			}
			else
				_toContainer.Attributes["class"] = _toCssClass;
			// This is appended after both containers, because SetupStyles runs at the end of
			// CreateLayout, so it clears the floats for any content that follows.
			if (horizontal)
			{
				HtmlGenericControl clearAll = new HtmlGenericControl("div");
				clearAll.Style.Add("clear", "both");
				Controls.Add(clearAll);
			}
		}

		/// <summary>
		/// Turns a string into a JS literal. Null or empty becomes null. A parseable number is
		/// formatted with at most two decimals and any comma replaced by a dot, because both
		/// TryParse and ToString use the current culture; for example 3,14159 in a comma culture
		/// gives 3.14. Anything else becomes a double-quoted, escaped JS string.
		/// </summary>
		private string valueToJS(string value)
		{
			if (string.IsNullOrEmpty(value))
				return "null";
			double number = 0;
			if (double.TryParse(value, out number))
			{
				return number.ToString("##########0.##").Replace(',', '.');
			}
			return HttpUtility.JavaScriptStringEncode(value, true);
		}

		/// <summary>
		/// Adds the containers to Controls and then fills each with its label and input. ID sets
		/// the input ids ID_from and ID_to, and a null ID yields _from and _to.
		/// </summary>
		private void CreateLayout()
		{		
			Controls.Add(_fromContainer);
			Controls.Add(_toContainer);
			_lbFromText.Text = _fromLabelText;
			_lbToText.Text = _toLabelText;
			_fromContainer.Controls.Add(_lbFromText);
			_fromContainer.Controls.Add(_fromTextBox);
			_toContainer.Controls.Add(_lbToText);
			_toContainer.Controls.Add(_toTextBox);
			_fromTextBox.ID = string.Format("{0}_{1}", ID, "from");
			_toTextBox.ID = string.Format("{0}_{1}", ID, "to");
			_fromTextBox.Name = string.Format("{0}_from", Name);
			_toTextBox.Name = string.Format("{0}_to", Name);
			// Runs last because it appends the clearing div after the two containers already in
			// Controls.
			SetupStyles();
		}




	}
}
