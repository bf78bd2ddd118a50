/*
 * Checks the search results shown in the result grid. Each test builds a temporary folder with
 * Ui.Folder and adds words through Ui.Search as pairs: the text, then "r" for a regular expression
 * or "" for plain. It then runs btnFind_Click and reads the grid with Ui.Rows, sorted, as name,
 * code and one count per word. Toggling the AND, OR and None boxes refilters the shown list
 * without a new search. The tests also cover TSV export, encoding detection, the options'
 * extension table and the viewer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace kFinder2.Tests
{
    public class SearchTests
    {
        [Fact]
        public void Search_CountsPlainAndRegularWordsInTheFilesOfTheType()
        {
            // a.txt and c.log sit at the top and b.txt sits under sub. The fresh form's *.txt type
            // leaves c.log out.
            string dir = Ui.Folder("a.txt", "日本 ab AB abab aXc", "sub/b.txt", "日本 abc", "c.log", "日本 ab");
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                // Worked counts for a.txt: plain ab matches "ab" once and "abab" twice but not
                // "AB", giving 3. Regular A.C matches only "aXc", so the regex ignores case while
                // the plain word does not. b.txt stays out until subfolders are searched.
                Ui.Search(f, dir, "ab", "", "A.C", "r");
                Assert.Equal(new[] { "a.txt UTF-8 3 1" }, Ui.Rows(f));

                f.ckSubDir.Checked = true;
                Ui.Call(f, "btnFind_Click");
                // b.txt's "abc" gives one plain ab match and one A.C match.
                Assert.Equal(new[] { "a.txt UTF-8 3 1", "b.txt UTF-8 1 1" }, Ui.Rows(f));

                // "(" is not a valid regular expression, so the search ends with an error and the
                // list shows only the no-file row.
                f.dataSet1.tFindWord.AddtFindWordRow("(", true);
                Assert.StartsWith("検索中にエラーが発生しました。", Ui.Message(() => Ui.Call(f, "btnFind_Click")));
                Assert.Equal(new[] { "該当ファイルは無し。" }, Ui.Rows(f));
            });
        }

        [Fact]
        public void ResultList_ShowsTheFilesOfAndOrNoneAndTheirCount()
        {
            string dir = Ui.Folder("both.txt", "りんご と バナナ", "one.txt", "りんご", "none.txt", "みかん");
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                ToolStripStatusLabel status = Ui.Get<ToolStripStatusLabel>(f, "StatusLabel1");
                // Under AND only both.txt has both words, and バ.ナ matches once in バナナ.
                Ui.Search(f, dir, "りんご", "", "バ.ナ", "r");
                Assert.Equal(new[] { "both.txt UTF-8 1 1" }, Ui.Rows(f));
                Assert.Equal("1件", status.Text);

                // Checking OR refilters at once; one.txt shows count 0 for the second word.
                Ui.Get<CheckBox>(f, "ckOR").Checked = true;
                Assert.Equal(new[] { "both.txt UTF-8 1 1", "one.txt UTF-8 1 0" }, Ui.Rows(f));
                Assert.Equal("2件", status.Text);

                Ui.Get<CheckBox>(f, "ckAND").Checked = false;
                Ui.Get<CheckBox>(f, "ckOR").Checked = false;
                Ui.Get<CheckBox>(f, "ckNon").Checked = true;
                // None lists the file that matches neither word, with zero counts.
                Assert.Equal(new[] { "none.txt UTF-8 0 0" }, Ui.Rows(f));

                DataGridView list = Ui.Get<DataGridView>(f, "gvFileList");
                Ui.Select(list, 0);
                // A cell click puts the selected file's full path in the status label.
                Ui.Call(f, "gvFileList_CellClick", null, null);
                Assert.Equal(Path.Combine(dir, "none.txt"), status.Text);

                Ui.Get<CheckBox>(f, "ckNon").Checked = false;
                // With no box checked, the list holds only the no-file row and the count reads 0件.
                Assert.Equal(new[] { "該当ファイルは無し。" }, Ui.Rows(f));
                Assert.Equal("0件", status.Text);

                Ui.Select(Ui.Get<DataGridView>(f, "gvFindWord"), 1);
                // The first button confirms deleting バ.ナ, so the rows after the next refilter
                // carry a single count column.
                Ui.Message(() => Ui.Call(f, "btnDelWord_Click"));
                Ui.Get<CheckBox>(f, "ckOR").Checked = true;
                Assert.Equal(new[] { "both.txt UTF-8 1", "one.txt UTF-8 1" }, Ui.Rows(f));
            });
        }

        [Fact]
        public void Export_WritesTheListAsTsv()
        {
            string dir = Ui.Folder("a.txt", "日本 語 語");
            string tsv = Path.Combine(dir, "out.tsv");
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                Ui.Search(f, dir, "日本", "", "語", "r");
                Ui.PickFile(Ui.Get<SaveFileDialog>(f, "saveFileDialog1"), tsv);
                Assert.Equal("TSVファイルを出力しました。", Ui.Message(() => Ui.Call(f, "mnuPutTSV_Click")));
            });
            // The file is read after Run ends. The header holds file name, full path and code,
            // then one column per word. In a.txt, 日本 matches once and regular 語 twice, and each
            // line ends in CRLF.
            Assert.Equal("ファイル名\tフルパス\tコード\t日本\t語\r\na.txt\t" + Path.Combine(dir, "a.txt") + "\tUTF-8\t1\t2\r\n", File.ReadAllText(tsv));
        }

        [Fact]
        public void Search_DetectsTheJapaneseEncodingsAndMarksEmptyFiles()
        {
            string dir = Ui.Folder("empty.txt", "");
            string text = "日本語の文字コードを判別します。\r\n二行目にも日本語があります。\r\n";
            // The same two-line text is written in four encodings, so each file holds 日本語 twice
            // and 二行. once, whatever its bytes.
            foreach (int cp in new[] { 932, 51932, 50220, 65001 })
            {
                File.WriteAllBytes(Path.Combine(dir, cp + ".txt"), Encoding.GetEncoding(cp).GetBytes(text));
            }
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                Ui.Search(f, dir, "日本語", "", "二行.", "r");
                // Each encoding shows its own name, while empty.txt gets 不明 and no counts.
                Assert.Equal(new[] { "50220.txt JIS(JP) 2 1", "51932.txt EUC-JP 2 1", "65001.txt UTF-8 2 1", "932.txt S-JIS 2 1", "empty.txt 不明" }, Ui.Rows(f));
            });
        }

        [Fact]
        public void Options_ExtensionTableIsNormalisedRefusesDuplicatesAndSetsTheSearchCode()
        {
            string dir = Ui.Folder("a.exe", "漢字");
            File.WriteAllBytes(Path.Combine(dir, "b.txt"), Encoding.GetEncoding(51932).GetBytes("漢字"));
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                string duplicate = null, edited = null;
                Ui.When<frmOption>(opt =>
                {
                    // Each frmExt watcher is set inside the options watcher, just before the
                    // button that opens that dialog, because a watcher acts only once. The entry
                    // "TXT" is stored as ".txt".
                    Ui.When<frmExt>(x => { x.tbExt.Text = "TXT"; x.cbCodeName.SelectedValue = 932; x.btnOK.PerformClick(); });
                    Ui.Get<Button>(opt, "btnAddExt").PerformClick();

                    Ui.When<frmExt>(x =>
                    {
                        x.tbExt.Text = ".txt";
                        // Adding .txt again shows the duplicate message and leaves the dialog
                        // open, so the watcher closes it itself.
                        duplicate = Ui.Message(() => x.btnOK.PerformClick());
                        duplicate += " " + x.Visible;
                        x.Close();
                    });
                    Ui.Get<Button>(opt, "btnAddExt").PerformClick();

                    Ui.Select(Ui.Get<DataGridView>(opt, "gvExtType"), 1);
                    // The edit dialog shows the stored extension and the name of code 932, S-JIS,
                    // and the watcher then changes the code to 51932.
                    Ui.When<frmExt>(x => { edited = x.tbExt.Text + " " + x.cbCodeName.Text; x.cbCodeName.SelectedValue = 51932; x.btnOK.PerformClick(); });
                    Ui.Get<Button>(opt, "btnEditExt").PerformClick();
                    opt.numUDLineHeight.Value = 0;
                    Ui.Get<Button>(opt, "btnOK").PerformClick();
                });
                Ui.Call(f, "mnuOption_Click");
                Assert.Equal(".txt は既に登録されています。 True", duplicate);
                Assert.Equal(".txt S-JIS", edited);
                Assert.Equal(0, f.gLineHeight);
                // The name is kept only for positive codes, so the .exe row reads just -9.
                Assert.Equal(new[] { ".exe -9", ".txt 51932 EUC-JP" }, f.dataSet1.tExtType.Cast<DataSet.tExtTypeRow>().Select(r => (r.Extension + " " + r.Code + " " + (r.Code > 0 ? r.CodeName : "")).Trim()));

                f.cbFileType.Text = "*.*";
                // Under *.*, the .exe row keeps a.exe out. b.txt is read as EUC-JP from the table,
                // so 漢字 counts once.
                Ui.Search(f, dir, "漢字", "");
                Assert.Equal(new[] { "b.txt EUC-JP 1" }, Ui.Rows(f));
            });
        }

        [Fact]
        public void Viewer_GetsTheMatchingLinesAndTheSearchRulesForHighlighting()
        {
            string dir = Ui.Folder("x.txt", "一 apple\r\n二 なし\r\n三 a.c\r\n四 abc\r\n", "y.txt", "該当なし");
            Ui.Run(() =>
            {
                Form1 f = Ui.Start();
                f.gLineHeight = 3;
                // Plain a.c matches only the third line literally, and regular APP matches apple
                // in the first line regardless of case. Since both words match in x.txt, AND lists
                // it alone.
                Ui.Search(f, dir, "a.c", "", "APP", "r");
                Ui.Select(Ui.Get<DataGridView>(f, "gvFileList"), 0);
                Ui.Call(f, "btnView_Click");
                frmView v = Application.OpenForms.OfType<frmView>().Single();
                Assert.Equal("x.txt (UTF-8)", v.Text);
                // Only matching lines appear, each prefixed with its number. Line breaks are
                // normalised before the comparison.
                Assert.Equal(":[1]:一 apple\r\n:[3]:三 a.c\r\n", v.azuki1.Text.Replace(Environment.NewLine, "\r\n"));
                // The padding follows the gLineHeight of 3 set before the search.
                Assert.Equal(3, v.azuki1.LinePadding);
                // The first highlight matches a.c literally, so "abc" fails, while the second
                // matches both apple and APP.
                Assert.Equal(new[] { true, false, true, true }, new[] { v.azuki1.Highlights[0].IsMatch("a.c"), v.azuki1.Highlights[0].IsMatch("abc"), v.azuki1.Highlights[1].IsMatch("apple"), v.azuki1.Highlights[1].IsMatch("APP") });
                v.Close();

                Ui.Get<CheckBox>(f, "ckAND").Checked = false;
                // Under None only y.txt is listed, and it has no matching line to show.
                Ui.Get<CheckBox>(f, "ckNon").Checked = true;
                Ui.Select(Ui.Get<DataGridView>(f, "gvFileList"), 0);
                Ui.Call(f, "btnView_Click");
                Assert.Equal("該当行はありません。", Application.OpenForms.OfType<frmView>().Single().azuki1.Text);
            });
        }
    }
}
