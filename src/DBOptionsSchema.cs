/*
 * Models one database schema: its name, comment, editing flag and an ordered list of
 * DBOptionsStatement objects, loaded from and saved to a schema PropertyObject. ReadSettings
 * rebuilds the statement list from the Statements array, handing each element to
 * DBOptionsStatement.ReadSettings. WriteSettings resizes that array to Count and has each
 * statement write itself at its own offset. Names ending in "(NI)" are handled specially: an empty
 * comment is filled from an engine resource string on read, and a comment equal to that resource
 * string is stored as empty on write. Clone produces a copy whose statements are themselves
 * cloned.
 */
using NationalInstruments.TestStand.Interop.API;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TSDBOptions
{
    //=========================================================================
    // INFO FOR A TESTSTAND DATABASE SCHEMA
    //=========================================================================
    internal class DBOptionsSchema : System.Collections.IEnumerable
    {
        /// <summary>
        /// Order is significant, because WriteSettings writes element j of the Statements array
        /// from list position j.
        /// </summary>
        private List<DBOptionsStatement> mDbStatements;
        private const string NAME = "name";
        private const string COMMENT = "comment";
        private const string ALLOW_EDITING = "allowEditing";
        private const string STATEMENTS = "Statements";

        internal string mName;
        internal string mComment;
        /// <summary>
        /// Starts false in the constructor. For names ending in "(NI)", WriteSettings stores false
        /// whatever this field holds.
        /// </summary>
        internal bool mAllowEditing;

        internal DBOptionsSchema()
        {
            //---------------------------------------------
            // Default property values
            //---------------------------------------------
            mName = "";
            mComment = "";
            mAllowEditing = false;
            mDbStatements = new List<DBOptionsStatement>();
        }

        /// <summary>
        /// Copies the three scalar fields and clones each statement in order, so edits to the
        /// copy's statements do not reach the original's statement objects.
        /// </summary>
        internal DBOptionsSchema Clone()
        {
            DBOptionsSchema schemaClone = new DBOptionsSchema();

            schemaClone.mName = mName;
            schemaClone.mAllowEditing = mAllowEditing;
            schemaClone.mComment = mComment;

            foreach (DBOptionsStatement dbStatement in mDbStatements)
            {
                schemaClone.Add(dbStatement.Clone());
            }

            return schemaClone;
        }

        //-----------------------------------------------------------------
        // Statement collection
        //-----------------------------------------------------------------
        internal void Add(DBOptionsStatement statement)
        {
            mDbStatements.Add(statement);
        }

        internal DBOptionsStatement Item(int index)
        {
            // Uses List indexing, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return mDbStatements[index];
        }

        internal int Count
        {
            get { return mDbStatements.Count; }
        }

        internal void Remove(int index)
        {
            mDbStatements.RemoveAt(index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return mDbStatements.GetEnumerator();
        }

        /// <summary>
        /// Reverses count statements in place starting at index; for example, index 1 and count 2
        /// turn [A,B,C] into [A,C,B].
        /// </summary>
        internal void Reverse(int index, int count)
        {
            mDbStatements.Reverse(index, count);
        }

        internal void Insert(int index, DBOptionsStatement statement)
        {
            mDbStatements.Insert(index, statement);
        }

        private void Clear()
        {
            mDbStatements.Clear();
        }

        /// <summary>
        /// The casts to object force a reference comparison. DBOptionsStatement overloads == to
        /// compare columns, so without the casts a different statement with matching columns would
        /// match and its index would be returned. Returns -1 when the instance is absent, and the
        /// first position if the same instance was added twice.
        /// </summary>
        internal int IndexOf(DBOptionsStatement statement)
        {
            int index = -1;
            int count = Count;

            for (int i = 0; i < count; i++)
            {
                if ((object)mDbStatements[i] == (object)statement)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        internal void ReadSettings(Engine engine, PropertyObject schemaPropertyObject)
        {
            PropertyObject statementPropertyObject = null;
            object deleteme;

            //---------------------------------------------
            // Schema name
            //---------------------------------------------
            mName = schemaPropertyObject.GetValString(NAME, 0);

            //---------------------------------------------------------------------
            // Schema comment. Check for "(NI)" at end of name. This indicates
            // an installed schema whose comment may need to be replaced with
            // a resource string.
            //---------------------------------------------------------------------
            mComment = schemaPropertyObject.GetValString(COMMENT, 0);
            // The resource string is used only when both conditions hold. "Foo (NI)" with an empty
            // comment gets the resource text, while "Foo (NI)" with its own comment, or "Foo" with
            // an empty comment, keeps what was stored. The out value is not checked.
            if (mName.EndsWith("(NI)", StringComparison.Ordinal) && String.IsNullOrEmpty(mComment))
            {
                // If there is no comment for the schema, use a resource string value
                mComment = engine.GetResourceString("DATABASEOPTIONS_SCHEMA_COMMENT", mName, "", out deleteme);
            }

            //---------------------------------------------
            // Allow editing property
            //---------------------------------------------
            mAllowEditing = schemaPropertyObject.GetValBoolean(ALLOW_EDITING, 0);

            //---------------------------------------------
            // Statements property
            //---------------------------------------------
            PropertyObject statementsPropertyObject = schemaPropertyObject.GetPropertyObject(STATEMENTS, 0);
            int statementsCount = statementsPropertyObject.GetNumElements();
            // Clearing first makes a repeated read replace the statements instead of adding to
            // them.
            Clear();
            for (int i = 0; i < statementsCount; i++)
            {
                DBOptionsStatement dbStatement = new DBOptionsStatement();
                // Element i of the Statements array becomes list position i, keeping the stored
                // order.
                statementPropertyObject = statementsPropertyObject.GetPropertyObjectByOffset(i, 0);
                dbStatement.ReadSettings(statementPropertyObject);
                Add(dbStatement);
            }
        }

        //---------------------------------------------
        // Write settings
        //---------------------------------------------
        internal void WriteSettings(Engine engine, PropertyObject schemaPropertyObject)
        {
            PropertyObject statementPropertyObject = null;
            bool isInstalledSchema = false;

            //---------------------------------------------
            // Schema name
            //---------------------------------------------
            schemaPropertyObject.SetValString(NAME, 0, mName);

            //---------------------------------------------------------------------
            // Schema comment. Check for "(NI)" at end of name. This indicates an
            // installed schema, which should not store its default comment.
            //---------------------------------------------------------------------

            object deleteme;
            // Looks up the same resource string that ReadSettings may have substituted. If the
            // comment still equals it exactly, an empty comment is written, so reading and then
            // writing an unedited "(NI)" schema stores "" again. A comment that differs in any
            // character is written as it is.
            if (mName.EndsWith("(NI)", StringComparison.Ordinal))
            {
                string schemaComment = engine.GetResourceString("DATABASEOPTIONS_SCHEMA_COMMENT", mName,
                                                                    "", out deleteme);
                if (mComment == schemaComment)
                {
                    isInstalledSchema = true;
                }
            }
            if (isInstalledSchema)
            {
                // Installed schemas should not have a comment property.
                schemaPropertyObject.SetValString(COMMENT, 0, "");
            }
            else
            {
                schemaPropertyObject.SetValString(COMMENT, 0, mComment);
            }

            //---------------------------------------------
            // Allow editing property
            //---------------------------------------------
            if (mName.EndsWith("(NI)", StringComparison.Ordinal))
            {
                // Installed schemas should not have an "allow editing" property in the temp file.
                schemaPropertyObject.SetValBoolean(ALLOW_EDITING, 0, false);
            }
            else
            {
                schemaPropertyObject.SetValBoolean(ALLOW_EDITING, 0, mAllowEditing);
            }

            //---------------------------------------------
            // Statements property
            //---------------------------------------------
            PropertyObject statementsPropertyObject = schemaPropertyObject.GetPropertyObject(STATEMENTS, 0);
            // Resizing the array to Count before the loop ensures each offset j exists, and it
            // drops elements left over from a longer earlier array.
            int statementsCount = Count;
            statementsPropertyObject.SetNumElements(statementsCount, 0);
            for (int j = 0; j < statementsCount; j++)
            {
                DBOptionsStatement dbStatement = Item(j);
                statementPropertyObject = statementsPropertyObject.GetPropertyObjectByOffset(j, 0);
                dbStatement.WriteSettings(statementPropertyObject);
            }
        }
    }
}
