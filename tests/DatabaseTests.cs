/*
 * Runs the options code's schema validation, SQL generation, table scripts and connection opening
 * against a live MySQL-compatible server, dropping and recreating the result tables before each
 * test. Setup statements go straight to the server through MySqlConnector with ServerString, while
 * the code under test opens ADO connections through SQLStrings.OpenConnection with the ODBC-style
 * ConnectionString, so both strings must name the same database. DefaultSchema returns one schema
 * by index from what InitDBOptionsSchemas loads on a new folder, and Validate wraps each check in
 * its own opened and closed connection. The tests share tables, so they depend on the
 * assembly-wide switch in DialogHost.cs that turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADODB;
using MySqlConnector;
using NationalInstruments.TestStand.Interop.API;
using Xunit;

namespace TSDBOptions.Tests
{
    /// <summary>
    /// Against the MariaDB or MySQL server that .ci/run starts; TSDB_SERVER, TSDB_DATABASE, TSDB_USER
    /// and TSDB_PASSWORD name it.
    /// </summary>
    public class DatabaseTests
    {
        private static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }

        /// <summary>
        /// Each part falls back to its default on its own when its environment variable is unset,
        /// so one setting can be overridden alone.
        /// </summary>
        private static readonly string ServerString = "Server=" + Setting("TSDB_SERVER", "127.0.0.1") + ";Database=" + Setting("TSDB_DATABASE", "tsdb_test") +
            ";Uid=" + Setting("TSDB_USER", "tsdb") + ";Pwd=" + Setting("TSDB_PASSWORD", "tsdb");

        /// <summary>An ODBC style string, whose driver key only ADO knows.</summary>
        internal static readonly string ConnectionString = "Driver={MySQL ODBC Driver};" + ServerString;

        private readonly Engine mEngine = new Engine();

        private static void Execute(params string[] statements)
        {
            using (MySqlConnection connection = new MySqlConnection(ServerString))
            {
                connection.Open();
                // Blank statements are skipped; the generated-SQL test needs this because
                // splitting a script on ';' can leave empty or whitespace-only pieces, such as
                // after a final ';'.
                foreach (string sql in statements.Where(s => s.Trim().Length > 0))
                {
                    using (MySqlCommand command = new MySqlCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private DBOptionsSchema DefaultSchema(int index)
        {
            // Each call passes a new empty folder from NewFolder, so nothing written by another
            // test's call is in it.
            DBDialogDataUtility data = new DBDialogDataUtility(mEngine, null, "", DialogHost.NewFolder());
            string warning = null;
            data.InitDBOptionsSchemas(ref warning);
            return data.GetSchemaItem(index);
        }

        private List<DBValidationError> Validate(DBOptionsSchema schema)
        {
            Connection connection = SQLStrings.OpenConnection(mEngine, ConnectionString);
            try
            {
                return ValidateSchema.GetValidationErrors(mEngine, schema, connection);
            }
            finally
            {
                // Closed in finally so that a throwing validation does not leave the connection
                // open for the next test.
                connection.Close();
            }
        }

        [Fact]
        public void ValidationReportsMissingTablesAndColumns()
        {
            // STEP_RESULT is created with no primary key and without STATUS, and UUT_RESULT is
            // absent, so exactly one missing table and one missing column are expected for schema
            // 1, plus the primary-key message and at least one warning.
            Execute("DROP TABLE IF EXISTS STEP_RESULT", "DROP TABLE IF EXISTS UUT_RESULT",
                    "CREATE TABLE STEP_RESULT (ID CHAR(36), UUT_RESULT CHAR(36), STEP_NAME VARCHAR(10))");

            List<DBValidationError> errors = Validate(DefaultSchema(1));

            DBValidationError table = Assert.Single(errors, e => e.ErrorType == DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingTable);
            Assert.Equal("UUT_RESULT", table.ObjectName);
            DBValidationError column = Assert.Single(errors, e => e.ErrorType == DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingColumn);
            Assert.Equal("STATUS", column.ObjectName);
            Assert.Equal("STEP_RESULT", column.ObjectParentName);
            Assert.Contains(errors, e => e.ErrorMessage == "Column 'ID' is not the primary key of table 'STEP_RESULT'.");
            Assert.Contains(errors, e => e.MessageCategory == DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly);

            // The dialog keeps showing the category chosen in its filter box when it checks again.
            string[] shown = null;
            using (DialogHost host = new DialogHost(false))
            {
                // Runs from the host's timer once the validation dialog appears: it picks filter
                // index 1, revalidates, records the names of the listed items and closes the form.
                host.OnDialog = form =>
                {
                    DialogHost.Field<ComboBox>(form, "errorWarningComboBox").SelectedIndex = 1;
                    DialogHost.Field<Button>(form, "schemaValDlgRevalidateButton").PerformClick();
                    shown = ((SchemaValidationDilaog)form).ListViewMessages.Items.Cast<ListViewItem>().Select(item => item.Name).ToArray();
                    form.Close();
                };
                // The assertions below read shown, so they rely on this call returning only after
                // OnDialog has handled and closed the dialog.
                ValidateSchema.ValidateSchemaForConnection(mEngine, ConnectionString, DefaultSchema(1), SQLStrings.DBMSTypes.DBMSTypes_MySQL, new ImageList());
            }
            // Per these assertions, filter index 1 keeps error items and hides warnings, and the
            // revalidate click does not reset it.
            Assert.Contains(DBValidationError.Error, shown);
            Assert.DoesNotContain(DBValidationError.Warning, shown);
        }

        [Fact]
        public void GeneratedSqlForMissingItemsGoesToTheViewerAndCreatesThem()
        {
            // Only STEP_RESULT with its key column exists, so adding the missing items must create
            // UUT_RESULT and add STEP_RESULT's other columns.
            Execute("DROP TABLE IF EXISTS STEP_RESULT", "DROP TABLE IF EXISTS UUT_RESULT", "CREATE TABLE STEP_RESULT (ID CHAR(36) PRIMARY KEY)");
            DBOptionsSchema schema = DefaultSchema(0);
            string log = DialogHost.NewViewerLog();
            using (DialogHost host = new DialogHost(false))
            {
                Connection connection = SQLStrings.OpenConnection(mEngine, ConnectionString);
                SQLStrings.GenerateSQLCommands(mEngine, connection, ConnectionString, schema, SQLStrings.DBMSTypes.DBMSTypes_MySQL,
                    ValidateSchema.GetValidationErrors(mEngine, schema, connection), (int)SQLStrings.SQLCommandTypes.SQLCommandTypes_AddMissing);
                connection.Close();
                // No message box was raised while the commands were generated and handed to the
                // viewer.
                Assert.Empty(host.Messages);
            }
            string[] given = DialogHost.ReadViewerLog(log);
            Assert.Equal(new[] { "/connection", ConnectionString, "/dbms", "MySQL", "/file", "", "/sql" }, given.Take(7));

            // The SQL lines are joined back into one script and cut into single statements on ';',
            // because Execute runs one statement per command.
            Execute(string.Join("\n", given.Skip(7)).Split(';'));
            // Once the generated script has run, only errors of type Other may remain.
            Assert.DoesNotContain(Validate(schema), e => e.ErrorType != DBValidationError.DBValidationErrorType.DBValidationErrorType_Other);
        }

        [Fact]
        public void CreateTableScriptForMySqlUsesTheProviderTypes()
        {
            Execute("DROP TABLE IF EXISTS STEP_RESULT", "DROP TABLE IF EXISTS UUT_RESULT");
            DBOptionsSchema schema = DefaultSchema(0);
            Connection connection = SQLStrings.OpenConnection(mEngine, ConnectionString);
            // Per the assertion below, item 0 of the schema is the UUT_RESULT table; the
            // connection is passed so the builder can pick the provider's types, checked through
            // the VARCHAR(255) column.
            string sql = SQLStrings.BuildTableSQLStatement(mEngine, schema, schema.Item(0), connection, SQLStrings.DBMSTypes.DBMSTypes_MySQL);
            connection.Close();

            Assert.StartsWith("CREATE TABLE UUT_RESULT (", sql);
            // In the generated script, a column's name and its type are separated by a tab.
            Assert.Contains("UUT_SERIAL_NUMBER\tVARCHAR(255)", sql);
            Execute(sql);
            // Running the script must leave no missing column anywhere and no error-only message
            // about the UUT_RESULT statement.
            Assert.DoesNotContain(Validate(schema), e => e.ErrorType == DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingColumn ||
                                                        e.StatementName == "UUT_RESULT" && e.MessageCategory == DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly);
        }

        [Fact]
        public void ConnectionOpensFromADataLinkFileAndReportsAServerThatIsNotThere()
        {
            string udl = Path.Combine(DialogHost.NewFolder(), "results.udl");
            // The connection string is stored in a data link file, which OpenConnection must then
            // open through the FILE NAME= prefix.
            DBOptionsUtility.WriteUDLFile(udl, ConnectionString);
            Connection connection = SQLStrings.OpenConnection(mEngine, "FILE NAME=" + udl);
            Assert.Equal((int)ObjectStateEnum.adStateOpen, connection.State);
            connection.Close();

            using (DialogHost host = new DialogHost(false))
            {
                // Port 1 with a three-second timeout is expected to have no server, so opening
                // fails; OpenConnection then reports it in one message box and hands back a closed
                // connection instead of throwing.
                connection = SQLStrings.OpenConnection(mEngine, "Server=127.0.0.1;Port=1;Database=none;Uid=none;Connection Timeout=3");
                Assert.Equal((int)ObjectStateEnum.adStateClosed, connection.State);
                Assert.StartsWith("Error connecting to the data source: ", Assert.Single(host.Messages));
            }
        }
    }
}
