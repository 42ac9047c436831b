/*
 * Confirmation dialog that reloads the default database schemas from a definition file chosen by
 * product version range. InitControls fills the combo box with one localized entry per range, and
 * the selected index is cast straight to the SchemasVersion enum. On OK, ReloadSchemas maps the
 * selection to a directory and .ini file under the TestStand components directory and passes them
 * to the shared DBDialogDataUtility. It reports a failed reload or any exception in a message box,
 * and the dialog closes with DialogResult.OK either way.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Utility;
using System.IO;
using System.ComponentModel;
using NationalInstruments.TestStand.TSUtils;

namespace TSDBOptions
{
    internal class ReloadSchemasDialog : Form
    {
        private Engine mEngine;
        private Localizer Localizer { get; set; }
        /// <summary>
        /// Shared data utility that performs the actual reload; this dialog only chooses the files.
        /// </summary>
        private DBDialogDataUtility mDBDialogDataUtility;
        internal ReloadSchemasDialog(Engine engine, DBDialogDataUtility dbDialogDataUtility)
        {         
            mEngine = engine;
            mDBDialogDataUtility = dbDialogDataUtility;
            InitializeComponent();
            Icon = TSImages.GetTestStandIcon(engine);
            // Controls must exist before the combo box is filled, and localization runs last; its
            // failure is ignored, so the resource keys stay as the texts.
            InitControls();
            try
            {
                Localizer = new Localizer(mEngine);
                Localizer.LocalizeForm(this, "DATABASEOPTIONS", false);
            }
            catch (Exception)
            {

            }
        } // Constructor

        private void InitControls()
        {
            // The lookup error output is ignored; only the returned strings are used.
            object evaluateError = null;
            // The add order matters because each item's position is later read back as a
            // SchemasVersion value, so a new range needs an entry here at the matching enum
            // position.
            String listItems = mEngine.GetResourceString("DATABASEOPTIONS", "RELOAD_2020_OR_LATER", Type.Missing, out evaluateError);
            reloadSchemasComboBox.Items.Add(listItems);
            listItems = mEngine.GetResourceString("DATABASEOPTIONS", "RELOAD_2016_TO_2019", Type.Missing, out evaluateError);
            reloadSchemasComboBox.Items.Add(listItems);
            listItems = mEngine.GetResourceString("DATABASEOPTIONS", "RELOAD_2012_TO_2014SP1", Type.Missing, out evaluateError);
            reloadSchemasComboBox.Items.Add(listItems);
            listItems = mEngine.GetResourceString("DATABASEOPTIONS", "RELOAD_41_TO_2010SP1", Type.Missing, out evaluateError);
            reloadSchemasComboBox.Items.Add(listItems);
            listItems = mEngine.GetResourceString("DATABASEOPTIONS", "RELOAD_2x_TO_40", Type.Missing, out evaluateError);
            reloadSchemasComboBox.Items.Add(listItems);
            // Preselects the entry whose index equals the 2020-and-later enum value.
            reloadSchemasComboBox.SelectedIndex = (int)DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2020AndLater;
            CancelButton = this.reloadSchemasCancelBtn;
        }


        /// <summary>
        /// ReloadSchemas catches its own exceptions, so the dialog closes with OK after every
        /// attempt, even a failed one.
        /// </summary>
        private void reloadSchemasOKBtn_Click (object sender, EventArgs e)
        {            
            ReloadSchemas();
            DialogResult = DialogResult.OK;
        }       

        private void ReloadSchemas ()
        {
            // The wait cursor covers the whole reload; the finally block restores it even after an
            // exception is shown.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string  schemaDefFile = "";
                string  schemaDefDir = "";
                DBOptionsUtility.SchemasVersion selectedSchemaVersion = (DBOptionsUtility.SchemasVersion)reloadSchemasComboBox.SelectedIndex;

                GetSchemaPathsNameForSelectedSchemaVersion(selectedSchemaVersion, out schemaDefFile, out schemaDefDir);

                // A true return means the reload failed. For the 2020 entry, the message path is
                // the components directory plus
                // Models\TestStandModels\Database\TestStandDatabaseSchemasDef.ini.
                bool bReloadFailed = mDBDialogDataUtility.ReloadSchemas(schemaDefFile, schemaDefDir, selectedSchemaVersion);
                if (bReloadFailed)
                {
                    string strErrorMsg = DBOptionsUtility.Translate(mEngine, "COULD_NOT_RELOAD_SCHEMAS", new object[] { reloadSchemasComboBox.Text, Path.Combine(schemaDefDir, schemaDefFile) });
                    DBOptionsUtility.ShowErrorMessageBox(mEngine, strErrorMsg, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the path lookup or the reload are shown by message only and are
                // not rethrown.
                DBOptionsUtility.ShowErrorMessageBox(mEngine, e.Message, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        } // ReloadSchemas


        /// <summary>
        /// Builds both outputs from the components directory; legacy ranges each use their own
        /// subfolder and a file name prefixed with that range. An index outside the five cases
        /// leaves the file name empty and the directory at the components root.
        /// </summary>
        private void GetSchemaPathsNameForSelectedSchemaVersion(DBOptionsUtility.SchemasVersion schemasVersion, out string schemasFileName, out string schemasFileDirectory)
        {
            schemasFileName = "";
            schemasFileDirectory = mEngine.GetTestStandPath(TestStandPaths.TestStandPath_ComponentsDir);
            switch (schemasVersion)
            {
                case (DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2020AndLater):
                    schemasFileDirectory = Path.Combine(schemasFileDirectory, @"Models\TestStandModels\Database\");
                    schemasFileName = @"TestStandDatabaseSchemasDef.ini";
                    break;
                case (DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2016To2019):
                    // The trailing backslash ends the directory with a separator, so the later
                    // Path.Combine only appends the file name.
                    schemasFileDirectory = Path.Combine(schemasFileDirectory, @"Models\TestStandModels\Database\Legacy Schemas\", "TS 2016-2019" + @"\");
                    schemasFileName = @"TS 2016-2019 TestStandDatabaseSchemasDef.ini";
                    break;
                case (DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2012To2014SP1):
                    schemasFileDirectory = Path.Combine(schemasFileDirectory, @"Models\TestStandModels\Database\Legacy Schemas\", "TS 2012-2014 SP1" + @"\");
                    schemasFileName = @"TS 2012-2014 SP1 TestStandDatabaseSchemasDef.ini";
                    break;
                case (DBOptionsUtility.SchemasVersion.SchemasVersion_Schema41To2010SP1):
                    schemasFileDirectory = Path.Combine(schemasFileDirectory, @"Models\TestStandModels\Database\Legacy Schemas\", "TS 4.1-2010 SP1" + @"\");
                    schemasFileName = @"TS 4.1-2010 SP1 TestStandDatabaseSchemasDef.ini";
                    break;
                case (DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2xTo40):
                    schemasFileDirectory = Path.Combine(schemasFileDirectory, @"Models\TestStandModels\Database\Legacy Schemas\", "TS 2.x-4.0" + @"\");
                    schemasFileName = @"TS 2.x-4.0 TestStandDatabaseSchemasDef.ini";
                    break;
            }
        }

        /// <summary>
        /// Closing relies on the designer-set DialogResult of Cancel; a failure in Hide is shown in
        /// a message box rather than thrown.
        /// </summary>
        private void reloadSchemasCancelBtn_Click (object sender, EventArgs e)
        {            
            try
            {
                Hide();
            }
            catch (Exception ex)
            {
                DBOptionsUtility.ShowErrorMessageBox(mEngine, ex.Message, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
            }
        }

        #region Component designer code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.reloadSchemasGroupBox = new System.Windows.Forms.GroupBox();
            this.reloadSchemasComboBox = new System.Windows.Forms.ComboBox();
            this.reloadSchemasOKBtn = new System.Windows.Forms.Button();
            this.reloadSchemasCancelBtn = new System.Windows.Forms.Button();
            this.reloadSchemasLabel = new System.Windows.Forms.Label();
            this.reloadPanel = new System.Windows.Forms.Panel();
            this.reloadSchemasGroupBox.SuspendLayout();
            this.reloadPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // reloadSchemasGroupBox
            // 
            this.reloadSchemasGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.reloadSchemasGroupBox.Controls.Add(this.reloadSchemasComboBox);
            this.reloadSchemasGroupBox.Location = new System.Drawing.Point(12, 126);
            this.reloadSchemasGroupBox.Name = "reloadSchemasGroupBox";
            this.reloadSchemasGroupBox.Size = new System.Drawing.Size(258, 46);
            this.reloadSchemasGroupBox.TabIndex = 1;
            this.reloadSchemasGroupBox.TabStop = false;
            this.reloadSchemasGroupBox.Text = "NI_SCHEMAS";
            // 
            // reloadSchemasComboBox
            // 
            this.reloadSchemasComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.reloadSchemasComboBox.FormattingEnabled = true;
            this.reloadSchemasComboBox.Location = new System.Drawing.Point(7, 16);
            this.reloadSchemasComboBox.Name = "reloadSchemasComboBox";
            this.reloadSchemasComboBox.Size = new System.Drawing.Size(245, 21);
            this.reloadSchemasComboBox.TabIndex = 0;
            // 
            // reloadSchemasOKBtn
            // 
            this.reloadSchemasOKBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.reloadSchemasOKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.reloadSchemasOKBtn.Location = new System.Drawing.Point(104, 183);
            this.reloadSchemasOKBtn.Name = "reloadSchemasOKBtn";
            this.reloadSchemasOKBtn.Size = new System.Drawing.Size(75, 23);
            this.reloadSchemasOKBtn.TabIndex = 2;
            this.reloadSchemasOKBtn.Text = "OK";
            this.reloadSchemasOKBtn.UseVisualStyleBackColor = true;
            this.reloadSchemasOKBtn.Click += new System.EventHandler(this.reloadSchemasOKBtn_Click);
            // 
            // reloadSchemasCancelBtn
            // 
            this.reloadSchemasCancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.reloadSchemasCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.reloadSchemasCancelBtn.Location = new System.Drawing.Point(195, 183);
            this.reloadSchemasCancelBtn.Name = "reloadSchemasCancelBtn";
            this.reloadSchemasCancelBtn.Size = new System.Drawing.Size(75, 23);
            this.reloadSchemasCancelBtn.TabIndex = 3;
            this.reloadSchemasCancelBtn.Text = "CANCEL";
            this.reloadSchemasCancelBtn.UseVisualStyleBackColor = true;
            this.reloadSchemasCancelBtn.Click += new System.EventHandler(this.reloadSchemasCancelBtn_Click);
            // 
            // reloadSchemasLabel
            // 
            this.reloadSchemasLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reloadSchemasLabel.Location = new System.Drawing.Point(0, 0);
            this.reloadSchemasLabel.Name = "reloadSchemasLabel";
            this.reloadSchemasLabel.Size = new System.Drawing.Size(258, 103);
            this.reloadSchemasLabel.TabIndex = 0;
            this.reloadSchemasLabel.Text = "RELOAD_CONFIRMATION";
            // 
            // reloadPanel
            // 
            this.reloadPanel.Controls.Add(this.reloadSchemasLabel);
            this.reloadPanel.Location = new System.Drawing.Point(12, 12);
            this.reloadPanel.Name = "reloadPanel";
            this.reloadPanel.Size = new System.Drawing.Size(258, 103);
            this.reloadPanel.TabIndex = 4;
            // 
            // ReloadSchemasDialog
            // 
            this.AcceptButton = this.reloadSchemasOKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.reloadSchemasCancelBtn;
            this.ClientSize = new System.Drawing.Size(287, 218);
            this.Controls.Add(this.reloadPanel);
            this.Controls.Add(this.reloadSchemasCancelBtn);
            this.Controls.Add(this.reloadSchemasOKBtn);
            this.Controls.Add(this.reloadSchemasGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReloadSchemasDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RELOAD_DIALOG_NAME";
            this.reloadSchemasGroupBox.ResumeLayout(false);
            this.reloadPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// components is never assigned in InitializeComponent, so Dispose's null check skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox reloadSchemasGroupBox;
        private System.Windows.Forms.Button reloadSchemasOKBtn;
        private System.Windows.Forms.Button reloadSchemasCancelBtn;
        private System.Windows.Forms.ComboBox reloadSchemasComboBox;
        private System.Windows.Forms.Label reloadSchemasLabel;
        private System.Windows.Forms.Panel reloadPanel;
    } // ReloadSchemasDialog
} // TSDBOptions
