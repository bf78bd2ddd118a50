/*
 * Dialog that takes one search word and a regular-expression flag; after ShowDialog returns OK,
 * the caller reads the public tbWord and ckRegular.
 */
namespace kFinder2
{
	using System;
	using System.Windows.Forms;

	/// 検索語登録フォームのクラス
	public class frmFindword : System.Windows.Forms.Form
	{

		#region フォームと部品の変数宣言
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox tbWord;
		public System.Windows.Forms.CheckBox ckRegular;
		public System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		public frmFindword()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The OK button starts enabled and changes only when the text changes, so a caller that
		/// opens the form with an empty box must disable it first.
		/// </summary>
		private void tbWord_TextChanged(object sender, EventArgs e)
		{
			// 検索語が空のときは登録できない
			btnOK.Enabled = (tbWord.Text != "");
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
			this.label1 = new System.Windows.Forms.Label();
			this.tbWord = new System.Windows.Forms.TextBox();
			this.ckRegular = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(19, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "検索語：";
			// 
			// tbWord
			// 
			this.tbWord.Location = new System.Drawing.Point(21, 33);
			this.tbWord.Name = "tbWord";
			this.tbWord.Size = new System.Drawing.Size(290, 19);
			this.tbWord.TabIndex = 1;
			this.tbWord.TextChanged += new System.EventHandler(this.tbWord_TextChanged);
			// 
			// ckRegular
			// 
			this.ckRegular.AutoSize = true;
			this.ckRegular.Location = new System.Drawing.Point(21, 62);
			this.ckRegular.Name = "ckRegular";
			this.ckRegular.Size = new System.Drawing.Size(72, 16);
			this.ckRegular.TabIndex = 2;
			this.ckRegular.Text = "正規表現";
			this.ckRegular.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(155, 95);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 28);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(236, 95);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 28);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmFindword
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(333, 140);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.ckRegular);
			this.Controls.Add(this.tbWord);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFindword";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmFindword";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
