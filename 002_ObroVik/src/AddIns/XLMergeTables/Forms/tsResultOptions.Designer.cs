namespace ObroVik.AddIns.XLMergeTables.Forms
{
    partial class tsResultOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel ResultOptionsTitlePanel;
        private System.Windows.Forms.PictureBox ResultOptionsTitleImage;
        private DevExpress.XtraEditors.LabelControl ResultOptionsTitleLabel;
        private DevExpress.XtraEditors.PanelControl ResultOptionsMainPanel;
        private DevExpress.XtraEditors.LabelControl lblOptionsMatchingRows;
        private DevExpress.XtraEditors.CheckEdit cbAddNewRows;
        private DevExpress.XtraEditors.CheckEdit cbInsertUpdateStatusColumn;
        private DevExpress.XtraEditors.LabelControl lblOptionsNONMatchingRows;
        private DevExpress.XtraEditors.CheckEdit cbUpdateOnlyEmptyMasterTableValues;
        private DevExpress.XtraEditors.CheckEdit cbUpdateWithNonEmptyValues;
        private DevExpress.XtraEditors.LabelControl lblOptionsOther;
        private DevExpress.XtraEditors.CheckEdit cbClearColorOfNonUpdatedCells;
        private DevExpress.XtraEditors.CheckEdit cbChangeUpdatedValuesColor;
        private DevExpress.XtraEditors.ColorPickEdit edUpdatedValuesColor;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            ResultOptionsTitlePanel = new System.Windows.Forms.Panel();
            ResultOptionsTitleImage = new System.Windows.Forms.PictureBox();
            ResultOptionsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            ResultOptionsMainPanel = new DevExpress.XtraEditors.PanelControl();
            lblOptionsMatchingRows = new DevExpress.XtraEditors.LabelControl();
            cbAddNewRows = new DevExpress.XtraEditors.CheckEdit();
            cbInsertUpdateStatusColumn = new DevExpress.XtraEditors.CheckEdit();
            lblOptionsNONMatchingRows = new DevExpress.XtraEditors.LabelControl();
            cbUpdateOnlyEmptyMasterTableValues = new DevExpress.XtraEditors.CheckEdit();
            cbUpdateWithNonEmptyValues = new DevExpress.XtraEditors.CheckEdit();
            lblOptionsOther = new DevExpress.XtraEditors.LabelControl();
            cbClearColorOfNonUpdatedCells = new DevExpress.XtraEditors.CheckEdit();
            cbChangeUpdatedValuesColor = new DevExpress.XtraEditors.CheckEdit();
            edUpdatedValuesColor = new DevExpress.XtraEditors.ColorPickEdit();
            ResultOptionsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ResultOptionsTitleImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ResultOptionsMainPanel)).BeginInit();
            ResultOptionsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbAddNewRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbInsertUpdateStatusColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbUpdateOnlyEmptyMasterTableValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbUpdateWithNonEmptyValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbClearColorOfNonUpdatedCells.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbChangeUpdatedValuesColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edUpdatedValuesColor.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ResultOptionsTitlePanel
            // 
            ResultOptionsTitlePanel.Controls.Add(ResultOptionsTitleImage);
            ResultOptionsTitlePanel.Controls.Add(ResultOptionsTitleLabel);
            ResultOptionsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            ResultOptionsTitlePanel.Location = new System.Drawing.Point(0, 0);
            ResultOptionsTitlePanel.Name = "ResultOptionsTitlePanel";
            ResultOptionsTitlePanel.Size = new System.Drawing.Size(427, 60);
            ResultOptionsTitlePanel.TabIndex = 20;
            // 
            // ResultOptionsTitleImage
            // 
            ResultOptionsTitleImage.BackColor = System.Drawing.Color.Transparent;
            ResultOptionsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            ResultOptionsTitleImage.Location = new System.Drawing.Point(367, 0);
            ResultOptionsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            ResultOptionsTitleImage.Name = "ResultOptionsTitleImage";
            ResultOptionsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            ResultOptionsTitleImage.Size = new System.Drawing.Size(60, 60);
            ResultOptionsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            ResultOptionsTitleImage.TabIndex = 5;
            ResultOptionsTitleImage.TabStop = false;
            // 
            // ResultOptionsTitleLabel
            // 
            ResultOptionsTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ResultOptionsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            ResultOptionsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            ResultOptionsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            ResultOptionsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            ResultOptionsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            ResultOptionsTitleLabel.Location = new System.Drawing.Point(0, 0);
            ResultOptionsTitleLabel.Name = "ResultOptionsTitleLabel";
            ResultOptionsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            ResultOptionsTitleLabel.Size = new System.Drawing.Size(367, 60);
            ResultOptionsTitleLabel.TabIndex = 1;
            ResultOptionsTitleLabel.Text = "Choose additional options that will be applied to the Master Table";
            // 
            // ResultOptionsMainPanel
            // 
            ResultOptionsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ResultOptionsMainPanel.Controls.Add(edUpdatedValuesColor);
            ResultOptionsMainPanel.Controls.Add(lblOptionsOther);
            ResultOptionsMainPanel.Controls.Add(lblOptionsNONMatchingRows);
            ResultOptionsMainPanel.Controls.Add(lblOptionsMatchingRows);
            ResultOptionsMainPanel.Controls.Add(cbInsertUpdateStatusColumn);
            ResultOptionsMainPanel.Controls.Add(cbAddNewRows);
            ResultOptionsMainPanel.Controls.Add(cbClearColorOfNonUpdatedCells);
            ResultOptionsMainPanel.Controls.Add(cbUpdateWithNonEmptyValues);
            ResultOptionsMainPanel.Controls.Add(cbUpdateOnlyEmptyMasterTableValues);
            ResultOptionsMainPanel.Controls.Add(cbChangeUpdatedValuesColor);
            ResultOptionsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            ResultOptionsMainPanel.Location = new System.Drawing.Point(0, 60);
            ResultOptionsMainPanel.Name = "ResultOptionsMainPanel";
            ResultOptionsMainPanel.Size = new System.Drawing.Size(427, 307);
            ResultOptionsMainPanel.TabIndex = 44;
            // 
            // lblOptionsMatchingRows
            // 
            lblOptionsMatchingRows.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            lblOptionsMatchingRows.Location = new System.Drawing.Point(18, 23);
            lblOptionsMatchingRows.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
            lblOptionsMatchingRows.Name = "lblOptionsMatchingRows";
            lblOptionsMatchingRows.Size = new System.Drawing.Size(126, 13);
            lblOptionsMatchingRows.TabIndex = 0;
            lblOptionsMatchingRows.Text = "Add rows and columns";
            // 
            // cbAddNewRows
            // 
            cbAddNewRows.Location = new System.Drawing.Point(37, 41);
            cbAddNewRows.Name = "cbAddNewRows";
            cbAddNewRows.Properties.AutoWidth = true;
            cbAddNewRows.Properties.Caption = "Add non-matching rows to the end of the Master Table";
            cbAddNewRows.Size = new System.Drawing.Size(283, 18);
            cbAddNewRows.TabIndex = 1;
            cbAddNewRows.ToolTip = "New rows from the Lookup table will be inserted after all rows \r\nin the correspond" +
                "ing columns of the Master Table.";
            cbAddNewRows.CheckedChanged += new System.EventHandler(cbAddNewRows_CheckedChanged);
            // 
            // cbInsertUpdateStatusColumn
            // 
            cbInsertUpdateStatusColumn.Location = new System.Drawing.Point(37, 63);
            cbInsertUpdateStatusColumn.Name = "cbInsertUpdateStatusColumn";
            cbInsertUpdateStatusColumn.Properties.AutoWidth = true;
            cbInsertUpdateStatusColumn.Properties.Caption = "Add a Status column";
            cbInsertUpdateStatusColumn.Size = new System.Drawing.Size(118, 18);
            cbInsertUpdateStatusColumn.TabIndex = 3;
            cbInsertUpdateStatusColumn.ToolTip = "The column \"MTW Status\" will be added to the Master table.\r\nIt will reflect the ch" +
                "anges and mark rows as \"Matching\", \r\n\"Matching and updated\", \"Non-matching\", " +
                "\"New row\".";
            cbInsertUpdateStatusColumn.CheckedChanged += new System.EventHandler(cbInsertUpdateStatusColumn_CheckedChanged);
            // 
            // lblOptionsNONMatchingRows
            // 
            lblOptionsNONMatchingRows.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            lblOptionsNONMatchingRows.Location = new System.Drawing.Point(18, 99);
            lblOptionsNONMatchingRows.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
            lblOptionsNONMatchingRows.Name = "lblOptionsNONMatchingRows";
            lblOptionsNONMatchingRows.Size = new System.Drawing.Size(69, 13);
            lblOptionsNONMatchingRows.TabIndex = 5;
            lblOptionsNONMatchingRows.Text = "Update cells";
            // 
            // cbUpdateOnlyEmptyMasterTableValues
            // 
            cbUpdateOnlyEmptyMasterTableValues.Location = new System.Drawing.Point(37, 117);
            cbUpdateOnlyEmptyMasterTableValues.Name = "cbUpdateOnlyEmptyMasterTableValues";
            cbUpdateOnlyEmptyMasterTableValues.Properties.AutoWidth = true;
            cbUpdateOnlyEmptyMasterTableValues.Properties.Caption = "Update only empty and new cells in the Master Table";
            cbUpdateOnlyEmptyMasterTableValues.Size = new System.Drawing.Size(273, 18);
            cbUpdateOnlyEmptyMasterTableValues.TabIndex = 6;
            cbUpdateOnlyEmptyMasterTableValues.CheckedChanged += new System.EventHandler(cbUpdateOnlyEmptyMasterTableValues_CheckedChanged);
            // 
            // cbUpdateWithNonEmptyValues
            // 
            cbUpdateWithNonEmptyValues.Location = new System.Drawing.Point(37, 139);
            cbUpdateWithNonEmptyValues.Name = "cbUpdateWithNonEmptyValues";
            cbUpdateWithNonEmptyValues.Properties.AutoWidth = true;
            cbUpdateWithNonEmptyValues.Properties.Caption = "Update only if cells from the Lookup Table contain data";
            cbUpdateWithNonEmptyValues.Size = new System.Drawing.Size(283, 18);
            cbUpdateWithNonEmptyValues.TabIndex = 7;
            cbUpdateWithNonEmptyValues.CheckedChanged += new System.EventHandler(cbUpdateWithNonEmptyValues_CheckedChanged);
            // 
            // lblOptionsOther
            // 
            lblOptionsOther.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            lblOptionsOther.Location = new System.Drawing.Point(18, 177);
            lblOptionsOther.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
            lblOptionsOther.Name = "lblOptionsOther";
            lblOptionsOther.Size = new System.Drawing.Size(78, 13);
            lblOptionsOther.TabIndex = 8;
            lblOptionsOther.Text = "Highlight cells";
            // 
            // cbClearColorOfNonUpdatedCells
            // 
            cbClearColorOfNonUpdatedCells.Location = new System.Drawing.Point(37, 195);
            cbClearColorOfNonUpdatedCells.Name = "cbClearColorOfNonUpdatedCells";
            cbClearColorOfNonUpdatedCells.Properties.AutoWidth = true;
            cbClearColorOfNonUpdatedCells.Properties.Caption = "Clear background color in the columns you are updating";
            cbClearColorOfNonUpdatedCells.Size = new System.Drawing.Size(286, 18);
            cbClearColorOfNonUpdatedCells.TabIndex = 9;
            cbClearColorOfNonUpdatedCells.CheckedChanged += new System.EventHandler(cbClearColorOfNonUpdatedCells_CheckedChanged);
            // 
            // cbChangeUpdatedValuesColor
            // 
            cbChangeUpdatedValuesColor.Location = new System.Drawing.Point(37, 219);
            cbChangeUpdatedValuesColor.Name = "cbChangeUpdatedValuesColor";
            cbChangeUpdatedValuesColor.Properties.AutoWidth = true;
            cbChangeUpdatedValuesColor.Properties.Caption = "Set background color of Updated cells";
            cbChangeUpdatedValuesColor.Size = new System.Drawing.Size(201, 18);
            cbChangeUpdatedValuesColor.TabIndex = 10;
            cbChangeUpdatedValuesColor.CheckedChanged += new System.EventHandler(cbChangeUpdatedValuesColor_CheckedChanged);
            // 
            // edUpdatedValuesColor
            // 
            edUpdatedValuesColor.Location = new System.Drawing.Point(242, 218);
            edUpdatedValuesColor.Name = "edUpdatedValuesColor";
            edUpdatedValuesColor.Size = new System.Drawing.Size(78, 20);
            edUpdatedValuesColor.TabIndex = 12;
            edUpdatedValuesColor.ColorChanged += new System.EventHandler(edUpdatedValuesColor_ColorChanged);
            // 
            // tsResultOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(ResultOptionsMainPanel);
            this.Controls.Add(ResultOptionsTitlePanel);
            this.Name = "tsResultOptions";
            this.Size = new System.Drawing.Size(427, 367);
            ResultOptionsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ResultOptionsTitleImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ResultOptionsMainPanel)).EndInit();
            ResultOptionsMainPanel.ResumeLayout(false);
            ResultOptionsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(cbAddNewRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbInsertUpdateStatusColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbUpdateOnlyEmptyMasterTableValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbUpdateWithNonEmptyValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbClearColorOfNonUpdatedCells.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbChangeUpdatedValuesColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edUpdatedValuesColor.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
