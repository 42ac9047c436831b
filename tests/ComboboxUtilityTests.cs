/*
 * Checks that a short text selects the item whose display text adds a parenthesized description,
 * and that a text matching no item clears the selection but stays in the box.
 */
using System.Windows.Forms;
using Xunit;

namespace TSDBOptions.Tests
{
    public class ComboboxUtilityTests
    {
        [Fact]
        public void SelectsByTextIgnoringDescriptionAndClearsWhenNothingMatches()
        {
            using (ComboBox combobox = new ComboBox())
            {
                ComboboxUtility.PopulateComboBox(combobox, new[] { new ComboboxData("Insert", 1), new ComboboxData("Update (parent)", 2) });

                ComboboxUtility.SetComboBoxUsingItemString(combobox, "Update");
                Assert.Equal(2, ComboboxUtility.GetComboBoxItemData(combobox));

                ComboboxUtility.SetComboBoxUsingItemString(combobox, "Delete");
                Assert.Equal(-1, combobox.SelectedIndex);
                Assert.Equal("Delete", combobox.Text);
            }
        }
    }
}
