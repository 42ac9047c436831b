// Stand-in for the operating system's Data Link dialog (an OLE DB component that can't run here):
// a small form that edits the connection string.
using System;
using System.Windows.Forms;

namespace OleDbDataLinks
{
    public static class DataLinkDialog
    {
        /// <summary>Shows the connection string for editing; returns the edited string, or null on Cancel.</summary>
        public static string Show(IntPtr owner, string connectionString)
        {
            using (Form form = new Form { Text = "Data Link Properties", Width = 520, Height = 130, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox text = new TextBox { Text = connectionString, Left = 10, Top = 12, Width = 480, Name = "connectionString" };
                Button ok = new Button { Text = "OK", Left = 334, Top = 50, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 415, Top = 50, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(Control.FromHandle(owner)) == DialogResult.OK ? text.Text : null;
            }
        }
    }
}
