// The host's part: creates the stand-in engine, shows the database options dialog on the options
// folder given on the command line, then reads back the options and the logged schema.
using System;
using NationalInstruments.TestStand.Interop.API;
using TSDBOptions;

namespace Example
{
    /// <summary>
    /// Runs the database options flow end to end. Main shows the options dialog on a folder, then
    /// reads the options back from that same folder and prints them. It then loads the schema those
    /// options name and prints it. The options must be read first, because the schema name they
    /// hold is what ReadDatabaseSchema looks up.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms dialogs and ActiveX controls need a single-threaded apartment, so Main
        /// must run on an STA thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // With no argument the folder is the empty string, which is then passed unchanged to
            // all three DBOptions calls.
            string optionsFolder = args.Length > 0 ? args[0] : "";
            Engine engine = new Engine();
            DBOptions.DisplayDatabaseOptionsDialog(engine, "", null, optionsFolder, null, true);

            PropertyObject options = engine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "DatabaseOptions", 0);
            DBOptions.ReadDatabaseOptions(engine, options, optionsFolder);
            // The dotted lookup path reads Name inside the DatabaseSchema sub-property, and that
            // name selects the schema loaded below.
            string schemaName = options.GetValString("DatabaseSchema.Name", 0);
            Console.WriteLine("Schema: " + schemaName);
            foreach (string flag in new[] { "DisableDatabaseLogging", "IncludeTimes", "IncludeStepResults", "IncludeLimits", "IncludeAdditionalResults",
                                            "IncludeOutputValues", "UseOnTheFlyLogging", "UseTransactionProcessing", "ShareHandles" })
            {
                Console.WriteLine(flag + ": " + options.GetValBoolean(flag, 0));
            }
            Console.WriteLine("DBMS: " + options.GetValString("DatabaseManagementSystem", 0));
            Console.WriteLine("Connection string: " + options.GetValString("ConnectionString", 0));

            PropertyObject schema = engine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "NI_DatabaseOptionsSchema", 0);
            DBOptions.ReadDatabaseSchema(engine, schemaName, schema, optionsFolder);
            PropertyObject statements = schema.GetPropertyObject("Statements", 0);
            // Statements and their Columns are both walked by offset from 0 to GetNumElements
            // minus one, so an empty container prints nothing.
            for (int i = 0; i < statements.GetNumElements(); i++)
            {
                PropertyObject statement = statements.GetPropertyObjectByOffset(i, 0);
                Console.WriteLine("Statement " + statement.GetValString("name", 0) + ": " + statement.GetValString("StatementText", 0));
                PropertyObject columns = statement.GetPropertyObject("Columns", 0);
                for (int j = 0; j < columns.GetNumElements(); j++)
                {
                    PropertyObject column = columns.GetPropertyObjectByOffset(j, 0);
                    Console.WriteLine("  Column " + column.GetValString("Name", 0) + " = " + column.GetValString("Expression", 0));
                }
            }
        }
    }
}
