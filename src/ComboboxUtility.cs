using System;
using System.Windows.Forms;

namespace TSDBOptions
{
    internal static class ComboboxUtility
    {
        //---------------------------------------------------------------------
        // Utility routines for handling comboboxes and list boxes
        //---------------------------------------------------------------------
        internal static void SetComboBoxUsingItemData(ComboBox combobox, int itemData)
        {
            // Count is read once; the list is not changed while searching, so the cached value
            // stays valid.
            int count = combobox.Items.Count;

            for (int index = 0; index < count; index++)
            {
                // Every item must be a ComboboxData whose Value is a boxed int; any other item
                // makes the cast throw, and no match leaves the selection unchanged.
                if ((int)(combobox.Items[index] as ComboboxData).Value == itemData)
                {
                    combobox.SelectedIndex = index;
                    return;
                }
            }
        }

        /// <summary>
        /// Items are appended after any already in the list; a null array adds nothing.
        /// </summary>
        internal static void PopulateComboBox(ComboBox combobox, ComboboxData[] listPairs)
        {
            if (listPairs != null)
            {
                foreach (ComboboxData listPair in listPairs)
                    combobox.Items.Add(listPair);
            }
        }

        internal static int GetComboBoxItemData(ComboBox combobox)
        {
            // -1 is returned when nothing is selected, matching the SelectedIndex convention for
            // no selection.
            int data = -1;

            if (combobox.SelectedIndex >= 0)
            {
                data = (int)(combobox.Items[combobox.SelectedIndex] as ComboboxData).Value;
            }

            return data;
        }

        // Select a combobox item by searching for a matching string in combobox item.
        // The item string may contain a description like "DB_Double (Floating Point Numeric)".
        // In this case, the additional description is ignored in the matching string.
        internal static void SetComboBoxUsingItemString(ComboBox combobox, string stringData)
        {
            int index = -1;
            string itemString = null;
            int count = combobox.Items.Count;

            for (int i = 0; i < count; i++)
            {
                itemString = combobox.Items[i].ToString();
                // Only a " (" after the first character counts, so an item that starts with "(" is
                // compared whole.
                index = itemString.IndexOf(" (", StringComparison.Ordinal);
                if (index > 0)
                {
                    // If the string contains addition information in parenthesis, remove it.
                    itemString = itemString.Substring(0, index);
                }
                if (itemString == stringData)
                {
                    combobox.SelectedIndex = i;
                    return;
                }
            }

            // With no match the selection is cleared and the raw string shown as text, so a value
            // not in the list is still kept and visible.
            combobox.SelectedIndex = -1;
            combobox.Text = stringData;
        }

    }
}
