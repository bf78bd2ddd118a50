/*
 * A modal progress dialog that, once shown, copies the folder, subfolder flag and file pattern
 * from pointer's controls and starts a BackgroundWorker. The worker first fills
 * pointer.dataSet1.tFileList breadth-first with matching files. It then reads each listed file,
 * takes its code page from tExtType or by detection, and counts every tFindWord entry in the
 * decoded text, storing counts and match flags on the row. Cancel requests cancellation and closes
 * at once; completion closes with OK, or with Abort after an error.
 */
namespace kFinder2
{
    using System;
    using System.Data;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using System.IO;



    /// 処理中フォームのクラス
    public class frmProgress : System.Windows.Forms.Form
    {

        #region フォーム作成時の処理

        /// プロパティの格納場所
        private System.ComponentModel.IContainer components;

        // フォームと部品の変数宣言
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        public System.ComponentModel.BackgroundWorker _bw1;

        /// フォームで使用しているリソースをクリーンアップします。
        protected override void Dispose(bool disposing)
        {
            // 終了処理
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// デザイナ サポートに必要なメソッドです。
        private void InitializeComponent()
        {

            // フォームと部品の変数初期化
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // progressBar1
            //
            // progressBar1の名前
            this.progressBar1.Name = "progressBar1";
            // progressBar1のサイズ
            this.progressBar1.Size = new System.Drawing.Size(251, 25);
            // progressBar1の座標
            this.progressBar1.Location = new System.Drawing.Point(56, 28);
            this.progressBar1.TabIndex = 0;
            //
            // btnCancel
            //
            // btnCancelの名前
            this.btnCancel.Name = "btnCancel";
            // btnCancelの文字
            this.btnCancel.Text = "中止";
            // btnCancelのサイズ
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            // btnCancelの座標
            this.btnCancel.Location = new System.Drawing.Point(140, 72);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnCancelのイベント
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // _bw1
            //
            this._bw1 = new System.ComponentModel.BackgroundWorker();
            this._bw1.WorkerReportsProgress = true;
            this._bw1.WorkerSupportsCancellation = true;
            this._bw1.DoWork += new System.ComponentModel.DoWorkEventHandler(this._bw1_DoWork);
            this._bw1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._bw1_RunWorkerCompleted);
            this._bw1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this._bw1_ProgressChanged);


            // frmProgressの表示
            // サイズをコンテンツに依存して自動的に調整
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // コントロールのレイアウトが変更された時に行うスケールのタイプ
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // フォームの名前
            this.Name = "frmProgress";
            // フォームのタイトル
            this.Text = "処理中";
            // ユーザーがフォームのサイズ変更可能か
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // 初期スタートの位置を指定
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.Progress_Shown);
            // フォームのサイズ
            this.ClientSize = new System.Drawing.Size(359, 118);
            // コントロールをフォームに追加
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.ResumeLayout(false);

        }
        #endregion

        public frmProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending; the worker stops at its next check, between
        /// files or folders, while the dialog closes immediately.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
			//検索中止
			_bw1.CancelAsync();

			//処理中フォームを閉じる
			this.DialogResult = DialogResult.Cancel;

		}

		private void _bw1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			//コンポーネントにパーセント表記
			this.progressBar1.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// An error clears the file list so the caller sees no partial results, and Abort
		/// distinguishes this from a normal finish.
		/// </summary>
		private void _bw1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			//検索中のエラーを知らせる
			if (e.Error != null)
			{
				MessageBox.Show("検索中にエラーが発生しました。" + System.Environment.NewLine + e.Error.Message);
				//実行結果データを空欄にする
				pointer.dataSet1.tFileList.Rows.Clear();
				this.DialogResult = DialogResult.Abort;
				return;
			}

			//処理中フォームを閉じる
			this.DialogResult = DialogResult.OK;
		}

        // プロパティ
        public Form1 pointer;       // Form1のポインタ
        public string gDir;    	    // 検索対象
        public bool gSubDir;   	    // サブディレクトリを検索するか
        public string gType;   	    // ファイルの種類

        // 処理中フォームをアクティブ化
        private void Progress_Shown(object sender, EventArgs e)
        {
            // Values are copied on the UI thread before the worker starts, so the worker reads
            // these fields instead of the controls.
            gDir = pointer.cbDir.Text;
            gSubDir = pointer.ckSubDir.Checked;
            gType = pointer.cbFileType.Text;
            _bw1.RunWorkerAsync();

        }


        /// <summary>
        /// BackgroundWorker処理
        /// </summary>
        private void _bw1_DoWork(object sender, DoWorkEventArgs e)
        {

			// 検索開始

			// ファイルの検索処理

			//ファイルリスト作成
			pointer.dataSet1.tFileList.Rows.Clear();
			_bw1.ReportProgress(1);


			// The queue makes the walk breadth-first: a folder's own files are listed before any
			// of its subfolders.
			System.Collections.Queue q = new System.Collections.Queue();
			q.Enqueue(gDir);


			string dirs;
			string[] files;

			while (q.Count > 0)
			{
				dirs = (string)q.Dequeue();

				//ディレクトリ内のすべてのファイルを検索
				files = Directory.GetFiles(dirs, gType);

				foreach (string file in files)
				{
					if (_bw1.CancellationPending)
					{
						e.Cancel = true;
						return;
					}
					// Later steps only clear And and only set Or, so And stays true only if every
					// word matched and Or becomes true if any did.
					pointer.dataSet1.tFileList.AddtFileListRow(
						file,
						-1,
						"",
						"",
						true,
						false);
				}


				// サブフォルダを検索
				if (gSubDir)
				{
					string[] ds = Directory.GetDirectories(dirs);
					foreach (string d in ds)
					{
						if (_bw1.CancellationPending)
						{
							e.Cancel = true;
							return;
						}
						q.Enqueue(d);
					}
				}
			}

			// Progress 2 marks the end of listing; per-file percentages follow.
			_bw1.ReportProgress(2);



			// 検索語句検索

			FileStream fs;
			byte[] bData;
			string str;
			System.Text.Encoding enc,
				 enc2;
			int Count;
			Regex Reg;
			Match M;
			int IndexNum;
			int Counter = 0;

			foreach (DataSet.tFileListRow r in pointer.dataSet1.tFileList)
			{
				if (_bw1.CancellationPending)
				{
					e.Cancel = true;
					return;
				}


				//処理中コンポーネントにパーセント表記
				Counter++;
				// For example the third of four files reports 3 * 100 / 4 = 75, and the last
				// reports 100.
				_bw1.ReportProgress(Counter * 100 / pointer.dataSet1.tFileList.Rows.Count);


                //拡張子
				string ext = Path.GetExtension(r.Name).ToLower();


				//ファイルの文字コード取得
				foreach (DataSet.tExtTypeRow tet in pointer.dataSet1.tExtType)
				{
					// If several entries share an extension the last one wins; with none, the code
					// set when the row was added stays, and -1 means detect.
					if (ext == tet.Extension)
					{
						r.Code = tet.Code;
						r.CodeName = tet.CodeName;
					}
				}

				//バイナリ？
				if (r.Code != -9)
				{
					//ファイル読み込み
					using (fs = new FileStream(r.Name, FileMode.Open, FileAccess.Read))
					{
						bData = new byte[fs.Length];
						fs.Read(bData, 0, bData.Length);
					}


					//ファイルの文字コードが不明
					str = "";
					// An empty file is marked unknown with both flags false, and no word search
					// runs on it.
					if (bData.Length == 0)
					{
						r.Code = -8;
						r.CodeName = "不明";
						r.And = false;
						r.Or = false;
					}
					else
					{
						//文字コードを自動判別
						if (r.Code == -1)
						{
							enc = System.Text.Encoding.GetEncoding(GuessCodePage(bData));
							if (enc == null)
							{
								r.Code = -8;
								r.CodeName = "不明";

							}
							else
							{
								r.Code = enc.CodePage;
								r.CodeName = enc.EncodingName;
								str = enc.GetString(bData);

							}
						}
						else
						{
							// A code page from tExtType is used directly without detection.
							enc2 = System.Text.Encoding.GetEncoding(r.Code);
							str = enc2.GetString(bData);
						}


						//検索語句の繰り返し
						if (r.Code != -9 && r.Code != -8)
						{
							foreach (DataSet.tFindWordRow tfw in pointer.dataSet1.tFindWord)
							{
								Count = 0;

								if (tfw.Regular)
								{
									//文字列の先頭から検索
									Reg = new Regex(tfw.Text, RegexOptions.IgnoreCase);
									// Matching ignores case and counts non-overlapping matches.
									for (M = Reg.Match(str); M.Success; M = M.NextMatch())
									{
										Count++;
									}
								}
								else
								{
									IndexNum = str.IndexOf(tfw.Text);
									while (IndexNum > -1)
									{
										Count++;
										// Restarting one character later counts overlapping hits,
										// so "aa" is found twice in "aaa", and the search is
										// case-sensitive.
										IndexNum = str.IndexOf(tfw.Text, (IndexNum + 1));
									}
								}


								// Counts are appended in tFindWord order and closed with "-1",
								// e.g. counts 3 and 0 append "3,0,-1".
								r.Calc = r.Calc + Count.ToString() + ",";

								if (Count == 0)
								{
									r.And = false;
								}
								if (Count > 0)
								{
									r.Or = true;
								}

							}
							r.Calc = r.Calc + "-1";


                            
						}
					}
				}
			}


		
			
		}

		// 文字コードを取得するメソッド
		/// <param name="data">文字コードを取得したいデータ</param>
		/// <returns>文字コードをCodePage値で返します</returns>
		public static int GuessCodePage(byte[] data)
		{
			// 検出するデータ数
			int datanum = 1;

			// bytes[0] is passed by reference as the buffer start, so data must be non-empty;
			// DoWork only calls this for files with at least one byte.
			sbyte[] bytes = new sbyte[data.Length];
			//sbyte型へコピー
			Buffer.BlockCopy(data, 0, bytes, 0, data.Length);

			uint lngMode = 0;
			int SrcLen = bytes.Length;
			// datanum is 1, so one candidate is requested and only infos[0] is read back.
			MultiLanguage.tagDetectEncodingInfo[] infos = new MultiLanguage.tagDetectEncodingInfo[datanum];

			MultiLanguage.IMultiLanguage2 mll = new MultiLanguage.CMultiLanguageClass();
			//文字コード自動判別
			mll.DetectInputCodepage(lngMode, 0, ref bytes[0], ref SrcLen, ref infos[0], ref datanum);


			return ((int)infos[0].nCodePage);

		}

    }
}
