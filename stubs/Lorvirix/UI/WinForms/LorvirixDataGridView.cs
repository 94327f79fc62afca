// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Drawing;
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

        /// <summary>Clears the selection of all cells, rows and columns.</summary>
        public void UnselectAll()
        {
            ClearSelection();
        }

        /// <summary>
        /// Mono's grid follows the list position before it adds the row of a new item, so the
        /// position then points at the new-row line; entering that line adds another item and the
        /// grid fails. Such a move is left out: the row is added by the list change that follows.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            CurrencyManager manager = DataSource == null || BindingContext == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager;
            if (manager != null && rowIndex >= 0 && rowIndex == NewRowIndex && manager.Position == rowIndex)
            {
                return false;
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            HitTestInfo hit = HitTest(e.X, e.Y);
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
