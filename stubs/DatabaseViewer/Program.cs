// Stand-in for the host's database viewer program: shows what it was given (connection string,
// DBMS, SQL file and SQL text). With DATABASE_VIEWER_LOG set it appends that to the file instead.
using System;
using System.IO;
using System.Windows.Forms;

namespace DatabaseViewer
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string given = string.Join(Environment.NewLine, args) + Environment.NewLine;
            string log = Environment.GetEnvironmentVariable("DATABASE_VIEWER_LOG");
            if (!string.IsNullOrEmpty(log))
            {
                File.AppendAllText(log, given);
                return;
            }
            Application.Run(new Form
            {
                Text = "Database Viewer",
                Width = 640,
                Height = 480,
                Controls = { new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = given.Replace("\n", "\r\n") } }
            });
        }
    }
}
