/*
 * Viewer for one file. Before showing it, the caller fills the public p fields and the two word
 * lists; Load then sets the title, font and highlight patterns. The menu command launches the
 * configured editor on the file.
 */
namespace kFinder2
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	/// 詳細表示フォームのクラス
	public class frmView : System.Windows.Forms.Form
	{

		#region フォームと部品の変数宣言
		public string pFileName;        // 表示するファイルのフルパス
		public string pFileCode;        // 文字コード名
		public string pFontName;        // 表示フォント
		public int pFontSize;           // 表示フォントの大きさ
		public string pEditor;          // エディタ
		public string pEditorOption;    // エディタのコマンドライン
		/// <summary>
		/// The two lists are parallel: entry i of FindWordListRegu is a bool for word i, so a
		/// shorter flag list throws during Load.
		/// </summary>
		public ArrayList FindWordListText = new ArrayList();    // 検索語
		public ArrayList FindWordListRegu = new ArrayList();    // 検索語が正規表現か
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mnuEditor;
		public Sgry.Azuki.WinForms.AzukiControl azuki1;
		#endregion

		public frmView()
		{
			InitializeComponent();
		}

		private void frmView_Load(object sender, EventArgs e)
		{
			this.Text = Path.GetFileName(pFileName) + " (" + pFileCode + ")";
			azuki1.Font = new Font(pFontName, pFontSize);

			// 検索と同じ規則で検索語を強調表示する（正規表現は大文字小文字を区別しない）
			for (int i = 0; i < FindWordListText.Count; i++)
			{
				string w = FindWordListText[i].ToString();
				if ((bool)FindWordListRegu[i])
				{
					// An invalid pattern throws ArgumentException here, while the form is loading.
					azuki1.Highlights.Add(new Regex(w, RegexOptions.IgnoreCase));
				}
				else
				{
					// Plain words are escaped and stay case-sensitive, so "a.b" matches only that
					// exact text.
					azuki1.Highlights.Add(new Regex(Regex.Escape(w)));
				}
			}

			// エディタが未設定のときは開けない
			mnuEditor.Enabled = (pEditor != "");
		}

		// エディタで開く
		private void mnuEditor_Click(object sender, EventArgs e)
		{
			// The path is quoted so that spaces survive, and the options come before it; options
			// "-r" and file "dir\a b.txt" give the arguments -r "dir\a b.txt".
			Process.Start(pEditor, pEditorOption + " \"" + pFileName + "\"");
		}

		#region フォーム作成時のメソッド

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// フォーム作成時メソッド
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnuEditor = new System.Windows.Forms.ToolStripMenuItem();
			this.azuki1 = new Sgry.Azuki.WinForms.AzukiControl();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuEditor});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuStrip1.Size = new System.Drawing.Size(504, 24);
			this.menuStrip1.TabIndex = 0;
			// 
			// mnuEditor
			// 
			this.mnuEditor.Name = "mnuEditor";
			this.mnuEditor.Size = new System.Drawing.Size(100, 20);
			this.mnuEditor.Text = "エディタで開く(&E)";
			this.mnuEditor.Click += new System.EventHandler(this.mnuEditor_Click);
			// 
			// azuki1
			// 
			this.azuki1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.azuki1.Name = "azuki1";
			this.azuki1.TabIndex = 1;
			// 
			// frmView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(504, 381);
			this.Controls.Add(this.azuki1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "frmView";
			this.ShowIcon = false;
			this.Text = "frmView";
			this.Load += new System.EventHandler(this.frmView_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
