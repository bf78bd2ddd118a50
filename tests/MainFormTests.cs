/*
 * Drives Form1 end to end through the Ui helpers. Each test body runs inside Ui.Run on the shared
 * UI thread, with no settings files beside the program. It opens forms with Ui.Start and calls
 * private handlers by name with Ui.Call. Modal dialogs and message boxes are answered by watchers
 * set with Ui.When, Ui.Message or Ui.PickFile. Each watcher must be set before the call that opens
 * its form, because that call blocks until the form closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace kFinder2.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartAndQuit_KeepsWordsHistoriesExtensionsAndOptions()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                Assert.Equal("kFinder2", f.Text);
                f.dataSet1.tFindWord.AddtFindWordRow("語", true);
                f.dataSet1.tDirHistory.AddtDirHistoryRow("/data");
                f.dataSet1.tFileTypeHistory.AddtFileTypeHistoryRow("*.md");
                f.gFont = "IPAGothic";
                f.gFontSize = 12;
                f.gLineHeight = 0;
                f.gEditor = "/usr/bin/editor";
                f.gEditorOption = "-n";
                Ui.Get<CheckBox>(f, "ckAND").Checked = false;
                Ui.Get<CheckBox>(f, "ckNon").Checked = true;
                f.Width = 700;
                f.Height = 500;
                // Quitting writes each file named in Ui.Files beside the program, and the next
                // line checks that all of them exist.
                Ui.Call(f, "mnuQuit_Click");
                Assert.All(Ui.Files, n => Assert.True(File.Exists(Path.Combine(Application.StartupPath, n)), n));

                // A second form in the same Run starts from the files the first one wrote, not
                // from the empty start that Ui.Run set up.
                Form1 g = Ui.Start();
                Assert.Equal("語 True", g.dataSet1.tFindWord[0].Text + " " + g.dataSet1.tFindWord[0].Regular);
                Assert.Equal("/data", g.dataSet1.tDirHistory[0].Text);
                // The fresh form's type history already held *.txt, and *.md was appended after
                // it, so both come back in that order.
                Assert.Equal(new[] { "*.txt", "*.md" }, g.dataSet1.tFileTypeHistory.Cast<DataSet.tFileTypeHistoryRow>().Select(r => r.Text));
                // With no ExtType.xml at the first start, the extension table holds one row, .exe
                // with code -9, and that row is saved.
                Assert.Equal(".exe -9 対象外", string.Join("|", g.dataSet1.tExtType.Cast<DataSet.tExtTypeRow>().Select(r => r.Extension + " " + r.Code + " " + r.CodeName)));
                Assert.Equal("IPAGothic 12 0 /usr/bin/editor -n", g.gFont + " " + g.gFontSize + " " + g.gLineHeight + " " + g.gEditor + " " + g.gEditorOption);
                // Unchecking AND and checking None leaves OR unchecked too, and the reload keeps
                // all three states.
                Assert.Equal("False False True", Ui.Get<CheckBox>(g, "ckAND").Checked + " " + Ui.Get<CheckBox>(g, "ckOR").Checked + " " + Ui.Get<CheckBox>(g, "ckNon").Checked);
                Assert.Equal("700 500", g.Width + " " + g.Height);
            });
        }

        [Fact]
        public void Search_PutsTheSearchedFolderAndTypeFirstWithoutDuplicatesAndKeepsTen()
        {
            string dir = Ui.Folder();
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                f.dataSet1.tFindWord.AddtFindWordRow("語", false);
                // Twelve searches run, with i from 0 to 11, and the last one repeats d5 and *.5.
                // After i = 10, eleven folders have been searched, so d0 drops out to keep ten.
                // The repeat moves d5 to the front and removes its old place, giving d5, d10 down
                // to d6, then d4 down to d1.
                for (int i = 0; i <= 11; i++)
                {
                    // The folder must exist, because a search on a missing folder is refused and
                    // records no history.
                    Directory.CreateDirectory(Path.Combine(dir, "d" + i));
                    f.cbDir.Text = Path.Combine(dir, "d" + (i == 11 ? 5 : i));
                    f.cbFileType.Text = "*." + (i == 11 ? 5 : i);
                    Ui.Call(f, "btnFind_Click");
                }
                var dirs = f.dataSet1.tDirHistory.Cast<DataSet.tDirHistoryRow>().Select(r => Path.GetFileName(r.Text));
                Assert.Equal(new[] { "d5", "d10", "d9", "d8", "d7", "d6", "d4", "d3", "d2", "d1" }, dirs);
                var types = f.dataSet1.tFileTypeHistory.Cast<DataSet.tFileTypeHistoryRow>().Select(r => r.Text);
                Assert.Equal(new[] { "*.5", "*.10", "*.9", "*.8", "*.7", "*.6", "*.4", "*.3", "*.2", "*.1" }, types);
            });
        }

        [Fact]
        public void Find_RefusesMissingTypeWordsOrFolder()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                f.cbDir.Text = Path.GetTempPath();
                // The checks run in a fixed order: file type, then words, then folder. Each step
                // sets up only what the earlier checks need, so the next message appears.
                f.cbFileType.Text = "";
                Assert.Equal("ファイルの種類を指定してください。", Ui.Message(() => Ui.Call(f, "btnFind_Click")));
                f.cbFileType.Text = "*.txt";
                Assert.Equal("検索語が未登録です。", Ui.Message(() => Ui.Call(f, "btnFind_Click")));
                f.dataSet1.tFindWord.AddtFindWordRow("語", false);
                // A stale result row shows that a refused folder still empties the result list,
                // while the folder history stays empty.
                f.dataSet1.tFileList.AddtFileListRow("old.txt", 65001, "", "1,-1", true, true);
                f.cbDir.Text = "/no/such/folder";
                Assert.Equal("フォルダが存在しません。", Ui.Message(() => Ui.Call(f, "btnFind_Click")));
                Assert.Equal(0, f.dataSet1.tFileList.Rows.Count);
                Assert.Equal(0, f.dataSet1.tDirHistory.Rows.Count);
            });
        }

        [Fact]
        public void WordDialog_AddsEditsAndDeletesAWord()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                string seen = "";
                // The watcher records the title, the button text and OK's enabled state before and
                // after typing. "False True" means OK stays disabled until a word is entered.
                Ui.When<frmFindword>(d =>
                {
                    seen = d.Text + " " + d.btnOK.Text + " " + d.btnOK.Enabled;
                    d.tbWord.Text = "a.c";
                    d.ckRegular.Checked = true;
                    seen += " " + d.btnOK.Enabled;
                    d.btnOK.PerformClick();
                });
                Ui.Call(f, "btnAddWord_Click");
                Assert.Equal("検索語の登録 登録 False True", seen);

                Ui.Select(Ui.Get<DataGridView>(f, "gvFindWord"), 0);
                Ui.When<frmFindword>(d =>
                {
                    seen = d.Text + " " + d.tbWord.Text + " " + d.ckRegular.Checked;
                    d.tbWord.Text = "abc";
                    d.ckRegular.Checked = false;
                    d.btnOK.PerformClick();
                });
                Ui.Call(f, "btnEditWord_Click");
                Assert.Equal("検索語の修正 a.c True", seen);

                f.dataSet1.tFindWord.AddtFindWordRow("消す", false);
                Ui.Select(Ui.Get<DataGridView>(f, "gvFindWord"), 1);
                // Ui.Message presses the first button, which here confirms the deletion; the saved
                // file no longer holds 消す.
                Assert.Equal("「消す」を削除しますかしますか？", Ui.Message(() => Ui.Call(f, "btnDelWord_Click")));
                // Closing the form writes FWord.xml, so the file shows both the edit and the
                // deletion.
                f.Close();
                string saved = File.ReadAllText(Path.Combine(Application.StartupPath, "FWord.xml"));
                Assert.Contains("<Text>abc</Text>", saved);
                Assert.DoesNotContain("消す", saved);
                Assert.Equal("abc False", f.dataSet1.tFindWord[0].Text + " " + f.dataSet1.tFindWord[0].Regular);
            });
        }

        [Fact]
        public void WordListFile_SavedAndOpenedAgainGivesTheSameWords()
        {
            string file = Path.Combine(Ui.Folder(), "words.kfd");
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                f.dataSet1.tFindWord.AddtFindWordRow("一", false);
                f.dataSet1.tFindWord.AddtFindWordRow("二+", true);
                Ui.PickFile(Ui.Get<SaveFileDialog>(f, "saveFileDialog1"), file);
                Ui.Call(f, "mnuSaveAs_Click");
                Assert.Equal("kFinder2 : words.kfd", f.Text);
                // A word added after saving is not in the file, so opening the file must bring
                // back only 一 and 二+.
                f.dataSet1.tFindWord.AddtFindWordRow("三", false);
                f.cbDir.Text = Ui.Folder("a.txt", "一 二 三");
                Ui.Call(f, "btnFind_Click");

                Ui.PickFile(Ui.Get<OpenFileDialog>(f, "openFileDialog1"), file);
                Ui.Call(f, "mnuOpen_Click");
                Assert.Equal(new[] { "一 False", "二+ True" }, f.dataSet1.tFindWord.Cast<DataSet.tFindWordRow>().Select(r => r.Text + " " + r.Regular));
                Assert.Equal(file, f.gFileName);
                // After the open, View opens no viewer form, even though a search ran before it.
                Ui.Call(f, "btnView_Click");
                Assert.Empty(Application.OpenForms.OfType<frmView>());
            });
        }

        [Fact]
        public void About_ShowsTitleAndVersion()
        {
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                string text = null;
                // The about box is modal, so the watcher reads the text of its top-level controls
                // and then closes it, letting the call return.
                Ui.When<frmAboutBox>(a => { text = string.Join(" ", a.Controls.Cast<Control>().Select(c => c.Text)); a.Close(); });
                Ui.Call(f, "mnuAbout_Click");
                Assert.Contains("kFinder2", text);
                Assert.Contains("2.0.0.0", text);
            });
        }
    }
}
