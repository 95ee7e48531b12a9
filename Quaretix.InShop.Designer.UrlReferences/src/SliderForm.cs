/*
 * Hosts a Slider editor beside an info panel, with OK and Cancel buttons. Assigning
 * Infrastructure, and the slider's Load event, both localize the form and restore its placement
 * and the info panel's visibility and width. Closing saves them again. Without an infrastructure,
 * nothing is localized, loaded or saved.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.UrlReferences
{
	public partial class SliderForm : Form
	{
		string[] _propertiesToSave;
		public SliderForm()
		{
			this.InitializeComponent();
			// Splits into the two property paths "infoPanel1.Visible" and "infoPanel1.Width",
			// which LoadUserSetting restores.
			this._propertiesToSave = "infoPanel1.Visible;infoPanel1.Width".Split(new char[]
				{
					';'
				});
		}
		public Slider Slider
		{
			get
			{
				return this.slider;
			}
		}
		public string InfoText
		{
			get
			{
				return this.infoPanel1.Text;
			}
			set
			{
				this.infoPanel1.Text = value;
			}
		}
		public DesignerInfrastructure Infrastructure
		{
			get
			{
				return this._infrastructure;
			}
			set
			{
				// Stored before UpdateGUI runs, because UpdateGUI skips everything while the field
				// is null.
				this._infrastructure = value;
				this.UpdateGUI();
			}
		}
		private void LoadUserSetting()
		{
			if ( _infrastructure != null )
			{
				this._infrastructure.FormPlacementManager.LoadFormPlacement( this, 0, true );
				this._infrastructure.FormPlacementManager.LoadProperties(  this, string.Empty, _propertiesToSave );
			}
		}
		private void SaveUserSetting()
		{
			if ( _infrastructure != null )
			{
				this._infrastructure.FormPlacementManager.SaveFormPlacement( this, 0 );
				this._infrastructure.FormPlacementManager.SaveProperties(  this, string.Empty );
			}
		}
		private void btnOK_Click( object sender, EventArgs e )
		{
			// btnOK has DialogResult OK, so the form closes right after this and FormClosing saves
			// the settings.
			this.slider.SaveSlider();
		}
		private void slider_Load( object sender, EventArgs e )
		{
			this.UpdateGUI();
		}
		private void UpdateGUI()
		{
			if ( _infrastructure != null )
			{
				_infrastructure.LanguageManager.LocalizeControl(this);
				
				LoadUserSetting();
			}
		}

		private void infoPanel1_CloseClicked( object sender, EventArgs e )
		{
		}

		private void SliderForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Runs on every close, whether by OK or Cancel.
			SaveUserSetting();
		}
	}
}
