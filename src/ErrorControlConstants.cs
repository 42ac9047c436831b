namespace TSDBOptions
{
	/// <summary>
	/// The error control constants that specify the type of error control.
	/// </summary>
	internal class ErrorControlConstants
	{
		//Error control type that specifies the control that has the error
		internal const string CONNECTION_STRING_CONTROL = "CONNECTION_STRING_CONTROL";
		internal const string RESULT_FILTERING_EXPRESSION_CONTROL = "RESULT_FILTERING_EXPRESSION_CONTROL";
		internal const string PRECONDITION_CONTROL = "PRECONDITION_CONTROL";
		internal const string COMMAND_TEXT_CONTROL = "COMMAND_TEXT_CONTROL";
		internal const string LOCK_TYPE_CONTROL = "LOCK_TYPE_CONTROL";
		internal const string FOREIGN_KEY_CONTROL = "FOREIGN_KEY_CONTROL";
		internal const string EXPECTED_PROPERTIES_CONTROL = "EXPECTED_PROPERTIES_CONTROL";
		internal const string TYPES_TO_LOG_CONTROL = "TYPES_TO_LOG_CONTROL";
		internal const string TYPE_CONTROL = "TYPE_CONTROL";

		// Error control types that specifies a column and its row
		internal const string CONTROL_COLUMN = "CONTROL_COLUMN";
		internal const string DESCRIPTION_COLUMN = "DESCRIPTION_COLUMN";
		internal const string STATEMENT_COLUMN = "STATEMENT_COLUMN";
		internal const string COLUMN_COLUMN = "COLUMN_COLUMN";
		internal const string FIX_COLUMN = "FIX_COLUMN";


		//Options (Logging, schema, etc.)
		internal const string LOGGING_OPTIONS = "LOGGING_OPTIONS";
		internal const string SCHEMA = "SCHEMA";


		//Icons
		internal const string ERROR_ICON_PATH = @"Icons\Error.ico";
		internal const string WARNING_ICON_PATH = @"Icons\Warning.ico";
		internal const string FIX_ICON_PATH = @"Icons\ArrowRight.ico";
		/// <summary>
		/// Unlike the other icons, this path sits under Stylesheets, so moving the Icons folder
		/// does not move this file.
		/// </summary>
		internal const string INFO_ICON_PATH = @"Stylesheets\Icons\SeverityInformation.ico";

		/// <summary>
		/// These three values select which messages are listed; each is compared as a plain string,
		/// so the text must stay exactly as written.
		/// </summary>
		internal const string ERRORS_AND_WARNINGS = "ERRORS_AND_WARNINGS";
		internal const string ERRORS_ONLY = "ERRORS_ONLY";
		internal const string WARNINGS_ONLY = "WARNINGS_ONLY";

		internal const string INFORMATION_MESSAGE = "INFORMATION_MESSAGE";
	}
}
