/*
 * Public entry points for showing the database options dialog and for reading the options or a
 * single schema into a caller's PropertyObject. It also defines the numeric codes used elsewhere
 * for column, cursor, lock, key, result and statement settings. Each public method checks engine
 * and, where it takes one, the target property object, and throws NullReferenceException naming
 * the null argument. The work itself is handed to DBOptionsUtility, or to
 * DisplayDatabaseOptionsDialogInternal, which shows DBOptionsForm modally.
 */
using NationalInstruments;
using NationalInstruments.TestStand.Interop.API;
using System;
using System.Windows.Forms;
using NationalInstruments.TestStand.Utility;

namespace TSDBOptions
{
	public static class DBOptions
	{

		#region "Constants"

		//Generic
		private const int DefSleepTimeForNonModalDialogs = 100;
		
		private const string DatabaseOptionsTypeFile = "DatabaseOptionsType.ini";

		//session related
		private const string DBSessionName = "*Custom::TSDBOptions";
		private const string DBSessionObject = "TSDBOptionsDialogBox";

		//other
		private const string GenericNullRefernceError = "Null reference is passed as values for the parameters {0}. Please make sure valid property object references " +
			"are passed as values for these parameters.";

		#endregion
		#region "Public Interface"
		
		/// <summary>
		/// Only engine is checked here; a null sequenceContext is replaced later by a new edit
		/// context.
		/// </summary>
		public static void DisplayDatabaseOptionsDialog(Engine engine, string fileName, SequenceContext sequenceContext, 
				string fileDirectory, PropertyObject optionsLoggingPersistentStore, bool fromLegacyModel)
		{
			if (engine != null)
			{
				DisplayDatabaseOptionsDialogInternal(engine, fileName, sequenceContext, fileDirectory,
						optionsLoggingPersistentStore, fromLegacyModel);
				return;
			}

			throw new System.NullReferenceException(string.Format(System.Globalization.CultureInfo.CurrentCulture, GenericNullRefernceError, "engine"));
		}

		public static void ReadDatabaseOptions(Engine engine, PropertyObject databaseOptions, string fileDirectory)
		{
			if (engine != null && databaseOptions != null)
			{
				//Here filename is optional because for reading the values of options such as schema name, logging flag, we don't need the
				//filename. This is to reduce the API complexity for the user.
				string filename = "";
				DBOptionsUtility.ReadDBOptionsFromFile(engine, ref databaseOptions, filename, fileDirectory);				
				return;
			}
			// When both arguments are null, only engine is named in the message.
			string errorStr = null;
			if (engine == null)
			{
				errorStr = string.Format(System.Globalization.CultureInfo.CurrentCulture, GenericNullRefernceError, "engine");
			}
			else
			{
				errorStr = string.Format(System.Globalization.CultureInfo.CurrentCulture, GenericNullRefernceError, "databaseOptions");
			}
			throw new System.NullReferenceException(errorStr);
		}

		public static void ReadDatabaseSchema(Engine engine, string schemaName, PropertyObject databaseSchema,
				string fileDirectory)
		{
			if (engine != null && databaseSchema != null)
			{
				//Here filename is not included in the parameter list of this API. This is because reading an individual schema works with the assumption
				//that schemas are inside the database options file. So, filename will always be the database options file for this case.
				string filename = "";
				DBOptionsUtility.ReadDBSchemaFromFile(engine, schemaName, ref databaseSchema, filename, fileDirectory);
				return;
			}

			string errorStr = null;
			if (engine == null)
			{
				errorStr = string.Format(System.Globalization.CultureInfo.CurrentCulture, GenericNullRefernceError, "engine");
			}
			else
			{
				errorStr = string.Format(System.Globalization.CultureInfo.CurrentCulture, GenericNullRefernceError, "databaseSchema");
			}

			throw new System.NullReferenceException(errorStr);
		}

		#endregion
		#region "Public to this DLL Methods and Enums"

		/// <summary>
		/// DBOptionsColumn stores direction, type and primary key codes as plain numbers, so
		/// renumbering these enums changes how saved schemas are read.
		/// </summary>
		internal enum DBOptionsColumnDirections
		{
			DBOptionsColumnDirection_Input = 1,
			DBOptionsColumnDirection_Output = 2,
			DBOptionsColumnDirection_InOut = 3,
			DBOptionsColumnDirection_ReturnValue = 4
		}

		internal enum DBOptionsColumnTypes
		{
			DBOptionsColumnType_SmallInt = 0,
			DBOptionsColumnType_Integer,
			DBOptionsColumnType_Float,
			DBOptionsColumnType_DoublePrecision,
			DBOptionsColumnType_Bstr,
			DBOptionsColumnType_Boolean,
			DBOptionsColumnType_Binary,
			DBOptionsColumnType_DateTime,
			DBOptionsColumnType_GUID,
			DBOptionsColumnType_VarChar,
			DBOptionsColumnType_BigInt,
			DBOptionsColumnType_UnsignedBigInt
		}

		internal enum DBOptionsCursorLocations
		{
			DBOptionsCursorLocation_None = 0,
			DBOptionsCursorLocation_Server,
			DBOptionsCursorLocation_Client
		}


		internal enum DBOptionsCursorTypes
		{
			DBOptionsCursorType_Unspecified = -1,
			DBOptionsCursorType_ForwardOnly,
			DBOptionsCursorType_Keyset,
			DBOptionsCursorType_Dynamic,
			DBOptionsCursorType_Static
		}

		internal enum DBOptionsLockTypes
		{
			DBOptionsLockType_Unspecified = -1,
			DBOptionsLockType_ReadOnly,
			DBOptionsLockType_Pessimistic,
			DBOptionsLockType_Optimistic,
			DBOptionsLockType_BatchOptimistic
		}

		internal enum DBOptionsPrimaryKeyTypes
		{
			DBOptionsPrimaryKeyType_NotKey = -1,
			DBOptionsPrimaryKeyType_AutoGenerated = 0,
			DBOptionsPrimaryKeyType_StoreGuid,
			DBOptionsPrimaryKeyType_GetValueFromStatement,
			DBOptionsPrimaryKeyType_GetValueFromStoredProc,
			DBOptionsPrimaryKeyType_GetValueFromStoredProcOutputValue = 3,
			DBOptionsPrimaryKeyType_GetValueFromStoredProcReturnValue = 4,
			DBOptionsPrimaryKeyType_UseExpression
		}

		internal enum DBOptionsResultTypes
		{
			DBOptionsResultType_UUT = 0,
			DBOptionsResultType_Step,
			DBOptionsResultType_Property
		}

		internal enum DBOptionsStatementTypes
		{
			/// <summary>
			/// DBDialogDataUtility.NewColumn compares a statement's stored type against RecordSet
			/// (0) to choose between column and parameter naming.
			/// </summary>
			DBOptionsStatementType_RecordSet = 0,
			DBOptionsStatementType_Command,
			DBOptionsStatementType_Procedure
		}

		#endregion
		#region "Private Routines"

		/// <summary>
		/// The modal notification needs a sequence context, so one is created when the caller
		/// passed none.
		/// </summary>
		private static void DisplayDatabaseOptionsDialogInternal(Engine engine, string fileName,
				SequenceContext sequenceContext, string fileDirectory, PropertyObject optionsLoggingPersistentStore,
				bool fromLegacyModel)
		{
			try
			{
				if (sequenceContext == null)
				{
					object dontCare;
					sequenceContext = engine.NewEditContext(null, null, out dontCare);
				}
				using (DBOptionsForm dlg = new DBOptionsForm(engine, fileName, fileDirectory, sequenceContext, optionsLoggingPersistentStore, fromLegacyModel))
				{
					bool prevEnabledForUI;
					// Start and end notifications bracket ShowDialog. The end call sits in
					// finally, so the session number is always handed back even if the dialog
					// throws.
					int currentModalSession = engine.NotifyStartOfModalDialogEx(sequenceContext, out prevEnabledForUI);
					try
					{
						dlg.ShowDialog();
					}
					catch(Exception exc)
					{
						// Exceptions from the dialog are shown in a message box instead of being
						// rethrown. fallbackString is used as the default for the resource lookup.
						object dontCare = null;
						string fallbackString = "An error occurred attempting to make the Database Options dialog box modal to the application.";
						string errorMessage = engine.GetResourceString("DATABASEOPTIONS", "DATABASE_OPTIONS_DIALOG_ERROR", fallbackString, out dontCare);
						DBOptionsUtility.ShowErrorMessageBox(engine, errorMessage, exc, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
					}
					finally
					{
						engine.NotifyEndOfModalDialog(currentModalSession);
					}
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}
			finally
			{
				sequenceContext = null;
			}
		}
		
		#endregion
	}
}
