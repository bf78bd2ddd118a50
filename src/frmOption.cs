/*
 * Settings dialog for font, size, line spacing, editor path and editor options, plus a grid of
 * extension-to-encoding rows bound through tExtTypeBindingSource to the form's own dataSet2. The
 * add and edit buttons both open frmExt and pass through ShowExt, which writes back only on OK,
 * adding a tExtType row or updating the selected one. The delete button removes the current row.
 * Values leave the form only through its public controls and dataSet2.
 */
namespace kFinder2
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	/// 設定フォームのクラス
	public class frmOption : System.Windows.Forms.Form
	{

		#region フォームと部品の変数宣言
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.ComboBox cbFont;
		public System.Windows.Forms.NumericUpDown numUDFontSize;
		public System.Windows.Forms.NumericUpDown numUDLineHeight;
		public System.Windows.Forms.TextBox tbEditor;
		public System.Windows.Forms.TextBox tbEditorOption;
		private System.Windows.Forms.DataGridView gvExtType;
		private System.Windows.Forms.DataGridViewTextBoxColumn extensionDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn codeNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.BindingSource tExtTypeBindingSource;
		public DataSet dataSet2;
		private System.Windows.Forms.Button btnAddExt;
		private System.Windows.Forms.Button btnEditExt;
		private System.Windows.Forms.Button btnDelExt;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		public frmOption()
		{
			InitializeComponent();

			// インストールされているフォントの一覧
			foreach (FontFamily f in FontFamily.Families)
			{
				// Only family names are added, so the selected font comes back as a name string.
				cbFont.Items.Add(f.Name);
			}
		}

		// 拡張子の追加
		private void btnAddExt_Click(object sender, EventArgs e)
		{
			frmExt ext = new frmExt();
			ext.Text = "拡張子の登録";
			ext.pExt = "";
			ext.btnOK.Enabled = false;
			ShowExt(ext, null);
		}

		// 拡張子の修正
		private void btnEditExt_Click(object sender, EventArgs e)
		{
			// Current is null when the grid has no rows, so there is nothing to edit.
			if (tExtTypeBindingSource.Current == null)
			{
				return;
			}
			DataSet.tExtTypeRow r = (DataSet.tExtTypeRow)((DataRowView)tExtTypeBindingSource.Current).Row;
			frmExt ext = new frmExt();
			ext.Text = "拡張子の修正";
			ext.tbExt.Text = r.Extension;
			ext.pExt = r.Extension;
			// 文字コードの一覧は表示時に結び付くので、選択は表示時に行う
			ext.Load += delegate { ext.cbCodeName.SelectedValue = r.Code; };
			ShowExt(ext, r);
		}

		// 拡張子登録フォームを開き、OKのときは行に書き込む（行が無いときは追加する）
		private void ShowExt(frmExt ext, DataSet.tExtTypeRow r)
		{
			ext.pointer = this;
			if (ext.ShowDialog() == DialogResult.OK)
			{
				if (r == null)
				{
					// A null row means the add path. Code comes from the dialog's pCode and
					// CodeName from the combo box's displayed text.
					dataSet2.tExtType.AddtExtTypeRow(ext.tbExt.Text, ext.pCode, ext.cbCodeName.Text);
				}
				else
				{
					r.Extension = ext.tbExt.Text;
					r.Code = ext.pCode;
					r.CodeName = ext.cbCodeName.Text;
				}
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// on both the OK and the cancel paths.
			ext.Dispose();
		}

		// 拡張子の削除
		private void btnDelExt_Click(object sender, EventArgs e)
		{
			if (tExtTypeBindingSource.Current != null)
			{
				// Removing through the binding source deletes the selected row from
				// dataSet2.tExtType via its view.
				tExtTypeBindingSource.RemoveCurrent();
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
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cbFont = new System.Windows.Forms.ComboBox();
			this.numUDFontSize = new System.Windows.Forms.NumericUpDown();
			this.numUDLineHeight = new System.Windows.Forms.NumericUpDown();
			this.tbEditor = new System.Windows.Forms.TextBox();
			this.tbEditorOption = new System.Windows.Forms.TextBox();
			this.gvExtType = new System.Windows.Forms.DataGridView();
			this.extensionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.codeNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tExtTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataSet2 = new kFinder2.DataSet();
			this.btnAddExt = new System.Windows.Forms.Button();
			this.btnEditExt = new System.Windows.Forms.Button();
			this.btnDelExt = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numUDFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUDLineHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvExtType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tExtTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet2)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(19, 15);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "フォント：";
			// 
			// cbFont
			// 
			this.cbFont.FormattingEnabled = true;
			this.cbFont.Location = new System.Drawing.Point(100, 12);
			this.cbFont.MaxDropDownItems = 20;
			this.cbFont.Name = "cbFont";
			this.cbFont.Size = new System.Drawing.Size(200, 20);
			this.cbFont.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 42);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "サイズ：";
			// 
			// numUDFontSize
			// 
			this.numUDFontSize.Location = new System.Drawing.Point(100, 40);
			this.numUDFontSize.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
			this.numUDFontSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numUDFontSize.Name = "numUDFontSize";
			this.numUDFontSize.Size = new System.Drawing.Size(60, 19);
			this.numUDFontSize.TabIndex = 3;
			this.numUDFontSize.Value = new decimal(new int[] { 9, 0, 0, 0 });
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(180, 42);
			this.label3.Name = "label3";
			this.label3.TabIndex = 4;
			this.label3.Text = "行間：";
			// 
			// numUDLineHeight
			// 
			this.numUDLineHeight.Location = new System.Drawing.Point(240, 40);
			this.numUDLineHeight.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.numUDLineHeight.Name = "numUDLineHeight";
			this.numUDLineHeight.Size = new System.Drawing.Size(60, 19);
			this.numUDLineHeight.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(19, 70);
			this.label4.Name = "label4";
			this.label4.TabIndex = 6;
			this.label4.Text = "エディタ：";
			// 
			// tbEditor
			// 
			this.tbEditor.Location = new System.Drawing.Point(100, 67);
			this.tbEditor.Name = "tbEditor";
			this.tbEditor.Size = new System.Drawing.Size(290, 19);
			this.tbEditor.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(19, 97);
			this.label5.Name = "label5";
			this.label5.TabIndex = 8;
			this.label5.Text = "オプション：";
			// 
			// tbEditorOption
			// 
			this.tbEditorOption.Location = new System.Drawing.Point(100, 94);
			this.tbEditorOption.Name = "tbEditorOption";
			this.tbEditorOption.Size = new System.Drawing.Size(290, 19);
			this.tbEditorOption.TabIndex = 9;
			// 
			// gvExtType
			// 
			this.gvExtType.AllowUserToAddRows = false;
			this.gvExtType.AllowUserToDeleteRows = false;
			this.gvExtType.AutoGenerateColumns = false;
			this.gvExtType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.extensionDataGridViewTextBoxColumn,
			this.codeNameDataGridViewTextBoxColumn});
			this.gvExtType.DataSource = this.tExtTypeBindingSource;
			this.gvExtType.Location = new System.Drawing.Point(21, 125);
			this.gvExtType.MultiSelect = false;
			this.gvExtType.Name = "gvExtType";
			this.gvExtType.ReadOnly = true;
			this.gvExtType.RowTemplate.Height = 21;
			this.gvExtType.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvExtType.Size = new System.Drawing.Size(288, 150);
			this.gvExtType.TabIndex = 10;
			// 
			// extensionDataGridViewTextBoxColumn
			// 
			this.extensionDataGridViewTextBoxColumn.DataPropertyName = "Extension";
			this.extensionDataGridViewTextBoxColumn.HeaderText = "拡張子";
			this.extensionDataGridViewTextBoxColumn.Name = "extensionDataGridViewTextBoxColumn";
			this.extensionDataGridViewTextBoxColumn.ReadOnly = true;
			this.extensionDataGridViewTextBoxColumn.Width = 80;
			// 
			// codeNameDataGridViewTextBoxColumn
			// 
			this.codeNameDataGridViewTextBoxColumn.DataPropertyName = "CodeName";
			this.codeNameDataGridViewTextBoxColumn.HeaderText = "文字コード";
			this.codeNameDataGridViewTextBoxColumn.Name = "codeNameDataGridViewTextBoxColumn";
			this.codeNameDataGridViewTextBoxColumn.ReadOnly = true;
			this.codeNameDataGridViewTextBoxColumn.Width = 150;
			// 
			// tExtTypeBindingSource
			// 
			this.tExtTypeBindingSource.DataMember = "tExtType";
			this.tExtTypeBindingSource.DataSource = this.dataSet2;
			// 
			// dataSet2
			// 
			this.dataSet2.DataSetName = "DataSet";
			this.dataSet2.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// btnAddExt
			// 
			this.btnAddExt.Location = new System.Drawing.Point(315, 125);
			this.btnAddExt.Name = "btnAddExt";
			this.btnAddExt.Size = new System.Drawing.Size(75, 23);
			this.btnAddExt.TabIndex = 11;
			this.btnAddExt.Text = "追加";
			this.btnAddExt.UseVisualStyleBackColor = true;
			this.btnAddExt.Click += new System.EventHandler(this.btnAddExt_Click);
			// 
			// btnEditExt
			// 
			this.btnEditExt.Location = new System.Drawing.Point(315, 154);
			this.btnEditExt.Name = "btnEditExt";
			this.btnEditExt.Size = new System.Drawing.Size(75, 23);
			this.btnEditExt.TabIndex = 12;
			this.btnEditExt.Text = "修正";
			this.btnEditExt.UseVisualStyleBackColor = true;
			this.btnEditExt.Click += new System.EventHandler(this.btnEditExt_Click);
			// 
			// btnDelExt
			// 
			this.btnDelExt.Location = new System.Drawing.Point(315, 183);
			this.btnDelExt.Name = "btnDelExt";
			this.btnDelExt.Size = new System.Drawing.Size(75, 23);
			this.btnDelExt.TabIndex = 13;
			this.btnDelExt.Text = "削除";
			this.btnDelExt.UseVisualStyleBackColor = true;
			this.btnDelExt.Click += new System.EventHandler(this.btnDelExt_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(234, 290);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 28);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(315, 290);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 28);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmOption
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(410, 332);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnDelExt);
			this.Controls.Add(this.btnEditExt);
			this.Controls.Add(this.btnAddExt);
			this.Controls.Add(this.gvExtType);
			this.Controls.Add(this.tbEditorOption);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.tbEditor);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.numUDLineHeight);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.numUDFontSize);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbFont);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOption";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定";
			((System.ComponentModel.ISupportInitialize)(this.numUDFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUDLineHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvExtType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tExtTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
