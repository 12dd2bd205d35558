using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.XLMergeTables;
using Localization = ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    public partial class OptionsTab : CustomTab
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsTab));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.chSetBackColor = new DevExpress.XtraEditors.CheckEdit();
            this.chUpdateIfContainsData = new DevExpress.XtraEditors.CheckEdit();
            this.chUpdateOnlyEmpty = new DevExpress.XtraEditors.CheckEdit();
            this.chAddStatus = new DevExpress.XtraEditors.CheckEdit();
            this.chAddDuplicateRowsToNext = new DevExpress.XtraEditors.CheckEdit();
            this.chAddDuplicateRowsToEnd = new DevExpress.XtraEditors.CheckEdit();
            this.chAddDuplicateRows = new DevExpress.XtraEditors.CheckEdit();
            this.chAddNewRows = new DevExpress.XtraEditors.CheckEdit();
            this.edUpdatedValuesColor = new ObroVik.AddIns.CustomEditors.AdxExcelColorPicker();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new ObroVik.AddIns.Templates.CustomControls.InfoTip();
            this.pictureEdit2 = new ObroVik.AddIns.Templates.CustomControls.InfoTip();
            this.pictureEdit3 = new ObroVik.AddIns.Templates.CustomControls.InfoTip();
            ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chSetBackColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chUpdateIfContainsData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chUpdateOnlyEmpty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddDuplicateRowsToNext.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddDuplicateRowsToEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddDuplicateRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddNewRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // headerToolTip
            // 
            this.headerToolTip.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.headerToolTip.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.headerToolTip.Appearance.Options.UseFont = true;
            this.headerToolTip.Appearance.Options.UseForeColor = true;
            this.headerToolTip.CaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.headerToolTip.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            this.headerToolTip.LookAndFeel.SkinName = "Blue_buttons";
            this.headerToolTip.StepText = " ";
            this.headerToolTip.TabIndex = 45;
            // 
            // chSetBackColor
            // 
            this.chSetBackColor.Location = new System.Drawing.Point(108, 367);
            this.chSetBackColor.Name = "chSetBackColor";
            this.chSetBackColor.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chSetBackColor.Properties.Appearance.Options.UseFont = true;
            this.chSetBackColor.Properties.AutoWidth = true;
            this.chSetBackColor.Properties.Caption = "Set background color of updated cells";
            this.chSetBackColor.Size = new System.Drawing.Size(222, 19);
            this.chSetBackColor.TabIndex = 53;
            this.chSetBackColor.CheckedChanged += new System.EventHandler(this.chSetBackColor_CheckedChanged);
            // 
            // chUpdateIfContainsData
            // 
            this.chUpdateIfContainsData.Location = new System.Drawing.Point(108, 305);
            this.chUpdateIfContainsData.Name = "chUpdateIfContainsData";
            this.chUpdateIfContainsData.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chUpdateIfContainsData.Properties.Appearance.Options.UseFont = true;
            this.chUpdateIfContainsData.Properties.AutoWidth = true;
            this.chUpdateIfContainsData.Properties.Caption = "Update only if cells from the Lookup Table contain data";
            this.chUpdateIfContainsData.Size = new System.Drawing.Size(315, 19);
            this.chUpdateIfContainsData.TabIndex = 52;
            this.chUpdateIfContainsData.CheckedChanged += new System.EventHandler(this.chUpdateIfContainsData_CheckedChanged);
            // 
            // chUpdateOnlyEmpty
            // 
            this.chUpdateOnlyEmpty.Location = new System.Drawing.Point(108, 281);
            this.chUpdateOnlyEmpty.Name = "chUpdateOnlyEmpty";
            this.chUpdateOnlyEmpty.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chUpdateOnlyEmpty.Properties.Appearance.Options.UseFont = true;
            this.chUpdateOnlyEmpty.Properties.AutoWidth = true;
            this.chUpdateOnlyEmpty.Properties.Caption = "Update only empty and new cells in the Main Table";
            this.chUpdateOnlyEmpty.Size = new System.Drawing.Size(292, 19);
            this.chUpdateOnlyEmpty.TabIndex = 51;
            this.chUpdateOnlyEmpty.CheckedChanged += new System.EventHandler(this.chUpdateOnlyEmpty_CheckedChanged);
            // 
            // chAddStatus
            // 
            this.chAddStatus.Location = new System.Drawing.Point(108, 215);
            this.chAddStatus.Name = "chAddStatus";
            this.chAddStatus.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chAddStatus.Properties.Appearance.Options.UseFont = true;
            this.chAddStatus.Properties.AutoWidth = true;
            this.chAddStatus.Properties.Caption = "Add the status column";
            this.chAddStatus.Size = new System.Drawing.Size(142, 19);
            this.chAddStatus.TabIndex = 50;
            this.chAddStatus.CheckedChanged += new System.EventHandler(this.chAddStatus_CheckedChanged);
            // 
            // chAddDuplicateRowsToNext
            // 
            this.chAddDuplicateRowsToNext.Location = new System.Drawing.Point(125, 191);
            this.chAddDuplicateRowsToNext.Name = "chAddDuplicateRowsToNext";
            this.chAddDuplicateRowsToNext.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chAddDuplicateRowsToNext.Properties.Appearance.Options.UseFont = true;
            this.chAddDuplicateRowsToNext.Properties.AutoWidth = true;
            this.chAddDuplicateRowsToNext.Properties.Caption = "Insert rows with duplicate matching values after the row with the same value";
            this.chAddDuplicateRowsToNext.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((DevExpress.XtraEditors.Controls.CheckStyles.Default | DevExpress.XtraEditors.Controls.CheckStyles.Radio)));
            this.chAddDuplicateRowsToNext.Size = new System.Drawing.Size(425, 19);
            this.chAddDuplicateRowsToNext.TabIndex = 49;
            this.chAddDuplicateRowsToNext.CheckedChanged += new System.EventHandler(this.chAddDuplicateRowsToNext_CheckedChanged);
            // 
            // chAddDuplicateRowsToEnd
            // 
            this.chAddDuplicateRowsToEnd.Location = new System.Drawing.Point(125, 167);
            this.chAddDuplicateRowsToEnd.Name = "chAddDuplicateRowsToEnd";
            this.chAddDuplicateRowsToEnd.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chAddDuplicateRowsToEnd.Properties.Appearance.Options.UseFont = true;
            this.chAddDuplicateRowsToEnd.Properties.AutoWidth = true;
            this.chAddDuplicateRowsToEnd.Properties.Caption = "Add the rows with duplicate matching values at the end of the main table";
            this.chAddDuplicateRowsToEnd.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((DevExpress.XtraEditors.Controls.CheckStyles.Default | DevExpress.XtraEditors.Controls.CheckStyles.Radio)));
            this.chAddDuplicateRowsToEnd.Size = new System.Drawing.Size(409, 19);
            this.chAddDuplicateRowsToEnd.TabIndex = 48;
            this.chAddDuplicateRowsToEnd.CheckedChanged += new System.EventHandler(this.chAddDuplicateRowsToEnd_CheckedChanged);
            // 
            // chAddDuplicateRows
            // 
            this.chAddDuplicateRows.Location = new System.Drawing.Point(108, 143);
            this.chAddDuplicateRows.Name = "chAddDuplicateRows";
            this.chAddDuplicateRows.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chAddDuplicateRows.Properties.Appearance.Options.UseFont = true;
            this.chAddDuplicateRows.Properties.AutoWidth = true;
            this.chAddDuplicateRows.Properties.Caption = "Paste additional rows that are not present in your main table";
            this.chAddDuplicateRows.Size = new System.Drawing.Size(339, 19);
            this.chAddDuplicateRows.TabIndex = 47;
            this.chAddDuplicateRows.CheckedChanged += new System.EventHandler(this.chAddDuplicateRows_CheckedChanged);
            // 
            // chAddNewRows
            // 
            this.chAddNewRows.Location = new System.Drawing.Point(108, 119);
            this.chAddNewRows.Name = "chAddNewRows";
            this.chAddNewRows.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chAddNewRows.Properties.Appearance.Options.UseFont = true;
            this.chAddNewRows.Properties.AutoWidth = true;
            this.chAddNewRows.Properties.Caption = "Add non-matching rows to the end of the Main Table";
            this.chAddNewRows.Size = new System.Drawing.Size(305, 19);
            this.chAddNewRows.TabIndex = 46;
            this.chAddNewRows.CheckedChanged += new System.EventHandler(this.chAddNewRows_CheckedChanged);
            // 
            // edUpdatedValuesColor
            // 
            this.edUpdatedValuesColor.Color = System.Drawing.Color.SkyBlue;
            this.edUpdatedValuesColor.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.edUpdatedValuesColor.Location = new System.Drawing.Point(337, 366);
            this.edUpdatedValuesColor.MaximumSize = new System.Drawing.Size(300, 24);
            this.edUpdatedValuesColor.MinimumSize = new System.Drawing.Size(0, 24);
            this.edUpdatedValuesColor.Name = "edUpdatedValuesColor";
            this.edUpdatedValuesColor.Size = new System.Drawing.Size(86, 24);
            this.edUpdatedValuesColor.TabIndex = 54;
            this.edUpdatedValuesColor.ColorChanged += new System.EventHandler(this.edUpdatedValuesColor_ColorChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControl3.Location = new System.Drawing.Point(91, 345);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(76, 15);
            this.labelControl3.TabIndex = 30;
            this.labelControl3.Text = "Highlight cells";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControl2.Location = new System.Drawing.Point(91, 259);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(64, 15);
            this.labelControl2.TabIndex = 27;
            this.labelControl2.Text = "Update cells";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControl1.Location = new System.Drawing.Point(91, 95);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(122, 15);
            this.labelControl1.TabIndex = 21;
            this.labelControl1.Text = "Add rows and columns";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.BindControl = this.chAddNewRows;
            this.pictureEdit1.EditValue = ((object)(resources.GetObject("pictureEdit1.EditValue")));
            this.pictureEdit1.Location = new System.Drawing.Point(413, 121);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Size = new System.Drawing.Size(16, 16);
            toolTipItem1.Appearance.Image = global::ObroVik.AddIns.XLMergeTables.AddinImages.add_non_matching_rows;
            toolTipItem1.Appearance.Options.UseImage = true;
            toolTipItem1.Image = global::ObroVik.AddIns.XLMergeTables.AddinImages.add_non_matching_rows;
            superToolTip1.Items.Add(toolTipItem1);
            this.pictureEdit1.SuperTip = superToolTip1;
            this.pictureEdit1.SuperTipImage = global::ObroVik.AddIns.XLMergeTables.AddinImages.add_non_matching_rows;
            this.pictureEdit1.TabIndex = 54;
            this.pictureEdit1.TipStyle = ObroVik.AddIns.Templates.CustomControls.InfoTipStyle.Standard;
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.BindControl = this.chAddDuplicateRowsToEnd;
            this.pictureEdit2.EditValue = ((object)(resources.GetObject("pictureEdit2.EditValue")));
            this.pictureEdit2.Location = new System.Drawing.Point(534, 169);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.ReadOnly = true;
            this.pictureEdit2.Size = new System.Drawing.Size(16, 16);
            toolTipItem2.Appearance.Image = global::ObroVik.AddIns.XLMergeTables.AddinImages.add_dupe_to_the_end;
            toolTipItem2.Appearance.Options.UseImage = true;
            toolTipItem2.Image = global::ObroVik.AddIns.XLMergeTables.AddinImages.add_dupe_to_the_end;
            superToolTip2.Items.Add(toolTipItem2);
            this.pictureEdit2.SuperTip = superToolTip2;
            this.pictureEdit2.SuperTipImage = global::ObroVik.AddIns.XLMergeTables.AddinImages.add_dupe_to_the_end;
            this.pictureEdit2.TabIndex = 55;
            this.pictureEdit2.TipStyle = ObroVik.AddIns.Templates.CustomControls.InfoTipStyle.Standard;
            // 
            // pictureEdit3
            // 
            this.pictureEdit3.BindControl = this.chAddDuplicateRowsToNext;
            this.pictureEdit3.EditValue = ((object)(resources.GetObject("pictureEdit3.EditValue")));
            this.pictureEdit3.Location = new System.Drawing.Point(550, 193);
            this.pictureEdit3.Name = "pictureEdit3";
            this.pictureEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit3.Properties.ReadOnly = true;
            this.pictureEdit3.Size = new System.Drawing.Size(16, 16);
            toolTipItem3.Appearance.Image = global::ObroVik.AddIns.XLMergeTables.AddinImages.insert_dupe;
            toolTipItem3.Appearance.Options.UseImage = true;
            toolTipItem3.Image = global::ObroVik.AddIns.XLMergeTables.AddinImages.insert_dupe;
            superToolTip3.Items.Add(toolTipItem3);
            this.pictureEdit3.SuperTip = superToolTip3;
            this.pictureEdit3.SuperTipImage = global::ObroVik.AddIns.XLMergeTables.AddinImages.insert_dupe;
            this.pictureEdit3.TabIndex = 56;
            this.pictureEdit3.TipStyle = ObroVik.AddIns.Templates.CustomControls.InfoTipStyle.Standard;
            // 
            // OptionsTab
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureEdit3);
            this.Controls.Add(this.pictureEdit2);
            this.Controls.Add(this.pictureEdit1);
            this.Controls.Add(this.chSetBackColor);
            this.Controls.Add(this.chUpdateIfContainsData);
            this.Controls.Add(this.chUpdateOnlyEmpty);
            this.Controls.Add(this.chAddStatus);
            this.Controls.Add(this.chAddDuplicateRowsToNext);
            this.Controls.Add(this.chAddDuplicateRowsToEnd);
            this.Controls.Add(this.chAddDuplicateRows);
            this.Controls.Add(this.chAddNewRows);
            this.Controls.Add(this.edUpdatedValuesColor);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Name = "OptionsTab";
            this.ParentChanged += new System.EventHandler(this.OptionsTab_ParentChanged);
            this.Controls.SetChildIndex(this.labelControl1, 0);
            this.Controls.SetChildIndex(this.labelControl2, 0);
            this.Controls.SetChildIndex(this.labelControl3, 0);
            this.Controls.SetChildIndex(this.edUpdatedValuesColor, 0);
            this.Controls.SetChildIndex(this.headerToolTip, 0);
            this.Controls.SetChildIndex(this.chAddNewRows, 0);
            this.Controls.SetChildIndex(this.chAddDuplicateRows, 0);
            this.Controls.SetChildIndex(this.chAddDuplicateRowsToEnd, 0);
            this.Controls.SetChildIndex(this.chAddDuplicateRowsToNext, 0);
            this.Controls.SetChildIndex(this.chAddStatus, 0);
            this.Controls.SetChildIndex(this.chUpdateOnlyEmpty, 0);
            this.Controls.SetChildIndex(this.chUpdateIfContainsData, 0);
            this.Controls.SetChildIndex(this.chSetBackColor, 0);
            this.Controls.SetChildIndex(this.pictureEdit1, 0);
            this.Controls.SetChildIndex(this.pictureEdit2, 0);
            this.Controls.SetChildIndex(this.pictureEdit3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chSetBackColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chUpdateIfContainsData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chUpdateOnlyEmpty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddDuplicateRowsToNext.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddDuplicateRowsToEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddDuplicateRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chAddNewRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region private variables
        private IContainer components;

        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private CustomEditors.AdxExcelColorPicker edUpdatedValuesColor;
        private CheckEdit chAddNewRows;
        private CheckEdit chAddDuplicateRows;
        private CheckEdit chAddDuplicateRowsToEnd;
        private CheckEdit chAddDuplicateRowsToNext;
        private CheckEdit chAddStatus;
        private CheckEdit chUpdateOnlyEmpty;
        private CheckEdit chUpdateIfContainsData;
        private CheckEdit chSetBackColor;
        private ObroVik.AddIns.Templates.CustomControls.InfoTip pictureEdit1;
        private ObroVik.AddIns.Templates.CustomControls.InfoTip pictureEdit2;
        private ObroVik.AddIns.Templates.CustomControls.InfoTip pictureEdit3;
        #endregion
    }
}
