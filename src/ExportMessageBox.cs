/*
 * Modal dialog that asks whether to export only the selected schema or all schemas, and exposes
 * the choice through Option after OK. The constructor builds the controls, disables the
 * selected-schema choice when the caller passes true, and tries to localize the texts. OK_Click
 * commits the radio selection before closing with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Utility;
using NationalInstruments.TestStand.TSUtils;

namespace TSDBOptions
{
    internal class ExportMessageBox : Form
    {
        #region Local Variables

        /// <summary>
        /// Holds the chosen export type; only CommitChanges sets it, so until OK is pressed it
        /// keeps the enum's default value.
        /// </summary>
        DBOptionsForm.ExportSchemaType mExportSchemaType;
      
        #endregion
        #region Local Variables - Controls
        private IContainer components;
        private Button Cancel;
        private GroupBox groupBox1;
        private RadioButton exportAllSchemas;
        private RadioButton exportSelectedSchema;
        private global::System.Windows.Forms.Button Ok;
        private Localizer mLocalizer;

        #endregion

        #region Public constructor
        public ExportMessageBox(Engine engine,bool isRightClickToInsertSchemaSelected )
        {
            InitializeComponent();
            Icon = TSImages.GetTestStandIcon(engine);
            // When true, exporting one schema is not offered, so the all-schemas choice is forced,
            // which also unchecks the other radio button in the same group box.
            if (isRightClickToInsertSchemaSelected)
            {
                exportSelectedSchema.Enabled = false;
                exportAllSchemas.Checked = true;
            }
            // Localization failures are swallowed, leaving the designer's resource keys as the
            // visible texts.
            try
            {
                mLocalizer = new Localizer(engine);
                mLocalizer.LocalizeForm(this, "DATABASEOPTIONS", false);
            }
            catch (Exception)
            {
              
            }
        } // Constructor
        #endregion

        /// <summary>
        /// Maps the checked radio button to the export type; if neither is checked, the previous
        /// value stays.
        /// </summary>
        private void CommitChanges()
        {
            if (exportSelectedSchema.Checked)
            {
                mExportSchemaType = DBOptionsForm.ExportSchemaType.ExportSchemaType_SelectedSchema;
            }
            else if(exportAllSchemas.Checked)
            {
                mExportSchemaType = DBOptionsForm.ExportSchemaType.ExportSchemaType_AllSchemas;
            }
        }

        #region Internal properties
        internal DBOptionsForm.ExportSchemaType Option
        {
            get
            {
                return mExportSchemaType;
            }
        }


        #endregion
        #region Local event handlers

        /// <summary>
        /// Cancel needs no handler because the designer sets its DialogResult; OK commits first so
        /// Option is current when the dialog returns.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            CommitChanges();
            DialogResult = DialogResult.OK;
        }
        #endregion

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
            this.Cancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.exportAllSchemas = new System.Windows.Forms.RadioButton();
            this.exportSelectedSchema = new System.Windows.Forms.RadioButton();
            this.Ok = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(95, 78);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "CANCEL";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.exportAllSchemas);
            this.groupBox1.Controls.Add(this.exportSelectedSchema);
            this.groupBox1.Location = new System.Drawing.Point(12, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(156, 69);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "EXPORT_OPTION";
            //
            // exportAllSchemas
            //
            this.exportAllSchemas.AutoSize = true;
            this.exportAllSchemas.Location = new System.Drawing.Point(6, 42);
            this.exportAllSchemas.Name = "exportAllSchemas";
            this.exportAllSchemas.Size = new System.Drawing.Size(152, 17);
            this.exportAllSchemas.TabIndex = 1;
            this.exportAllSchemas.Text = "EXPORT_ALL_SCHEMAS";
            this.exportAllSchemas.UseVisualStyleBackColor = true;
            // 
            // exportSelectedSchema
            // 
            this.exportSelectedSchema.AutoSize = true;
            this.exportSelectedSchema.Checked = true;
            this.exportSelectedSchema.Location = new System.Drawing.Point(6, 19);
            this.exportSelectedSchema.Name = "exportSelectedSchema";
            this.exportSelectedSchema.Size = new System.Drawing.Size(182, 17);
            this.exportSelectedSchema.TabIndex = 0;
            this.exportSelectedSchema.TabStop = true;
            this.exportSelectedSchema.Text = "EXPORT_SELECTED_SCHEMA";
            this.exportSelectedSchema.UseVisualStyleBackColor = true;
            //
            // Ok
            //
            this.Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Ok.Location = new System.Drawing.Point(12, 78);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(75, 23);
            this.Ok.TabIndex = 1;
            this.Ok.Text = "OK";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.OK_Click);
            // 
            // ExportMessageBox
            // 
            this.AcceptButton = this.Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(180, 108);
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EXPORT_SCHEMA";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
    } // ExportMessageBox
} // TSDBOptions
