namespace ObroVik.AddIns.XLMergeTables.Forms
{
    partial class mtwWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTreeList.Columns.TreeListColumn sheetsTreeColumn;
        private DevExpress.XtraTab.XtraTabControl pcMain;
        private DevExpress.XtraTab.XtraTabPage tsWelcome;
        private DevExpress.XtraTab.XtraTabPage tsSelectFirstRange;
        private DevExpress.XtraEditors.PanelControl WelcomeMainPanel;
        private DevExpress.XtraEditors.LabelControl WelcomeAddinInfoLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeCopyrightLabel;
        private DevExpress.XtraTab.XtraTabPage tsSelectSecondRange;
        private DevExpress.XtraTab.XtraTabPage tsKeyColumns;
        private DevExpress.XtraTab.XtraTabPage tsDisplayColumns;
        private DevExpress.XtraTab.XtraTabPage tsResultOptions;
        private DevExpress.XtraTab.XtraTabPage tsFinish;
        private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
        private DevExpress.XtraEditors.LabelControl lblRegInfo4;
        private DevExpress.XtraEditors.LabelControl WelcomeLicenseNoCaption;
        private DevExpress.XtraEditors.LabelControl lblRegInfo2;
        private DevExpress.XtraEditors.LabelControl WelcomeLicensedToCaption;
        private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
        private DevExpress.XtraEditors.LabelControl WelcomeClickNextButtonLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeTrialInfoLabel;
        private DevExpress.XtraEditors.SimpleButton WelcomeEnterCodeButton;
        private DevExpress.XtraEditors.SimpleButton WelcomeBuyNowButton;
        private DevExpress.XtraEditors.PanelControl SelectFirstRangeMainPanel;
        private DevExpress.XtraEditors.CheckEdit cbCreateBackupWorksheet;
        private DevExpress.XtraEditors.PanelControl pnlCommand;
    	private DevExpress.XtraBars.BarManager addinBarManager;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnSupport;
        private DevExpress.XtraBars.BarButtonItem btnOptions;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraEditors.LabelControl lblSelectDataRange;
        private DevExpress.XtraEditors.LabelControl lblSelectSecondRange;
        private DevExpress.XtraTreeList.TreeList trSecondRange;
        private DevExpress.XtraEditors.PanelControl SelectSecondRangeMainPanel;
        private DevExpress.XtraEditors.PanelControl KeyColumnsMainPanel;
        private DevExpress.XtraEditors.SimpleButton btnAutoDetectKeyColumns;
        private DevExpress.XtraEditors.SimpleButton btnUnselectAllKeyColumns;
        private DevExpress.XtraEditors.PanelControl KeyColumnsTablePanel;
        private DevExpress.XtraTreeList.TreeList tblKeyColumns;
        private DevExpress.XtraBars.BarButtonItem btnReg;
        private DevExpress.XtraEditors.PanelControl DisplayColumnsMainPanel;
        private DevExpress.XtraEditors.PanelControl DisplayColumnsTablePanel;
        private DevExpress.XtraTreeList.TreeList tblDisplayColumnsRange2;
        private DevExpress.XtraEditors.ComboBoxEdit cmbShowRowsByType;
        private DevExpress.XtraEditors.LabelControl lblShowRowsByType;
        private DevExpress.XtraEditors.LabelControl lblRange2AddedColumnsCount;
        private DevExpress.XtraEditors.LabelControl Range2AddedColumnsCountCaption;
        private DevExpress.XtraEditors.LabelControl lblRange2UpdatedColumnsCount;
        private DevExpress.XtraEditors.LabelControl Range2UpdatedColumnsCountCaption;
        private DevExpress.XtraEditors.SimpleButton btnClearAllRange2;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllRange2;
        private DevExpress.XtraEditors.PanelControl ResultOptionsMainPanel;
        private DevExpress.XtraEditors.LabelControl lblOptionsOther;
        private DevExpress.XtraEditors.LabelControl lblOptionsNONMatchingRows;
        private DevExpress.XtraEditors.LabelControl lblOptionsMatchingRows;
        private DevExpress.XtraEditors.CheckEdit cbInsertUpdateStatusColumn;
        private DevExpress.XtraEditors.CheckEdit cbAddNewRows;
        private DevExpress.XtraEditors.CheckEdit cbClearColorOfNonUpdatedCells;
        private DevExpress.XtraEditors.CheckEdit cbUpdateWithNonEmptyValues;
        private DevExpress.XtraEditors.CheckEdit cbUpdateOnlyEmptyMasterTableValues;
        private DevExpress.XtraEditors.CheckEdit cbChangeUpdatedValuesColor;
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
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnStop;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnFinish;
        private DevExpress.XtraEditors.LabelControl AddinNameLabel;
        private DevExpress.XtraEditors.PanelControl StepNamesPanel;
        private DevExpress.XtraEditors.LabelControl FinishStepLabel;
        private DevExpress.XtraEditors.LabelControl ResultOptionsStepLabel;
        private DevExpress.XtraEditors.LabelControl DisplayColumnsStepLabel;
        private DevExpress.XtraEditors.LabelControl KeyColumnsStepLabel;
        private DevExpress.XtraEditors.LabelControl SelectSecondRangeStepLabel;
        private DevExpress.XtraEditors.LabelControl SelectFirstRangeStepLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeStepLabel;
        private DevExpress.XtraEditors.PanelControl CurrentStepIndicatorImagePanel;
        private System.Windows.Forms.PictureBox CurrentStepIndicatorImage;
        private DevExpress.XtraEditors.PanelControl pnlMainLeft;
        private System.Windows.Forms.ImageList imlWorksheetsTree16x16;
        private DevExpress.XtraEditors.CheckEdit cbFirstRangeHasHeader;
        private DevExpress.XtraEditors.LabelControl AutoSelectTableTipLabel;
        private System.Windows.Forms.PictureBox AutoSelectTableTipImage;
        private DevExpress.XtraEditors.PanelControl AutoSelectTableTipPanel;
        private DevExpress.XtraBars.StandaloneBarDockControl footerBarDockControl;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCheckboxColumnCTR;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFirstRangeColumnCTR;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSecondRangeColumnCTR;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox secondRangeColumnsComboBox;
        private DevExpress.XtraEditors.CheckEdit cbSecondRangeHasHeader;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionLookupColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionMasterColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox firstRangeRepositoryItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox DisabledRepositoryItemComboBox;
        private System.Windows.Forms.Panel SelectFirstRangeTitlePanel;
        private System.Windows.Forms.PictureBox SelectFirstRangeTitleImage;
        private DevExpress.XtraEditors.LabelControl SelectFirstRangeTitleLabel;
        private System.Windows.Forms.Panel WelcomeTitlePanel;
        private DevExpress.XtraEditors.LabelControl WelcomeTitleLabel;
        private System.Windows.Forms.PictureBox WelcomeTitleImage;
        private System.Windows.Forms.Panel SelectSecondRangeTitlePanel;
        private System.Windows.Forms.PictureBox SelectSecondRangeTitleImage;
        private DevExpress.XtraEditors.LabelControl SelectSecondRangeTitleLabel;
        private DevExpress.XtraEditors.ButtonEdit edSecondRange;
        private DevExpress.XtraEditors.ButtonEdit edFirstRange;
        private System.Windows.Forms.Panel KeyColumnsTitlePanel;
        private System.Windows.Forms.PictureBox KeyColumnsTitleImage;
        private DevExpress.XtraEditors.LabelControl KeyColumnsTitleLabel;
        private System.Windows.Forms.Panel DisplayColumnsTitlePanel;
        private System.Windows.Forms.PictureBox DisplayColumnsTitleImage;
        private DevExpress.XtraEditors.LabelControl DisplayColumnsTitleLabel;
        private System.Windows.Forms.Panel ResultOptionsTitlePanel;
        private System.Windows.Forms.PictureBox ResultOptionsTitleImage;
        private DevExpress.XtraEditors.LabelControl ResultOptionsTitleLabel;
        private System.Windows.Forms.LinkLabel lblSupportPage;
        private System.Windows.Forms.LinkLabel lblHomePage;
        private DevExpress.XtraEditors.LabelControl WelcomeHomePageCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeVersionCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeSupportPageCaption;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ActionTypeRepositoryItemComboBox;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionActionType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFirstRangeRowContentCTR;
        private DevExpress.XtraEditors.GroupControl ProcessFilteredOnlyPanel;
        private DevExpress.XtraEditors.LabelControl ProcessFilteredOnlyLabel;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mtwWizard));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
            this.sheetsTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pcMain = new DevExpress.XtraTab.XtraTabControl();
            this.tsWelcome = new DevExpress.XtraTab.XtraTabPage();
            this.WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeHomePageCaption = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeVersionCaption = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeSupportPageCaption = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeCopyrightLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblSupportPage = new System.Windows.Forms.LinkLabel();
            this.lblHomePage = new System.Windows.Forms.LinkLabel();
            this.WelcomeAddinInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl();
            this.lblRegInfo4 = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeLicenseNoCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblRegInfo2 = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeLicensedToCaption = new DevExpress.XtraEditors.LabelControl();
            this.pnlTrialInfo = new DevExpress.XtraEditors.PanelControl();
            this.WelcomeClickNextButtonLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeTrialInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeEnterCodeButton = new DevExpress.XtraEditors.SimpleButton();
            this.WelcomeBuyNowButton = new DevExpress.XtraEditors.SimpleButton();
            this.WelcomeTitlePanel = new System.Windows.Forms.Panel();
            this.WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeTitleImage = new System.Windows.Forms.PictureBox();
            this.tsSelectFirstRange = new DevExpress.XtraTab.XtraTabPage();
            this.SelectFirstRangeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.cbCreateBackupWorksheet = new DevExpress.XtraEditors.CheckEdit();
            this.addinBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnSupport = new DevExpress.XtraBars.BarButtonItem();
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnReg = new DevExpress.XtraBars.BarButtonItem();
            this.footerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.pnlCommand = new DevExpress.XtraEditors.PanelControl();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.edFirstRange = new DevExpress.XtraEditors.ButtonEdit();
            this.lblSelectDataRange = new DevExpress.XtraEditors.LabelControl();
            this.ProcessFilteredOnlyPanel = new DevExpress.XtraEditors.GroupControl();
            this.ProcessFilteredOnlyLabel = new DevExpress.XtraEditors.LabelControl();
            this.AutoSelectTableTipPanel = new DevExpress.XtraEditors.PanelControl();
            this.AutoSelectTableTipLabel = new DevExpress.XtraEditors.LabelControl();
            this.AutoSelectTableTipImage = new System.Windows.Forms.PictureBox();
            this.SelectFirstRangeTitlePanel = new System.Windows.Forms.Panel();
            this.SelectFirstRangeTitleImage = new System.Windows.Forms.PictureBox();
            this.SelectFirstRangeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsSelectSecondRange = new DevExpress.XtraTab.XtraTabPage();
            this.SelectSecondRangeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.trSecondRange = new DevExpress.XtraTreeList.TreeList();
            this.imlWorksheetsTree16x16 = new System.Windows.Forms.ImageList(this.components);
            this.lblSelectSecondRange = new DevExpress.XtraEditors.LabelControl();
            this.edSecondRange = new DevExpress.XtraEditors.ButtonEdit();
            this.SelectSecondRangeTitlePanel = new System.Windows.Forms.Panel();
            this.SelectSecondRangeTitleImage = new System.Windows.Forms.PictureBox();
            this.SelectSecondRangeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsKeyColumns = new DevExpress.XtraTab.XtraTabPage();
            this.KeyColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.btnAutoDetectKeyColumns = new DevExpress.XtraEditors.SimpleButton();
            this.cbSecondRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
            this.cbFirstRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
            this.lblRange1SelectedColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.Range1SelectedColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
            this.btnUnselectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton();
            this.KeyColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblKeyColumns = new DevExpress.XtraTreeList.TreeList();
            this.colCheckboxColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFirstRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFirstRangeRowContentCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSecondRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.secondRangeColumnsComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.KeyColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.KeyColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.KeyColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsDisplayColumns = new DevExpress.XtraTab.XtraTabPage();
            this.DisplayColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.DisplayColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblDisplayColumnsRange2 = new DevExpress.XtraTreeList.TreeList();
            this.colActionChecked = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colActionLookupColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colActionActionType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ActionTypeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colActionMasterColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.firstRangeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.DisabledRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.cmbShowRowsByType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblShowRowsByType = new DevExpress.XtraEditors.LabelControl();
            this.lblRange2AddedColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.Range2AddedColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblRange2UpdatedColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.Range2UpdatedColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
            this.btnClearAllRange2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAllRange2 = new DevExpress.XtraEditors.SimpleButton();
            this.DisplayColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.DisplayColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.DisplayColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsResultOptions = new DevExpress.XtraTab.XtraTabPage();
            this.ResultOptionsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.edUpdatedValuesColor = new ObroVik.AddIns.CustomEditors.OBDELIXColorPickEdit();
            this.lblOptionsOther = new DevExpress.XtraEditors.LabelControl();
            this.lblOptionsNONMatchingRows = new DevExpress.XtraEditors.LabelControl();
            this.lblOptionsMatchingRows = new DevExpress.XtraEditors.LabelControl();
            this.cbInsertUpdateStatusColumn = new DevExpress.XtraEditors.CheckEdit();
            this.cbAddNewRows = new DevExpress.XtraEditors.CheckEdit();
            this.cbClearColorOfNonUpdatedCells = new DevExpress.XtraEditors.CheckEdit();
            this.cbUpdateWithNonEmptyValues = new DevExpress.XtraEditors.CheckEdit();
            this.cbUpdateOnlyEmptyMasterTableValues = new DevExpress.XtraEditors.CheckEdit();
            this.cbChangeUpdatedValuesColor = new DevExpress.XtraEditors.CheckEdit();
            this.ResultOptionsTitlePanel = new System.Windows.Forms.Panel();
            this.ResultOptionsTitleImage = new System.Windows.Forms.PictureBox();
            this.ResultOptionsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.tsFinish = new DevExpress.XtraTab.XtraTabPage();
            this.FinishMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.pnlActionProgress = new DevExpress.XtraEditors.PanelControl();
            this.lblRowsCount = new DevExpress.XtraEditors.LabelControl();
            this.lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl();
            this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
            this.gbCurrentSettings = new DevExpress.XtraEditors.GroupControl();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl();
            this.lblFinishMessage = new DevExpress.XtraEditors.LabelControl();
            this.lblFinishHeader = new DevExpress.XtraEditors.LabelControl();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnStop = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnFinish = new DevExpress.XtraEditors.SimpleButton();
            this.AddinNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.StepNamesPanel = new DevExpress.XtraEditors.PanelControl();
            this.FinishStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.ResultOptionsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.DisplayColumnsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.KeyColumnsStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectSecondRangeStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectFirstRangeStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.WelcomeStepLabel = new DevExpress.XtraEditors.LabelControl();
            this.CurrentStepIndicatorImagePanel = new DevExpress.XtraEditors.PanelControl();
            this.CurrentStepIndicatorImage = new System.Windows.Forms.PictureBox();
            this.pnlMainLeft = new DevExpress.XtraEditors.PanelControl();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).BeginInit();
            this.pcMain.SuspendLayout();
            this.tsWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).BeginInit();
            this.WelcomeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).BeginInit();
            this.pnlRegistrationInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).BeginInit();
            this.pnlTrialInfo.SuspendLayout();
            this.WelcomeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).BeginInit();
            this.tsSelectFirstRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeMainPanel)).BeginInit();
            this.SelectFirstRangeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateBackupWorksheet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).BeginInit();
            this.pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edFirstRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessFilteredOnlyPanel)).BeginInit();
            this.ProcessFilteredOnlyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).BeginInit();
            this.AutoSelectTableTipPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).BeginInit();
            this.SelectFirstRangeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeTitleImage)).BeginInit();
            this.tsSelectSecondRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeMainPanel)).BeginInit();
            this.SelectSecondRangeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).BeginInit();
            this.SelectSecondRangeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeTitleImage)).BeginInit();
            this.tsKeyColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).BeginInit();
            this.KeyColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSecondRangeHasHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFirstRangeHasHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTablePanel)).BeginInit();
            this.KeyColumnsTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondRangeColumnsComboBox)).BeginInit();
            this.KeyColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).BeginInit();
            this.tsDisplayColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsMainPanel)).BeginInit();
            this.DisplayColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTablePanel)).BeginInit();
            this.DisplayColumnsTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblDisplayColumnsRange2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionTypeRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisabledRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShowRowsByType.Properties)).BeginInit();
            this.DisplayColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTitleImage)).BeginInit();
            this.tsResultOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsMainPanel)).BeginInit();
            this.ResultOptionsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edUpdatedValuesColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertUpdateStatusColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAddNewRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbClearColorOfNonUpdatedCells.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdateWithNonEmptyValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdateOnlyEmptyMasterTableValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChangeUpdatedValuesColor.Properties)).BeginInit();
            this.ResultOptionsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsTitleImage)).BeginInit();
            this.tsFinish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).BeginInit();
            this.FinishMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).BeginInit();
            this.pnlActionProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).BeginInit();
            this.gbCurrentSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).BeginInit();
            this.StepNamesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).BeginInit();
            this.CurrentStepIndicatorImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).BeginInit();
            this.pnlMainLeft.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // sheetsTreeColumn
            // 
            this.sheetsTreeColumn.Caption = "Select worksheet";
            this.sheetsTreeColumn.FieldName = "treeListColumn2";
            this.sheetsTreeColumn.MinWidth = 69;
            this.sheetsTreeColumn.Name = "sheetsTreeColumn";
            this.sheetsTreeColumn.OptionsColumn.AllowMove = false;
            this.sheetsTreeColumn.OptionsColumn.AllowSort = false;
            this.sheetsTreeColumn.OptionsColumn.ReadOnly = true;
            this.sheetsTreeColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.sheetsTreeColumn.Visible = true;
            this.sheetsTreeColumn.VisibleIndex = 0;
            this.sheetsTreeColumn.Width = 93;
            // 
            // pcMain
            // 
            this.pcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
            this.pcMain.Location = new System.Drawing.Point(160, 9);
            this.pcMain.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pcMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pcMain.MultiLine = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Name = "pcMain";
            this.pcMain.SelectedTabPage = this.tsWelcome;
            this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Size = new System.Drawing.Size(427, 367);
            this.pcMain.TabIndex = 0;
            this.pcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tsWelcome,
            this.tsSelectFirstRange,
            this.tsSelectSecondRange,
            this.tsKeyColumns,
            this.tsDisplayColumns,
            this.tsResultOptions,
            this.tsFinish});
            this.pcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.pcMain_SelectedPageChanged);
            this.pcMain.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.pcMain_SelectedPageChanging);
            this.pcMain.Selected += new DevExpress.XtraTab.TabPageEventHandler(this.pcMain_Selected);
            // 
            // tsWelcome
            // 
            this.tsWelcome.Controls.Add(this.WelcomeMainPanel);
            this.tsWelcome.Controls.Add(this.WelcomeTitlePanel);
            this.tsWelcome.Name = "tsWelcome";
            this.tsWelcome.Size = new System.Drawing.Size(427, 367);
            this.tsWelcome.Text = "Welcome";
            // 
            // WelcomeMainPanel
            // 
            this.WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.WelcomeMainPanel.Controls.Add(this.lblVersion);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeHomePageCaption);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeVersionCaption);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeSupportPageCaption);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeCopyrightLabel);
            this.WelcomeMainPanel.Controls.Add(this.lblSupportPage);
            this.WelcomeMainPanel.Controls.Add(this.lblHomePage);
            this.WelcomeMainPanel.Controls.Add(this.WelcomeAddinInfoLabel);
            this.WelcomeMainPanel.Controls.Add(this.pnlRegistrationInfo);
            this.WelcomeMainPanel.Controls.Add(this.pnlTrialInfo);
            this.WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WelcomeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.WelcomeMainPanel.Name = "WelcomeMainPanel";
            this.WelcomeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.WelcomeMainPanel.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(80, 281);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(16, 13);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "3.0";
            // 
            // WelcomeHomePageCaption
            // 
            this.WelcomeHomePageCaption.Location = new System.Drawing.Point(16, 246);
            this.WelcomeHomePageCaption.Name = "WelcomeHomePageCaption";
            this.WelcomeHomePageCaption.Size = new System.Drawing.Size(55, 13);
            this.WelcomeHomePageCaption.TabIndex = 7;
            this.WelcomeHomePageCaption.Text = "Homepage:";
            // 
            // WelcomeVersionCaption
            // 
            this.WelcomeVersionCaption.Location = new System.Drawing.Point(16, 281);
            this.WelcomeVersionCaption.Name = "WelcomeVersionCaption";
            this.WelcomeVersionCaption.Size = new System.Drawing.Size(39, 13);
            this.WelcomeVersionCaption.TabIndex = 6;
            this.WelcomeVersionCaption.Text = "Version:";
            // 
            // WelcomeSupportPageCaption
            // 
            this.WelcomeSupportPageCaption.Location = new System.Drawing.Point(16, 263);
            this.WelcomeSupportPageCaption.Name = "WelcomeSupportPageCaption";
            this.WelcomeSupportPageCaption.Size = new System.Drawing.Size(42, 13);
            this.WelcomeSupportPageCaption.TabIndex = 5;
            this.WelcomeSupportPageCaption.Text = "Support:";
            // 
            // WelcomeCopyrightLabel
            // 
            this.WelcomeCopyrightLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.WelcomeCopyrightLabel.Location = new System.Drawing.Point(16, 229);
            this.WelcomeCopyrightLabel.Name = "WelcomeCopyrightLabel";
            this.WelcomeCopyrightLabel.Size = new System.Drawing.Size(210, 13);
            this.WelcomeCopyrightLabel.TabIndex = 4;
            this.WelcomeCopyrightLabel.Text = "Copyright © 2002 - {0} Add-in Express Ltd.";
            // 
            // lblSupportPage
            // 
            this.lblSupportPage.AutoSize = true;
            this.lblSupportPage.BackColor = System.Drawing.Color.Transparent;
            this.lblSupportPage.Location = new System.Drawing.Point(77, 263);
            this.lblSupportPage.Name = "lblSupportPage";
            this.lblSupportPage.Size = new System.Drawing.Size(172, 13);
            this.lblSupportPage.TabIndex = 3;
            this.lblSupportPage.TabStop = true;
            this.lblSupportPage.Text = "http://www.ixnenex.example/support/";
            this.lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
            // 
            // lblHomePage
            // 
            this.lblHomePage.AutoSize = true;
            this.lblHomePage.BackColor = System.Drawing.Color.Transparent;
            this.lblHomePage.Location = new System.Drawing.Point(77, 246);
            this.lblHomePage.Name = "lblHomePage";
            this.lblHomePage.Size = new System.Drawing.Size(127, 13);
            this.lblHomePage.TabIndex = 2;
            this.lblHomePage.TabStop = true;
            this.lblHomePage.Text = "http://www.ixnenex.example";
            this.lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHomePage_LinkClicked);
            // 
            // WelcomeAddinInfoLabel
            // 
            this.WelcomeAddinInfoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.WelcomeAddinInfoLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeAddinInfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeAddinInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.WelcomeAddinInfoLabel.Location = new System.Drawing.Point(16, 9);
            this.WelcomeAddinInfoLabel.Name = "WelcomeAddinInfoLabel";
            this.WelcomeAddinInfoLabel.Size = new System.Drawing.Size(295, 94);
            this.WelcomeAddinInfoLabel.TabIndex = 1;
            this.WelcomeAddinInfoLabel.Text = resources.GetString("WelcomeAddinInfoLabel.Text");
            // 
            // pnlRegistrationInfo
            // 
            this.pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo4);
            this.pnlRegistrationInfo.Controls.Add(this.WelcomeLicenseNoCaption);
            this.pnlRegistrationInfo.Controls.Add(this.lblRegInfo2);
            this.pnlRegistrationInfo.Controls.Add(this.WelcomeLicensedToCaption);
            this.pnlRegistrationInfo.Location = new System.Drawing.Point(0, 114);
            this.pnlRegistrationInfo.Name = "pnlRegistrationInfo";
            this.pnlRegistrationInfo.Size = new System.Drawing.Size(319, 90);
            this.pnlRegistrationInfo.TabIndex = 9;
            this.pnlRegistrationInfo.Visible = false;
            // 
            // lblRegInfo4
            // 
            this.lblRegInfo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo4.Location = new System.Drawing.Point(16, 66);
            this.lblRegInfo4.Name = "lblRegInfo4";
            this.lblRegInfo4.Size = new System.Drawing.Size(91, 13);
            this.lblRegInfo4.TabIndex = 3;
            this.lblRegInfo4.Text = "0000000000000";
            // 
            // WelcomeLicenseNoCaption
            // 
            this.WelcomeLicenseNoCaption.Location = new System.Drawing.Point(16, 50);
            this.WelcomeLicenseNoCaption.Name = "WelcomeLicenseNoCaption";
            this.WelcomeLicenseNoCaption.Size = new System.Drawing.Size(50, 13);
            this.WelcomeLicenseNoCaption.TabIndex = 2;
            this.WelcomeLicenseNoCaption.Text = "License #:";
            // 
            // lblRegInfo2
            // 
            this.lblRegInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo2.Location = new System.Drawing.Point(16, 26);
            this.lblRegInfo2.Name = "lblRegInfo2";
            this.lblRegInfo2.Size = new System.Drawing.Size(84, 13);
            this.lblRegInfo2.TabIndex = 1;
            this.lblRegInfo2.Text = "UNREGISTERED";
            // 
            // WelcomeLicensedToCaption
            // 
            this.WelcomeLicensedToCaption.Location = new System.Drawing.Point(16, 10);
            this.WelcomeLicensedToCaption.Name = "WelcomeLicensedToCaption";
            this.WelcomeLicensedToCaption.Size = new System.Drawing.Size(127, 13);
            this.WelcomeLicensedToCaption.TabIndex = 0;
            this.WelcomeLicensedToCaption.Text = "This product is licensed to:";
            // 
            // pnlTrialInfo
            // 
            this.pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTrialInfo.Controls.Add(this.WelcomeClickNextButtonLabel);
            this.pnlTrialInfo.Controls.Add(this.WelcomeTrialInfoLabel);
            this.pnlTrialInfo.Controls.Add(this.WelcomeEnterCodeButton);
            this.pnlTrialInfo.Controls.Add(this.WelcomeBuyNowButton);
            this.pnlTrialInfo.Location = new System.Drawing.Point(0, 114);
            this.pnlTrialInfo.Name = "pnlTrialInfo";
            this.pnlTrialInfo.Size = new System.Drawing.Size(319, 90);
            this.pnlTrialInfo.TabIndex = 10;
            this.pnlTrialInfo.Visible = false;
            // 
            // WelcomeClickNextButtonLabel
            // 
            this.WelcomeClickNextButtonLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.WelcomeClickNextButtonLabel.Location = new System.Drawing.Point(16, 38);
            this.WelcomeClickNextButtonLabel.Name = "WelcomeClickNextButtonLabel";
            this.WelcomeClickNextButtonLabel.Size = new System.Drawing.Size(193, 13);
            this.WelcomeClickNextButtonLabel.TabIndex = 3;
            this.WelcomeClickNextButtonLabel.Text = "Click on the \"Next\" button to start";
            // 
            // WelcomeTrialInfoLabel
            // 
            this.WelcomeTrialInfoLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.WelcomeTrialInfoLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeTrialInfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeTrialInfoLabel.Location = new System.Drawing.Point(16, 17);
            this.WelcomeTrialInfoLabel.Name = "WelcomeTrialInfoLabel";
            this.WelcomeTrialInfoLabel.Size = new System.Drawing.Size(228, 16);
            this.WelcomeTrialInfoLabel.TabIndex = 2;
            this.WelcomeTrialInfoLabel.Text = "Fully Functional trial version: X days left";
            // 
            // WelcomeEnterCodeButton
            // 
            this.WelcomeEnterCodeButton.Location = new System.Drawing.Point(165, 62);
            this.WelcomeEnterCodeButton.Name = "WelcomeEnterCodeButton";
            this.WelcomeEnterCodeButton.Size = new System.Drawing.Size(120, 25);
            this.WelcomeEnterCodeButton.TabIndex = 1;
            this.WelcomeEnterCodeButton.Text = "Acti&vate the add-in...";
            this.WelcomeEnterCodeButton.Click += new System.EventHandler(this.btnEnterCode_Click);
            // 
            // WelcomeBuyNowButton
            // 
            this.WelcomeBuyNowButton.Location = new System.Drawing.Point(16, 62);
            this.WelcomeBuyNowButton.Name = "WelcomeBuyNowButton";
            this.WelcomeBuyNowButton.Size = new System.Drawing.Size(120, 25);
            this.WelcomeBuyNowButton.TabIndex = 0;
            this.WelcomeBuyNowButton.Text = "&Buy now";
            this.WelcomeBuyNowButton.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // WelcomeTitlePanel
            // 
            this.WelcomeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WelcomeTitlePanel.BackgroundImage")));
            this.WelcomeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleLabel);
            this.WelcomeTitlePanel.Controls.Add(this.WelcomeTitleImage);
            this.WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.WelcomeTitlePanel.Name = "WelcomeTitlePanel";
            this.WelcomeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.WelcomeTitlePanel.TabIndex = 7;
            // 
            // WelcomeTitleLabel
            // 
            this.WelcomeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.WelcomeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.WelcomeTitleLabel.Name = "WelcomeTitleLabel";
            this.WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.WelcomeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.WelcomeTitleLabel.TabIndex = 1;
            this.WelcomeTitleLabel.Text = "Merge Tables Wizard for Excel";
            // 
            // WelcomeTitleImage
            // 
            this.WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.WelcomeTitleImage.Image = ((System.Drawing.Image)(resources.GetObject("WelcomeTitleImage.Image")));
            this.WelcomeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.WelcomeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.WelcomeTitleImage.Name = "WelcomeTitleImage";
            this.WelcomeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.WelcomeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.WelcomeTitleImage.TabIndex = 4;
            this.WelcomeTitleImage.TabStop = false;
            // 
            // tsSelectFirstRange
            // 
            this.tsSelectFirstRange.Controls.Add(this.SelectFirstRangeMainPanel);
            this.tsSelectFirstRange.Controls.Add(this.SelectFirstRangeTitlePanel);
            this.tsSelectFirstRange.Name = "tsSelectFirstRange";
            this.tsSelectFirstRange.Size = new System.Drawing.Size(427, 367);
            this.tsSelectFirstRange.Text = "Step 1 of 5";
            // 
            // SelectFirstRangeMainPanel
            // 
            this.SelectFirstRangeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectFirstRangeMainPanel.Controls.Add(this.cbCreateBackupWorksheet);
            this.SelectFirstRangeMainPanel.Controls.Add(this.edFirstRange);
            this.SelectFirstRangeMainPanel.Controls.Add(this.lblSelectDataRange);
            this.SelectFirstRangeMainPanel.Controls.Add(this.ProcessFilteredOnlyPanel);
            this.SelectFirstRangeMainPanel.Controls.Add(this.AutoSelectTableTipPanel);
            this.SelectFirstRangeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectFirstRangeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.SelectFirstRangeMainPanel.Name = "SelectFirstRangeMainPanel";
            this.SelectFirstRangeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.SelectFirstRangeMainPanel.TabIndex = 7;
            // 
            // cbCreateBackupWorksheet
            // 
            this.cbCreateBackupWorksheet.Location = new System.Drawing.Point(78, 108);
            this.cbCreateBackupWorksheet.MenuManager = this.addinBarManager;
            this.cbCreateBackupWorksheet.Name = "cbCreateBackupWorksheet";
            this.cbCreateBackupWorksheet.Properties.AutoWidth = true;
            this.cbCreateBackupWorksheet.Properties.Caption = "Create a backup copy of the worksheet";
            this.cbCreateBackupWorksheet.Size = new System.Drawing.Size(210, 18);
            this.cbCreateBackupWorksheet.TabIndex = 9;
            this.cbCreateBackupWorksheet.CheckedChanged += new System.EventHandler(this.cbCreateBackupWorksheet_CheckedChanged);
            // 
            // addinBarManager
            // 
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.addinBarManager.DockControls.Add(this.barDockControlTop);
            this.addinBarManager.DockControls.Add(this.barDockControlBottom);
            this.addinBarManager.DockControls.Add(this.barDockControlLeft);
            this.addinBarManager.DockControls.Add(this.barDockControlRight);
            this.addinBarManager.DockControls.Add(this.footerBarDockControl);
            this.addinBarManager.Form = this.pnlCommand;
            this.addinBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnHelp,
            this.btnAbout,
            this.btnSupport,
            this.btnOptions,
            this.barButtonItem5,
            this.btnReg});
            this.addinBarManager.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(348, 348);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSupport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReg)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar1.Text = "Tools";
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = ((System.Drawing.Image)(resources.GetObject("btnAbout.Glyph")));
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = ((System.Drawing.Image)(resources.GetObject("btnHelp.Glyph")));
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSupport
            // 
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = ((System.Drawing.Image)(resources.GetObject("btnSupport.Glyph")));
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSupport_ItemClick);
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("btnOptions.Glyph")));
            this.btnOptions.Hint = "Change the add-in\'s settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnReg
            // 
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = ((System.Drawing.Image)(resources.GetObject("btnReg.Glyph")));
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.btnReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReg_ItemClick);
            // 
            // footerBarDockControl
            // 
            this.footerBarDockControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.CausesValidation = false;
            this.footerBarDockControl.Location = new System.Drawing.Point(12, 9);
            this.footerBarDockControl.MinimumSize = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Appearance.Options.UseImage = true;
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(160, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 45);
            this.barDockControlBottom.Size = new System.Drawing.Size(160, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 45);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(160, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 45);
            // 
            // pnlCommand
            // 
            this.pnlCommand.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommand.Appearance.Options.UseBackColor = true;
            this.pnlCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCommand.Controls.Add(this.footerBarDockControl);
            this.pnlCommand.Controls.Add(this.barDockControlLeft);
            this.pnlCommand.Controls.Add(this.barDockControlRight);
            this.pnlCommand.Controls.Add(this.barDockControlBottom);
            this.pnlCommand.Controls.Add(this.barDockControlTop);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Location = new System.Drawing.Point(0, 377);
            this.pnlCommand.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlCommand.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlCommand.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(160, 45);
            this.pnlCommand.TabIndex = 1;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // edFirstRange
            // 
            this.edFirstRange.EditValue = "";
            this.edFirstRange.Location = new System.Drawing.Point(78, 68);
            this.edFirstRange.Name = "edFirstRange";
            this.edFirstRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edFirstRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject19, "Press F4 to display a simple dialog box that will help you select the range need" +
                "ed.", null, null, false)});
            this.edFirstRange.Size = new System.Drawing.Size(270, 22);
            this.edFirstRange.TabIndex = 2;
            this.edFirstRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
            // 
            // lblSelectDataRange
            // 
            this.lblSelectDataRange.Location = new System.Drawing.Point(78, 48);
            this.lblSelectDataRange.Name = "lblSelectDataRange";
            this.lblSelectDataRange.Size = new System.Drawing.Size(178, 13);
            this.lblSelectDataRange.TabIndex = 2;
            this.lblSelectDataRange.Text = "Select the Master Table (First Table):";
            // 
            // ProcessFilteredOnlyPanel
            // 
            this.ProcessFilteredOnlyPanel.Controls.Add(this.ProcessFilteredOnlyLabel);
            this.ProcessFilteredOnlyPanel.Location = new System.Drawing.Point(78, 148);
            this.ProcessFilteredOnlyPanel.Name = "ProcessFilteredOnlyPanel";
            this.ProcessFilteredOnlyPanel.Size = new System.Drawing.Size(270, 84);
            this.ProcessFilteredOnlyPanel.TabIndex = 4;
            this.ProcessFilteredOnlyPanel.Text = "Only filtered rows will be processed";
            this.ProcessFilteredOnlyPanel.Visible = false;
            // 
            // ProcessFilteredOnlyLabel
            // 
            this.ProcessFilteredOnlyLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.ProcessFilteredOnlyLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ProcessFilteredOnlyLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.ProcessFilteredOnlyLabel.Location = new System.Drawing.Point(4, 23);
            this.ProcessFilteredOnlyLabel.Name = "ProcessFilteredOnlyLabel";
            this.ProcessFilteredOnlyLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.ProcessFilteredOnlyLabel.Size = new System.Drawing.Size(260, 55);
            this.ProcessFilteredOnlyLabel.TabIndex = 0;
            this.ProcessFilteredOnlyLabel.Text = "Only visible filtered rows of your Master Table will be processed. If you want to" +
                " have all rows processed, please close this wizard, clear the filter in your tabl" +
                "e and try again.";
            // 
            // AutoSelectTableTipPanel
            // 
            this.AutoSelectTableTipPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
            this.AutoSelectTableTipPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipLabel);
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipImage);
            this.AutoSelectTableTipPanel.Location = new System.Drawing.Point(78, 148);
            this.AutoSelectTableTipPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.AutoSelectTableTipPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
            this.AutoSelectTableTipPanel.Size = new System.Drawing.Size(270, 52);
            this.AutoSelectTableTipPanel.TabIndex = 6;
            this.AutoSelectTableTipPanel.Visible = false;
            // 
            // AutoSelectTableTipLabel
            // 
            this.AutoSelectTableTipLabel.AllowHtmlString = true;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.AutoSelectTableTipLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.AutoSelectTableTipLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoSelectTableTipLabel.Location = new System.Drawing.Point(16, 0);
            this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
            this.AutoSelectTableTipLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.AutoSelectTableTipLabel.Size = new System.Drawing.Size(254, 52);
            this.AutoSelectTableTipLabel.TabIndex = 4;
            this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Merge Tables Wizard, just select a cell " +
                "within your main table,\r\nand the whole table will be selected automatically.";
            // 
            // AutoSelectTableTipImage
            // 
            this.AutoSelectTableTipImage.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.AutoSelectTableTipImage.Image = ((System.Drawing.Image)(resources.GetObject("AutoSelectTableTipImage.Image")));
            this.AutoSelectTableTipImage.Location = new System.Drawing.Point(0, 0);
            this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
            this.AutoSelectTableTipImage.Size = new System.Drawing.Size(16, 52);
            this.AutoSelectTableTipImage.TabIndex = 0;
            this.AutoSelectTableTipImage.TabStop = false;
            // 
            // SelectFirstRangeTitlePanel
            // 
            this.SelectFirstRangeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectFirstRangeTitlePanel.BackgroundImage")));
            this.SelectFirstRangeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectFirstRangeTitlePanel.Controls.Add(this.SelectFirstRangeTitleImage);
            this.SelectFirstRangeTitlePanel.Controls.Add(this.SelectFirstRangeTitleLabel);
            this.SelectFirstRangeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectFirstRangeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectFirstRangeTitlePanel.Name = "SelectFirstRangeTitlePanel";
            this.SelectFirstRangeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.SelectFirstRangeTitlePanel.TabIndex = 6;
            // 
            // SelectFirstRangeTitleImage
            // 
            this.SelectFirstRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectFirstRangeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.SelectFirstRangeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.SelectFirstRangeTitleImage.Name = "SelectFirstRangeTitleImage";
            this.SelectFirstRangeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.SelectFirstRangeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.SelectFirstRangeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectFirstRangeTitleImage.TabIndex = 4;
            this.SelectFirstRangeTitleImage.TabStop = false;
            // 
            // SelectFirstRangeTitleLabel
            // 
            this.SelectFirstRangeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectFirstRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectFirstRangeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.SelectFirstRangeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.SelectFirstRangeTitleLabel.Name = "SelectFirstRangeTitleLabel";
            this.SelectFirstRangeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.SelectFirstRangeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.SelectFirstRangeTitleLabel.TabIndex = 1;
            this.SelectFirstRangeTitleLabel.Text = "Select the Master Table (first table, or main table)";
            // 
            // tsSelectSecondRange
            // 
            this.tsSelectSecondRange.Controls.Add(this.SelectSecondRangeMainPanel);
            this.tsSelectSecondRange.Controls.Add(this.SelectSecondRangeTitlePanel);
            this.tsSelectSecondRange.Name = "tsSelectSecondRange";
            this.tsSelectSecondRange.Size = new System.Drawing.Size(427, 367);
            this.tsSelectSecondRange.Text = "Step 2 of 5";
            // 
            // SelectSecondRangeMainPanel
            // 
            this.SelectSecondRangeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectSecondRangeMainPanel.Controls.Add(this.trSecondRange);
            this.SelectSecondRangeMainPanel.Controls.Add(this.lblSelectSecondRange);
            this.SelectSecondRangeMainPanel.Controls.Add(this.edSecondRange);
            this.SelectSecondRangeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectSecondRangeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.SelectSecondRangeMainPanel.Name = "SelectSecondRangeMainPanel";
            this.SelectSecondRangeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.SelectSecondRangeMainPanel.TabIndex = 8;
            // 
            // trSecondRange
            // 
          this.trSecondRange.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
          this.trSecondRange.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
          this.trSecondRange.Appearance.FocusedCell.Options.UseBackColor = true;
          this.trSecondRange.Appearance.FocusedCell.Options.UseForeColor = true;
          this.trSecondRange.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
          this.trSecondRange.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
          this.trSecondRange.Appearance.FocusedRow.Options.UseBackColor = true;
          this.trSecondRange.Appearance.FocusedRow.Options.UseForeColor = true;
          this.trSecondRange.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
          this.trSecondRange.Appearance.HideSelectionRow.Options.UseBackColor = true;
          this.trSecondRange.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
          this.trSecondRange.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
          this.trSecondRange.Appearance.SelectedRow.Options.UseBackColor = true;
          this.trSecondRange.Appearance.SelectedRow.Options.UseForeColor = true;
          this.trSecondRange.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.sheetsTreeColumn});
          this.trSecondRange.Location = new System.Drawing.Point(78, 68);
          this.trSecondRange.Name = "trSecondRange";
          this.trSecondRange.BeginUnboundLoad();
          this.trSecondRange.AppendNode(new object[] {
            "WorkBook1"}, -1);
          this.trSecondRange.AppendNode(new object[] {
            "Sheet1"}, 0);
          this.trSecondRange.AppendNode(new object[] {
            "Sheet2"}, 0);
          this.trSecondRange.AppendNode(new object[] {
            "WorkBook2"}, -1);
          this.trSecondRange.AppendNode(new object[] {
            "Sheet1"}, 3);
          this.trSecondRange.AppendNode(new object[] {
            "Sheet2"}, 3);
          this.trSecondRange.EndUnboundLoad();
          this.trSecondRange.OptionsBehavior.Editable = false;
          this.trSecondRange.OptionsBehavior.ImmediateEditor = false;
          this.trSecondRange.OptionsSelection.EnableAppearanceFocusedCell = false;
          this.trSecondRange.OptionsView.ShowColumns = false;
          this.trSecondRange.OptionsView.ShowHorzLines = false;
          this.trSecondRange.OptionsView.ShowIndicator = false;
          this.trSecondRange.OptionsView.ShowVertLines = false;
          this.trSecondRange.SelectImageList = this.imlWorksheetsTree16x16;
          this.trSecondRange.Size = new System.Drawing.Size(270, 160);
          this.trSecondRange.TabIndex = 0;
          this.trSecondRange.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.trSecondRange_NodeCellStyle);
          this.trSecondRange.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
          // 
          // imlWorksheetsTree16x16
          // 
          this.imlWorksheetsTree16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlWorksheetsTree16x16.ImageStream")));
          this.imlWorksheetsTree16x16.TransparentColor = System.Drawing.Color.Transparent;
          this.imlWorksheetsTree16x16.Images.SetKeyName(0, "Icon1.ico");
          this.imlWorksheetsTree16x16.Images.SetKeyName(1, "Icon2.ico");
            // 
            // lblSelectSecondRange
            // 
            this.lblSelectSecondRange.Location = new System.Drawing.Point(78, 48);
            this.lblSelectSecondRange.Name = "lblSelectSecondRange";
            this.lblSelectSecondRange.Size = new System.Drawing.Size(193, 13);
            this.lblSelectSecondRange.TabIndex = 4;
            this.lblSelectSecondRange.Text = "Select the Lookup Table (Second Table):";
            // 
            // edSecondRange
            // 
            this.edSecondRange.EditValue = "";
            this.edSecondRange.Location = new System.Drawing.Point(78, 236);
            this.edSecondRange.Name = "edSecondRange";
            this.edSecondRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edSecondRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject20, "Press F4 to display a simple dialog box that will help you select the range need" +
                "ed.", null, null, false)});
            this.edSecondRange.Size = new System.Drawing.Size(270, 22);
            this.edSecondRange.TabIndex = 1;
            this.edSecondRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RangeInputbox_ButtonClick);
            // 
            // SelectSecondRangeTitlePanel
            // 
            this.SelectSecondRangeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectSecondRangeTitlePanel.BackgroundImage")));
            this.SelectSecondRangeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectSecondRangeTitlePanel.Controls.Add(this.SelectSecondRangeTitleImage);
            this.SelectSecondRangeTitlePanel.Controls.Add(this.SelectSecondRangeTitleLabel);
            this.SelectSecondRangeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectSecondRangeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectSecondRangeTitlePanel.Name = "SelectSecondRangeTitlePanel";
            this.SelectSecondRangeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.SelectSecondRangeTitlePanel.TabIndex = 7;
            // 
            // SelectSecondRangeTitleImage
            // 
            this.SelectSecondRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectSecondRangeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectSecondRangeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.SelectSecondRangeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.SelectSecondRangeTitleImage.Name = "SelectSecondRangeTitleImage";
            this.SelectSecondRangeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.SelectSecondRangeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.SelectSecondRangeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectSecondRangeTitleImage.TabIndex = 3;
            this.SelectSecondRangeTitleImage.TabStop = false;
            // 
            // SelectSecondRangeTitleLabel
            // 
            this.SelectSecondRangeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectSecondRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectSecondRangeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.SelectSecondRangeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.SelectSecondRangeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectSecondRangeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.SelectSecondRangeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.SelectSecondRangeTitleLabel.Name = "SelectSecondRangeTitleLabel";
            this.SelectSecondRangeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.SelectSecondRangeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.SelectSecondRangeTitleLabel.TabIndex = 1;
            this.SelectSecondRangeTitleLabel.Text = "Select the Lookup Table (Second Table)";
            // 
            // tsKeyColumns
            // 
            this.tsKeyColumns.Controls.Add(this.KeyColumnsMainPanel);
            this.tsKeyColumns.Controls.Add(this.KeyColumnsTitlePanel);
            this.tsKeyColumns.Name = "tsKeyColumns";
            this.tsKeyColumns.Size = new System.Drawing.Size(427, 367);
            this.tsKeyColumns.Text = "Step 3 of 5";
            // 
            // KeyColumnsMainPanel
            // 
            this.KeyColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsMainPanel.Controls.Add(this.btnAutoDetectKeyColumns);
            this.KeyColumnsMainPanel.Controls.Add(this.cbSecondRangeHasHeader);
            this.KeyColumnsMainPanel.Controls.Add(this.cbFirstRangeHasHeader);
            this.KeyColumnsMainPanel.Controls.Add(this.lblRange1SelectedColumnsCount);
            this.KeyColumnsMainPanel.Controls.Add(this.Range1SelectedColumnsCountCaption);
            this.KeyColumnsMainPanel.Controls.Add(this.btnUnselectAllKeyColumns);
            this.KeyColumnsMainPanel.Controls.Add(this.KeyColumnsTablePanel);
            this.KeyColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.KeyColumnsMainPanel.Name = "KeyColumnsMainPanel";
            this.KeyColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.KeyColumnsMainPanel.TabIndex = 42;
            // 
            // btnAutoDetectKeyColumns
            // 
            this.btnAutoDetectKeyColumns.Location = new System.Drawing.Point(13, 273);
            this.btnAutoDetectKeyColumns.Name = "btnAutoDetectKeyColumns";
            this.btnAutoDetectKeyColumns.Size = new System.Drawing.Size(75, 25);
            this.btnAutoDetectKeyColumns.TabIndex = 3;
            this.btnAutoDetectKeyColumns.Text = "Auto Detect";
            this.btnAutoDetectKeyColumns.ToolTip = "Automatically select columns that have the same headers in two tables (marked wit" +
                "h bold).";
            this.btnAutoDetectKeyColumns.Click += new System.EventHandler(this.btnAutoDetectKeyColumns_Click);
            // 
            // cbSecondRangeHasHeader
            // 
            this.cbSecondRangeHasHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSecondRangeHasHeader.Location = new System.Drawing.Point(274, 15);
            this.cbSecondRangeHasHeader.Name = "cbSecondRangeHasHeader";
            this.cbSecondRangeHasHeader.Properties.AutoWidth = true;
            this.cbSecondRangeHasHeader.Properties.Caption = "Lookup Table has headers";
            this.cbSecondRangeHasHeader.Size = new System.Drawing.Size(145, 18);
            this.cbSecondRangeHasHeader.TabIndex = 1;
            this.cbSecondRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
            // 
            // cbFirstRangeHasHeader
            // 
            this.cbFirstRangeHasHeader.Location = new System.Drawing.Point(13, 15);
            this.cbFirstRangeHasHeader.Name = "cbFirstRangeHasHeader";
            this.cbFirstRangeHasHeader.Properties.AutoWidth = true;
            this.cbFirstRangeHasHeader.Properties.Caption = "Master Table has headers";
            this.cbFirstRangeHasHeader.Size = new System.Drawing.Size(144, 18);
            this.cbFirstRangeHasHeader.TabIndex = 0;
            this.cbFirstRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
            // 
            // lblRange1SelectedColumnsCount
            // 
            this.lblRange1SelectedColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRange1SelectedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange1SelectedColumnsCount.Location = new System.Drawing.Point(393, 279);
            this.lblRange1SelectedColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblRange1SelectedColumnsCount.Name = "lblRange1SelectedColumnsCount";
            this.lblRange1SelectedColumnsCount.Size = new System.Drawing.Size(19, 13);
            this.lblRange1SelectedColumnsCount.TabIndex = 40;
            this.lblRange1SelectedColumnsCount.Text = "0";
            // 
            // Range1SelectedColumnsCountCaption
            // 
            this.Range1SelectedColumnsCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Range1SelectedColumnsCountCaption.Location = new System.Drawing.Point(304, 279);
            this.Range1SelectedColumnsCountCaption.Name = "Range1SelectedColumnsCountCaption";
            this.Range1SelectedColumnsCountCaption.Size = new System.Drawing.Size(86, 13);
            this.Range1SelectedColumnsCountCaption.TabIndex = 39;
            this.Range1SelectedColumnsCountCaption.Text = "Selected columns:";
            // 
            // btnUnselectAllKeyColumns
            // 
            this.btnUnselectAllKeyColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUnselectAllKeyColumns.Location = new System.Drawing.Point(98, 273);
            this.btnUnselectAllKeyColumns.Name = "btnUnselectAllKeyColumns";
            this.btnUnselectAllKeyColumns.Size = new System.Drawing.Size(75, 25);
            this.btnUnselectAllKeyColumns.TabIndex = 4;
            this.btnUnselectAllKeyColumns.Text = "&Unselect All";
            this.btnUnselectAllKeyColumns.Click += new System.EventHandler(this.btnUnselectAllKeyColumns_Click);
            // 
            // KeyColumnsTablePanel
            // 
            this.KeyColumnsTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.KeyColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.KeyColumnsTablePanel.Appearance.Options.UseBackColor = true;
            this.KeyColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsTablePanel.Controls.Add(this.tblKeyColumns);
            this.KeyColumnsTablePanel.Location = new System.Drawing.Point(13, 45);
            this.KeyColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.KeyColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.KeyColumnsTablePanel.Name = "KeyColumnsTablePanel";
            this.KeyColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.KeyColumnsTablePanel.Size = new System.Drawing.Size(400, 222);
            this.KeyColumnsTablePanel.TabIndex = 2;
            // 
            // tblKeyColumns
            // 
          this.tblKeyColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
          this.tblKeyColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
          this.tblKeyColumns.Appearance.FocusedCell.Options.UseBackColor = true;
          this.tblKeyColumns.Appearance.FocusedCell.Options.UseForeColor = true;
          this.tblKeyColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
          this.tblKeyColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
          this.tblKeyColumns.Appearance.FocusedRow.Options.UseBackColor = true;
          this.tblKeyColumns.Appearance.FocusedRow.Options.UseForeColor = true;
          this.tblKeyColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
          this.tblKeyColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
          this.tblKeyColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
          this.tblKeyColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
          this.tblKeyColumns.Appearance.SelectedRow.Options.UseBackColor = true;
          this.tblKeyColumns.Appearance.SelectedRow.Options.UseForeColor = true;
          this.tblKeyColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.tblKeyColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCheckboxColumnCTR,
            this.colFirstRangeColumnCTR,
            this.colFirstRangeRowContentCTR,
            this.colSecondRangeColumnCTR});
          this.tblKeyColumns.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tblKeyColumns.Location = new System.Drawing.Point(2, 2);
          this.tblKeyColumns.Name = "tblKeyColumns";
          this.tblKeyColumns.OptionsBehavior.PopulateServiceColumns = true;
          this.tblKeyColumns.OptionsMenu.EnableColumnMenu = false;
          this.tblKeyColumns.OptionsMenu.EnableFooterMenu = false;
          this.tblKeyColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
          this.tblKeyColumns.OptionsView.EnableAppearanceEvenRow = true;
          this.tblKeyColumns.OptionsView.ShowButtons = false;
          this.tblKeyColumns.OptionsView.ShowFocusedFrame = false;
          this.tblKeyColumns.OptionsView.ShowIndentAsRowStyle = true;
          this.tblKeyColumns.OptionsView.ShowIndicator = false;
          this.tblKeyColumns.OptionsView.ShowRoot = false;
          this.tblKeyColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2,
            this.secondRangeColumnsComboBox});
          this.tblKeyColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
          this.tblKeyColumns.Size = new System.Drawing.Size(396, 218);
          this.tblKeyColumns.TabIndex = 0;
          this.tblKeyColumns.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tblKeyColumns_NodeCellStyle);
          this.tblKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
          this.tblKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblDisplayColumnsRange2_CellValueChanging);
          this.tblKeyColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
          // 
          // colCheckboxColumnCTR
          // 
          this.colCheckboxColumnCTR.AllowIncrementalSearch = false;
          this.colCheckboxColumnCTR.ColumnEdit = this.repositoryItemCheckEdit2;
          this.colCheckboxColumnCTR.Name = "colCheckboxColumnCTR";
          this.colCheckboxColumnCTR.OptionsColumn.AllowMove = false;
          this.colCheckboxColumnCTR.OptionsColumn.AllowSize = false;
          this.colCheckboxColumnCTR.OptionsColumn.AllowSort = false;
          this.colCheckboxColumnCTR.OptionsColumn.FixedWidth = true;
          this.colCheckboxColumnCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
          this.colCheckboxColumnCTR.Visible = true;
          this.colCheckboxColumnCTR.VisibleIndex = 0;
          this.colCheckboxColumnCTR.Width = 20;
          // 
          // repositoryItemCheckEdit2
          // 
          this.repositoryItemCheckEdit2.AutoHeight = false;
          this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
          // 
          // colFirstRangeColumnCTR
          // 
          this.colFirstRangeColumnCTR.Caption = "Master Table columns";
          this.colFirstRangeColumnCTR.FieldName = "Master Table columns";
          this.colFirstRangeColumnCTR.MinWidth = 90;
          this.colFirstRangeColumnCTR.Name = "colFirstRangeColumnCTR";
          this.colFirstRangeColumnCTR.OptionsColumn.AllowFocus = false;
          this.colFirstRangeColumnCTR.OptionsColumn.AllowMove = false;
          this.colFirstRangeColumnCTR.OptionsColumn.AllowSort = false;
          this.colFirstRangeColumnCTR.OptionsColumn.ReadOnly = true;
          this.colFirstRangeColumnCTR.Visible = true;
          this.colFirstRangeColumnCTR.VisibleIndex = 1;
          this.colFirstRangeColumnCTR.Width = 130;
          // 
          // colFirstRangeRowContentCTR
          // 
          this.colFirstRangeRowContentCTR.Caption = "1st row content";
          this.colFirstRangeRowContentCTR.FieldName = "1st row content";
          this.colFirstRangeRowContentCTR.MinWidth = 90;
          this.colFirstRangeRowContentCTR.Name = "colFirstRangeRowContentCTR";
          this.colFirstRangeRowContentCTR.OptionsColumn.AllowFocus = false;
          this.colFirstRangeRowContentCTR.OptionsColumn.AllowMove = false;
          this.colFirstRangeRowContentCTR.OptionsColumn.AllowSort = false;
          this.colFirstRangeRowContentCTR.OptionsColumn.ReadOnly = true;
          this.colFirstRangeRowContentCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
          this.colFirstRangeRowContentCTR.Visible = true;
          this.colFirstRangeRowContentCTR.VisibleIndex = 2;
          this.colFirstRangeRowContentCTR.Width = 110;
          // 
          // colSecondRangeColumnCTR
          // 
          this.colSecondRangeColumnCTR.Caption = "Lookup Table columns";
          this.colSecondRangeColumnCTR.ColumnEdit = this.secondRangeColumnsComboBox;
          this.colSecondRangeColumnCTR.FieldName = "Lookup Table columns";
          this.colSecondRangeColumnCTR.MinWidth = 90;
          this.colSecondRangeColumnCTR.Name = "colSecondRangeColumnCTR";
          this.colSecondRangeColumnCTR.OptionsColumn.AllowMove = false;
          this.colSecondRangeColumnCTR.OptionsColumn.AllowSort = false;
          this.colSecondRangeColumnCTR.Visible = true;
          this.colSecondRangeColumnCTR.VisibleIndex = 3;
          this.colSecondRangeColumnCTR.Width = 140;
          // 
          // secondRangeColumnsComboBox
          // 
          this.secondRangeColumnsComboBox.AutoHeight = false;
          this.secondRangeColumnsComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
          this.secondRangeColumnsComboBox.ImmediatePopup = true;
          this.secondRangeColumnsComboBox.Items.AddRange(new object[] {
            "Test 1",
            "Test 2",
            "Test 3",
            "Test 4"});
          this.secondRangeColumnsComboBox.Name = "secondRangeColumnsComboBox";
          this.secondRangeColumnsComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          this.secondRangeColumnsComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.secondRangeColumnsComboBox_DrawItem);
          this.secondRangeColumnsComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.secondRangeColumnsComboBox_CloseUp);
          this.secondRangeColumnsComboBox.Popup += new System.EventHandler(this.RepositoryItemComboBox_Popup);
          // 
          // KeyColumnsTitlePanel
          // 
          this.KeyColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KeyColumnsTitlePanel.BackgroundImage")));
          this.KeyColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
          this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleImage);
          this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleLabel);
          this.KeyColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
          this.KeyColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
          this.KeyColumnsTitlePanel.Name = "KeyColumnsTitlePanel";
          this.KeyColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
          this.KeyColumnsTitlePanel.TabIndex = 41;
          // 
          // KeyColumnsTitleImage
          // 
          this.KeyColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
          this.KeyColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
          this.KeyColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
          this.KeyColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
          this.KeyColumnsTitleImage.Name = "KeyColumnsTitleImage";
          this.KeyColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
          this.KeyColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
          this.KeyColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.KeyColumnsTitleImage.TabIndex = 5;
          this.KeyColumnsTitleImage.TabStop = false;
          // 
          // KeyColumnsTitleLabel
          // 
          this.KeyColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.KeyColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
          this.KeyColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
          this.KeyColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
          this.KeyColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
          this.KeyColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.KeyColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
          this.KeyColumnsTitleLabel.Name = "KeyColumnsTitleLabel";
          this.KeyColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
          this.KeyColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
          this.KeyColumnsTitleLabel.TabIndex = 1;
          this.KeyColumnsTitleLabel.Text = "Select matching columns (columns with common index fields)";
          // 
          // tsDisplayColumns
          // 
          this.tsDisplayColumns.Controls.Add(this.DisplayColumnsMainPanel);
          this.tsDisplayColumns.Controls.Add(this.DisplayColumnsTitlePanel);
          this.tsDisplayColumns.Name = "tsDisplayColumns";
          this.tsDisplayColumns.Size = new System.Drawing.Size(427, 367);
          this.tsDisplayColumns.Text = "Step 4 of 5";
          // 
          // DisplayColumnsMainPanel
          // 
          this.DisplayColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.DisplayColumnsMainPanel.Controls.Add(this.DisplayColumnsTablePanel);
          this.DisplayColumnsMainPanel.Controls.Add(this.cmbShowRowsByType);
          this.DisplayColumnsMainPanel.Controls.Add(this.lblShowRowsByType);
          this.DisplayColumnsMainPanel.Controls.Add(this.lblRange2AddedColumnsCount);
          this.DisplayColumnsMainPanel.Controls.Add(this.Range2AddedColumnsCountCaption);
          this.DisplayColumnsMainPanel.Controls.Add(this.lblRange2UpdatedColumnsCount);
          this.DisplayColumnsMainPanel.Controls.Add(this.Range2UpdatedColumnsCountCaption);
          this.DisplayColumnsMainPanel.Controls.Add(this.btnClearAllRange2);
          this.DisplayColumnsMainPanel.Controls.Add(this.btnSelectAllRange2);
          this.DisplayColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
          this.DisplayColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
          this.DisplayColumnsMainPanel.Name = "DisplayColumnsMainPanel";
          this.DisplayColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
          this.DisplayColumnsMainPanel.TabIndex = 43;
          // 
          // DisplayColumnsTablePanel
          // 
          this.DisplayColumnsTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.DisplayColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
          this.DisplayColumnsTablePanel.Appearance.Options.UseBackColor = true;
          this.DisplayColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.DisplayColumnsTablePanel.Controls.Add(this.tblDisplayColumnsRange2);
          this.DisplayColumnsTablePanel.Location = new System.Drawing.Point(13, 34);
          this.DisplayColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
          this.DisplayColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
          this.DisplayColumnsTablePanel.Name = "DisplayColumnsTablePanel";
          this.DisplayColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
          this.DisplayColumnsTablePanel.Size = new System.Drawing.Size(400, 233);
          this.DisplayColumnsTablePanel.TabIndex = 1;
          // 
          // tblDisplayColumnsRange2
          // 
        this.tblDisplayColumnsRange2.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
        this.tblDisplayColumnsRange2.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
        this.tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseBackColor = true;
        this.tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseForeColor = true;
        this.tblDisplayColumnsRange2.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
        this.tblDisplayColumnsRange2.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
        this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseBackColor = true;
        this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseForeColor = true;
        this.tblDisplayColumnsRange2.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
        this.tblDisplayColumnsRange2.Appearance.HideSelectionRow.Options.UseBackColor = true;
        this.tblDisplayColumnsRange2.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
        this.tblDisplayColumnsRange2.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
        this.tblDisplayColumnsRange2.Appearance.SelectedRow.Options.UseBackColor = true;
        this.tblDisplayColumnsRange2.Appearance.SelectedRow.Options.UseForeColor = true;
          this.tblDisplayColumnsRange2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.tblDisplayColumnsRange2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colActionChecked,
            this.colActionLookupColumn,
            this.colActionActionType,
            this.colActionMasterColumn});
          this.tblDisplayColumnsRange2.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tblDisplayColumnsRange2.Location = new System.Drawing.Point(2, 2);
          this.tblDisplayColumnsRange2.Name = "tblDisplayColumnsRange2";
          this.tblDisplayColumnsRange2.OptionsBehavior.PopulateServiceColumns = true;
          this.tblDisplayColumnsRange2.OptionsMenu.EnableColumnMenu = false;
          this.tblDisplayColumnsRange2.OptionsMenu.EnableFooterMenu = false;
          this.tblDisplayColumnsRange2.OptionsSelection.EnableAppearanceFocusedCell = false;
          this.tblDisplayColumnsRange2.OptionsView.EnableAppearanceEvenRow = true;
          this.tblDisplayColumnsRange2.OptionsView.ShowButtons = false;
          this.tblDisplayColumnsRange2.OptionsView.ShowFocusedFrame = false;
          this.tblDisplayColumnsRange2.OptionsView.ShowIndentAsRowStyle = true;
          this.tblDisplayColumnsRange2.OptionsView.ShowIndicator = false;
          this.tblDisplayColumnsRange2.OptionsView.ShowRoot = false;
          this.tblDisplayColumnsRange2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.firstRangeRepositoryItemComboBox,
            this.ActionTypeRepositoryItemComboBox,
            this.DisabledRepositoryItemComboBox});
          this.tblDisplayColumnsRange2.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
          this.tblDisplayColumnsRange2.Size = new System.Drawing.Size(396, 229);
          this.tblDisplayColumnsRange2.TabIndex = 0;
          this.tblDisplayColumnsRange2.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tblDisplayColumnsRange2_CustomNodeCellEdit);
          this.tblDisplayColumnsRange2.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tblDisplayColumnsRange2_NodeCellStyle);
          this.tblDisplayColumnsRange2.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tblDisplayColumnsRange2_FocusedNodeChanged);
          this.tblDisplayColumnsRange2.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.tblDisplayColumnsRange2_CompareNodeValues);
          this.tblDisplayColumnsRange2.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.tblDisplayColumnsRange2_CustomDrawColumnHeader);
          this.tblDisplayColumnsRange2.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblDisplayColumnsRange2_CustomDrawNodeCell);
          this.tblDisplayColumnsRange2.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblDisplayColumnsRange2_CellValueChanging);
          this.tblDisplayColumnsRange2.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.tblDisplayColumnsRange2_ShowingEditor);
          this.tblDisplayColumnsRange2.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.tblDisplayColumnsRange2_FilterNode);
          this.tblDisplayColumnsRange2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
          // 
          // colActionChecked
          // 
          this.colActionChecked.AllowIncrementalSearch = false;
          this.colActionChecked.ColumnEdit = this.repositoryItemCheckEdit1;
          this.colActionChecked.Name = "colActionChecked";
          this.colActionChecked.OptionsColumn.AllowMove = false;
          this.colActionChecked.OptionsColumn.AllowSize = false;
          this.colActionChecked.OptionsColumn.AllowSort = false;
          this.colActionChecked.OptionsColumn.FixedWidth = true;
          this.colActionChecked.OptionsFilter.AllowAutoFilter = false;
          this.colActionChecked.OptionsFilter.AllowFilter = false;
          this.colActionChecked.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
          this.colActionChecked.Visible = true;
          this.colActionChecked.VisibleIndex = 0;
          this.colActionChecked.Width = 20;
          // 
          // repositoryItemCheckEdit1
          // 
          this.repositoryItemCheckEdit1.AutoHeight = false;
          this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
          // 
          // colActionLookupColumn
          // 
          this.colActionLookupColumn.Caption = "Lookup Table columns";
          this.colActionLookupColumn.FieldName = "Lookup Table columns";
          this.colActionLookupColumn.MinWidth = 90;
          this.colActionLookupColumn.Name = "colActionLookupColumn";
          this.colActionLookupColumn.OptionsColumn.AllowFocus = false;
          this.colActionLookupColumn.OptionsColumn.AllowMove = false;
          this.colActionLookupColumn.OptionsColumn.AllowSort = false;
          this.colActionLookupColumn.OptionsColumn.ReadOnly = true;
          this.colActionLookupColumn.OptionsFilter.AllowAutoFilter = false;
          this.colActionLookupColumn.OptionsFilter.AllowFilter = false;
          this.colActionLookupColumn.Visible = true;
          this.colActionLookupColumn.VisibleIndex = 1;
          this.colActionLookupColumn.Width = 155;
          // 
          // colActionActionType
          // 
          this.colActionActionType.Caption = "Action";
          this.colActionActionType.ColumnEdit = this.ActionTypeRepositoryItemComboBox;
          this.colActionActionType.FieldName = "Action";
          this.colActionActionType.MinWidth = 90;
          this.colActionActionType.Name = "colActionActionType";
          this.colActionActionType.OptionsColumn.AllowMove = false;
          this.colActionActionType.OptionsColumn.AllowSort = false;
          this.colActionActionType.OptionsFilter.AllowAutoFilter = false;
          this.colActionActionType.OptionsFilter.AllowFilter = false;
          this.colActionActionType.Visible = true;
          this.colActionActionType.VisibleIndex = 2;
          this.colActionActionType.Width = 132;
          // 
          // ActionTypeRepositoryItemComboBox
          // 
          this.ActionTypeRepositoryItemComboBox.AutoHeight = false;
          this.ActionTypeRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
          this.ActionTypeRepositoryItemComboBox.ImmediatePopup = true;
          this.ActionTypeRepositoryItemComboBox.Name = "ActionTypeRepositoryItemComboBox";
          this.ActionTypeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          this.ActionTypeRepositoryItemComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.secondRangeColumnsComboBox_DrawItem);
          this.ActionTypeRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.ActionTypeRepositoryItemComboBox_CloseUp);
          this.ActionTypeRepositoryItemComboBox.Popup += new System.EventHandler(this.RepositoryItemComboBox_Popup);
          // 
          // colActionMasterColumn
          // 
          this.colActionMasterColumn.Caption = "Master Table columns";
          this.colActionMasterColumn.ColumnEdit = this.firstRangeRepositoryItemComboBox;
          this.colActionMasterColumn.FieldName = "Master Table columns";
          this.colActionMasterColumn.MinWidth = 90;
          this.colActionMasterColumn.Name = "colActionMasterColumn";
          this.colActionMasterColumn.OptionsColumn.AllowMove = false;
          this.colActionMasterColumn.OptionsColumn.AllowSort = false;
          this.colActionMasterColumn.OptionsFilter.AllowAutoFilter = false;
          this.colActionMasterColumn.OptionsFilter.AllowFilter = false;
          this.colActionMasterColumn.Visible = true;
          this.colActionMasterColumn.VisibleIndex = 3;
          this.colActionMasterColumn.Width = 155;
          // 
          // firstRangeRepositoryItemComboBox
          // 
          this.firstRangeRepositoryItemComboBox.AutoHeight = false;
          this.firstRangeRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
          this.firstRangeRepositoryItemComboBox.ImmediatePopup = true;
          this.firstRangeRepositoryItemComboBox.Name = "firstRangeRepositoryItemComboBox";
          this.firstRangeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          this.firstRangeRepositoryItemComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.secondRangeColumnsComboBox_DrawItem);
          this.firstRangeRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.ActionTypeRepositoryItemComboBox_CloseUp);
          this.firstRangeRepositoryItemComboBox.Popup += new System.EventHandler(this.RepositoryItemComboBox_Popup);
          // 
          // DisabledRepositoryItemComboBox
          // 
          this.DisabledRepositoryItemComboBox.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.GrayText;
          this.DisabledRepositoryItemComboBox.AppearanceReadOnly.Options.UseForeColor = true;
          this.DisabledRepositoryItemComboBox.AutoHeight = false;
          this.DisabledRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, "", null, null, false)});
          this.DisabledRepositoryItemComboBox.Name = "DisabledRepositoryItemComboBox";
          this.DisabledRepositoryItemComboBox.ReadOnly = true;
          this.DisabledRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          // 
          // cmbShowRowsByType
          // 
          this.cmbShowRowsByType.EditValue = "all columns";
          this.cmbShowRowsByType.Location = new System.Drawing.Point(90, 7);
          this.cmbShowRowsByType.Name = "cmbShowRowsByType";
          this.cmbShowRowsByType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
          this.cmbShowRowsByType.Properties.Items.AddRange(new object[] {
            "all columns",
            "add to the end only",
            "update values in only",
            "matching columns"});
          this.cmbShowRowsByType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
          this.cmbShowRowsByType.Size = new System.Drawing.Size(152, 20);
          this.cmbShowRowsByType.TabIndex = 0;
          this.cmbShowRowsByType.EditValueChanged += new System.EventHandler(this.cmbShowRowsByType_EditValueChanged);
          // 
          // lblShowRowsByType
          // 
          this.lblShowRowsByType.Location = new System.Drawing.Point(14, 11);
          this.lblShowRowsByType.Name = "lblShowRowsByType";
          this.lblShowRowsByType.Size = new System.Drawing.Size(71, 13);
          this.lblShowRowsByType.TabIndex = 38;
          this.lblShowRowsByType.Text = "Show columns:";
          // 
          // lblRange2AddedColumnsCount
          // 
          this.lblRange2AddedColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.lblRange2AddedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.lblRange2AddedColumnsCount.Location = new System.Drawing.Point(394, 279);
          this.lblRange2AddedColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
          this.lblRange2AddedColumnsCount.Name = "lblRange2AddedColumnsCount";
          this.lblRange2AddedColumnsCount.Size = new System.Drawing.Size(19, 13);
          this.lblRange2AddedColumnsCount.TabIndex = 21;
          this.lblRange2AddedColumnsCount.Text = "0";
          // 
          // Range2AddedColumnsCountCaption
          // 
          this.Range2AddedColumnsCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.Range2AddedColumnsCountCaption.Location = new System.Drawing.Point(365, 279);
          this.Range2AddedColumnsCountCaption.Name = "Range2AddedColumnsCountCaption";
          this.Range2AddedColumnsCountCaption.Size = new System.Drawing.Size(23, 13);
          this.Range2AddedColumnsCountCaption.TabIndex = 20;
          this.Range2AddedColumnsCountCaption.Text = "Add:";
          // 
          // lblRange2UpdatedColumnsCount
          // 
          this.lblRange2UpdatedColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.lblRange2UpdatedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.lblRange2UpdatedColumnsCount.Location = new System.Drawing.Point(319, 279);
          this.lblRange2UpdatedColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
          this.lblRange2UpdatedColumnsCount.Name = "lblRange2UpdatedColumnsCount";
          this.lblRange2UpdatedColumnsCount.Size = new System.Drawing.Size(19, 13);
          this.lblRange2UpdatedColumnsCount.TabIndex = 19;
          this.lblRange2UpdatedColumnsCount.Text = "0";
          // 
          // Range2UpdatedColumnsCountCaption
          // 
          this.Range2UpdatedColumnsCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.Range2UpdatedColumnsCountCaption.Location = new System.Drawing.Point(276, 279);
          this.Range2UpdatedColumnsCountCaption.Name = "Range2UpdatedColumnsCountCaption";
          this.Range2UpdatedColumnsCountCaption.Size = new System.Drawing.Size(39, 13);
          this.Range2UpdatedColumnsCountCaption.TabIndex = 18;
          this.Range2UpdatedColumnsCountCaption.Text = "Update:";
          // 
          // btnClearAllRange2
          // 
          this.btnClearAllRange2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.btnClearAllRange2.Location = new System.Drawing.Point(98, 273);
          this.btnClearAllRange2.Name = "btnClearAllRange2";
          this.btnClearAllRange2.Size = new System.Drawing.Size(75, 25);
          this.btnClearAllRange2.TabIndex = 3;
          this.btnClearAllRange2.Text = "&Unselect All";
          this.btnClearAllRange2.Click += new System.EventHandler(this.btnSelectAllRange2_Click);
          // 
          // btnSelectAllRange2
          // 
          this.btnSelectAllRange2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.btnSelectAllRange2.Location = new System.Drawing.Point(13, 273);
          this.btnSelectAllRange2.Name = "btnSelectAllRange2";
          this.btnSelectAllRange2.Size = new System.Drawing.Size(75, 25);
          this.btnSelectAllRange2.TabIndex = 2;
          this.btnSelectAllRange2.Text = "Select &All";
          this.btnSelectAllRange2.Click += new System.EventHandler(this.btnSelectAllRange2_Click);
          // 
          // DisplayColumnsTitlePanel
          // 
          this.DisplayColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DisplayColumnsTitlePanel.BackgroundImage")));
          this.DisplayColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
          this.DisplayColumnsTitlePanel.Controls.Add(this.DisplayColumnsTitleImage);
          this.DisplayColumnsTitlePanel.Controls.Add(this.DisplayColumnsTitleLabel);
          this.DisplayColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
          this.DisplayColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
          this.DisplayColumnsTitlePanel.Name = "DisplayColumnsTitlePanel";
          this.DisplayColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
          this.DisplayColumnsTitlePanel.TabIndex = 40;
          // 
          // DisplayColumnsTitleImage
          // 
          this.DisplayColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
          this.DisplayColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
          this.DisplayColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
          this.DisplayColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
          this.DisplayColumnsTitleImage.Name = "DisplayColumnsTitleImage";
          this.DisplayColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
          this.DisplayColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
          this.DisplayColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.DisplayColumnsTitleImage.TabIndex = 5;
          this.DisplayColumnsTitleImage.TabStop = false;
          // 
          // DisplayColumnsTitleLabel
          // 
          this.DisplayColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.DisplayColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
          this.DisplayColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
          this.DisplayColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
          this.DisplayColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
          this.DisplayColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.DisplayColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
          this.DisplayColumnsTitleLabel.Name = "DisplayColumnsTitleLabel";
          this.DisplayColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
          this.DisplayColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
          this.DisplayColumnsTitleLabel.TabIndex = 1;
          this.DisplayColumnsTitleLabel.Text = "Select columns that will be updated in or added to the Master Table";
          // 
          // tsResultOptions
          // 
          this.tsResultOptions.Controls.Add(this.ResultOptionsMainPanel);
          this.tsResultOptions.Controls.Add(this.ResultOptionsTitlePanel);
          this.tsResultOptions.Name = "tsResultOptions";
          this.tsResultOptions.Size = new System.Drawing.Size(427, 367);
          this.tsResultOptions.Text = "Step 5 of 5";
          // 
          // ResultOptionsMainPanel
          // 
          this.ResultOptionsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.ResultOptionsMainPanel.Controls.Add(this.edUpdatedValuesColor);
          this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsOther);
          this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsNONMatchingRows);
          this.ResultOptionsMainPanel.Controls.Add(this.lblOptionsMatchingRows);
          this.ResultOptionsMainPanel.Controls.Add(this.cbInsertUpdateStatusColumn);
          this.ResultOptionsMainPanel.Controls.Add(this.cbAddNewRows);
          this.ResultOptionsMainPanel.Controls.Add(this.cbClearColorOfNonUpdatedCells);
          this.ResultOptionsMainPanel.Controls.Add(this.cbUpdateWithNonEmptyValues);
          this.ResultOptionsMainPanel.Controls.Add(this.cbUpdateOnlyEmptyMasterTableValues);
          this.ResultOptionsMainPanel.Controls.Add(this.cbChangeUpdatedValuesColor);
          this.ResultOptionsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
          this.ResultOptionsMainPanel.Location = new System.Drawing.Point(0, 60);
          this.ResultOptionsMainPanel.Name = "ResultOptionsMainPanel";
          this.ResultOptionsMainPanel.Size = new System.Drawing.Size(427, 307);
          this.ResultOptionsMainPanel.TabIndex = 44;
          // 
          // edUpdatedValuesColor
          // 
          this.edUpdatedValuesColor.EditValue = System.Drawing.Color.Empty;
          this.edUpdatedValuesColor.Location = new System.Drawing.Point(242, 218);
          this.edUpdatedValuesColor.Name = "edUpdatedValuesColor";
          this.edUpdatedValuesColor.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
          this.edUpdatedValuesColor.Properties.AutomaticColorButtonCaption = "Current";
          this.edUpdatedValuesColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
          this.edUpdatedValuesColor.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
          this.edUpdatedValuesColor.Properties.ShowColorDialog = false;
          this.edUpdatedValuesColor.Properties.ShowSystemColors = false;
          this.edUpdatedValuesColor.Properties.ShowWebColors = false;
          this.edUpdatedValuesColor.Properties.UseDefaultMode = true;
          this.edUpdatedValuesColor.ShowToolTips = false;
          this.edUpdatedValuesColor.Size = new System.Drawing.Size(78, 20);
          this.edUpdatedValuesColor.TabIndex = 12;
          this.edUpdatedValuesColor.TooltipShowing += new System.EventHandler<DevExpress.XtraEditors.ColorPickEditTooltipShowingEventArgs>(this.edUpdatedValuesColor_TooltipShowing);
          this.edUpdatedValuesColor.ColorPickDialogShowing += new System.EventHandler<DevExpress.XtraEditors.ColorPickDialogShowingEventArgs>(this.edUpdatedValuesColor_ColorPickDialogShowing);
          this.edUpdatedValuesColor.ColorPickDialogClosed += new System.EventHandler<DevExpress.XtraEditors.ColorPickDialogClosedEventArgs>(this.edUpdatedValuesColor_ColorPickDialogClosed);
          this.edUpdatedValuesColor.ColorChanged += new System.EventHandler(this.edUpdatedValuesColor_ColorChanged);
          // 
          // lblOptionsOther
          // 
          this.lblOptionsOther.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
          this.lblOptionsOther.Location = new System.Drawing.Point(18, 177);
          this.lblOptionsOther.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
          this.lblOptionsOther.Name = "lblOptionsOther";
          this.lblOptionsOther.Size = new System.Drawing.Size(78, 13);
          this.lblOptionsOther.TabIndex = 8;
          this.lblOptionsOther.Text = "Highlight cells";
          // 
          // lblOptionsNONMatchingRows
          // 
          this.lblOptionsNONMatchingRows.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
          this.lblOptionsNONMatchingRows.Location = new System.Drawing.Point(18, 99);
          this.lblOptionsNONMatchingRows.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
          this.lblOptionsNONMatchingRows.Name = "lblOptionsNONMatchingRows";
          this.lblOptionsNONMatchingRows.Size = new System.Drawing.Size(69, 13);
          this.lblOptionsNONMatchingRows.TabIndex = 5;
          this.lblOptionsNONMatchingRows.Text = "Update cells";
          // 
          // lblOptionsMatchingRows
          // 
          this.lblOptionsMatchingRows.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
          this.lblOptionsMatchingRows.Location = new System.Drawing.Point(18, 23);
          this.lblOptionsMatchingRows.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
          this.lblOptionsMatchingRows.Name = "lblOptionsMatchingRows";
          this.lblOptionsMatchingRows.Size = new System.Drawing.Size(126, 13);
          this.lblOptionsMatchingRows.TabIndex = 0;
          this.lblOptionsMatchingRows.Text = "Add rows and columns";
          // 
          // cbInsertUpdateStatusColumn
          // 
          this.cbInsertUpdateStatusColumn.Location = new System.Drawing.Point(37, 63);
          this.cbInsertUpdateStatusColumn.Name = "cbInsertUpdateStatusColumn";
          this.cbInsertUpdateStatusColumn.Properties.AutoWidth = true;
          this.cbInsertUpdateStatusColumn.Properties.Caption = "Add a Status column";
          this.cbInsertUpdateStatusColumn.Size = new System.Drawing.Size(118, 18);
          this.cbInsertUpdateStatusColumn.TabIndex = 3;
          this.cbInsertUpdateStatusColumn.ToolTip = "The column \"MTW Status\" will be added to the Master table.\r\nIt will reflect the ch" +
              "anges and mark rows as \"Matching\", \r\n\"Matching and updated\", \"Non-matching\", " +
              "\"New row\".";
          this.cbInsertUpdateStatusColumn.CheckedChanged += new System.EventHandler(this.cbInsertUpdateStatusColumn_CheckedChanged);
          // 
          // cbAddNewRows
          // 
          this.cbAddNewRows.Location = new System.Drawing.Point(37, 41);
          this.cbAddNewRows.Name = "cbAddNewRows";
          this.cbAddNewRows.Properties.AutoWidth = true;
          this.cbAddNewRows.Properties.Caption = "Add non-matching rows to the end of the Master Table";
          this.cbAddNewRows.Size = new System.Drawing.Size(283, 18);
          this.cbAddNewRows.TabIndex = 1;
          this.cbAddNewRows.ToolTip = "New rows from the Lookup table will be inserted after all rows \r\nin the correspond" +
              "ing columns of the Master Table.";
          this.cbAddNewRows.CheckedChanged += new System.EventHandler(this.cbAddNewRows_CheckedChanged);
          // 
          // cbClearColorOfNonUpdatedCells
          // 
          this.cbClearColorOfNonUpdatedCells.Location = new System.Drawing.Point(37, 195);
          this.cbClearColorOfNonUpdatedCells.Name = "cbClearColorOfNonUpdatedCells";
          this.cbClearColorOfNonUpdatedCells.Properties.AutoWidth = true;
          this.cbClearColorOfNonUpdatedCells.Properties.Caption = "Clear background color in the columns you are updating";
          this.cbClearColorOfNonUpdatedCells.Size = new System.Drawing.Size(286, 18);
          this.cbClearColorOfNonUpdatedCells.TabIndex = 9;
          this.cbClearColorOfNonUpdatedCells.CheckedChanged += new System.EventHandler(this.cbClearColorOfNonUpdatedCells_CheckedChanged);
          // 
          // cbUpdateWithNonEmptyValues
          // 
          this.cbUpdateWithNonEmptyValues.Location = new System.Drawing.Point(37, 139);
          this.cbUpdateWithNonEmptyValues.Name = "cbUpdateWithNonEmptyValues";
          this.cbUpdateWithNonEmptyValues.Properties.AutoWidth = true;
          this.cbUpdateWithNonEmptyValues.Properties.Caption = "Update only if cells from the Lookup Table contain data";
          this.cbUpdateWithNonEmptyValues.Size = new System.Drawing.Size(283, 18);
          this.cbUpdateWithNonEmptyValues.TabIndex = 7;
          this.cbUpdateWithNonEmptyValues.CheckedChanged += new System.EventHandler(this.cbUpdateWithNonEmptyValues_CheckedChanged);
          // 
          // cbUpdateOnlyEmptyMasterTableValues
          // 
          this.cbUpdateOnlyEmptyMasterTableValues.Location = new System.Drawing.Point(37, 117);
          this.cbUpdateOnlyEmptyMasterTableValues.Name = "cbUpdateOnlyEmptyMasterTableValues";
          this.cbUpdateOnlyEmptyMasterTableValues.Properties.AutoWidth = true;
          this.cbUpdateOnlyEmptyMasterTableValues.Properties.Caption = "Update only empty and new cells in the Master Table";
          this.cbUpdateOnlyEmptyMasterTableValues.Size = new System.Drawing.Size(273, 18);
          this.cbUpdateOnlyEmptyMasterTableValues.TabIndex = 6;
          this.cbUpdateOnlyEmptyMasterTableValues.CheckedChanged += new System.EventHandler(this.cbUpdateOnlyEmptyMasterTableValues_CheckedChanged);
          // 
          // cbChangeUpdatedValuesColor
          // 
          this.cbChangeUpdatedValuesColor.Location = new System.Drawing.Point(37, 219);
          this.cbChangeUpdatedValuesColor.Name = "cbChangeUpdatedValuesColor";
          this.cbChangeUpdatedValuesColor.Properties.AutoWidth = true;
          this.cbChangeUpdatedValuesColor.Properties.Caption = "Set background color of Updated cells";
          this.cbChangeUpdatedValuesColor.Size = new System.Drawing.Size(201, 18);
          this.cbChangeUpdatedValuesColor.TabIndex = 10;
          this.cbChangeUpdatedValuesColor.CheckedChanged += new System.EventHandler(this.cbChangeUpdatedValuesColor_CheckedChanged);
          // 
          // ResultOptionsTitlePanel
          // 
          this.ResultOptionsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ResultOptionsTitlePanel.BackgroundImage")));
          this.ResultOptionsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
          this.ResultOptionsTitlePanel.Controls.Add(this.ResultOptionsTitleImage);
          this.ResultOptionsTitlePanel.Controls.Add(this.ResultOptionsTitleLabel);
          this.ResultOptionsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
          this.ResultOptionsTitlePanel.Location = new System.Drawing.Point(0, 0);
          this.ResultOptionsTitlePanel.Name = "ResultOptionsTitlePanel";
          this.ResultOptionsTitlePanel.Size = new System.Drawing.Size(427, 60);
          this.ResultOptionsTitlePanel.TabIndex = 20;
          // 
          // ResultOptionsTitleImage
          // 
          this.ResultOptionsTitleImage.BackColor = System.Drawing.Color.Transparent;
          this.ResultOptionsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
          this.ResultOptionsTitleImage.Location = new System.Drawing.Point(367, 0);
          this.ResultOptionsTitleImage.Margin = new System.Windows.Forms.Padding(0);
          this.ResultOptionsTitleImage.Name = "ResultOptionsTitleImage";
          this.ResultOptionsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
          this.ResultOptionsTitleImage.Size = new System.Drawing.Size(60, 60);
          this.ResultOptionsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.ResultOptionsTitleImage.TabIndex = 5;
          this.ResultOptionsTitleImage.TabStop = false;
          // 
          // ResultOptionsTitleLabel
          // 
          this.ResultOptionsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.ResultOptionsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
          this.ResultOptionsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
          this.ResultOptionsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
          this.ResultOptionsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
          this.ResultOptionsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.ResultOptionsTitleLabel.Location = new System.Drawing.Point(0, 0);
          this.ResultOptionsTitleLabel.Name = "ResultOptionsTitleLabel";
          this.ResultOptionsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
          this.ResultOptionsTitleLabel.Size = new System.Drawing.Size(367, 60);
          this.ResultOptionsTitleLabel.TabIndex = 1;
          this.ResultOptionsTitleLabel.Text = "Choose additional options that will be applied to the Master Table";
          // 
          // tsFinish
          // 
          this.tsFinish.Controls.Add(this.FinishMainPanel);
          this.tsFinish.Name = "tsFinish";
          this.tsFinish.Size = new System.Drawing.Size(427, 367);
          this.tsFinish.Text = "Finish";
          // 
          // FinishMainPanel
          // 
          this.FinishMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.FinishMainPanel.Controls.Add(this.pnlActionProgress);
          this.FinishMainPanel.Controls.Add(this.gbCurrentSettings);
          this.FinishMainPanel.Controls.Add(this.lblFinishMessage);
          this.FinishMainPanel.Controls.Add(this.lblFinishHeader);
          this.FinishMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
          this.FinishMainPanel.Location = new System.Drawing.Point(0, 0);
          this.FinishMainPanel.Name = "FinishMainPanel";
          this.FinishMainPanel.Size = new System.Drawing.Size(427, 367);
          this.FinishMainPanel.TabIndex = 2;
          // 
          // pnlActionProgress
          // 
          this.pnlActionProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.pnlActionProgress.Controls.Add(this.lblRowsCount);
          this.pnlActionProgress.Controls.Add(this.lblRowsCountLabel);
          this.pnlActionProgress.Controls.Add(this.pbSearch);
          this.pnlActionProgress.Location = new System.Drawing.Point(16, 59);
          this.pnlActionProgress.Name = "pnlActionProgress";
          this.pnlActionProgress.Size = new System.Drawing.Size(396, 65);
          this.pnlActionProgress.TabIndex = 4;
          // 
          // lblRowsCount
          // 
          this.lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.lblRowsCount.Location = new System.Drawing.Point(98, 36);
          this.lblRowsCount.Name = "lblRowsCount";
          this.lblRowsCount.Size = new System.Drawing.Size(53, 13);
          this.lblRowsCount.TabIndex = 16;
          this.lblRowsCount.Text = "0";
          // 
          // lblRowsCountLabel
          // 
          this.lblRowsCountLabel.Location = new System.Drawing.Point(10, 38);
          this.lblRowsCountLabel.Name = "lblRowsCountLabel";
          this.lblRowsCountLabel.Size = new System.Drawing.Size(82, 13);
          this.lblRowsCountLabel.TabIndex = 15;
          this.lblRowsCountLabel.Text = "Rows processed:";
          // 
          // pbSearch
          // 
          this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.pbSearch.Location = new System.Drawing.Point(10, 12);
          this.pbSearch.Name = "pbSearch";
          this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
          this.pbSearch.Size = new System.Drawing.Size(376, 18);
          this.pbSearch.TabIndex = 14;
          // 
          // gbCurrentSettings
          // 
          this.gbCurrentSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.gbCurrentSettings.Controls.Add(this.labelControl34);
          this.gbCurrentSettings.Controls.Add(this.lblSingleRangeKeyColumns);
          this.gbCurrentSettings.Location = new System.Drawing.Point(16, 135);
          this.gbCurrentSettings.Margin = new System.Windows.Forms.Padding(0);
          this.gbCurrentSettings.Name = "gbCurrentSettings";
          this.gbCurrentSettings.Size = new System.Drawing.Size(396, 211);
          this.gbCurrentSettings.TabIndex = 3;
          this.gbCurrentSettings.Text = "Your current settings";
          // 
          // labelControl34
          // 
          this.labelControl34.Location = new System.Drawing.Point(8, 26);
          this.labelControl34.Margin = new System.Windows.Forms.Padding(0);
          this.labelControl34.Name = "labelControl34";
          this.labelControl34.Size = new System.Drawing.Size(94, 13);
          this.labelControl34.TabIndex = 2;
          this.labelControl34.Text = "Compared columns:";
          // 
          // lblSingleRangeKeyColumns
          // 
          this.lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
          this.lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
          this.lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.lblSingleRangeKeyColumns.Location = new System.Drawing.Point(8, 42);
          this.lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
          this.lblSingleRangeKeyColumns.Size = new System.Drawing.Size(378, 165);
          this.lblSingleRangeKeyColumns.TabIndex = 1;
          this.lblSingleRangeKeyColumns.Text = "  Key column 1 \r\n  Key column 2 \r\n  Key column 3 \r\n  Key column 4 \r\n  Key colu" +
              "mn 5\r\n  Key column 6\r\n  Key column 7\r\n  Key column 8\r\n  Key column 9\r\n  Key" +
              " column 10\r\n  .....\r\nTOTAL - 6 Columns";
          // 
          // lblFinishMessage
          // 
          this.lblFinishMessage.Location = new System.Drawing.Point(16, 42);
          this.lblFinishMessage.Name = "lblFinishMessage";
          this.lblFinishMessage.Size = new System.Drawing.Size(148, 13);
          this.lblFinishMessage.TabIndex = 1;
          this.lblFinishMessage.Text = "To stop searching, click \"Stop\".";
          // 
          // lblFinishHeader
          // 
          this.lblFinishHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.lblFinishHeader.Location = new System.Drawing.Point(16, 16);
          this.lblFinishHeader.Name = "lblFinishHeader";
          this.lblFinishHeader.Size = new System.Drawing.Size(102, 19);
          this.lblFinishHeader.TabIndex = 0;
          this.lblFinishHeader.Text = "Processing...";
          // 
          // btnBack
          // 
          this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.btnBack.Enabled = false;
          this.btnBack.Location = new System.Drawing.Point(191, 10);
          this.btnBack.Name = "btnBack";
          this.btnBack.Size = new System.Drawing.Size(75, 25);
          this.btnBack.TabIndex = 0;
          this.btnBack.Text = "< &Back";
          this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
          // 
          // btnStop
          // 
          this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.btnStop.Location = new System.Drawing.Point(354, 10);
          this.btnStop.Name = "btnStop";
          this.btnStop.Size = new System.Drawing.Size(75, 25);
          this.btnStop.TabIndex = 3;
          this.btnStop.Text = "Stop";
          this.btnStop.Visible = false;
          this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
          // 
          // btnCancel
          // 
          this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.btnCancel.Location = new System.Drawing.Point(354, 10);
          this.btnCancel.Name = "btnCancel";
          this.btnCancel.Size = new System.Drawing.Size(75, 25);
          this.btnCancel.TabIndex = 2;
          this.btnCancel.Text = "Cancel";
          // 
          // btnNext
          // 
          this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.btnNext.Enabled = false;
          this.btnNext.Location = new System.Drawing.Point(267, 10);
          this.btnNext.Name = "btnNext";
          this.btnNext.Size = new System.Drawing.Size(75, 25);
          this.btnNext.TabIndex = 1;
          this.btnNext.Text = "&Next >";
          this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
          // 
          // btnFinish
          // 
          this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.btnFinish.Location = new System.Drawing.Point(267, 10);
          this.btnFinish.Name = "btnFinish";
          this.btnFinish.Size = new System.Drawing.Size(75, 25);
          this.btnFinish.TabIndex = 4;
          this.btnFinish.Text = "Finish";
          this.btnFinish.Visible = false;
          this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
          // 
          // AddinNameLabel
          // 
          this.AddinNameLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
          this.AddinNameLabel.Appearance.ForeColor = System.Drawing.Color.White;
          this.AddinNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
          this.AddinNameLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.AddinNameLabel.Location = new System.Drawing.Point(15, 19);
          this.AddinNameLabel.Name = "AddinNameLabel";
          this.AddinNameLabel.Size = new System.Drawing.Size(139, 40);
          this.AddinNameLabel.TabIndex = 3;
          this.AddinNameLabel.Text = "Merge Tables Wizard\r\nfor Microsoft Excel";
          // 
          // StepNamesPanel
          // 
          this.StepNamesPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
          this.StepNamesPanel.Appearance.Options.UseBackColor = true;
          this.StepNamesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.StepNamesPanel.Controls.Add(this.FinishStepLabel);
          this.StepNamesPanel.Controls.Add(this.ResultOptionsStepLabel);
          this.StepNamesPanel.Controls.Add(this.DisplayColumnsStepLabel);
          this.StepNamesPanel.Controls.Add(this.KeyColumnsStepLabel);
          this.StepNamesPanel.Controls.Add(this.SelectSecondRangeStepLabel);
          this.StepNamesPanel.Controls.Add(this.SelectFirstRangeStepLabel);
          this.StepNamesPanel.Controls.Add(this.WelcomeStepLabel);
          this.StepNamesPanel.Controls.Add(this.CurrentStepIndicatorImagePanel);
          this.StepNamesPanel.Location = new System.Drawing.Point(15, 65);
          this.StepNamesPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
          this.StepNamesPanel.LookAndFeel.UseDefaultLookAndFeel = false;
          this.StepNamesPanel.Name = "StepNamesPanel";
          this.StepNamesPanel.Size = new System.Drawing.Size(143, 216);
          this.StepNamesPanel.TabIndex = 16;
          // 
          // FinishStepLabel
          // 
          this.FinishStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.FinishStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.FinishStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.FinishStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.FinishStepLabel.Location = new System.Drawing.Point(12, 180);
          this.FinishStepLabel.Name = "FinishStepLabel";
          this.FinishStepLabel.Size = new System.Drawing.Size(131, 30);
          this.FinishStepLabel.TabIndex = 13;
          this.FinishStepLabel.Text = "Processing";
          // 
          // ResultOptionsStepLabel
          // 
          this.ResultOptionsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.ResultOptionsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.ResultOptionsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.ResultOptionsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.ResultOptionsStepLabel.Location = new System.Drawing.Point(12, 150);
          this.ResultOptionsStepLabel.Name = "ResultOptionsStepLabel";
          this.ResultOptionsStepLabel.Size = new System.Drawing.Size(131, 30);
          this.ResultOptionsStepLabel.TabIndex = 12;
          this.ResultOptionsStepLabel.Text = "Additional options";
          // 
          // DisplayColumnsStepLabel
          // 
          this.DisplayColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.DisplayColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.DisplayColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.DisplayColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.DisplayColumnsStepLabel.Location = new System.Drawing.Point(12, 120);
          this.DisplayColumnsStepLabel.Name = "DisplayColumnsStepLabel";
          this.DisplayColumnsStepLabel.Size = new System.Drawing.Size(131, 30);
          this.DisplayColumnsStepLabel.TabIndex = 11;
          this.DisplayColumnsStepLabel.Text = "Choose action";
          // 
          // KeyColumnsStepLabel
          // 
          this.KeyColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.KeyColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.KeyColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.KeyColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.KeyColumnsStepLabel.Location = new System.Drawing.Point(12, 90);
          this.KeyColumnsStepLabel.Name = "KeyColumnsStepLabel";
          this.KeyColumnsStepLabel.Size = new System.Drawing.Size(131, 30);
          this.KeyColumnsStepLabel.TabIndex = 10;
          this.KeyColumnsStepLabel.Text = "Select matching columns ";
          // 
          // SelectSecondRangeStepLabel
          // 
          this.SelectSecondRangeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.SelectSecondRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.SelectSecondRangeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.SelectSecondRangeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.SelectSecondRangeStepLabel.Location = new System.Drawing.Point(12, 60);
          this.SelectSecondRangeStepLabel.Name = "SelectSecondRangeStepLabel";
          this.SelectSecondRangeStepLabel.Size = new System.Drawing.Size(131, 30);
          this.SelectSecondRangeStepLabel.TabIndex = 9;
          this.SelectSecondRangeStepLabel.Text = "Select Lookup table";
          // 
          // SelectFirstRangeStepLabel
          // 
          this.SelectFirstRangeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.SelectFirstRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.SelectFirstRangeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.SelectFirstRangeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.SelectFirstRangeStepLabel.Location = new System.Drawing.Point(12, 30);
          this.SelectFirstRangeStepLabel.Name = "SelectFirstRangeStepLabel";
          this.SelectFirstRangeStepLabel.Size = new System.Drawing.Size(131, 30);
          this.SelectFirstRangeStepLabel.TabIndex = 8;
          this.SelectFirstRangeStepLabel.Text = "Select Master table";
          // 
          // WelcomeStepLabel
          // 
          this.WelcomeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
          this.WelcomeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
          this.WelcomeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
          this.WelcomeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
          this.WelcomeStepLabel.Location = new System.Drawing.Point(12, 0);
          this.WelcomeStepLabel.Name = "WelcomeStepLabel";
          this.WelcomeStepLabel.Size = new System.Drawing.Size(131, 30);
          this.WelcomeStepLabel.TabIndex = 7;
          this.WelcomeStepLabel.Text = "Welcome";
          // 
          // CurrentStepIndicatorImagePanel
          // 
          this.CurrentStepIndicatorImagePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
          this.CurrentStepIndicatorImagePanel.Appearance.Options.UseBackColor = true;
          this.CurrentStepIndicatorImagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.CurrentStepIndicatorImagePanel.Controls.Add(this.CurrentStepIndicatorImage);
          this.CurrentStepIndicatorImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
          this.CurrentStepIndicatorImagePanel.Location = new System.Drawing.Point(0, 0);
          this.CurrentStepIndicatorImagePanel.Name = "CurrentStepIndicatorImagePanel";
          this.CurrentStepIndicatorImagePanel.Size = new System.Drawing.Size(12, 216);
          this.CurrentStepIndicatorImagePanel.TabIndex = 0;
          // 
          // CurrentStepIndicatorImage
          // 
          this.CurrentStepIndicatorImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
          this.CurrentStepIndicatorImage.Image = ((System.Drawing.Image)(resources.GetObject("CurrentStepIndicatorImage.Image")));
          this.CurrentStepIndicatorImage.Location = new System.Drawing.Point(0, 0);
          this.CurrentStepIndicatorImage.Margin = new System.Windows.Forms.Padding(0);
          this.CurrentStepIndicatorImage.Name = "CurrentStepIndicatorImage";
          this.CurrentStepIndicatorImage.Size = new System.Drawing.Size(10, 30);
          this.CurrentStepIndicatorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.CurrentStepIndicatorImage.TabIndex = 6;
          this.CurrentStepIndicatorImage.TabStop = false;
          // 
          // pnlMainLeft
          // 
          this.pnlMainLeft.Appearance.BackColor = System.Drawing.Color.Transparent;
          this.pnlMainLeft.Appearance.Options.UseBackColor = true;
          this.pnlMainLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
          this.pnlMainLeft.Controls.Add(this.pnlCommand);
          this.pnlMainLeft.Controls.Add(this.AddinNameLabel);
          this.pnlMainLeft.Controls.Add(this.StepNamesPanel);
          this.pnlMainLeft.Dock = System.Windows.Forms.DockStyle.Left;
          this.pnlMainLeft.Location = new System.Drawing.Point(0, 0);
          this.pnlMainLeft.LookAndFeel.UseDefaultLookAndFeel = false;
          this.pnlMainLeft.Name = "pnlMainLeft";
          this.pnlMainLeft.Size = new System.Drawing.Size(160, 422);
          this.pnlMainLeft.TabIndex = 18;
          // 
          // pnlNavigation
          // 
          this.pnlNavigation.BackColor = System.Drawing.Color.Transparent;
          this.pnlNavigation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
          this.pnlNavigation.Controls.Add(this.btnBack);
          this.pnlNavigation.Controls.Add(this.btnStop);
          this.pnlNavigation.Controls.Add(this.btnCancel);
          this.pnlNavigation.Controls.Add(this.btnNext);
          this.pnlNavigation.Controls.Add(this.btnFinish);
          this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.pnlNavigation.Location = new System.Drawing.Point(160, 377);
          this.pnlNavigation.Name = "pnlNavigation";
          this.pnlNavigation.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
          this.pnlNavigation.Size = new System.Drawing.Size(434, 45);
          this.pnlNavigation.TabIndex = 19;
          this.pnlNavigation.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlNavigation_Paint);
          // 
          // mtwWizard
          // 
          this.AcceptButton = this.btnNext;
          this.Appearance.BackColor = System.Drawing.Color.White;
          this.Appearance.Options.UseBackColor = true;
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Stretch;
          this.BackgroundImageStore = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImageStore")));
          this.CancelButton = this.btnCancel;
          this.ClientSize = new System.Drawing.Size(594, 422);
          this.Controls.Add(this.pnlNavigation);
          this.Controls.Add(this.pcMain);
          this.Controls.Add(this.pnlMainLeft);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.KeyPreview = true;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.MinimumSize = new System.Drawing.Size(494, 379);
          this.Name = "mtwWizard";
          this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
          this.Text = "Merge Two Tables";
          this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mtwWizard_FormClosing);
          this.Load += new System.EventHandler(this.mtwWizard_Load);
          this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mtwWizard_KeyDown);
          ((System.ComponentModel.ISupportInitialize)(this.pcMain)).EndInit();
          this.pcMain.ResumeLayout(false);
          this.tsWelcome.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.WelcomeMainPanel)).EndInit();
          this.WelcomeMainPanel.ResumeLayout(false);
          this.WelcomeMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pnlRegistrationInfo)).EndInit();
          this.pnlRegistrationInfo.ResumeLayout(false);
          this.pnlRegistrationInfo.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pnlTrialInfo)).EndInit();
          this.pnlTrialInfo.ResumeLayout(false);
          this.pnlTrialInfo.PerformLayout();
          this.WelcomeTitlePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.WelcomeTitleImage)).EndInit();
          this.tsSelectFirstRange.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeMainPanel)).EndInit();
          this.SelectFirstRangeMainPanel.ResumeLayout(false);
          this.SelectFirstRangeMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.cbCreateBackupWorksheet.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).EndInit();
          this.pnlCommand.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.edFirstRange.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.ProcessFilteredOnlyPanel)).EndInit();
          this.ProcessFilteredOnlyPanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipPanel)).EndInit();
          this.AutoSelectTableTipPanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.AutoSelectTableTipImage)).EndInit();
          this.SelectFirstRangeTitlePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.SelectFirstRangeTitleImage)).EndInit();
          this.tsSelectSecondRange.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeMainPanel)).EndInit();
          this.SelectSecondRangeMainPanel.ResumeLayout(false);
          this.SelectSecondRangeMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).EndInit();
          this.SelectSecondRangeTitlePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeTitleImage)).EndInit();
          this.tsKeyColumns.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).EndInit();
          this.KeyColumnsMainPanel.ResumeLayout(false);
          this.KeyColumnsMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.cbSecondRangeHasHeader.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbFirstRangeHasHeader.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTablePanel)).EndInit();
          this.KeyColumnsTablePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.secondRangeColumnsComboBox)).EndInit();
          this.KeyColumnsTitlePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).EndInit();
          this.tsDisplayColumns.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsMainPanel)).EndInit();
          this.DisplayColumnsMainPanel.ResumeLayout(false);
          this.DisplayColumnsMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTablePanel)).EndInit();
          this.DisplayColumnsTablePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.tblDisplayColumnsRange2)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.ActionTypeRepositoryItemComboBox)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.firstRangeRepositoryItemComboBox)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.DisabledRepositoryItemComboBox)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cmbShowRowsByType.Properties)).EndInit();
          this.DisplayColumnsTitlePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTitleImage)).EndInit();
          this.tsResultOptions.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsMainPanel)).EndInit();
          this.ResultOptionsMainPanel.ResumeLayout(false);
          this.ResultOptionsMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.edUpdatedValuesColor.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbInsertUpdateStatusColumn.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbAddNewRows.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbClearColorOfNonUpdatedCells.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbUpdateWithNonEmptyValues.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbUpdateOnlyEmptyMasterTableValues.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.cbChangeUpdatedValuesColor.Properties)).EndInit();
          this.ResultOptionsTitlePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.ResultOptionsTitleImage)).EndInit();
          this.tsFinish.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.FinishMainPanel)).EndInit();
          this.FinishMainPanel.ResumeLayout(false);
          this.FinishMainPanel.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pnlActionProgress)).EndInit();
          this.pnlActionProgress.ResumeLayout(false);
          this.pnlActionProgress.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.gbCurrentSettings)).EndInit();
          this.gbCurrentSettings.ResumeLayout(false);
          this.gbCurrentSettings.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).EndInit();
          this.StepNamesPanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).EndInit();
          this.CurrentStepIndicatorImagePanel.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).EndInit();
          this.pnlMainLeft.ResumeLayout(false);
          this.pnlNavigation.ResumeLayout(false);
          this.ResumeLayout(false);

        }

        #endregion
    }
}
