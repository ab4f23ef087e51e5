using System.ComponentModel;
using System.Windows.Forms;
using Torvoza.Controls;
namespace Torvoza.Wms
{
    partial class QcUserForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;




        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源,为 true;否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QcUserForm));
            this.dvQCSetting = new Torvoza.Controls.DevGridControl();
            this.gvQCSetting = new Torvoza.Controls.DevGridView();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuContext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvQCSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvQCSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // dvQCSetting
            // 
            this.dvQCSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvQCSetting.Location = new System.Drawing.Point(0, 31);
            this.dvQCSetting.MainView = this.gvQCSetting;
            this.dvQCSetting.Name = "dvQCSetting";
            this.dvQCSetting.Size = new System.Drawing.Size(632, 327);
            this.dvQCSetting.TabIndex = 4;
            this.dvQCSetting.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvQCSetting});
            this.dvQCSetting.DataSourceChanged += new System.EventHandler(this.dvQCSetting_DataSourceChanged);
            // 
            // gvQCSetting
            // 
            this.gvQCSetting.AllowAddRow = true;
            this.gvQCSetting.AllowDeleteRow = true;
            this.gvQCSetting.AllowSetEditColumnColor = true;
            this.gvQCSetting.GridControl = this.dvQCSetting;
            this.gvQCSetting.Name = "gvQCSetting";
            this.gvQCSetting.OptionsNavigation.EnterMoveNextColumn = true;
            this.gvQCSetting.OptionsSelection.InvertSelection = true;
            this.gvQCSetting.OptionsView.ColumnAutoWidth = false;
            this.gvQCSetting.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gvQCSetting.OptionsView.ShowFooter = true;
            this.gvQCSetting.OptionsView.ShowGroupPanel = false;
            this.gvQCSetting.ShowDeleteMessage = true;
            this.gvQCSetting.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gvQCSetting_InitNewRow);
            this.gvQCSetting.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gvQCSetting_ValidatingEditor);
            
            // 
            // QcUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 385);
            this.Controls.Add(this.dvQCSetting);
            this.Name = "QcUserForm";
            this.Text = "QC人员设置";
            this.Load += new System.EventHandler(this.QcUserForm_Load);
            this.Controls.SetChildIndex(this.dvQCSetting, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuContext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvQCSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvQCSetting)).EndInit();
            this.ResumeLayout(false);

        }



        private DevGridControl dvQCSetting;
        private DevGridView gvQCSetting;
      
    }
}
