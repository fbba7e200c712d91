using System;
using System.Drawing;
using System.Windows.Forms;

namespace IscusTest
{
	/// <summary>
	/// Full-screen test image for checking the display: colour bars over the whole screen with a
	/// one-pixel frame at its edges. A tap anywhere closes it.
	/// </summary>
	public class FormTestImage : System.Windows.Forms.Form
	{
		private static readonly Color[] Bars = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue, Color.Black };

		public FormTestImage()
		{
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Bounds = Screen.PrimaryScreen.Bounds;
			this.BackColor = Color.Black;
			this.Text = "FormTestImage";
			this.Click += new System.EventHandler(this.FormTestImage_Click);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = this.ClientRectangle;
			for (int i = 0; i < Bars.Length; i++)
			{
				int left = r.Width * i / Bars.Length;
				e.Graphics.FillRectangle(new SolidBrush(Bars[i]), left, 0, r.Width * (i + 1) / Bars.Length - left, r.Height);
			}
			e.Graphics.DrawRectangle(new Pen(Color.Gray), 0, 0, r.Width - 1, r.Height - 1);
		}

		private void FormTestImage_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
