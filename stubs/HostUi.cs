// Stand-ins for the host's UI pieces: the expression edit control, the form localizer, the host's
// images, its file dialog (the real WinForms dialogs) and its help call (recorded and printed, not shown).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.Interop.API
{
    public partial class Engine
    {
        /// <summary>The help topics asked for, in order; the stand-in shows no help.</summary>
        public List<int> HelpTopicsShown { get; } = new List<int>();

        /// <summary>
        /// This records and prints the topic instead of opening the help file, as the real engine
        /// does.
        /// </summary>
        public void DisplayHelpTopic(int topicId, string helpFile, string reserved1, string reserved2, string reserved3, string reserved4)
        {
            HelpTopicsShown.Add(topicId);
            Console.WriteLine("Help topic " + topicId + " (help file \"" + helpFile + "\")");
        }

        public bool DisplayFileDialog(string title, string buttonLabel, string initialPath, out string[] selectedPaths, out string[] absolutePaths,
            int options, string defaultExtension, int win32Flags, string fileFilter)
        {
            object filterIndex = Type.Missing, directoryHistoryList = Type.Missing;
            return DisplayFileDialog(title, buttonLabel, initialPath, out selectedPaths, out absolutePaths, options, defaultExtension, win32Flags,
                fileFilter, Type.Missing, ref filterIndex, ref directoryHistoryList);
        }

        /// <summary>Option bit 0x40 asks for a save dialog, otherwise an open dialog; false on Cancel.</summary>
        public bool DisplayFileDialog(string title, string buttonLabel, string initialPath, out string[] selectedPaths, out string[] absolutePaths,
            int options, string defaultExtension, int win32Flags, string fileFilter, object reserved, ref object filterIndex, ref object directoryHistoryList)
        {
            // The button label, Win32 flags, filter index, directory history and every option bit
            // except 0x40 are ignored, though the real dialog uses them. Multiple selection is
            // never turned on, so at most one path comes back.
            selectedPaths = absolutePaths = null;
            using (FileDialog dialog = (options & 0x40) != 0 ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.DefaultExt = defaultExtension;
                dialog.Filter = fileFilter.TrimEnd('|');
                dialog.FileName = initialPath;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                selectedPaths = absolutePaths = dialog.FileNames;
                return true;
            }
        }
    }
}

namespace NationalInstruments.TestStand.Interop.UI
{
    /// <summary>The expression edit's drop-down list of predefined expressions.</summary>
    public class ComboBoxItems
    {
        private readonly ComboBox mList;

        internal ComboBoxItems(ComboBox list)
        {
            mList = list;
        }

        /// <summary>
        /// The image argument is ignored and the drop-down shows captions only, unlike the real
        /// list, which displays the image beside each item.
        /// </summary>
        public void Insert(int index, string expression, string caption, object image)
        {
            mList.Items.Insert(index, new KeyValuePair<string, string>(caption, expression));
        }
    }
}

namespace NationalInstruments.TestStand.Interop.UI.Ax
{
    /// <summary>Edits one line of expression text; picking a predefined item sets the text.</summary>
    public class AxExpressionEdit : UserControl
    {
        private readonly TextBox mText = new TextBox();
        private readonly ComboBox mList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 18, DropDownWidth = 300, Dock = DockStyle.Right, DisplayMember = "Key" };

        public event EventHandler Change;

        public Engine Engine { get; set; }
        public PropertyObject Context { get; set; }
        public int RequiredTypes { get; set; }
        public ComboBoxItems ComboBoxItems { get; private set; }

        public AxExpressionEdit()
        {
            mText.Dock = DockStyle.Fill;
            mText.TextChanged += (sender, e) => Change?.Invoke(this, e);
            mList.SelectionChangeCommitted += (sender, e) => mText.Text = ((KeyValuePair<string, string>)mList.SelectedItem).Value;
            ComboBoxItems = new ComboBoxItems(mList);
            Controls.Add(mText);
            Controls.Add(mList);
            Height = mText.PreferredHeight;
        }

        public override string Text
        {
            get { return mText.Text; }
            set { mText.Text = value; }
        }

        public TSError CheckExpression(out string errorMessage, out int startPos, out int endPos)
        {
            return ExpressionChecker.Check(Text, Context, out errorMessage, out startPos, out endPos);
        }
    }
}

namespace NationalInstruments.TestStand.Utility
{
    /// <summary>Replaces each control text that is a key of the section by that key's string.</summary>
    public class Localizer
    {
        private readonly Engine mEngine;

        public Localizer(Engine engine)
        {
            mEngine = engine;
        }

        public void LocalizeForm(Form form, string section, bool reserved)
        {
            form.Text = Translate(section, form.Text);
            LocalizeControls(form.Controls, section);
        }

        private void LocalizeControls(Control.ControlCollection controls, string section)
        {
            foreach (Control control in controls)
            {
                control.Text = Translate(section, control.Text);
                foreach (ColumnHeader column in (control as ListView)?.Columns.Cast<ColumnHeader>() ?? Enumerable.Empty<ColumnHeader>())
                {
                    column.Text = Translate(section, column.Text);
                }
                foreach (DataGridViewColumn column in (control as DataGridView)?.Columns.Cast<DataGridViewColumn>() ?? Enumerable.Empty<DataGridViewColumn>())
                {
                    column.HeaderText = Translate(section, column.HeaderText);
                }
                LocalizeControls(control.Controls, section);
            }
        }

        private string Translate(string section, string text)
        {
            object found;
            string translated = mEngine.GetResourceString(section, text, text, out found);
            return (bool)found ? translated : text;
        }
    }
}

namespace NationalInstruments.TestStand.TSUtils
{
    /// <summary>The host's images: blank placeholders under the keys the forms read.</summary>
    public static class TSImages
    {
        private static ImageList sImageList;

        public static ImageList ImageList
        {
            get
            {
                if (sImageList == null)
                {
                    sImageList = new ImageList();
                    foreach (string key in new[] { "ArrowUp.ico", "ArrowDown.ico", "ni_folder_opened.ico", "NI_UIControls\\file_save.ico" })
                    {
                        sImageList.Images.Add(key, new Bitmap(16, 16));
                    }
                }
                return sImageList;
            }
        }

        /// <summary>
        /// The engine argument is ignored and the generic application icon is returned, not the
        /// product icon that the real call gives.
        /// </summary>
        public static Icon GetTestStandIcon(Engine engine)
        {
            return SystemIcons.Application;
        }
    }
}
