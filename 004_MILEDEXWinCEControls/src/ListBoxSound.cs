using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
	
	/// <summary>
	/// Summary description for ListBoxSound.
	/// </summary>
	public class ListBoxSound : ListBox
	{
		private bool _silent = true;

		public ListBoxSound()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// A native list box (the device, .NET) raises OnPaint only when it is user-painted; Mono's raises it always.
			if (!GetStyle (ControlStyles.UserPaint))
				return;
			// The circle's diameter is the whole control height, drawn at the top left over the
			// base painting.
			e.Graphics.FillEllipse (new SolidBrush (Color.Yellow), 0, 0, this.Height, this.Height);
			// Shows the selected index counting from 1, so no selection shows 0.
			e.Graphics.DrawString ((this.SelectedIndex +1).ToString(), new Font ("Verdana", this.Font.Size, this.Font.Style), new SolidBrush (Color.Black), 2, 2);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// The click sounds before handlers of the base event run.
			if (! _silent)
			{
				Sound.PlayClick();
			}
			base.OnSelectedIndexChanged (e);
		}

		public bool Silent
		{ 
			get 
			{ 
				return this._silent;
			}
			set
			{ 
				this._silent = value;
			}
		}
	}
}
