using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorUnitCorrectors;


namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Form with only a component container and a title. It holds no controls.
	/// </summary>
	public class NewSkin : Form
	{
		private System.ComponentModel.IContainer components = null;

		public NewSkin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on an explicit Dispose, not from the finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "NewSkin";
		}
		#endregion

	}
}
