/*
 * Shows the progress of a data exchange as a read-only grid. Each main action gets a row, and its
 * sub actions are inserted right below it with an indented description. Every action is stored in
 * _Actions under its guid, and it holds its own row, so the setters find an action by guid, change
 * its fields and rewrite only its image and progress cells. Main actions and sub actions share the
 * dictionary; GetAction and GetSubAction each return only their own kind, told apart by ParentGuid
 * and by type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Tabulka postupu vymeny: hlavni akce a pod kazdou jeji podakce (odsazene), s obrazkem stavu
    /// (ImageList: 0 ceka, 1 probiha, 2 chyba, 3 ok, 4 varovani), popisem a postupem (procenta, pocet nebo
    /// podrobnosti od vymeny).
    /// </summary>
    public class ProgressGrid : DataGridView
    {
        private readonly LanguageManager _LanguageManager;
        /// <summary>
        /// Entries leave this dictionary only when the grid becomes empty (see OnRowsRemoved).
        /// </summary>
        private readonly Dictionary<Guid, ProgressAction> _Actions = new Dictionary<Guid, ProgressAction>();
        private ImageList _ImageList;

        public ProgressGrid(LanguageManager languageManager)
        {
            _LanguageManager = languageManager;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            ColumnHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            // Column order matters: AddRow passes the cell values in this order, and UpdateRow
            // writes cells 0 and 2 by index.
            Columns.Add(new DataGridViewImageColumn() { Name = "Image", Width = 24, ImageLayout = DataGridViewImageCellLayout.Normal });
            Columns.Add(new DataGridViewTextBoxColumn() { Name = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            Columns.Add(new DataGridViewTextBoxColumn() { Name = "Progress", Width = 130 });
        }

        public ImageList ImageList
        {
            get { return _ImageList; }
            set { _ImageList = value; }
        }

        /// <summary>
        /// Returns null when there is no list or the index is out of range, so the image cell stays
        /// empty instead of throwing.
        /// </summary>
        private Image StateImage(int index)
        {
            if (_ImageList == null || index < 0 || index >= _ImageList.Images.Count)
                return null;
            return _ImageList.Images[index];
        }

        private void AddRow(ProgressAction action, int index)
        {
            // A non-empty ParentGuid marks a sub action, and a fixed run of spaces in front of the
            // description indents it.
            string indent = action.ParentGuid == Guid.Empty ? string.Empty : "      ";
            if (index < 0 || index > Rows.Count)
                index = Rows.Count;
            Rows.Insert(index, StateImage(action.ImageIndex), indent + action.Description, ProgressText(action));
            action.Row = Rows[index];
            // Assignment through the indexer replaces an entry that has the same guid instead of
            // throwing.
            _Actions[action.Guid] = action;
        }

        /// <summary>
        /// Details take priority over a percentage. A main action with a positive maximum shows
        /// Progress*100/MaximumProgress in whole percent, capped at 100: 30 of 120 gives "25 %",
        /// and 150 of 120 gives "100 %". Sub actions without details, and actions whose maximum is
        /// zero, show nothing, which also rules out a division by zero.
        /// </summary>
        private static string ProgressText(ProgressAction action)
        {
            if (!string.IsNullOrEmpty(action.Details))
                return action.Details;
            if (action.MaximumProgress > 0 && action.ParentGuid == Guid.Empty)
                return string.Format("{0} %", Math.Min(100, action.Progress * 100 / action.MaximumProgress));
            return string.Empty;
        }

        private void UpdateRow(ProgressAction action)
        {
            // When a single row is removed, its action stays in _Actions with a detached Row. This
            // check skips such actions so that nothing is written into a row the grid no longer
            // holds.
            if (action.Row == null || action.Row.DataGridView != this)
                return;
            action.Row.Cells[0].Value = StateImage(action.ImageIndex);
            action.Row.Cells[2].Value = ProgressText(action);
        }

        public Guid AddAction(string description, string details, int imageIndex, long progress, long maximumProgress)
        {
            ProgressAction action = new ProgressAction(Guid.NewGuid(), Guid.Empty, description, details, imageIndex, progress, maximumProgress);
            AddRow(action, Rows.Count);
            return action.Guid;
        }

        public Guid AddSubAction(Guid parentGuid, string description, string details, int imageIndex, long progress, long maximumProgress)
        {
            return AddSubAction(Guid.NewGuid(), parentGuid, description, details, imageIndex, progress, maximumProgress, false);
        }

        /// <summary>
        /// Prida podakci pod hlavni akci parentGuid (za jeji posledni podakci); existujici radek s guid
        /// jen obnovi.
        /// </summary>
        public Guid AddSubAction(Guid guid, Guid parentGuid, string description, string details, int imageIndex, long progress, long maximumProgress, bool isFileSize)
        {
            // An empty guid is replaced by a new one, so the caller has to keep the returned guid
            // to reach the row later.
            if (guid == Guid.Empty)
                guid = Guid.NewGuid();
            ProgressAction existing;
            // For a guid that is already known, only the maximum and the image change.
            // Description, details and progress keep their old values, and no row is added.
            if (_Actions.TryGetValue(guid, out existing))
            {
                existing.MaximumProgress = maximumProgress;
                existing.ImageIndex = imageIndex;
                UpdateRow(existing);
                return guid;
            }
            ProgressSubAction action = new ProgressSubAction(guid, parentGuid, description, details, imageIndex, progress, maximumProgress, isFileSize);
            ProgressAction parent;
            int index = Rows.Count;
            // The new row goes below the parent and below the sub action rows already there. With
            // the parent at row 2 and sub actions at rows 3 and 4, the loop stops at index 5. If
            // the parent has no row in this grid, the sub action is added at the end.
            if (_Actions.TryGetValue(parentGuid, out parent) && parent.Row != null && parent.Row.DataGridView == this)
            {
                index = parent.Row.Index + 1;
                while (index < Rows.Count && FindByRow(Rows[index]) is ProgressSubAction)
                    index++;
            }
            AddRow(action, index);
            return guid;
        }

        /// <summary>
        /// Linear scan over all actions. The insert loop above calls it once per row it steps over.
        /// </summary>
        private ProgressAction FindByRow(DataGridViewRow row)
        {
            foreach (ProgressAction action in _Actions.Values)
                if (action.Row == row)
                    return action;
            return null;
        }

        public ProgressAction GetAction(Guid guid)
        {
            ProgressAction action;
            // A sub action's guid gives null here, so the main action setters ignore it.
            return _Actions.TryGetValue(guid, out action) && action.ParentGuid == Guid.Empty ? action : null;
        }

        public ProgressSubAction GetSubAction(Guid guid)
        {
            ProgressAction action;
            return _Actions.TryGetValue(guid, out action) ? action as ProgressSubAction : null;
        }

        /// <summary>
        /// Like the other setters, this does nothing for an unknown guid or for a guid of the other
        /// kind.
        /// </summary>
        public void SetActionImage(Guid guid, int imageIndex)
        {
            ProgressAction action = GetAction(guid);
            if (action != null)
            {
                action.ImageIndex = imageIndex;
                UpdateRow(action);
            }
        }

        public void SetSubActionImage(Guid guid, int imageIndex)
        {
            ProgressAction action = GetSubAction(guid);
            if (action != null)
            {
                action.ImageIndex = imageIndex;
                UpdateRow(action);
            }
        }

        public void ProgressAction(Guid guid, long progress, string details)
        {
            ProgressAction action = GetAction(guid);
            if (action != null)
            {
                action.Progress = progress;
                action.Details = details;
                UpdateRow(action);
            }
        }

        public void ProgressSubAction(Guid guid, long position, string details)
        {
            ProgressAction action = GetSubAction(guid);
            if (action != null)
            {
                action.Progress = position;
                action.Details = details;
                UpdateRow(action);
            }
        }

        /// <summary>
        /// Postup priprav podakce: pozice a popis (maxCount uz je v popisu).
        /// </summary>
        public void ProgressPreloadSubAction(Guid guid, long position, long maxCount, string details)
        {
            ProgressSubAction(guid, position, details);
        }

        /// <summary>
        /// Vybere radek akce a posune na nej tabulku.
        /// </summary>
        public void FocusAction(Guid guid)
        {
            ProgressAction action;
            if (_Actions.TryGetValue(guid, out action) && action.Row != null && action.Row.DataGridView == this)
            {
                ClearSelection();
                action.Row.Selected = true;
                // Scrolls only when the row is off screen and the grid shows at least one row, so
                // a visible row keeps the current scroll position.
                if (action.Row.Index >= 0 && action.Row.Index < Rows.Count && Rows.Count > 0 && DisplayedRowCount(false) > 0 && !action.Row.Displayed)
                    FirstDisplayedScrollingRowIndex = action.Row.Index;
            }
        }

        /// <summary>
        /// Prekresli tabulku po zmenach radku.
        /// </summary>
        public void UpdateGridLayout()
        {
            Invalidate();
        }

        /// <summary>
        /// All actions are dropped only once the last row is gone. Removing single rows leaves
        /// their entries in place.
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            if (Rows.Count == 0)
                _Actions.Clear();
        }
    }
}
