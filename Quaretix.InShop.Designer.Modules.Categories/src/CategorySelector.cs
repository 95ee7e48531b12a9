/*
 * Lets other modules pick a catalogue level in a modal dialog that shows the whole catalogue tree.
 * The dialog keeps the OK button disabled while nothing is selected or the selected level's kind
 * is in the forbidden list. ShowDialog builds the form, preselects the initial level if it is
 * already saved, and returns the chosen level, or null when the dialog ends any other way than OK.
 * GetLevelType maps a level's Type to its kind; a level with no kind, such as the catalogue root,
 * can never be forbidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Vyber urovne katalogu pro ostatni moduly (MethodInvoker.GetCategorySelect): dialog s celym stromem katalogu,
	/// uroven zakazaneho druhu vybrat nelze.
	/// </summary>
	public class CategorySelector : ICategorySelector
	{
		private readonly DesignerInfrastructure infrastructure;

		public CategorySelector(DesignerInfrastructure infrastructure)
		{
			this.infrastructure = infrastructure;
		}

		/// <summary>
		/// Returns null on Cancel, on closing the window, or on any result other than OK. The form
		/// is disposed on return, but SelectedLevel stays readable because it is a cached field.
		/// </summary>
		public Level ShowDialog(Form parent, Level initialLevel, List<EnumLevelType> forbiddenLevels)
		{
			using (CategorySelectForm form = new CategorySelectForm(infrastructure, initialLevel, forbiddenLevels))
			{
				if (form.ShowDialog(parent) != DialogResult.OK)
					return null;
				return form.SelectedLevel;
			}
		}

		/// <summary>
		/// Druh urovne podle Level.Type (1 kategorie, 2 kategorizace, 3 oddeleni); koren katalogu zadny druh nema.
		/// </summary>
		internal static EnumLevelType? GetLevelType(Level level)
		{
			switch (level.Type)
			{
				case Level.TYPE_LEVEL:
					return EnumLevelType.Category;
				case Level.TYPE_CATEGORIZATION:
					return EnumLevelType.Categorization;
				case Level.TYPE_DEPARTMENT:
					return EnumLevelType.Department;
				default:
					// Any other Type value, including the catalogue root, has no kind.
					return null;
			}
		}

		#region CategorySelectForm

		/// <summary>
		/// Dialog vyberu: strom katalogu (jen ke cteni, bez ukladani rozbalenych uzlu), OK jen pro povolenou uroven.
		/// </summary>
		private class CategorySelectForm : Form
		{
			private readonly AVCategoryTreeView treeView = new AVCategoryTreeView();
			private readonly Button btnOK = new Button();
			private readonly Button btnCancel = new Button();
			private readonly List<EnumLevelType> forbiddenLevels;
			private Level selectedLevel;

			public CategorySelectForm(DesignerInfrastructure infrastructure, Level initialLevel, List<EnumLevelType> forbiddenLevels)
			{
				// A null list means no kind is forbidden, so Contains can be called without a null
				// check.
				this.forbiddenLevels = forbiddenLevels ?? new List<EnumLevelType>();
				Font = new Font("Tahoma", 8.25f);
				Text = infrastructure.LanguageManager.GetString(470);
				Size = new Size(420, 520);
				StartPosition = FormStartPosition.CenterParent;
				ShowInTaskbar = false;
				MinimizeBox = false;

				treeView.Name = "treeView";
				treeView.Dock = DockStyle.Fill;
				treeView.Infrastructure = infrastructure;
				treeView.SaveNodeStates = false;
				treeView.AcceptDragDropOperations = false;
				treeView.ReadOnly = true;
				treeView.LabelEdit = false;
				treeView.ViewMode = CategoryTreeViewMode.FullView;
				treeView.AfterSelect += (sender, e) => updateButtons();
				// A double click confirms only when OK is currently enabled, so it cannot pick a
				// forbidden level.
				treeView.DoubleClick += (sender, e) => { if (btnOK.Enabled) DialogResult = DialogResult.OK; };

				Panel buttons = new Panel();
				buttons.Dock = DockStyle.Bottom;
				buttons.Height = 36;
				btnOK.Name = "btnOK";
				btnOK.Text = infrastructure.LanguageManager.GetString(10).Replace("&", "");
				btnOK.DialogResult = DialogResult.OK;
				btnCancel.Name = "btnCancel";
				btnCancel.Text = infrastructure.LanguageManager.GetString(13).Replace("&", "");
				btnCancel.DialogResult = DialogResult.Cancel;
				foreach (Button button in new Button[] { btnOK, btnCancel })
				{
					button.Size = new Size(80, 25);
					button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
					buttons.Controls.Add(button);
				}
				// Buttons sit 86 px apart from the right edge of the client area. They are
				// anchored right, so they follow the edge when the dialog is resized.
				btnCancel.Location = new Point(ClientSize.Width - 86, 5);
				btnOK.Location = new Point(btnCancel.Left - 86, 5);
				Controls.Add(treeView);
				Controls.Add(buttons);
				AcceptButton = btnOK;
				CancelButton = btnCancel;

				// The tree must be loaded before a node can be looked up by level ID.
				treeView.LoadTree();
				// A new level has no stored ID yet, so it cannot be preselected and the tree keeps
				// its default selection.
				if (initialLevel != null && !initialLevel.IsNew)
				{
					TreeNode node = treeView.GetLevelNode(initialLevel.IDLevel);
					if (node != null)
						treeView.SelectedNode = node;
				}
				// Runs once after construction so OK reflects the initial selection even when no
				// AfterSelect event fired.
				updateButtons();
			}

			/// <summary>
			/// Uroven vybrana ve stromu (i po zavreni dialogu), koren stromu je koren katalogu.
			/// </summary>
			public Level SelectedLevel
			{
				get { return selectedLevel; }
			}

			private void updateButtons()
			{
				// Caches the selection on every change, so SelectedLevel is still valid after the
				// form closes.
				Level level = selectedLevel = treeView.GetSelectedLevel();
				EnumLevelType? type = level != null ? GetLevelType(level) : null;
				// Example: if Department is forbidden, selecting a department disables OK, while
				// selecting the root (no kind) or a category enables it.
				btnOK.Enabled = level != null && !(type.HasValue && forbiddenLevels.Contains(type.Value));
			}
		}

		#endregion
	}
}
