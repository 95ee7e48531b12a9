/*
 * An HTML text input that can attach a postback action to its change event and flag itself as
 * edited. At render time it builds the onchange postback reference from Action and ActionParams.
 * It then compares Value with DefaultText: when they differ and MarkChanged is on, the CSS class
 * gains "modified" and the original text is emitted as data-defaultvalue. UniqueID is the bare ID.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
	public class BasicTextBox : HtmlInputText
	{
		public override string UniqueID
		{
			get { return this.ID; }
		}

		private string _name = "";
		private string _CssClass = string.Empty;
		private string _Action = string.Empty;
		private string _ActionParams = string.Empty;
		private string _defaultText;
		private string _disabled;
		/// <summary>
		/// _markChanged is the parsed flag, while _sMarkChanged keeps the raw string so a subclass
		/// can tell whether MarkChanged was ever set.
		/// </summary>
		protected bool _markChanged = false;
		protected string _sMarkChanged = string.Empty;

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Data")]
		[ParsingType(ParseType.StringCallTemplate)]
		public override string Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				base.Value = value;
			}
		}

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue("")]
		[ParsingType(ParseType.String)]
		public string DefaultText
		{
			get
			{
				return _defaultText;
			}
			set
			{
				_defaultText = value;
			}
		}

		
		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Data")]
		[System.ComponentModel.DefaultValue("")]
		[ParsingType(ParseType.CommandTag)]
		public override string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearence")]
		[ParsingType(ParseType.CommandTag)]
		public string CssClass
		{
			get { return _CssClass; }
			set { _CssClass = value; }
		}

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearance")]
		[ParsingType(ParseType.CommandTag)]
		public string Action
		{
			get { return _Action; }
			set { _Action = value; }
		}

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearance")]
		[ParsingType(ParseType.CommandTag)]
		public string ActionParams
		{
			get { return _ActionParams; }
			set { _ActionParams = value; }
		}

		
		public string IsDisabled
		{
			get { return _disabled; }
			// Unlike BasicCheckBox.Enabled, this is not inverted: "true" disables the input.
			// Unparseable text is stored but ignored.
			set { _disabled = value; bool flag; if (bool.TryParse(value, out flag)) Disabled = flag; }
		}

		public string MarkChanged
		{
			set { _sMarkChanged = value; _markChanged = StaticFunctions.BoolFromString(value, false); }
			// The getter returns the parsed flag as "True" or "False", not the string that was
			// set.
			get { return _markChanged.ToString(); }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (_Action != string.Empty)
			{
				// ActionParams is overwritten with the combined string, so Action "save" with
				// ActionParams "id=5" gives "Action=save;id=5".
				_ActionParams = string.IsNullOrEmpty(_ActionParams) ? "Action=" + _Action : "Action=" + _Action + ";" + _ActionParams;
				this.Attributes.Add("onchange", Page.ClientScript.GetPostBackEventReference(this, _ActionParams));
			}

			

			// An explicit CssClass wins. Otherwise any class attribute already on the control is
			// reused, so "modified" is appended to it instead of replacing it.
			string css_class = _CssClass;
			if (string.IsNullOrEmpty(css_class))
			{
				css_class = GetAttribute("class");
			}
			// Null and empty count as equal, so a box with no DefaultText and an empty Value is
			// not treated as modified.
			bool modified = !isStringEqual(DefaultText, Value);
			bool mark_changed = false;
			if (modified && StaticFunctions.ConvertToBool(MarkChanged, false))
			{
				if (!string.IsNullOrEmpty(css_class))
					css_class += " ";
				css_class += "modified";
				mark_changed = true;
			}
			if (!string.IsNullOrEmpty(css_class))
			{
				this.Attributes.Add("class", css_class);
			}
			if (mark_changed)
				this.Attributes.Add("data-defaultvalue", DefaultText);

			base.Render(writer);
		}

		/// <summary>
		/// Null is treated as empty, then culture-sensitive, case-sensitive string.Compare is used,
		/// so "Abc" and "abc" differ.
		/// </summary>
		private bool isStringEqual(string s1, string s2)
		{
			if (s1 == null)
				s1 = string.Empty;
			if (s2 == null)
				s2 = string.Empty;
			return (string.Compare(s1, s2) == 0);
		}
	}
}
