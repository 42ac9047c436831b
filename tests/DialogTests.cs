/*
 * xUnit tests that drive the database options dialog through a DialogHost. Each test opens the
 * dialog in a using block, changes controls, selects schema tree nodes by index path, and presses
 * keys or buttons. It then asserts on control state, on the texts recorded in host.Messages, or on
 * what DBOptions reads back from host.Folder. Nested dialogs are answered by a callback assigned
 * to host.OnDialog before the button that opens them is clicked. Validation, popup and cell-click
 * handling is triggered by raising the handler by name through DialogHost.Raise.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Interop.UI.Ax;
using Xunit;

namespace TSDBOptions.Tests
{
    public class DialogTests
    {
        [Fact]
        public void SelectingAStatementFillsTheStatementPanel()
        {
            using (DialogHost host = new DialogHost())
            {
                // Path (1, 1) is the second statement of the second schema, Generic Insert (NI).
                // Selecting it shows the statement group box and fills in the name, command, type
                // and apply-to scope from that statement.
                host.Select(1, 1);

                Assert.True(host.Get<CustomGroupBox>("statementGroupbox").Visible);
                Assert.Equal("STEP_RESULT", host.Get<TextBox>("statementTextbox").Text);
                // The command is compared with its surrounding double quotes, because the
                // expression edit holds it as a string literal.
                Assert.Equal("\"INSERT INTO STEP_RESULT (ID, UUT_RESULT, STEP_NAME, STATUS) VALUES (?, ?, ?, ?)\"", host.Get<AxExpressionEdit>("statementCmdTextExpressionEdit").Text);
                Assert.Equal("Command", host.Get<ComboBox>("statementTypeComboBox").Text);
                Assert.Equal("Step Result", host.Get<ComboBox>("statementApplyToCombobox").Text);
            }
        }
    
        /// <summary>
        /// Flattens one level of tree nodes into their display texts, in order, so a whole level
        /// can be compared with an expected array. The array includes the trailing right-click
        /// placeholder node.
        /// </summary>
        private static string[] NodeTexts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
        }

        [Fact]
        public void OpeningWithoutAnOptionsFileShowsTheDefaults()
        {
            using (DialogHost host = new DialogHost())
            {
                // With no options file in the new folder, the dialog loads defaults: execution
                // times on, logging enabled, the default DBMS, filter True, two default schemas
                // plus the placeholder, and the first schema checked as the logged one.
                Assert.True(host.Get<CheckBox>("includeExecTimeCheckbox").Checked);
                Assert.False(host.Get<CheckBox>("disableDBLoggingCheckbox").Checked);
                Assert.Equal("MySQL", host.Get<ComboBox>("dbmsComboBox").Text);
                Assert.Equal("True", host.Get<AxExpressionEdit>("resultFilteringExprEdit").Text);
                CustomTreeView tree = host.Get<CustomTreeView>("treeView");
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                Assert.True(tree.Nodes[0].Checked);
                Assert.Equal("Logged schema: Generic Recordset (NI)", host.Get<Label>("mCheckedSchemaLabel").Text);
            }
        }

        [Fact]
        public void OkWritesTheEditedLoggingOptions()
        {
            using (DialogHost host = new DialogHost())
            {
                // These edits turn on both on-the-fly logging and transaction processing. OK keeps
                // the first, switches the second off with exactly one message, and the saved file
                // then holds that result.
                host.Get<CheckBox>("includeTestLimitsCheckbox").Checked = false;
                host.Get<CheckBox>("useTransactionProcessingCheckbox").Checked = true;
                host.Get<CheckBox>("onTheFlyCheckbox").Checked = true;
                host.Get<ComboBox>("dbmsComboBox").Text = "Oracle";
                host.Get<AxExpressionEdit>("connectionStringExprEdit").Text = "\"Server=127.0.0.1;Database=results\"";
                // Checking node 1 makes Generic Insert (NI) the logged schema, which shows up
                // below as DatabaseSchema.Name.
                host.Select(1).Checked = true;
                host.Get<Button>("okButton").PerformClick();

                Assert.Equal(DialogResult.OK, host.Form.DialogResult);
                Assert.Equal("On-the-fly logging does not use transaction processing, so that option is turned off.", Assert.Single(host.Messages));
                // Reads the file that OK wrote into host.Folder back into a fresh container.
                PropertyObject options = host.Engine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "DatabaseOptions", 0);
                DBOptions.ReadDatabaseOptions(host.Engine, options, host.Folder);
                Assert.False(options.GetValBoolean("IncludeLimits", 0));
                Assert.True(options.GetValBoolean("UseOnTheFlyLogging", 0));
                Assert.False(options.GetValBoolean("UseTransactionProcessing", 0));
                Assert.Equal("Oracle", options.GetValString("DatabaseManagementSystem", 0));
                Assert.Equal("\"Server=127.0.0.1;Database=results\"", options.GetValString("ConnectionString", 0));
                Assert.Equal("Generic Insert (NI)", options.GetValString("DatabaseSchema.Name", 0));
                // ChangeCount is 1 after one OK on a folder that had no options file.
                Assert.Equal(1, options.GetValNumber("ChangeCount", 0));
            }
        }

        [Fact]
        public void SchemaTreeEditsWithShortcutsButtonsAndTheContextMenu()
        {
            using (DialogHost host = new DialogHost())
            {
                CustomTreeView tree = host.Get<CustomTreeView>("treeView");
                // Copying node 0 and pasting adds the copy at index 2, just above the placeholder,
                // and selects it. The copy is named Generic Recordset, without the (NI) suffix,
                // which is why an empty name falls back to that text.
                host.Select(0);
                host.Key(Keys.Control | Keys.C);
                host.Key(Keys.Control | Keys.V);
                host.Get<TextBox>("schemaName").Text = "";
                // An empty name is refused with one message, and the text goes back to the
                // selected copy's name.
                DialogHost.Raise(host.Get<TextBox>("schemaName"), "OnValidating", new CancelEventArgs());
                Assert.Equal("The Schema name can't be empty.", Assert.Single(host.Messages));
                Assert.Equal("Generic Recordset", host.Get<TextBox>("schemaName").Text);
                host.Get<TextBox>("schemaName").Text = "Results";
                DialogHost.Raise(host.Get<TextBox>("schemaName"), "OnValidating", new CancelEventArgs());
                // Renaming the copy leaves the logged-schema label alone, since the checked schema
                // is still node 0.
                Assert.Equal("Logged schema: Generic Recordset (NI)", host.Get<Label>("mCheckedSchemaLabel").Text);
                // Path (2, 1, 4) is the column placeholder of the copy's second statement. Ctrl+N
                // inserts New_Column before it, after STATUS, and the up button then moves it
                // above STATUS, giving the order checked below.
                host.Select(2, 1, 4);
                host.Key(Keys.Control | Keys.N);
                host.Get<Button>("upButton").PerformClick();
                host.Select(2, 2);
                // On the statement placeholder (2, 2), Ctrl+N adds New_Statement at the end of the
                // statement list.
                host.Key(Keys.Control | Keys.N);
                Assert.Equal(new[] { "ID", "UUT_RESULT", "STEP_NAME", "New_Column", "STATUS", "<Right Click To Insert Column>" }, NodeTexts(tree.Nodes[2].Nodes[1].Nodes));
                Assert.Equal(new[] { "UUT_RESULT", "STEP_RESULT", "New_Statement", "<Right Click To Insert Statement>" }, NodeTexts(tree.Nodes[2].Nodes));

                host.Select(1);
                // Cutting a default schema is refused with a message, and the tree keeps both
                // defaults.
                host.Key(Keys.Control | Keys.X);
                Assert.StartsWith("Editing is not allowed", host.Messages.Last());
                host.Select(2);
                // Moving Results up puts it between the two default schemas; the cut and paste
                // that follow show where paste puts it back.
                host.Get<Button>("upButton").PerformClick();
                Assert.Equal(new[] { "Generic Recordset (NI)", "Results", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                host.Select(1);
                // The context menu sets its item states on popup, so OnPopup is raised before
                // checking that Cut is enabled for the user schema.
                DialogHost.Raise(host.Get<ContextMenu>("contextMenu"), "OnPopup", System.EventArgs.Empty);
                Assert.True(host.Get<MenuItem>("cutMenuItem").Enabled);
                host.Get<MenuItem>("cutMenuItem").PerformClick();
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                host.Select(0);
                // Pasting with node 0 selected does not put the schema back at index 0. The data
                // list below shows Results after both defaults, the same slot the first paste
                // used.
                host.Key(Keys.Control | Keys.V);
                DBOptionsSchemas schemas = host.Get<DBDialogDataUtility>("mDBDialogDataUtility").GetDBOptionsSchemas();
                // The data list has no placeholder, and the column added earlier survived the cut
                // and paste at statement 1, column 3.
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "Results" }, schemas.Cast<DBOptionsSchema>().Select(schema => schema.mName));
                Assert.Equal("New_Column", schemas.Item(2).Item(1).Item(3).mName);

                host.Select(2);
                host.Key(Keys.Delete);
                // Delete asks for confirmation naming the schema. Here the deletion goes ahead, so
                // both the tree and the data lose it.
                Assert.Equal("Delete the Schema 'Results'?", host.Messages.Last());
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                // schemas was fetched before the delete and now counts 2, so GetDBOptionsSchemas
                // hands out the live collection, not a snapshot.
                Assert.Equal(2, schemas.Count);

                CustomTreeNode clone = (CustomTreeNode)host.Select(0).Clone();
                Assert.Equal("Generic Recordset (NI)", clone.Text);
                // A clone of a schema node keeps its text and has childrenAdded set.
                Assert.True(clone.childrenAdded);
            }
        }
    
        [Fact]
        public void ColumnControlsFollowTheTypeKeyAndStatementRules()
        {
            using (DialogHost host = new DialogHost())
            {
                // AllowEditing(0) unlocks the first default schema and shows one warning. No later
                // step may add another message, which the final Assert.Single checks.
                host.AllowEditing(0);
                Assert.Equal("Editing a default schema changes the schema that the reload restores.", Assert.Single(host.Messages));
                host.Select(0, 1, 2);
                ComboBox type = host.Get<ComboBox>("columnTypeCombobox");
                // Size is enabled only for column types 4, 6, 8 and 9, and format only for 6 and
                // 7. The type is then left at 4 for the rest of the test.
                for (int columnType = 0; columnType <= 11; columnType++)
                {
                    ComboboxUtility.SetComboBoxUsingItemData(type, columnType);
                    Assert.Equal(new[] { 4, 6, 8, 9 }.Contains(columnType), host.Get<ComboBox>("columnSizeCombobox").Enabled);
                    Assert.Equal(columnType == 6 || columnType == 7, host.Get<ComboBox>("columnFormatCombobox").Enabled);
                }
                ComboboxUtility.SetComboBoxUsingItemData(type, 4);

                host.Select(0, 1, 0);
                // Column 0's primary key is cleared before column 2's is set. Once set, column 2's
                // key type starts at item data 0.
                host.Get<CheckBox>("primaryKeyCheckBox").Checked = false;
                host.Select(0, 1, 2);
                host.Get<CheckBox>("primaryKeyCheckBox").Checked = true;
                ComboBox keyType = host.Get<ComboBox>("columnPrimaryKeyTypeCombobox");
                Assert.Equal(0, ComboboxUtility.GetComboBoxItemData(keyType));
                // The key command text box is enabled only for key types 2 to 4.
                for (int key = 0; key <= 5; key++)
                {
                    ComboboxUtility.SetComboBoxUsingItemData(keyType, key);
                    Assert.Equal(key >= 2 && key <= 4, host.Get<TextBox>("columnPrimaryKeyCmdText").Enabled);
                }

                host.Select(0, 1);
                // Statement type 2 enables the direction of column 3. Switching back to type 1
                // disables it and resets it to Input, even though it was set to 3.
                ComboboxUtility.SetComboBoxUsingItemData(host.Get<ComboBox>("statementTypeComboBox"), 2);
                host.Select(0, 1, 3);
                Assert.True(host.Get<ComboBox>("columnDirectionCombobox").Enabled);
                ComboboxUtility.SetComboBoxUsingItemData(host.Get<ComboBox>("columnDirectionCombobox"), 3);
                host.Select(0, 1);
                ComboboxUtility.SetComboBoxUsingItemData(host.Get<ComboBox>("statementTypeComboBox"), 1);
                host.Select(0, 1, 3);
                Assert.False(host.Get<ComboBox>("columnDirectionCombobox").Enabled);
                Assert.Equal("Input", host.Get<ComboBox>("columnDirectionCombobox").Text);
                Assert.Single(host.Messages);
            }
        }

        [Fact]
        public void ColumnSizeOfZeroOrTextFallsBackWithAWarning()
        {
            using (DialogHost host = new DialogHost())
            {
                host.AllowEditing(0);
                host.Select(0, 1, 2);
                ComboBox size = host.Get<ComboBox>("columnSizeCombobox");
                // A size of 0 is replaced by the default 255, with a message.
                size.Text = "0";
                DialogHost.Raise(size, "OnValidating", new CancelEventArgs());
                Assert.Equal("255", size.Text);
                // A size that is not a number gets the second message. 100 is then accepted
                // without a message and stored in the column's mSize.
                size.Text = "x";
                DialogHost.Raise(size, "OnValidating", new CancelEventArgs());
                size.Text = "100";
                DialogHost.Raise(size, "OnValidating", new CancelEventArgs());

                // Skip(1) drops the warning that AllowEditing(0) shows.
                Assert.Equal(new[] { "The size must be greater than 0, so the default size is used.", "The size is not a number, so the default size is used." }, host.Messages.Skip(1));
                Assert.Equal(100, host.Get<DBDialogDataUtility>("mDBDialogDataUtility").GetSchemaItem(0).Item(1).Item(2).mSize);
            }
        }

        [Fact]
        public void WarningMarkersShowOnTheControlsTheyConcern()
        {
            using (DialogHost host = new DialogHost())
            {
                // The DBMS is changed on tab 0 before moving to tab 1, where the column type check
                // reads it. There, binary type 6 puts a warning on the type combo box.
                host.Get<TabControl>("tabControl1").SelectedIndex = 0;
                host.Get<ComboBox>("dbmsComboBox").Text = "Oracle";
                host.Get<TabControl>("tabControl1").SelectedIndex = 1;
                host.AllowEditing(0);
                host.Select(0, 1, 2);
                ComboBox type = host.Get<ComboBox>("columnTypeCombobox");
                ComboboxUtility.SetComboBoxUsingItemData(type, 6);
                Assert.StartsWith("Binary data to Oracle", host.Get<ErrorProvider>("binaryDataErrorProvider").GetError(type));

                host.Select(0, 1);
                TextBox expected = host.Get<TextBox>("statementExpectedProperties");
                expected.Text = "Logging.UUT,";
                DialogHost.Raise(expected, "OnValidating", new CancelEventArgs());
                // A trailing comma marks the expected-properties box with an error. A valid list
                // clears the error to an empty string.
                Assert.Equal("Enter a comma-separated list of names.", host.Get<ErrorProvider>("expectedPropertiesErrorProvider").GetError(expected));
                expected.Text = "Logging.UUT";
                DialogHost.Raise(expected, "OnValidating", new CancelEventArgs());
                Assert.Equal("", host.Get<ErrorProvider>("expectedPropertiesErrorProvider").GetError(expected));
            }
        }
    
        [Fact]
        public void PickersAndTraverseOptionsSetTheStatementFields()
        {
            using (DialogHost host = new DialogHost())
            {
                host.AllowEditing(0);
                host.Select(0, 1);
                // The callback gets the picker form, checks its four type nodes, and accepts two
                // of them with OK.
                host.OnDialog = form =>
                {
                    TreeViewDialog picker = (TreeViewDialog)form;
                    CustomTreeView types = DialogHost.Field<CustomTreeView>(picker, "treeView1");
                    Assert.Equal(new[] { "PassFail", "NumericLimit", "StringValue", "Action" }, NodeTexts(types.Nodes));
                    picker.SetCheckedNodes("NumericLimit, StringValue");
                    picker.DialogResult = DialogResult.OK;
                };
                host.Get<Button>("typesToLogButton").PerformClick();
                // The chosen types come back joined with a bare comma, although they were passed
                // in with a comma and a space.
                Assert.Equal("NumericLimit,StringValue", host.Get<TextBox>("statementTypesToLog").Text);

                host.OnDialog = form =>
                {
                    TreeViewDialog picker = (TreeViewDialog)form;
                    // The picker opens with the box's current names checked. After one more name
                    // is picked, the box holds both names in order.
                    Assert.Equal("Logging.UUT.Status", picker.CheckedNodes);
                    picker.SetCheckedNodes("Logging.StepResult.TS.StepName");
                    picker.DialogResult = DialogResult.OK;
                };
                host.Get<TextBox>("statementExpectedProperties").Text = "Logging.UUT.Status";
                host.Get<Button>("expectedPropertiesButton").PerformClick();
                Assert.Equal("Logging.UUT.Status,Logging.StepResult.TS.StepName", host.Get<TextBox>("statementExpectedProperties").Text);

                host.OnDialog = form =>
                {
                    // The traversal options dialog is closed with its own OK button, not by
                    // setting DialogResult.
                    DialogHost.Field<CheckBox>(form, "checkSkipSubResult").Checked = true;
                    DialogHost.Field<Button>(form, "okButton").PerformClick();
                };
                host.Get<Button>("traversingOptionbutton").PerformClick();
                // The statement data is read after moving off the statement node. mLogOptions is
                // checked as a whole value, and the two lists come back split into arrays.
                host.Select(0);
                DBOptionsStatement statement = host.Get<DBDialogDataUtility>("mDBDialogDataUtility").GetSchemaItem(0).Item(1);
                Assert.Equal(0x1E, statement.mLogOptions);
                Assert.Equal(new[] { "NumericLimit", "StringValue" }, statement.mTypesToLog);
                Assert.Equal(new[] { "Logging.UUT.Status", "Logging.StepResult.TS.StepName" }, statement.mExpectedProperties);
            }
        }

        [Fact]
        public void ApplyListsErrorsThatLeadToTheControlAndDoneSaves()
        {
            using (DialogHost host = new DialogHost())
            {
                // An empty callback answers any nested dialog opened during this test without
                // touching it.
                host.OnDialog = form => { };
                host.Get<AxExpressionEdit>("connectionStringExprEdit").Text = "\"Server=127.0.0.1\"";
                host.AllowEditing(0);
                host.Select(0, 0);
                AxExpressionEdit precondition = host.Get<AxExpressionEdit>("statementPreconditionExprEdit");
                precondition.Text = "Step.Result ==";
                // A broken precondition in schema 0's first statement gives an error list with
                // only the schema tab.
                host.Get<Button>("apply").PerformClick();

                // The list keeps only the tabs that have rows and shows the selected one, also when
                // the page that held the focus goes.
                ErrorDisplayDialog errors = Application.OpenForms.OfType<ErrorDisplayDialog>().Single();
                TabControl tabs = DialogHost.Field<TabControl>(errors, "tabControl1");
                TabPage loggingPage = DialogHost.Field<TabPage>(errors, "mLoggingTabPage");
                TabPage schemaPage = DialogHost.Field<TabPage>(errors, "mSchemaTabPage");
                DataGridView grid = DialogHost.Field<DataGridView>(errors, "mLoggingDataGridView");
                DataGridView schemaGrid = DialogHost.Field<DataGridView>(errors, "mSchemaDataGridView");
                Action<TabPage> listsOnly = page =>
                {
                    Assert.Equal(new[] { page }, tabs.TabPages.Cast<TabPage>());
                    Assert.True(page.Visible);
                };
                listsOnly(schemaPage);
                // Focus is put in the schema grid, so the next Apply removes the page that holds
                // it.
                schemaGrid.Focus();
                precondition.Text = "True";
                host.Get<Button>("apply").PerformClick();
                listsOnly(loggingPage);
                Assert.Equal(1, grid.Rows.Count);

                precondition.Text = "Step.Result ==";
                AxExpressionEdit filter = host.Get<AxExpressionEdit>("resultFilteringExprEdit");
                filter.Text = "Logging.UUT.Status ==";
                // With both the precondition and the filter broken, the logging grid has one row
                // naming the filter. Column 2 holds the field name and column 3 the syntax error.
                host.Get<Button>("apply").PerformClick();
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("Result Filtering Expression", grid.Rows[0].Cells[2].Value);
                Assert.StartsWith("Expression syntax error", (string)grid.Rows[0].Cells[3].Value);
                // While errors remain, Apply writes no options file.
                Assert.False(File.Exists(Path.Combine(host.Folder, "DatabaseOptions.ini")));

                // Clicking column 4 of a logging row switches the main dialog to tab 0; column 6
                // of a schema row switches it to tab 1.
                DialogHost.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(4, 0));
                Assert.Equal(0, host.Get<TabControl>("tabControl1").SelectedIndex);
                filter.Text = "Logging.UUT.Status == \"Passed\"";
                tabs.SelectedTab = schemaPage;
                schemaGrid.Focus();
                DialogHost.Raise(schemaGrid, "OnCellClick", new DataGridViewCellEventArgs(6, 0));
                Assert.Equal(1, host.Get<TabControl>("tabControl1").SelectedIndex);
                precondition.Text = "True";
                host.Get<Button>("apply").PerformClick();
                listsOnly(loggingPage);

                // Help leaves the list open, and an entry that names only a schema leads to its node.
                DialogHost.Field<Button>(errors, "mHelpButton").PerformClick();
                // Help keeps DialogResult at None and records help topic 2467.
                Assert.Equal(DialogResult.None, errors.DialogResult);
                Assert.Equal(2467, host.Engine.HelpTopicsShown.Last());
                DBOptionsSchema schema = host.Get<DBDialogDataUtility>("mDBDialogDataUtility").GetSchemaItem(1);
                // SetSchemaError is called with schema 1 and null for the two following arguments.
                // Focusing entry 0 then selects tree node 1.
                host.Get<ErrorDisplayUtility>("mErrorDisplayUtility").SetSchemaError(host.Get<TextBox>("schemaName"), "Schema", schema, null, null, true, "Name");
                host.Form.SetFocusOnControl(0, DBOptionsForm.DBOptionsTab.DBOptionsTab_Schema);
                Assert.Same(host.Get<CustomTreeView>("treeView").Nodes[1], host.Get<CustomTreeView>("treeView").SelectedNode);
                // Done saves, so the file read below holds the fixed filter.
                DialogHost.Field<Button>(errors, "mDoneButton").PerformClick();

                PropertyObject options = host.Engine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "DatabaseOptions", 0);
                DBOptions.ReadDatabaseOptions(host.Engine, options, host.Folder);
                Assert.Equal("Logging.UUT.Status == \"Passed\"", options.GetValString("ResultFilterExpression", 0));
            }
        }

        [Fact]
        public void HelpAsksForTheTopicOfThePageAndNode()
        {
            using (DialogHost host = new DialogHost())
            {
                host.Select(0, 0);
                host.Get<Button>("helpButton").PerformClick();
                host.Get<TabControl>("tabControl1").SelectedIndex = 0;
                host.Get<Button>("helpButton").PerformClick();
                // Help is pressed on the schema tab with node (0, 0) selected, then on tab 0, and
                // the topics are recorded in that order.
                Assert.Equal(new[] { 2540, 2510 }, host.Engine.HelpTopicsShown);
            }
        }

        [Fact]
        public void BuildAndViewDataHandTheConnectionStringOn()
        {
            // The viewer log is set up before the dialog opens. Reading it after View Data gives
            // the arguments passed to the viewer.
            string log = DialogHost.NewViewerLog();
            using (DialogHost host = new DialogHost())
            {
                host.Get<TabControl>("tabControl1").SelectedIndex = 0;
                host.OnDialog = form =>
                {
                    // The builder returns a plain connection string. The dialog stores it as a
                    // quoted expression literal with the inner quotes escaped.
                    form.Controls.Find("connectionString", false).Single().Text = "Server=127.0.0.1;Database=\"results\"";
                    form.DialogResult = DialogResult.OK;
                };
                host.Get<Button>("logOptionBuildButton").PerformClick();
                Assert.Equal("\"Server=127.0.0.1;Database=\\\"results\\\"\"", host.Get<AxExpressionEdit>("connectionStringExprEdit").Text);

                host.Get<Button>("dbViewButton").PerformClick();
                // View Data unescapes the literal again and passes the connection, the DBMS, and
                // empty file and SQL values as flag and value pairs.
                Assert.Equal(new[] { "/connection", "Server=127.0.0.1;Database=\"results\"", "/dbms", "MySQL", "/file", "", "/sql", "" }, DialogHost.ReadViewerLog(log));
            }
        }
    }
}
