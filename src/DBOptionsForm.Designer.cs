namespace TSDBOptions
{
    partial class DBOptionsForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.loggingOptionsTab = new System.Windows.Forms.TabPage();
            this.schemasTab = new System.Windows.Forms.TabPage();
            this.StatementColumnTab = new System.Windows.Forms.TabPage();
            this.loggingOptionsGroupbox = new CustomGroupBox();
            this.disableDBLoggingCheckbox = new System.Windows.Forms.CheckBox();
            this.includeExecTimeCheckbox = new System.Windows.Forms.CheckBox();
            this.onTheFlyCheckbox = new System.Windows.Forms.CheckBox();
            this.includeStepResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.includeStepResultsGroupBox = new CustomGroupBox();
            this.includeMeasurementCheckbox = new System.Windows.Forms.CheckBox();
            this.includeTestLimitsCheckbox = new System.Windows.Forms.CheckBox();
            this.includeAdditionalResultsCheckbox = new System.Windows.Forms.CheckBox();
            this.resultFilteringExpressionLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.resultFilteringExprEdit = new NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit();
            this.groupBox1 = new CustomGroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.dbmsComboBox = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.connectionStringExprEdit = new NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit();
            this.logOptionBuildButton = new System.Windows.Forms.Button();
            this.logOptionUseFileButton = new System.Windows.Forms.Button();
            this.logOptionLoadFileButton = new System.Windows.Forms.Button();
            this.logOptionSaveFileButton = new System.Windows.Forms.Button();
            this.dbViewButton = new System.Windows.Forms.Button();
            this.shareDatalinkCheckbox = new System.Windows.Forms.CheckBox();
            this.useTransactionProcessingCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new CustomGroupBox();
            this.mCheckedSchemaLabel = new System.Windows.Forms.Label();
            this.treeView = new CustomTreeView();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.reloadButton = new System.Windows.Forms.Button();
            this.schemaGroupBox = new CustomGroupBox();
            this.schemaNameLabel = new System.Windows.Forms.Label();
            this.schemaName = new System.Windows.Forms.TextBox();
            this.schemaCommentLabel = new System.Windows.Forms.Label();
            this.schemaComment = new System.Windows.Forms.TextBox();
            this.allowEditingCheckbox = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.schemasValidateButton = new System.Windows.Forms.Button();
            this.buildSQLFileButton = new System.Windows.Forms.Button();
            this.statementGroupbox = new CustomGroupBox();
            this.statementNameLabel = new System.Windows.Forms.Label();
            this.statementTextbox = new System.Windows.Forms.TextBox();
            this.statementTypeLabel = new System.Windows.Forms.Label();
            this.statementTypeComboBox = new System.Windows.Forms.ComboBox();
            this.statementCmdTextLabel = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.statementApplyToLabel = new System.Windows.Forms.Label();
            this.statementApplyToCombobox = new System.Windows.Forms.ComboBox();
            this.statementTypestoLogLabel = new System.Windows.Forms.Label();
            this.statementTypesToLog = new System.Windows.Forms.TextBox();
            this.statementExpectedPropLabel = new System.Windows.Forms.Label();
            this.statementExpectedProperties = new System.Windows.Forms.TextBox();
            this.statementPreconditionLabel = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.statementCmdTextExpressionEdit = new NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit();
            this.statementPreconditionExprEdit = new NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit();
            this.typesToLogButton = new System.Windows.Forms.Button();
            this.expectedPropertiesButton = new System.Windows.Forms.Button();
            this.groupBox3 = new CustomGroupBox();
            this.statementCursorTypeLabel = new System.Windows.Forms.Label();
            this.statementCursorTypeCombobox = new System.Windows.Forms.ComboBox();
            this.statementCursorLocationLabel = new System.Windows.Forms.Label();
            this.statementCursorLocationCombobox = new System.Windows.Forms.ComboBox();
            this.statementLockTypeLabel = new System.Windows.Forms.Label();
            this.statementLockTypeCombobox = new System.Windows.Forms.ComboBox();
            this.traversingOptionbutton = new System.Windows.Forms.Button();
            this.columnGroupbox = new CustomGroupBox();
            this.columnNameLabel = new System.Windows.Forms.Label();
            this.columnName = new System.Windows.Forms.TextBox();
            this.columnTypeLabel = new System.Windows.Forms.Label();
            this.columnTypeCombobox = new System.Windows.Forms.ComboBox();
            this.columnFormatLabel = new System.Windows.Forms.Label();
            this.columnFormatCombobox = new System.Windows.Forms.ComboBox();
            this.columnDirectionLabel = new System.Windows.Forms.Label();
            this.columnDirectionCombobox = new System.Windows.Forms.ComboBox();
            this.columnExpressionLabel = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.columnPreconditionLabel = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.columnExpectedPropertiesLabel = new System.Windows.Forms.Label();
            this.columnExpectedProperties = new System.Windows.Forms.TextBox();
            this.columnSizeLabel = new System.Windows.Forms.Label();
            this.columnSizeCombobox = new System.Windows.Forms.ComboBox();
            this.columnExpressionLabelNew = new System.Windows.Forms.Label();
            this.columnExpressionExprEdit = new NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit();
            this.columnPreconditionExprEdit = new NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit();
            this.columnExpectedPropertiesButton = new System.Windows.Forms.Button();
            this.groupBox4 = new CustomGroupBox();
            this.primaryKeyCheckBox = new System.Windows.Forms.CheckBox();
            this.primaryKeyTypeLabel = new System.Windows.Forms.Label();
            this.columnPrimaryKeyTypeCombobox = new System.Windows.Forms.ComboBox();
            this.primaryKeyCmdTextLabel = new System.Windows.Forms.Label();
            this.columnPrimaryKeyCmdText = new System.Windows.Forms.TextBox();
            this.columnForeignKeyCheckbox = new System.Windows.Forms.CheckBox();
            this.foreignKeyStatementLabel = new System.Windows.Forms.Label();
            this.foreignKeyStatementCombobox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.apply = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.importTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.exportTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.moveUpTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.moveDownTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.typesToLogTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.expectedPropertiesTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.expectedPropertiesColumnTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.expectedPropertiesErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.readOnlyErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.statementTypesToLogErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.foreignKeyDepedencyErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.binaryDataErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1.SuspendLayout();
            this.loggingOptionsTab.SuspendLayout();
            this.schemasTab.SuspendLayout();
            this.StatementColumnTab.SuspendLayout();
            this.loggingOptionsGroupbox.SuspendLayout();
            this.includeStepResultsGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.schemaGroupBox.SuspendLayout();
            this.statementGroupbox.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.columnGroupbox.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.loggingOptionsTab);
            this.tabControl1.Controls.Add(this.schemasTab);
            this.tabControl1.Controls.Add(this.StatementColumnTab);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(744, 482);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // loggingOptionsTab
            // 
            this.loggingOptionsTab.Controls.Add(this.loggingOptionsGroupbox);
            this.loggingOptionsTab.Controls.Add(this.groupBox1);
            this.loggingOptionsTab.Name = "loggingOptionsTab";
            this.loggingOptionsTab.TabIndex = 0;
            this.loggingOptionsTab.Text = "LOGGING_AND_DATALINK_OPTIONS";
            this.loggingOptionsTab.UseVisualStyleBackColor = true;
            // 
            // schemasTab
            // 
            this.schemasTab.Controls.Add(this.groupBox6);
            this.schemasTab.Controls.Add(this.schemaGroupBox);
            this.schemasTab.Name = "schemasTab";
            this.schemasTab.TabIndex = 1;
            this.schemasTab.Text = "SCHEMAS";
            this.schemasTab.UseVisualStyleBackColor = true;
            // 
            // StatementColumnTab
            // 
            this.StatementColumnTab.Controls.Add(this.statementGroupbox);
            this.StatementColumnTab.Controls.Add(this.columnGroupbox);
            this.StatementColumnTab.Name = "StatementColumnTab";
            this.StatementColumnTab.TabIndex = 2;
            this.StatementColumnTab.Text = "STATEMENTS_AND_COLUMNS";
            this.StatementColumnTab.UseVisualStyleBackColor = true;
            // 
            // loggingOptionsGroupbox
            // 
            this.loggingOptionsGroupbox.Controls.Add(this.disableDBLoggingCheckbox);
            this.loggingOptionsGroupbox.Controls.Add(this.includeExecTimeCheckbox);
            this.loggingOptionsGroupbox.Controls.Add(this.onTheFlyCheckbox);
            this.loggingOptionsGroupbox.Controls.Add(this.includeStepResultsCheckBox);
            this.loggingOptionsGroupbox.Controls.Add(this.includeStepResultsGroupBox);
            this.loggingOptionsGroupbox.Location = new System.Drawing.Point(8, 6);
            this.loggingOptionsGroupbox.Name = "loggingOptionsGroupbox";
            this.loggingOptionsGroupbox.Size = new System.Drawing.Size(720, 200);
            this.loggingOptionsGroupbox.TabIndex = 0;
            this.loggingOptionsGroupbox.Text = "LOGGING_OPTIONS";
            // 
            // disableDBLoggingCheckbox
            // 
            this.disableDBLoggingCheckbox.Location = new System.Drawing.Point(12, 20);
            this.disableDBLoggingCheckbox.Name = "disableDBLoggingCheckbox";
            this.disableDBLoggingCheckbox.Size = new System.Drawing.Size(330, 20);
            this.disableDBLoggingCheckbox.TabIndex = 0;
            this.disableDBLoggingCheckbox.Text = "DISABLE_DATABASE_LOGGING";
            this.disableDBLoggingCheckbox.CheckedChanged += new System.EventHandler(this.disableDBLoggingCheckbox_CheckedChanged);
            // 
            // includeExecTimeCheckbox
            // 
            this.includeExecTimeCheckbox.Location = new System.Drawing.Point(12, 44);
            this.includeExecTimeCheckbox.Name = "includeExecTimeCheckbox";
            this.includeExecTimeCheckbox.Size = new System.Drawing.Size(330, 20);
            this.includeExecTimeCheckbox.TabIndex = 1;
            this.includeExecTimeCheckbox.Text = "INCLUDE_EXECUTION_TIMES";
            // 
            // onTheFlyCheckbox
            // 
            this.onTheFlyCheckbox.Location = new System.Drawing.Point(360, 20);
            this.onTheFlyCheckbox.Name = "onTheFlyCheckbox";
            this.onTheFlyCheckbox.Size = new System.Drawing.Size(340, 20);
            this.onTheFlyCheckbox.TabIndex = 2;
            this.onTheFlyCheckbox.Text = "USE_ON_THE_FLY_LOGGING";
            this.onTheFlyCheckbox.CheckedChanged += new System.EventHandler(this.onTheFlyCheckbox_CheckedChanged);
            // 
            // includeStepResultsCheckBox
            // 
            this.includeStepResultsCheckBox.Location = new System.Drawing.Point(12, 68);
            this.includeStepResultsCheckBox.Name = "includeStepResultsCheckBox";
            this.includeStepResultsCheckBox.Size = new System.Drawing.Size(330, 20);
            this.includeStepResultsCheckBox.TabIndex = 3;
            this.includeStepResultsCheckBox.Text = "INCLUDE_STEP_RESULTS";
            this.includeStepResultsCheckBox.CheckedChanged += new System.EventHandler(this.includeStepResultsCheckBox_CheckedChanged);
            // 
            // includeStepResultsGroupBox
            // 
            this.includeStepResultsGroupBox.Controls.Add(this.includeMeasurementCheckbox);
            this.includeStepResultsGroupBox.Controls.Add(this.includeTestLimitsCheckbox);
            this.includeStepResultsGroupBox.Controls.Add(this.includeAdditionalResultsCheckbox);
            this.includeStepResultsGroupBox.Controls.Add(this.resultFilteringExpressionLabel);
            this.includeStepResultsGroupBox.Controls.Add(this.panel1);
            this.includeStepResultsGroupBox.Location = new System.Drawing.Point(24, 88);
            this.includeStepResultsGroupBox.Name = "includeStepResultsGroupBox";
            this.includeStepResultsGroupBox.Size = new System.Drawing.Size(684, 102);
            this.includeStepResultsGroupBox.TabIndex = 4;
            this.includeStepResultsGroupBox.Text = "";
            // 
            // includeMeasurementCheckbox
            // 
            this.includeMeasurementCheckbox.Location = new System.Drawing.Point(12, 16);
            this.includeMeasurementCheckbox.Name = "includeMeasurementCheckbox";
            this.includeMeasurementCheckbox.Size = new System.Drawing.Size(200, 20);
            this.includeMeasurementCheckbox.TabIndex = 0;
            this.includeMeasurementCheckbox.Text = "INCLUDE_MEASUREMENTS";
            // 
            // includeTestLimitsCheckbox
            // 
            this.includeTestLimitsCheckbox.Location = new System.Drawing.Point(220, 16);
            this.includeTestLimitsCheckbox.Name = "includeTestLimitsCheckbox";
            this.includeTestLimitsCheckbox.Size = new System.Drawing.Size(200, 20);
            this.includeTestLimitsCheckbox.TabIndex = 1;
            this.includeTestLimitsCheckbox.Text = "INCLUDE_TEST_LIMITS";
            // 
            // includeAdditionalResultsCheckbox
            // 
            this.includeAdditionalResultsCheckbox.Location = new System.Drawing.Point(430, 16);
            this.includeAdditionalResultsCheckbox.Name = "includeAdditionalResultsCheckbox";
            this.includeAdditionalResultsCheckbox.Size = new System.Drawing.Size(240, 20);
            this.includeAdditionalResultsCheckbox.TabIndex = 2;
            this.includeAdditionalResultsCheckbox.Text = "INCLUDE_ADDITIONAL_RESULTS";
            // 
            // resultFilteringExpressionLabel
            // 
            this.resultFilteringExpressionLabel.Location = new System.Drawing.Point(12, 46);
            this.resultFilteringExpressionLabel.Name = "resultFilteringExpressionLabel";
            this.resultFilteringExpressionLabel.Size = new System.Drawing.Size(300, 16);
            this.resultFilteringExpressionLabel.TabIndex = 3;
            this.resultFilteringExpressionLabel.Text = "RESULT_FILTERING_EXPRESSION";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.resultFilteringExprEdit);
            this.panel1.Location = new System.Drawing.Point(12, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(660, 24);
            this.panel1.TabIndex = 4;
            // 
            // resultFilteringExprEdit
            // 
            this.resultFilteringExprEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultFilteringExprEdit.Name = "resultFilteringExprEdit";
            this.resultFilteringExprEdit.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.dbmsComboBox);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.logOptionBuildButton);
            this.groupBox1.Controls.Add(this.logOptionUseFileButton);
            this.groupBox1.Controls.Add(this.logOptionLoadFileButton);
            this.groupBox1.Controls.Add(this.logOptionSaveFileButton);
            this.groupBox1.Controls.Add(this.dbViewButton);
            this.groupBox1.Controls.Add(this.shareDatalinkCheckbox);
            this.groupBox1.Controls.Add(this.useTransactionProcessingCheckbox);
            this.groupBox1.Location = new System.Drawing.Point(8, 212);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(720, 236);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.Text = "DATA_LINK";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(12, 26);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(124, 16);
            this.label17.TabIndex = 0;
            this.label17.Text = "DATABASE_MANAGEMENT_SYSTEM";
            // 
            // dbmsComboBox
            // 
            this.dbmsComboBox.Location = new System.Drawing.Point(140, 22);
            this.dbmsComboBox.Name = "dbmsComboBox";
            this.dbmsComboBox.Size = new System.Drawing.Size(200, 21);
            this.dbmsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbmsComboBox.TabIndex = 1;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(12, 58);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(124, 16);
            this.label16.TabIndex = 2;
            this.label16.Text = "CONNECTION_STRING";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.connectionStringExprEdit);
            this.panel2.Location = new System.Drawing.Point(140, 54);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(568, 24);
            this.panel2.TabIndex = 3;
            // 
            // connectionStringExprEdit
            // 
            this.connectionStringExprEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionStringExprEdit.Name = "connectionStringExprEdit";
            this.connectionStringExprEdit.TabIndex = 0;
            this.connectionStringExprEdit.Change += new System.EventHandler(this.connectionStringExprEdit_Change);
            // 
            // logOptionBuildButton
            // 
            this.logOptionBuildButton.Location = new System.Drawing.Point(140, 88);
            this.logOptionBuildButton.Name = "logOptionBuildButton";
            this.logOptionBuildButton.Size = new System.Drawing.Size(100, 23);
            this.logOptionBuildButton.TabIndex = 4;
            this.logOptionBuildButton.Text = "BUILD";
            this.logOptionBuildButton.Click += new System.EventHandler(this.logOptBuildButton_Click);
            // 
            // logOptionUseFileButton
            // 
            this.logOptionUseFileButton.Location = new System.Drawing.Point(246, 88);
            this.logOptionUseFileButton.Name = "logOptionUseFileButton";
            this.logOptionUseFileButton.Size = new System.Drawing.Size(100, 23);
            this.logOptionUseFileButton.TabIndex = 5;
            this.logOptionUseFileButton.Text = "USE_FILE";
            this.logOptionUseFileButton.Click += new System.EventHandler(this.logOptUseFileButton_Click);
            // 
            // logOptionLoadFileButton
            // 
            this.logOptionLoadFileButton.Location = new System.Drawing.Point(352, 88);
            this.logOptionLoadFileButton.Name = "logOptionLoadFileButton";
            this.logOptionLoadFileButton.Size = new System.Drawing.Size(100, 23);
            this.logOptionLoadFileButton.TabIndex = 6;
            this.logOptionLoadFileButton.Text = "LOAD_FILE";
            this.logOptionLoadFileButton.Click += new System.EventHandler(this.logOptLoadFileButton_Click);
            // 
            // logOptionSaveFileButton
            // 
            this.logOptionSaveFileButton.Location = new System.Drawing.Point(458, 88);
            this.logOptionSaveFileButton.Name = "logOptionSaveFileButton";
            this.logOptionSaveFileButton.Size = new System.Drawing.Size(100, 23);
            this.logOptionSaveFileButton.TabIndex = 7;
            this.logOptionSaveFileButton.Text = "SAVE_FILE";
            this.logOptionSaveFileButton.Click += new System.EventHandler(this.logOptSaveFileButton_Click);
            // 
            // dbViewButton
            // 
            this.dbViewButton.Location = new System.Drawing.Point(564, 88);
            this.dbViewButton.Name = "dbViewButton";
            this.dbViewButton.Size = new System.Drawing.Size(100, 23);
            this.dbViewButton.TabIndex = 8;
            this.dbViewButton.Text = "VIEW_DATA";
            this.dbViewButton.Click += new System.EventHandler(this.logOptViewButton_Click);
            // 
            // shareDatalinkCheckbox
            // 
            this.shareDatalinkCheckbox.Location = new System.Drawing.Point(12, 128);
            this.shareDatalinkCheckbox.Name = "shareDatalinkCheckbox";
            this.shareDatalinkCheckbox.Size = new System.Drawing.Size(400, 20);
            this.shareDatalinkCheckbox.TabIndex = 9;
            this.shareDatalinkCheckbox.Text = "SHARE_DATA_LINK";
            // 
            // useTransactionProcessingCheckbox
            // 
            this.useTransactionProcessingCheckbox.Location = new System.Drawing.Point(12, 154);
            this.useTransactionProcessingCheckbox.Name = "useTransactionProcessingCheckbox";
            this.useTransactionProcessingCheckbox.Size = new System.Drawing.Size(400, 20);
            this.useTransactionProcessingCheckbox.TabIndex = 10;
            this.useTransactionProcessingCheckbox.Text = "USE_TRANSACTION_PROCESSING";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.mCheckedSchemaLabel);
            this.groupBox6.Controls.Add(this.treeView);
            this.groupBox6.Controls.Add(this.upButton);
            this.groupBox6.Controls.Add(this.downButton);
            this.groupBox6.Controls.Add(this.importButton);
            this.groupBox6.Controls.Add(this.exportButton);
            this.groupBox6.Controls.Add(this.reloadButton);
            this.groupBox6.Location = new System.Drawing.Point(8, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(268, 442);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.Text = "SCHEMAS";
            // 
            // mCheckedSchemaLabel
            // 
            this.mCheckedSchemaLabel.Location = new System.Drawing.Point(8, 18);
            this.mCheckedSchemaLabel.Name = "mCheckedSchemaLabel";
            this.mCheckedSchemaLabel.Size = new System.Drawing.Size(252, 16);
            this.mCheckedSchemaLabel.AutoEllipsis = true;
            this.mCheckedSchemaLabel.TabIndex = 0;
            this.mCheckedSchemaLabel.Text = "";
            this.mCheckedSchemaLabel.MouseHover += new System.EventHandler(this.mCheckedSchemaLabel_MouseHover);
            // 
            // treeView
            // 
            this.treeView.Location = new System.Drawing.Point(8, 38);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(252, 362);
            this.treeView.CheckBoxes = true;
            this.treeView.HideSelection = false;
            this.treeView.TabIndex = 1;
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeview_keydown);
            // 
            // upButton
            // 
            this.upButton.Location = new System.Drawing.Point(8, 406);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(28, 28);
            this.upButton.TabIndex = 2;
            this.upButton.Text = "";
            this.upButton.Click += new System.EventHandler(this.upButton_Click_1);
            // 
            // downButton
            // 
            this.downButton.Location = new System.Drawing.Point(40, 406);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(28, 28);
            this.downButton.TabIndex = 3;
            this.downButton.Text = "";
            this.downButton.Click += new System.EventHandler(this.downButton_Click_1);
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(72, 406);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(28, 28);
            this.importButton.TabIndex = 4;
            this.importButton.Text = "";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point(104, 406);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(28, 28);
            this.exportButton.TabIndex = 5;
            this.exportButton.Text = "";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // reloadButton
            // 
            this.reloadButton.Location = new System.Drawing.Point(140, 406);
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.Size = new System.Drawing.Size(120, 28);
            this.reloadButton.TabIndex = 6;
            this.reloadButton.Text = "RELOAD";
            this.reloadButton.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // schemaGroupBox
            // 
            this.schemaGroupBox.Controls.Add(this.schemaNameLabel);
            this.schemaGroupBox.Controls.Add(this.schemaName);
            this.schemaGroupBox.Controls.Add(this.schemaCommentLabel);
            this.schemaGroupBox.Controls.Add(this.schemaComment);
            this.schemaGroupBox.Controls.Add(this.allowEditingCheckbox);
            this.schemaGroupBox.Controls.Add(this.label15);
            this.schemaGroupBox.Controls.Add(this.schemasValidateButton);
            this.schemaGroupBox.Controls.Add(this.buildSQLFileButton);
            this.schemaGroupBox.Location = new System.Drawing.Point(284, 6);
            this.schemaGroupBox.Name = "schemaGroupBox";
            this.schemaGroupBox.Size = new System.Drawing.Size(444, 442);
            this.schemaGroupBox.TabIndex = 1;
            this.schemaGroupBox.Text = "SCHEMA";
            // 
            // schemaNameLabel
            // 
            this.schemaNameLabel.Location = new System.Drawing.Point(12, 24);
            this.schemaNameLabel.Name = "schemaNameLabel";
            this.schemaNameLabel.Size = new System.Drawing.Size(104, 16);
            this.schemaNameLabel.TabIndex = 0;
            this.schemaNameLabel.Text = "NAME";
            // 
            // schemaName
            // 
            this.schemaName.Location = new System.Drawing.Point(120, 20);
            this.schemaName.Name = "schemaName";
            this.schemaName.Size = new System.Drawing.Size(310, 20);
            this.schemaName.TabIndex = 1;
            this.schemaName.Validating += new System.ComponentModel.CancelEventHandler(this.schemaName_Validating);
            // 
            // schemaCommentLabel
            // 
            this.schemaCommentLabel.Location = new System.Drawing.Point(12, 54);
            this.schemaCommentLabel.Name = "schemaCommentLabel";
            this.schemaCommentLabel.Size = new System.Drawing.Size(104, 16);
            this.schemaCommentLabel.TabIndex = 2;
            this.schemaCommentLabel.Text = "COMMENT";
            // 
            // schemaComment
            // 
            this.schemaComment.Location = new System.Drawing.Point(120, 50);
            this.schemaComment.Name = "schemaComment";
            this.schemaComment.Size = new System.Drawing.Size(310, 120);
            this.schemaComment.Multiline = true;
            this.schemaComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.schemaComment.TabIndex = 3;
            // 
            // allowEditingCheckbox
            // 
            this.allowEditingCheckbox.Location = new System.Drawing.Point(120, 180);
            this.allowEditingCheckbox.Name = "allowEditingCheckbox";
            this.allowEditingCheckbox.Size = new System.Drawing.Size(310, 20);
            this.allowEditingCheckbox.TabIndex = 4;
            this.allowEditingCheckbox.Text = "ALLOW_EDITING";
            this.allowEditingCheckbox.CheckedChanged += new System.EventHandler(this.allowEditingCheckbox_CheckedChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(12, 222);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(418, 16);
            this.label15.TabIndex = 5;
            this.label15.Text = "SQL_TOOLS";
            // 
            // schemasValidateButton
            // 
            this.schemasValidateButton.Location = new System.Drawing.Point(120, 244);
            this.schemasValidateButton.Name = "schemasValidateButton";
            this.schemasValidateButton.Size = new System.Drawing.Size(150, 23);
            this.schemasValidateButton.TabIndex = 6;
            this.schemasValidateButton.Text = "VALIDATE_SCHEMA";
            this.schemasValidateButton.Click += new System.EventHandler(this.schemasValidateButton_Click);
            // 
            // buildSQLFileButton
            // 
            this.buildSQLFileButton.Location = new System.Drawing.Point(280, 244);
            this.buildSQLFileButton.Name = "buildSQLFileButton";
            this.buildSQLFileButton.Size = new System.Drawing.Size(150, 23);
            this.buildSQLFileButton.TabIndex = 7;
            this.buildSQLFileButton.Text = "BUILD_SQL_FILE";
            this.buildSQLFileButton.Click += new System.EventHandler(this.buildSQLFileButton_Click);
            // 
            // statementGroupbox
            // 
            this.statementGroupbox.Controls.Add(this.statementNameLabel);
            this.statementGroupbox.Controls.Add(this.statementTextbox);
            this.statementGroupbox.Controls.Add(this.statementTypeLabel);
            this.statementGroupbox.Controls.Add(this.statementTypeComboBox);
            this.statementGroupbox.Controls.Add(this.statementCmdTextLabel);
            this.statementGroupbox.Controls.Add(this.panel3);
            this.statementGroupbox.Controls.Add(this.statementApplyToLabel);
            this.statementGroupbox.Controls.Add(this.statementApplyToCombobox);
            this.statementGroupbox.Controls.Add(this.statementTypestoLogLabel);
            this.statementGroupbox.Controls.Add(this.statementTypesToLog);
            this.statementGroupbox.Controls.Add(this.statementExpectedPropLabel);
            this.statementGroupbox.Controls.Add(this.statementExpectedProperties);
            this.statementGroupbox.Controls.Add(this.statementPreconditionLabel);
            this.statementGroupbox.Controls.Add(this.panel4);
            this.statementGroupbox.Controls.Add(this.typesToLogButton);
            this.statementGroupbox.Controls.Add(this.expectedPropertiesButton);
            this.statementGroupbox.Controls.Add(this.groupBox3);
            this.statementGroupbox.Controls.Add(this.traversingOptionbutton);
            this.statementGroupbox.Location = new System.Drawing.Point(8, 6);
            this.statementGroupbox.Name = "statementGroupbox";
            this.statementGroupbox.Size = new System.Drawing.Size(444, 442);
            this.statementGroupbox.TabIndex = 0;
            this.statementGroupbox.Text = "STATEMENT";
            // 
            // statementNameLabel
            // 
            this.statementNameLabel.Location = new System.Drawing.Point(12, 24);
            this.statementNameLabel.Name = "statementNameLabel";
            this.statementNameLabel.Size = new System.Drawing.Size(104, 16);
            this.statementNameLabel.TabIndex = 0;
            this.statementNameLabel.Text = "NAME";
            // 
            // statementTextbox
            // 
            this.statementTextbox.Location = new System.Drawing.Point(120, 20);
            this.statementTextbox.Name = "statementTextbox";
            this.statementTextbox.Size = new System.Drawing.Size(310, 20);
            this.statementTextbox.TabIndex = 1;
            this.statementTextbox.Validating += new System.ComponentModel.CancelEventHandler(this.statementTextbox_Validating);
            // 
            // statementTypeLabel
            // 
            this.statementTypeLabel.Location = new System.Drawing.Point(12, 52);
            this.statementTypeLabel.Name = "statementTypeLabel";
            this.statementTypeLabel.Size = new System.Drawing.Size(104, 16);
            this.statementTypeLabel.TabIndex = 2;
            this.statementTypeLabel.Text = "TYPE";
            // 
            // statementTypeComboBox
            // 
            this.statementTypeComboBox.Location = new System.Drawing.Point(120, 48);
            this.statementTypeComboBox.Name = "statementTypeComboBox";
            this.statementTypeComboBox.Size = new System.Drawing.Size(310, 21);
            this.statementTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statementTypeComboBox.TabIndex = 3;
            this.statementTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.statementTypeComboxBox_SelectedIndexChanged);
            // 
            // statementCmdTextLabel
            // 
            this.statementCmdTextLabel.Location = new System.Drawing.Point(12, 80);
            this.statementCmdTextLabel.Name = "statementCmdTextLabel";
            this.statementCmdTextLabel.Size = new System.Drawing.Size(104, 16);
            this.statementCmdTextLabel.TabIndex = 4;
            this.statementCmdTextLabel.Text = "COMMAND_TEXT";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.statementCmdTextExpressionEdit);
            this.panel3.Location = new System.Drawing.Point(120, 76);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(310, 24);
            this.panel3.TabIndex = 5;
            // 
            // statementApplyToLabel
            // 
            this.statementApplyToLabel.Location = new System.Drawing.Point(12, 108);
            this.statementApplyToLabel.Name = "statementApplyToLabel";
            this.statementApplyToLabel.Size = new System.Drawing.Size(104, 16);
            this.statementApplyToLabel.TabIndex = 6;
            this.statementApplyToLabel.Text = "APPLY_TO";
            // 
            // statementApplyToCombobox
            // 
            this.statementApplyToCombobox.Location = new System.Drawing.Point(120, 104);
            this.statementApplyToCombobox.Name = "statementApplyToCombobox";
            this.statementApplyToCombobox.Size = new System.Drawing.Size(310, 21);
            this.statementApplyToCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statementApplyToCombobox.TabIndex = 7;
            this.statementApplyToCombobox.SelectedIndexChanged += new System.EventHandler(this.statementApplyToCombobox_SelectedIndexChanged);
            // 
            // statementTypestoLogLabel
            // 
            this.statementTypestoLogLabel.Location = new System.Drawing.Point(12, 136);
            this.statementTypestoLogLabel.Name = "statementTypestoLogLabel";
            this.statementTypestoLogLabel.Size = new System.Drawing.Size(104, 16);
            this.statementTypestoLogLabel.TabIndex = 8;
            this.statementTypestoLogLabel.Text = "TYPES_TO_LOG";
            // 
            // statementTypesToLog
            // 
            this.statementTypesToLog.Location = new System.Drawing.Point(120, 132);
            this.statementTypesToLog.Name = "statementTypesToLog";
            this.statementTypesToLog.Size = new System.Drawing.Size(280, 20);
            this.statementTypesToLog.TabIndex = 9;
            this.statementTypesToLog.MouseHover += new System.EventHandler(this.statementTypesToLog_MouseHover);
            this.statementTypesToLog.Validating += new System.ComponentModel.CancelEventHandler(this.statementTypesToLog_Validating);
            // 
            // statementExpectedPropLabel
            // 
            this.statementExpectedPropLabel.Location = new System.Drawing.Point(12, 164);
            this.statementExpectedPropLabel.Name = "statementExpectedPropLabel";
            this.statementExpectedPropLabel.Size = new System.Drawing.Size(104, 16);
            this.statementExpectedPropLabel.TabIndex = 10;
            this.statementExpectedPropLabel.Text = "EXPECTED_PROPERTIES";
            // 
            // statementExpectedProperties
            // 
            this.statementExpectedProperties.Location = new System.Drawing.Point(120, 160);
            this.statementExpectedProperties.Name = "statementExpectedProperties";
            this.statementExpectedProperties.Size = new System.Drawing.Size(280, 20);
            this.statementExpectedProperties.TabIndex = 11;
            this.statementExpectedProperties.MouseHover += new System.EventHandler(this.statementExpectedProperties_MouseHover);
            this.statementExpectedProperties.Validating += new System.ComponentModel.CancelEventHandler(this.statementExpectedProperties_Validating);
            // 
            // statementPreconditionLabel
            // 
            this.statementPreconditionLabel.Location = new System.Drawing.Point(12, 192);
            this.statementPreconditionLabel.Name = "statementPreconditionLabel";
            this.statementPreconditionLabel.Size = new System.Drawing.Size(104, 16);
            this.statementPreconditionLabel.TabIndex = 12;
            this.statementPreconditionLabel.Text = "PRECONDITION";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.statementPreconditionExprEdit);
            this.panel4.Location = new System.Drawing.Point(120, 188);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(310, 24);
            this.panel4.TabIndex = 13;
            // 
            // statementCmdTextExpressionEdit
            // 
            this.statementCmdTextExpressionEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statementCmdTextExpressionEdit.Name = "statementCmdTextExpressionEdit";
            this.statementCmdTextExpressionEdit.TabIndex = 0;
            // 
            // statementPreconditionExprEdit
            // 
            this.statementPreconditionExprEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statementPreconditionExprEdit.Name = "statementPreconditionExprEdit";
            this.statementPreconditionExprEdit.TabIndex = 0;
            // 
            // typesToLogButton
            // 
            this.typesToLogButton.Location = new System.Drawing.Point(404, 131);
            this.typesToLogButton.Name = "typesToLogButton";
            this.typesToLogButton.Size = new System.Drawing.Size(26, 22);
            this.typesToLogButton.TabIndex = 14;
            this.typesToLogButton.Text = "...";
            this.typesToLogButton.Click += new System.EventHandler(this.typesToLogButton_Click);
            // 
            // expectedPropertiesButton
            // 
            this.expectedPropertiesButton.Location = new System.Drawing.Point(404, 159);
            this.expectedPropertiesButton.Name = "expectedPropertiesButton";
            this.expectedPropertiesButton.Size = new System.Drawing.Size(26, 22);
            this.expectedPropertiesButton.TabIndex = 15;
            this.expectedPropertiesButton.Text = "...";
            this.expectedPropertiesButton.Click += new System.EventHandler(this.expectedPropertiesButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.statementCursorTypeLabel);
            this.groupBox3.Controls.Add(this.statementCursorTypeCombobox);
            this.groupBox3.Controls.Add(this.statementCursorLocationLabel);
            this.groupBox3.Controls.Add(this.statementCursorLocationCombobox);
            this.groupBox3.Controls.Add(this.statementLockTypeLabel);
            this.groupBox3.Controls.Add(this.statementLockTypeCombobox);
            this.groupBox3.Location = new System.Drawing.Point(12, 222);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(420, 110);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.Text = "CURSOR_OPTIONS";
            // 
            // statementCursorTypeLabel
            // 
            this.statementCursorTypeLabel.Location = new System.Drawing.Point(12, 24);
            this.statementCursorTypeLabel.Name = "statementCursorTypeLabel";
            this.statementCursorTypeLabel.Size = new System.Drawing.Size(104, 16);
            this.statementCursorTypeLabel.TabIndex = 0;
            this.statementCursorTypeLabel.Text = "CURSOR_TYPE";
            // 
            // statementCursorTypeCombobox
            // 
            this.statementCursorTypeCombobox.Location = new System.Drawing.Point(120, 20);
            this.statementCursorTypeCombobox.Name = "statementCursorTypeCombobox";
            this.statementCursorTypeCombobox.Size = new System.Drawing.Size(288, 21);
            this.statementCursorTypeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statementCursorTypeCombobox.TabIndex = 1;
            // 
            // statementCursorLocationLabel
            // 
            this.statementCursorLocationLabel.Location = new System.Drawing.Point(12, 52);
            this.statementCursorLocationLabel.Name = "statementCursorLocationLabel";
            this.statementCursorLocationLabel.Size = new System.Drawing.Size(104, 16);
            this.statementCursorLocationLabel.TabIndex = 2;
            this.statementCursorLocationLabel.Text = "CURSOR_LOCATION";
            // 
            // statementCursorLocationCombobox
            // 
            this.statementCursorLocationCombobox.Location = new System.Drawing.Point(120, 48);
            this.statementCursorLocationCombobox.Name = "statementCursorLocationCombobox";
            this.statementCursorLocationCombobox.Size = new System.Drawing.Size(288, 21);
            this.statementCursorLocationCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statementCursorLocationCombobox.TabIndex = 3;
            // 
            // statementLockTypeLabel
            // 
            this.statementLockTypeLabel.Location = new System.Drawing.Point(12, 80);
            this.statementLockTypeLabel.Name = "statementLockTypeLabel";
            this.statementLockTypeLabel.Size = new System.Drawing.Size(104, 16);
            this.statementLockTypeLabel.TabIndex = 4;
            this.statementLockTypeLabel.Text = "LOCK_TYPE";
            // 
            // statementLockTypeCombobox
            // 
            this.statementLockTypeCombobox.Location = new System.Drawing.Point(120, 76);
            this.statementLockTypeCombobox.Name = "statementLockTypeCombobox";
            this.statementLockTypeCombobox.Size = new System.Drawing.Size(288, 21);
            this.statementLockTypeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statementLockTypeCombobox.TabIndex = 5;
            this.statementLockTypeCombobox.SelectedIndexChanged += new System.EventHandler(this.statementLockTypeCombobox_SelectedIndexChanged);
            // 
            // traversingOptionbutton
            // 
            this.traversingOptionbutton.Location = new System.Drawing.Point(120, 344);
            this.traversingOptionbutton.Name = "traversingOptionbutton";
            this.traversingOptionbutton.Size = new System.Drawing.Size(150, 23);
            this.traversingOptionbutton.TabIndex = 17;
            this.traversingOptionbutton.Text = "TRAVERSE_OPTIONS";
            this.traversingOptionbutton.Click += new System.EventHandler(this.traversingOptionbutton_Click);
            // 
            // columnGroupbox
            // 
            this.columnGroupbox.Controls.Add(this.columnNameLabel);
            this.columnGroupbox.Controls.Add(this.columnName);
            this.columnGroupbox.Controls.Add(this.columnTypeLabel);
            this.columnGroupbox.Controls.Add(this.columnTypeCombobox);
            this.columnGroupbox.Controls.Add(this.columnFormatLabel);
            this.columnGroupbox.Controls.Add(this.columnFormatCombobox);
            this.columnGroupbox.Controls.Add(this.columnDirectionLabel);
            this.columnGroupbox.Controls.Add(this.columnDirectionCombobox);
            this.columnGroupbox.Controls.Add(this.columnExpressionLabel);
            this.columnGroupbox.Controls.Add(this.panel6);
            this.columnGroupbox.Controls.Add(this.columnPreconditionLabel);
            this.columnGroupbox.Controls.Add(this.panel5);
            this.columnGroupbox.Controls.Add(this.columnExpectedPropertiesLabel);
            this.columnGroupbox.Controls.Add(this.columnExpectedProperties);
            this.columnGroupbox.Controls.Add(this.columnSizeLabel);
            this.columnGroupbox.Controls.Add(this.columnSizeCombobox);
            this.columnGroupbox.Controls.Add(this.columnExpressionLabelNew);
            this.columnGroupbox.Controls.Add(this.columnExpectedPropertiesButton);
            this.columnGroupbox.Controls.Add(this.groupBox4);
            this.columnGroupbox.Location = new System.Drawing.Point(8, 6);
            this.columnGroupbox.Name = "columnGroupbox";
            this.columnGroupbox.Size = new System.Drawing.Size(444, 442);
            this.columnGroupbox.TabIndex = 1;
            this.columnGroupbox.Text = "COLUMN";
            // 
            // columnNameLabel
            // 
            this.columnNameLabel.Location = new System.Drawing.Point(12, 24);
            this.columnNameLabel.Name = "columnNameLabel";
            this.columnNameLabel.Size = new System.Drawing.Size(104, 16);
            this.columnNameLabel.TabIndex = 0;
            this.columnNameLabel.Text = "NAME";
            // 
            // columnName
            // 
            this.columnName.Location = new System.Drawing.Point(120, 20);
            this.columnName.Name = "columnName";
            this.columnName.Size = new System.Drawing.Size(310, 20);
            this.columnName.TabIndex = 1;
            this.columnName.Validating += new System.ComponentModel.CancelEventHandler(this.columnName_Validating);
            // 
            // columnTypeLabel
            // 
            this.columnTypeLabel.Location = new System.Drawing.Point(12, 52);
            this.columnTypeLabel.Name = "columnTypeLabel";
            this.columnTypeLabel.Size = new System.Drawing.Size(104, 16);
            this.columnTypeLabel.TabIndex = 2;
            this.columnTypeLabel.Text = "TYPE";
            // 
            // columnTypeCombobox
            // 
            this.columnTypeCombobox.Location = new System.Drawing.Point(120, 48);
            this.columnTypeCombobox.Name = "columnTypeCombobox";
            this.columnTypeCombobox.Size = new System.Drawing.Size(150, 21);
            this.columnTypeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.columnTypeCombobox.TabIndex = 3;
            this.columnTypeCombobox.SelectedIndexChanged += new System.EventHandler(this.columnTypeCombobox_SelectedIndexChanged);
            // 
            // columnFormatLabel
            // 
            this.columnFormatLabel.Location = new System.Drawing.Point(12, 80);
            this.columnFormatLabel.Name = "columnFormatLabel";
            this.columnFormatLabel.Size = new System.Drawing.Size(104, 16);
            this.columnFormatLabel.TabIndex = 4;
            this.columnFormatLabel.Text = "FORMAT";
            // 
            // columnFormatCombobox
            // 
            this.columnFormatCombobox.Location = new System.Drawing.Point(120, 76);
            this.columnFormatCombobox.Name = "columnFormatCombobox";
            this.columnFormatCombobox.Size = new System.Drawing.Size(310, 21);
            this.columnFormatCombobox.TabIndex = 5;
            this.columnFormatCombobox.TextChanged += new System.EventHandler(this.columnFormatCombobox_TextChanged);
            // 
            // columnDirectionLabel
            // 
            this.columnDirectionLabel.Location = new System.Drawing.Point(12, 108);
            this.columnDirectionLabel.Name = "columnDirectionLabel";
            this.columnDirectionLabel.Size = new System.Drawing.Size(104, 16);
            this.columnDirectionLabel.TabIndex = 6;
            this.columnDirectionLabel.Text = "DIRECTION";
            // 
            // columnDirectionCombobox
            // 
            this.columnDirectionCombobox.Location = new System.Drawing.Point(120, 104);
            this.columnDirectionCombobox.Name = "columnDirectionCombobox";
            this.columnDirectionCombobox.Size = new System.Drawing.Size(310, 21);
            this.columnDirectionCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.columnDirectionCombobox.TabIndex = 7;
            this.columnDirectionCombobox.SelectedIndexChanged += new System.EventHandler(this.columnDirectionCombobox_SelectedIndexChanged);
            // 
            // columnExpressionLabel
            // 
            this.columnExpressionLabel.Location = new System.Drawing.Point(12, 136);
            this.columnExpressionLabel.Name = "columnExpressionLabel";
            this.columnExpressionLabel.Size = new System.Drawing.Size(104, 16);
            this.columnExpressionLabel.TabIndex = 8;
            this.columnExpressionLabel.Text = "EXPRESSION";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.columnExpressionExprEdit);
            this.panel6.Location = new System.Drawing.Point(120, 132);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(310, 24);
            this.panel6.TabIndex = 9;
            // 
            // columnPreconditionLabel
            // 
            this.columnPreconditionLabel.Location = new System.Drawing.Point(12, 164);
            this.columnPreconditionLabel.Name = "columnPreconditionLabel";
            this.columnPreconditionLabel.Size = new System.Drawing.Size(104, 16);
            this.columnPreconditionLabel.TabIndex = 10;
            this.columnPreconditionLabel.Text = "PRECONDITION";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.columnPreconditionExprEdit);
            this.panel5.Location = new System.Drawing.Point(120, 160);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(310, 24);
            this.panel5.TabIndex = 11;
            // 
            // columnExpectedPropertiesLabel
            // 
            this.columnExpectedPropertiesLabel.Location = new System.Drawing.Point(12, 192);
            this.columnExpectedPropertiesLabel.Name = "columnExpectedPropertiesLabel";
            this.columnExpectedPropertiesLabel.Size = new System.Drawing.Size(104, 16);
            this.columnExpectedPropertiesLabel.TabIndex = 12;
            this.columnExpectedPropertiesLabel.Text = "EXPECTED_PROPERTIES";
            // 
            // columnExpectedProperties
            // 
            this.columnExpectedProperties.Location = new System.Drawing.Point(120, 188);
            this.columnExpectedProperties.Name = "columnExpectedProperties";
            this.columnExpectedProperties.Size = new System.Drawing.Size(280, 20);
            this.columnExpectedProperties.TabIndex = 13;
            this.columnExpectedProperties.MouseHover += new System.EventHandler(this.columnExpectedProperties_MouseHover);
            this.columnExpectedProperties.Validating += new System.ComponentModel.CancelEventHandler(this.columnExpectedProperties_Validating);
            // 
            // columnSizeLabel
            // 
            this.columnSizeLabel.Location = new System.Drawing.Point(280, 52);
            this.columnSizeLabel.Name = "columnSizeLabel";
            this.columnSizeLabel.Size = new System.Drawing.Size(46, 16);
            this.columnSizeLabel.TabIndex = 14;
            this.columnSizeLabel.Text = "SIZE";
            // 
            // columnSizeCombobox
            // 
            this.columnSizeCombobox.Location = new System.Drawing.Point(330, 48);
            this.columnSizeCombobox.Name = "columnSizeCombobox";
            this.columnSizeCombobox.Size = new System.Drawing.Size(100, 21);
            this.columnSizeCombobox.Items.AddRange(new object[] {"255", "50", "100", "512", "1024", "4000"});
            this.columnSizeCombobox.TabIndex = 15;
            this.columnSizeCombobox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.columnSizeCombobox_KeyPress);
            this.columnSizeCombobox.Validating += new System.ComponentModel.CancelEventHandler(this.columnSizeCombobox_Validating);
            // 
            // columnExpressionLabelNew
            // 
            this.columnExpressionLabelNew.Location = new System.Drawing.Point(12, 154);
            this.columnExpressionLabelNew.Name = "columnExpressionLabelNew";
            this.columnExpressionLabelNew.Size = new System.Drawing.Size(104, 12);
            this.columnExpressionLabelNew.TabIndex = 16;
            this.columnExpressionLabelNew.Text = "";
            // 
            // columnExpressionExprEdit
            // 
            this.columnExpressionExprEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnExpressionExprEdit.Name = "columnExpressionExprEdit";
            this.columnExpressionExprEdit.TabIndex = 0;
            // 
            // columnPreconditionExprEdit
            // 
            this.columnPreconditionExprEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnPreconditionExprEdit.Name = "columnPreconditionExprEdit";
            this.columnPreconditionExprEdit.TabIndex = 0;
            // 
            // columnExpectedPropertiesButton
            // 
            this.columnExpectedPropertiesButton.Location = new System.Drawing.Point(404, 187);
            this.columnExpectedPropertiesButton.Name = "columnExpectedPropertiesButton";
            this.columnExpectedPropertiesButton.Size = new System.Drawing.Size(26, 22);
            this.columnExpectedPropertiesButton.TabIndex = 17;
            this.columnExpectedPropertiesButton.Text = "...";
            this.columnExpectedPropertiesButton.Click += new System.EventHandler(this.columnExpectedPropertiesButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.primaryKeyCheckBox);
            this.groupBox4.Controls.Add(this.primaryKeyTypeLabel);
            this.groupBox4.Controls.Add(this.columnPrimaryKeyTypeCombobox);
            this.groupBox4.Controls.Add(this.primaryKeyCmdTextLabel);
            this.groupBox4.Controls.Add(this.columnPrimaryKeyCmdText);
            this.groupBox4.Controls.Add(this.columnForeignKeyCheckbox);
            this.groupBox4.Controls.Add(this.foreignKeyStatementLabel);
            this.groupBox4.Controls.Add(this.foreignKeyStatementCombobox);
            this.groupBox4.Location = new System.Drawing.Point(12, 222);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 146);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.Text = "KEYS";
            // 
            // primaryKeyCheckBox
            // 
            this.primaryKeyCheckBox.Location = new System.Drawing.Point(12, 20);
            this.primaryKeyCheckBox.Name = "primaryKeyCheckBox";
            this.primaryKeyCheckBox.Size = new System.Drawing.Size(300, 20);
            this.primaryKeyCheckBox.TabIndex = 0;
            this.primaryKeyCheckBox.Text = "PRIMARY_KEY";
            this.primaryKeyCheckBox.CheckedChanged += new System.EventHandler(this.primaryKeyCheckBox_CheckedChanged);
            // 
            // primaryKeyTypeLabel
            // 
            this.primaryKeyTypeLabel.Location = new System.Drawing.Point(24, 48);
            this.primaryKeyTypeLabel.Name = "primaryKeyTypeLabel";
            this.primaryKeyTypeLabel.Size = new System.Drawing.Size(92, 16);
            this.primaryKeyTypeLabel.TabIndex = 1;
            this.primaryKeyTypeLabel.Text = "TYPE";
            // 
            // columnPrimaryKeyTypeCombobox
            // 
            this.columnPrimaryKeyTypeCombobox.Location = new System.Drawing.Point(120, 44);
            this.columnPrimaryKeyTypeCombobox.Name = "columnPrimaryKeyTypeCombobox";
            this.columnPrimaryKeyTypeCombobox.Size = new System.Drawing.Size(288, 21);
            this.columnPrimaryKeyTypeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.columnPrimaryKeyTypeCombobox.TabIndex = 2;
            this.columnPrimaryKeyTypeCombobox.SelectedIndexChanged += new System.EventHandler(this.columnPrimaryKeyTypeCombobox_SelectedIndexChanged);
            // 
            // primaryKeyCmdTextLabel
            // 
            this.primaryKeyCmdTextLabel.Location = new System.Drawing.Point(24, 74);
            this.primaryKeyCmdTextLabel.Name = "primaryKeyCmdTextLabel";
            this.primaryKeyCmdTextLabel.Size = new System.Drawing.Size(92, 16);
            this.primaryKeyCmdTextLabel.TabIndex = 3;
            this.primaryKeyCmdTextLabel.Text = "COMMAND_TEXT";
            // 
            // columnPrimaryKeyCmdText
            // 
            this.columnPrimaryKeyCmdText.Location = new System.Drawing.Point(120, 70);
            this.columnPrimaryKeyCmdText.Name = "columnPrimaryKeyCmdText";
            this.columnPrimaryKeyCmdText.Size = new System.Drawing.Size(288, 20);
            this.columnPrimaryKeyCmdText.TabIndex = 4;
            this.columnPrimaryKeyCmdText.MouseHover += new System.EventHandler(this.columnPrimaryKeyCmdText_MouseHover);
            // 
            // columnForeignKeyCheckbox
            // 
            this.columnForeignKeyCheckbox.Location = new System.Drawing.Point(12, 96);
            this.columnForeignKeyCheckbox.Name = "columnForeignKeyCheckbox";
            this.columnForeignKeyCheckbox.Size = new System.Drawing.Size(300, 20);
            this.columnForeignKeyCheckbox.TabIndex = 5;
            this.columnForeignKeyCheckbox.Text = "FOREIGN_KEY";
            this.columnForeignKeyCheckbox.CheckedChanged += new System.EventHandler(this.columnForeignKeyCheckbox_CheckedChanged);
            // 
            // foreignKeyStatementLabel
            // 
            this.foreignKeyStatementLabel.Location = new System.Drawing.Point(24, 122);
            this.foreignKeyStatementLabel.Name = "foreignKeyStatementLabel";
            this.foreignKeyStatementLabel.Size = new System.Drawing.Size(92, 16);
            this.foreignKeyStatementLabel.TabIndex = 6;
            this.foreignKeyStatementLabel.Text = "STATEMENT";
            // 
            // foreignKeyStatementCombobox
            // 
            this.foreignKeyStatementCombobox.Location = new System.Drawing.Point(120, 118);
            this.foreignKeyStatementCombobox.Name = "foreignKeyStatementCombobox";
            this.foreignKeyStatementCombobox.Size = new System.Drawing.Size(288, 21);
            this.foreignKeyStatementCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.foreignKeyStatementCombobox.TabIndex = 7;
            this.foreignKeyStatementCombobox.SelectedIndexChanged += new System.EventHandler(this.foreignKeyStatementCombobox_SelectedIndexChanged);
            this.foreignKeyStatementCombobox.MouseHover += new System.EventHandler(this.foreignKeyStatementCombobox_MouseHover);
            this.foreignKeyStatementCombobox.Validating += new System.ComponentModel.CancelEventHandler(this.foreignKeyStatementCombobox_Validating);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cancelButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.apply, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.helpButton, 3, 0);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(428, 500);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(324, 30);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "CANCEL";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // apply
            // 
            this.apply.Name = "apply";
            this.apply.Size = new System.Drawing.Size(75, 23);
            this.apply.TabIndex = 2;
            this.apply.Text = "APPLY";
            this.apply.Click += new System.EventHandler(this.apply_Click_1);
            // 
            // helpButton
            // 
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 3;
            this.helpButton.Text = "HELP";
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // mImageList
            // 
            this.mImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.mImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.mImageList.Images.Add("ErrorsAndWarnings", new System.Drawing.Bitmap(16, 16));
            this.mImageList.Images.Add("Errors", new System.Drawing.Bitmap(16, 16));
            this.mImageList.Images.Add("Warnings", new System.Drawing.Bitmap(16, 16));
            this.mImageList.Images.Add("Information", new System.Drawing.Bitmap(16, 16));
            this.expectedPropertiesErrorProvider.ContainerControl = this;
            this.readOnlyErrorProvider.ContainerControl = this;
            this.statementTypesToLogErrorProvider.ContainerControl = this;
            this.foreignKeyDepedencyErrorProvider.ContainerControl = this;
            this.binaryDataErrorProvider.ContainerControl = this;
            // 
            // DBOptionsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(760, 538);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBOptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DATABASE_OPTIONS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DBOptionsForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DBOptionsForm_HelpRequested);
            this.Shown += new System.EventHandler(this.DBOptionsForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.columnGroupbox.ResumeLayout(false);
            this.columnGroupbox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.statementGroupbox.ResumeLayout(false);
            this.statementGroupbox.PerformLayout();
            this.schemaGroupBox.ResumeLayout(false);
            this.schemaGroupBox.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.includeStepResultsGroupBox.ResumeLayout(false);
            this.includeStepResultsGroupBox.PerformLayout();
            this.loggingOptionsGroupbox.ResumeLayout(false);
            this.loggingOptionsGroupbox.PerformLayout();
            this.StatementColumnTab.ResumeLayout(false);
            this.StatementColumnTab.PerformLayout();
            this.schemasTab.ResumeLayout(false);
            this.schemasTab.PerformLayout();
            this.loggingOptionsTab.ResumeLayout(false);
            this.loggingOptionsTab.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
