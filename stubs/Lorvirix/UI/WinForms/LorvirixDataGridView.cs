// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// A data grid whose selected rows can be dragged by their row headers. The drag carries the
    /// rows as a <see cref="DataGridViewRow"/> array in index order; the owner moves the data in
    /// its DragDrop handler (AllowDrop must be set).
    /// </summary>
    public class LorvirixDataGridView : DataGridView
    {
        private Rectangle dragBox = Rectangle.Empty;
        private bool adjusting;
        private Control editor;

        /// <summary>Clears the selection of all cells, rows and columns.</summary>
        public void UnselectAll()
        {
            ClearSelection();
        }

        /// <summary>
        /// Mono's grid follows the list position before it adds the row of a new item, so the
        /// position then points at the new-row line; entering that line then would add another
        /// item. Such a move is left out, as is any move while the grid adjusts the new-row line.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            CurrencyManager manager = GetDataManager();
            // When another list takes the place of the bound one, Mono's grid rebuilds its rows
            // while the list position and the edit still belong to the old list: the edit is
            // dropped and the position reset, as for a newly bound list. The old rows are not
            // laid out meanwhile, as the columns need not fit the new list's items.
            if (ProcessStarter.IsMono && manager != null && manager.Position >= manager.Count)
            {
                typeof(CurrencyManager).GetField("listposition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, -1);
                SuspendLayout();
                adjusting = true;
                CancelEdit();
                adjusting = false;
                ResumeLayout(false);
            }
            if (adjusting || manager != null && rowIndex >= 0 && rowIndex == NewRowIndex && manager.Position == rowIndex)
            {
                return false;
            }
            bool otherCell = CurrentCellAddress != new Point(columnIndex, rowIndex);
            if (otherCell)
            {
                CancelNewRowEdit();
            }
            // Entering the new-row line, Mono moves the list position to the last item and then
            // follows it to that item's row; the position is moved here first, unfollowed.
            if (ProcessStarter.IsMono && manager != null && rowIndex >= 0 && rowIndex == NewRowIndex && manager.Count > 0)
            {
                adjusting = true;
                manager.Position = manager.Count - 1;
                adjusting = false;
            }
            bool moved = base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            // Mono does not begin the edit itself when it enters the new-row line.
            if (moved && otherCell && manager != null && rowIndex >= 0 && rowIndex == NewRowIndex && EditMode == DataGridViewEditMode.EditOnEnter && !IsCurrentCellInEditMode)
            {
                BeginEdit(true);
            }
            return moved;
        }

        /// <summary>
        /// Mono adds the item as soon as the new-row line is entered and drops the line under the
        /// current cell; the item is added instead when text is typed into the line.
        /// </summary>
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            if (GetDataManager() == null)
            {
                base.OnUserAddedRow(e);
            }
        }

        /// <summary>Return in a new-row line in which nothing was typed has no row to end.</summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Return && IsNewRowEdit())
            {
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnLeave(EventArgs e)
        {
            CancelNewRowEdit();
            base.OnLeave(e);
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // Mono's combo-box editing control gets the cell's list but is not set to the cell's
            // value: it shows the item last chosen in any row, and leaving the cell writes that.
            ComboBox combo = e.Control as ComboBox;
            if (ProcessStarter.IsMono && combo != null && combo.DataSource != null)
            {
                adjusting = true;
                combo.SelectedIndex = -1;
                if (CurrentCell.Value != null)
                {
                    combo.SelectedValue = CurrentCell.Value;
                }
                adjusting = false;
            }
            base.OnEditingControlShowing(e);
            if (editor != e.Control)
            {
                if (editor != null)
                {
                    editor.TextChanged -= OnEditorTextChanged;
                }
                editor = e.Control;
                editor.TextChanged += OnEditorTextChanged;
            }
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            if (!adjusting && IsNewRowEdit())
            {
                AddNewRow();
            }
        }

        /// <summary>
        /// The first key typed into the new-row line adds the item, as .NET's grid does.
        /// Mono puts the item's row before the line being typed into: that row is dropped, so the
        /// line takes the item by its index and keeps its editor, and a new empty line follows.
        /// </summary>
        private void AddNewRow()
        {
            CurrencyManager manager = GetDataManager();
            int rowIndex = NewRowIndex;
            adjusting = true;
            manager.AddNew();
            manager.EndCurrentEdit();
            adjusting = false;
            Rows.Remove(Rows[rowIndex]);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(DataGridView).GetField("editing_row", flags).SetValue(this, null);
            typeof(DataGridView).GetMethod("PrepareEditingRow", flags).Invoke(this, new object[] { false, false });
        }

        /// <summary>
        /// Mono ends an edit of the new-row line in which nothing was typed into a row without an
        /// item; such an edit is cancelled instead.
        /// </summary>
        private void CancelNewRowEdit()
        {
            if (IsNewRowEdit())
            {
                adjusting = true;
                CancelEdit();
                adjusting = false;
            }
        }

        private bool IsNewRowEdit()
        {
            return ProcessStarter.IsMono && IsCurrentCellInEditMode && CurrentCellAddress.Y == NewRowIndex && GetDataManager() != null;
        }

        private CurrencyManager GetDataManager()
        {
            return DataSource == null || BindingContext == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            // Mono ends the edit itself when another cell is clicked.
            if (CurrentCellAddress != new Point(hit.ColumnIndex, hit.RowIndex))
            {
                CancelNewRowEdit();
            }
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.RowHeader && hit.RowIndex != NewRowIndex)
            {
                Size size = SystemInformation.DragSize;
                dragBox = new Rectangle(new Point(e.X - size.Width / 2, e.Y - size.Height / 2), size);
            }
            else
            {
                dragBox = Rectangle.Empty;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y))
            {
                dragBox = Rectangle.Empty;
                DataGridViewRow[] rows = GetDraggedRows();
                if (rows.Length > 0)
                {
                    DoDragDrop(rows, DragDropEffects.Move);
                }
                return;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragBox = Rectangle.Empty;
            base.OnMouseUp(e);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            SetDragEffect(e);
            base.OnDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            SetDragEffect(e);
            base.OnDragOver(e);
        }

        private static void SetDragEffect(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(DataGridViewRow[])) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private DataGridViewRow[] GetDraggedRows()
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in SelectedRows)
            {
                if (!row.IsNewRow)
                {
                    rows.Add(row);
                }
            }
            rows.Sort((a, b) => a.Index.CompareTo(b.Index));
            return rows.ToArray();
        }
    }
}
