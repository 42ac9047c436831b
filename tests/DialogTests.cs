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
                host.Select(1, 1);

                Assert.True(host.Get<CustomGroupBox>("statementGroupbox").Visible);
                Assert.Equal("STEP_RESULT", host.Get<TextBox>("statementTextbox").Text);
                Assert.Equal("\"INSERT INTO STEP_RESULT (ID, UUT_RESULT, STEP_NAME, STATUS) VALUES (?, ?, ?, ?)\"", host.Get<AxExpressionEdit>("statementCmdTextExpressionEdit").Text);
                Assert.Equal("Command", host.Get<ComboBox>("statementTypeComboBox").Text);
                Assert.Equal("Step Result", host.Get<ComboBox>("statementApplyToCombobox").Text);
            }
        }
    
        private static string[] NodeTexts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
        }

        [Fact]
        public void OpeningWithoutAnOptionsFileShowsTheDefaults()
        {
            using (DialogHost host = new DialogHost())
            {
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
                host.Get<CheckBox>("includeTestLimitsCheckbox").Checked = false;
                host.Get<CheckBox>("useTransactionProcessingCheckbox").Checked = true;
                host.Get<CheckBox>("onTheFlyCheckbox").Checked = true;
                host.Get<ComboBox>("dbmsComboBox").Text = "Oracle";
                host.Get<AxExpressionEdit>("connectionStringExprEdit").Text = "\"Server=127.0.0.1;Database=results\"";
                host.Select(1).Checked = true;
                host.Get<Button>("okButton").PerformClick();

                Assert.Equal(DialogResult.OK, host.Form.DialogResult);
                Assert.Equal("On-the-fly logging does not use transaction processing, so that option is turned off.", Assert.Single(host.Messages));
                PropertyObject options = host.Engine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "DatabaseOptions", 0);
                DBOptions.ReadDatabaseOptions(host.Engine, options, host.Folder);
                Assert.False(options.GetValBoolean("IncludeLimits", 0));
                Assert.True(options.GetValBoolean("UseOnTheFlyLogging", 0));
                Assert.False(options.GetValBoolean("UseTransactionProcessing", 0));
                Assert.Equal("Oracle", options.GetValString("DatabaseManagementSystem", 0));
                Assert.Equal("\"Server=127.0.0.1;Database=results\"", options.GetValString("ConnectionString", 0));
                Assert.Equal("Generic Insert (NI)", options.GetValString("DatabaseSchema.Name", 0));
                Assert.Equal(1, options.GetValNumber("ChangeCount", 0));
            }
        }

        [Fact]
        public void SchemaTreeEditsWithShortcutsButtonsAndTheContextMenu()
        {
            using (DialogHost host = new DialogHost())
            {
                CustomTreeView tree = host.Get<CustomTreeView>("treeView");
                host.Select(0);
                host.Key(Keys.Control | Keys.C);
                host.Key(Keys.Control | Keys.V);
                host.Get<TextBox>("schemaName").Text = "Results";
                DialogHost.Raise(host.Get<TextBox>("schemaName"), "OnValidating", new CancelEventArgs());
                host.Select(2, 1, 4);
                host.Key(Keys.Control | Keys.N);
                host.Get<Button>("upButton").PerformClick();
                host.Select(2, 2);
                host.Key(Keys.Control | Keys.N);
                Assert.Equal(new[] { "ID", "UUT_RESULT", "STEP_NAME", "New_Column", "STATUS", "<Right Click To Insert Column>" }, NodeTexts(tree.Nodes[2].Nodes[1].Nodes));
                Assert.Equal(new[] { "UUT_RESULT", "STEP_RESULT", "New_Statement", "<Right Click To Insert Statement>" }, NodeTexts(tree.Nodes[2].Nodes));

                host.Select(1);
                host.Key(Keys.Control | Keys.X);
                Assert.StartsWith("Editing is not allowed", Assert.Single(host.Messages));
                host.Select(2);
                host.Get<Button>("upButton").PerformClick();
                Assert.Equal(new[] { "Generic Recordset (NI)", "Results", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                host.Select(1);
                DialogHost.Raise(host.Get<ContextMenu>("contextMenu"), "OnPopup", System.EventArgs.Empty);
                Assert.True(host.Get<MenuItem>("cutMenuItem").Enabled);
                host.Get<MenuItem>("cutMenuItem").PerformClick();
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                host.Select(0);
                host.Key(Keys.Control | Keys.V);
                DBOptionsSchemas schemas = host.Get<DBDialogDataUtility>("mDBDialogDataUtility").GetDBOptionsSchemas();
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "Results" }, schemas.Cast<DBOptionsSchema>().Select(schema => schema.mName));
                Assert.Equal("New_Column", schemas.Item(2).Item(1).Item(3).mName);

                host.Select(2);
                host.Key(Keys.Delete);
                Assert.Equal("Delete the Schema 'Results'?", host.Messages.Last());
                Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "<Right Click To Insert Schema>" }, NodeTexts(tree.Nodes));
                Assert.Equal(2, schemas.Count);
            }
        }
    }
}
