// Stands in for DevExpress, which no registry here serves: the members this program calls, on WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// A grid shown through its MainView.
    /// </summary>
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public BaseView MainView { get; set; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return keyData == Keys.Enter && ((GridView)MainView).OptionsNavigation.EnterMoveNextColumn ? ProcessTabKey(Keys.Tab) : base.ProcessDialogKey(keyData);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { ShowAlways }

    public class BaseView : ISupportInitialize
    {
        public string Name { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class InitNewRowEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
    }

    public class GridColumn
    {
        internal DataGridViewColumn _Column;

        public string FieldName => _Column.DataPropertyName;

        public string Caption { get => _Column.HeaderText; set => _Column.HeaderText = value; }
    }

    public class GridColumnCollection
    {
        internal DataGridView _Grid;

        public GridColumn this[string fieldName] => _Grid.Columns[fieldName] == null ? null : new GridColumn { _Column = _Grid.Columns[fieldName] };
    }

    public class OptionsBehavior
    {
        internal GridView _View;

        /// <summary>
        /// Editable has only a setter in this stub; DevExpress also lets it be read.
        /// </summary>
        public bool Editable { set => _View.GridControl.ReadOnly = !value; }
    }

    public class OptionsNavigation
    {
        public bool EnterMoveNextColumn { get; set; }
    }

    public class OptionsSelection
    {
        public bool InvertSelection { get; set; }
    }

    public class OptionsView
    {
        internal GridView _View;

        public bool ColumnAutoWidth { set => _View.GridControl.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>
        /// ShowFooter and ShowGroupPanel are only stored in this stub and change nothing on screen,
        /// unlike DevExpress, where they show the view's footer and group panel.
        /// </summary>
        public bool ShowFooter { get; set; }

        public bool ShowGroupPanel { get; set; }
    }

    /// <summary>
    /// The rows of a GridControl bound to a DataTable; a row handle is the index of a grid row.
    /// </summary>
    public class GridView : BaseView
    {
        private GridControl _Grid;

        public GridView()
        {
            OptionsBehavior = new OptionsBehavior { _View = this };
            OptionsView = new OptionsView { _View = this };
        }

        public event InitNewRowEventHandler InitNewRow;

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public OptionsBehavior OptionsBehavior { get; }

        public OptionsNavigation OptionsNavigation { get; } = new OptionsNavigation();

        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();

        public OptionsView OptionsView { get; }

        public GridColumnCollection Columns => new GridColumnCollection { _Grid = _Grid };

        public GridColumn FocusedColumn => new GridColumn { _Column = _Grid.CurrentCell.OwningColumn };

        public int FocusedRowHandle => _Grid.CurrentCellAddress.Y;

        public virtual GridControl GridControl
        {
            get => _Grid;
            set
            {
                _Grid = value;
                _Grid.CellValidating += Grid_CellValidating;
            }
        }

        /// <summary>
        /// The handle of the grid row that shows the row at this index of the bound table.
        /// </summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            DataRow dr = ((DataTable)_Grid.DataSource).Rows[dataSourceIndex];
            return _Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((DataRowView)r.DataBoundItem).Row == dr)?.Index ?? int.MinValue;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            ((DataRowView)_Grid.Rows[rowHandle].DataBoundItem)[fieldName] = value;
        }

        public void PostEditor()
        {
            _Grid.EndEdit();
        }

        public void UpdateCurrentRow()
        {
            _Grid.BindingContext[_Grid.DataSource].EndCurrentEdit();
        }

        public void BestFitColumns()
        {
            _Grid.AutoResizeColumns();
        }

        protected void RaiseInitNewRow(int rowHandle)
        {
            InitNewRow?.Invoke(this, new InitNewRowEventArgs { RowHandle = rowHandle });
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_Grid.IsCurrentCellInEditMode)
            {
                BaseContainerValidateEditorEventArgs args = new BaseContainerValidateEditorEventArgs { Value = e.FormattedValue };
                ValidatingEditor?.Invoke(this, args);
                e.Cancel = !args.Valid;
                _Grid.Rows[e.RowIndex].ErrorText = args.ErrorText;
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        /// <summary>
        /// This stub shows the standard WinForms MessageBox, unlike DevExpress, whose
        /// XtraMessageBox shows its own skinned dialog.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public object Value { get; internal set; }

        public bool Valid { get; set; } = true;

        public string ErrorText { get; set; }
    }
}

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs { }

    public class Bar : ToolStrip { }

    public class PopupMenu : ContextMenuStrip, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>
    /// A toolbar button.
    /// </summary>
    public class BarItem : ToolStripButton
    {
        public event ItemClickEventHandler ItemClick;

        public string Caption { get => Text; set => Text = value; }

        public Image Glyph { get => Image; set => Image = value; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }
}
