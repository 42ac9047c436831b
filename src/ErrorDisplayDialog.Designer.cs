namespace TSDBOptions
{
    partial class ErrorDisplayDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDisplayDialog));
            this.mLoggingOptionsLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.mDoneButton = new System.Windows.Forms.Button();
            this.mRevalidateButton = new System.Windows.Forms.Button();
            this.mStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mSchemaTabPage = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.mFilterCombobox = new System.Windows.Forms.ComboBox();
            this.mSchemaDataGridView = new System.Windows.Forms.DataGridView();
            this.mBackButton = new System.Windows.Forms.Button();
            this.mLoggingTabPage = new System.Windows.Forms.TabPage();
            this.mFilterLabel = new System.Windows.Forms.Label();
            this.mFilterComboboxLogging = new System.Windows.Forms.ComboBox();
            this.mNextButton = new System.Windows.Forms.Button();
            this.mLoggingDataGridView = new System.Windows.Forms.DataGridView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.mStatusStrip.SuspendLayout();
            this.mSchemaTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSchemaDataGridView)).BeginInit();
            this.mLoggingTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mLoggingDataGridView)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mLoggingOptionsLabel
            // 
            this.mLoggingOptionsLabel.AutoSize = true;
            this.mLoggingOptionsLabel.Location = new System.Drawing.Point(12, 20);
            this.mLoggingOptionsLabel.Name = "mLoggingOptionsLabel";
            this.mLoggingOptionsLabel.Size = new System.Drawing.Size(198, 13);
            this.mLoggingOptionsLabel.TabIndex = 1;
            this.mLoggingOptionsLabel.Text = "LOGGING_AND_DATALINK_OPTIONS";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "CHECKED_SCHEMA";
            // 
            // mDoneButton
            // 
            this.mDoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mDoneButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mDoneButton.Location = new System.Drawing.Point(518, 245);
            this.mDoneButton.Name = "mDoneButton";
            this.mDoneButton.Size = new System.Drawing.Size(85, 23);
            this.mDoneButton.TabIndex = 4;
            this.mDoneButton.Text = "DONE";
            this.mDoneButton.UseVisualStyleBackColor = true;
            this.mDoneButton.Click += new System.EventHandler(this.mDoneButton_Click);
            // 
            // mRevalidateButton
            // 
            this.mRevalidateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mRevalidateButton.Location = new System.Drawing.Point(427, 245);
            this.mRevalidateButton.Name = "mRevalidateButton";
            this.mRevalidateButton.Size = new System.Drawing.Size(85, 23);
            this.mRevalidateButton.TabIndex = 3;
            this.mRevalidateButton.Text = "REVALIDATE";
            this.mRevalidateButton.UseVisualStyleBackColor = true;
            this.mRevalidateButton.Click += new System.EventHandler(this.mRevalidateButton_Click);
            // 
            // mStatusStrip
            // 
            this.mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.mStatusStrip.Location = new System.Drawing.Point(0, 271);
            this.mStatusStrip.Name = "mStatusStrip";
            this.mStatusStrip.Size = new System.Drawing.Size(609, 22);
            this.mStatusStrip.TabIndex = 9;
            this.mStatusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // mHelpButton
            // 
            this.mHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mHelpButton.Location = new System.Drawing.Point(4, 245);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(85, 23);
            this.mHelpButton.TabIndex = 10;
            this.mHelpButton.Text = "HELP";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
            // 
            // mSchemaTabPage
            // 
            this.mSchemaTabPage.Controls.Add(this.label2);
            this.mSchemaTabPage.Controls.Add(this.mFilterCombobox);
            this.mSchemaTabPage.Controls.Add(this.mSchemaDataGridView);
            this.mSchemaTabPage.Controls.Add(this.mBackButton);
            this.mSchemaTabPage.Location = new System.Drawing.Point(4, 22);
            this.mSchemaTabPage.Name = "mSchemaTabPage";
            this.mSchemaTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.mSchemaTabPage.Size = new System.Drawing.Size(657, 210);
            this.mSchemaTabPage.TabIndex = 1;
            this.mSchemaTabPage.Text = "SCHEMA";
            this.mSchemaTabPage.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 189);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "FILTER";
            // 
            // mFilterCombobox
            // 
            this.mFilterCombobox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mFilterCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mFilterCombobox.FormattingEnabled = true;
            this.mFilterCombobox.Location = new System.Drawing.Point(52, 184);
            this.mFilterCombobox.Name = "mFilterCombobox";
            this.mFilterCombobox.Size = new System.Drawing.Size(149, 21);
            this.mFilterCombobox.TabIndex = 2;
            this.mFilterCombobox.SelectedIndexChanged += new System.EventHandler(this.mFilterCombobox_SelectedIndexChanged);
            // 
            // mSchemaDataGridView
            // 
            this.mSchemaDataGridView.AllowUserToAddRows = false;
            this.mSchemaDataGridView.AllowUserToDeleteRows = false;
            this.mSchemaDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSchemaDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mSchemaDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mSchemaDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mSchemaDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.mSchemaDataGridView.Location = new System.Drawing.Point(4, 6);
            this.mSchemaDataGridView.Name = "mSchemaDataGridView";
            this.mSchemaDataGridView.RowHeadersVisible = false;
            this.mSchemaDataGridView.Size = new System.Drawing.Size(650, 170);
            this.mSchemaDataGridView.TabIndex = 0;
            this.mSchemaDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mSchemaDataGridView_CellClick);
            this.mSchemaDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mSchemaDataGridView_KeyDown);
            // 
            // mBackButton
            // 
            this.mBackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mBackButton.Location = new System.Drawing.Point(566, 184);
            this.mBackButton.Name = "mBackButton";
            this.mBackButton.Size = new System.Drawing.Size(85, 23);
            this.mBackButton.TabIndex = 3;
            this.mBackButton.Text = "BACK";
            this.mBackButton.UseVisualStyleBackColor = true;
            this.mBackButton.Click += new System.EventHandler(this.mBackButton_Click);
            // 
            // mLoggingTabPage
            // 
            this.mLoggingTabPage.Controls.Add(this.mFilterLabel);
            this.mLoggingTabPage.Controls.Add(this.mFilterComboboxLogging);
            this.mLoggingTabPage.Controls.Add(this.mNextButton);
            this.mLoggingTabPage.Controls.Add(this.mLoggingDataGridView);
            this.mLoggingTabPage.Location = new System.Drawing.Point(4, 22);
            this.mLoggingTabPage.Name = "mLoggingTabPage";
            this.mLoggingTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.mLoggingTabPage.Size = new System.Drawing.Size(595, 210);
            this.mLoggingTabPage.TabIndex = 0;
            this.mLoggingTabPage.Text = "LOGGING_AND_DATALINK_OPTIONS";
            this.mLoggingTabPage.UseVisualStyleBackColor = true;
            // 
            // mFilterLabel
            // 
            this.mFilterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mFilterLabel.AutoSize = true;
            this.mFilterLabel.Location = new System.Drawing.Point(4, 189);
            this.mFilterLabel.Name = "mFilterLabel";
            this.mFilterLabel.Size = new System.Drawing.Size(44, 13);
            this.mFilterLabel.TabIndex = 1;
            this.mFilterLabel.Text = "FILTER";
            // 
            // mFilterComboboxLogging
            // 
            this.mFilterComboboxLogging.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mFilterComboboxLogging.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mFilterComboboxLogging.FormattingEnabled = true;
            this.mFilterComboboxLogging.Location = new System.Drawing.Point(52, 184);
            this.mFilterComboboxLogging.Name = "mFilterComboboxLogging";
            this.mFilterComboboxLogging.Size = new System.Drawing.Size(149, 21);
            this.mFilterComboboxLogging.TabIndex = 2;
            this.mFilterComboboxLogging.SelectedIndexChanged += new System.EventHandler(this.mFilterComboboxLogging_SelectedIndexChanged);
            // 
            // mNextButton
            // 
            this.mNextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mNextButton.Location = new System.Drawing.Point(504, 184);
            this.mNextButton.Name = "mNextButton";
            this.mNextButton.Size = new System.Drawing.Size(85, 23);
            this.mNextButton.TabIndex = 3;
            this.mNextButton.Text = "NEXT";
            this.mNextButton.UseVisualStyleBackColor = true;
            this.mNextButton.Click += new System.EventHandler(this.mNextButton_Click);
            // 
            // mLoggingDataGridView
            // 
            this.mLoggingDataGridView.AllowUserToAddRows = false;
            this.mLoggingDataGridView.AllowUserToDeleteRows = false;
            this.mLoggingDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLoggingDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mLoggingDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLoggingDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mLoggingDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.mLoggingDataGridView.Location = new System.Drawing.Point(4, 6);
            this.mLoggingDataGridView.MultiSelect = false;
            this.mLoggingDataGridView.Name = "mLoggingDataGridView";
            this.mLoggingDataGridView.ReadOnly = true;
            this.mLoggingDataGridView.RowHeadersVisible = false;
            this.mLoggingDataGridView.ShowEditingIcon = false;
            this.mLoggingDataGridView.ShowRowErrors = false;
            this.mLoggingDataGridView.Size = new System.Drawing.Size(585, 110);
            this.mLoggingDataGridView.TabIndex = 0;
            this.mLoggingDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mLoggingDataGridView_CellClick);
            this.mLoggingDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mLoggingDataGridView_KeyDown);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.mLoggingTabPage);
            this.tabControl1.Controls.Add(this.mSchemaTabPage);
            this.tabControl1.Location = new System.Drawing.Point(4, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(603, 236);
            this.tabControl1.TabIndex = 2;
            // 
            // ErrorDisplayDialog
            // 
            this.AcceptButton = this.mDoneButton;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Alert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 293);
            this.Controls.Add(this.mHelpButton);
            this.Controls.Add(this.mStatusStrip);
            this.Controls.Add(this.mRevalidateButton);
            this.Controls.Add(this.mDoneButton);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mLoggingOptionsLabel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(625, 331);
            this.Name = "ErrorDisplayDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ERROR_MESSAGE_TITLE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorDisplayDialog_FormClosing);
            this.Load += new System.EventHandler(this.ErrorDisplayDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ErrorDisplayDialog_HelpRequested);
            this.Enter += new System.EventHandler(this.ErrorDisplayDialog_Enter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorDisplayDialog_KeyDown);
            this.mStatusStrip.ResumeLayout(false);
            this.mStatusStrip.PerformLayout();
            this.mSchemaTabPage.ResumeLayout(false);
            this.mSchemaTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSchemaDataGridView)).EndInit();
            this.mLoggingTabPage.ResumeLayout(false);
            this.mLoggingTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mLoggingDataGridView)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label mLoggingOptionsLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button mDoneButton;
        private System.Windows.Forms.Button mRevalidateButton;
        private System.Windows.Forms.StatusStrip mStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.TabPage mSchemaTabPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox mFilterCombobox;
        private System.Windows.Forms.DataGridView mSchemaDataGridView;
        private System.Windows.Forms.Button mBackButton;
        private System.Windows.Forms.TabPage mLoggingTabPage;
        private System.Windows.Forms.Label mFilterLabel;
        private System.Windows.Forms.ComboBox mFilterComboboxLogging;
        private System.Windows.Forms.Button mNextButton;
        private System.Windows.Forms.DataGridView mLoggingDataGridView;
        private System.Windows.Forms.TabControl tabControl1;
    }
}
