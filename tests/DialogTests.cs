using System.IO;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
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
                Assert.Equal("\"INSERT INTO STEP_RESULT (ID, UUT_RESULT, STEP_NAME, STATUS) VALUES (?, ?, ?, ?)\"", host.Get<NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit>("statementCmdTextExpressionEdit").Text);
                Assert.Equal("Command", host.Get<ComboBox>("statementTypeComboBox").Text);
                Assert.Equal("Step Result", host.Get<ComboBox>("statementApplyToCombobox").Text);
            }
        }
    }
}
