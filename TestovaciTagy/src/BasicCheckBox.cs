/*
 * An HTML checkbox input whose name, default state and postback action are kept as plain strings
 * for tag parsing. The constructor gives each instance a fresh GUID as its ID. UniqueID returns
 * that ID as it stands, so it always has a value before any name is assigned. Enabled maps a
 * parseable boolean string onto the inherited Disabled flag, inverted.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.ComponentModel;

namespace Quaretix.InShop.Modules
{
	public class BasicCheckBox : HtmlInputCheckBox
	{
		private string _name;
		private string _defaultChecked = "false";
		private string _Action = string.Empty;
		private string _ActionParams = string.Empty;
		private string _Enabled = string.Empty;


		public BasicCheckBox()
		{
			ID = Guid.NewGuid().ToString(); //little patch for WebControl to avoid crash when call HtmlInputControl.UniqueID
		}

		/// <summary>
		/// UniqueID is the bare ID, without any naming-container prefix, so it changes whenever a
		/// subclass reassigns ID.
		/// </summary>
		public override string UniqueID
		{
			get { return this.ID; }
		}

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue("")]
		[ParsingType(ParseType.CommandTag)]
		public string DefaultChecked
		{
			get
			{
				return _defaultChecked;
			}
			set
			{
				_defaultChecked = value;
			}
		}

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearance")]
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
		[System.ComponentModel.Category("Data")]
		[ParsingType(ParseType.String)]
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

		public string Enabled
		{
			get { return _Enabled; }
			// Only text that bool.TryParse accepts changes Disabled. "false" disables the box and
			// "true" enables it. Anything else, such as "yes", is stored but leaves Disabled as it
			// was.
			set { _Enabled = value; bool flag = false; if (bool.TryParse(_Enabled, out flag)) Disabled = !flag; }
		}


	}
}
