/*
 * Tests of the options and schema files without the dialog. A DBDialogDataUtility is loaded from
 * an empty folder, then edited in memory, written, exported or reloaded, and the result is read
 * back through DBOptions or the utility itself. Other tests cover the static helpers for name
 * lists, connection-string literals and data link files. xUnit creates a new instance for each
 * test, so each test gets its own Engine and folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.TestStand.Interop.API;
using Xunit;

namespace TSDBOptions.Tests
{
    public class OptionsFileTests
    {
        private readonly Engine mEngine = new Engine();
        private readonly string mFolder = DialogHost.NewFolder();

        /// <summary>
        /// Loads the logging options and the schemas. Both Init calls return an empty string on
        /// success, and the schema warning passed by ref is not checked.
        /// </summary>
        private DBDialogDataUtility LoadDialogData()
        {
            DBDialogDataUtility data = new DBDialogDataUtility(mEngine, null, "", mFolder);
            string warning = null;
            Assert.Equal("", data.InitDBOptionsLogging());
            Assert.Equal("", data.InitDBOptionsSchemas(ref warning));
            return data;
        }

        private static string[] Names(DBOptionsSchemas schemas)
        {
            return schemas.Cast<DBOptionsSchema>().Select(schema => schema.mName).ToArray();
        }

        [Fact]
        public void ReadCallsGiveWhatTheDialogSaved()
        {
            DBDialogDataUtility data = LoadDialogData();
            DBOptionsLogging logging = data.GetDBOptionsLogging();
            logging.mIncludeTestLimits = false;
            logging.mConnectionString = "\"Server=127.0.0.1;Database=results\"";
            logging.mDatabaseSchema = "Generic Insert (NI)";
            // Statement 0, column 1 of Generic Insert (NI) gets a new expression, which reappears
            // below at Statements[0].Columns[1].
            data.GetSchemaItem(1).Item(0).Item(1).mExpression = "Logging.UUT.Status + \"!\"";
            data.WriteDBOptionsLoggingAndSchemas();

            PropertyObject options = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "DatabaseOptions", 0);
            DBOptions.ReadDatabaseOptions(mEngine, options, mFolder);
            Assert.False(options.GetValBoolean("IncludeLimits", 0));
            // IncludeTimes was not touched and keeps its default of true.
            Assert.True(options.GetValBoolean("IncludeTimes", 0));
            Assert.Equal("\"Server=127.0.0.1;Database=results\"", options.GetValString("ConnectionString", 0));

            PropertyObject schema = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "NI_DatabaseOptionsSchema", 0);
            // The schema name comes from the saved options, so this reads the schema that the
            // options point at.
            DBOptions.ReadDatabaseSchema(mEngine, options.GetValString("DatabaseSchema.Name", 0), schema, mFolder);
            Assert.Equal("Generic Insert (NI)", schema.GetValString("name", 0));
            Assert.Equal(2, schema.GetPropertyObject("Statements", 0).GetNumElements());
            Assert.Equal("Logging.UUT.Status + \"!\"", schema.GetValString("Statements[0].Columns[1].Expression", 0));
        }

        [Fact]
        public void ImportTakesAnExportedSchemaOrAllSchemasAndRejectsOtherFiles()
        {
            DBDialogDataUtility data = LoadDialogData();
            string one = Path.Combine(mFolder, "one.ini"), all = Path.Combine(mFolder, "all.ini"), none = Path.Combine(mFolder, "none.ini");
            data.ExportSelectedSchema(one, data.GetSchemaItem(0));
            data.ExportAllSchemas(all);
            File.WriteAllText(none, "[Other]\n. = Number 1\n");

            object imported = null;
            // A file from ExportSelectedSchema imports as one schema, named without the (NI)
            // suffix, with its two statements.
            Assert.Equal(DBOptionsForm.ImportedSchemaType.ImportedSchemaType_Schema, data.ImportSchema(one, ref imported));
            Assert.Equal("Generic Recordset", ((DBOptionsSchema)imported).mName);
            Assert.Equal(2, ((DBOptionsSchema)imported).Count);
            Assert.Equal(DBOptionsForm.ImportedSchemaType.ImportedSchemaType_Schemas, data.ImportSchema(all, ref imported));
            // A file with neither kind of schema section yields NoSchema and sets imported to
            // null.
            Assert.Equal(DBOptionsForm.ImportedSchemaType.ImportedSchemaType_NoSchema, data.ImportSchema(none, ref imported));
            Assert.Null(imported);

            // Imports are appended after the defaults. The second Generic Recordset gets the
            // suffix (1), so names stay unique.
            Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "Generic Recordset", "Generic Recordset(1)", "Generic Insert" },
                         Names(data.GetDBOptionsSchemas()));
        }

        [Fact]
        public void ReloadReplacesDefaultSchemasAndKeepsTheUsersOnes()
        {
            DBDialogDataUtility data = LoadDialogData();
            // These edits add New Schema, delete Generic Insert (NI) and drop the first statement
            // of Generic Recordset (NI).
            data.NewSchema();
            data.DeleteSchema(1);
            data.GetSchemaItem(0).Remove(0);
            string defaults = mEngine.GetTestStandPath(TestStandPaths.TestStandPath_ComponentsDir);

            // Reloading the current defaults returns false. It restores both default schemas and
            // their statements, and keeps the user's New Schema after them.
            Assert.False(data.ReloadSchemas("TestStandDatabaseSchemasDef.ini", Path.Combine(defaults, @"Models\TestStandModels\Database\"),
                                            DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2020AndLater));
            Assert.Equal(new[] { "Generic Recordset (NI)", "Generic Insert (NI)", "New Schema" }, Names(data.GetDBOptionsSchemas()));
            Assert.Equal(2, data.GetSchemaItem(0).Count);

            // Reloading the legacy set replaces the defaults with the one schema it holds. That
            // schema's statement 1, column 3 uses Logging.StepResult.Status.
            Assert.False(data.ReloadSchemas("TS 2.x-4.0 TestStandDatabaseSchemasDef.ini", Path.Combine(defaults, @"Models\TestStandModels\Database\Legacy Schemas\TS 2.x-4.0\"),
                                            DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2xTo40));
            Assert.Equal(new[] { "Generic Recordset (NI)", "New Schema" }, Names(data.GetDBOptionsSchemas()));
            Assert.Equal("Logging.StepResult.Status", data.GetSchemaItem(0).Item(1).Item(3).mExpression);

            // A file that does not exist makes ReloadSchemas return true and leaves the two
            // schemas as they were.
            Assert.True(data.ReloadSchemas("missing.ini", defaults, DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2016To2019));
            Assert.Equal(2, data.GetDBOptionsSchemas().Count);
        }

        [Fact]
        public void ListsSplitJoinAndNeedNamesOnly()
        {
            // Splitting trims each name and drops empty entries. Joining trims, skips empty
            // entries and separates names with a comma and a space.
            Assert.Equal(new[] { "Logging.UUT", "NumericLimit" }, DBOptionsUtility.SplitStringAndReturnArray(" Logging.UUT ,, NumericLimit "));
            Assert.Equal("Logging.UUT, NumericLimit", DBOptionsUtility.TrimAndAppendFromList(new List<string> { " Logging.UUT", "", "NumericLimit" }));
            // An empty string is valid, and so are array and index syntax. A trailing comma or a
            // space between names is not.
            Assert.True(DBOptionsUtility.isInputStringValid(mEngine, ""));
            Assert.True(DBOptionsUtility.isInputStringValid(mEngine, "Logging.StepResult.TS, ArrayOf(Number), Step.Result[2]"));
            Assert.False(DBOptionsUtility.isInputStringValid(mEngine, "Logging.UUT,"));
            Assert.False(DBOptionsUtility.isInputStringValid(mEngine, "Logging UUT"));
        }

        [Fact]
        public void ConnectionStringLiteralsEscapeAndUnescape()
        {
            string plain = "Provider=x;Data Source=\"C:\\data\\results.db\"";
            // Escaping turns each backslash into two and puts a backslash before each quote.
            // Unescaping with true also removes the outer quotes.
            string literal = "\"" + DBConnectionStringUtility.EscapeString(plain) + "\"";
            Assert.Equal("\"Provider=x;Data Source=\\\"C:\\\\data\\\\results.db\\\"\"", literal);
            Assert.Equal(plain, DBConnectionStringUtility.UnescapeString(literal, true));
            // TrimDoubleQuotes trims spaces and then the outer quotes, and turns null into an
            // empty string.
            Assert.Equal("SELECT * FROM UUT_RESULT", DBConnectionStringUtility.TrimDoubleQuotes(" \"SELECT * FROM UUT_RESULT\" "));
            Assert.Equal("", DBConnectionStringUtility.TrimDoubleQuotes(null));
        }

        [Fact]
        public void DataLinkFileIsSavedAndLoadedBack()
        {
            string path = Path.Combine(mFolder, "results.udl");
            DBOptionsUtility.WriteUDLFile(path, "Server=127.0.0.1;Database=results");

            // The data link file is written as UTF-16 text that begins with the [oledb] header.
            // ReadUDLFile gives back the connection string alone.
            Assert.StartsWith("[oledb]", File.ReadAllText(path, System.Text.Encoding.Unicode));
            Assert.Equal("Server=127.0.0.1;Database=results", DBOptionsUtility.ReadUDLFile(path));
        }
    }
}
