/*
 * Maintains the list of QC users in one editable grid bound to the "QcUser" table. Load builds the
 * toolbar first and then binds the data, because SetControlStatus uses the toolbar manager. The
 * grid stays read-only until Edit is clicked. Save commits the pending cell edit, deletes rows
 * without a UserNo, saves the table's DataSet and returns to view mode. Cancel rolls back every
 * change since the last load or save, and each UserNo entry is checked against the other rows for
 * duplicates.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using Torvoza.Controls;
using Torvoza.Eip;
using Torvoza.Core;
using Torvoza.Fgs.Agent;
using Torvoza.Common;

namespace Torvoza.Wms
{
    /// <summary>
    /// QcUserForm
    /// </summary>
    public partial class QcUserForm : FormBill
    {
        /// <summary>
        /// Created in ToolbarSetting and used by every SetControlStatus call, so it must exist
        /// before any status change.
        /// </summary>
        private ToolbarManager _BarManager = null;

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public QcUserForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Toolbar Setting
        /// </summary>
        private void ToolbarSetting()
        {
            _BarManager = new ToolbarManager(barNavigation, imageList1, barStatus);
            AccessRightManager.SetAccessRight(_BarManager, "WMS_QcUser");
            #region Set the Toolbar Structure
            // New/Save/Cancel/Exit
            _BarManager.InitToolbar(new ToolbarItems[] { ToolbarItems.New, ToolbarItems.Save, ToolbarItems.Cancel, ToolbarItems.Exit },
                                    new ToolbarItems[] { ToolbarItems.Save, ToolbarItems.Exit });
            #endregion


            _BarManager.GetBarItem(ToolbarItems.Save).ItemClick += new ItemClickEventHandler(ToolbarSave_Click);
            _BarManager.GetBarItem(ToolbarItems.Cancel).ItemClick += new ItemClickEventHandler(ToolbarCancel_Click);
            _BarManager.GetBarItem(ToolbarItems.Exit).ItemClick += new ItemClickEventHandler(ToolbarExit_Click);
            _BarManager.GetBarItem(ToolbarItems.New).ItemClick += new ItemClickEventHandler(ToolbarNew_Click);


            // The New button is reused as the Edit button: only its caption and icon change, and
            // its handler unlocks the grid without adding a row.
            _BarManager.GetBarItem(ToolbarItems.New).Caption = LanguageManager.GetLanguage("", "", "编辑(&E)");
            _BarManager.GetBarItem(ToolbarItems.New).Glyph = imageList1.Images["Modify"];
        }



        private void ToolbarCancel_Click(object sender, ItemClickEventArgs e)
        {
            // Button2 makes No the default, so pressing Enter keeps the unsaved edits.
            if (XtraMessageBox.Show("数据未保存，是否撤消？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                // RejectChanges restores every row to its last accepted state, undoing added,
                // edited and deleted rows alike.
                SetControlStatus(EditStatus.View);
                ((DataTable)dvQCSetting.DataSource).RejectChanges();
            }
        }


        private void ToolbarSave_Click(object sender, ItemClickEventArgs e)
        {

            // Commits the value still in the active cell editor and the focused row to the
            // DataTable, so the last typed value is included in the save.
            gvQCSetting.PostEditor();
            gvQCSetting.UpdateCurrentRow();
            DataTable dt = (DataTable)dvQCSetting.DataSource;  //get data from gridview
            DataSet ds = null; 
            DataRow dr;

            if (dt != null) 
            {
                #region Delete Null Data
                // The loop runs backwards because deleting an Added row removes it from Rows and
                // shifts the later indexes. For example, with three rows where row 2 is new and
                // has no UserNo, row 2 is dropped and rows 1 and 0 keep their indexes.
                for (int i = dt.Rows.Count - 1 ; i >= 0; i--) 
                {
                    dr = dt.Rows[i];
                    // Skips rows that are already deleted, since reading a field of a deleted row
                    // throws.
                    if (dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached) 
                    {
                        continue;
                    }
                    else
                    {
                        string sUserNo = ConvertService.ConvertToString(dr["UserNo"]);
                        if (string.IsNullOrEmpty(sUserNo))
                        {
                            // An existing row whose UserNo was cleared is marked Deleted here, so
                            // it is removed from storage on save.
                            dr.Delete();
    
                        }
                    }
                }
                #endregion

                // ds is still null at this point, so the table's own DataSet is the one that gets
                // saved.
                if (ds == null)
                {
                    ds = dt.DataSet;
                }
                else
                {
                    ds.Tables.Add(dt);
                }
            }

            #region Save Data
            if (ds != null)
            {
                Generic.SaveDataSet(ds);
                XtraMessageBox.Show(LanguageManager.GetLanguage("", "SaveSucceed", "保存成功！"), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            // Marks every row as Unchanged, so a later Cancel does not undo data that has been
            // saved.
            ds.AcceptChanges();
            #endregion

            CurrentEditStatus = EditStatus.View;
            SetControlStatus(CurrentEditStatus);


        }

        private void ToolbarExit_Click(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        private void ToolbarNew_Click(object sender, ItemClickEventArgs e)
        {
            SetControlStatus(EditStatus.Edit);
        }

        private void GetGridData()
        {
            DataTable dt = Generic.GetTableData("QcUser");
            dvQCSetting.DataSource = dt;
            // The table's key is removed after binding, so rows can be added or changed
            // in the grid without the key constraint rejecting them.
            GenericCommon.RemoveDataTableKey(dt);
            SetControlStatus(EditStatus.View);
        }


        //Set the control status according to EditStatus
        private void SetControlStatus(EditStatus currentEditStatus)
        {
            switch (currentEditStatus)
            {
                // View locks the grid, and Add or Edit unlocks it. Any other status leaves the
                // grid's editability as it is but is still passed to the toolbar.
                case EditStatus.View:
                    gvQCSetting.OptionsBehavior.Editable = false;
                    break;

                case EditStatus.Add:
                case EditStatus.Edit:
                    gvQCSetting.OptionsBehavior.Editable = true;
                    break;
            }
            _BarManager.SetBarItemStatus(currentEditStatus);
        }

        private void QcUserForm_Load(object sender, EventArgs e)
        {
            ToolbarSetting();
            GetGridData();
        }

        private void dvQCSetting_DataSourceChanged(object sender, EventArgs e)
        {
            // Runs every time the grid is rebound, so the captions and column widths are applied
            // to the new columns.
            LanguageManager.GridViewSetCaption(gvQCSetting, "", new string[]{"UserNo","UserName","ShutOut"}, new string[]{"QC人员代码","姓名","停用"});
            GenericCommon.GridViewBestFitColumns(gvQCSetting);
        }

        private void gvQCSetting_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Only UserNo edits are checked, and e.Value is the new value before it is written to
            // the row.
            if (gvQCSetting.FocusedColumn.FieldName == "UserNo")
            {
                string sUserNo = ConvertService.ConvertToString(e.Value);
                if (IsQCIDExist(sUserNo))
                {
                    XtraMessageBox.Show(LanguageManager.GetLanguage("", "", "此QC人员代码已存在！"), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    e.Valid = false;
                    e.ErrorText = "此QC人员代码已存在";
                }
            }
        }

        /// <summary>
        /// QC人员代码是否已被其他行使用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IsQCIDExist(string id)
        {
            DataTable dt = (DataTable)dvQCSetting.DataSource;
            // Single quotes are doubled so the filter stays a valid literal. For example, O'Neil
            // becomes 'O''Neil', and a null id is searched for as an empty string.
            DataRow dr = GenericCommon.GetDataRowByDataTableSelect(dt, "UserNo = '" + (id ?? string.Empty).Replace("'", "''") + "'");
            if (dr != null)
            {
                // A match on the focused row itself is not a duplicate, which covers retyping the
                // same code. The row's table index is converted to a grid handle for the
                // comparison.
                if (gvQCSetting.GetRowHandle(dt.Rows.IndexOf(dr)) == gvQCSetting.FocusedRowHandle)
                    return false;
                else
                return true;
            }
            else
            {
                return false;
            }
        }

        private void gvQCSetting_InitNewRow(object sender, InitNewRowEventArgs e)
        {

            // New rows start with ShutOut set to false, so the flag is never left empty.
            gvQCSetting.SetRowCellValue(e.RowHandle, "ShutOut", false);
        }

    }
}
