// Stand-in for the Azuki text editor control (Sgry.Azuki.WinForms.AzukiControl), which no
// package registry serves here and which draws through Win32 calls that Mono lacks. It is a
// read-only, owner-drawn list of the lines of Text: each line is LinePadding pixels taller
// than the font, and every match of the patterns in Highlights is drawn on a highlight colour.
// It holds only the members that Form1 and frmView call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Sgry.Azuki.WinForms
{
    public class AzukiControl : ListBox
    {
        private int linePadding;
        private string text = "";

        // 強調表示するパターン
        public List<Regex> Highlights = new List<Regex>();

        public AzukiControl()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.IntegralHeight = false;
            this.BackColor = SystemColors.Window;
        }

        // フォントの高さに足す行間のピクセル数
        public int LinePadding
        {
            get { return linePadding; }
            set
            {
                linePadding = value;
                this.ItemHeight = this.Font.Height + linePadding;
            }
        }

        // 表示する文字列（1行を1項目にする）
        public override string Text
        {
            get { return text; }
            set
            {
                text = value;
                this.Items.Clear();
                this.Items.AddRange(value.Replace("\r\n", "\n").Split('\n'));
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.ItemHeight = this.Font.Height + linePadding;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            string line = (string)this.Items[e.Index];
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
            e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);

            // 一致した部分の背景を塗る
            foreach (Regex r in Highlights)
            {
                for (Match m = r.Match(line); m.Success; m = m.NextMatch())
                {
                    int x = TextRenderer.MeasureText(e.Graphics, line.Substring(0, m.Index), this.Font, Size.Empty, flags).Width;
                    int w = TextRenderer.MeasureText(e.Graphics, m.Value, this.Font, Size.Empty, flags).Width;
                    e.Graphics.FillRectangle(Brushes.Yellow, e.Bounds.X + x, e.Bounds.Y, w, e.Bounds.Height);
                }
            }
            TextRenderer.DrawText(e.Graphics, line, this.Font, e.Bounds.Location, this.ForeColor, flags);
        }
    }
}
