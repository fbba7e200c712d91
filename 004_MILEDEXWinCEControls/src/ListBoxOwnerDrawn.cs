/*
 * Draws a scrollable list box by hand. ListBoxListArray is the item collection: each Add, Insert,
 * RemoveAt or Clear makes the owning control adjust its selection, scrollbar range, width and
 * height, then request a full repaint. ListBoxOwnerDrawn keeps a selected index, which is mirrored
 * into Text, and a marked index, the gray row that follows the pointer. OnPaint uses
 * _needFullRepaint to choose between redrawing everything and redrawing only the rows whose mark
 * changed. BeginUpdate stops SetSize, SetScrollbarProperties and Invalidate from doing work until
 * EndUpdate runs all three. Assigning Text selects the first item whose string equals it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
	#region ListBoxListArray
	/// <summary>
	/// ArrayLists (such as this one) cannot be abstract and they also have
	/// FIXED signature constructors
	/// 
	/// This derived ArrayList can refer to the owner from which it inherits.
	/// </summary>
	public class ListBoxListArray : ArrayList
	{
		/// <summary>
		/// The list box whose selection, scrollbar and size each mutating override adjusts; the
		/// constructor rejects null so those calls have a target.
		/// </summary>
		private ListBoxOwnerDrawn theControl;
		public ListBoxListArray (ListBoxOwnerDrawn aControl)
		{
			if (aControl == null)
			{
				throw new Exception ("Control can't be null");
			}
			theControl = aControl;
		}
		//Overrides of the various ArrayList methods that modify the number of
		//objects in the collection

		//Clear
		public override void Clear()
		{
			base.Clear();
			// On the now-empty list, -1 passes the setter's Count check, so Text is cleared and
			// SelectedIndexChanged is raised if the index was not already -1.
			theControl.SelectedIndex = -1;
			// Every mutation ends the same way: scrollbar range and width, height, full-repaint
			// flag, repaint request. Without the flag OnPaint would redraw only the marked rows.
			theControl.SetScrollbarProperties();
			theControl.SetSize();
			theControl._needFullRepaint = true;
			theControl.Invalidate();
		}

		//Add
		public override int Add(object value)
		{
			// Appending never shifts existing rows, so SelectedIndex is left alone; the index
			// ArrayList assigned is returned.
			int theResult = base.Add(value);
			theControl.SetScrollbarProperties();
			theControl.SetSize();
			theControl._needFullRepaint = true;
			theControl.Invalidate();
			return theResult;
		}

		//Remove at
		public override void RemoveAt(int index)
		{
			// Out-of-range indexes are ignored instead of reaching ArrayList, which would throw.
			if (index < 0 || index >= this.Count)
			{
				return;
			}
			// Captured before removal so the comparisons use the old position.
			int theSelected = theControl.SelectedIndex;
			base.RemoveAt(index);
			// Removing the selected item resets the selection; an earlier removal moves
			// SelectedIndex down so it keeps naming the same item.
			if (index == theSelected)
			{ 
				theControl.SelectedIndex = -1;
			}
			else if (index < theSelected)
			{
				// The chosen item stays the same, so the change event is suppressed; the setter
				// clears the flag again. Example: selected 5, remove 2, selection becomes 4.
				theControl.InhibitIndexChangeDelegate = true;
				theControl.SelectedIndex = theSelected - 1;
			}
			theControl.SetScrollbarProperties();
			theControl.SetSize();
			theControl._needFullRepaint = true;
			theControl.Invalidate();
		}

		//Insert
		public override void Insert(int index, object value)
		{
			int theSelected = theControl.SelectedIndex;
			base.Insert(index, value);
			// Inserting at or before the selected row pushes it down one without raising the
			// event. Example: selected 3, insert at 3, selection becomes 4. With no selection
			// nothing changes.
			if (theSelected > -1 && index <= theSelected)
			{
				theControl.InhibitIndexChangeDelegate = true;
				theControl.SelectedIndex = theSelected + 1;
			}
			theControl.SetScrollbarProperties();
			theControl.SetSize();
			theControl._needFullRepaint = true;
			theControl.Invalidate();
		}
	}
	#endregion 

	#region ListBoxOwnerDrawn
	public class ListBoxOwnerDrawn : Control
	{
		#region Constructor
		public ListBoxOwnerDrawn()
		{
			//initialize the font as it will be measured before OnPaint() is called
			this.Font = new Font (FontFamily.GenericSansSerif, 12, FontStyle.Regular);
			this.ForeColor = Color.Black;
			
			this.Click += new EventHandler(ListBoxOwnerDrawn_Click);
			
			// OnResize later places the scrollbar against the right edge inside the border and
			// sets its height.
			theScrollBar = new MyScrollbar ();
			theScrollBar.Size = new Size (45, 100);
			theScrollBar.Location = new Point (this.Width - 2 - theScrollBar.Width, 0);
			theScrollBar.Minimum = 0;
			// Temporary range; SetScrollbarProperties replaces it with Count minus MaxShownItems
			// whenever items overflow.
			theScrollBar.Maximum = _maxShownItems; 
			theScrollBar.Visible = true;
			theScrollBar.GotFocus += new System.EventHandler (this.theScrollBar_GotFocus);
			theScrollBar.IndexChanged += new EventHandler(theScrollBar_IndexChanged);
			theScrollBar.BackColor = Color.FromArgb(227, 227, 227);
			theScrollBar.Click += new EventHandler(theScrollBar_Click);
			theScrollBar.Silent = this.Silent;
			this.LostFocus += new EventHandler(ListBoxOwnerDrawn_LostFocus);
			Controls.Add (theScrollBar);
			//It's important that the _items object is not null
			_items = new ListBoxListArray (this);
			// This must come after _items exists, because changing Width raises OnResize. Its
			// Invalidate reaches SetScrollbarProperties, which reads _items.Count.
			this.OriginalWidth = this.Width;
			this.TextChanged+=new EventHandler(ListBoxOwnerDrawn_TextChanged);
		}
		#endregion	

		#region AutoSize
		private bool _autoSize;
		/// <summary>
		/// if this is true, the list's vertical size will be the smaller of the
		/// number of items or maxshownitems 
		/// </summary>
		public bool AutoSize
		{
			get 
			{ 
				return _autoSize;
			}
			set 
			{ 
				// Only repaints; the height follows at the next SetSize, which item changes and
				// EndUpdate call.
				if (_autoSize != value)
				{	
					_autoSize = value;
					Invalidate();
				}
			}
		}
		#endregion

		#region BeginUpdate
		/// <summary>
		/// While true, SetSize, SetScrollbarProperties and Invalidate return without work.
		/// SelectedIndexChanged is then held back only when an inline edit box is attached.
		/// </summary>
		internal bool _updating;
		public void BeginUpdate()
		{
			_updating = true;
		}
		#endregion

		#region InhibitIndexChangeDelegate
		private bool _inhibitIndexChangeDelegate;
		/// <summary>
		/// This variable is checked by the selectedindexchaged delegate and can be
		/// set to inhibit the delegate from being called
		/// </summary>
		public bool InhibitIndexChangeDelegate
		{
			get 
			{ 
				return _inhibitIndexChangeDelegate;
			}
			set 
			{ 
				// The flag lasts one assignment: every SelectedIndex assignment resets it to
				// false, changed or not.
				_inhibitIndexChangeDelegate = value;
			}
		}
		#endregion

		#region Invalidate
		/// <summary>
		/// this overriden invalidate looks at whether updating is on or off
		/// </summary>
		public new void Invalidate (Rectangle r)
		{
			// Each repaint request first matches scrollbar visibility, range and width to the item
			// count; during an update both steps are skipped.
			if (! _updating)
			{
				SetScrollbarProperties();
				base.Invalidate (r);
			}
		}
		public new void Invalidate ()
		{
			Invalidate (this.ClientRectangle);
		}
		#endregion

		#region EndUpdate
		/// <summary>
		/// Runs the sizing and repaint work that was skipped while _updating was set.
		/// </summary>
		public void EndUpdate()
		{
			_updating = false;
			SetScrollbarProperties();
			SetSize();
			Invalidate();
		}
		#endregion

		#region BorderColor
		private Color _borderColor = Color.Black;
		public Color BorderColor
		{
			get 
			{
				return _borderColor;
			}
			set 
			{ 
				if (_borderColor != value)
				{
					_borderColor = value;
					Invalidate (this.ClientRectangle);
				}
			}
		}
		#endregion

		#region BorderStyle
		private BorderStyle _borderStyle = BorderStyle.FixedSingle;
		public new BorderStyle BorderStyle
		{
			get 
			{ 
				return _borderStyle;
			}
			set 
			{ 
				if (_borderStyle != value)
				{
					_borderStyle = value;
					Invalidate (this.ClientRectangle);
				}
			}
		}
		//Convenience function that returns the clientrectangle minus the 
		//size of a border style (offset)
		private Rectangle ClientRectangleMinus(int offset)
		{
			// Example: a 200x100 client with offset 1 gives (1, 1, 198, 98).
			Rectangle theReturnValue = this.ClientRectangle;
			theReturnValue.X += offset;
			theReturnValue.Y += offset;
			theReturnValue.Width -= 2 * offset;
			theReturnValue.Height -= 2 * offset;
			return theReturnValue;
		}
		#endregion
		
		#region FildChanged
		/// <summary>
		/// When true, OnPaint clears the background and draws every visible row, indicator and the
		/// border. Otherwise it draws only the rows at _markedIndex and _lastMarkedIndex. Item
		/// changes, selection changes and scrolling set it.
		/// </summary>
		internal bool _needFullRepaint = true;
		#endregion

		#region Indicator
		private IndicatorEnum _indicator = IndicatorEnum.None;
		public IndicatorEnum Indicator
		{
			get 
			{ 
				return _indicator;
			}
			set 
			{ 
				if (_indicator != value)
				{
					_indicator = value;
					// While any indicator is shown, OnPaint starts row text one row height from
					// the left instead of 4 pixels, leaving a column for it.
					Invalidate (ClientRectangleMinus(1));
				}
			}
		}
		#endregion

		#region Items
		private ListBoxListArray _items;
		public ListBoxListArray Items
		{
			get 
			{ 
				return _items;
			}
			set
			{ 
				_items = value;
			}
		}
		#endregion

		#region MarkedIndex
		//Item pointer for keyboard
		private int _lastMarkedIndex = -1;
		private int _markedIndex = -1;
		public int MarkedIndex
		{
			get 
			{ 
				return _markedIndex;
			}
			set 
			{ 
				if (_markedIndex != value)
				{
					// The previous mark is kept so the partial paint path can erase that row's
					// gray background.
					_lastMarkedIndex = _markedIndex;
					_markedIndex = value;
					Invalidate(ClientRectangleMinus(1));
				}
			}
		}
		#endregion

		#region MaxShownItems
		private int _maxShownItems = 8;
		public int MaxShownItems
		{
			get 
			{ 
				return _maxShownItems;
			}
			set 
			{ 
				// Values outside 1 to 48 are ignored without error.
				if (value > 0 && value < 49)	//No limit in # of items but we have to face the reality. 
				{
					_maxShownItems = value;
					if (this.theScrollBar != null)
					{
						// One scrollbar page equals one screen of rows.
						this.theScrollBar.LargeChange = _maxShownItems;
					}
					Invalidate(ClientRectangleMinus(1));
				}
			}
		}
		#endregion

		#region InhibitInlineEdit
		//Is there an inline editbox?
		internal TextBoxOwnerDrawn theBox;
		#endregion

		#region OriginalWidth
		/// <summary>
		/// Width without the scrollbar. The setter forces Width to this value, and
		/// SetScrollbarProperties adds the scrollbar width when items overflow.
		/// </summary>
		private int _originalWidth = 100;
		public int OriginalWidth
		{ 
			get
			{ 
				return _originalWidth;
			}
			set 
			{ 
				_originalWidth = value;
				if (this.Width != _originalWidth)
				{
					this.Width = _originalWidth;
				}
			}

		}
		#endregion

		#region RowHeight
		/// <summary>
		/// -1 means not yet measured. SetSize measures "123" on a throwaway bitmap, and OnPaint
		/// measures it again for each non-empty row. The mouse handlers divide by this value.
		/// </summary>
		private int _rowHeight = -1;
		#endregion

		#region Selected
		private int _selectedIndex = -1;
		public int SelectedIndex
		{
			get 
			{ 
				return _selectedIndex;
			}
			set 
			{ 
				// Only indexes at or beyond Items.Count are rejected; -1 clears both the selection
				// and the text.
				if ( _selectedIndex != value && this.Items.Count > value)
				{

					_selectedIndex = value;
					//Also change the marked Index
					_markedIndex = value;
					// Keeps OnTextChanged from searching the items and re-entering this setter
					// while Text is set to match the selection.
					supressOnTextChanged = true;
					if (_selectedIndex > - 1)
					{
						Text = _items[_selectedIndex].ToString();
					}
					else
					{
						Text ="";
					}
					supressOnTextChanged = false;
					_needFullRepaint = true;
					Invalidate (ClientRectangleMinus(1));
					// An attached inline edit box is given the same text.
					if (theBox != null)
					{
						theBox.Text = this.Text;
						theBox.Invalidate();
					}
					if (! _inhibitIndexChangeDelegate)
					{
						ListBoxOwnerDrawn_OnSelectedIndexChanged(this, new EventArgs());
					}
				}
				_inhibitIndexChangeDelegate = false;
			}
		}
		#endregion

		#region Silent
		/// <summary>
		/// Defaults to true, so no click sound plays until it is cleared; the value is passed on to
		/// the scrollbar.
		/// </summary>
		private bool _silent = true;
		public bool Silent
		{ 
			get 
			{ 
				return _silent;
			}
			set 
			{
				_silent = value;
				if (this.theScrollBar != null)
				{
					this.theScrollBar.Silent = value;
				}
			}
		}
		#endregion
		
		#region supressOnTextChanged
		//effectively avoids that when a selected index is modified both the selected index 
		//and the displayed text have to be changed separately
		private bool supressOnTextChanged;
		#endregion
		
		#region theScrollBar
		private MyScrollbar theScrollBar;
		#endregion
		
		#region looseFocus
		/// <summary>
		/// Set true on LostFocus and back to false when the scrollbar gains focus.
		/// </summary>
		private bool _loosingFocus;
		public bool LoosingFocus
		{
			get
			{
				return this._loosingFocus;
			}
			set
			{
				_loosingFocus = value;
			}
		}
		#endregion
		
		#region OnTextChanged
		/// <summary>
		/// The base call runs first, so TextChanged handlers, including the repaint in
		/// ListBoxOwnerDrawn_TextChanged, still run when the search is suppressed.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			if (supressOnTextChanged)
			{
				return;
			}
			// A linear search selects the first item whose string equals Text, so among duplicates
			// only the first can be chosen. Text that matches nothing leaves the selection
			// unchanged. Selecting this way sets the inhibit flag, so SelectedIndexChanged is not
			// raised.
			for(int i=0; i < this.Items.Count; i++)
			{ 
				if(Items[i].ToString().Equals(this.Text))
				{ 
					_inhibitIndexChangeDelegate = true;
					if( SelectedIndex == i)
					{
						if (theBox != null)
						{
							theBox.Text = this.Text;
							theBox.Invalidate();
						}
					}
					else
					{ 
						SelectedIndex = i;
					}
					Invalidate();
					return;
				}
			}
		}
		#endregion

		#region OnPaint
		//This where the fun begins
		protected override void OnPaint(PaintEventArgs e)
		{
			// The background is cleared only on a full repaint, so the partial path draws over the
			// existing pixels.
			if (_needFullRepaint)
			{
				e.Graphics.FillRectangle (new SolidBrush (this.BackColor), 0, 0, this.Width -1, this.Height -1);
			}

			//There is a border around the object and we'll have to paint it, if necessary
			int bordersize = 0;
			// Row offset from the top equals the border's pen thickness; SetSize counts it on both
			// sides.
			switch (_borderStyle)
			{ 
				case (BorderStyle.FixedSingle):
					bordersize = 1;
					break;

				case (BorderStyle.Fixed3D):
					bordersize = 2;
					break;

				case (BorderStyle.None):
					break;
			}

			//Only painting non-empty items that are visible
			if (_items.Count > 0)
			{ 
				
				//Painting at least one item
				int indicatorLocation = 4;
				// The first drawn row is the scrollbar position, so item Index appears at the top.
				int startingItem = 0;

				//There might be a scrollbar
				if (theScrollBar.Visible && theScrollBar.Index > 0)
				{
					startingItem = theScrollBar.Index;
				}

				// The indicator is at most _rowHeight - 6 wide, so a row-height text offset clears
				// it.
				if (Indicator != IndicatorEnum.None)
				{
					// don't put it too close to the edge
					indicatorLocation = _rowHeight;
				}

				// Start putting the rows on the client area 
				for (int i = startingItem; i < _items.Count; i++)
				{
					// Every row shares one height, measured from "123" in the control font; empty
					// items reuse the last value.
					if (_items[i].ToString() != "")
					{
						//First measure and see it if fits.
						SizeF size = e.Graphics.MeasureString("123", Font);
						_rowHeight = (int) size.Height ;
					}
					// Stops at the first row whose top is below the control. Example: rowHeight
					// 20, border 1, Height 161: row 8 starts at 161, which is not greater, so it
					// is drawn; row 9 at 181 breaks.
					if ((i - startingItem) * _rowHeight + bordersize > Height)
					{
						break;
					} 

					//Draw every item differently depending on the chosen border style, but for speed reasons
					//do not paint again when the item isn't new
					if (_needFullRepaint)
					{
						if (i == _markedIndex)	//marked is always gray
						{ 
							e.Graphics.FillRectangle(new SolidBrush (Color.Gray), 1,
								(i - startingItem) *_rowHeight + bordersize, Width -2,  _rowHeight );
							e.Graphics.DrawString (_items[i].ToString(), Font , new SolidBrush (this.ForeColor),indicatorLocation, (i - startingItem) *_rowHeight + bordersize);
						}
						else
						{
							e.Graphics.DrawString (_items[i].ToString(), Font , new SolidBrush (this.ForeColor),indicatorLocation, (i - startingItem) *_rowHeight + bordersize);
						}
					}
					else
					{
						// Partial path: the previously marked row is refilled with the background
						// colour to drop its gray, the new marked row is filled gray, and other
						// rows are untouched.
						if (i == _lastMarkedIndex)
						{ 
							e.Graphics.FillRectangle(new SolidBrush (this.BackColor), 1, (i - startingItem)* _rowHeight + bordersize, 
								this.Width -2, this._rowHeight);
							e.Graphics.DrawString (_items[i].ToString(), Font, 
								new SolidBrush (this.ForeColor),indicatorLocation,
								(i - startingItem) *_rowHeight + bordersize);
						}
						else
						{ 
							if (i == _markedIndex)
							{ 
								e.Graphics.FillRectangle(new SolidBrush (Color.Gray), 1, (i - startingItem) * _rowHeight + bordersize,
									this.Width - 2, _rowHeight);
								e.Graphics.DrawString (_items[i].ToString(), Font , new SolidBrush (this.ForeColor),indicatorLocation,
									(i - startingItem) *_rowHeight + bordersize);
							}
						}
					}

					// Indicators are redrawn on exactly the rows whose background may have just
					// been painted over them.
					if (_needFullRepaint || i == _markedIndex || i == _lastMarkedIndex)
					{
						//We're repainting an item
						//Paint the indicator for an item
						int indicatorOffset = 2 + bordersize;
						int indicatorSize = this._rowHeight - 6;
						if (this.BorderStyle == BorderStyle.Fixed3D)
						{
							indicatorSize --;
						}
						string indicatorText = "";
						Color indicatorColor = Color.White;
						//determine the indicator text and color
						if (_items[i] is ListBoxItem)
						{
							indicatorText = ((ListBoxItem)_items[i]).IndicatorNumber.ToString();
							indicatorColor = PatientColors.GetPatientColor (((ListBoxItem) _items[i]).PatientPosition);
						}
						else
						{
							indicatorText = (i + 1).ToString();
							indicatorColor = PatientColors.GetPatientColor(i + 1);
						}
						SizeF textSize = e.Graphics.MeasureString (indicatorText, Font);
						// The casts truncate when centring the number. Example: size 14 and text
						// width 9.6 give (int)4.4 / 2 = 2.
						int textInsideIndicatorX = (int)(indicatorSize - textSize.Width) / 2;
						int textInsideIndicatorY = (int)(indicatorSize - textSize.Height) / 2;
						// Values without a case here, such as None, draw no indicator.
						switch (this.Indicator)
						{
							case (IndicatorEnum.Square):
								e.Graphics.FillRectangle (new SolidBrush (indicatorColor), 
									indicatorOffset, 
									indicatorOffset + (i - startingItem) * _rowHeight, 
									indicatorSize, indicatorSize);
								break;

							case (IndicatorEnum.SquareWithNumber):
								e.Graphics.FillRectangle (new SolidBrush(indicatorColor), 
									indicatorOffset, 
									indicatorOffset + (i - startingItem) * _rowHeight, 
									indicatorSize, indicatorSize);
								e.Graphics.DrawString (indicatorText, Font, new SolidBrush (this.ForeColor), 
									indicatorOffset + textInsideIndicatorX, 
									indicatorOffset + textInsideIndicatorY + (i - startingItem) * _rowHeight);
								break;

							case (IndicatorEnum.Circle):
								e.Graphics.FillEllipse (new SolidBrush (indicatorColor), 
									indicatorOffset, 
									indicatorOffset + (i - startingItem) * _rowHeight, 
									indicatorSize, indicatorSize);
								break;

							case (IndicatorEnum.CircleWithNumber):
								e.Graphics.FillEllipse (new SolidBrush(indicatorColor), 
									indicatorOffset, 
									indicatorOffset + (i - startingItem) * _rowHeight, 
									indicatorSize, indicatorSize);
								e.Graphics.DrawString (indicatorText, Font, new SolidBrush (this.ForeColor), 
									indicatorOffset + textInsideIndicatorX, 
									indicatorOffset + textInsideIndicatorY + (i - startingItem) * _rowHeight);
								break;
						}
					}
				}
			}

			//Painting the border if necessary
			if (_needFullRepaint)
			{
				// The border is drawn last so row fills cannot cover it, and only on a full
				// repaint.
				switch (_borderStyle)
				{ 
					case (BorderStyle.FixedSingle):
						// Width - 1 and Height - 1 keep the one-pixel outline inside the client
						// area.
						e.Graphics.DrawRectangle (new Pen (BorderColor), 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
						break;

					case (BorderStyle.Fixed3D):
						// Fixed3D draws a sunken two-pixel frame: two shadow lines on the top and
						// left, two lighter lines on the bottom and right.
						Pen shadow = new Pen(Color.FromArgb (173, 169, 144));
						Pen darkshadow = new Pen (Color.FromArgb (102, 102, 102));
						Pen highLight = new Pen (Color.FromArgb (231, 231, 214));
						Pen whiteLight = new Pen (Color.White);

						//shadow - on top and left
						e.Graphics.DrawLine (shadow, 0, 0, ClientRectangle.Width - 2, 0);
						e.Graphics.DrawLine (shadow, 0, 0, 0, ClientRectangle.Height - 2);
						//darkshadow - underneath of the shadow
						e.Graphics.DrawLine (darkshadow, 1, 1, ClientRectangle.Width - 3, 1);
						e.Graphics.DrawLine (darkshadow, 1, 1, 1, ClientRectangle.Height - 3);
						//highlight on right and bottom
						e.Graphics.DrawLine (highLight, 1, ClientRectangle.Height - 2, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
						e.Graphics.DrawLine (highLight, ClientRectangle.Width - 2, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
						//whitelight outside of highlight
						e.Graphics.DrawLine (whiteLight, 0, ClientRectangle.Height - 1, ClientRectangle.Width -1, ClientRectangle.Height - 1);
						e.Graphics.DrawLine (whiteLight, ClientRectangle.Width - 1, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
						break;
				}
			}
		}
		#endregion

		#region SelectedItem
		/// <summary>
		/// Returns null when nothing is selected or the stored index no longer fits the list.
		/// </summary>
		public object SelectedItem
		{
			get 
			{ 
				if (_selectedIndex > -1 && _selectedIndex < _items.Count)
				{ 
					return (_items[_selectedIndex]);
				}
				return null;
			}
		}
		#endregion

		#region OnResize
		/// <summary>
		/// The scrollbar is placed against the right edge inside the border, which is 0, 1 or 2
		/// pixels per side for None, FixedSingle and Fixed3D.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{ 
			switch (this.BorderStyle)
			{ 
				case (BorderStyle.None):
					theScrollBar.Location = new Point (this.Width - theScrollBar.Width, 0);
					theScrollBar.Height = Height;
					break;
				case (BorderStyle.FixedSingle):
					theScrollBar.Location = new Point (this.Width - theScrollBar.Width - 1, 1);
					theScrollBar.Height = Height - 2;
					break;
				case (BorderStyle.Fixed3D):
					theScrollBar.Height =  Height - 4;
					theScrollBar.Location = new Point (this.Width - theScrollBar.Width - 2, 2);
					break;
			}
			// A FormListBoxOwnerDrawn parent is resized to the list's size.
			if (Parent != null && Parent is FormListBoxOwnerDrawn)
			{ 
				Parent.Size = this.Size;
			}
			base.OnResize (e);
			Invalidate();
		}
		#endregion

		#region OnMouseDown
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
		}
		#endregion

		#region OnMouseMove
		/// <summary>
		/// Maps the pointer to an item as Y / _rowHeight plus the scrollbar's first visible item.
		/// Example: rowHeight 20, Y 65, scrolled to 3 gives item 6. Rows past the end are ignored.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			if (e.X > 0 && e.X < Width)
			{ 
				int aY = e.Y / this._rowHeight;
				if (this.theScrollBar.Visible && this.theScrollBar.Index > -1)
				{
					aY += this.theScrollBar.Index;
				}
				if ( aY > -1 && aY < this._items.Count)
				{
					MarkedIndex = aY;
				}
			}
		}
		#endregion

		#region OnMouseUp
		/// <summary>
		/// Same mapping as OnMouseMove, but releasing the pointer commits the row as the selection,
		/// which updates Text and may raise SelectedIndexChanged.
		/// </summary>
		protected override void OnMouseUp (MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if( e.X > 0 && e.X < Width)
			{ 
				int aY = e.Y / this._rowHeight;
				if (theScrollBar.Index > -1)
				{
					aY += theScrollBar.Index;
				}
				if (aY > -1 && aY < _items.Count)
				{
					SelectedIndex = aY;
				}
			}
		}
		#endregion

		#region theScrollBar_GotFocus
		private void theScrollBar_GotFocus(object sender, System.EventArgs e)
		{
			this.LoosingFocus = false;
		}
		#endregion

		#region SetSize
		/// <summary>
		/// Height is the row count times _rowHeight plus the border on both sides: 2 for
		/// FixedSingle, 4 for Fixed3D. Example: AutoSize, 3 items, rowHeight 20, FixedSingle gives
		/// 62.
		/// </summary>
		public void SetSize()
		{ 
			if ( _updating)
			{
				return;
			}

			int bordersize = 0;
			switch (this._borderStyle)
			{
				case (BorderStyle.FixedSingle):
					bordersize = 2;
					break;
				case (BorderStyle.Fixed3D):
					bordersize = 4;
					break;
			}
			int theItems = this._items.Count;
			// With AutoSize the list shows min(count, MaxShownItems) rows, so an empty list is
			// only the border high. Without it, the list always shows MaxShownItems rows.
			if (this._autoSize)
			{
				if (this._maxShownItems < theItems)
				{
					theItems = this._maxShownItems;
					theScrollBar.Visible = true;
				}
			}
			else //not autosized
			{
				theItems = _maxShownItems;
			}
			// No paint Graphics exists yet, so the height is measured once on a throwaway 100x100
			// bitmap.
			if (_rowHeight < 0)
			{
				//Must have the graphics object to measure the string; 
				//we don't have any, so create a dummy
				Graphics theGraphics = Graphics.FromImage (new Bitmap (100, 100));
				SizeF size = theGraphics.MeasureString("123",  this.Font);
				_rowHeight = (int) size.Height ;
			}
			this.Height = _rowHeight * theItems  + bordersize;
		}
		#endregion

		#region SetScrollbarProperties
		/// <summary>
		/// Maximum is the highest possible first visible item. Example: 12 items with 8 shown gives
		/// 0 to 4. With 8 or fewer the scrollbar is hidden, Reset, and Width returns to
		/// OriginalWidth.
		/// </summary>
		public void SetScrollbarProperties()
		{ 
			if (this._updating )
			{
				return;
			}
			if (this._items.Count > this._maxShownItems)
			{ 
				theScrollBar.Visible = true;
				theScrollBar.Minimum = 0;
				theScrollBar.Maximum = this._items.Count - this._maxShownItems;
				// Width is assigned only when it differs. This ends the OnResize, Invalidate,
				// SetScrollbarProperties chain that each assignment starts.
				if (this.Width != OriginalWidth + theScrollBar.Width)
				{ 
					this.Width = OriginalWidth + theScrollBar.Width; 
				}
			}
			else  //no scrollbar needed
			{ 
				theScrollBar.Visible = false;
				theScrollBar.Reset();
				if (this.Width != OriginalWidth)
				{
					this.Width = OriginalWidth;
				}
			}
		}
		#endregion

		#region event OnSelectedIndexChanged
		public event System.EventHandler  SelectedIndexChanged;
		/// <summary>
		/// Raises SelectedIndexChanged with the caller's sender. During an update it is dropped
		/// only when an inline edit box is attached, and it is not raised again later.
		/// </summary>
		public void ListBoxOwnerDrawn_OnSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
			{
				if (!this._updating || this.theBox == null)
				{
					this.SelectedIndexChanged (sender, e);
				}
			}
		}
		#endregion

		#region theScrollBar_IndexChanged
		/// <summary>
		/// Scrolling moves every row, so the next paint must redraw them all.
		/// </summary>
		private void theScrollBar_IndexChanged(object sender, EventArgs e)
		{
			_needFullRepaint = true;
			this.Invalidate(ClientRectangleMinus(1));
		}
		#endregion

		#region ListBoxOwnerDrawn_LostFocus
		private void ListBoxOwnerDrawn_LostFocus(object sender, System.EventArgs e)
		{
			this.LoosingFocus = true;
		}
		#endregion

		#region ListBoxOwnerDrawn_TextChanged
		/// <summary>
		/// Any text change triggers a repaint; while _updating is set, the Invalidate override
		/// skips it.
		/// </summary>
		private void ListBoxOwnerDrawn_TextChanged(object sender, System.EventArgs e)
		{
			Invalidate();
		}
		#endregion

		#region theScrollBar_Click
		private void theScrollBar_Click(object sender, System.EventArgs e)
		{
			if (!Silent)
			{
				Sound.PlayClick();
			}
		}
		#endregion

		#region ListBoxOwnerDrawn_Click
		/// <summary>
		/// Clicks on the list and on its scrollbar both play the click sound only when Silent is
		/// false.
		/// </summary>
		private void ListBoxOwnerDrawn_Click(object sender, EventArgs e)
		{
			if (!Silent)
			{
				Sound.PlayClick();
			}
		}
		#endregion
	}
	#endregion
}
