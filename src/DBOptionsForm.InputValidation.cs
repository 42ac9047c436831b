/*
 * Handles the database options dialog's interactive events: switching tabs, hover tooltips, and
 * validation that writes edited names and settings back into the schema, statement or column held
 * in mSelectedNodeContext. Name edits follow one pattern: empty text restores the stored name,
 * statement and column names have their white space collapsed, mDBDialogDataUtility supplies a
 * unique name, a warning is shown if that name differs, and then both the data object and its tree
 * node are updated. Opening the Schemas tab first pushes the logging option controls into the
 * options, builds the schema nodes once, and validates the selected statement or column again. The
 * on-the-fly and transaction-processing checkboxes exclude each other, and a flag swallows the
 * change events the handler raises itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using NationalInstruments.TestStand.Interop.UI;
using NationalInstruments.TestStand.Interop.API;

namespace TSDBOptions
{
    /// <summary>
    /// Summary description for DBOptionsForm.
    /// </summary>
    internal partial class DBOptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs before the new page is shown. e.Cancel is never set here, so the tab switch always
        /// goes ahead even when validation reports problems.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Edits made on the Logging Options page are pushed into the logging options before
            // the Schemas page shows them. The statement or column controls are validated again
            // because their rules can depend on those options.
            if (e.TabPageIndex == (int)DBOptionsTab.DBOptionsTab_Schema)
            {
                UpdateLoggingOptionsFromControls();
                AddSchemaNodesIfNotadded();

                if (mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Statement && mSelectedNodeContext.mSelectedStatement != null)
                {
                    ValidateSelectedStatementControls();
                }
                else if (mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Column && mSelectedNodeContext.mSelectedColumn != null)
                {
                    ValidateSelectedColumnControls();
                }
            }
        }

        private void AddSchemaNodesIfNotadded()
        {
            // Added the schema nodes only when going to Logging tab page (and not every time the tab page is clicked).
            if (!mSchemaNodesAdded)
            {
                // Check if any schema names are non-unique, display an information message.
                if (!string.IsNullOrEmpty(mWarningMessageForUniquifiedSchemas))
                {
                    DBOptionsUtility.ShowErrorMessageBox(mEngine, mWarningMessageForUniquifiedSchemas, null, MessageBoxIcon.Exclamation, "", MessageBoxButtons.OK);
                }

                AddSchemaNodes();
                // The flag is set only after the nodes are built, so the uniquified-schema warning
                // and the node build happen on the first visit to the Schemas page and are skipped
                // on every later visit.
                mSchemaNodesAdded = true;
            }
        }

        /// <summary>
        /// Shows the full text only when it is clipped. For example, text measuring 180 pixels in a
        /// 120-pixel control gets a tooltip, while 100-pixel text in the same control does not.
        /// </summary>
        private void ShowTooltip(Control control)
        {
            if (TextRenderer.MeasureText(control.Text, control.Font).Width > control.Width)
            {
                tooltip.Show(control.Text, control);
            }
        }

        private void columnPrimaryKeyCmdText_MouseHover(object sender, EventArgs e)
        {
            ShowTooltip(columnPrimaryKeyCmdText);
        }

        private void statementTypesToLog_MouseHover(object sender, EventArgs e)
        {
            ShowTooltip(statementTypesToLog);
        }

        private void statementExpectedProperties_MouseHover(object sender, EventArgs e)
        {
            ShowTooltip(statementExpectedProperties);
        }

        private void columnExpectedProperties_MouseHover(object sender, EventArgs e)
        {
            ShowTooltip(columnExpectedProperties);
        }

        private void foreignKeyStatementCombobox_MouseHover(object sender, EventArgs e)
        {
            ShowTooltip(foreignKeyStatementCombobox);
        }

        /// <summary>
        /// Raised when the user asks for help, for example by pressing F1, while the dialog has
        /// focus.
        /// </summary>
        private void DBOptionsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            DisplayHelpTopic();
        }

        /// <summary>
        /// The CancelEventArgs is not passed on, so invalid text only marks the control through its
        /// error provider and focus can still leave it. The two expected-properties handlers below
        /// share one error provider.
        /// </summary>
        private void statementTypesToLog_Validating(object sender, CancelEventArgs e)
        {
            ValidateInputStringAndSetErrorProvider(statementTypesToLog.Text, statementTypesToLogErrorProvider, statementTypesToLog);
        }

        private void statementExpectedProperties_Validating(object sender, CancelEventArgs e)
        {
            ValidateInputStringAndSetErrorProvider(statementExpectedProperties.Text, expectedPropertiesErrorProvider, statementExpectedProperties);
        }

        private void columnExpectedProperties_Validating(object sender, CancelEventArgs e)
        {
            ValidateInputStringAndSetErrorProvider(columnExpectedProperties.Text, expectedPropertiesErrorProvider, columnExpectedProperties);
        }

        private void schemaName_Validating(object sender, CancelEventArgs e)
        {
            // With no schema selected this handler does nothing, so text typed into the box is not
            // stored anywhere.
            if (mSelectedNodeContext.mSelectedSchema != null)
            {
                if (string.IsNullOrEmpty(schemaName.Text))
                {
                    // localization instruction :
                    // This error message means that the user left the schema name blank .
                    // It has standard parameter {0} which would be translated to TEXT::SCHEMA (LOCALIZE::Schema) 
                    // which means this schema came from the schema tag.
                    string resourceName = DBOptionsUtility.Translate(mEngine, SCHEMA_TAG);
                    DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, EMPTY_NAME_ERROR, resourceName), null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
                    // Restores the stored name and leaves the schema object unchanged, so a blank
                    // name never reaches the data.
                    schemaName.Text = mSelectedNodeContext.mSelectedSchema.mName;
                }
                else
                {
                    string newSchemaName = mDBDialogDataUtility.GetUniqueSchemaName(schemaName.Text, mSelectedNodeContext.mSelectedSchema);
                    if (newSchemaName != schemaName.Text)
                    {
                        // localization instruction :
                        // This message means that the user entered a non unqiue name of schema 
                        // It has standard parameter {0} which would be translated to TEXT::SCHEMA (LOCALIZE::Schema) 
                        // , {1} which is the user entered name of schema and {2} is the new unique schema name which is automatically generated there
                        string resourceName = DBOptionsUtility.Translate(mEngine, SCHEMA_TAG);
                        DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, UNIQUE_NAME_WARNING, resourceName, schemaName.Text, newSchemaName), null, MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
                        schemaName.Text = newSchemaName;
                    }

                    DBOptionsLogging oDBOptionsLogging = mDBDialogDataUtility.GetDBOptionsLogging();
                    // The comparison uses the schema's old name, which is still in mName because
                    // the rename happens further down. If this schema is the one checked for
                    // logging, renaming "A" to "B" also changes mDatabaseSchema to "B" and updates
                    // the checked-schema label.
                    if (oDBOptionsLogging.mDatabaseSchema == mSelectedNodeContext.mSelectedSchema.mName)
                    {
                        oDBOptionsLogging.mDatabaseSchema = newSchemaName;
                        mCheckedSchemaLabel.Text = mCheckedSchemaLocalizedString + newSchemaName;
                    }
                    // The data object and its tree node are both renamed, so the tree matches the
                    // stored name.
                    mSelectedNodeContext.mSelectedSchema.mName = newSchemaName;
                    mSelectedNodeContext.mSelectedSchemaNode.Text = newSchemaName;
                }
            }
        }

        private void statementLockTypeCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mSelectedNodeContext.mSelectedStatement != null)
            {
                // The lock type is stored as soon as the selection changes. The read-only warning
                // is then recomputed against the new value.
                mSelectedNodeContext.mSelectedStatement.mLockType = ComboboxUtility.GetComboBoxItemData(statementLockTypeCombobox);
                CheckReadOnlyLockTypeForRecordsetAndSetErrorProvider();
            }
        }

        /// <summary>
        /// Sets or clears the warning marker on the lock type combobox. The marker is cleared
        /// whenever the read-only condition no longer holds, so a stale warning does not stay after
        /// the user changes the lock type.
        /// </summary>
        private void CheckReadOnlyLockTypeForRecordsetAndSetErrorProvider()
        {
            if (ReadOnlyLockTypeForRecordset(mSelectedNodeContext.mSelectedSchema, mSelectedNodeContext.mSelectedStatement))
            {
                SetErrorProvider(readOnlyErrorProvider, DBOptionsUtility.Translate(mEngine, ON_FLY_READONLY_LOCKTYPE_WARNING_ERRORPROVIDER, mSelectedNodeContext.mSelectedStatement.mName), statementLockTypeCombobox);
            }
            else
            {
                readOnlyErrorProvider.Clear();
            }
        }

        private void statementTextbox_Validating(object sender, CancelEventArgs e)
        {
            if (mSelectedNodeContext.mSelectedStatement != null)
            {
                // An empty name shows an error and puts back the stored statement name. Nothing
                // else changes.
                if (string.IsNullOrEmpty(statementTextbox.Text))
                {
                    string resourceName = DBOptionsUtility.Translate(mEngine, STATEMENT_TAG);
                    string message = DBOptionsUtility.Translate(mEngine, EMPTY_NAME_ERROR, resourceName);
                    DBOptionsUtility.ShowErrorMessageBox(mEngine, message, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
                    statementTextbox.Text = mSelectedNodeContext.mSelectedStatement.mName;
                }
                else
                {
                    // Collapse runs of white space into a single space
                    statementTextbox.Text = Regex.Replace(statementTextbox.Text, @"\s+", " ");
                    // Uniqueness is checked after the white space is collapsed, so names that
                    // differ only in spacing are compared in their collapsed form. For example,
                    // "Step   Result" becomes "Step Result" first.
                    string newStatementName = mDBDialogDataUtility.GetUniqueStatementName(statementTextbox.Text, mSelectedNodeContext.mSelectedSchema, mSelectedNodeContext.mSelectedStatement);
                    if (newStatementName != statementTextbox.Text)
                    {
                        string resourceName = DBOptionsUtility.Translate(mEngine, STATEMENT_TAG);
                        string message = DBOptionsUtility.Translate(mEngine, UNIQUE_NAME_WARNING, resourceName, statementTextbox.Text, newStatementName);
                        DBOptionsUtility.ShowErrorMessageBox(mEngine, message, null, MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
                        statementTextbox.Text = newStatementName;
                    }

                    //Update Foreign Key dependency  with updated Statement name,
                    // if any Foreign Key is pointing to Statement
                    UpdateForeignKeyDependencyName(newStatementName);

                    mSelectedNodeContext.mSelectedStatement.mName = newStatementName;
                    mSelectedNodeContext.mSelectedStatementNode.Text = newStatementName;
                }
            }
        }

        private void columnName_Validating(object sender, CancelEventArgs e)
        {
            if (mSelectedNodeContext.mSelectedColumn != null)
            {
                if (string.IsNullOrEmpty(columnName.Text))
                {
                    string resourceName = DBOptionsUtility.Translate(mEngine, COLUMN_TAG);
                    DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, EMPTY_NAME_ERROR, resourceName), null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
                    columnName.Text = mSelectedNodeContext.mSelectedColumn.mName;
                }
                else
                {
                    // Collapse runs of white space into a single space
                    columnName.Text = Regex.Replace(columnName.Text, @"\s+", " ");
                    // The column name is checked for uniqueness within the selected statement.
                    // Unlike a statement rename, no foreign key update follows.
                    string newColumnName = mDBDialogDataUtility.GetUniqueColumnName(columnName.Text, mSelectedNodeContext.mSelectedStatement, mSelectedNodeContext.mSelectedColumn);
                    if (newColumnName != columnName.Text)
                    {
                        string resourceName = DBOptionsUtility.Translate(mEngine, COLUMN_TAG);
                        DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, UNIQUE_NAME_WARNING, resourceName, columnName.Text, newColumnName), null, MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
                        columnName.Text = newColumnName;
                    }

                    mSelectedNodeContext.mSelectedColumn.mName = columnName.Text;
                    mSelectedNodeContext.mSelectedColumnNode.Text = columnName.Text;
                }
            }
        }

        private void foreignKeyStatementCombobox_Validating(object sender, CancelEventArgs e)
        {
            foreignKeyStatementNameValidatioon();
        }

        /// <summary>
        /// Called both when the combobox is validated and when its selection changes, so typing a
        /// name and picking one from the list both reach the column. The raw combobox text is
        /// stored first, and the two calls that follow then work on that stored value.
        /// </summary>
        private void foreignKeyStatementNameValidatioon()
        {
            if (mSelectedNodeContext.mSelectedColumn != null)
            {
                mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName = foreignKeyStatementCombobox.Text;
                RemoveParentEntryFromForeignKeyName();
                CheckForeignKeyDependencyFromColumn();
            }
        }

        private void columnFormatCombobox_TextChanged(object sender, EventArgs e)
        {
            if (mSelectedNodeContext.mSelectedColumn != null)
            {
                // The format is stored on every text change, without any validation, so the column
                // always holds exactly what the combobox shows.
                mSelectedNodeContext.mSelectedColumn.mFormat = columnFormatCombobox.Text;
            }
        }

        private void mCheckedSchemaLabel_MouseHover(object sender, EventArgs e)
        {
            // Unlike ShowTooltip, this shows the label text on every hover, even when the text is
            // not clipped.
            tooltip.Show(mCheckedSchemaLabel.Text, mCheckedSchemaLabel);
        }

        private void foreignKeyStatementCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreignKeyStatementNameValidatioon();
        }

        private void DBOptionsForm_Shown(object sender, EventArgs e)
        {
            // Shown fires once the dialog is on screen, so an error recorded during loading is
            // displayed over the visible form instead of before it appears.
            if (!string.IsNullOrEmpty(mFormLoadError))
            {
                DBOptionsUtility.ShowErrorMessageBox(mEngine, mFormLoadError, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
            }
        }

        private void columnDirectionCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int columnDirection = ComboboxUtility.GetComboBoxItemData(columnDirectionCombobox);
            bool directionIsInput = (columnDirection == (Int32)DBOptions.DBOptionsColumnDirections.DBOptionsColumnDirection_Input);

            // The direction is written to the column before the label and enabled state are
            // updated from it.
            mSelectedNodeContext.mSelectedColumn.mColumnDirection = columnDirection;

            // Update the labels for Column.
            if (!directionIsInput)
            {
                columnExpressionLabel.Text = DBOptionsUtility.Translate(mEngine, VALUE);
            }
            else
            {
                columnExpressionLabel.Text = DBOptionsUtility.Translate(mEngine, EXPRESSION);
            }

            // The second argument also requires mAllowEditing. A schema that does not allow
            // editing therefore gets false there, even when the expression control could otherwise
            // be enabled.
            bool enbaleColumnValueExpressionControl = CanEnableColumnValueExpressionControl();
            // Set enable/disable.
            UpdateEnabledStateOfColumnExpression(enbaleColumnValueExpressionControl, mSelectedNodeContext.mSelectedSchema.mAllowEditing && enbaleColumnValueExpressionControl);
        }

        private void onTheFlyCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // A cleared flag means this event came from the handler's own change to Checked. The
            // event is swallowed, and the flag is set again so the next user click is handled
            // normally.
            if (!mOtfEventHandle)
            {
                mOtfEventHandle = true;
                return;
            }
            if (onTheFlyCheckbox.Checked)
            {
                if (useTransactionProcessingCheckbox.Checked)
                {
                    // The flag is cleared before unchecking, so the event raised by the next line
                    // returns at once. Without this, that event would reach the branch that
                    // enables the transaction checkbox.
                    mOtfEventHandle = false;
                    onTheFlyCheckbox.Checked = false;
                    object inputValue = null;
                    string message = mEngine.GetResourceString("DATABASEOPTIONS", OTF_TRANSACTION_PROCESSING_CONFLICT, null, out inputValue);
                    // Yes turns transaction processing off, disables that checkbox, and checks
                    // on-the-fly again without re-entering this logic. No leaves on-the-fly
                    // unchecked and transaction processing unchanged.
                    if (DBOptionsUtility.ShowErrorMessageBox(mEngine, message, null, MessageBoxIcon.Question, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        useTransactionProcessingCheckbox.Checked = false;
                        useTransactionProcessingCheckbox.Enabled = false;
                        mOtfEventHandle = false;
                        onTheFlyCheckbox.Checked = true;
                    }
                }
                else
                {
                    // While on-the-fly is checked, the transaction checkbox stays disabled.
                    // Unchecking on-the-fly enables it again.
                    useTransactionProcessingCheckbox.Enabled = false;
                }
            }
            else
            {
                useTransactionProcessingCheckbox.Enabled = true;
            }
        }

        /// <summary>
        /// Exposes mIsErrorDialogDisplayed for reading and writing from inside the assembly. No
        /// logic runs beyond storing and returning the field.
        /// </summary>
        internal bool IsErrorDialogDisplayed
        {
            set { mIsErrorDialogDisplayed = value; }
            get { return mIsErrorDialogDisplayed; }
        }

        /// <summary>
        /// Disposes the designer component container only when disposing is true, then passes the
        /// call to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
