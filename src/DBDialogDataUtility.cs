/*
 * Holds the dialog's working copy of the logging settings and schemas, and carries out the edits
 * made to them. The constructor creates empty TestStand containers. InitDBOptionsLogging and
 * InitDBOptionsSchemas then fill the in-memory DBOptionsLogging and DBOptionsSchemas objects,
 * either from the options file or from a caller-supplied persistent store.
 * WriteDBOptionsLoggingAndSchemas pushes those objects back and saves the file. Between these
 * calls, schema, statement and column edits change only the in-memory objects, and new, pasted or
 * imported items are renamed through the GetUnique*Name helpers so that names stay unique within
 * their parent. Copy fills one clipboard slot that all Paste methods read.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.TestStand.Interop.API;
using System.Windows.Forms;

namespace TSDBOptions
{
	internal class DBDialogDataUtility
	{
		#region "Constants"

		private const string NEW_TAG = "NEW";
		private const string SCHEMA_TAG = "SCHEMA";
		private const string STATEMENT_TAG = "STATEMENT";
		private const string COLUMN_TAG = "COLUMN";
		private const string PARAMETER_TAG = "PARAMETER";
		private const int WRITE_FILE_OPTIONS = 4;

		#endregion

		#region "Private Data"
		
		private DBOptionsLogging mDBOptionsLogging;
		private DBOptionsSchemas mDBOptionsSchemas;
		private PropertyObject mDBOptionsLoggingPropObj;
		private PropertyObject mDBOptionsSchemasPropObj;
		
		private PropertyObject mDBOptionsLoggingPersistentStorePropObj;
		private Engine mEngine;
		private string mFileName;
		private string mFileDirectory;
		
		/// <summary>
		/// Single clipboard slot shared by schema, statement and column pasting; each Copy
		/// overwrites it.
		/// </summary>
		private CopiedDataAndType mCopiedDataAndType;

		private class CopiedDataAndType
		{
			object mData;
			string mObjectType = "";

			internal string ObjectType
			{
				get
				{
					return mObjectType;
				}

				set
				{
					mObjectType = value;
				}
			}

			internal object Data
			{
				get
				{
					return mData;
				}

				set
				{
					mData = value;
				}
			}

		}
		#endregion

		#region "Public Methods"

		internal DBDialogDataUtility( Engine engine, PropertyObject dBOptionsLoggingPersistentStorePropObj, string fileName, string fileDirectory)
		{
			mEngine = engine;
			mDBOptionsLoggingPersistentStorePropObj = dBOptionsLoggingPersistentStorePropObj;
			mFileName = fileName;
			mFileDirectory = fileDirectory;
			mCopiedDataAndType = new CopiedDataAndType();
			// Both fields are still null at this point, so a logging container and an empty schema
			// array are created here.
			if (mDBOptionsLoggingPropObj == null)
			{
				mDBOptionsLoggingPropObj = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "DatabaseOptions", 0);
			}
			if (mDBOptionsSchemasPropObj == null)
			{
				mDBOptionsSchemasPropObj = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, true, "NI_DatabaseOptionsSchema", 0);
				mDBOptionsSchemasPropObj.Type.ArrayDimensions.SetBoundsByStrings("[0]", "[]");
			}
			mDBOptionsLogging = new DBOptionsLogging();
			mDBOptionsSchemas = new DBOptionsSchemas();
		}

		/// <summary>
		/// With a persistent store, settings are read from a clone of it, so the store itself
		/// changes only in WriteDBOptionsLoggingAndSchemas. The returned file-read error text stays
		/// empty in that branch.
		/// </summary>
		internal string InitDBOptionsLogging()
		{
			string errorMessage = "";
			if (mDBOptionsLoggingPersistentStorePropObj == null)
			{
				errorMessage = DBOptionsUtility.ReadDBOptionsFromFile(mEngine, ref mDBOptionsLoggingPropObj, mFileName, mFileDirectory);
				mDBOptionsLogging.ReadSettings(mDBOptionsLoggingPropObj);
			}
			else
			{
				PropertyObject currentPropObj = mDBOptionsLoggingPersistentStorePropObj.Clone("", 0);
				mDBOptionsLogging.ReadSettings(currentPropObj);
			}
			return errorMessage;
		}
		
		/// <summary>
		/// Loads the schemas from the options file and then renames duplicate names, adding one
		/// warning line per rename. The return value is the file-read error text.
		/// </summary>
		internal string InitDBOptionsSchemas(ref string warningMessage)
		{
			string errorMessage = DBOptionsUtility.ReadDBSchemasFromFile(mEngine, ref mDBOptionsSchemasPropObj, mFileName, mFileDirectory);
			mDBOptionsSchemas.ReadSettings(mEngine, mDBOptionsSchemasPropObj);
			UniquifySchemaNames(ref warningMessage);
			return errorMessage;
		}
		
		internal DBOptionsSchemas GetDBOptionsSchemas()
		{
			return mDBOptionsSchemas;
		}

		internal DBOptionsLogging GetDBOptionsLogging()
		{
			return mDBOptionsLogging;
		}

		internal DBOptionsSchema GetSchemaItem(int schemaIndex)
		{
			return mDBOptionsSchemas.Item(schemaIndex);
		}

		/// <summary>
		/// Logging settings go to the persistent store when one was given, otherwise to the local
		/// container. The file write afterwards always receives the local container together with
		/// the schema array.
		/// </summary>
		internal void WriteDBOptionsLoggingAndSchemas()
		{
			if (mDBOptionsLoggingPersistentStorePropObj == null)
			{
				mDBOptionsLogging.WriteSettings(mDBOptionsLoggingPropObj);
			}
			else
			{
				mDBOptionsLogging.WriteSettings(mDBOptionsLoggingPersistentStorePropObj);
			}
			mDBOptionsSchemas.WriteSettings(mEngine, mDBOptionsSchemasPropObj);
			DBOptionsUtility.WriteDBOptionsAndSchemasToFile(mEngine, mDBOptionsLoggingPropObj, mDBOptionsSchemasPropObj, mFileName, mFileDirectory);
		}
		
		/// <summary>
		/// Each schema is checked against all the others except itself. For example, with two
		/// schemas named A, the first becomes A(1), and the second, which no longer clashes, keeps
		/// A.
		/// </summary>
		private void UniquifySchemaNames(ref string warningMessage)
		{
			foreach (DBOptionsSchema dbSchema in mDBOptionsSchemas)
			{
				string uniqueSchemaName = GetUniqueSchemaName(dbSchema.mName, dbSchema);
				if (uniqueSchemaName != dbSchema.mName)
				{
					string schemaTag = DBOptionsUtility.Translate(mEngine, SCHEMA_TAG);
					warningMessage += (DBOptionsUtility.Translate(mEngine, "UNIQUE_NAME_WARNING", schemaTag, dbSchema.mName, uniqueSchemaName) + "\r\n");
					dbSchema.mName = uniqueSchemaName;
				}
			}
		}

		/// <summary>
		/// The file is first read as a schema array under DatabaseSchemas; if that read throws, it
		/// is read as a single schema under DatabaseSchema. Results are appended through
		/// InsertSchema, so any (NI) suffix is dropped and names are made unique. schemaObject
		/// receives the collection, the single schema, or null, matching the returned
		/// ImportedSchemaType.
		/// </summary>
		internal DBOptionsForm.ImportedSchemaType ImportSchema(string filePath, ref object schemaObject)
		{
			bool importedAllSchemas = true;
			DBOptionsForm.ImportedSchemaType importType = DBOptionsForm.ImportedSchemaType.ImportedSchemaType_Schemas;
			PropertyObject importedPropObject = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, true, "NI_DatabaseOptionsSchema", 0);
			try
			{
				importedPropObject.ReadEx(filePath, "DatabaseSchemas", 0, TypeConflictHandlerTypes.ConflictHandler_Error);
			}
			catch
			{
				importType = DBOptionsForm.ImportedSchemaType.ImportedSchemaType_Schema;
				importedAllSchemas = false;
			}
			if (importedAllSchemas)
			{
				DBOptionsSchemas importedDBOptionsSchemas = new DBOptionsSchemas();
				importedDBOptionsSchemas.ReadSettings(mEngine, importedPropObject);
				foreach (DBOptionsSchema importedSchema in importedDBOptionsSchemas)
				{
					InsertSchema(importedSchema, mDBOptionsSchemas.Count);
				}
				schemaObject = importedDBOptionsSchemas;
			}
			else
			{
				// The array-typed object from the first attempt is replaced by a non-array
				// container before the single-schema read.
				importedPropObject = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false, "NI_DatabaseOptionsSchema", 0);
				try
				{
					importedPropObject.ReadEx(filePath, "DatabaseSchema", 0, TypeConflictHandlerTypes.ConflictHandler_Error);
				}
				catch
				{
					importType = DBOptionsForm.ImportedSchemaType.ImportedSchemaType_NoSchema;
					schemaObject = null;
					return importType;
				}
				DBOptionsSchema importDBOptionsSchema = new DBOptionsSchema();
				importDBOptionsSchema.ReadSettings(mEngine, importedPropObject);
				InsertSchema(importDBOptionsSchema, mDBOptionsSchemas.Count);
				schemaObject = importDBOptionsSchema;
			}
			return importType;
		}

		/// <summary>
		/// Writes under DatabaseSchemas, the key ImportSchema tries first, so the whole set can be
		/// imported back in one piece.
		/// </summary>
		internal void ExportAllSchemas(string fileName)
		{
			PropertyObject exportedPropObject = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, true, "NI_DatabaseOptionsSchema", 0);
			mDBOptionsSchemas.WriteSettings(mEngine, exportedPropObject);
			exportedPropObject.Write(fileName, "DatabaseSchemas", WRITE_FILE_OPTIONS);
		}
		
		internal void ExportSelectedSchema(string fileName, DBOptionsSchema selectedSchema)
		{
			PropertyObject exportedPropObject = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, false,"NI_DatabaseOptionsSchema", 0);
			selectedSchema.WriteSettings(mEngine, exportedPropObject);
			exportedPropObject.Write(fileName, "DatabaseSchema", WRITE_FILE_OPTIONS);
		}
		
		/// <summary>
		/// Returns true on failure, which means the default schemas file yielded no elements; the
		/// current schemas are then left untouched. On success, every schema whose name ends in
		/// (NI) is removed and the reloaded set is added, while other schemas stay.
		/// </summary>
		internal  bool ReloadSchemas(string schemasFileName, string schemasFileDirectory, DBOptionsUtility.SchemasVersion schemaVersion)
		{
			bool reloadFailed = false;
			PropertyObject reloadPropObj = mEngine.NewPropertyObject(PropertyValueTypes.PropValType_Container, true, "NI_DatabaseOptionsSchema", 0);
			DBOptionsUtility.LoadDefaultSchemasFromFile(mEngine, ref reloadPropObj, schemasFileName, schemasFileDirectory);
			if (reloadPropObj.GetNumElements() != 0)
			{
				if (schemaVersion == DBOptionsUtility.SchemasVersion.SchemasVersion_Schema2xTo40)
				{
					DBOptionsUtility.RenameStepResultPropertyInAllSchemas(reloadPropObj);
				}
				DBOptionsSchemas tempSchemas = new DBOptionsSchemas();
				tempSchemas.ReadSettings(mEngine, reloadPropObj);
				DeleteNISchemas();
				mDBOptionsSchemas.InsertSchemas(tempSchemas);
				tempSchemas = null;
			}
			else
			{
				reloadFailed = true;
			}
			return reloadFailed;
		}
		
		/// <summary>
		/// The loop runs once per original entry but advances realSchemaIndex only past kept
		/// schemas, because Remove shifts later entries down. For [A(NI), B, C(NI)] it removes
		/// index 0, keeps B at index 0, then removes index 1, leaving [B].
		/// </summary>
		private void DeleteNISchemas()
		{
			int realSchemaIndex = 0;
			for (int i = 0, schemasCount = mDBOptionsSchemas.Count; i < schemasCount; i++)
			{
				if (mDBOptionsSchemas.Item(realSchemaIndex).mName.EndsWith("(NI)", StringComparison.Ordinal))
				{
					mDBOptionsSchemas.Remove(realSchemaIndex);
				}
				else
				{
					realSchemaIndex++;
				}
			}
		}
		
		/// <summary>
		/// Stores the reference itself; Paste methods clone it at paste time. As a result, one copy
		/// can be pasted repeatedly, and edits made to the original after copying show up in what
		/// is pasted. copyObject must not be null, because its type is read.
		/// </summary>
		internal void Copy(object copyObject)
		{
			mCopiedDataAndType.Data = copyObject;
			string copiedObjectType = copyObject.GetType().FullName;
			mCopiedDataAndType.ObjectType = copiedObjectType;
		}

		/// <summary>
		/// A trailing (NI) marks a schema that DeleteNISchemas removes on reload, so inserted
		/// schemas lose it. Replace strips every (NI) and Trim drops the leftover space, so "Foo
		/// (NI)" becomes "Foo".
		/// </summary>
		private string InsertSchema(DBOptionsSchema schema, int index)
		{
			string newSchemaName = schema.mName;
			if (newSchemaName.EndsWith("(NI)", StringComparison.Ordinal))
			{
				newSchemaName = schema.mName.Replace("(NI)", "").Trim();
			}
			schema.mName = GetUniqueSchemaName(newSchemaName);
			mDBOptionsSchemas.Insert(index, schema);
			return schema.mName;
		}
		
		/// <summary>
		/// The name is the NEW and SCHEMA resource strings joined by a space; if that name N is
		/// taken, the result is N(1), N(2) and so on.
		/// </summary>
		internal string NewSchema()
		{
			object dontCare = null;
			DBOptionsSchema newSchema = new DBOptionsSchema();
			string newSchemaName = mEngine.GetResourceString("DATABASEOPTIONS", NEW_TAG, null, out dontCare) + " " +
					mEngine.GetResourceString("DATABASEOPTIONS", SCHEMA_TAG, null, out dontCare);
			newSchema.mName = newSchemaName;
			newSchema.mAllowEditing = true;
			return InsertSchema(newSchema, mDBOptionsSchemas.Count);
		}
		
		internal  string PasteSchema(int indexToAdd)
		{
			DBOptionsSchema tempSchema = (mCopiedDataAndType.Data as DBOptionsSchema).Clone();
			string insertedSchemaName = "";
			if (tempSchema != null)
			{
				tempSchema.mAllowEditing = true;
				insertedSchemaName = InsertSchema(tempSchema, indexToAdd);
			}
			return insertedSchemaName;
		}
		
		internal void DeleteSchema(int schemaIndex)
		{
			mDBOptionsSchemas.Remove(schemaIndex);
		}
		
		/// <summary>
		/// Reversing the two-entry range at index exchanges that schema with the next one, so index
		/// must be at most Count - 2. The statement and column Move methods follow the same rule.
		/// </summary>
		internal void MoveSchema(int index)
		{
			mDBOptionsSchemas.Reverse(index, 2);
		}
		
		/// <summary>
		/// Statement names join the resource strings with an underscore, unlike the space used for
		/// schemas, and are unique only within selectedSchema.
		/// </summary>
		internal string NewStatement(DBOptionsSchema selectedSchema)
		{
			object dontCare = null;
			string baseStatementName = mEngine.GetResourceString("DATABASEOPTIONS", NEW_TAG, null, out dontCare) + "_" + mEngine.GetResourceString("DATABASEOPTIONS", STATEMENT_TAG, null, out dontCare);
			DBOptionsStatement newStatement = new DBOptionsStatement();
			newStatement.mName = GetUniqueStatementName(baseStatementName, selectedSchema);
			selectedSchema.Insert(selectedSchema.Count, newStatement);
			return newStatement.mName;
		}
		
		internal string PasteStatement(int statementIndexToAdd, DBOptionsSchema selectedSchema)
		{
			DBOptionsStatement copiedStatement = (mCopiedDataAndType.Data as DBOptionsStatement).Clone();
			string insertedStatementName = "";
			if (copiedStatement != null)
			{
				insertedStatementName = GetUniqueStatementName(copiedStatement.mName, selectedSchema);
				copiedStatement.mName = insertedStatementName;
				selectedSchema.Insert(statementIndexToAdd, copiedStatement);
			}
			return insertedStatementName;
		}
		
		internal void DeleteStatement(int statementIndex, DBOptionsSchema selectedSchema)
		{
			selectedSchema.Remove(statementIndex);
		}
		
		internal void MoveStatement(int statementIndex, DBOptionsSchema selectedSchema)
		{
			selectedSchema.Reverse(statementIndex, 2);
		}
		
		internal string NewColumn(DBOptionsStatement selectedStatement)
		{
			object dontCare = null;

			DBOptionsColumn newColumn = new DBOptionsColumn();
			string newColumnName = "";
			// Record-set statements name new entries after the COLUMN string; other statement
			// types use the PARAMETER string.
			if (selectedStatement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet)
			{
				newColumnName = mEngine.GetResourceString("DATABASEOPTIONS", NEW_TAG, null, out dontCare) + "_" +
						mEngine.GetResourceString("DATABASEOPTIONS", COLUMN_TAG, null, out dontCare);
			}
			else
			{
				newColumnName = mEngine.GetResourceString("DATABASEOPTIONS", NEW_TAG, null, out dontCare) + "_" +
						mEngine.GetResourceString("DATABASEOPTIONS", PARAMETER_TAG, null, out dontCare);
			}
			newColumn.mName = GetUniqueColumnName(newColumnName, selectedStatement);
			selectedStatement.Insert(selectedStatement.Count, newColumn);
			return newColumn.mName;
		}
		
		internal string PasteColumn(int columnIndexToAdd, DBOptionsStatement selectedStatement)
		{
			DBOptionsColumn copiedColumn = (mCopiedDataAndType.Data as DBOptionsColumn).Clone();
			string insertedColumnName = "";
			if (copiedColumn != null)
			{
				insertedColumnName = GetUniqueColumnName(copiedColumn.mName, selectedStatement);
				copiedColumn.mName = insertedColumnName;
				selectedStatement.Insert(columnIndexToAdd, copiedColumn);
			}
			return insertedColumnName;
		}
		
		internal void DeleteColumn(int columnIndex, DBOptionsStatement selectedStatement)
		{
			selectedStatement.Remove(columnIndex);
		}
		
		internal void MoveColumn(int columnIndex, DBOptionsStatement selectedStatement)
		{
			selectedStatement.Reverse(columnIndex, 2);
		}
		
		/// <summary>
		/// The scan restarts after any clash, so each suffix is rechecked against every schema,
		/// while index keeps counting within a pass. With A and A(1) listed in that order, A
		/// becomes A(1) at the first match and A(2) at the second, and the next pass confirms A(2).
		/// selectedSchemaBeforeEditing is skipped so that a renamed schema does not clash with its
		/// own old name.
		/// </summary>
		internal string GetUniqueSchemaName(string schemaName, DBOptionsSchema selectedSchemaBeforeEditing = null)
		{
			string uniqueSchemaName = schemaName;
			int index = 0;
			bool nameIsUnique = false;
			while (nameIsUnique == false)
			{
				nameIsUnique = true;
				foreach (DBOptionsSchema dbSchema in mDBOptionsSchemas)
				{
					if (dbSchema != selectedSchemaBeforeEditing && dbSchema.mName == uniqueSchemaName)
					{
						index = index + 1;
						uniqueSchemaName = schemaName + "(" + Convert.ToString(index) + ")";
						nameIsUnique = false;
					}
				}
			}
			return uniqueSchemaName;
		}

		/// <summary>
		/// Same scheme within one schema's statements; the object casts make the skip test a
		/// reference comparison.
		/// </summary>
		internal string GetUniqueStatementName(string statementName, DBOptionsSchema selectedSchema, DBOptionsStatement selectedStatementBeforeEditing = null)
		{
			int index = 0;
			string uniqueStatementName = statementName;
			bool nameIsUnique = false;
			while (nameIsUnique == false)
			{
				nameIsUnique = true;
				foreach (DBOptionsStatement dbStatement in selectedSchema)
				{
					if ((object)dbStatement != (object)selectedStatementBeforeEditing && dbStatement.mName == uniqueStatementName)
					{
						index = index + 1;
						uniqueStatementName = statementName + "(" + Convert.ToString(index) + ")";
						nameIsUnique = false;
					}
				}
			}
			return uniqueStatementName;
		}

		/// <summary>
		/// Casting to object compares by reference instead of through DBOptionsColumn's field-based
		/// ==, so only that exact instance is skipped.
		/// </summary>
		internal string GetUniqueColumnName(string columnName, DBOptionsStatement selectedStatement, DBOptionsColumn selectedColumnBeforeEditing = null)
		{
			int index = 0;
			string uniqueColumnName = columnName;
			bool nameIsUnique = false;
			while (nameIsUnique == false)
			{
				nameIsUnique = true;
				foreach (DBOptionsColumn dbColumn in selectedStatement)
				{
					if ((object)dbColumn != (object)selectedColumnBeforeEditing && dbColumn.mName == uniqueColumnName)
					{
						index = index + 1;
						uniqueColumnName = columnName + "(" + Convert.ToString(index) + ")";
						nameIsUnique = false;
					}
				}
			}
			return uniqueColumnName;
		}
		
		/// <summary>
		/// Full type name recorded by the last Copy, so the caller can match it to a schema,
		/// statement or column before pasting.
		/// </summary>
		internal string GetTypeOfCopiedObject()
		{
			return mCopiedDataAndType.ObjectType;
		}

		#endregion

	}
}
