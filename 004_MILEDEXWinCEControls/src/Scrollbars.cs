/*
 * Three scrollbar controls built from ColoredButton children: a horizontal bar, a vertical bar,
 * and a time bar derived from the horizontal one that drives a set of graphs. In each bar, the end
 * buttons step the value, a tap on the bar beside the thumb jumps by LargeChange, and dragging the
 * thumb maps its position back to a value. Each change goes through the Value or Index setter,
 * which clamps the value to Minimum and Maximum, moves the thumb and raises the change event.
 * OnResize lays the buttons out again, so the sizes set in the constructors are replaced once the
 * control gets its real size. The time bar handles its own ValueChanged to shift each registered
 * graph's time window and labels, and a one-second timer scrolls it to the end after a period with
 * no changes.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Drawing;

#endregion

namespace MILEDEX.WinCEControls
{
	/// <summary>
	/// Provides a horizontal scrollbar control.
	/// </summary>
	public class MyHorizontalScrollbar : System.Windows.Forms.Control
	{
		/// <summary>
		/// Raised with this control as sender by the Value setter on a change and by each call to
		/// Refresh.
		/// </summary>
		public event EventHandler ValueChanged;

		private ColoredButton btnRight;
		private ColoredButton btnLeft;
		private ColoredButton btnScroll;

		/// <summary>
		/// Used by taps on the bar beside the thumb; SmallChange is the step of the arrow buttons.
		/// </summary>
		private int _bigStep = 2;
		private int _smallChange = 1;
		private int _value = 0;
		public int LargeChange
		{
			get { return _bigStep; }
			set { _bigStep = value; }
		}
		public int SmallChange
		{
			get { return _smallChange; }
			set { _smallChange = value; }
		}
		/// <summary>
		/// Setting the current value again does nothing. Any other value is clamped, the thumb is
		/// moved and then ValueChanged fires. With range 0 to 100 and a current value of 40,
		/// setting 130 stores 100 and raises the event.
		/// </summary>
		public int Value
		{
			get { return _value; }
			set
			{
				if (_value != value)
				{
					if (value < Minimum)
					{
						_value = Minimum;
					}
					else if (value > Maximum)
					{
						_value = Maximum;
					}
					else
					{
						_value = value;
					}
					SetScrollButton();

					MyHorizontalScrollBar_OnValueChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Moves the thumb and raises ValueChanged even when the value has not changed, so
		/// listeners can redraw on demand.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
			
			SetScrollButton();
			
			MyHorizontalScrollBar_OnValueChanged(this, new EventArgs());
		}

		/// <summary>
		/// Only the field is cleared: the thumb stays where it was and no event fires until the
		/// next change or Refresh.
		/// </summary>
		public void Reset()
		{
			_value = 0;
		}

		private int _minValue = 0;
		/// <summary>
		/// Changing a limit only repaints; the current value is not clamped again and the thumb is
		/// not moved until the next Value change, Refresh or resize.
		/// </summary>
		public int Minimum
		{
			get { return _minValue; }
			set
			{
				if (_minValue != value)
				{
					_minValue = value;
					Invalidate();
				}
			}
		}
		private int _maxValue = 100;
		public int Maximum
		{
			get { return _maxValue; }
			set
			{
				if (_maxValue != value)
				{
					_maxValue = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Chooses the small bitmap variants when the bar is under 30 px high. An image is replaced
		/// only when its resource stream is found; otherwise the button keeps its previous image,
		/// or draws its plain raised face if it has none. If GetExecutingAssembly returns null, the
		/// resources are read from an assembly loaded by name instead.
		/// </summary>
		private void LoadBitmaps()
		{
			System.Reflection.Assembly asm = null;
			asm = System.Reflection.Assembly.GetExecutingAssembly();
			if (asm == null) { asm = System.Reflection.Assembly.Load(@"FenmeLia"); }
			System.IO.Stream s;

			if (this.Height < 30)
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowRightSmall.bmp");
			}
			else
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowRight.bmp");
			}
			if (s != null)
			{
				btnRight.NormalImage = new Bitmap(s);
			}

			if (this.Height < 30)
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowLeftSmall.bmp");
			}
			else
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowLeft.bmp");
			}
			if (s != null)
			{
				btnLeft.NormalImage = new Bitmap(s);
			}

			if (this.Height < 30)
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowRightPressedSmall.bmp");
			}
			else
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowRightPressed.bmp");
			}

			if (s != null)
			{
				btnRight.PressedImage = new Bitmap(s);
			}

			if (this.Height < 30)
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowLeftPressedSmall.bmp");
			}
			else
			{
				s = asm.GetManifestResourceStream("FenmeLia.BtnArrowLeftPressed.bmp");
			}
			if (s != null)
			{
				btnLeft.PressedImage = new Bitmap(s);
			}

			if (this.Height < 30)
			{
				s = asm.GetManifestResourceStream(@"FenmeLia.small-button-Horizontal-small.bmp");
			}
			else
			{
				s = asm.GetManifestResourceStream(@"FenmeLia.small-button-Horizontal.bmp");
			}
			if (s != null)
			{
				btnScroll.NormalImage = new Bitmap(s);
			}

			if (this.Height < 30)
			{
				s = asm.GetManifestResourceStream(@"FenmeLia.small-button-Horizontal-pressed-small.bmp");
			}
			else
			{
				s = asm.GetManifestResourceStream(@"FenmeLia.small-button-Horizontal-pressed.bmp");
			}

			if (s != null)
			{
				btnScroll.PressedImage = new Bitmap(s);
			}
		}

		/// <summary>
		/// The children are created and added first so that their layout and images can be set.
		/// Positions use the control's size at construction; the later OnResize places them
		/// properly.
		/// </summary>
		public MyHorizontalScrollbar()
		{
			this.btnRight = new ColoredButton();
			this.btnLeft = new ColoredButton();
			this.btnScroll = new ColoredButton();

			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.btnScroll);

			this.btnRight.Enabled = true;
			this.btnRight.Font = this.Font;
			this.btnRight.Location = new Point(this.Width - 25, 0);
			this.btnRight.Size = new Size(24, this.Height - 1);
			this.btnRight.Text = "";
			this.btnRight.Visible = true;
			this.btnRight.DrawStyle = DrawStyleEnum.TextAndImage;
			// Focus given to any child is reported as focus of the scrollbar itself through
			// GotFocus_General.
			this.btnRight.GotFocus += new EventHandler(GotFocus_General);

			this.btnLeft.Enabled = true;
			this.btnLeft.Font = this.Font;
			this.btnLeft.Location = new Point(0, 0);
			this.btnLeft.Size = this.btnRight.Size;
			this.btnLeft.Text = "";
			this.btnLeft.Visible = true;
			this.btnLeft.DrawStyle = DrawStyleEnum.TextAndImage;
			this.btnLeft.GotFocus += new EventHandler(GotFocus_General);

			this.btnScroll.Enabled = true;
			this.btnScroll.Font = this.Font;
			this.btnScroll.Location = new Point(this.btnLeft.Width, 0);
			this.btnScroll.Size = this.btnRight.Size;
			this.btnScroll.Text = "";
			this.btnScroll.Visible = true;
			// The light grey face shows only when the thumb has no image to draw.
			this.btnScroll.BackColor = Color.FromArgb(204, 204, 204);
			this.btnScroll.DrawStyle = DrawStyleEnum.TextAndImage;
			this.btnScroll.GotFocus += new EventHandler(GotFocus_General);

			// Bitmaps are chosen for the height at construction time and are loaded again on every
			// resize.
			LoadBitmaps();

			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);

			// Dragging is driven by the thumb's own mouse events, so the coordinates these
			// handlers receive are relative to the thumb, not to the bar.
			this.btnScroll.MouseDown += new MouseEventHandler(this.btnScroll_MouseDown);
			this.btnScroll.MouseMove += new MouseEventHandler(this.btnScroll_MouseMove);
			this.btnScroll.MouseUp += new MouseEventHandler(this.btnScroll_MouseUp);

			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
		}

		/// <summary>
		/// Public, so other code can raise ValueChanged with a sender of its own choosing.
		/// </summary>
		public void MyHorizontalScrollBar_OnValueChanged(object sender, EventArgs e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(sender, e);
			}
		}

		/// <summary>
		/// The track is the width left after both arrow buttons and the thumb, and the value's
		/// share of the range is scaled onto it after the left button. With Width 200 and 24 px
		/// buttons the track is 128; on a range of 0 to 100, value 50 gives round(64) + 24 = 88.
		/// </summary>
		private int GetScrollButtonLocationFromIndex(int anIndex)
		{
			double result = (this.Width - this.btnRight.Width - this.btnLeft.Width - this.btnScroll.Width);
			result = (int)System.Math.Round((anIndex - Minimum) * result / (Maximum - Minimum))
				+ this.btnRight.Width; ;
			return (int)(result);
		}
		private int GetScrollButtonLocationFromIndex()
		{
			return GetScrollButtonLocationFromIndex(Value);
		}
		/// <summary>
		/// Expects the thumb's centre x: it removes the left button and half the thumb, then scales
		/// across the track. For the example above, a centre of 100 gives 100 − 24 − 12 = 64, and
		/// 64 / 128 × 100 = 50.
		/// </summary>
		private int GetIndexFromScrollButtonLocation(int aLocation)
		{
			int height = (this.Width - this.btnRight.Width - btnLeft.Width - this.btnScroll.Width);
			aLocation = aLocation - this.btnLeft.Width
				- btnScroll.Width / 2;
			int result = (int)System.Math.Round(aLocation / (double)height * (Maximum - Minimum) + Minimum);
			return result;
		}
		private int GetIndexFromScrollButtonLocation()
		{
			// Passes the thumb's centre (Right − Width/2), so a thumb placed for value 50 at x =
			// 88 reads back as 50.
			return GetIndexFromScrollButtonLocation((int)btnScroll.Right - btnScroll.Width / 2);
		}
		/// <summary>
		/// The right button sits 1 px in from the right edge, so the line that OnPaint draws at
		/// Width − 1 stays visible. Both arrow buttons are 24 px wide and one pixel shorter than
		/// the bar. The thumb is placed before it is sized, so its position uses the width it
		/// already had.
		/// </summary>
		private void SetSizesAndLocations()
		{
			LoadBitmaps();

			this.btnRight.Location = new Point(this.Width - btnRight.Width - 1, 0);
			this.btnRight.Size = new Size(24, this.Height - 1);

			this.btnLeft.Location = new Point(0, 0);
			this.btnLeft.Size = new Size(24, btnRight.Height);

			SetScrollButton();
			btnScroll.Size = new Size(btnRight.Width, btnRight.Height);
			Invalidate();
		}
		private void SetScrollButton(int anIndex)
		{
			btnScroll.Left = GetScrollButtonLocationFromIndex();
		}

		private void SetScrollButton()
		{
			SetScrollButton(Value);
		}

		/// <summary>
		/// Each resize reloads the bitmaps and lays out all three buttons again.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			SetSizesAndLocations();
		}

		/// <summary>
		/// The step goes through the clamping Value setter. ColoredButton raises Click on a release
		/// inside the button, on Enter and on DoClick.
		/// </summary>
		private void btnRight_Click(object sender, System.EventArgs e)
		{
			this.Value += SmallChange;
		}

		private void btnLeft_Click(object sender, System.EventArgs e)
		{
			this.Value -= SmallChange;
		}

		/// <summary>
		/// Set by a press on the thumb and cleared only by a release that passes the checks in
		/// btnScroll_MouseUp.
		/// </summary>
		bool MovingScrollButton;
		private void btnScroll_MouseDown(object sender, MouseEventArgs e)
		{
			MovingScrollButton = true;

		}
		/// <summary>
		/// Converts the thumb-relative x into a bar position less the right button's width. Near
		/// the left end the value steps down by 1, near the right end it steps up by 1, and in
		/// between the position is mapped through GetIndexFromScrollButtonLocation. The result is
		/// clamped before it is assigned, and moves with y outside the bar's height are ignored.
		/// </summary>
		private void MoveScrollButtonAccordingToMousePosition(MouseEventArgs e)
		{
			int newMouseLocation = e.X + btnScroll.Left - btnRight.Width;

			if ((e.Y < 0) || (e.Y >= this.Height))
			{
				return;
			}
			else
			{
				int result;
				if (newMouseLocation < btnLeft.Right)
				{
					result = Value - 1;
				}
				else if (newMouseLocation >= this.Width - btnRight.Width - btnLeft.Width)
				{
					result = Value + 1;
				}
				else
				{
					result = GetIndexFromScrollButtonLocation(newMouseLocation + btnScroll.Width / 2);
				}

				if (result > Maximum)
				{
					result = Maximum;
				}
				if (result < Minimum)
				{
					result = Minimum;
				}
				this.Value = result;
			}
		}
		private void btnScroll_MouseMove(object sender, MouseEventArgs e)
		{
			if (MovingScrollButton)
			{
				MoveScrollButtonAccordingToMousePosition(e);
			}

		}
		private void btnScroll_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a release inside the thumb's width and the bar's height ends the drag.
			if (MovingScrollButton
				&& (e.X >= 0 && e.X < this.btnScroll.Width)
				&& (e.Y >= 0 && e.Y < this.Height))
			{
				//Ensure that Value = New Index even if it is unchanged.
				MovingScrollButton = false;
				MoveScrollButtonAccordingToMousePosition(e);
				// Reading the value back from where the thumb actually ended up keeps the value
				// and the thumb in agreement after the final move.
				Value = GetIndexFromScrollButtonLocation();
			}

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// A one-pixel vertical line in ForeColor along the right edge; the arrow button is
			// placed to leave it visible.
			e.Graphics.DrawLine(new Pen(ForeColor)
				, this.Width - 1, 0
				, this.Width - 1, this.Height - 1);
		}

		/// <summary>
		/// Taps on the bar itself only, because taps on the child buttons go to those buttons. A
		/// tap left of the thumb lowers the value by LargeChange and a tap right of it raises the
		/// value; taps outside the height do nothing.
		/// </summary>
		private void ClickScroll(MouseEventArgs e)
		{
			if (!((e.Y >= 0) && (e.Y < this.Height))) { return; }
			if (e.X < btnScroll.Left)
			{
				this.Value -= this._bigStep;
				return;
			}
			if (e.X > btnScroll.Right)
			{
				this.Value += this._bigStep;
				return;
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			ClickScroll(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
		}

		/// <summary>
		/// Turns a child's GotFocus into this control's OnGotFocus, which raises this control's
		/// GotFocus event.
		/// </summary>
		private void GotFocus_General(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}
	}

	/// <summary>
	/// Provides a vertical scrollbar control.
	/// </summary>
	public class MyScrollbar : System.Windows.Forms.Control
	{
		/// <summary>
		/// Raised with this control as sender by the Index setter when the stored index changes.
		/// </summary>
		public event EventHandler IndexChanged;

		private ColoredButton btnUp;
		private ColoredButton btnDown;
		private ColoredButton btnScroll;

		private int _bigStep = 2;
		public int LargeChange
		{
			get { return _bigStep; }
			set { _bigStep = value; }
		}
		/// <summary>
		/// Value and Index are the same state; Value just forwards to Index.
		/// </summary>
		public int Value
		{
			get { return _index; }
			set { Index = value; }
		}
		private int _index = 0;
		/// <summary>
		/// Setting the current index again does nothing. Any other value is clamped to Minimum and
		/// Maximum, the thumb is moved and then IndexChanged fires.
		/// </summary>
		public int Index
		{
			get { return _index; }
			set
			{
				if (_index != value)
				{
					if (value < Minimum)
					{
						_index = Minimum;
					}
					else if (value > Maximum)
					{
						_index = Maximum;
					}
					else
					{
						_index = value;
					}
					SetScrollButton();
					MyScrollBar_OnIndexChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Starts true, so taps on the bar make no sound until it is set to false.
		/// </summary>
		private bool _silent = true;
		public bool Silent
		{
			get { return _silent; }
			set { _silent = value; }
		}

		/// <summary>
		/// Only the field is cleared; the thumb and listeners are updated at the next Index change
		/// or resize.
		/// </summary>
		public void Reset()
		{
			_index = 0;
		}

		private int _minValue = 0;
		public int Minimum
		{
			get { return _minValue; }
			set
			{
				if (_minValue != value)
				{
					_minValue = value;
					Invalidate();
				}
			}
		}
		private int _maxValue = 100;
		public int Maximum
		{
			get { return _maxValue; }
			set
			{
				if (_maxValue != value)
				{
					_maxValue = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Unlike the horizontal bar, the bitmaps are loaded once here and there are no small
		/// variants. The down button's place comes from the height at construction; OnResize moves
		/// it to the real bottom.
		/// </summary>
		public MyScrollbar()
		{
			this.btnUp = new ColoredButton();
			this.btnDown = new ColoredButton();
			this.btnScroll = new ColoredButton();

			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnScroll);

			this.btnUp.Enabled = true;
			this.btnUp.Font = this.Font;
			this.btnUp.Location = new Point(0, 0);
			this.btnUp.Size = new Size(Width - 1, 24);
			this.btnUp.Text = "";
			this.btnUp.Visible = true;
			this.btnUp.DrawStyle = DrawStyleEnum.TextAndImage;
			this.btnUp.GotFocus += new EventHandler(GotFocus_General);

			this.btnDown.Enabled = true;
			this.btnDown.Font = this.Font;
			this.btnDown.Location = new Point(0, this.Height - 25);
			this.btnDown.Size = new Size(btnUp.Width, 24);
			this.btnDown.Text = "";
			this.btnDown.Visible = true;
			this.btnDown.DrawStyle = DrawStyleEnum.TextAndImage;
			this.btnDown.GotFocus += new EventHandler(GotFocus_General);

			this.btnScroll.Enabled = true;
			this.btnScroll.Font = this.Font;
			this.btnScroll.Location = new Point(0, 24);
			this.btnScroll.Size = new Size(btnUp.Width, 24);
			this.btnScroll.Text = "";
			this.btnScroll.Visible = true;
			this.btnScroll.BackColor = Color.FromArgb(204, 204, 204);
			this.btnScroll.DrawStyle = DrawStyleEnum.TextAndImage;
			this.btnScroll.GotFocus += new EventHandler(GotFocus_General);

			System.Reflection.Assembly asm = null;
			asm = System.Reflection.Assembly.GetExecutingAssembly();
			// If GetExecutingAssembly returns null, an assembly loaded by name supplies the
			// resources.
			if (asm == null) { asm = System.Reflection.Assembly.Load(@"FenmeLia"); }
			System.IO.Stream s = asm.GetManifestResourceStream(@"FenmeLia.BtnArrowUp.bmp");
			if (s != null)
			{
				btnUp.NormalImage = new Bitmap(s);
			}

			s = asm.GetManifestResourceStream(@"FenmeLia.BtnArrowDown.bmp");
			if (s != null)
			{
				btnDown.NormalImage = new Bitmap(s);
			}
			s = asm.GetManifestResourceStream(@"FenmeLia.BtnArrowUpPressed.bmp");
			if (s != null)
			{
				btnUp.PressedImage = new Bitmap(s);
			}

			s = asm.GetManifestResourceStream(@"FenmeLia.BtnArrowDownPressed.bmp");
			if (s != null)
			{
				btnDown.PressedImage = new Bitmap(s);
			}

			s = asm.GetManifestResourceStream(@"FenmeLia.small-button.bmp");
			if (s != null)
			{
				btnScroll.NormalImage = new Bitmap(s);
			}
			s = asm.GetManifestResourceStream(@"FenmeLia.small-button-pressed.bmp");
			if (s != null)
			{
				btnScroll.PressedImage = new Bitmap(s);
			}
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);

			this.btnScroll.MouseDown += new MouseEventHandler(this.btnScroll_MouseDown);
			this.btnScroll.MouseMove += new MouseEventHandler(this.btnScroll_MouseMove);
			this.btnScroll.MouseUp += new MouseEventHandler(this.btnScroll_MouseUp);

			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		public void MyScrollBar_OnIndexChanged(object sender, EventArgs e)
		{
			if (IndexChanged != null)
			{
				IndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Vertical form of the same mapping: with Height 200 and 24 px buttons the track is 128,
		/// and on a range of 0 to 100 index 25 gives round(32) + 24 = 56 for the thumb's top.
		/// </summary>
		private int GetScrollButtonLocationFromIndex(int anIndex)
		{
			double result = (this.Height - this.btnUp.Height - this.btnDown.Height - this.btnScroll.Height);
			result = (int)System.Math.Round((anIndex - Minimum) * result / (Maximum - Minimum))
				+ this.btnUp.Height; ;
			return (int)(result);
		}
		private int GetScrollButtonLocationFromIndex()
		{
			return GetScrollButtonLocationFromIndex(Index);
		}
		/// <summary>
		/// Expects the thumb's top edge: 56 − 24 = 32, and 32 / 128 × 100 = 25, so the top from the
		/// mapping above reads back as the same index.
		/// </summary>
		private int GetIndexFromScrollButtonLocation(int aLocation)
		{
			int height = (this.Height - this.btnUp.Height - btnDown.Height - this.btnScroll.Height);
			aLocation -= this.btnUp.Height;
			int result = (int)System.Math.Round(aLocation / (double)height * (Maximum - Minimum) + Minimum);
			return result;
		}
		private int GetIndexFromScrollButtonLocation()
		{
			return GetIndexFromScrollButtonLocation((int)(btnScroll.Top));
		}
		/// <summary>
		/// Both arrow buttons are one pixel narrower than the bar, so the right-edge line stays
		/// visible; the down button sits flush with the bottom.
		/// </summary>
		private void SetSizesAndLocations()
		{
			btnUp.Location = new Point(0, 0);
			btnUp.Size = new Size(this.Width - 1, 24);

			btnDown.Location = new Point(0, this.Height - this.btnUp.Height);
			btnDown.Size = new Size(btnUp.Width, 24);

			SetScrollButton();
			btnScroll.Size = new Size(btnUp.Width, btnUp.Height);
			Invalidate();
		}
		private void SetScrollButton(int anIndex)
		{
			btnScroll.Top = GetScrollButtonLocationFromIndex();
		}

		private void SetScrollButton()
		{
			SetScrollButton(Index);
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetSizesAndLocations();
		}

		/// <summary>
		/// The arrow buttons step by exactly 1, not by LargeChange.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			Index -= 1;
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			Index += 1;
		}

		/// <summary>
		/// Set by a press on the thumb and cleared only by a release that passes the checks in
		/// btnScroll_MouseUp.
		/// </summary>
		bool MovingScrollButton;
		private void btnScroll_MouseDown(object sender, MouseEventArgs e)
		{
			MovingScrollButton = true;

		}
		/// <summary>
		/// The thumb-relative y is moved by the thumb's bottom and the up button's height. Near
		/// either end the index steps by 1, otherwise it is mapped from the position. The result is
		/// clamped, and moves with x outside the bar's width are ignored.
		/// </summary>
		private void MoveScrollButtonAccordingToMousePosition(MouseEventArgs e)
		{
			int newMouseLocation = e.Y + btnScroll.Bottom - btnUp.Height;

			if ((e.X >= 0) && (e.X < this.Width)) //ignore mouse position outside of the actual control
			{
				int result;
				if (newMouseLocation < btnUp.Height)
				{
					result = Index - 1;
				}
				else if (newMouseLocation >= this.Height - btnUp.Height - btnDown.Height)
				{
					result = Index + 1;
				}
				else
				{
					result = GetIndexFromScrollButtonLocation(newMouseLocation);
				}

				if (result > Maximum)
				{
					result = Maximum;
				}
				if (result < Minimum)
				{
					result = Minimum;
				}
				this.Index = result;
			}
		}
		private void btnScroll_MouseMove(object sender, MouseEventArgs e)
		{
			if (MovingScrollButton)
			{
				MoveScrollButtonAccordingToMousePosition(e);
			}

		}
		private void btnScroll_MouseUp(object sender, MouseEventArgs e)
		{
			// The drag ends only when the thumb-relative y lies between the up button's height and
			// the track's end and x is inside the bar.
			if (MovingScrollButton
				&& (e.Y >= btnUp.Height && e.Y < this.Height - this.btnUp.Height - this.btnDown.Height)
				&& (e.X >= 0 && e.X < this.Width))
			{
				//Ensure that Index = New Index even if it is unchanged.
				MovingScrollButton = false;
				MoveScrollButtonAccordingToMousePosition(e);
				// Reading the index back from the thumb's top keeps the index and the thumb in
				// agreement.
				Index = GetIndexFromScrollButtonLocation();
			}

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawLine(new Pen(ForeColor)
				, this.Width - 1, 0
				, this.Width - 1, this.Height - 1);
		}

		/// <summary>
		/// A tap above the thumb lowers the index by LargeChange and a tap below raises it. The
		/// click plays for any tap inside the width, including when the index is already at a limit
		/// and does not move.
		/// </summary>
		private void ClickScroll(MouseEventArgs e)
		{
			if (!((e.X >= 0) && (e.X < this.Width))) { return; }
			if (e.Y < btnScroll.Top)
			{
				this.Index -= this._bigStep;
			}
			else if (e.Y > btnScroll.Bottom)
			{
				this.Index += this._bigStep;
			}
			if (!Silent)
			{
				Sound.PlayClick();
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ClickScroll(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
		}

		private void GotFocus_General(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}
	}//End Class

	#region TimeScrollBar

	/// <summary>
	/// Provides a specialized horizontal time scrollbar control.
	/// </summary>
	public class MyTimeScrollBar : MyHorizontalScrollbar
	{
		/// <summary>
		/// Raised after ValueChangedFixup has updated the graphs, once for each ValueChanged.
		/// </summary>
		public event MyOnTimeScrollDelegate OnTimeScroll;

		/// <summary>
		/// Created in the constructor only if the delay is above zero at that moment, and ticks
		/// once a second.
		/// </summary>
		private System.Windows.Forms.Timer ScrollTimer;
		/// <summary>
		/// Time of the last scroll; TimeScroll and ValueChangedFixup move it forward, and the
		/// automatic scroll waits from it.
		/// </summary>
		public System.DateTime lastValueChangeTime = System.DateTime.MinValue;
		
		/// <summary>
		/// Seconds without a change before the bar scrolls to its end by itself. The setter can
		/// only switch an existing timer, and 0 disables the automatic scroll and makes OkToScroll
		/// return false.
		/// </summary>
		private int _delayBeforeScrollToLast = 60;
		public int DelayBeforeAutomaticScroll
		{
			get { return _delayBeforeScrollToLast; }
			set 
			{
				_delayBeforeScrollToLast = value; 
				if (ScrollTimer != null) { ScrollTimer.Enabled = (value != 0); }
			}
		}
		
		/// <summary>
		/// Starts true, so taps on the bar are silent until it is set to false.
		/// </summary>
		private bool _silent = true;
		public bool Silent
		{
			get { return _silent; }
			set { _silent = value; }
		}

		private System.Collections.ArrayList _listOfCEGraphics;
		public System.Collections.ArrayList ListOfCEGraphics
		{
			get { return _listOfCEGraphics; }
			set { _listOfCEGraphics = value; }
		}

		/// <summary>
		/// Returns the correct xAxis if there is a CEGraph with an xAxis. If no CEGraph has an axis, returns Null.
		/// </summary>
		public XAxis xAxis
		{
			// Returns the axis of the first graph in the list that has one.
			get
			{
				foreach (CEGraphics g in ListOfCEGraphics)
				{
					if (g.xAxis != null)
					{
						return g.xAxis;
					}
				}
				return null;
			}
		}

		private TransparentLabel _labelXStart;
		public TransparentLabel LabelXStart
		{
			get { return _labelXStart; }
			set { _labelXStart = value; }
		}
		
		private TransparentLabel _labelXEnd;
		public TransparentLabel LabelXEnd
		{
			get { return _labelXEnd; }
			set { _labelXEnd = value; }
		}
		
		private TransparentLabel _labelXNow;
		public TransparentLabel LabelXNow
		{
			get { return _labelXNow; }
			set { _labelXNow = value; }
		}
		
		/// <summary>
		/// If there is already an CECheckGraph in the list, this will do nothing.
		/// </summary>
		public void AddGraph(CEGraphics g)
		{
			//Search backwards to find already present
			for (int i = ListOfCEGraphics.Count - 1; i >= 0; i--)
			{
				// Matching uses Equals, so a graph equal to one already in the list is not added
				// twice.
				CEGraphics cg = (CEGraphics)(ListOfCEGraphics[i]);
				if (cg.Equals(g))
				{
					return;
				}
			}
			// Each added graph gets a link back to this bar, which RemoveGraph clears.
			ListOfCEGraphics.Add(g);
			//This is a little bit hacky but keeps the graphs aware of the Time scroll bar from which they derive their state
			g.theTimeScrollBar = this;
		}

		/// <summary>
		/// If there is already an CECheckGraph in the list, this will remove it.
		/// </summary>
		public void RemoveGraph(CEGraphics g)
		{
			//Search for already present/
			for (int i = ListOfCEGraphics.Count - 1; i >= 0; i--)
			{
				// Only a graph found in the list loses its link back to this bar.
				CEGraphics cg = (CEGraphics)(ListOfCEGraphics[i]);
				if (cg.Equals(g))
				{
					g.theTimeScrollBar = null;
					ListOfCEGraphics.RemoveAt(i);
					return;
				}
			}

		}

		public MyTimeScrollBar()
		{
			// Starts with no labels, an empty graph list and the range 0 to 100.
			TimeScrollBarInit(null, null, null);
			// The idle delay counts from construction.
			lastValueChangeTime = System.DateTime.Now;

			//Set up the timer
			if (DelayBeforeAutomaticScroll > 0)
			{
				ScrollTimer = new Timer();
				ScrollTimer.Interval = 1000;
				ScrollTimer.Enabled = true;
				ScrollTimer.Tick += new System.EventHandler(this.ScrollTimer_Tick);
			}

			// The bar handles its own ValueChanged, so each value change reaches the graphs and
			// then OnTimeScroll.
			this.ValueChanged += new EventHandler(TimeScrollBar_ValueChanged);
		}
		/// <summary>
		/// Stops and disposes the timer when the bar is finalised.
		/// </summary>
		~MyTimeScrollBar()
		{
			if (ScrollTimer != null)
			{
				this.ScrollTimer.Enabled = false;
				this.ScrollTimer.Dispose();
				this.ScrollTimer = null;
			}
		}

		/// <summary>
		/// Replaces the labels and the graph list, so graphs added earlier are dropped from the
		/// list. Maximum is set before Minimum.
		/// </summary>
		public void TimeScrollBarInit(TransparentLabel labelStart, TransparentLabel labelNow, TransparentLabel labelEnd)
		{
			this._labelXStart = labelStart;
			this._labelXEnd = labelEnd;
			this._labelXNow = labelNow;

			ListOfCEGraphics = new System.Collections.ArrayList();

			this.Maximum = 100;
			this.Minimum = 0;
		}

		/// <summary>
		/// With a range of 0 to 100 and LargeChange 2, TimeScroll(−10) at value 5 goes to 0,
		/// TimeScroll(5) at value 98 goes to 100, and at value 99 the call returns without changing
		/// the value. Each call resets the idle clock first.
		/// </summary>
		public void TimeScroll(int hours)
		{
			this.lastValueChangeTime = System.DateTime.Now;
			if ((this.Value + hours) < this.Minimum)
			{
				if (Value == this.Minimum) { return; }
				this.Value = Minimum;
				return;
			}
			else if ((this.Value + hours) > this.Maximum)
			{
				if (Value == this.Maximum - this.LargeChange + 1)
				{
					this.lastValueChangeTime = System.DateTime.Now;
					return;
				}
				// If the value is already at Maximum, the setter sees no change and raises no
				// event.
				this.Value = this.Maximum;
				return;
			}
			else
			{
				this.Value += hours;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		/// <summary>
		/// The click plays before base handles the tap and may jump the value by LargeChange.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!Silent)
			{
				Sound.PlayClick();
			}
			base.OnMouseDown (e);
		}

		/// <summary>
		/// The start and end labels follow the first graph's StartDateTime and EndDateTime each
		/// time the bar paints.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if (this.ListOfCEGraphics.Count <= 0) { return; }
			CEGraphics cgx = (CEGraphics)(ListOfCEGraphics[0]);
			DateTime dEnd = cgx.EndDateTime;
			DateTime dStart = cgx.StartDateTime;
			if (this._labelXStart != null)
			{
				this._labelXStart.Text = cgx.StartDateTime.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
			}
			if (this._labelXEnd != null)
			{
				this._labelXEnd.Text = cgx.EndDateTime.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
			}
		}

		public void SetInterval(XIntervalEnum anInterval)
		{
			foreach (CEGraphics cg in this.ListOfCEGraphics)
			{
				if (cg.xAxis != null)
				{
					cg.xAxis.XInterval = anInterval;
				}
			}
		}
		/// <summary>
		/// Turns the value into a fraction of the range for each graph: on a range of 0 to 100,
		/// value 25 gives 0.25. The range test catches only Maximum = Minimum − 1.
		/// </summary>
		public void ValueChangedFixup()
		{
			this.lastValueChangeTime = System.DateTime.Now;
			CEGraphics cg;
			double value;
			int range = (Maximum - Minimum + 1);
			if (range == 0)
			{
				value = 0;
			}
			else
			{
				value = Value / (double)(Maximum - Minimum);

				if (value > 1) { value = 1; Value = Maximum - Minimum; }
			}
			for (int i = 0; i < ListOfCEGraphics.Count; i++)
			{
				cg = (CEGraphics)ListOfCEGraphics[i];
				// Each graph gets the fraction and returns the start of its new time window.
				System.DateTime start = cg.SetXInterval(value);
				// The middle label shows 12 hours after the start, and the end label shows one day
				// after it.
				System.DateTime dNow = start.AddHours(12);
				if (cg.theXYSeries != null)
				{
					cg.theXYSeries.Invalidate();
				}
				// The labels take the first graph's window only; the other graphs are just
				// repainted.
				if (i == 0)
				{
					//Allow for 12 hour difference,
					if (this._labelXStart != null)
					{
						this._labelXStart.Text = start.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
						this._labelXStart.Invalidate();
					}
					if (this._labelXNow != null)
					{
						this._labelXNow.Text = dNow.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
						this._labelXNow.Invalidate();
					}
					if (this._labelXEnd != null)
					{
						this._labelXEnd.Text = start.AddDays(1).ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
						this._labelXEnd.Invalidate();
					}

				}
				if (cg.xAxis != null)
				{
					cg.xAxis.Invalidate();
				}
			}
		}
		/// <summary>
		/// Returns true if the time since the DelayBeforeScrollToLast has been set has elapsed since the last time a new value was set.
		/// </summary>
		public bool OkToScroll()
		{
			// With the last change at 10:00:00 and a delay of 60, this turns true after 10:01:00.
			if (this.DelayBeforeAutomaticScroll == 0) { return false; }//If the delay is zero, don't allow scolling
			return (System.DateTime.Now > this.lastValueChangeTime.AddSeconds(this.DelayBeforeAutomaticScroll));
		}

		private void ScrollTimer_Tick(object sender, System.EventArgs e)
		{
			// Once the delay has passed, the huge step takes the branch that goes to Maximum.
			// TimeScroll also resets the idle clock, so the next automatic scroll waits for
			// another full delay.
			if ((System.DateTime.Now > lastValueChangeTime.AddSeconds(this.DelayBeforeAutomaticScroll))
				&& (this.ScrollTimer != null))
			{
				this.TimeScroll(1000000);
			}

		}
		private void TimeScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// The graphs and labels are updated before OnTimeScroll listeners run.
			this.ValueChangedFixup();
			if (OnTimeScroll != null)
			{
				OnTimeScroll();
			}
		}

	}//End of class timescrollbar
	#endregion
}
