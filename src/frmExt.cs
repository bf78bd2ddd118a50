/*
 * A dialog for entering a file extension and choosing a code page from a list read from
 * CodePage.xml in the startup folder. The caller sets pointer and pExt before showing it. On OK
 * the text gets a leading period and is lower-cased, then checked against
 * pointer.dataSet2.tExtType. A duplicate shows a message and keeps the dialog open; otherwise
 * DialogResult becomes OK, so the caller can read tbExt.Text and pCode.
 */
namespace kFinder2
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	using System.Drawing;

	/// 拡張子登録フォームのクラス
	public class frmExt : System.Windows.Forms.Form
	{

		// デザイナによって変更されたところは動かさない

		#region フォームと部品の変数宣言
		public frmOption pointer;   // どこから呼び出されたかのポンタ
		/// <summary>
		/// Set from the combo's selected value only when OK is pressed with a code page chosen.
		/// </summary>
		public int pCode;
		/// <summary>
		/// The extension being edited; the new text equal to it is not treated as a duplicate, so
		/// an unchanged entry can be saved again.
		/// </summary>
		public string pExt;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.ComboBox cbCodeName;
		public System.Windows.Forms.TextBox tbExt;
		private System.Windows.Forms.BindingSource tCodePageBindingSource;
		private DataSet dataSet3;
		#endregion

		public frmExt()
		{
			InitializeComponent();

			// コードページの初期化
			SetCodePage();
		}

		private void tbExt_TextChanged(object sender, EventArgs e)
		{
			// Empty text or a lone period would leave no extension, so OK is disabled for those
			// values.
			if (tbExt.Text == "" || tbExt.Text == ".")
			{
				btnOK.Enabled = false;
			}
			else
			{
				btnOK.Enabled = true;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			//文字コードが選ばれていないとき
			if (cbCodeName.SelectedValue == null)
			{
				return;
			}

			//文字コードをptrに返す
			pCode = (int)(cbCodeName.SelectedValue);

			//ピリオドを追加
			string strQ = tbExt.Text;
			// For example "TXT" becomes ".TXT" here and ".txt" after lower-casing.
			if (strQ[0] != '.')
			{
				tbExt.Text = "." + strQ;
			}


			//小文字化
			strQ = tbExt.Text.ToLower();
			tbExt.Text = strQ;

			//重複チェック
			bool dup = false;
			// The lower-cased text is compared with pExt exactly as the caller supplied it.
			if (strQ != pExt)
			{
				foreach (DataSet.tExtTypeRow t in pointer.dataSet2.tExtType)
				{
					if (t.Extension == strQ)
					{
						dup = true;
					}
				}
			}
			if (dup)
			{
				MessageBox.Show(tbExt.Text + " は既に登録されています。");
			}
			else
			{
				//フォームを閉じる
				this.DialogResult = DialogResult.OK;
			}
		}




		/// <summary>
		/// コードページのセット
		/// </summary>
		private void SetCodePage()
		{
			//appパスから値を取得
			string mPath = Application.StartupPath;
			// A drive root already ends with a backslash, so only longer paths get one appended.
			if (mPath.Length != 3)
			{
				//3 = c:\
				mPath = mPath + "\\";
			}


			// When the file is absent the table stays empty, the combo has no value and
			// btnOK_Click returns without closing.
			if (File.Exists(mPath + "CodePage.xml"))
			{
				this.dataSet3.tCodePage.ReadXml(mPath + "CodePage.xml");
			}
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
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.cbCodeName = new System.Windows.Forms.ComboBox();
			this.tCodePageBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataSet3 = new kFinder2.DataSet();
			this.tbExt = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.tCodePageBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet3)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(19, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "拡張子：";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(236, 95);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 28);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// cbCodeName
			// 
			this.cbCodeName.DataSource = this.tCodePageBindingSource;
			this.cbCodeName.DisplayMember = "Name";
			this.cbCodeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCodeName.FormattingEnabled = true;
			this.cbCodeName.Location = new System.Drawing.Point(21, 58);
			this.cbCodeName.MaxDropDownItems = 20;
			this.cbCodeName.Name = "cbCodeName";
			this.cbCodeName.Size = new System.Drawing.Size(290, 20);
			this.cbCodeName.TabIndex = 1;
			this.cbCodeName.ValueMember = "Code";
			// 
			// tCodePageBindingSource
			// 
			this.tCodePageBindingSource.DataMember = "tCodePage";
			this.tCodePageBindingSource.DataSource = this.dataSet3;
			// 
			// dataSet3
			// 
			this.dataSet3.DataSetName = "DataSet";
			this.dataSet3.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// tbExt
			// 
			this.tbExt.Location = new System.Drawing.Point(72, 12);
			this.tbExt.Name = "tbExt";
			this.tbExt.Size = new System.Drawing.Size(100, 19);
			this.tbExt.TabIndex = 0;
			this.tbExt.TextChanged += new System.EventHandler(this.tbExt_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "文字コード：";
			// 
			// frmExt
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(333, 140);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbExt);
			this.Controls.Add(this.cbCodeName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExt";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmExt";
			((System.ComponentModel.ISupportInitialize)(this.tCodePageBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
