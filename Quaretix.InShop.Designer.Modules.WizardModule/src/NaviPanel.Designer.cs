using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class NaviPanel : Panel
    {
              
        public enum NaviPageStateEnum
        {
            VALID,
            ACTUAL,
            NOT_SET,
            NOT_VALID,
            JUMP_OVER
        }

        private class NaviPage
        {
            LinkLabel Label;
            PictureBox Picture;
            public IWizardPage Page;
            public NaviPageStateEnum NaviPageState = NaviPageStateEnum.NOT_SET;
            bool Activated = false;
            ToolTip toolTip = new ToolTip();

            public NaviPage(LinkLabel label, PictureBox picture, IWizardPage page)
            {
                Label = label;
                Picture = picture;
                Page = page;
                setAsNotSet();
            }

            public bool isValid()
            {
                return Page.Validate().Result;
            }

			private void SetToolTip(string toolTipTitle, string toolTipCaption)
			{
				toolTip.ShowAlways = true;
				toolTip.InitialDelay = 100;
				toolTip.AutoPopDelay = 10000; //10 seconds
				toolTip.ReshowDelay = 500;
				
				toolTip.SetToolTip(Picture, toolTipCaption);
			}

            public ValidationResult refreshNaviLinkState(IWizardPage CurrentPage, string lastNextPageKey)
            {
                ValidationResult validationResult = Page.Validate();
				if ((lastNextPageKey != Page.PageKey)&&!string.IsNullOrEmpty(lastNextPageKey))
				{
                    setAsJumpOver();
                    return validationResult;
                }
                
				if (Activated)
                {
                    if (validationResult.Result)
                        setAsValid();
                    else
                        setAsNotValid(validationResult.ResultMsg);
                }

                if (CurrentPage.PageKey == Page.PageKey)
                {
                    setAsActual();
                    Activated = true;
                }
                return validationResult;
            }


            public void setAsValid()
            {
                NaviPageState = NaviPageStateEnum.VALID;
				Label.Enabled = true;
				setLabelColor(System.Drawing.Color.FromArgb(80, 80, 80));
                Picture.Image = global::WizardModule.Properties.Resources.bullet_ok;
				toolTip.SetToolTip(Picture, InstanceInfo.Infrastructure.LanguageManager.GetString(4540));
            }

            public void setAsActual()
            {
                if (NaviPageState != NaviPageStateEnum.VALID)
                    NaviPageState = NaviPageStateEnum.ACTUAL;
                setLabelColor(System.Drawing.Color.Black);
				Label.Enabled = false;
                Picture.Image = global::WizardModule.Properties.Resources.bullet_gray_arrow;
				toolTip.SetToolTip(Picture, InstanceInfo.Infrastructure.LanguageManager.GetString(4541));
			}

			private void setLabelColor(System.Drawing.Color foreColor)
			{
				Label.ForeColor = foreColor;
				Label.LinkColor = foreColor;
				Label.VisitedLinkColor = foreColor;
				Label.ActiveLinkColor = foreColor;
			}

			public void setAsNotSet()
			{
				Label.Font = new Font(Label.Font, FontStyle.Regular);
				Label.Enabled = false;
				setLabelColor(System.Drawing.Color.FromArgb(80, 80, 80));
				Picture.Image = global::WizardModule.Properties.Resources.bullet_grey;
				NaviPageState = NaviPageStateEnum.NOT_SET;
				toolTip.SetToolTip(Picture, InstanceInfo.Infrastructure.LanguageManager.GetString(4543));
            }

            public void setAsNotValid(String msg)
            {
				Label.Enabled = true;
				setLabelColor(System.Drawing.Color.FromArgb(80, 80, 80));
				Picture.Image = global::WizardModule.Properties.Resources.bullet_error;
                NaviPageState = NaviPageStateEnum.NOT_VALID;
				toolTip.SetToolTip(Picture, InstanceInfo.Infrastructure.LanguageManager.GetString(4542) + msg);
            }

            public void setAsJumpOver()
            {
				setLabelColor(System.Drawing.Color.FromArgb(80, 80, 80));
				Label.Enabled = false;
                Picture.Image = global::WizardModule.Properties.Resources.bullet_empty;
				NaviPageState = NaviPageStateEnum.JUMP_OVER;
				toolTip.SetToolTip(Picture, InstanceInfo.Infrastructure.LanguageManager.GetString(4544));
			}
		}
    }
}
