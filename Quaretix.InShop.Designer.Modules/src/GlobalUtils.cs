/*
 * Two helpers for designer screens: one sets localized header texts on a grid's columns, and one
 * builds a stored file name for an image. SetGridColumnHeaders walks the grid's columns alongside
 * its grid definition. It picks each header from, in rising priority, a text ID, a codebook
 * resource key or parameter template, and an explicit ColumnHeaders array. GetImageFileName
 * appends a hash of the name and a unique ID, then reduces the result to letters, digits and
 * underscores.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules {
	public class GlobalUtils {

		#region Methods

		public void SetGridColumnHeaders(LanguageManager lm, BusinessCore core, AVDataGrid grid, string codebookName) {

			// Nothing happens without a language manager or a definition with columns.
			// grid.Columns[i] is paired with GridDefinition.Columns[i] by position, so both lists
			// must be in the same order.
			if (grid != null && grid.GridDefinition != null && grid.GridDefinition.Columns.Count > 0 && lm != null) {
				for (int i = 0; i <= grid.Columns.Count - 1; i++) {
					GridColumn gridColumn = grid.GridDefinition.Columns[i];

					if (gridColumn.NameTextID > 0)
						grid.Columns[i].HeaderText = lm.GetString(gridColumn.NameTextID);
					else if (!string.IsNullOrEmpty(codebookName)) {
						// The key is built from the codebook and the column name; for example,
						// codebook "Items" and column "Price" give "Items.Grid.colPrice". An empty
						// result leaves the existing header in place.
						string localizedHeaderText = lm.GetString(codebookName + ".Grid.col" + grid.Columns[i].Name);
						if (!string.IsNullOrEmpty(localizedHeaderText))
							grid.Columns[i].HeaderText = localizedHeaderText;

						if (gridColumn.TypeSpec != null) {
							// TypeSpec is compared case-insensitively. For parameter columns the
							// property name is inserted into a shared template, and a lookup that
							// throws yields the "NonExistingParameter" text instead.
							if (gridColumn.TypeSpec.ToLower() == "paramvalue" && !string.IsNullOrEmpty(gridColumn.PropertyUID)) {
								string propertyName = string.Empty;

								try {
									Property property = core.GetProperty(gridColumn.PropertyUID);
									propertyName = property.Name;
								}
								catch (Exception) {
									propertyName = lm.GetString("NonExistingParameter");
								}

								grid.Columns[i].HeaderText = string.Format(lm.GetString("BaseCodebook.Grid.colParameter"), propertyName);
							}
							else if (gridColumn.TypeSpec.ToLower() == "namedvalue" && !string.IsNullOrEmpty(gridColumn.PropertyUID)) {
								string namedValueName = gridColumn.PropertyUID;

								grid.Columns[i].HeaderText = string.Format(lm.GetString("BaseCodebook.Grid.colNamedValue"), namedValueName);
							}
						}
					}

					// This step runs last, so a non-empty ColumnHeaders entry at the column's
					// display index overrides every header chosen above. If the array is too
					// short, the column keeps its header.
					int displayIndex = grid.GridDefinition.Columns[i].DisplayIndex;
					if (grid.ColumnHeaders != null && grid.ColumnHeaders.Length > displayIndex && !string.IsNullOrEmpty(grid.ColumnHeaders[displayIndex]))
						grid.Columns[i].HeaderText = grid.ColumnHeaders[displayIndex];
				}
			}
		}
		
		public string GetImageFileName(string originalFileName, string fileUniqueID) {
			// The hash covers the full original name plus the unique ID, so the same file name
			// with a different ID gives a different result.
			string newFileName = Path.GetFileNameWithoutExtension(originalFileName) + "_" +
				 StringUtils.GetHashCodeInvariant((originalFileName + fileUniqueID).ToString());

			string strChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

			StringBuilder outText = new StringBuilder();

			// Example: "my photo.jpg" becomes "my photo_" plus the hash text, and filtering turns
			// the space and the separator into underscores. Only ASCII letters and digits pass the
			// filter. The extension is appended after filtering, so its dot survives.
			for (int i = 0; i <= newFileName.Length - 1; i++) {
				if (strChars.IndexOf(newFileName[i]) >= 0) {
					outText.Append(newFileName[i]);
				}
				else {
					outText.Append("_");
				}
			}

			outText.Append(Path.GetExtension(originalFileName));

			return outText.ToString();
		}

		#endregion
	}
}
