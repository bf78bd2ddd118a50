/*
 * Runs a text search over files in a chosen folder for a user-kept list of words, shows per-file
 * hit counts in a grid, and opens a line view for one file. All state lives in dataSet1: tFindWord
 * holds the words, the two history tables feed the folder and file-type combo boxes, tExtType
 * holds extension settings, tOption holds user settings, and tFileList holds the last search
 * results. infoLoad fills these tables from XML files beside the executable at start-up, and
 * infoSave writes them back when the form closes. btnFind_Click updates the histories, opens
 * frmProgress with this form, and then calls ViewFileList to rebuild gvFileList from tFileList
 * under the AND/OR/none check boxes. Columns 0 to 2 of that grid are hidden and carry the path,
 * code and count string that btnView_Click and getFileListTSV read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace kFinder2
{
    public class Form1 : Form
    {
        // 検索語を記録するファイル名
        public const string FWORD_FNAME = "FWord.xml";

        // 対象フォルダの履歴ファイル名
        public const string DIRHIST_FNAME = "DirHist.xml";

        // ファイルの種類の履歴ファイル名
        public const string FILEHIST_FNAME = "FileHist.xml";

        // 拡張子と文字コードの対応表ファイル名
        public const string Ext_FNAME = "ExtType.xml";

        // ユーザーの設定ファイル名
        public const string USER_FNAME = "User.xml";

        // 対象フォルダとファイルの種類の履歴数
        public const int DIR_COUNT = 10;

        // タイトル文字列
        public const string MAIN_TITLE = "kFinder2";

        // デザイナで使用
        private System.ComponentModel.IContainer components;

        // デザイナで使用
        private MenuStrip menuStrip1;

        // デザイナで使用
        private ToolStripMenuItem mnuFile;

        // デザイナで使用
        private OpenFileDialog openFileDialog1;

        // デザイナで使用
        private SaveFileDialog saveFileDialog1;

        // デザイナで使用
        private Button btnSetDir;

        // デザイナで使用
        private Button btnAddWord;

        // デザイナで使用
        private Button btnEditWord;

        // デザイナで使用
        private Button btnDelWord;

        // デザイナで使用
        private Button btnFind;

        // デザイナで使用
        private Button btnView;

        // デザイナで使用
        private StatusStrip statusStrip1;

        // デザイナで使用
        private ToolStripMenuItem mnuOpen;

        // デザイナで使用
        private ToolStripMenuItem mnuTool;

        // デザイナで使用
        private ToolStripMenuItem mnuHelp;

        // デザイナで使用
        private ToolStripMenuItem mnuSave;

        // デザイナで使用
        private ToolStripMenuItem mnuSaveAs;

        // デザイナで使用
        private ToolStripSeparator toolStripMenuItem1;

        // デザイナで使用
        private ToolStripMenuItem mnuQuit;

        // デザイナで使用
        private ToolStripMenuItem mnuPutClipBoard;

        // デザイナで使用
        private ToolStripMenuItem mnuPutTSV;

        // デザイナで使用
        private ToolStripSeparator toolStripMenuItem3;

        // デザイナで使用
        private ToolStripMenuItem mnuOption;

        // デザイナで使用
        private ToolStripMenuItem mnuAbout;

        // デザイナで使用
        private FolderBrowserDialog folderBrowserDialog1;

        // デザイナで使用
        private DataGridView gvFindWord;

        // デザイナで使用
        private BindingSource tFileListBindingSource;

        // デザイナで使用
        private BindingSource tFindWordBindingSource;

        // デザイナで使用
        private BindingSource tDirHistoryBindingSource;

        // デザイナで使用
        private GroupBox groupBox1;

        // デザイナで使用
        private CheckBox ckNon;

        // デザイナで使用
        private CheckBox ckOR;

        // デザイナで使用
        private CheckBox ckAND;

        // デザイナで使用
        public DataSet dataSet1;

        // デザイナで使用
        public ComboBox cbDir;

        // デザイナで使用
        private DataGridView gvFileList;

        // デザイナで使用
        private DataGridViewTextBoxColumn textDataGridViewTextBoxColumn;

        // デザイナで使用
        private DataGridViewCheckBoxColumn regularDataGridViewCheckBoxColumn;

        // デザイナで使用
        private ToolStripStatusLabel StatusLabel1;

        // デザイナで使用
        private Label label1;

        // デザイナで使用
        private Label label2;

        // デザイナで使用
        private BindingSource tFileTypeHistoryBindingSource;

        // デザイナで使用
        public ComboBox cbFileType;

        // デザイナで使用
        public CheckBox ckSubDir;

        // データグリット用のフラグ
        public bool gViewCheck;

        // 表示フォント
        public string gFont;

        // 表示フォントの大きさ
        public int gFontSize;

        // 行の高さ
        public int gLineHeight;

        // 読込、保存ファイル名
        public string gFileName;

        // エディタ
        public string gEditor;

        // エディタのコマンドライン
        public string gEditorOption;

        /// <summary>
        /// Form1(メインのナビゲーション)クラス
        /// </summary>
        public Form1()
        {
            // InitializeComponent has to run first, because infoLoad writes into dataSet1, the
            // combo boxes, the check boxes and Width/Height, which are all created there. Setting
            // a check box in infoLoad can raise CheckedChanged and so run ViewFileList before the
            // constructor finishes.
            InitializeComponent();

            // ユーザー情報の保存ファイルを読み込む
            infoLoad();

            // 詳細一覧を出力していない状態のフラグを立てる
            gViewCheck = false;

            //　読込、保存ファイル名を未定にする
            gFileName = "";
        }

        #region[リソースクリーンアップ]
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and owns the binding sources, so
            // disposing it releases them together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region[デザイナで作られたもの]
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPutClipBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPutTSV = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOption = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnSetDir = new System.Windows.Forms.Button();
            this.btnAddWord = new System.Windows.Forms.Button();
            this.btnEditWord = new System.Windows.Forms.Button();
            this.gvFileList = new System.Windows.Forms.DataGridView();
            this.tFileListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet1 = new DataSet();
            this.btnDelWord = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.cbDir = new System.Windows.Forms.ComboBox();
            this.tDirHistoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.gvFindWord = new System.Windows.Forms.DataGridView();
            this.textDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.regularDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tFindWordBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckNon = new System.Windows.Forms.CheckBox();
            this.ckOR = new System.Windows.Forms.CheckBox();
            this.ckAND = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbFileType = new System.Windows.Forms.ComboBox();
            this.tFileTypeHistoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ckSubDir = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFileList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFileListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tDirHistoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFindWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFindWordBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tFileTypeHistoryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuTool,
            this.mnuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(504, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuSave,
            this.mnuSaveAs,
            this.toolStripMenuItem1,
            this.mnuQuit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(66, 20);
            this.mnuFile.Text = "ファイル(&F)";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(180, 22);
            this.mnuOpen.Text = "開く(&O)";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(180, 22);
            this.mnuSave.Text = "上書保存(&S)";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Size = new System.Drawing.Size(180, 22);
            this.mnuSaveAs.Text = "名前を付けて保存(&A)...";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuQuit
            // 
            this.mnuQuit.Name = "mnuQuit";
            this.mnuQuit.Size = new System.Drawing.Size(180, 22);
            this.mnuQuit.Text = "終了(&X)";
            this.mnuQuit.Click += new System.EventHandler(this.mnuQuit_Click);
            // 
            // mnuTool
            // 
            this.mnuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPutClipBoard,
            this.mnuPutTSV,
            this.toolStripMenuItem3,
            this.mnuOption});
            this.mnuTool.Name = "mnuTool";
            this.mnuTool.Size = new System.Drawing.Size(61, 20);
            this.mnuTool.Text = "ツール(&T)";
            // 
            // mnuPutClipBoard
            // 
            this.mnuPutClipBoard.Name = "mnuPutClipBoard";
            this.mnuPutClipBoard.Size = new System.Drawing.Size(215, 22);
            this.mnuPutClipBoard.Text = "結果をクリップボードにコピー(&C)";
            this.mnuPutClipBoard.Click += new System.EventHandler(this.mnuPutClipBoard_Click);
            // 
            // mnuPutTSV
            // 
            this.mnuPutTSV.Name = "mnuPutTSV";
            this.mnuPutTSV.Size = new System.Drawing.Size(215, 22);
            this.mnuPutTSV.Text = "結果をTSVに出力(&P)...";
            this.mnuPutTSV.Click += new System.EventHandler(this.mnuPutTSV_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(212, 6);
            // 
            // mnuOption
            // 
            this.mnuOption.Name = "mnuOption";
            this.mnuOption.Size = new System.Drawing.Size(215, 22);
            this.mnuOption.Text = "設定(&O)...";
            this.mnuOption.Click += new System.EventHandler(this.mnuOption_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(62, 20);
            this.mnuHelp.Text = "ヘルプ(&H)";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(137, 22);
            this.mnuAbout.Text = "バージョン(&A)...";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "*.kfd";
            this.openFileDialog1.Filter = "kfdファイル(*.kfd)|*.kfd|全てのファイル(*.*)|*.*";
            // 
            // btnSetDir
            // 
            this.btnSetDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetDir.Location = new System.Drawing.Point(457, 36);
            this.btnSetDir.Name = "btnSetDir";
            this.btnSetDir.Size = new System.Drawing.Size(32, 23);
            this.btnSetDir.TabIndex = 2;
            this.btnSetDir.Text = "...";
            this.btnSetDir.UseVisualStyleBackColor = true;
            this.btnSetDir.Click += new System.EventHandler(this.btnSetDir_Click);
            // 
            // btnAddWord
            // 
            this.btnAddWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddWord.Location = new System.Drawing.Point(414, 122);
            this.btnAddWord.Name = "btnAddWord";
            this.btnAddWord.Size = new System.Drawing.Size(75, 23);
            this.btnAddWord.TabIndex = 5;
            this.btnAddWord.Text = "追加";
            this.btnAddWord.UseVisualStyleBackColor = true;
            this.btnAddWord.Click += new System.EventHandler(this.btnAddWord_Click);
            // 
            // btnEditWord
            // 
            this.btnEditWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditWord.Location = new System.Drawing.Point(414, 151);
            this.btnEditWord.Name = "btnEditWord";
            this.btnEditWord.Size = new System.Drawing.Size(75, 23);
            this.btnEditWord.TabIndex = 6;
            this.btnEditWord.Text = "修正";
            this.btnEditWord.UseVisualStyleBackColor = true;
            this.btnEditWord.Click += new System.EventHandler(this.btnEditWord_Click);
            // 
            // gvFileList
            // 
            this.gvFileList.AllowUserToAddRows = false;
            this.gvFileList.AllowUserToDeleteRows = false;
            this.gvFileList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFileList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFileList.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvFileList.Location = new System.Drawing.Point(12, 278);
            this.gvFileList.Name = "gvFileList";
            this.gvFileList.ReadOnly = true;
            this.gvFileList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvFileList.RowTemplate.Height = 21;
            this.gvFileList.Size = new System.Drawing.Size(480, 67);
            this.gvFileList.TabIndex = 10;
            this.gvFileList.DoubleClick += new System.EventHandler(this.btnView_Click);
            this.gvFileList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFileList_CellClick);
            // 
            // tFileListBindingSource
            // 
            this.tFileListBindingSource.DataMember = "tFileList";
            this.tFileListBindingSource.DataSource = this.dataSet1;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "DataSet";
            this.dataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnDelWord
            // 
            this.btnDelWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelWord.Location = new System.Drawing.Point(414, 180);
            this.btnDelWord.Name = "btnDelWord";
            this.btnDelWord.Size = new System.Drawing.Size(75, 23);
            this.btnDelWord.TabIndex = 7;
            this.btnDelWord.Text = "削除";
            this.btnDelWord.UseVisualStyleBackColor = true;
            this.btnDelWord.Click += new System.EventHandler(this.btnDelWord_Click);
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(23, 238);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(107, 29);
            this.btnFind.TabIndex = 0;
            this.btnFind.Text = "検索";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnView
            // 
            this.btnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnView.Enabled = false;
            this.btnView.Location = new System.Drawing.Point(414, 241);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(75, 23);
            this.btnView.TabIndex = 9;
            this.btnView.Text = "詳細";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 359);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(504, 22);
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel1
            // 
            this.StatusLabel1.Name = "StatusLabel1";
            this.StatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // cbDir
            // 
            this.cbDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDir.DataSource = this.tDirHistoryBindingSource;
            this.cbDir.DisplayMember = "Text";
            this.cbDir.FormattingEnabled = true;
            this.cbDir.Location = new System.Drawing.Point(105, 38);
            this.cbDir.Name = "cbDir";
            this.cbDir.Size = new System.Drawing.Size(334, 20);
            this.cbDir.TabIndex = 1;
            this.cbDir.ValueMember = "Text";
            // 
            // tDirHistoryBindingSource
            // 
            this.tDirHistoryBindingSource.DataMember = "tDirHistory";
            this.tDirHistoryBindingSource.DataSource = this.dataSet1;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "検索するフォルダを選択してください。";
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // gvFindWord
            // 
            this.gvFindWord.AllowUserToAddRows = false;
            this.gvFindWord.AllowUserToDeleteRows = false;
            this.gvFindWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvFindWord.AutoGenerateColumns = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFindWord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvFindWord.ColumnHeadersHeight = 25;
            this.gvFindWord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvFindWord.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.textDataGridViewTextBoxColumn,
            this.regularDataGridViewCheckBoxColumn});
            this.gvFindWord.DataSource = this.tFindWordBindingSource;
            this.gvFindWord.Location = new System.Drawing.Point(12, 101);
            this.gvFindWord.Name = "gvFindWord";
            this.gvFindWord.ReadOnly = true;
            this.gvFindWord.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvFindWord.RowTemplate.Height = 21;
            this.gvFindWord.Size = new System.Drawing.Size(387, 123);
            this.gvFindWord.TabIndex = 11;
            // 
            // textDataGridViewTextBoxColumn
            // 
            this.textDataGridViewTextBoxColumn.DataPropertyName = "Text";
            this.textDataGridViewTextBoxColumn.HeaderText = "検索語";
            this.textDataGridViewTextBoxColumn.Name = "textDataGridViewTextBoxColumn";
            this.textDataGridViewTextBoxColumn.ReadOnly = true;
            this.textDataGridViewTextBoxColumn.Width = 200;
            // 
            // regularDataGridViewCheckBoxColumn
            // 
            this.regularDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.regularDataGridViewCheckBoxColumn.DataPropertyName = "Regular";
            this.regularDataGridViewCheckBoxColumn.HeaderText = "正規";
            this.regularDataGridViewCheckBoxColumn.Name = "regularDataGridViewCheckBoxColumn";
            this.regularDataGridViewCheckBoxColumn.ReadOnly = true;
            this.regularDataGridViewCheckBoxColumn.Width = 35;
            // 
            // tFindWordBindingSource
            // 
            this.tFindWordBindingSource.DataMember = "tFindWord";
            this.tFindWordBindingSource.DataSource = this.dataSet1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckNon);
            this.groupBox1.Controls.Add(this.ckOR);
            this.groupBox1.Controls.Add(this.ckAND);
            this.groupBox1.Location = new System.Drawing.Point(155, 230);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox1.Size = new System.Drawing.Size(188, 39);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // ckNon
            // 
            this.ckNon.AutoSize = true;
            this.ckNon.Location = new System.Drawing.Point(124, 15);
            this.ckNon.Name = "ckNon";
            this.ckNon.Size = new System.Drawing.Size(45, 16);
            this.ckNon.TabIndex = 2;
            this.ckNon.Text = "無し";
            this.ckNon.UseVisualStyleBackColor = true;
            this.ckNon.CheckedChanged += new System.EventHandler(this.ckAND_CheckedChanged);
            // 
            // ckOR
            // 
            this.ckOR.AutoSize = true;
            this.ckOR.Location = new System.Drawing.Point(78, 15);
            this.ckOR.Name = "ckOR";
            this.ckOR.Size = new System.Drawing.Size(40, 16);
            this.ckOR.TabIndex = 1;
            this.ckOR.Text = "OR";
            this.ckOR.UseVisualStyleBackColor = true;
            this.ckOR.CheckedChanged += new System.EventHandler(this.ckAND_CheckedChanged);
            // 
            // ckAND
            // 
            this.ckAND.AutoSize = true;
            this.ckAND.Checked = true;
            this.ckAND.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAND.Location = new System.Drawing.Point(24, 15);
            this.ckAND.Name = "ckAND";
            this.ckAND.Size = new System.Drawing.Size(48, 16);
            this.ckAND.TabIndex = 0;
            this.ckAND.Text = "AND";
            this.ckAND.UseVisualStyleBackColor = true;
            this.ckAND.CheckedChanged += new System.EventHandler(this.ckAND_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "対象フォルダ：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "ファイルの種類：";
            // 
            // cbFileType
            // 
            this.cbFileType.DataSource = this.tFileTypeHistoryBindingSource;
            this.cbFileType.DisplayMember = "Text";
            this.cbFileType.FormattingEnabled = true;
            this.cbFileType.Location = new System.Drawing.Point(105, 68);
            this.cbFileType.Name = "cbFileType";
            this.cbFileType.Size = new System.Drawing.Size(155, 20);
            this.cbFileType.TabIndex = 3;
            this.cbFileType.ValueMember = "Text";
            // 
            // tFileTypeHistoryBindingSource
            // 
            this.tFileTypeHistoryBindingSource.DataMember = "tFileTypeHistory";
            this.tFileTypeHistoryBindingSource.DataSource = this.dataSet1;
            // 
            // ckSubDir
            // 
            this.ckSubDir.AutoSize = true;
            this.ckSubDir.Location = new System.Drawing.Point(309, 71);
            this.ckSubDir.Name = "ckSubDir";
            this.ckSubDir.Size = new System.Drawing.Size(130, 16);
            this.ckSubDir.TabIndex = 4;
            this.ckSubDir.Text = "サブフォルダも検索する";
            this.ckSubDir.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 381);
            this.Controls.Add(this.ckSubDir);
            this.Controls.Add(this.cbFileType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gvFindWord);
            this.Controls.Add(this.cbDir);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnDelWord);
            this.Controls.Add(this.gvFileList);
            this.Controls.Add(this.btnEditWord);
            this.Controls.Add(this.btnAddWord);
            this.Controls.Add(this.btnSetDir);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "kFinder2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFileList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFileListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tDirHistoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFindWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFindWordBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tFileTypeHistoryBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        // ウインドのが閉じられた時の処理
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every table and setting is written only here. Any way of closing that raises
            // FormClosed therefore saves the word list, histories and options.
            infoSave();
        }

        // 情報の読込み
        private void infoLoad()
        {
            // Files are read from the executable's folder. A separator is appended unless the path
            // has length 3, as in "C:\", which already ends with one.
            string fname = System.Windows.Forms.Application.StartupPath;
            if(fname.Length != 3)
            {
                fname=fname+"\\";
            }

            // 検索語のファイルを読出す
            if (System.IO.File.Exists(fname + FWORD_FNAME))
            {
                // A missing file is not an error. The table stays as it is, and the defaults below
                // cover the tables that must not be empty.
                dataSet1.tFindWord.ReadXml(fname + FWORD_FNAME);
            }

            // 対象フォルダの履歴のファイルを読出す
            if(System.IO.File.Exists(fname + DIRHIST_FNAME))
            {
                dataSet1.tDirHistory.ReadXml(fname + DIRHIST_FNAME);
            }
            // Shows up to DIR_COUNT entries in the drop-down, the same cap that UpdateDirList
            // keeps on the history.
            cbDir.MaxDropDownItems = DIR_COUNT;

            // ファイルの種類の履歴のファイルを読出す
            if (System.IO.File.Exists(fname + FILEHIST_FNAME))
            {
                dataSet1.tFileTypeHistory.ReadXml(fname + FILEHIST_FNAME);
            }
            cbFileType.MaxDropDownItems = DIR_COUNT;
            // Seeds "*.txt" when no history was loaded. The combo box then has a value, and
            // btnFind_Click refuses to search with an empty file type.
            if (dataSet1.tFileTypeHistory.Rows.Count < 1)
            {
                dataSet1.tFileTypeHistory.AddtFileTypeHistoryRow("*.txt");
            }
 
            // 拡張子と文字コードの対応表のファイルを読出す
            if (System.IO.File.Exists(fname + Ext_FNAME))
            {
                dataSet1.tExtType.ReadXml(fname + Ext_FNAME);
            }
            // When the table is empty, one row is seeded with code -9. ViewFileList skips result
            // rows that carry that same code.
            if (dataSet1.tExtType.Rows.Count < 1)
            {
                dataSet1.tExtType.AddtExtTypeRow(".exe", -9, "対象外");
            }

            // 設定の初期化
            gEditor="";
            // These defaults hold when User.xml is missing or lacks a key, because only keys found
            // in the file overwrite them.
            gEditorOption="";
            gFont = "MS UI Gothic";
            gFontSize = 9;
            gLineHeight = 1;

            // 設定のファイルを読出す
            if(System.IO.File.Exists(fname + USER_FNAME))
            {
                // Keys are matched by exact, case-sensitive text, and unknown keys are ignored.
                // Values are parsed with int.Parse and bool.Parse, which accept the int.ToString
                // and "True"/"False" forms that infoSave writes.
                dataSet1.tOption.ReadXml(fname + USER_FNAME);

                foreach( DataSet.tOptionRow o in dataSet1.tOption)
                {
                    if(o.Key == "Font")
                    {
                        gFont = o.Value;
                    }
                    if(o.Key == "FontSize")
                    {
                        gFontSize = int.Parse(o.Value);
                    }
                    if(o.Key == "LineHeight")
                    {
                        gLineHeight = int.Parse(o.Value);
                    }
                    if (o.Key == "Editor")
                    {
                        gEditor = o.Value;
                    }
                    if (o.Key == "EditorOption")
                    {
                        gEditorOption = o.Value;
                    }
                    if(o.Key == "And")
                    {
                        ckAND.Checked = bool.Parse(o.Value);
                    }
                    if(o.Key == "Or")
                    {
                        ckOR.Checked = bool.Parse(o.Value);
                    }
                    if(o.Key == "Non")
                    {
                        ckNon.Checked = bool.Parse(o.Value);
                    }
                    if(o.Key == "Width")
                    {
                        // Width and Height set here pass through Form1_Resize, so a saved size
                        // below 480 by 400 is raised to that minimum.
                        this.Width = int.Parse(o.Value);
                    }
                    if(o.Key == "Height")
                    {
                        this.Height = int.Parse(o.Value);
                    }
                }
            }
        }

        // 情報の登録
        private void infoSave()
        {
            // Builds the same folder prefix as infoLoad so that the files written here are the
            // ones read on the next start.
            string fname = System.Windows.Forms.Application.StartupPath;
            if (fname.Length != 3)
            {
                fname = fname + "\\";
            }

            // 検索語のファイルを登録する
            dataSet1.tFindWord.WriteXml(fname + FWORD_FNAME);

            // 対象フォルダの履歴のファイルを登録する
            dataSet1.tDirHistory.WriteXml(fname + DIRHIST_FNAME);

            // ファイルの種類の履歴のファイルを登録する
            dataSet1.tFileTypeHistory.WriteXml(fname + FILEHIST_FNAME);

            // 拡張子と文字コードの対応表のファイルを登録する
            dataSet1.tExtType.WriteXml(fname + Ext_FNAME);

            // 設定のファイルを登録する
            dataSet1.tOption.Rows.Clear();
            // tOption is cleared just before this and rebuilt, so each key appears once. The order
            // does not matter, because infoLoad looks rows up by key.
            dataSet1.tOption.AddtOptionRow("Font", gFont);
            dataSet1.tOption.AddtOptionRow("FontSize", gFontSize.ToString());
            dataSet1.tOption.AddtOptionRow("LineHeight", gLineHeight.ToString());
            dataSet1.tOption.AddtOptionRow("Editor", gEditor);
            dataSet1.tOption.AddtOptionRow("EditorOption", gEditorOption);
            dataSet1.tOption.AddtOptionRow("And", ckAND.Checked.ToString());
            dataSet1.tOption.AddtOptionRow("Or", ckOR.Checked.ToString());
            dataSet1.tOption.AddtOptionRow("Non", ckNon.Checked.ToString());
            dataSet1.tOption.AddtOptionRow("Width", this.Width.ToString());
            dataSet1.tOption.AddtOptionRow("Height", this.Height.ToString());
            dataSet1.tOption.WriteXml(fname + USER_FNAME);
        }

        // 表示フィールドに入力されているフォルダ名を履歴リストに登録する
        private void UpdateDirList()
        {
            // The text typed or picked in the combo box is captured first, because changing the
            // bound history rows can change what the box displays.
            string mdir = cbDir.Text;
            string tdir;
            bool doAdd = true;

            // 表示フィールドに入力されているフォルダ名と履歴リストの一箇所でも同じとき、登録しない。
            foreach (DataSet.tDirHistoryRow r in dataSet1.tDirHistory)
            {
                // The comparison is exact and case-sensitive, so "C:\a" and "c:\a" are kept as two
                // entries.
                if (r.Text == mdir)
                {
                    doAdd = false;
                }
            }
            // 登録
            if (doAdd)
            {
                // A new folder is appended at the end. The loop below then moves it to the top.
                dataSet1.tDirHistory.AddtDirHistoryRow(mdir);
            }

            // 表示フィールドに入力されているフォルダ名を先頭に持ってくる
            for (int i = dataSet1.tDirHistory.Rows.Count - 1; i > 0; i--)
            {
                // Walking from the last row up to row 1, the matching text is swapped one place
                // upward at each step, so it ends at index 0. For example, [A,B,C] with C selected
                // becomes [A,C,B] at i=2 and [C,A,B] at i=1.
                tdir = dataSet1.tDirHistory[i].Text;
                if (tdir == mdir)
                {
                    dataSet1.tDirHistory[i].Text = dataSet1.tDirHistory[i - 1].Text;
                    dataSet1.tDirHistory[i - 1].Text = tdir;
                }
            }

            // 登録件数を10件に抑える。
            while (dataSet1.tDirHistory.Rows.Count > DIR_COUNT)
            {
                // Each pass removes the row at index DIR_COUNT, the first one past the cap. The
                // selected folder is already at index 0, so it is never the one dropped.
                dataSet1.tDirHistory[DIR_COUNT].Delete();
            }

            // 登録の主旨から言うと必要のない処理だけど、念のためコンボボックスに表示フィールドに入力されているフォルダ名を表示
            cbDir.Text = mdir;
        }

        // 表示フィールドに入力されているファイルの種類を履歴リストに登録する
        private void UpdateFileTypeList()
        {
            // Does the same as UpdateDirList, using the file-type history. The selected pattern is
            // appended if new, bubbled to index 0, and the list is capped at DIR_COUNT.
            string mtype = cbFileType.Text;
            string ttype;
            bool doAdd = true;

            // 表示フィールドに入力されているファイルの種類と履歴リストの一箇所でも同じときは、登録しない。
            foreach (DataSet.tFileTypeHistoryRow r in dataSet1.tFileTypeHistory)
            {
                if (r.Text == mtype)
                {
                    doAdd = false;
                }
            }
            // 登録
            if (doAdd)
            {
                dataSet1.tFileTypeHistory.AddtFileTypeHistoryRow(mtype);
            }

            // 表示フィールドに入力されているファイルの種類を先頭に持ってくる
            for (int i = dataSet1.tFileTypeHistory.Rows.Count - 1; i > 0; i--)
            {
                ttype = dataSet1.tFileTypeHistory[i].Text;
                if (ttype == mtype)
                {
                    dataSet1.tFileTypeHistory[i].Text = dataSet1.tFileTypeHistory[i - 1].Text;
                    dataSet1.tFileTypeHistory[i - 1].Text = ttype;
                }
            }

            // 登録件数を10件に抑える。
            while (dataSet1.tFileTypeHistory.Rows.Count > DIR_COUNT)
            {
                dataSet1.tFileTypeHistory[DIR_COUNT].Delete();
            }

            // 登録の主旨から言うと必要のない処理だけど、念のためコンボボックスに表示フィールドに入力されているファイルの種類を表示
            cbFileType.Text = mtype;
        }

        // 結果を出力する。
        private void ViewFileList()
        {
            // 初期化
            gvFileList.Columns.Clear();
            // The layout is 0 = full path, 1 = code number, 2 = count string (these three are
            // hidden), 3 = file name, 4 = code label, then one column per search word. With 3
            // words that gives 8 columns.
            gvFileList.ColumnCount = gvFindWord.Rows.Count + 5;
            gvFileList.Columns[0].Visible = false;
            gvFileList.Columns[1].Visible = false;
            gvFileList.Columns[2].Visible = false;
            gvFileList.Columns[3].HeaderCell.Value = "ファイル名";
            gvFileList.Columns[3].Width = 200;
            gvFileList.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gvFileList.Columns[4].HeaderCell.Value = "コード";
            gvFileList.Columns[4].Width = 50;
            for (int i = 0; i < gvFindWord.Rows.Count; i++)
            {
                // Each word column is headed by the word text from column 0 of gvFindWord, in the
                // same order as the counts in Calc.
                gvFileList.Columns[i + 5].HeaderCell.Value = gvFindWord.Rows[i].Cells[0].Value;
                gvFileList.Columns[i + 5].Width = 50;
            }

            // ind is the grid index of the row just added. It counts from 0 because clearing the
            // columns leaves the grid with no rows.
            int ind = 0;
            bool doAdd;
            foreach (DataSet.tFileListRow r in dataSet1.tFileList)
            {
                // Rows with code -9 are left out before any condition is checked.
                if (r.Code == -9) continue;

                // The checked conditions are combined with OR, so a row is shown if any checked
                // box matches it. With AND and none checked, a row with And=false and Or=true is
                // hidden. Rows with code -8 are shown whatever is checked.
                doAdd = false;
                // AND条件のとき
                if (ckAND.Checked && r.And)
                {
                    doAdd = true;
                }
                // OR条件のとき
                if (ckOR.Checked && r.Or)
                {
                    doAdd = true;
                }
                // 条件無しのとき
                if (ckNon.Checked && !r.And && !r.Or)
                {
                    doAdd = true;
                }
                // 形式が不明なファイルの対応
                if (r.Code == -8)
                {
                    doAdd = true;
                }

                if (doAdd)
                {

                    string sFname = System.IO.Path.GetFileName(r.Name);
                    string sCodeName = r.CodeName;
                    // These four code numbers get fixed labels, and any other code keeps the
                    // CodeName stored with the result row.
                    switch (r.Code)
                    {
                        case 932:   sCodeName = "S-JIS"; break;
                        case 50220: sCodeName = "JIS(JP)"; break;
                        case 51932: sCodeName = "EUC-JP"; break;
                        case 65001: sCodeName = "UTF-8"; break;
                    }

                    // 実行結果データから該当結果をデータグリットへセットする
                    string[] words = r.Calc.Split(',');
                    // The hidden cells keep the path, code and Calc string so that btnView_Click
                    // can reopen the file with the same code and get the per-word counts.
                    gvFileList.Rows.Add(r.Name, r.Code, r.Calc, sFname, sCodeName);
                    int x = 5;
                    // Calc holds one count per search word, each followed by a comma. Stopping at
                    // Length - 1 drops the empty piece after the last comma. For example, "2,0,5,"
                    // splits into 4 pieces, and 3 counts go into columns 5, 6 and 7. Counts of words
                    // deleted since the search have no column, so they are not shown.
                    for (int s = 0; s < words.Length -1 && x < gvFileList.ColumnCount; s++)
                    {
                        // Rows are addressed by ind rather than by the return value of Rows.Add,
                        // so ind must stay in step with every Add in this loop.
                        gvFileList.Rows[ind].Cells[x].Value = words[s];
                        x = x + 1;
                    }
                    ind = ind + 1;
                }
            }

            // ステータスに表示する文字列を作る
            StatusLabel1.Text = gvFileList.Rows.Count.ToString() + "件";

            // 結果なしのとき
            if (gvFileList.Rows.Count == 0)
            {
                // The status text was set before this row is added, so it still reads "0件".
                // gViewCheck=false makes btnView_Click and gvFileList_CellClick ignore this
                // placeholder row.
                gvFileList.Rows.Add("", "", "", "該当ファイルは無し。", "");
                gViewCheck = false;
                btnView.Enabled = false;
                return;
            }

            // Results are only marked as viewable once at least one real row exists.
            gViewCheck = true;
            btnView.Enabled = true;

        }



        // 対象フォルダを選択する
        private void btnSetDir_Click(object sender, EventArgs e)
        {
            // Only an OK result changes the folder, and Cancel keeps the current text.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                cbDir.Text = folderBrowserDialog1.SelectedPath;
            }
            folderBrowserDialog1.Dispose();
        }


        // メニュー処理----------------------------------------------------------


        // 開く
        private void mnuOpen_Click(object sender, EventArgs e)
        {
            // The name is cleared so the dialog does not offer the last chosen file.
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string v = openFileDialog1.FileName;

                // Clearing first makes the file replace the word list instead of adding to it.
                dataSet1.tFindWord.Rows.Clear();
                dataSet1.tFindWord.ReadXml(v);
                gFileName = v;

                // 詳細表示ボタンを押下禁止にする
                gViewCheck = false;
                // Results are tied to word positions. The counts in Calc are matched to gvFindWord
                // rows by index, so after loading a new list the old results cannot be viewed.
                btnView.Enabled = false;

                this.Text = MAIN_TITLE + " : " + System.IO.Path.GetFileName(v);
            }
            openFileDialog1.Dispose();
        }

        // 設定
        private void mnuOption_Click(object sender, EventArgs e)
        {
            // The current values are copied into the dialog, and tExtType is copied row by row
            // into the dialog's own dataSet2. Cancel therefore leaves dataSet1 unchanged.
            frmOption opt = new frmOption();

            // 現在値をセット
            opt.cbFont.Text = gFont;
            opt.numUDFontSize.Value = gFontSize;
            opt.tbEditor.Text = gEditor;
            opt.tbEditorOption.Text = gEditorOption;
            opt.numUDLineHeight.Value = gLineHeight;
            opt.dataSet2.tExtType.Rows.Clear();
            foreach (DataSet.tExtTypeRow r in dataSet1.tExtType)
            {
                opt.dataSet2.tExtType.AddtExtTypeRow(r.Extension, r.Code, r.CodeName);
            }

            DialogResult res = opt.ShowDialog();
            if (res == DialogResult.OK)
            {
                // OKボタンが押されたとき
                gFont = opt.cbFont.Text;
                gFontSize = (int)opt.numUDFontSize.Value;
                gEditor = opt.tbEditor.Text;
                gEditorOption = opt.tbEditorOption.Text;
                gLineHeight = (int)opt.numUDLineHeight.Value;
                // On OK, the extension table is rebuilt in full from the dialog's copy, so rows
                // removed there are removed here as well.
                dataSet1.tExtType.Rows.Clear();
                foreach (DataSet.tExtTypeRow r in opt.dataSet2.tExtType)
                {
                    dataSet1.tExtType.AddtExtTypeRow(r.Extension, r.Code, r.CodeName);
                }
            }
            opt.Dispose();

        }

        // バージョン表示
        private void mnuAbout_Click(object sender, EventArgs e)
        {
            // The About box is modal and is disposed as soon as it closes.
            frmAboutBox abox = new frmAboutBox();
            abox.ShowDialog();
            abox.Dispose();
        }

        // アプリの終了
        private void mnuQuit_Click(object sender, EventArgs e)
        {
            // Application.Exit does not raise FormClosed on Mono, so the settings would not be saved.
            this.Close();
        }

        // 検索ボタンのクリック
        private void btnFind_Click(object sender, EventArgs e)
        {
            // ファイルの種類は、必須入力とする。
            if (cbFileType.Text == "")
            {
                // The checks run in order: file type, then words, then folder. Nothing is changed
                // until all three pass.
                MessageBox.Show("ファイルの種類を指定してください。");
                return;
            }

            // 検索語が未登録なとき
            if (gvFindWord.Rows.Count < 1)
            {
                MessageBox.Show("検索語が未登録です。");
                return;
            }

            // 対象フォルダを抽出する
            if (System.IO.Directory.Exists(cbDir.Text))
            {
                // UpdateDirListで、表示フィールドの対象フォルダが表示されるがこれは置いておく。
                UpdateDirList();

                // UpdateFileTypeListで、表示フィールドのファイルの種類が表示されるがこれは置いておく。
                UpdateFileTypeList();

                // 検索を実行する
                using (frmProgress fProgress = new frmProgress())
                {
                    // The progress dialog gets this form itself. Its public fields are dataSet1,
                    // cbDir, cbFileType, ckSubDir and the g* settings.
                    fProgress.pointer = this;
                    // The histories were already updated before this point, so a cancelled search
                    // still records the folder and file type.
                    if (fProgress.ShowDialog() == DialogResult.Cancel)
                    {
                        MessageBox.Show("キャンセルされました。");
                    }
                }

                // This runs after both OK and Cancel and shows whatever tFileList now holds.
                ViewFileList();
            }
            else
            {
                // 実行結果データを空欄にする
                dataSet1.tFileList.Rows.Clear();

                // 指定フォルダが無いと出力
                MessageBox.Show("フォルダが存在しません。");
            }
        }

        // AND,OR,無しのチェンジイベント
        private void ckAND_CheckedChanged(object sender, EventArgs e)
        {
            // One handler serves all three boxes. It only filters the stored tFileList again and
            // does not search again.
            ViewFileList();
        }

        // 検索語の追加
        private void btnAddWord_Click(object sender, EventArgs e)
        {
            // The OK button starts out disabled for a new word and enabled for an edit. These are
            // the only differences from btnEditWord_Click in how the dialog is set up.
            frmFindword dlg = new frmFindword();
            dlg.Text = "検索語の登録";
            dlg.btnOK.Text = "登録";
            dlg.btnOK.Enabled = false;
            DialogResult res = dlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                // The new word goes at the end of the list, so in the next search it gets the last
                // count and the last column.
                dataSet1.tFindWord.AddtFindWordRow(dlg.tbWord.Text, dlg.ckRegular.Checked);

                // 詳細表示ボタンを押下禁止にする
                gViewCheck = false;
                btnView.Enabled = false;
            }
            dlg.Dispose();
        }

        // 検索語の修正
        private void btnEditWord_Click(object sender, EventArgs e)
        {
            // 検索語の件数が0件なとき
            if (gvFindWord.Rows.Count < 1)
            {
                return;
            }

            // 現在の検索語の値を取得する
            int i = gvFindWord.CurrentRow.Index;
            // Cells[0] is the word text and Cells[1] is the regular-expression flag, matching the
            // two bound columns.
            string w = gvFindWord.Rows[i].Cells[0].Value.ToString();
            bool r = (bool)gvFindWord.Rows[i].Cells[1].Value;

            // frmFindWordを開く
            frmFindword dlg = new frmFindword();
            dlg.Text = "検索語の修正";
            dlg.btnOK.Text = "修正";
            dlg.btnOK.Enabled = true;

            // 検索語の値を渡す
            dlg.tbWord.Text = w;
            dlg.ckRegular.Checked = r;
            DialogResult res = dlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                // ReadOnly on the grid only blocks user editing. Values set from code are written
                // back to the bound tFindWord row.
                gvFindWord.Rows[i].Cells[0].Value = dlg.tbWord.Text;
                gvFindWord.Rows[i].Cells[1].Value = dlg.ckRegular.Checked;

                // 詳細表示ボタンを押下禁止にする
                gViewCheck = false;
                btnView.Enabled = false;
            }
            dlg.Dispose();
        }

        // 検索語の削除
        private void btnDelWord_Click(object sender, EventArgs e)
        {
            // Nothing to delete in an empty list, and CurrentRow would be null.
            if (gvFindWord.Rows.Count < 1)
            {
                return;
            }

            int i = gvFindWord.CurrentRow.Index;
            string w = gvFindWord.Rows[i].Cells[0].Value.ToString();
            // MessageBoxDefaultButton.Button2 makes Cancel the default, so pressing Enter does not
            // delete.
            DialogResult res = MessageBox.Show("「" + w + "」を削除しますかしますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (res == DialogResult.OK)
            {
                // Removing the row through the binding source removes the bound tFindWord row (on
                // Mono, removing the grid row does not), so the change is saved on exit.
                tFindWordBindingSource.RemoveAt(i);

                // 詳細表示ボタンを押下禁止にする
                gViewCheck = false;
                // Deleting shifts the later words down one place, so the old counts no longer line
                // up with the words, and viewing is blocked.
                btnView.Enabled = false;
            }
        }

        // 結果ファイルを詳細表示(豪華編)
        private void btnView_Click(object sender, EventArgs e)
        {
            // データグリットが押下されていないとき
            if (!gViewCheck)
            {
                // gViewCheck is false when there are no results or the word list changed after the
                // search, so the hidden cells cannot be trusted.
                return;
            }

            // 実行結果の件数が0件なとき
            if (gvFileList.Rows.Count < 1)
            {
                return;
            }

            // 実行結果のファイル名と文字コードを取得する。
            int i = gvFileList.CurrentRow.Index;
            // These are the hidden cells filled by ViewFileList: path in 0, code number in 1, and
            // the code label from visible column 4.
            string fName = gvFileList.Rows[i].Cells[0].Value.ToString();
            int fCode = (int)gvFileList.Rows[i].Cells[1].Value;
            string fCodeName = gvFileList.Rows[i].Cells[4].Value.ToString();

            // 擬似的なバイナリ
            if (fCode < 0)
            {
                // Any negative code is refused here before the file is opened with that code as an
                // encoding.
                MessageBox.Show(fName + "は形式が不明なファイルです。");
                return;
            }

            // 実行結果のファイルを読込み、１行ごとを、配列へ格納する。
            string mojiretu = "";

            // ファイルをオープンする
            System.IO.StreamReader objCsv = new System.IO.StreamReader(fName, System.Text.Encoding.GetEncoding(fCode));
            // The file is decoded with the code page stored in the result. ReadLine strips CR and
            // LF, and the lines are joined again with "\n" only.
            while (objCsv.Peek() >= 0)
            {
                mojiretu = mojiretu + objCsv.ReadLine();
                mojiretu = mojiretu + "\n"; // 行の終わりが[CR+LF]なので、表示するとき[cr]が出力される対策。
            }

            // ファイルをクローズする
            objCsv.Close();

            // The trailing "\n" leaves one extra empty element at the end of the array.
            string[] lines = mojiretu.Split('\n');

            // 指定キーワードのcountをgvFileListから取り込む
            string clmn = gvFileList.Rows[i].Cells[2].Value.ToString();
            string[] kWord = clmn.Split(',');
            string str = "";

            // ファイルの全テキスト行をループする
            for (int k = 0; k < lines.Length; k++)
            {
                bool flag = false;

                // 指定したキーワードをループする
                for (int j = 0; j < kWord.Length; j++)
                {
                    // Only words with a count above zero for this file are tested, which skips
                    // words known not to occur in it.
                    int cnt = int.Parse(kWord[j]);
                    if (cnt > 0)
                    {
                        string Word = gvFindWord.Rows[j].Cells[0].Value.ToString();
                        bool regular = (bool)gvFindWord.Rows[j].Cells[1].Value;
                        // 正規表現で検索するとき
                        if (regular)
                        { 
                            // Regular-expression words match case-insensitively. Plain words below
                            // use IndexOf, which is case-sensitive.
                            Regex regx1 = new Regex(Word, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            Match match1 = regx1.Match(lines[k]);
                            if (!match1.Success)
                            {
                                // A failed regex match moves on to the next word. The first word
                                // that matches ends the loop, so each line is listed once even
                                // when several words match it.
                                continue;
                            }
                            flag = true;
                            break;
                        }

                        // 文字で検索するとき
                        int r1 = lines[k].IndexOf(Word);
                        if (r1 > -1)
                        {
                            flag = true;
                            break;
                        }
                    }
                }

                if (flag)
                {
                    int z = k + 1;
                    // Line numbers are 1-based. For example, k=11 produces ":[12]:" followed by
                    // the line text.
                    str = str + ":" + "[" + z.ToString() + "]" + ":" + lines[k];
                    str = str + System.Environment.NewLine;
                }
            }

            // The view gets the file path, the code label, the font settings and the editor
            // settings. The line padding is set on azuki1 directly.
            frmView fView = new frmView();
            fView.pFileName = fName;
            fView.pFileCode = fCodeName;
            fView.pFontName = gFont;
            fView.pFontSize = gFontSize;
            fView.azuki1.LinePadding = gLineHeight;
            fView.pEditor = gEditor;
            fView.pEditorOption = gEditorOption;

            // 検索単語をfViewに渡す
            for (int j = 0; j < gvFindWord.Rows.Count; j++)
            {
                // The view receives the full word list, not only the words found in this file.
                fView.FindWordListText.Add(gvFindWord.Rows[j].Cells[0].Value);
                fView.FindWordListRegu.Add(gvFindWord.Rows[j].Cells[1].Value);
            }

            // The view opens at the main window's current size.
            fView.Width = this.Width;
            fView.Height = this.Height;

            // 行の挿入がなかったとき
            if (str == "")
            {
                str = "該当行はありません。";
            }

            fView.azuki1.Text = str;
            // Show is non-modal, so several views can stay open while searching continues.
            fView.Show();

        }


        // クリップボードに出力
        private void mnuPutClipBoard_Click(object sender, EventArgs e)
        {
            // The clipboard and the TSV file get the same text from getFileListTSV. Passing true
            // to SetDataObject keeps the data after the program exits.
            string clm = getFileListTSV();

            // クリップボードに出力
            Clipboard.SetDataObject(clm, true);
            MessageBox.Show("クリップボードに出力しました。");
        }

        // 詳細結果のTSV/クリップボードを取得
        private string getFileListTSV()
        {
            // 詳細結果のカウントを取得
            int cnt = gvFileList.Columns.Count;
            // Every grid row is exported, including the "no files" placeholder when there are no
            // results.
            int rno = gvFileList.Rows.Count;

            // TSVにする
            string clm = "";
            // The header is file name, full path, code label, then one column per search word. The
            // hidden code number and count string are not exported.
            string clms = "ファイル名";
            clms = clms + "\tフルパス";
            clms = clms + "\tコード";
            for (int i = 5; i < cnt; i++)
            {
                clms = clms + "\t" + gvFileList.Columns[i].HeaderCell.Value;
            }
            clm = clms + "\r\n";
            for (int h = 0; h < rno; h++)
            {
                clms = gvFileList.Rows[h].Cells[3].Value.ToString();
                clms = clms + "\t" + gvFileList.Rows[h].Cells[0].Value;
                clms = clms + "\t" + gvFileList.Rows[h].Cells[4].Value;
                for (int i = 5; i < cnt; i++)
                {
                    clms = clms + "\t" + gvFileList.Rows[h].Cells[i].Value;
                }
                // Rows end with CRLF and fields are separated by tabs. Field values are not
                // quoted, so a tab inside a name would shift the columns.
                clm = clm + clms + "\r\n";
            }
            return clm;

        }

        // 名前をつけて保存
        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        // 名前をつけて保存
        private void SaveAs()
        {
            // The filter and extension are set on every call because mnuPutTSV_Click sets the same
            // dialog to the TSV filter.
            saveFileDialog1.Filter = "kfdファイル(*.kfd)|*.kfd|全てのファイル(*.*)|*.*";
            saveFileDialog1.DefaultExt = "*.kfd";
            saveFileDialog1.FileName = "";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string v = saveFileDialog1.FileName;

                // Only the word list is saved to a .kfd file, in the form mnuOpen_Click reads
                // back.
                dataSet1.tFindWord.WriteXml(v);
                gFileName = v;

                this.Text = MAIN_TITLE + " : " + System.IO.Path.GetFileName(v);

            }

            saveFileDialog1.Dispose();

        }
        // 上書き保存
        private void mnuSave_Click(object sender, EventArgs e)
        {
            // ファイル名が未定のとき
            if (gFileName == "")
            {
                // Without a remembered file name, Save falls back to Save As, which sets gFileName
                // on success.
                SaveAs();
                return;
            }
            dataSet1.tFindWord.WriteXml(gFileName);
        }

        // 結果をTSVに出力
        private void mnuPutTSV_Click(object sender, EventArgs e)
        {
            // 初期化
            saveFileDialog1.Filter = "TSVファイル(*.tsv)|*.tsv|全てのファイル(*.*)|*.*";
            // FileName is not cleared here, so the dialog offers the last name used in this
            // dialog.
            saveFileDialog1.DefaultExt = "*.tsv";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // ファイル名を取得
                string fName = saveFileDialog1.FileName;

                // 詳細結果をTSVへ
                string clm = getFileListTSV();

                // ファイルをオープンする
                System.IO.StreamWriter objCsv = new System.IO.StreamWriter(fName, false, System.Text.Encoding.UTF8);
                // Encoding.UTF8 makes StreamWriter write a byte order mark before the text.
                objCsv.Write(clm);

                // ファイルをクローズする
                objCsv.Close();

                MessageBox.Show("TSVファイルを出力しました。");
            }

            saveFileDialog1.Dispose();
        }

        private void gvFileList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Shows the full path of the clicked row in the status bar. The check skips the
            // placeholder row, whose path is empty.
            if (gViewCheck)
            {
                int i = gvFileList.CurrentRow.Index;
                string fName =  gvFileList.Rows[i].Cells[0].Value.ToString();
                this.StatusLabel1.Text = fName;
            }

        }

        // フォームのサイズ変更
        private void Form1_Resize(object sender, EventArgs e)
        {
            // 最小の時がある
            if (this.Width < 480) { this.Width = 480; }
            // Raising a size below 480 by 400 raises Resize again. That call finds the size within
            // bounds, so it stops there.
            if (this.Height < 400) { this.Height = 400; }
        }

    }
}
