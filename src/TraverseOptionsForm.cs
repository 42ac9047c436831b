/*
 * Edits a traverse-option bit mask for one result kind (UUT, step or property) and returns the
 * edited mask through Options. The constructor stores the incoming mask. SetUpControls turns its
 * bits into check states, hides the three property boxes and shrinks the form for non-step kinds,
 * and localizes the text. UpdateEnabledStateControls then applies read-only mode and the rule that
 * skipping sub-results forces the property boxes on and locks them. OK runs CommitChanges to
 * rebuild the mask from the boxes, while Cancel leaves the mask as it came in.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.TestStand.Utility;
using NationalInstruments.TestStand.Interop.API;

namespace TSDBOptions
{
	internal class TraverseOptionsForm : System.Windows.Forms.Form
	{
		private NationalInstruments.TestStand.Interop.API.Engine mEngine;
		/// <summary>
		/// Cast from the constructor's int; it decides which boxes are shown, which localization
		/// section is applied and whether the property bits are written back.
		/// </summary>
		private DBOptions.DBOptionsResultTypes mResultType;
		private bool mReadOnly;
		/// <summary>
		/// Holds the incoming flags until OK is pressed, then the flags rebuilt by CommitChanges.
		/// </summary>
		private int mLogValue;

		private NationalInstruments.TestStand.Utility.Localizer mLocalizer;

		private const string TraverseOptions_UUT = "DBOPTIONS_TRAVERSEOPTIONS_UUT";
		private const string TraverseOptions_STEP = "DBOPTIONS_TRAVERSEOPTIONS_STEP";
		private const string TraverseOptions_PROP = "DBOPTIONS_TRAVERSEOPTIONS_PROP";

		/// <summary>
		/// Bit flags combined with OR; Continue is the value with no bit set.
		/// </summary>
		enum ETsDBOptionsTraverseOptions
		{
			tsDBOptionsTraverseOptions_Continue             = 0,
			tsDBOptionsTraverseOptions_SkipResult           = 0x0001,
			tsDBOptionsTraverseOptions_SkipSubResult        = 0x0002,
			tsDBOptionsTraverseOptions_SkipBuiltinProperty  = 0x0004, // (Step Only)
			tsDBOptionsTraverseOptions_SkipCustomProperty   = 0x0008, // (Step Only)
			tsDBOptionsTraverseOptions_SkipAdditionalProperty = 0x0010, // (Step Only)
		} 

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox logOptionsGroupbox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox checkSkipAdditional;
		private System.Windows.Forms.CheckBox checkSkipCustom;
		private System.Windows.Forms.CheckBox checkSkipBuiltin;
		private System.Windows.Forms.CheckBox checkSkipSubResult;
		private System.Windows.Forms.CheckBox checkSkipResult;
		private System.Windows.Forms.Label logLabel;
		private System.Windows.Forms.Button help;

		internal TraverseOptionsForm(NationalInstruments.TestStand.Interop.API.Engine engine, int resultType, int logValue, bool readOnly)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Workaround: Fix Icon - bug in MS designer reads in invalid icons.
			//
			this.Icon = NationalInstruments.TestStand.TSUtils.TSImages.GetTestStandIcon(engine);

			this.mEngine = engine;
			this.mResultType = (DBOptions.DBOptionsResultTypes) resultType;
			this.mLogValue = logValue;
			mReadOnly = readOnly;

			SetUpControls();
			// Must follow SetUpControls, because it reads checkSkipSubResult's state and may force
			// the three property boxes on.
			UpdateEnabledStateControls();
		}

		// Localize Controls
		private void SetUpControls()
		{
			bool resultType;
			int flags;
			String localizationString = null;

			// Set base visibility
			resultType = (mResultType == DBOptions.DBOptionsResultTypes.DBOptionsResultType_Step);
			// The three property boxes are shown only for step results; when hidden, CommitChanges
			// never writes their bits.
			checkSkipBuiltin.Visible = resultType;
			checkSkipCustom.Visible = resultType;
			checkSkipAdditional.Visible = resultType;

			flags = mLogValue;
		
			// Example: flags 0x3 checks both Skip Result and Skip Sub-Result; checking
			// checkSkipSubResult here also raises its CheckedChanged handler, which runs
			// UpdateEnabledStateControls early.
			checkSkipResult.Checked = ((flags & (int) ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipResult) != 0);
			checkSkipSubResult.Checked = ((flags & (int) ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipSubResult) != 0);

			// Reused as a second flag: true only for a step result with sub-results skipped, in
			// which case each property box is checked even when its own bit is clear.
			resultType = (mResultType == DBOptions.DBOptionsResultTypes.DBOptionsResultType_Step && checkSkipSubResult.CheckState != CheckState.Unchecked);

			checkSkipBuiltin.Checked =  ((flags & (int) ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipBuiltinProperty) != 0)
										|| resultType;
			checkSkipCustom.Checked = ((flags & (int)ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipCustomProperty) != 0)
										|| resultType;
			checkSkipAdditional.Checked = ((flags & (int)ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipAdditionalProperty) != 0)
										|| resultType;

			// Localization and resizing share this try, so any exception, including one from the
			// Localizer constructor, is ignored and leaves the designer text and full height in
			// place.
			try
			{
				mLocalizer = new Localizer(mEngine);
				mLocalizer.LocalizeForm(this, "DATABASEOPTIONS", false);

				switch (mResultType)
				{
					case DBOptions.DBOptionsResultTypes.DBOptionsResultType_UUT:
						localizationString = TraverseOptions_UUT;
						this.ResizeFormAndControls();
						break;
					case DBOptions.DBOptionsResultTypes.DBOptionsResultType_Step:
						localizationString = TraverseOptions_STEP;
						break;
					case DBOptions.DBOptionsResultTypes.DBOptionsResultType_Property:
						localizationString = TraverseOptions_PROP;
						this.ResizeFormAndControls();
						break;
				}

				mLocalizer.LocalizeForm(this, localizationString, false);
		
			}
			catch(System.Exception)
			{
			}
		}

		/// <summary>
		/// Moves the buttons up and shortens the group box and form by the span from the bottom of
		/// checkSkipSubResult to the bottom of checkSkipAdditional. With the designer values that
		/// is 129 + 17 - 60 - 17 = 69, so the buttons go from Y 173 to 104. Each call subtracts
		/// again, so it runs at most once per form.
		/// </summary>
		private void ResizeFormAndControls()
		{
			// Resize form if more controls are hidden.
			int heightToRemove = checkSkipAdditional.Location.Y + checkSkipAdditional.Size.Height // Bottom position coordinate
									- checkSkipSubResult.Location.Y - checkSkipSubResult.Size.Height; // Top position coordinate

			okButton.Location = new System.Drawing.Point(okButton.Location.X, okButton.Location.Y - heightToRemove);
			cancelButton.Location = new System.Drawing.Point(cancelButton.Location.X, cancelButton.Location.Y - heightToRemove);
			help.Location = new System.Drawing.Point(help.Location.X, help.Location.Y - heightToRemove);

			logOptionsGroupbox.Size = new System.Drawing.Size(logOptionsGroupbox.Size.Width, logOptionsGroupbox.Size.Height - heightToRemove);
			Size = new System.Drawing.Size(Size.Width, Size.Height - heightToRemove);
		}

		/// <summary>
		/// While Skip Sub-Result is checked, the three property boxes are forced on and disabled;
		/// unchecking it re-enables them but leaves them checked.
		/// </summary>
		private void UpdateEnabledStateControls()
		{
			bool skipSubResults;

			okButton.Enabled = !mReadOnly;

			skipSubResults = checkSkipSubResult.Checked;
			var checkSkipBuiltinEnabled = !skipSubResults && !mReadOnly;

			checkSkipResult.Enabled = !mReadOnly;
			checkSkipSubResult.Enabled = !mReadOnly;
			checkSkipBuiltin.Enabled = checkSkipBuiltinEnabled;
			checkSkipCustom.Enabled = checkSkipBuiltinEnabled;
			checkSkipAdditional.Enabled = checkSkipBuiltinEnabled;

			if (skipSubResults)
			{
				checkSkipBuiltin.Checked = true;
				checkSkipCustom.Checked = true;
				checkSkipAdditional.Checked = true;
			}
		}

		/// <summary>
		/// Rebuilds the mask from zero, so unknown bits in the incoming value are dropped; e.g. a
		/// UUT result with both visible boxes checked gives 0x3 even if hidden boxes are checked.
		/// </summary>
		private void CommitChanges()
		{
			int flags = 0;

			if (checkSkipResult.Checked)
				flags |= (int) ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipResult;

			if (checkSkipSubResult.Checked)
				flags |= (int) ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipSubResult;

			if (this.mResultType == DBOptions.DBOptionsResultTypes.DBOptionsResultType_Step)
			{
				if (checkSkipBuiltin.Checked)
					flags |= (int)ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipBuiltinProperty;

				if (checkSkipCustom.Checked)
					flags |= (int)ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipCustomProperty;

				if (checkSkipAdditional.Checked)
					flags |= (int) ETsDBOptionsTraverseOptions.tsDBOptionsTraverseOptions_SkipAdditionalProperty;
			}

			this.mLogValue = flags;
		}

		internal int Options
		{
			get {return mLogValue;}
		}

		private void checkSkipSubResult_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateEnabledStateControls();
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// CommitChanges runs before DialogResult is set, because setting it closes the modal
			// form and the caller then reads Options.
			CommitChanges();
			DialogResult = DialogResult.OK;
		}

		private void help_Click(object sender, System.EventArgs e)
		{
			this.DisplayHelpTopic();
		}

		private void DisplayHelpTopic()
		{
			this.mEngine.DisplayHelpTopic(2570,"","","","","");
		}

		private void TraverseOptionsForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			this.DisplayHelpTopic();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.logOptionsGroupbox = new System.Windows.Forms.GroupBox();
			this.checkSkipAdditional = new System.Windows.Forms.CheckBox();
			this.checkSkipCustom = new System.Windows.Forms.CheckBox();
			this.checkSkipBuiltin = new System.Windows.Forms.CheckBox();
			this.checkSkipSubResult = new System.Windows.Forms.CheckBox();
			this.checkSkipResult = new System.Windows.Forms.CheckBox();
			this.logLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.help = new System.Windows.Forms.Button();
			this.logOptionsGroupbox.SuspendLayout();
			this.SuspendLayout();
			// 
			// logOptionsGroupbox
			// 
			this.logOptionsGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.logOptionsGroupbox.Controls.Add(this.checkSkipAdditional);
			this.logOptionsGroupbox.Controls.Add(this.checkSkipCustom);
			this.logOptionsGroupbox.Controls.Add(this.checkSkipBuiltin);
			this.logOptionsGroupbox.Controls.Add(this.checkSkipSubResult);
			this.logOptionsGroupbox.Controls.Add(this.checkSkipResult);
			this.logOptionsGroupbox.Controls.Add(this.logLabel);
			this.logOptionsGroupbox.Location = new System.Drawing.Point(12, 12);
			this.logOptionsGroupbox.Name = "logOptionsGroupbox";
			this.logOptionsGroupbox.Size = new System.Drawing.Size(466, 155);
			this.logOptionsGroupbox.TabIndex = 0;
			this.logOptionsGroupbox.TabStop = false;
			this.logOptionsGroupbox.Text = "LOG_OPTIONS";
			// 
			// checkSkipAdditional
			// 
			this.checkSkipAdditional.AutoSize = true;
			this.checkSkipAdditional.Location = new System.Drawing.Point(30, 129);
			this.checkSkipAdditional.Name = "checkSkipAdditional";
			this.checkSkipAdditional.Size = new System.Drawing.Size(121, 17);
			this.checkSkipAdditional.TabIndex = 5;
			this.checkSkipAdditional.Text = "SKIP_ADDITIONAL";
			this.checkSkipAdditional.UseVisualStyleBackColor = true;
			// 
			// checkSkipCustom
			// 
			this.checkSkipCustom.AutoSize = true;
			this.checkSkipCustom.Location = new System.Drawing.Point(30, 106);
			this.checkSkipCustom.Name = "checkSkipCustom";
			this.checkSkipCustom.Size = new System.Drawing.Size(102, 17);
			this.checkSkipCustom.TabIndex = 4;
			this.checkSkipCustom.Text = "SKIP_CUSTOM";
			this.checkSkipCustom.UseVisualStyleBackColor = true;
			// 
			// checkSkipBuiltin
			// 
			this.checkSkipBuiltin.AutoSize = true;
			this.checkSkipBuiltin.Location = new System.Drawing.Point(30, 83);
			this.checkSkipBuiltin.Name = "checkSkipBuiltin";
			this.checkSkipBuiltin.Size = new System.Drawing.Size(98, 17);
			this.checkSkipBuiltin.TabIndex = 3;
			this.checkSkipBuiltin.Text = "SKIP_BUILTIN";
			this.checkSkipBuiltin.UseVisualStyleBackColor = true;
			// 
			// checkSkipSubResult
			// 
			this.checkSkipSubResult.AutoSize = true;
			this.checkSkipSubResult.Location = new System.Drawing.Point(9, 60);
			this.checkSkipSubResult.Name = "checkSkipSubResult";
			this.checkSkipSubResult.Size = new System.Drawing.Size(121, 17);
			this.checkSkipSubResult.TabIndex = 2;
			this.checkSkipSubResult.Text = "SKIP_SUBRESULT";
			this.checkSkipSubResult.UseVisualStyleBackColor = true;
			this.checkSkipSubResult.CheckedChanged += new System.EventHandler(this.checkSkipSubResult_CheckedChanged);
			// 
			// checkSkipResult
			// 
			this.checkSkipResult.AutoSize = true;
			this.checkSkipResult.Location = new System.Drawing.Point(9, 37);
			this.checkSkipResult.Name = "checkSkipResult";
			this.checkSkipResult.Size = new System.Drawing.Size(99, 17);
			this.checkSkipResult.TabIndex = 1;
			this.checkSkipResult.Text = "SKIP_RESULT";
			this.checkSkipResult.UseVisualStyleBackColor = true;
			// 
			// logLabel
			// 
			this.logLabel.AutoSize = true;
			this.logLabel.Location = new System.Drawing.Point(6, 16);
			this.logLabel.Name = "logLabel";
			this.logLabel.Size = new System.Drawing.Size(68, 13);
			this.logLabel.TabIndex = 0;
			this.logLabel.Text = "LOG_LABEL";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(322, 173);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(403, 173);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "CANCEL";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// help
			// 
			this.help.Location = new System.Drawing.Point(11, 173);
			this.help.Name = "help";
			this.help.Size = new System.Drawing.Size(75, 23);
			this.help.TabIndex = 3;
			this.help.Text = "HELP";
			this.help.UseVisualStyleBackColor = true;
			this.help.Click += new System.EventHandler(this.help_Click);
			// 
			// TraverseOptionsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(486, 201);
			this.Controls.Add(this.help);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.logOptionsGroupbox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TraverseOptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TRAVERSE_OPTIONS";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TraverseOptionsForm_HelpRequested);
			this.logOptionsGroupbox.ResumeLayout(false);
			this.logOptionsGroupbox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
