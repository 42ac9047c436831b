/*
 * Holds one validation message: its severity category, the statement it belongs to, its text, the
 * kind of problem and the database object and names involved. The constructor sets every value and
 * the setters are private, so an entry cannot change once built. The category's display label is
 * worked out once during construction and kept in CategoryString.
 */
using System;

namespace TSDBOptions
{
    internal class DBValidationError
    {
        internal static readonly string Error = "Error";
        internal static readonly string Warning = "Warning";
        internal static readonly string Information = "Information";

        /// <summary>
        /// The three specific kinds are created together with the related object and its names;
        /// Other is the default and is used for plain messages.
        /// </summary>
        internal enum DBValidationErrorType
        {
            DBValidationErrorType_Other = 0,
            DBValidationErrorType_MissingColumn = 1,
            DBValidationErrorType_MissingTable = 2,
            DBValidationErrorType_MissingProcedure = 3,
        }

        /// <summary>
        /// Severity used both to label and to count messages; ErrorsAndWarnings has no label of its
        /// own.
        /// </summary>
        internal enum ValidationMessageCategory
        {
            ValidationMessageCategory_ErrorsAndWarnings = 0,
            ValidationMessageCategory_ErrorsOnly = 1,
            ValidationMessageCategory_WarningsOnly = 2,
            ValidationMessageCategory_Information = 3,
        }

        internal DBValidationError(ValidationMessageCategory messageCategory, string statementName, string errorMessage = "",
            DBValidationErrorType errorType = DBValidationErrorType.DBValidationErrorType_Other,
            Object relatedObject = null,
            string objectName = "", string objectParentName = "")
        {
            MessageCategory = messageCategory;
            // MessageCategory must be assigned before this call because GetCategoryString reads
            // it; swapping the two lines would label every entry from the default value,
            // ErrorsAndWarnings, and so give each one an empty label.
            CategoryString = GetCategoryString();
            StatementName = statementName;
            ErrorMessage = errorMessage;
            ErrorType = errorType;
            RelatedObject = relatedObject;
            ObjectName = objectName;
            ObjectParentName = objectParentName;
        }

        internal ValidationMessageCategory MessageCategory { get; private set; }

        internal string CategoryString { get; private set; }

        internal string StatementName { get; private set; }

        internal string ErrorMessage { get; private set; }

        internal DBValidationErrorType ErrorType { get; private set; }

        internal Object RelatedObject { get; private set; }

        internal string ObjectName { get; private set; }

        internal string ObjectParentName { get; private set; }

        /// <summary>
        /// ErrorsOnly, WarningsOnly and Information map to the shared label strings; any other
        /// value, including ErrorsAndWarnings, falls through the switch and returns the empty
        /// string.
        /// </summary>
        private string GetCategoryString()
        {
            string categoryString = "";

            switch (MessageCategory)
            {
                case ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly:
                    categoryString = Error;
                    break;
                case ValidationMessageCategory.ValidationMessageCategory_WarningsOnly:
                    categoryString = Warning;
                    break;
                case ValidationMessageCategory.ValidationMessageCategory_Information:
                    categoryString = Information;
                    break;
            }

            return categoryString;
        }
    }
}
