/*
 * Reduces a set of database option statements to one statement per table wherever their columns
 * can be reconciled. UniquifyStatements groups the statements by table name and asks
 * MergeStatements to combine pairs within each group. MergeStatements in turn asks MergeColumns to
 * reconcile the columns position by position, taking the larger size and a compatible type. A
 * successful merge retires both inputs and appends the result to the same group so it can be
 * merged again, and the survivors become the enumerable result. All the work happens in the
 * constructor, so the results are fixed once an instance exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using NationalInstruments.TestStand.Interop.API;

namespace TSDBOptions
{
    /// <summary>
    /// Exposes the surviving statements by index, by Count and through enumeration. A table whose
    /// statements could not all be merged into one contributes several survivors and is also noted
    /// in SampleDuplicateStatements.
    /// </summary>
    class UniquifyStatements : IEnumerable
    {
        /// <summary>
        /// Pairs a statement with a flag that starts true and is cleared when the statement equals
        /// an earlier one or is folded into a merge; only tuples still flagged at the end of their
        /// pass become results.
        /// </summary>
        class StatementTuple
        {
            internal bool Unique { get; set; }
            internal DBOptionsStatement Statement { get; private set; }
            internal StatementTuple(DBOptionsStatement statement)
            {
                Statement = statement;
                Unique = true;
            }
        }

        Engine mEngine;
        /// <summary>
        /// One entry per distinct table name, searched linearly and kept in the order tables are
        /// first seen; each list holds that table's statements and grows during merging as merged
        /// statements are appended.
        /// </summary>
        private List<Tuple<string, List<StatementTuple>>> mStatementsListArray;
        /// <summary>
        /// Statements left unmerged after processing, in group order.
        /// </summary>
        private List<DBOptionsStatement> mUniqueStatements;
        /// <summary>
        /// For each table that ended with more than one surviving statement, holds the statement at
        /// index 0 of its group, which has the most columns of that table's inputs.
        /// </summary>
        internal List<DBOptionsStatement> SampleDuplicateStatements { get; private set; }

        private List<DBOptionsStatement> mStatementList;
        private DBOptionsSchema mSchema;

        /// <summary>
        /// When statementList is null the statements come from the schema itself, but the schema is
        /// walked for foreign keys either way. Grouping has to finish before merging because each
        /// merge pass works on a complete group.
        /// </summary>
        internal UniquifyStatements(Engine engine, DBOptionsSchema schema, List<DBOptionsStatement> statementList = null)
        {
            mEngine = engine;
            mStatementsListArray = new List<Tuple<string, List<StatementTuple>>>();
            mUniqueStatements = new List<DBOptionsStatement>();
            SampleDuplicateStatements = new List<DBOptionsStatement>();
            mStatementList = statementList;
            mSchema = schema;

            PopulateStatementListArray();
            ComputeUniqueStatement();
        }

        private void PopulateStatementListArray()
        {
            if (mStatementList != null)
            {
                foreach (DBOptionsStatement statement in mStatementList)
                {
                    AddStatementTupleListElement(statement);
                }
            }
            else
            {
                foreach (DBOptionsStatement statement in mSchema)
                {
                    AddStatementTupleListElement(statement);
                }
            }
        }

        private void AddStatementTupleListElement(DBOptionsStatement statement)
        {
            // Sort list elements in descending order by the number of columns in the 
            // statements.  This is done to find the superset statements early in the 
            // iteration later.  This is an optimization to attempt to shorten the 
            // processing time.
            //
            List<StatementTuple> statementTupleList = GetStatementTupleListForTableName(statement.TableName);
            // Only the current head is compared, so the list is not fully sorted, but the head
            // always has the most columns: adding counts 2, 5, 3, 5 gives 5, 2, 3, 5, because an
            // equal count is appended rather than placed first.
            if (statementTupleList.Count > 0 && statement.Count > statementTupleList[0].Statement.Count)
            {
                statementTupleList.Insert(0, new StatementTuple(statement));
            }
            else
            {
                statementTupleList.Add(new StatementTuple(statement));
            }
        }

        /// <summary>
        /// Finds the group whose key equals tableName, creating and registering an empty group if
        /// none exists, so the caller always gets a list it can add to.
        /// </summary>
        private List<StatementTuple> GetStatementTupleListForTableName(string tableName)
        {
            List<StatementTuple> statementTupleList = null;
            foreach (Tuple<string, List<StatementTuple>> tuple in mStatementsListArray)
            {
                if (tuple.Item1 == tableName)
                {
                    statementTupleList = tuple.Item2;
                    break;
                }
            }

            if (statementTupleList == null)
            {
                statementTupleList = new List<StatementTuple>();
                mStatementsListArray.Add(new Tuple<string, List<StatementTuple>>(tableName, statementTupleList));
            }

            return statementTupleList;
        }

        /// <summary>
        /// Each group is processed on its own. A statement is compared with every later unretired
        /// statement, and the first successful merge ends that scan and appends the merged
        /// statement to the group, where the outer loop, whose bound is re-read on each pass,
        /// reaches it later and tries to merge it further.
        /// </summary>
        private void ComputeUniqueStatement()
        {
            // Runs before any merge; MergeColumns later compares each column's
            // ForeignKeyTableName.
            SetForeignKeyTableNameForSchema();

            int numSameMergedStatements;
            int numMerges = 0;
            foreach (Tuple<string, List<StatementTuple>> tuple in mStatementsListArray)
            {
                List<StatementTuple> statementTupleList = tuple.Item2;
                numSameMergedStatements = 0;
                for (int mergedTuple1 = 0; mergedTuple1 < statementTupleList.Count; mergedTuple1++)
                {
                    StatementTuple mergedStatementTuple1 = statementTupleList[mergedTuple1];
                    // Statements with no columns never start a comparison and are never returned
                    // from this loop; they only surface through the fallback below.
                    if (mergedStatementTuple1.Unique && mergedStatementTuple1.Statement.Count > 0)
                    {
                        for (int mergedTuple2 = mergedTuple1 + 1; mergedTuple2 < statementTupleList.Count; mergedTuple2++)
                        {
                            StatementTuple mergedStatementTuple2 = statementTupleList[mergedTuple2];
                            if (mergedStatementTuple2.Unique)
                            {
                                // An equal later statement is dropped, and the earlier one stays
                                // in play.
                                if (mergedStatementTuple1.Statement == mergedStatementTuple2.Statement)
                                {
                                    mergedStatementTuple2.Unique = false;
                                }
                                else
                                {
                                    MergeStatements mergeStatements = new MergeStatements(
                                        mergedStatementTuple1.Statement, mergedStatementTuple2.Statement);

                                    // Example: in a group holding A with three columns and then B
                                    // with two that merge, A and B are retired and M, with three
                                    // columns, is appended at index 2. Index 1 is skipped as
                                    // retired, and M, having no later partner, becomes the group's
                                    // single survivor.
                                    if (mergeStatements.MergedStatement != null)
                                    {
                                        mergedStatementTuple1.Unique = mergedStatementTuple2.Unique = false;
                                        statementTupleList.Add(new StatementTuple(mergeStatements.MergedStatement));
                                        // This statement is now retired, so it stops scanning.
                                        // Statements past this point still meet the merged one,
                                        // because each unretired statement is compared with
                                        // everything after it, including anything appended.
                                        break;
                                    }
                                }
                            }
                        }
                        // Still flagged means no later statement merged with it, so it is a final
                        // result.
                        if (mergedStatementTuple1.Unique)
                        {
                            ++numSameMergedStatements;
                            mUniqueStatements.Add(mergedStatementTuple1.Statement);
                        }
                    }
                }

                // Zero survivors happens when every statement in the group has no columns; the
                // head is then returned so the table is still represented. More than one survivor
                // means the table's statements could not be reconciled, and the head is recorded
                // as a sample.
                if (numSameMergedStatements == 0)
                {
                    mUniqueStatements.Add(statementTupleList[0].Statement);
                }

                else if (numSameMergedStatements > 1)
                {
                    ++numMerges;
                    SampleDuplicateStatements.Add(statementTupleList[0].Statement);
                }
            }
        }

        /// <summary>
        /// For each column that names a foreign-key statement other than its own statement, passes
        /// the column and the schema to SQLStrings.SetForeignKeyTableNameForColumn. Columns with a
        /// null or empty name, or one naming their own statement, are skipped.
        /// </summary>
        private void SetForeignKeyTableNameForSchema()
        {
            foreach (DBOptionsStatement statement in mSchema)
            {
                foreach (DBOptionsColumn column in statement)
                {
                    if (!string.IsNullOrEmpty(column.mForeignKeyStatementName) &&
                        (column.mForeignKeyStatementName != statement.mName))
                    {
                        SQLStrings.SetForeignKeyTableNameForColumn(column, mSchema);
                    }
                }
            }
        }

        /// <summary>
        /// Indexes the surviving statements; an out-of-range index throws as List indexing does.
        /// </summary>
        internal DBOptionsStatement Item(int index)
        {
            return mUniqueStatements[index];
        }

        internal int Count { get { return mUniqueStatements.Count; } }

        public IEnumerator GetEnumerator()
        {
            return mUniqueStatements.GetEnumerator();
        }
    }

    /// <summary>
    /// Tries to combine two statements into one whose columns cover both. MergedStatement is null
    /// when the columns at any shared position cannot be reconciled.
    /// </summary>
    class MergeStatements
    {
        internal DBOptionsStatement MergedStatement { get; private set; }

        private DBOptionsStatement mComparisonStatement1;
        private DBOptionsStatement mComparisonStatement2;

        internal MergeStatements(DBOptionsStatement comparisonStatement1, DBOptionsStatement comparisonStatement2)
        {
            mComparisonStatement1 = comparisonStatement1;
            mComparisonStatement2 = comparisonStatement2;

            MergeComparisonStatements();
        }

        private void MergeComparisonStatements()
        {
            bool mergeStatementsSuccess = true;
            DBOptionsStatement statement1 = mComparisonStatement1;
            DBOptionsStatement statement2 = mComparisonStatement2;
            int statementColumnCount1 = statement1.Count;
            int statementColumnCount2 = statement2.Count;

            MergedStatement = new DBOptionsStatement();

            // Only positions present in both statements are reconciled, pairing columns by index
            // and not by name; the first failure abandons the whole merge.
            for (int index = 0; (index < statementColumnCount1) && (index < statementColumnCount2); ++index)
            {
                MergeColumns mergeColumns = new MergeColumns(statement1.Item(index), statement2.Item(index));
                if (mergeColumns.MergedColumn != null)
                {
                    MergedStatement.Add(mergeColumns.MergedColumn);
                }
                else
                {
                    mergeStatementsSuccess = false;
                    break;
                }
            }

            // On success the longer statement's extra columns follow the reconciled ones, and then
            // the type, text and name are set.
            if (mergeStatementsSuccess)
            {
                AddUncheckedColumnsToMergedStatement();
                SetMergedStatementProperties();
            }
            else
            {
                // Discards the partly built statement so callers only need to test for null.
                MergedStatement = null;
            }
        }

        private void AddUncheckedColumnsToMergedStatement()
        {
            // With equal counts the second statement is chosen and startingIndex equals its count,
            // so nothing is added. Example: counts 5 and 3 choose the first statement and add its
            // columns at indexes 3 and 4.
            DBOptionsStatement statement = ((mComparisonStatement1.Count > mComparisonStatement2.Count) ?
                mComparisonStatement1 : mComparisonStatement2);
            int startingIndex = ((mComparisonStatement1.Count < mComparisonStatement2.Count) ?
                mComparisonStatement1.Count : mComparisonStatement2.Count);
            int endingIndex = statement.Count;

            for (int index = startingIndex; index < endingIndex; ++index)
            {
                MergedStatement.Add(statement.Item(index));
            }
        }

        /// <summary>
        /// If either input is a record-set statement, the merged one becomes a record set with that
        /// input's text, preferring the first input. Otherwise type and text keep whatever a new
        /// DBOptionsStatement holds.
        /// </summary>
        private void SetMergedStatementProperties()
        {
            if ((mComparisonStatement1.mStatementType == mComparisonStatement2.mStatementType) &&
                (mComparisonStatement1.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet))
            {
                // Only do this when both statements are creation statements.
                //
                MergedStatement.mStatementType = (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet;
                MergedStatement.mStatementText = mComparisonStatement1.mStatementText;
            }

            else if (mComparisonStatement1.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet)
            {
                MergedStatement.mStatementType = (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet;
                MergedStatement.mStatementText = mComparisonStatement1.mStatementText;
            }

            else if (mComparisonStatement2.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet)
            {
                MergedStatement.mStatementType = (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet;
                MergedStatement.mStatementText = mComparisonStatement2.mStatementText;
            }

            // The name always comes from the first statement; when called from UniquifyStatements,
            // both inputs come from one group keyed by TableName.
            MergedStatement.mName = mComparisonStatement1.TableName;
        }
    }

    /// <summary>
    /// Reconciles two columns at the same position; MergedColumn stays null unless the name,
    /// primary key type and type-and-size checks all pass.
    /// </summary>
    class MergeColumns
    {
        internal DBOptionsColumn MergedColumn { get; private set; }

        private DBOptionsColumn mComparisonColumn1;
        private DBOptionsColumn mComparisonColumn2;
        private int mColumnType;
        private double mSize;

        internal MergeColumns(DBOptionsColumn comparisonColumn1, DBOptionsColumn comparisonColumn2)
        {
            mComparisonColumn1 = comparisonColumn1;
            mComparisonColumn2 = comparisonColumn2;

            MergeComparisonColumns();
        }

        private void MergeComparisonColumns()
        {
            // The type check runs last and only when names and key types match, so mSize and
            // mColumnType are filled before they are read below.
            if ((mComparisonColumn1.mName == mComparisonColumn2.mName) &&
                (mComparisonColumn1.mPrimaryKeyType == mComparisonColumn2.mPrimaryKeyType) &&
                MergeColumnTypeAndSize())
            {
                MergedColumn = new DBOptionsColumn();
                MergedColumn.mColumnType = mColumnType;
                MergedColumn.mSize = mSize;
                MergedColumn.mName = mComparisonColumn1.mName;
                MergedColumn.mPrimaryKeyType = mComparisonColumn1.mPrimaryKeyType;
                MergedColumn.mPrimaryKeyStatementText = mComparisonColumn1.mPrimaryKeyStatementText;
                // Foreign-key data is copied only when both columns agree on the target table.
                // Otherwise these two fields stay as a new DBOptionsColumn has them, and the merge
                // still succeeds.
                if (mComparisonColumn1.ForeignKeyTableName == mComparisonColumn2.ForeignKeyTableName)
                {
                    MergedColumn.ForeignKeyTableName = mComparisonColumn1.ForeignKeyTableName;
                    MergedColumn.mForeignKeyStatementName = mComparisonColumn1.mForeignKeyStatementName;
                }
            }
        }

        /// <summary>
        /// Returns false only when the types differ and either one is Binary; every other mismatch
        /// resolves to a single type. The result depends on argument order: Double first and
        /// VarChar second keeps Double, while the reverse keeps VarChar.
        /// </summary>
        private bool MergeColumnTypeAndSize()
        {
            bool mergeColumnTypeSuccess = true;

            // Size is the larger of the two even if the type check then fails; for example, 50 and
            // 255 give 255.
            mSize = ((mComparisonColumn1.mSize > mComparisonColumn2.mSize) ? mComparisonColumn1.mSize : mComparisonColumn2.mSize);

            if (mComparisonColumn1.mColumnType == mComparisonColumn2.mColumnType)
            {
                mColumnType = mComparisonColumn1.mColumnType;
            }
            else if ((mComparisonColumn1.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary) ||
                     (mComparisonColumn2.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary))
            {
                // Binary merges only with Binary.
                mergeColumnTypeSuccess = false;
            }
            else
            {
                switch (mComparisonColumn1.mColumnType)
                {
                    case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar:
                    case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DoublePrecision:
                        mColumnType = mComparisonColumn1.mColumnType;
                        break;

                    // A GUID first column yields to the second column's type, so GUID first with
                    // DateTime second gives DateTime.
                    case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_GUID:
                        mColumnType = mComparisonColumn2.mColumnType;
                        break;

                    // When it comes first, Bstr or DateTime against any different non-Binary type
                    // widens to VarChar, even against GUID.
                    case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr:
                        if (mComparisonColumn2.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr)
                        {
                            mColumnType = mComparisonColumn1.mColumnType;
                        }
                        else
                        {
                            mColumnType = (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar;
                        }
                        break;

                    case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DateTime:
                        if (mComparisonColumn2.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DateTime)
                        {
                            mColumnType = mComparisonColumn1.mColumnType;
                        }
                        else
                        {
                            mColumnType = (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar;
                        }
                        break;

                    // The first type is none of the named ones, so the second column decides with
                    // the same rules seen from its side.
                    default:
                        switch (mComparisonColumn2.mColumnType)
                        {
                            case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar:
                            case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DoublePrecision:
                                mColumnType = mComparisonColumn2.mColumnType;
                                break;

                            case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_GUID:
                                mColumnType = mComparisonColumn1.mColumnType;
                                break;

                            case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr:
                            case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DateTime:
                                mColumnType = (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar;
                                break;

                            // Neither type is named above, so the larger numeric enum value wins.
                            default:
                                mColumnType = 
                                    ((mComparisonColumn1.mColumnType > mComparisonColumn2.mColumnType) ?
                                    mComparisonColumn1.mColumnType : mComparisonColumn2.mColumnType);
                                break;
                        } // end switch
                        break;
                } // end switch
            }
            return mergeColumnTypeSuccess;
        }
    }
}
