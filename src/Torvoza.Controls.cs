/*
 * A grid control passes each key to its DevGridView first, and that view adds a blank row on Down
 * from the last row or deletes the focused row on Delete, but only while the grid is not
 * read-only. A blank row is added to the bound DataTable, and the view raises InitNewRow for it so
 * the form can fill in defaults. Each time the grid's read-only state changes, the view recolours
 * the columns.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Controls
{
    /// <summary>
    /// A grid whose keys go to its DevGridView first.
    /// </summary>
    public class DevGridControl : GridControl
    {
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // If the view handled the key, the grid's own handling is skipped, so Down on the last
            // row adds a row without the grid also moving the cursor; a MainView that is not a
            // DevGridView gives null, which is not true, so the grid handles the key itself.
            return (MainView as DevGridView)?.ProcessKey(e.KeyCode) == true || base.ProcessDataGridViewKey(e);
        }
    }

    /// <summary>
    /// A grid view that, while editable, adds a row on Down from the last row, deletes the focused
    /// row on Delete and colours its editable columns.
    /// </summary>
    public class DevGridView : GridView
    {
        public bool AllowAddRow { get; set; }

        public bool AllowDeleteRow { get; set; }

        public bool AllowSetEditColumnColor { get; set; }

        public bool ShowDeleteMessage { get; set; }

        public override GridControl GridControl
        {
            get => base.GridControl;
            set
            {
                base.GridControl = value;
                // A handler is added each time the property is set; DataGridViewColumn.ReadOnly
                // also reads true while the whole grid is read-only, so columns turn light yellow
                // only in edit mode.
                value.ReadOnlyChanged += (sender, e) =>
                {
                    foreach (DataGridViewColumn dc in value.Columns)
                    {
                        dc.DefaultCellStyle.BackColor = AllowSetEditColumnColor && !dc.ReadOnly ? Color.LightYellow : Color.Empty;
                    }
                };
            }
        }

        internal bool ProcessKey(Keys key)
        {
            GridControl grid = GridControl;
            if (grid.ReadOnly)
            {
                return false;
            }
            // For example, with two rows and the cursor on row 1, the cursor is on the last row
            // (Count - 1 = 1), so a row is added.
            if (key == Keys.Down && AllowAddRow && grid.CurrentCellAddress.Y == grid.Rows.Count - 1)
            {
                DataTable dt = (DataTable)grid.DataSource;
                dt.Rows.Add(dt.NewRow());
                // The new table row is mapped to the index of the grid row that shows it, which is
                // the handle that InitNewRow and the new current cell use.
                int rowHandle = GetRowHandle(dt.Rows.Count - 1);
                RaiseInitNewRow(rowHandle);
                grid.CurrentCell = grid.Rows[rowHandle].Cells[0];
                return true;
            }
            if (key == Keys.Delete && AllowDeleteRow && grid.CurrentRow != null && !grid.IsCurrentCellInEditMode)
            {
                // Answering No still returns true, so the grid never handles Delete itself; Delete
                // only marks a loaded row as Deleted, but it removes a row that was added and
                // never saved.
                if (!ShowDeleteMessage || XtraMessageBox.Show("是否删除当前行？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ((DataRowView)grid.CurrentRow.DataBoundItem).Row.Delete();
                }
                return true;
            }
            return false;
        }
    }
}
