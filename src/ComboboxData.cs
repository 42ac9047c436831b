namespace TSDBOptions
{
    /// <summary>
    /// Pairs display text with a stored value; SetComboBoxUsingItemData and GetComboBoxItemData
    /// expect Value to hold an int.
    /// </summary>
    internal class ComboboxData
    {
        //---------------------------------------------------------------------
        // ComboboxData: Used in database option editor for certain settings.
        // Each item has a text and value property.
        //---------------------------------------------------------------------
        internal string Text { get; set; }
        internal object Value { get; set; }

        internal ComboboxData()
        {

        }

        internal ComboboxData(string text, object value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// The combo box shows this text, and SetComboBoxUsingItemString matches against it.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
