using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TSDBOptions.Tests
{
    /// <summary>
    /// Opens the options dialog as DBOptions does, on a fresh options folder, and answers the
    /// modal dialogs it raises: message boxes get Answer and their texts are kept in Messages,
    /// any other form goes to OnDialog.
    /// </summary>
    internal sealed class DialogHost : IDisposable
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly Timer mTimer = new Timer { Interval = 50 };
        private readonly HashSet<Form> mSeen = new HashSet<Form>();

        internal Engine Engine { get; } = new Engine();
        internal string Folder { get; } = NewFolder();
        internal DBOptionsForm Form { get; private set; }
        internal List<string> Messages { get; } = new List<string>();
        internal DialogResult Answer { get; set; } = DialogResult.Yes;
        internal Action<Form> OnDialog { get; set; } = form => form.Close();

        /// <summary>Without openForm it only answers the dialogs that the test's own calls raise.</summary>
        internal DialogHost(bool openForm = true)
        {
            mTimer.Tick += (sender, e) => AnswerDialogs();
            mTimer.Start();
            if (openForm)
            {
                object reserved;
                Form = new DBOptionsForm(Engine, "", Folder, Engine.NewEditContext(null, null, out reserved), null, true);
                mSeen.Add(Form);
                Form.Show();
                Get<TabControl>("tabControl1").SelectedIndex = 1;
            }
        }

        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tsdboptions-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Points the database viewer stand-in at a new log file, where it records what it is given.</summary>
        internal static string NewViewerLog()
        {
            string log = Path.Combine(NewFolder(), "viewer.log");
            Environment.SetEnvironmentVariable("DATABASE_VIEWER_LOG", log);
            return log;
        }

        /// <summary>The lines the viewer, a separate process, wrote once it has written them.</summary>
        internal static string[] ReadViewerLog(string log)
        {
            for (int wait = 0; wait < 200 && !File.Exists(log); wait++)
            {
                System.Threading.Thread.Sleep(100);
            }
            System.Threading.Thread.Sleep(500);
            return File.ReadAllLines(log);
        }

        private void AnswerDialogs()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && mSeen.Add(f)).ToList())
            {
                FieldInfo text = open.GetType().GetField("msgbox_text", Members);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(open));
                    open.DialogResult = Answer;
                }
                else
                {
                    OnDialog(open);
                }
            }
        }

        internal T Get<T>(string field)
        {
            return Field<T>(Form, field);
        }

        internal static T Field<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Members).GetValue(owner);
        }

        /// <summary>Raises an event of a control the way user input does, through its protected On method.</summary>
        internal static void Raise(object control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethods(Members).First(m => m.Name == onMethod && m.GetParameters().Length == 1).Invoke(control, new object[] { e });
        }

        internal void Key(Keys keys)
        {
            Raise(Get<CustomTreeView>("treeView"), "OnKeyDown", new KeyEventArgs(keys));
        }

        internal TreeNode Select(params int[] path)
        {
            CustomTreeView tree = Get<CustomTreeView>("treeView");
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (int index in path)
            {
                node = nodes[index];
                node.Expand();
                nodes = node.Nodes;
            }
            tree.SelectedNode = node;
            return node;
        }

        internal void AllowEditing(params int[] schemaPath)
        {
            Select(schemaPath);
            Get<CheckBox>("allowEditingCheckbox").Checked = true;
        }

        public void Dispose()
        {
            mTimer.Dispose();
            Form?.Dispose();
        }
    }
}
