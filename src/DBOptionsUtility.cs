using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;

namespace TSDBOptions
{
	/// <summary>
	/// Shared helpers of the dialog: resource strings, message boxes, combo box pairs, the options
	/// file and the data link buttons.
	/// </summary>
	internal static class DBOptionsUtility
	{
		#region "Constants"

		private const string RESOURCE_SECTION = "DATABASEOPTIONS";
		private const string OPTIONS_FILE_NAME = "DatabaseOptions.ini";
		private const string OPTIONS_OBJECT_NAME = "DatabaseOptions";
		private const string SCHEMAS_OBJECT_NAME = "DatabaseSchemas";
		private const string DEFAULT_SCHEMAS_DIRECTORY = @"Models\TestStandModels\Database\";
		private const string DEFAULT_SCHEMAS_FILE_NAME = "TestStandDatabaseSchemasDef.ini";
		private const string DATABASE_VIEWER = "DatabaseViewer.exe";
		private const string UDL_FILTER = "UDL_FILES";
		private const int OPEN_FILE_OPTIONS = 1155;
		private const int SAVE_FILE_OPTIONS = 1219;

		/// <summary>
		/// The 2.x to 4.0 schemas name the step result property Logging.Result; later ones
		/// Logging.StepResult.
		/// </summary>
		private static readonly Regex LEGACY_STEP_RESULT = new Regex(@"\bLogging\.Result\b");
		private const string STEP_RESULT = "Logging.StepResult";

		/// <summary>
		/// A list item is a property path or a type name: names joined by dots, with [n] offsets,
		/// or a type such as ArrayOf(Number).
		/// </summary>
		private static readonly Regex LIST_ITEM = new Regex(@"^[A-Za-z_]\w*(\(\w+\))?(\.[A-Za-z_]\w*|\[\d+\])*$");

		// RequiredTypes values of the column expression edit
		private const int EXPRESSION_TYPE_ANY = -1;
		private const int EXPRESSION_TYPE_NUMBER = 1;
		private const int EXPRESSION_TYPE_STRING = 2;
		private const int EXPRESSION_TYPE_BOOLEAN = 4;

		#endregion

		/// <summary>
		/// The reload choices, in the order ReloadSchemasDialog adds them.
		/// </summary>
		internal enum SchemasVersion
		{
			SchemasVersion_Schema2020AndLater,
			SchemasVersion_Schema2016To2019,
			SchemasVersion_Schema2012To2014SP1,
			SchemasVersion_Schema41To2010SP1,
			SchemasVersion_Schema2xTo40
		}

		#region "Strings and Messages"

		internal static string Translate(Engine engine, string key, params object[] args)
		{
			object found;
			string text = engine.GetResourceString(RESOURCE_SECTION, key, key, out found);
			return args.Length == 0 ? text : string.Format(System.Globalization.CultureInfo.CurrentCulture, text, args);
		}

		internal static DialogResult ShowErrorMessageBox(Engine engine, string message, Exception exception = null, MessageBoxIcon icon = MessageBoxIcon.Error,
				string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			string text = (exception == null) ? message : message + "\r\n\r\n" + exception.Message;
			return MessageBox.Show(text, string.IsNullOrEmpty(caption) ? Translate(engine, "DATABASE_OPTIONS") : caption, buttons, icon);
		}

		internal static string CreateFormLoadErrorMessage(Engine engine, List<string> errorList)
		{
			return (errorList.Count == 0) ? "" : Translate(engine, "FORM_LOAD_ERROR") + "\r\n\r\n" + string.Join("\r\n", errorList);
		}

		internal static string AddErrorInformationFor64bitAccess(Engine engine, string errorMessage, string connectionString)
		{
			bool accessProvider = connectionString.IndexOf("Microsoft.Jet", StringComparison.OrdinalIgnoreCase) >= 0 ||
					connectionString.IndexOf("Access Driver", StringComparison.OrdinalIgnoreCase) >= 0;
			return accessProvider ? "\n" + Translate(engine, "ACCESS_64BIT_ERROR") : "";
		}

		#endregion

		#region "Combobox Pairs"

		/// <summary>
		/// One pair for each distinct value of the enum, its text the resource string named after
		/// the member.
		/// </summary>
		private static ComboboxData[] GetPairs(Engine engine, Type enumType, int lowestValue = int.MinValue)
		{
			return Enum.GetValues(enumType).Cast<int>().Distinct().Where(value => value >= lowestValue)
					.Select(value => new ComboboxData(Translate(engine, Enum.GetName(enumType, value)), value)).ToArray();
		}

		internal static ComboboxData[] GetResultTypePairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsResultTypes));
		}

		internal static ComboboxData[] GetStatementTypePairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsStatementTypes));
		}

		internal static ComboboxData[] GetCursorTypePairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsCursorTypes));
		}

		internal static ComboboxData[] GetCursorLocationPairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsCursorLocations));
		}

		internal static ComboboxData[] GetLockTypePairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsLockTypes));
		}

		internal static ComboboxData[] GetColumnTypePairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsColumnTypes));
		}

		internal static ComboboxData[] GetColumnDirectionPairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsColumnDirections));
		}

		/// <summary>
		/// "Not a key" is the unchecked primary key box, so it is not offered as a key type.
		/// </summary>
		internal static ComboboxData[] GetPrimaryKeyTypePairs(Engine engine)
		{
			return GetPairs(engine, typeof(DBOptions.DBOptionsPrimaryKeyTypes), 0);
		}

		#endregion

		#region "Lists and Expressions"

		internal static string TrimAndAppendFromList(List<string> list)
		{
			return string.Join(", ", list.Select(item => item.Trim()).Where(item => item.Length > 0));
		}

		internal static string[] SplitStringAndReturnArray(string text)
		{
			return text.Split(',').Select(item => item.Trim()).Where(item => item.Length > 0).ToArray();
		}

		/// <summary>
		/// An empty list is valid; otherwise every comma-separated item must be a name.
		/// </summary>
		internal static bool isInputStringValid(Engine engine, string inputString)
		{
			return string.IsNullOrWhiteSpace(inputString) || inputString.Split(',').All(item => LIST_ITEM.IsMatch(item.Trim()));
		}

		/// <summary>
		/// The value types the column's expression may have; an empty expression takes any type.
		/// </summary>
		internal static int GetExpressionType(DBOptions.DBOptionsColumnTypes columnType, string expression)
		{
			if (string.IsNullOrWhiteSpace(expression))
			{
				return EXPRESSION_TYPE_ANY;
			}
			switch (columnType)
			{
				case DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr:
				case DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar:
				case DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_GUID:
					return EXPRESSION_TYPE_STRING;
				case DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Boolean:
					return EXPRESSION_TYPE_BOOLEAN;
				case DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary:
				case DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DateTime:
					return EXPRESSION_TYPE_ANY;
				default:
					return EXPRESSION_TYPE_NUMBER;
			}
		}

		#endregion

		#region "Options File"

		/// <summary>
		/// The options file: the given name, or the default one, in the given folder or the
		/// engine's configuration folder.
		/// </summary>
		private static string GetOptionsFilePath(Engine engine, string fileName, string fileDirectory)
		{
			string directory = string.IsNullOrEmpty(fileDirectory) ? engine.GetTestStandPath(TestStandPaths.TestStandPath_ConfigDir) : fileDirectory;
			return Path.Combine(directory, string.IsNullOrEmpty(fileName) ? OPTIONS_FILE_NAME : fileName);
		}

		/// <summary>
		/// Without an options file the options keep their type's defaults. Returns an error text,
		/// or "" when the read worked.
		/// </summary>
		internal static string ReadDBOptionsFromFile(Engine engine, ref PropertyObject databaseOptions, string fileName, string fileDirectory)
		{
			string path = GetOptionsFilePath(engine, fileName, fileDirectory);
			try
			{
				if (File.Exists(path))
				{
					databaseOptions.ReadEx(path, OPTIONS_OBJECT_NAME, 0, TypeConflictHandlerTypes.ConflictHandler_Error);
				}
				return "";
			}
			catch (Exception e)
			{
				return Translate(engine, "READ_OPTIONS_ERROR", path, e.Message);
			}
		}

		/// <summary>
		/// Without an options file the installed default schemas are loaded.
		/// </summary>
		internal static string ReadDBSchemasFromFile(Engine engine, ref PropertyObject databaseSchemas, string fileName, string fileDirectory)
		{
			string path = GetOptionsFilePath(engine, fileName, fileDirectory);
			try
			{
				if (File.Exists(path))
				{
					databaseSchemas.ReadEx(path, SCHEMAS_OBJECT_NAME, 0, TypeConflictHandlerTypes.ConflictHandler_Error);
				}
				else
				{
					LoadDefaultSchemasFromFile(engine, ref databaseSchemas, DEFAULT_SCHEMAS_FILE_NAME,
							Path.Combine(engine.GetTestStandPath(TestStandPaths.TestStandPath_ComponentsDir), DEFAULT_SCHEMAS_DIRECTORY));
				}
				return "";
			}
			catch (Exception e)
			{
				return Translate(engine, "READ_SCHEMAS_ERROR", path, e.Message);
			}
		}

		/// <summary>
		/// Fills databaseSchema with the schema of that name from the options file.
		/// </summary>
		internal static string ReadDBSchemaFromFile(Engine engine, string schemaName, ref PropertyObject databaseSchema, string fileName, string fileDirectory)
		{
			PropertyObject schemas = engine.NewPropertyObject(PropertyValueTypes.PropValType_Container, true, "NI_DatabaseOptionsSchema", 0);
			string error = ReadDBSchemasFromFile(engine, ref schemas, fileName, fileDirectory);
			if (!string.IsNullOrEmpty(error))
			{
				return error;
			}
			DBOptionsSchemas dbSchemas = new DBOptionsSchemas();
			dbSchemas.ReadSettings(engine, schemas);
			foreach (DBOptionsSchema dbSchema in dbSchemas)
			{
				if (dbSchema.mName == schemaName)
				{
					dbSchema.WriteSettings(engine, databaseSchema);
					return "";
				}
			}
			return Translate(engine, "SCHEMA_NOT_FOUND", schemaName);
		}

		internal static void WriteDBOptionsAndSchemasToFile(Engine engine, PropertyObject databaseOptions, PropertyObject databaseSchemas, string fileName, string fileDirectory)
		{
			string path = GetOptionsFilePath(engine, fileName, fileDirectory);
			databaseOptions.Write(path, OPTIONS_OBJECT_NAME, 0);
			databaseSchemas.Write(path, SCHEMAS_OBJECT_NAME, 0);
		}

		/// <summary>
		/// A file that can't be read leaves databaseSchemas empty, which the caller reports.
		/// </summary>
		internal static void LoadDefaultSchemasFromFile(Engine engine, ref PropertyObject databaseSchemas, string schemasFileName, string schemasFileDirectory)
		{
			try
			{
				databaseSchemas.ReadEx(Path.Combine(schemasFileDirectory, schemasFileName), SCHEMAS_OBJECT_NAME, 0, TypeConflictHandlerTypes.ConflictHandler_Error);
			}
			catch (Exception)
			{
				databaseSchemas.SetNumElements(0, 0);
			}
		}

		/// <summary>
		/// Renames the legacy step result property in every expression, precondition and expected
		/// property of every statement and column.
		/// </summary>
		internal static void RenameStepResultPropertyInAllSchemas(PropertyObject databaseSchemas)
		{
			for (int i = 0; i < databaseSchemas.GetNumElements(); i++)
			{
				PropertyObject statements = databaseSchemas.GetPropertyObjectByOffset(i, 0).GetPropertyObject("Statements", 0);
				for (int j = 0; j < statements.GetNumElements(); j++)
				{
					PropertyObject statement = statements.GetPropertyObjectByOffset(j, 0);
					RenameStepResultProperty(statement, "StatementText", "Precondition", "ExpectedProperties");
					PropertyObject columns = statement.GetPropertyObject("Columns", 0);
					for (int k = 0; k < columns.GetNumElements(); k++)
					{
						RenameStepResultProperty(columns.GetPropertyObjectByOffset(k, 0), "Expression", "Precondition", "ExpectedProperties");
					}
				}
			}
		}

		private static void RenameStepResultProperty(PropertyObject element, string textName, string preconditionName, string listName)
		{
			foreach (string name in new[] { textName, preconditionName })
			{
				element.SetValString(name, 0, LEGACY_STEP_RESULT.Replace(element.GetValString(name, 0), STEP_RESULT));
			}
			string[] list = (string[])element.GetValVariant(listName, 0);
			element.SetValVariant(listName, 0, list.Select(item => LEGACY_STEP_RESULT.Replace(item, STEP_RESULT)).ToArray());
		}

		#endregion

		#region "Data Link Helpers"

		/// <summary>
		/// Picks a .udl file; returns the path of the file to open, or "" on Cancel.
		/// </summary>
		private static string ChooseUDLFile(Engine engine, string titleKey, int options)
		{
			string[] paths, absolutePaths;
			string filter = Translate(engine, UDL_FILTER) + "|*.udl||";
			if (engine.DisplayFileDialog(Translate(engine, titleKey), Translate(engine, "OK"), "", out paths, out absolutePaths, options, "udl", options == OPEN_FILE_OPTIONS ? 4096 : 6, filter) && paths != null)
			{
				return paths[0];
			}
			return "";
		}

		/// <summary>
		/// Use File: the connection string refers to a chosen .udl file.
		/// </summary>
		internal static string GetUDLConnectionString(Engine engine, string connectionString)
		{
			string path = ChooseUDLFile(engine, "USE_UDL_FILE", OPEN_FILE_OPTIONS);
			return (path.Length == 0) ? "" : "\"FILE NAME=" + DBConnectionStringUtility.EscapeString(path) + "\"";
		}

		/// <summary>
		/// Load: the connection string held in a chosen .udl file, as a string literal.
		/// </summary>
		internal static string LoadUDLFileHelper(Engine engine)
		{
			string path = ChooseUDLFile(engine, "LOAD_UDL_FILE", OPEN_FILE_OPTIONS);
			return (path.Length == 0) ? "" : "\"" + DBConnectionStringUtility.EscapeString(ReadUDLFile(path)) + "\"";
		}

		/// <summary>
		/// A .udl file is UTF-16 text: an [oledb] line, a comment line, then the connection string.
		/// </summary>
		internal static string ReadUDLFile(string path)
		{
			return File.ReadAllLines(path, Encoding.Unicode).First(line => line.Length > 0 && !line.StartsWith("[", StringComparison.Ordinal) && !line.StartsWith(";", StringComparison.Ordinal));
		}

		/// <summary>
		/// Save: writes the connection string to a chosen .udl file in the Data Link format.
		/// </summary>
		internal static void SaveUDLFileHelper(Engine engine, string connectionStringExpression)
		{
			string path = ChooseUDLFile(engine, "SAVE_UDL_FILE", SAVE_FILE_OPTIONS);
			if (path.Length > 0)
			{
				WriteUDLFile(path, DBConnectionStringUtility.UnescapeString(connectionStringExpression, true));
			}
		}

		internal static void WriteUDLFile(string path, string connectionString)
		{
			File.WriteAllText(path, "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\n" + connectionString + "\r\n", Encoding.Unicode);
		}

		internal static void ViewDatabaseHelper(Engine engine, SequenceContext sequenceContext, DBDialogDataUtility dialogData, string dbmsTypeName)
		{
			string connectionString = DBConnectionStringUtility.UnescapeString(dialogData.GetDBOptionsLogging().mConnectionString, true);
			InvokeDatabaseViewer(engine, connectionString, dbmsTypeName, "", "");
		}

		/// <summary>
		/// Starts the host's database viewer with the connection, the DBMS and an SQL file or text.
		/// </summary>
		internal static void InvokeDatabaseViewer(Engine engine, string connectionString, string dbmsType, string sqlFile, string sqlText)
		{
			string viewer = Path.Combine(engine.GetTestStandPath(TestStandPaths.TestStandPath_Bin), DATABASE_VIEWER);
			string arguments = string.Join(" ", new[] { "/connection", connectionString, "/dbms", dbmsType, "/file", sqlFile, "/sql", sqlText }.Select(QuoteArgument));
			Process.Start(new ProcessStartInfo(viewer, arguments) { UseShellExecute = false });
		}

		/// <summary>
		/// Quotes one command line argument so that it reaches the program unchanged.
		/// </summary>
		private static string QuoteArgument(string argument)
		{
			return "\"" + Regex.Replace(Regex.Replace(argument ?? "", @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"";
		}

		#endregion
	}
}
