using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the host example's MDI main window on its own UI thread and drives it as a user would:
    /// open a module through its LoadForm, click, answer the dialogs that come up.
    /// </summary>
    public static class Ui
    {
        static Form _main;

        /// <summary>What the run places beside the test host (model documents, temp pages, the Ghostscript link) goes when it ends.</summary>
        static Ui()
        {
            string[] before = Directory.GetFileSystemEntries(Application.StartupPath);
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                foreach (string entry in Directory.GetFileSystemEntries(Application.StartupPath).Except(before))
                    if (Directory.Exists(entry)) Directory.Delete(entry, true); else File.Delete(entry);
            };
        }

        static Form Main
        {
            get
            {
                if (_main == null)
                {
                    ManualResetEvent ready = new ManualResetEvent(false);
                    Thread thread = new Thread(() =>
                    {
                        _main = Host.Program.CreateMainWindow(new string[0]);
                        _main.Shown += delegate { ready.Set(); };
                        Application.Run(_main);
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    ready.WaitOne();
                }
                return _main;
            }
        }

        public static T Run<T>(Func<T> f) { return (T)Main.Invoke(f); }
        public static void Run(Action a) { Main.Invoke(a); }
        /// <summary>For actions that open a modal dialog: queued, not waited for.</summary>
        public static void Post(Action a) { Main.BeginInvoke(a); }

        public static T WaitFor<T>(Func<T> f) where T : class
        {
            for (int i = 0; i < 200; i++)
            {
                T result = Run(f);
                if (result != null) return result;
                Thread.Sleep(50);
            }
            throw new TimeoutException("nothing came up");
        }

        /// <summary>Waits until the condition holds, for what the code does after a dialog closes.</summary>
        public static void Until(Func<bool> condition)
        {
            WaitFor(() => condition() ? new object() : null);
        }

        /// <summary>Closes every window but the host's main window.</summary>
        public static void CloseAll()
        {
            Run(() => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Main).ToList()) f.Close(); });
        }

        /// <summary>Opens the module as the host does and returns its new MDI child.</summary>
        public static Form Open(string module, string bizType = "", string param = "")
        {
            CloseAll();
            Form[] before = Run(() => Main.MdiChildren);
            Post(() => Host.Program.LoadModule(module, bizType, param));
            return WaitFor(() => Main.MdiChildren.FirstOrDefault(f => !before.Contains(f) && !f.IsDisposed));
        }

        public static T Dialog<T>() where T : Form
        {
            return WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
        }

        /// <summary>Waits for a message box, presses the button with the given result, returns its text.</summary>
        public static string Answer(DialogResult button = DialogResult.OK)
        {
            Form box = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"));
            string text = Run(() =>
            {
                ((Button[])Field(box, "buttons")).First(b => b != null && b.Text == button.ToString()).PerformClick();
                return (string)Field(box, "msgbox_text");
            });
            // Once the box is gone, the next call runs after the code that showed it goes on.
            WaitFor(() => Application.OpenForms.Cast<Form>().Contains(box) ? null : box);
            Run(() => { });
            return text;
        }

        /// <summary>The grid under a data-view grid, as the user sees it.</summary>
        public static DataGridView GridRows(AlvaVia.Windows.WinControl.ucECAViewGrid grid)
        {
            return Field<DataGridView>(Field<DevExpress.XtraGrid.GridControl>(grid, "_Grid"), "Grid");
        }

        /// <summary>Answers the open-file dialog that comes up (with that title, if given) with the file, as a user types it.</summary>
        public static void ChooseFile(string path, string title = null)
        {
            Form open = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible && (title == null || f.Text == title)));
            Post(() =>
            {
                Control[] all = open.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToArray();
                all.OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown).OrderByDescending(c => c.Top).First().Text = path;
                all.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static T Field<T>(object o, string name) { return (T)Field(o, name); }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static void Click(object form, string item)
        {
            Post(() => Field<ToolStripItem>(form, item).PerformClick());
        }
    }

    /// <summary>The database of the host's .config, reset from db/schema.sql.</summary>
    public static class Db
    {
        static string Connection { get { return ConfigurationManager.ConnectionStrings["AlvaVia"].ConnectionString; } }

        public static void Reset()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "db", "schema.sql"))) dir = Path.GetDirectoryName(dir);
            Execute(File.ReadAllText(Path.Combine(dir, "db", "schema.sql")));
        }

        public static void Execute(string sql)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Connection))
            {
                conn.Open();
                new NpgsqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Connection))
            {
                conn.Open();
                return new NpgsqlCommand(sql, conn).ExecuteScalar();
            }
        }
    }
}
