/*
 * Hosts one settings tab at a time inside a framed module view. ShowSettingsTab looks up the tab
 * type by ID, creates it, wires its change and save events, loads its settings and docks it into
 * pnlClientArea. Change notifications from the tab enable the Save button. The Save button, the
 * tabs' save-text events and the data-exchange strip's upload actions all lead to the tab's
 * SaveSettings, and a successful button save is followed by a cache clear. The
 * "MANAGER.SETTING.CHANGE" right is read into two flags: ReadOnly decides whether Save may be
 * enabled, while _settingChangeGranted decides whether any save actually runs.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings
{
	public partial class ModuleControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The tab control currently shown, or null before the first ShowSettingsTab call and after
		/// the old tab is disposed. Most methods cast it to ISettingsInterface.
		/// </summary>
		UserControl activeSettingsTab = null;
		Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip strip = null;
		/// <summary>
		/// ID of the shown tab, -1 while none is shown; ShowSettingsTab returns early when asked
		/// for the ID already stored here.
		/// </summary>
		int activeSettingsTabID = -1;
        /// <summary>
        /// Property names passed to FormPlacementManager.LoadProperties each time a tab's settings
        /// are loaded through LoadSettings.
        /// </summary>
        private string[] PropertiesToLoad;

        /// <summary>
        /// If Module is opened in read-only mode = user don't have enought
        /// rights to change setting.
        /// </summary>
        public bool ReadOnly { get; set; }

		#region " Windows Form Designer generated code "

		public ModuleControl()
		{
			// Must run first, because UpdateGUI and the strip setup below write to
			// designer-created controls.
			InitializeComponent();
            // Splitting on ';' gives a one-element array {"infoPanel.Visible"}; more names can be
            // added to the string, separated by ';'.
            PropertiesToLoad = "infoPanel.Visible".Split(new Char[] { ';' });

			// No tab exists yet, so UpdateGUI clears lblHeaderSubtitle and only sets the header
			// caption and the Save text.
			UpdateGUI();

			// The strip is added after the designer's Save button, so it follows that button in
			// toolStrip1's item order.
			strip = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip();
			this.toolStrip1.Items.Add(strip);

			// Initial "SETTINGS" sync setup: download-all and both uploads on, download-changes
			// and sync off. ShowSettingsTab reloads the strip with the same flags but the tab's
			// own SyncType.
			Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure syncStruct = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure();
			strip.BeforeAction += new EventHandler(BeforeAction);
			syncStruct.DownloadAll = true;
            syncStruct.SyncType = "SETTINGS";
			syncStruct.UploadAll = true;
			syncStruct.UploadChanges = true;
			syncStruct.DownloadChanges = false;
			syncStruct.SyncEnabled = false;

            strip.Infrastructure = InstanceInfo.Infrastructure;
			strip.LoadStrips(syncStruct);
            // Overrides the designer value of false once the control is built.
            infoPanel1.AutoHide = true;

            // Without an infrastructure, _settingChangeGranted stays false and every save path
            // returns early.
            if (InstanceInfo.Infrastructure != null)
                _settingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
		}

        /// <summary>
        /// Set once in the constructor and checked by BeforeAction, SaveSettings and
        /// btnSaveChanges_Click.
        /// </summary>
        private bool _settingChangeGranted = false;

        /// <summary>
        /// Runs before a strip action. Only for buttons named tsSync, tsUploadAll or
        /// tsUploadChanges, and only while Save is enabled, does it save the tab through
        /// btnSaveChanges_Click before the action goes on. Any other sender, or a disabled Save,
        /// leaves the action untouched.
        /// </summary>
        void BeforeAction(object sender, EventArgs e)
		{
            if (!_settingChangeGranted) return;

			if (sender is ToolStripButton && this.btnSaveChanges.Enabled && 
			   (((sender as ToolStripButton).Name == "tsSync") || 
				((sender as ToolStripButton).Name == "tsUploadAll") ||
				((sender as ToolStripButton).Name == "tsUploadChanges")))
			{
				btnSaveChanges_Click(sender, e);				
			}			
		}



		/// <summary>
		/// Load settings for current settings tab.
		/// </summary>
		public void LoadSettings()
		{
            // Any exception from the tab or from placement loading is logged, not rethrown. A tab
            // that does not implement ISettingsInterface is skipped, and the tab's boolean result
            // is ignored here.
            try
            {
                if (activeSettingsTab != null && activeSettingsTab is ISettingsInterface)
                {
                    ((ISettingsInterface)activeSettingsTab).LoadSettings();
                    // Restores the tab's persisted properties listed in PropertiesToLoad;
                    // SaveUserSettings writes them.
                    InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(activeSettingsTab, null, PropertiesToLoad);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
		}

		/// <summary>
		/// Save settings for current settings tab.
		/// </summary>
		public void SaveSettings()
		{
            // Without the change right, this returns without touching the Save button.
            if (!_settingChangeGranted) return;

			// Saves only when the tab reports DataChanged. A false result shows a dialog built
			// from language strings 1169 and 1168.
			if (activeSettingsTab != null && ((ISettingsInterface)activeSettingsTab).DataChanged)
			{
				if (!((ISettingsInterface)activeSettingsTab).SaveSettings())
				{
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1169),
                                            InstanceInfo.Infrastructure.LanguageManager.GetString(1168), MessageBoxButtons.OK);
				}
			}

			// Reached whether the save ran, was skipped or returned false.
			this.btnSaveChanges.Enabled = false;
		}


        /// <summary>
        /// Persists the active tab's placement properties; infoPanel1_VisibleChanged calls it on
        /// each visibility change of the info panel.
        /// </summary>
        public void SaveUserSettings()
        {
            if (activeSettingsTab != null)
                InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(activeSettingsTab, null);
        }

		/// <summary>
		/// Prepare GUI.
		/// </summary>
		void UpdateGUI()
		{
			this.tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1163);
			this.btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1174);
			if (activeSettingsTab != null)
                lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(activeSettingsTab.Name + ".HeaderSubtitle");
			else
				lblHeaderSubtitle.Text = string.Empty;
			// Puts the subtitle 25 pixels past the caption's width; for example, a TextWidth of
			// 231 gives Left = 256.
			lblHeaderSubtitle.Left = this.tpMain.TextWidth + 25;

            // Recomputed on every call. It gates enabling Save and is copied into each new tab in
            // ShowSettingsTab.
            ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
			if (ReadOnly) this.btnSaveChanges.Enabled = false;

			// Apply theme colors to entire form.
			ThemeColorManager.ThemeForm(this);
		}


		/// <summary>
		/// Show user control corresponding with given settings tab ID.
		/// </summary>
		/// <param name="tabID">Settings tab ID</param>
		public void ShowSettingsTab(int tabID)
		{
			// If another tab is active don't do anything.
			if (this.activeSettingsTabID == tabID) return;			

			// The finally block restores the cursor and disables Save on every exit, including
			// errors.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// If there is a tab active persist and delete it.
				if (this.activeSettingsTab != null)
				{					
					ISettingsInterface activeTab = (ISettingsInterface)this.activeSettingsTab;
					// The prompt appears only when the tab has changes and the module is not
					// read-only. Answering No discards the changes, because the tab is disposed
					// right after.
					if (activeTab.DataChanged && !this.ReadOnly)
					{
						if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1166),
							string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1167), ((ISettingsInterface)this.activeSettingsTab).Description), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							if (!activeTab.SaveSettings())
							{
								StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1169),
									InstanceInfo.Infrastructure.LanguageManager.GetString(1168), MessageBoxButtons.OK);
							}
						}
					}
					// The old tab is released before the new type is looked up, so if lookup or
					// creation fails, no tab is shown afterwards.
					this.activeSettingsTab.Dispose();
					this.activeSettingsTab = null;
					this.activeSettingsTabID = -1;
				}

				// Determine tab type.
				Type tabType = GetSettingsTabType(tabID);

				// An unknown ID throws here, and the catch below shows the exception text.
				if (tabType == null)
					throw new Exception("Unknown SettingsTab identifier: " + tabID.ToString());
                // Requires the found type to have a public parameterless constructor.
                activeSettingsTab = (UserControl)Activator.CreateInstance(tabType);

				ISettingsInterface setting = (ISettingsInterface)this.activeSettingsTab;
				setting.ReadOnly = this.ReadOnly;
				// GetSettingsTabType maps both 900130 and 900170 to GlobalSetSectionSettings.
				// ShowSettingTab picks the section to show and also becomes part of the language
				// key built below.
				if (tabID == 900130 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)
				{
					((this.activeSettingsTab) as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).ShowSettingTab = Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.EnumSettingTab.PayRules;
				} else if (tabID == 900170 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)
				{
					((this.activeSettingsTab) as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).ShowSettingTab = Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.EnumSettingTab.Reservations;
				}

				// Removing before adding keeps exactly one subscription on this new instance.
				if (this.activeSettingsTab is IReportsChanges)
				{
					((IReportsChanges)this.activeSettingsTab).DataChangedEvent -= new DataChangedEventHandler(ModuleControl_DataChangedEvent);
					((IReportsChanges)this.activeSettingsTab).DataChangedEvent += new DataChangedEventHandler(ModuleControl_DataChangedEvent);
				}
				// Each listed ID and type pair routes the tab's SaveTextEvent to
				// ModuleControl_SaveTextEvent. Tab 900170 has no such pairing.
				if (tabID == 900100 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings)
				{
					(this.activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
				}
				if (tabID == 900140 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings)
				{
					(this.activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
				}
				if (tabID == 900120 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)
				{
					(this.activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
				}
				if (tabID == 900130 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)
				{
					(this.activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
				}
				if (tabID == 900150 && this.activeSettingsTab is ESSetting)
				{
					(this.activeSettingsTab as ESSetting).SaveTextEvent += new ESSetting.SaveTextEventHandler(ModuleControl_SaveTextEvent);
				}
				if (tabID == 900110 && this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings)
				{
					(this.activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
				}

				// The strip is hidden only for tab 900150.
				this.strip.Visible = (tabID != 900150);
				this.lblTabDesc.Text = setting.Description;
				this.pbImage.Image = setting.Image;


				// When a tab has no SyncType, the strip keeps whatever configuration it last
				// loaded.
				string syncType = setting.SyncType;
				if (!string.IsNullOrEmpty(syncType))
				{
					Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure syncStruct = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure();
					syncStruct.DownloadAll = true;
					syncStruct.SyncType = syncType;
					syncStruct.UploadAll = true;
					syncStruct.UploadChanges = true;
					syncStruct.DownloadChanges = false;
					syncStruct.SyncEnabled = false;

					this.strip.Infrastructure = InstanceInfo.Infrastructure;
					this.strip.LoadStrips(syncStruct);
				}

				this.activeSettingsTabID = tabID;
				this.activeSettingsTab.BackColor = Color.Transparent;
				this.activeSettingsTab.Dock = DockStyle.Fill;

				// Language key, for example a GlobalSetSectionSettings tab showing PayRules gives
				// its Name + ".PayRules", then ".HeaderSubtitle" or ".InfoText" is appended.
				string sHlpString = this.activeSettingsTab.Name;
				if (this.activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)
				{
					sHlpString += "." + (this.activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).ShowSettingTab.ToString();
				}
				this.lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(sHlpString + ".HeaderSubtitle");
				this.infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(sHlpString + ".InfoText");

				// An empty info text hides the panel. Any visibility change runs SaveUserSettings
				// through infoPanel1_VisibleChanged.
				this.infoPanel1.Visible = !string.IsNullOrEmpty(this.infoPanel1.Text);

				// A false result throws before the tab is added to pnlClientArea, so the tab never
				// appears.
				if (!((ISettingsInterface)this.activeSettingsTab).LoadSettings())
					throw new Exception("Unable to load settings for tab id: " + tabID.ToString());

				// BringToFront makes the Fill-docked tab lay out after the Top-docked
				// pnlDescription and pnlSpacer, so it takes only the space below them.
				this.pnlClientArea.Controls.Add(this.activeSettingsTab);
				this.activeSettingsTab.BringToFront();
				this.activeSettingsTab.Visible = true;
			}
			catch (Exception ex)
			{
				// Shows the full exception text, including the stack trace.
				MessageBox.Show(ex.ToString());
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				this.btnSaveChanges.Enabled = false;
			}

		}

		
		/// <summary>
		/// SaveSettings applies the rights and DataChanged checks. The cache is cleared even when
		/// that save was skipped, and cache errors are only logged.
		/// </summary>
		private void ModuleControl_SaveTextEvent(object sender)
		{
			this.SaveSettings();
			try
			{
				InstanceInfo.Infrastructure.CacheManager.ClearCache();
			}
			catch(Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}


		/// <summary>
		/// Raised by tabs implementing IReportsChanges; in read-only mode Save stays disabled.
		/// </summary>
		private void ModuleControl_DataChangedEvent(object sender)
		{
			if (!this.ReadOnly)
				this.btnSaveChanges.Enabled = true;
		}

		/// <summary>
		/// Determines type (usere control) with given Settings tab ID.
		/// </summary>
		/// <param name="tabID">Settings tab ID (from ID_Control table)</param>
		/// <returns></returns>
		private Type GetSettingsTabType(int tabID)
		{
			// Scans every type in this assembly for a public, non-abstract ISettingsInterface
			// implementation. IDs 900130 and 900170 match GlobalSetSectionSettings directly.
			// Otherwise the first type whose TabIDAttribute equals tabID wins, in GetTypes order.
			// It returns null when nothing matches.
			Type ret = null;
			// Get assembly.
			Type[] types = this.GetType().Assembly.GetTypes();

			// iterate through all exported types
			foreach (Type tip in types)
			{
				// only if shown type is public and is not abstract
				if (tip.IsPublic && !tip.IsAbstract)
				{
					// test to see if shown type implements ISettingsInterface
					if (tip.GetInterface(typeof(ISettingsInterface).FullName) != null)
					{
						// GlobalSetting setting has 2 active settings
						if (tabID == 900130 && tip == typeof(Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings))
						{
							return tip;
						}
						if (tabID == 900170 && tip == typeof(Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings))
						{
							return tip;
						}
						
						// Get all TabID attributes
						object[] attributes = tip.GetCustomAttributes(typeof(TabIDAttribute), false);
						// A type may carry several TabID attributes and is returned for any of
						// them.
						foreach (TabIDAttribute attr in attributes)
							// tab id has been found
							if (attr.TabID.CompareTo(tabID) == 0)
								return tip;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Should be called from the active user control when any setting on the tab has been changed.
		/// </summary>
		public void SettingsOnTabChanged()
		{
			// Same rule as ModuleControl_DataChangedEvent, for tabs that call back directly.
			if (!this.ReadOnly)
				this.btnSaveChanges.Enabled = true;
		}

		/// <summary>
		/// Should be called from the active user control when any setting fo the tab has not been changed.
		/// </summary>
		public void SettingsOnTabNotChanged()
		{
			// Disables Save regardless of ReadOnly.
			this.btnSaveChanges.Enabled = false;
		}

		private void pnlClientArea_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Theme colors and angle for the client-area background; the brush spans the whole
			// ClientRectangle.
			ColorElementData dat = ThemeColorManager.GetColorElementData(ColorElement.NormalGradientPanel);
			
			using (var bkgBrush = new System.Drawing.Drawing2D.LinearGradientBrush(pnlClientArea.ClientRectangle, dat.FirstColor, dat.SecondColor, dat.GradientAngle))
			{
				e.Graphics.FillRectangle(bkgBrush, pnlClientArea.ClientRectangle);
			}
		}

		#endregion

        /// <summary>
        /// Returns early when no tab is shown or the change right is missing. A false result from
        /// SaveSettings leaves Save enabled so the user can retry. Success disables the button and
        /// clears the cache.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e)
		{
			if (this.activeSettingsTab == null)
				return;

            if (!_settingChangeGranted) return;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// if save has failed
				if (!((ISettingsInterface)this.activeSettingsTab).SaveSettings())
				{
					return;
				}

				this.btnSaveChanges.Enabled = false;
				try
				{
					// Need ClearCache because if it is needed to refresh Designer's DB then if I don't do clear cache - after new loading of Designer's DB the old data are retrived from cache
					InstanceInfo.Infrastructure.CacheManager.ClearCache();
				}
				catch (Exception ex)
				{
					ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
				}
            }
            catch (UnauthorizedAccessException x)
            {
                // A restart with higher rights is offered only when elevation is allowed and the
                // process is not already admin; otherwise only a message is shown.
                var reRun = OSSecurity.RightsElevationAllowed && !OSSecurity.IsAdmin();
                if (!reRun)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), 
                        InstanceInfo.Infrastructure.LanguageManager.GetString(66) + "<BR><BR><BR>" + x.Message,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // User has enough rights to elevate Manager rights and restart itself with admin rights?
                    var result = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), 
                        InstanceInfo.Infrastructure.LanguageManager.GetString(3523) + "\n\n" + x.Source + "\n" + x.Message,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                    if (result == DialogResult.Yes)
                    {
                        // The thread exits only when RestartElevated reports success.
                        if (OSSecurity.RestartElevated(false, false))
                        {
                            Application.ExitThread();
                        }
                    }
                }
            }
			catch (Exception ex)
			{
				// Any other failure is shown and logged, and the Save button keeps its state.
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

        private void pnlDescription_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // At angle 0 the gradient runs left to right, fading from a very light control color
            // to transparent.
            using (var bkgBrush = new System.Drawing.Drawing2D.LinearGradientBrush(pnlDescription.ClientRectangle, ControlPaint.LightLight(SystemColors.ControlLight), Color.Transparent, 0f))
            {
                e.Graphics.FillRectangle(bkgBrush, pnlDescription.ClientRectangle);
            }
        }

        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            this.SaveUserSettings();
        }

        private void pnlClientArea_SizeChanged(object sender, EventArgs e)
        {

        }
    }
}
