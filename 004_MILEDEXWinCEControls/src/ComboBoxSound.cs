/*
 * Extends the standard ComboBox so that a click, a mouse down or a selection change calls
 * Sound.PlayClick while Silent is false. It also draws a yellow circle holding the one-based
 * selected index and fills an inset background. Silent starts true, so no sound call is made until
 * a caller sets it false. A single tap that raises both MouseDown and Click calls PlayClick once
 * for each.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    public class ComboBoxSound : ComboBox
    {
        private bool _silent = true;

        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }

        public ComboBoxSound()
        {
     
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }


        private void ComboBoxSound_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }

  
        protected override void OnClick(EventArgs e)
        {
            if (!_silent)
            {
                Sound.PlayClick();
            }
            base.OnClick(e);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!_silent)
            {
                Sound.PlayClick();
            }
            base.OnMouseDown(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!_silent)
            {
                Sound.PlayClick();
            }
            base.OnSelectedIndexChanged(e);
        }

   
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A native combo box (the device, .NET) raises OnPaint only when it is user-painted; Mono's raises it always.
            if (!GetStyle(ControlStyles.UserPaint))
                return;

            // Draws a circle at the top-left corner whose diameter is the control height, then
            // writes SelectedIndex + 1 over it. With no selection it shows 0, and index 2 shows 3.
            using (Brush yellow = new SolidBrush(Color.Yellow))
            using (Brush black = new SolidBrush(Color.Black))
            using (Font f = new Font("Verdana", this.Font.Size, this.Font.Style))
            {
                e.Graphics.FillEllipse(yellow, 0, 0, this.Height, this.Height);
                e.Graphics.DrawString((this.SelectedIndex + 1).ToString(), f, black, 2, 2);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Brush b = new SolidBrush(BackColor);
            // Leaves a 5-pixel margin of the base background on every side. A 120 by 30 control
            // gets a BackColor rectangle at (5,5) sized 110 by 20.
            e.Graphics.FillRectangle(b, 5, 5, this.Width - 10, this.Height - 10);
            b.Dispose();
        }
    }
}
