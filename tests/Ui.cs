using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace kFinder2.Tests
{
    // Runs Form1 as Program does, on a thread of its own, and reaches its private parts by name.
    static class Ui
    {
        public static readonly string[] Files = { "FWord.xml", "DirHist.xml", "FileHist.xml", "ExtType.xml", "User.xml" };

        // One UI thread for every test: Mono posts the BackgroundWorker's events to the first UI thread.
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread t = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                foreach (Action a in work.GetConsumingEnumerable()) a();
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        // Removes the settings files and CodePage.xml from beside the program (the test host's folder).
        static void Clean()
        {
            foreach (string f in Files.Concat(new[] { "CodePage.xml" }))
            {
                File.Delete(Path.Combine(Application.StartupPath, f));
            }
        }

        // Runs body on the UI thread, with no settings files beside the program and CodePage.xml there.
        public static void Run(Action body)
        {
            Clean();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodePage.xml"), Path.Combine(Application.StartupPath, "CodePage.xml"), true);
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                foreach (Form f in new List<Form>(EachForm())) f.Dispose();
                done.Set();
            });
            bool ended = done.WaitOne(TimeSpan.FromSeconds(60));
            Clean();
            Assert.True(ended, "the test did not end");
            if (error != null) throw new Exception(error.ToString());
        }

        public static Form1 Start()
        {
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }

        static IEnumerable<Form> EachForm()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null) t = t.BaseType;
            return (T)t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        // Calls a private method; an event handler without args is called as a click calls it.
        public static object Call(object o, string name, params object[] args)
        {
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return m.Invoke(o, args.Length == 0 && m.GetParameters().Length == 2 ? new object[] { null, EventArgs.Empty } : args);
        }

        // Acts on the newest modal form of type T (and of the type name, if given) once it shows.
        public static void When<T>(Action<T> act, string typeName = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T found = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible && f.Modal && (typeName == null || f.GetType().Name == typeName)) found = (T)f;
                }
                if (found != null)
                {
                    timer.Dispose();
                    act(found);
                }
            };
            timer.Start();
        }

        // Runs act and gives the text of the message box it shows, closed with its first button.
        public static string Message(Action act)
        {
            string text = null;
            When<Form>(m => { text = Get<string>(m, "msgbox_text"); Get<Button[]>(m, "buttons")[0].PerformClick(); }, "MessageBoxForm");
            act();
            return text;
        }

        // Answers the next file dialog of dlg with path.
        public static void PickFile(FileDialog dlg, string path)
        {
            When<Form>(d => { Get<ComboBox>(dlg, "fileNameComboBox").Text = path; Get<Button>(dlg, "openSaveButton").PerformClick(); }, "DialogForm");
        }

        // A new folder holding the given files (relative name, then text written as UTF-8).
        public static string Folder(params string[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "kFinder2Tests", Guid.NewGuid().ToString("N"));
            for (int i = 0; i < files.Length; i += 2)
            {
                string p = Path.Combine(dir, files[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                File.WriteAllText(p, files[i + 1], new UTF8Encoding(false));
            }
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Searches dir for words (text, then "r" for a regular expression or "" for plain).
        public static void Search(Form1 f, string dir, params string[] words)
        {
            for (int i = 0; i < words.Length; i += 2)
            {
                f.dataSet1.tFindWord.AddtFindWordRow(words[i], words[i + 1] == "r");
            }
            f.cbDir.Text = dir;
            Call(f, "btnFind_Click");
        }

        // The result list as the user sees it: "file name code count count ..." a row.
        public static List<string> Rows(Form1 f)
        {
            List<string> rows = new List<string>();
            foreach (DataGridViewRow r in Get<DataGridView>(f, "gvFileList").Rows)
            {
                List<string> cells = new List<string>();
                for (int i = 3; i < r.Cells.Count; i++) cells.Add(Convert.ToString(r.Cells[i].Value));
                rows.Add(string.Join(" ", cells).TrimEnd());
            }
            rows.Sort();
            return rows;
        }

        public static void Select(DataGridView g, int row)
        {
            g.CurrentCell = g.Rows[row].Cells[g.Columns.Count - 1];
        }
    }
}
