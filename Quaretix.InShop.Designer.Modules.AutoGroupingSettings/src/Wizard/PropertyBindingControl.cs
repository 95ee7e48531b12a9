/*
 * A user control that edits a PropertyValueBinding: it shows the binding's values in its controls,
 * writes user changes back into the same binding object, and raises DataChanged. showValues fills
 * the controls from the binding under an event lock, so that setting checkboxes and combo indices
 * does not write back into the binding or raise DataChanged. Two ClickPopup instances share one
 * FieldValueControl; the label and button click handlers load it with the property-field or
 * value-field setting, and the matching Closed handler copies the edited setting back.
 * checkIsValid collects missing-data error keys into Err and colours the offending controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
	/// <summary>
	/// Control pro nastavení podmínky pro PropertyValueBinding.
	/// </summary>
	public partial class PropertyBindingControl : UserControl
	{
		Label lblSelectedProperty;
		Button btnSelectProperty;
		CheckBox chkMainCheck;
		/// <summary>
		/// Both popups use fieldValueControl1 as their content, so only one field setting is edited
		/// at a time; the click handlers decide which setting it holds.
		/// </summary>
		ClickPopup popupValueField;
		ClickPopup popupPropertyField;
		
		/// <summary>
		/// Never null after construction or after the PropertyBinding setter, so the handlers
		/// dereference it without checks.
		/// </summary>
		private PropertyValueBinding _propertyBinding;
		private string _caption;
		private List<string> _err;
		FieldValueControl fieldValueControl1;
		private ComboBox cbPropertySource;
		private ComboBox cbPropertyIdentType;
		private Label lblValue;
		private Label lblValueField;
		private CheckBox chkUseValueAsCode;
		private Button btnCodeTable;
		private Label lblPropertyField;
		private Button btnSelectValueField;
		private Button btnSelectPropertyField;
		private Label lblCaption;
		private Label lblBottomLine;
		private CheckBox chkCreateNewProperty;
		private Label lblPropertyIdentType;
		private CheckBox chkUseOnlyKnownValues;
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		public PropertyBindingControl()
		{
			InitializeComponent();
			// InitializeComponent must run first because the popups are wired to controls it
			// creates, and showValues at the end needs a binding to read.
			_propertyBinding = new PropertyValueBinding();
			popupValueField = new ClickPopup();
			popupValueField.MainControl = lblValueField;
			popupValueField.Button = btnSelectValueField;
			popupValueField.PopupControl = fieldValueControl1;
			popupValueField.Closed += popupValueField_Closed;
			
			popupPropertyField = new ClickPopup();
			popupPropertyField.MainControl = lblPropertyField;
			popupPropertyField.Button = btnSelectPropertyField;
			popupPropertyField.PopupControl = fieldValueControl1;
			popupPropertyField.Closed += popupPropertyField_Closed;
			showValues();
		}

		void popupPropertyField_Closed(object sender, EventArgs e)
		{
			// A cancelled popup leaves the binding untouched; only a confirmed close copies
			// fieldValueControl1.Setting back.
			if (!popupPropertyField.Cancelled) PropertyFieldChanged();
		}
		void popupValueField_Closed(object sender, EventArgs e)
		{
			if (!popupValueField.Cancelled) ValueFieldChanged();
		}

		/// <summary>
		/// Counter rather than flag, so nested lock/unlock pairs work: two locks need two unlocks
		/// before handlers write to the binding again.
		/// </summary>
		int _eventsLock = 0;
		
		/// <summary>
		///  Zamkne databindingové eventy - v případě načítání z databindingu tímto zabráním změnám.
		/// </summary>
		private void lockEvents()
		{
			_eventsLock++;
		}
		
		/// <summary>
		/// Odemkne databindingové eventy
		/// </summary>
		private void unlockEvents()
		{
			// Never goes below zero, so an extra unlock cannot make a later single lock
			// ineffective.
			if (_eventsLock > 0) _eventsLock--;
		}
		
		/// <summary>
		/// Zjistí, zda jsou databindingové eventy zamčeny.
		/// </summary>
		/// <returns></returns>
		private bool eventsLocked()
		{
			return _eventsLock > 0;
		}
		
		/// <summary>
		/// Uchovávaný PropertyValueBinding objekt
		/// </summary>
		[Browsable(false)]
		public PropertyValueBinding PropertyBinding
		{
			get{return _propertyBinding;}
			set
			{
				// A null value is replaced with a fresh binding, then the controls are refilled
				// from whichever binding is now held.
				_propertyBinding = value;
				if (_propertyBinding == null) _propertyBinding = new PropertyValueBinding();
				showValues();
			}
		}

		/// <summary>
		/// Je nastaveno při zatržení checkboxu nadpisu
		/// </summary>
		public bool IsChecked
		{
			get{return chkMainCheck.Checked;}
			set{chkMainCheck.Checked = value;}
		}

		/// <summary>
		/// Je nastaveno, pokud je viditelný checkbox.
		/// </summary>
		public bool MainCheckVisible
		{
			get {return chkMainCheck.Visible;} 
			set 
			{
				// The checkbox and the caption label sit at almost the same spot, so exactly one
				// of them is shown.
				chkMainCheck.Visible = value;
				lblCaption.Visible = !value;
			}
		}

		/// <summary>
		/// Nadpis
		/// </summary>
		public string Caption
		{
			get{return _caption;}
			set
			{
				_caption = value;
				lblCaption.Text = value;
				// Both controls get the text so the caption reads the same whichever of them
				// MainCheckVisible leaves visible.
				chkMainCheck.Text = value;
			}
		}
		
		/// <summary>
		/// Je viditelná spodní linka.
		/// </summary>
		public bool BottomLineVisible
		{
			get{return lblBottomLine.Visible;}
			set{lblBottomLine.Visible = value;}
		}

		private void showValues()
		{
			// Setting SelectedIndex and Checked below fires the change handlers; the lock makes
			// them only update enabled state and layout, not the binding or DataChanged.
			lockEvents();
			try
			{
				cbPropertySource.SelectedIndex = getPropertySourceIndex();
				cbPropertyIdentType.SelectedIndex = getPropertyIdentTypeIndex(PropertyBinding.PropertyDefinition.IdentType);
				
				// When the property is taken from a product field, the direct-selection label is
				// hidden, so it is left as it is.
				if (!PropertyBinding.PropertyDefinition.PropertyByProduct)
				{
					Property prop = getSelectedProperty();
					if (prop!=null)
					{
						lblSelectedProperty.Text = prop.Name;
						SetLabelFilled(lblSelectedProperty, true);
					}
					else
					{
						lblSelectedProperty.Text = getText("lblSelectedProperty.PropertyNotSelected", "(Vyberte vlastnost...)");
						SetLabelFilled(lblSelectedProperty, false);
					}
				}
				// Here fieldSetFilled is true when the field is not set, which is why it is
				// negated when passed to SetLabelFilled.
				bool fieldSetFilled = PropertyBinding.PropertyDefinition.PropertyByProductSetting == null || string.IsNullOrEmpty(PropertyBinding.PropertyDefinition.PropertyByProductSetting.ValueField);
				lblPropertyField.Text = getFieldDescription(PropertyBinding.PropertyDefinition.PropertyByProductSetting, getText("PropertyFieldNotSelected", "(Vyberte pole obsahující vlastnost...)"));
				SetLabelFilled(lblPropertyField, !fieldSetFilled);
				
				lblValueField.Text = getFieldDescription(PropertyBinding.PropertyValueField, getText("ValueFieldNotSelected", "(Vyberte pole obsahující hodnotu...)"));
				fieldSetFilled = PropertyBinding.PropertyValueField == null || string.IsNullOrEmpty(PropertyBinding.PropertyValueField.ValueField);
				SetLabelFilled(lblValueField, !fieldSetFilled);
				
				chkUseValueAsCode.Checked = PropertyBinding.UseValueAsCode;
				// The code table button and the known-values checkbox only make sense with the
				// translation table enabled, so they follow its checkbox.
				btnCodeTable.Enabled = chkUseValueAsCode.Checked;

				chkUseOnlyKnownValues.Checked = PropertyBinding.UseOnlyKnownValues;
				chkUseOnlyKnownValues.Enabled = chkUseValueAsCode.Checked;

				chkCreateNewProperty.Checked = PropertyBinding.PropertyDefinition.CreateMissingEnabled;
				// Called after the values are set because it reads cbPropertySource.SelectedIndex
				// to choose which controls to show.
				updatePropertyControlsVisibility();
			} finally {unlockEvents();}
		}

		/// <summary>
		/// Filled labels get regular black text and their normal background back, which clears the
		/// salmon colour checkIsValid may have set; unfilled ones get grey italic text and keep
		/// their current background.
		/// </summary>
		void SetLabelFilled(Control control, bool value)
		{
			if (value)
			{
				control.ForeColor = SystemColors.ControlText;
				control.Font = new Font(control.Font, FontStyle.Regular);
				if (control is Label) {control.BackColor = SystemColors.ButtonHighlight;}
			}
			else
			{
				control.ForeColor = SystemColors.GrayText;
				control.Font = new Font(control.Font, FontStyle.Italic);
			}
		}

		private Property getSelectedProperty()
		{
			// Returns null without a running infrastructure or when no ident is stored; otherwise
			// the ident, which btnSelectProperty_Click stores as the property's UniqueID, is
			// looked up through BusinessCore.
			if (InstanceInfo.Infrastructure == null || PropertyBinding == null || PropertyBinding.PropertyDefinition == null || string.IsNullOrEmpty(PropertyBinding.PropertyDefinition.PropertyIdent)) return null;
			Property prop = InstanceInfo.Infrastructure.BusinessCore.GetProperty(PropertyBinding.PropertyDefinition.PropertyIdent);
			return prop;
		}
		
		private int getPropertySourceIndex()
		{
			// Index order matches the cbPropertySource items: 0 for direct selection, 1 for the
			// main product, 2 for any other product type.
			if (!_propertyBinding.PropertyDefinition.PropertyByProduct) return 0;
			if (_propertyBinding.PropertyDefinition.ProductWithProperty == GroupingProductTypeEnum.Main) return 1;
			return 2;
		}

		/// <summary>
		/// Vyvolá událost DataChanged oznamující změnu hodnot v controlu.
		/// </summary>
		private void RaiseDataChanged()
		{
			// Suppressed while showValues is loading, so only user edits notify listeners.
			if (!eventsLocked())
			{
				if (DataChanged != null) DataChanged.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Událost, nastane, pokud se změní jakákoliv data v controlu.
		/// </summary>
		public event EventHandler DataChanged;

		private void btnSelectPropertyField_Click(object sender, EventArgs e)
		{
			// The Tag records which setting fieldValueControl1 now holds, for code that checks it
			// later.
			fieldValueControl1.Setting = _propertyBinding.PropertyDefinition.PropertyByProductSetting;
			fieldValueControl1.Tag = "Property";
		}

		private void btnSelectValueField_Click(object sender, EventArgs e)
		{
			fieldValueControl1.Setting = _propertyBinding.PropertyValueField;
			fieldValueControl1.Tag = "Value";
		}

		void FieldChanged(object sender, EventArgs e)
		{
			if (fieldValueControl1.Tag != null && (string)fieldValueControl1.Tag == "Property")
			{
				PropertyFieldChanged();
			}
			else if (fieldValueControl1.Tag != null && (string)fieldValueControl1.Tag == "Value")
				ValueFieldChanged();
			RaiseDataChanged();
		}
		
		void PropertyFieldChanged()
		{
			// The edited setting object is stored into the binding, then the label text and style
			// are rebuilt from it.
			_propertyBinding.PropertyDefinition.PropertyByProductSetting = fieldValueControl1.Setting;
			lblPropertyField.Text = getFieldDescription(_propertyBinding.PropertyDefinition.PropertyByProductSetting, getText("PropertyFieldNotSelected", "(Vyberte pole obsahující vlastnost...)"));
			bool fieldSetFilled = _propertyBinding.PropertyDefinition != null && _propertyBinding.PropertyDefinition.PropertyByProductSetting != null && !string.IsNullOrEmpty(_propertyBinding.PropertyDefinition.PropertyByProductSetting.ValueField);
			SetLabelFilled(lblPropertyField, fieldSetFilled);
		}

		void ValueFieldChanged()
		{
			_propertyBinding.PropertyValueField = fieldValueControl1.Setting;
			lblValueField.Text = getFieldDescription(_propertyBinding.PropertyValueField, getText("ValueFieldNotSelected", "(Vyberte pole obsahující hodnotu...)"));
			bool fieldSetFilled = _propertyBinding.PropertyValueField != null && !string.IsNullOrEmpty(_propertyBinding.PropertyValueField.ValueField);
			SetLabelFilled(lblValueField, fieldSetFilled);
		}
		
		private string getFieldCaption(string fieldName)
		{
			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
			{
				// Field captions come from the language manager under a shared prefix; with no
				// translation the raw field name is shown.
				string key = "AGSettingsWizard.ConditionsControl.Field." + fieldName;
				string caption = InstanceInfo.Infrastructure.LanguageManager.GetString(key);
				if (!string.IsNullOrEmpty(caption)) return caption;
			}
			return fieldName;
		}

		private string getFieldDescription(FieldValueSetting fieldSetting, string emptyText)
		{
			// An unset field shows the caller's placeholder text instead of a caption.
			if (fieldSetting == null || string.IsNullOrEmpty(fieldSetting.ValueField)) return emptyText;
			string result = fieldSetting.ValueField;
			string caption = getFieldCaption(result);
			if (fieldSetting.Partial)
			{
				string position = string.Empty;
				if (fieldSetting.ByRegEx)
				{
					position = "reg.výraz " + fieldSetting.RegEx;
					// Group 1 is implied and not printed; RegExGroup 3 appends " 3. skupina".
					if (fieldSetting.RegExGroup > 1) position += " " + fieldSetting.RegExGroup + ". skupina";
				}
				else
				{
					// Checked in order: fixed start with length, fixed start and end, length from
					// a non-fixed start, then a generic from-to range. For example Length 3 from
					// fixed position 2 gives "3 znaků počínaje 2. znakem".
					if (fieldSetting.StartingPosition.positionType == PositionTypeEnum.Fixed && fieldSetting.ByLength)
					{
						position = string.Format("{0} znaků počínaje {1}. znakem", fieldSetting.Length, fieldSetting.StartingPosition.fixedPosition);
					}
					else if (fieldSetting.StartingPosition.positionType == PositionTypeEnum.Fixed && fieldSetting.EndingPosition.positionType == PositionTypeEnum.Fixed)
					{
						// 1.-4 znak case
						position = string.Format("{0}.-{1}. znak", fieldSetting.StartingPosition.fixedPosition, fieldSetting.EndingPosition.fixedPosition);
					}
					else if (fieldSetting.ByLength)
					{
						position = string.Format("{0} znaků od ", fieldSetting.Length);
						position += getPositionDescription(fieldSetting.StartingPosition, false);
					}
					else
					{
						position = "od ";
						position += getPositionDescription(fieldSetting.StartingPosition, false);
						position += " do " + getPositionDescription(fieldSetting.EndingPosition, true);
					}
				}
				// The position text is appended in parentheses after the caption, e.g. caption
				// "(2.-5. znak)" for fixed positions 2 and 5.
				caption = caption + " (" + position + ")";
			}

			return caption;
		}

		private string getPositionDescription(PositionSetting positionSetting, bool ending)
		{
			// Unknown position types fall through to the fixed-position wording.
			switch (positionSetting.positionType)
			{
				case PositionTypeEnum.FirstChar : 
					return string.Format("znaku '{0}'", positionSetting.specificChar);
				case PositionTypeEnum.LastChar : 
					return string.Format("posledního znaku '{0}'", positionSetting.specificChar);
				case PositionTypeEnum.End : 
					return "konce";
				case PositionTypeEnum.Fixed : 
				default : 
					// Position 1 as a start gets the word for the beginning; as an end it is still
					// printed as a number.
					if (positionSetting.fixedPosition == 1 && !ending) return "začátku";
					return string.Format("{0}. znaku", positionSetting.fixedPosition);
			}
		}

		private void cbPropertySource_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Runs even while locked, because showValues sets the index and the layout must follow
			// it.
			updatePropertyControlsVisibility();
			if (!eventsLocked())
			{
				switch (cbPropertySource.SelectedIndex)
				{
					case 0: PropertyBinding.PropertyDefinition.PropertyByProduct = false;
							// Direct selection always stores the property by UniqueID (see
							// btnSelectProperty_Click), so the ident type is forced to match.
							PropertyBinding.PropertyDefinition.IdentType = PropertyIdentTypeEnum.UniqueID; 
							break;
					case 1: PropertyBinding.PropertyDefinition.PropertyByProduct = true;
							PropertyBinding.PropertyDefinition.ProductWithProperty = GroupingProductTypeEnum.Main;
							// For product-based sources the ident type is taken from the
							// ident-type combo.
							PropertyBinding.PropertyDefinition.IdentType = getPropertyIdentType(cbPropertyIdentType.SelectedIndex);
							break;
					case 2: PropertyBinding.PropertyDefinition.PropertyByProduct = true;
							PropertyBinding.PropertyDefinition.ProductWithProperty = GroupingProductTypeEnum.Item;
							PropertyBinding.PropertyDefinition.IdentType = getPropertyIdentType(cbPropertyIdentType.SelectedIndex);
							break;
				}
				RaiseDataChanged();
			}
		}

		/// <summary>
		/// Na základě toho, jakým způsobem má být identifikována vlastnost (přímo, nebo skrze pole výrobku či položky),
		/// schová/zobrazí příslušné prvky.
		/// </summary>
		void updatePropertyControlsVisibility()
		{
			// Index 0 means the property is picked directly; any other index means it is read from
			// a product field.
			bool manual = cbPropertySource.SelectedIndex == 0;
			
			lblSelectedProperty.Visible = manual;
			btnSelectProperty.Visible = manual;
			// The two selector buttons occupy nearly the same place, so the visible one is raised
			// in z-order.
			if (btnSelectProperty.Visible) btnSelectProperty.BringToFront();

			lblPropertyField.Visible = !manual;
			btnSelectPropertyField.Visible = !manual;
			if (btnSelectPropertyField.Visible) btnSelectPropertyField.BringToFront();
			
			cbPropertyIdentType.Visible = !manual;
			chkCreateNewProperty.Visible = !manual;
			lblPropertyIdentType.Visible = !manual;
			
			if (manual)
			{
				// The value row moves up when the ident-type row is hidden. With the designer
				// sizes: manual puts it at 4 + 21 + 6 = 31, otherwise at 30 + 13 + 5 = 48.
				lblValue.Top = cbPropertySource.Top + cbPropertySource.Height + 6;
			}
			else
				lblValue.Top = lblPropertyIdentType.Bottom + 5;

			lblValueField.Top = lblValue.Top;
			btnSelectValueField.Top = lblValue.Top;

			// With lblValueField 19 high at top 31, the checkbox lands at 55 and the code table
			// button at 51.
			chkUseValueAsCode.Top = lblValueField.Bottom + 5;
			btnCodeTable.Top = lblValueField.Bottom + 1;
		}

		/// <summary>
		/// Vrací PropertyIdentTypeEnum odpovídající indexu v controlu cbPropertyIdentType.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private PropertyIdentTypeEnum getPropertyIdentType(int index)
		{
			// Inverse of getPropertyIdentTypeIndex; indices follow the order of the
			// cbPropertyIdentType items, and unknown indices such as -1 map to UniqueID.
			switch (index)
			{
				case 0: return PropertyIdentTypeEnum.Name;
				case 1: return PropertyIdentTypeEnum.Description;
				case 2: return PropertyIdentTypeEnum.UniqueID;
				case 3: return PropertyIdentTypeEnum.TextID;
				default:return PropertyIdentTypeEnum.UniqueID;
			}
		}

		/// <summary>
		/// Vrací index do controlu cbPropertyIdentType na základě zadané enumerace PropertyIdentTypeEnum
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private int getPropertyIdentTypeIndex(PropertyIdentTypeEnum value)
		{
			switch (value)
			{
				case PropertyIdentTypeEnum.Name: return 0;
				case PropertyIdentTypeEnum.Description: return 1;
				case PropertyIdentTypeEnum.UniqueID: return 2;
				case PropertyIdentTypeEnum.TextID: return 3;
				// Unknown values select index 2, the UniqueID entry, matching the default of
				// getPropertyIdentType.
				default: return 2;
			}
		}
		private void label2_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Vrací stringový zdroj
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private string getText(string key)
		{
			return getText(key, string.Empty);
		}
		
		/// <summary>
		/// Vrací stringový zdroj se zadaným defaultem pro případ že není nalezen v aktuálním resource.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="def"></param>
		/// <returns></returns>
		private string getText(string key, string def)
		{
			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
			{
				// Keys are looked up under this control's prefix; a null or empty translation
				// falls back to def, and with no language manager def is returned directly.
				string text = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.PropertyBindingControl." + key);
				if (String.IsNullOrEmpty(text)) text = def;
				return text;
			}
			else
				return def;
		}

		private void btnSelectProperty_Click(object sender, EventArgs e)
		{
			Property current = getSelectedProperty();
			List<Quaretix.InShop.BusinessLayer.BaseBusinessObject> result = CodebookHelper.ShowCodebookForSelection(false, current, new PropertiesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[] { });
			// A null or empty result means nothing was chosen and the binding is left unchanged;
			// only the first returned object is used, and only if it is a Property.
			if (result != null && result.Count > 0)
			{
				Property prop = result[0] as Property;
				if (prop != null)
				{
					// The UniqueID is stored, which getSelectedProperty later resolves back to the
					// property.
					PropertyBinding.PropertyDefinition.PropertyIdent = prop.UniqueID;
					lblSelectedProperty.Text = prop.Name;
					SetLabelFilled(lblSelectedProperty, true);
					RaiseDataChanged();
				}
			}
		}

		private void chkUseValueAsCode_CheckedChanged(object sender, EventArgs e)
		{
			btnCodeTable.Enabled = chkUseValueAsCode.Checked;
			// Turning the translation table off also clears the known-values option, whose own
			// handler then stores false into the binding when not locked.
			if (!chkUseValueAsCode.Checked) chkUseOnlyKnownValues.Checked = false;
			chkUseOnlyKnownValues.Enabled = chkUseValueAsCode.Checked;
			if (!eventsLocked())
			{
				PropertyBinding.UseValueAsCode = chkUseValueAsCode.Checked;
				RaiseDataChanged();
			}
		}

		private void chkCreateNewProperty_CheckedChanged(object sender, EventArgs e)
		{
			if (!eventsLocked())
			{
				PropertyBinding.PropertyDefinition.CreateMissingEnabled = chkCreateNewProperty.Checked;
				RaiseDataChanged();
			}
		}

		private void btnCodeTable_Click(object sender, EventArgs e)
		{
			CodeTableControl ctl = new CodeTableControl();
			// The control receives the binding's current code table; the edited table is copied
			// back only in popup_Closed.
			ctl.CodesTable = PropertyBinding.CodeTable;
			PKPopup popup = new PKPopup(ctl);
			popup.DropShadowEnabled = true;
			popup.Closed += popup_Closed;
			// The popup is placed at an offset of 30 pixels upward from the button's origin.
			popup.Show(btnCodeTable, new Point(0, -30));
		}

		private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if ((sender as PKPopup).Content is CodeTableControl)
			{
				CodeTableControl ctl = (sender as PKPopup).Content as CodeTableControl;
				// A cancelled edit discards the table changes.
				if (!ctl.Cancelled)
				{
					PropertyBinding.CodeTable = ctl.CodesTable;
					RaiseDataChanged();
				}
			}
		}

		private void cbPropertyIdentType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!eventsLocked())
			{
				_propertyBinding.PropertyDefinition.IdentType = getPropertyIdentType(cbPropertyIdentType.SelectedIndex);
				RaiseDataChanged();
			}
		}
		/// <summary>
		/// Vrací seznam chybových zdrojů indikujících validitu controlu.
		/// </summary>
		public List<string> Err{ get{ return _err; } }

		/// <summary>
		/// Vrací true pokud jsou ve validitě controlu všechny nutné informace k vytvoření funkčního nastavení.
		/// </summary>
		public bool IsValid{ get{ return checkIsValid(); } }

		/// <summary>
		/// Provede kontrolu validity controlu.
		/// </summary>
		/// <returns></returns>
		private bool checkIsValid()
		{
			_err = new List<string>();
			// An unchecked item counts as valid and leaves Err empty, without touching the control
			// colours.
			if(!IsChecked) return true;		// pokud není bod zatrhnut je validní.
			
			bool valid = true;
			Color notFilled = Color.LightSalmon;
			Color filled = SystemColors.ButtonHighlight;
			Color notFilled_text = Color.Red;

			// Each check runs independently, so all missing parts are reported in Err at once
			// rather than stopping at the first.
			if (!PropertyBinding.PropertyDefinition.PropertyByProduct && string.IsNullOrEmpty(PropertyBinding.PropertyDefinition.PropertyIdent))
			{
				_err.Add("errPropertyIdentMissing");
				lblSelectedProperty.BackColor = notFilled;
				valid = false;
			}
			else
				lblSelectedProperty.BackColor = filled;

			if (PropertyBinding.PropertyDefinition.PropertyByProduct && (PropertyBinding.PropertyDefinition.PropertyByProductSetting == null || string.IsNullOrEmpty(PropertyBinding.PropertyDefinition.PropertyByProductSetting.ValueField)))
			{
				_err.Add("errPropertyIdentFieldMissing");
				valid = false;
				lblPropertyField.BackColor = notFilled;
			}
			else
				lblPropertyField.BackColor = filled;

			if ((PropertyBinding.PropertyValueField == null || string.IsNullOrEmpty(PropertyBinding.PropertyValueField.ValueField)))
			{
				_err.Add("errValueFieldMissing");
				valid = false;
				lblValueField.BackColor = notFilled;
			}
			else
				lblValueField.BackColor = filled;

			// An enabled translation table must contain at least one entry; an empty or null table
			// is reported with errCodeTableMissing.
			if (PropertyBinding.UseValueAsCode && (PropertyBinding.CodeTable == null || PropertyBinding.CodeTable.Count == 0))
			{
				_err.Add("errCodeTableMissing");
				valid = false;
				chkUseValueAsCode.ForeColor = notFilled_text;
			}
			else
				chkUseValueAsCode.ForeColor = SystemColors.ControlText;

			return valid;
		}

		private void chkUseOnlyKnownValues_CheckedChanged(object sender, EventArgs e)
		{
			if (eventsLocked()) return;
			// Stored as true only while the translation table is also enabled.
			_propertyBinding.UseOnlyKnownValues = chkUseValueAsCode.Checked && chkUseOnlyKnownValues.Checked;
		}
	}
}
