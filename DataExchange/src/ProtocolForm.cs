/*
 * A dialog that embeds a ProtocolControl and offers save, send and close buttons. Setting
 * ProtocolFile displays a file through the control. Button and title texts are localized when the
 * form is first shown.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
  public partial class ProtocolForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="langManager"></param>
        public ProtocolForm(Quaretix.InShop.Designer.Languages.LanguageManager langManager)
        {

            InitializeComponent();

            // Created after InitializeComponent because pBrowser must already exist to host it.
            this.protocolControl = new ProtocolControl(langManager);
            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);

            // Set its size and position to fit the main panel
            this.pBrowser.Controls.Clear();
            // The control is sized to pBrowser's client area at 0,0 and anchored on all sides so
            // it keeps filling the panel.
            this.protocolControl.Size = this.pBrowser.ClientSize;
            this.protocolControl.Left = 0;
            this.protocolControl.Top = 0;
            pBrowser.Controls.Add(this.protocolControl);
            // Make the InnerControl anchored on all four sides
            this.protocolControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
            
            
        }
  
        
        
        private void btnSaveProtocol_Click(object sender, EventArgs e)
        {
            protocolControl.SaveProtocol();
        }

        /// <summary>
        /// The form closes only after a successful send; a failure or a cancelled send form keeps
        /// it open so the user can retry.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            bool r = protocolControl.SendProtocol();
            if( r)
                this.Close();
        }

      
        /// <summary>
        /// Runs from the Shown handler, so these texts replace the designer texts once the form
        /// appears. Theming is applied again after the texts change.
        /// </summary>
        private void UpdateGui()
        {
            this.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(2414);
            this.btnSaveProtocol.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(2415);
            this.button3.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(2416);
            this.tpHeader.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(2414);
            this.button1.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(74);
            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// The setter records the path and displays it. The getter reads the control's FileName,
        /// which ViewDocument also set, so it returns the same path.
        /// </summary>
        public string ProtocolFile
        {
            get { return this.protocolControl.FileName;} 
            set { pf = value; this.protocolControl.ViewDocument(pf);}
        }

        private void ProtocolForm_Shown(object sender, EventArgs e)
        {
            UpdateGui();
        }

        /// <summary>
        /// This button is also the form's CancelButton, so pressing Escape closes the form too.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }


    }
}
