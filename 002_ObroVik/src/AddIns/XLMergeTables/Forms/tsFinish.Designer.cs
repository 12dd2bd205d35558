namespace ObroVik.AddIns.XLMergeTables.Forms
{
    partial class tsFinish
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.PanelControl FinishMainPanel;
        private DevExpress.XtraEditors.PanelControl pnlActionProgress;
        private DevExpress.XtraEditors.LabelControl lblRowsCount;
        private DevExpress.XtraEditors.LabelControl lblRowsCountLabel;
        private DevExpress.XtraEditors.ProgressBarControl pbSearch;
        private DevExpress.XtraEditors.GroupControl gbCurrentSettings;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.LabelControl lblSingleRangeKeyColumns;
        private DevExpress.XtraEditors.LabelControl lblFinishMessage;
        private DevExpress.XtraEditors.LabelControl lblFinishHeader;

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
            FinishMainPanel = new DevExpress.XtraEditors.PanelControl();
            pnlActionProgress = new DevExpress.XtraEditors.PanelControl();
            lblRowsCount = new DevExpress.XtraEditors.LabelControl();
            lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl();
            pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
            gbCurrentSettings = new DevExpress.XtraEditors.GroupControl();
            labelControl34 = new DevExpress.XtraEditors.LabelControl();
            lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl();
            lblFinishMessage = new DevExpress.XtraEditors.LabelControl();
            lblFinishHeader = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(FinishMainPanel)).BeginInit();
            FinishMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pnlActionProgress)).BeginInit();
            pnlActionProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gbCurrentSettings)).BeginInit();
            gbCurrentSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // FinishMainPanel
            // 
            FinishMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            FinishMainPanel.Controls.Add(pnlActionProgress);
            FinishMainPanel.Controls.Add(gbCurrentSettings);
            FinishMainPanel.Controls.Add(lblFinishMessage);
            FinishMainPanel.Controls.Add(lblFinishHeader);
            FinishMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            FinishMainPanel.Location = new System.Drawing.Point(0, 0);
            FinishMainPanel.Name = "FinishMainPanel";
            FinishMainPanel.Size = new System.Drawing.Size(427, 367);
            FinishMainPanel.TabIndex = 0;
            // 
            // pnlActionProgress
            // 
            pnlActionProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnlActionProgress.Controls.Add(lblRowsCount);
            pnlActionProgress.Controls.Add(lblRowsCountLabel);
            pnlActionProgress.Controls.Add(pbSearch);
            pnlActionProgress.Location = new System.Drawing.Point(15, 61);
            pnlActionProgress.Name = "pnlActionProgress";
            pnlActionProgress.Size = new System.Drawing.Size(396, 65);
            pnlActionProgress.TabIndex = 12;
            // 
            // lblRowsCount
            // 
            lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            lblRowsCount.Location = new System.Drawing.Point(98, 36);
            lblRowsCount.Name = "lblRowsCount";
            lblRowsCount.Size = new System.Drawing.Size(53, 13);
            lblRowsCount.TabIndex = 16;
            lblRowsCount.Text = "0";
            // 
            // lblRowsCountLabel
            // 
            lblRowsCountLabel.Location = new System.Drawing.Point(10, 38);
            lblRowsCountLabel.Name = "lblRowsCountLabel";
            lblRowsCountLabel.Size = new System.Drawing.Size(82, 13);
            lblRowsCountLabel.TabIndex = 15;
            lblRowsCountLabel.Text = "Rows processed:";
            // 
            // pbSearch
            // 
            pbSearch.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pbSearch.Location = new System.Drawing.Point(10, 12);
            pbSearch.Name = "pbSearch";
            pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            pbSearch.Size = new System.Drawing.Size(376, 18);
            pbSearch.TabIndex = 14;
            // 
            // gbCurrentSettings
            // 
            gbCurrentSettings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbCurrentSettings.Controls.Add(labelControl34);
            gbCurrentSettings.Controls.Add(lblSingleRangeKeyColumns);
            gbCurrentSettings.Location = new System.Drawing.Point(15, 137);
            gbCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
            gbCurrentSettings.Name = "gbCurrentSettings";
            gbCurrentSettings.Size = new System.Drawing.Size(396, 211);
            gbCurrentSettings.TabIndex = 11;
            gbCurrentSettings.Text = "Your current settings";
            // 
            // labelControl34
            // 
            labelControl34.Location = new System.Drawing.Point(8, 26);
            labelControl34.Margin = new System.Windows.Forms.Padding(0);
            labelControl34.Name = "labelControl34";
            labelControl34.Size = new System.Drawing.Size(94, 13);
            labelControl34.TabIndex = 2;
            labelControl34.Text = "Compared columns:";
            // 
            // lblSingleRangeKeyColumns
            // 
            lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            lblSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 42);
            lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            lblSingleRangeKeyColumns.Size = new System.Drawing.Size(378, 165);
            lblSingleRangeKeyColumns.TabIndex = 1;
            lblSingleRangeKeyColumns.Text = "  Key column 1 \r\n  Key column 2 \r\n  Key column 3 \r\n  Key column 4 \r\n  Key column 5\r\n  Key column 6\r\n  Key column 7\r\n  Key column 8\r\n  Key column 9\r\n  Key column 10\r\n  .....\r\n" +
    "TOTAL - 6 Columns";
            // 
            // lblFinishMessage
            // 
            lblFinishMessage.Location = new System.Drawing.Point(15, 44);
            lblFinishMessage.Name = "lblFinishMessage";
            lblFinishMessage.Size = new System.Drawing.Size(148, 13);
            lblFinishMessage.TabIndex = 10;
            lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            // 
            // lblFinishHeader
            // 
            lblFinishHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lblFinishHeader.Location = new System.Drawing.Point(15, 18);
            lblFinishHeader.Name = "lblFinishHeader";
            lblFinishHeader.Size = new System.Drawing.Size(102, 19);
            lblFinishHeader.TabIndex = 9;
            lblFinishHeader.Text = "Processing...";
            // 
            // tsFinish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(FinishMainPanel);
            this.Name = "tsFinish";
            this.Size = new System.Drawing.Size(427, 367);
            ((System.ComponentModel.ISupportInitialize)(FinishMainPanel)).EndInit();
            FinishMainPanel.ResumeLayout(false);
            FinishMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pnlActionProgress)).EndInit();
            pnlActionProgress.ResumeLayout(false);
            pnlActionProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pbSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gbCurrentSettings)).EndInit();
            gbCurrentSettings.ResumeLayout(false);
            gbCurrentSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
