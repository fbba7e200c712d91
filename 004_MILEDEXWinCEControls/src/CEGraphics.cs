/*
 * Hosts a graph in a WinForms Panel built from an X axis, a Y axis, one XYSeries child control and
 * a trend icon PictureBox, plus a text column to the right of the plot. CEGraphicsInit, called by
 * the constructor, creates the axes and the icon. AddXYSeries and AddEventSeries create or reuse
 * the series, bind it to the axes, choose a trend image and invalidate. OnResize and OnPaint then
 * lay the children out and draw the series title, the last value and a status marker. Many
 * properties forward to the axes or the series and do nothing while those are null.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using MILEDEX;
using MILEDEX.SeriesBase;

namespace MILEDEX.WinCEControls
{
	////////////////////////////////////////////////////////////////
	/// <summary> Here is where we graph!  The Graphics class contains two
	/// axes, an XAxis and a YAxis.  It also has a Series object which 
	/// stores X,Y pairs and actually draws a line graph. 
	/// </summary>
	////////////////////////////////////////////////////////////////
	public class CEGraphics : Panel
	{
		
		#region BUILTIN_EVENT
		/// <summary>
		/// Multicast backing delegate for OnTouch; null means no subscribers, and the add/remove
		/// accessors rebuild it with Delegate.Combine and Delegate.Remove.
		/// </summary>
		private OnTouchDelegate onTouchHandler = null;
		public event OnTouchDelegate OnTouch
		{
			add
			{
				onTouchHandler = (OnTouchDelegate) System.Delegate.Combine(onTouchHandler,value);
			}
			remove
			{
				onTouchHandler = (OnTouchDelegate) System.Delegate.Remove(onTouchHandler,value);
			}
		}

		/// <summary>
		/// Shifts xPixel by the series control's Left before raising OnTouch, so a series-relative
		/// x becomes a CEGraphics x; e.g. a touch at 10 in a series at Left 40 is reported as 50.
		/// This needs theXYSeries to be non-null whenever there are subscribers. yPixel and s pass
		/// unchanged.
		/// </summary>
		public void CEGraphics_OnTouch(int xPixel, int yPixel, string s)
		{
			if (onTouchHandler!=null)
			{
				xPixel += theXYSeries.Left;
				onTouchHandler(xPixel, yPixel, s);
			}
		}

		private OnTouchYAxisDelegate onTouchYAxisHandler = null;
		public event OnTouchYAxisDelegate OnTouchYAxis
		{
			add
			{
				onTouchYAxisHandler = (OnTouchYAxisDelegate) System.Delegate.Combine(onTouchYAxisHandler,value);
			}
			remove
			{
				onTouchYAxisHandler = (OnTouchYAxisDelegate) System.Delegate.Remove(onTouchYAxisHandler,value);
			}
		}
		/// <summary>
		/// Raises OnTouchYAxis with no arguments, only when a handler is attached.
		/// </summary>
		public void CEGraphics_OnTouchYAxis()
		{
			if (onTouchYAxisHandler!=null)
			{
				onTouchYAxisHandler();
			}
		}

		private OnTouchXAxisDelegate onTouchXAxisHandler = null;
		public event OnTouchXAxisDelegate OnTouchXAxis
		{
			add
			{
				onTouchXAxisHandler = (OnTouchXAxisDelegate) System.Delegate.Combine(onTouchXAxisHandler,value);
			}
			remove
			{
				onTouchXAxisHandler = (OnTouchXAxisDelegate) System.Delegate.Remove(onTouchXAxisHandler,value);
			}
		}
		/// <summary>
		/// Raises OnTouchXAxis with no arguments, only when a handler is attached.
		/// </summary>
		public void CEGraphics_OnTouchXAxis()
		{
			if (onTouchXAxisHandler!=null)
			{
				onTouchXAxisHandler();
			}
		}
		#endregion


		#region ATTRIBUTES
		/// <summary>
		/// Public axis fields created in CEGraphicsInit; the forwarding properties below check them
		/// for null first.
		/// </summary>
		public XAxis xAxis;
		public YAxis yAxis;

		/// <summary> 
		/// Show date and hour on x-axis or hour and minutes 
		/// </summary>
		private bool _showDate = false;
		public bool ShowDate
		{
			get{ return _showDate;}
			set{ _showDate = value;}
		}

		/// <summary>
		/// should the scales start from zero after touched
		/// </summary>
		public bool AutoZero
		{
			// AutoZero lives on yAxis; before the axis exists it reads false and writes are
			// dropped.
			get{ if(yAxis == null) return false; return yAxis.AutoZero;}
			set{ if(yAxis == null) return; yAxis.AutoZero = value;}
		}

		/// <summary>
		/// Maximum age in minutes a value is shown
		/// </summary>
		public int FadingValue
		{
			get
			{
				// FadingValue lives on the series: it reads 0 with no series, and a value set
				// before AddXYSeries creates one is lost.
				if(theXYSeries != null) return theXYSeries.FadingValue;
				return 0;
			}
			set
			{
				if(theXYSeries != null) theXYSeries.FadingValue = value;
			}
		}

		/// <summary>
		/// Maximum age in minutes a value is trended
		/// </summary>
		private int _fadingTrend = 0;
		/// <summary>
		/// FadingTrend is a number of minutes; AddXYSeries compares it with the time since the last
		/// value to choose between normal and faded trend icons.
		/// </summary>
		public int FadingTrend
		{
			get{ return _fadingTrend;}
			set{ _fadingTrend = value;}
		}

		/// <summary>
		/// width of the bitmap shown last value
		/// </summary>
		private string _theLabel = ">999.9";
		/// <summary>
		/// theLabel is the text OnPaint measures to size the last-value column; a narrower
		/// measurement is raised to the cached width of "&gt;999.9".
		/// </summary>
		public string theLabel
		{
			get{ return _theLabel;}
			set{ _theLabel = value;}
		}

		/// <summary>
		/// red scale     
		/// </summary>
		private bool _redScale = false;
		public bool RedScale
		{
			get{ if(yAxis == null) return false; return yAxis.RedScale;}
			// The getter reads yAxis, not _redScale, and the backing field is updated only when
			// yAxis exists.
			set
			{ 
				if(yAxis != null) 
				{
					_redScale = value;
					yAxis.RedScale = _redScale;
				}
			}
		}

		/// <summary>
		/// show time on x axis
		/// </summary>
		private bool _showTime = false;
		public bool ShowTime
		{
			get
			{ 
				return _showTime;
			}
			set
			{
				// ShowTime is kept locally as well as forwarded, so CEGraphicsInit can copy it
				// onto a newly created xAxis.
				_showTime = value;
				if(xAxis != null) xAxis.ShowTime = value;
			}
		}

		/// <summary>
		/// Number of decimals
		/// </summary>
		private int _nrOfDecimals = 1;
		public int NrOfDecimals 
		{
			get{ return _nrOfDecimals;}
			set
			{ 
				// The value is forwarded to the series only if one exists at the time of the set.
				_nrOfDecimals = value;
				if (theXYSeries != null) 
					theXYSeries.NrOfDecimals = _nrOfDecimals;
			}
		}
		

		/// <summary>
		/// Clinical trends
		/// </summary>
		private ImageList _trendImages = null;
		private PictureBox TrendIcon;
		/// <summary>
		/// These flags gate the series and icon layout in OnResize and OnPaint; in this class they
		/// are only ever set to true, so that layout runs on every resize and paint.
		/// </summary>
		private bool _TrendIconNeedUpdate = true;
		private bool _XYSeriesNeedUpdate = true;
		public ImageList TrendImages
		{
			get{ return _trendImages;}
			set
			{
				_trendImages = value;
			}
		}


		/// <summary>
		/// border color of timescrollbar
		/// </summary>
		public Color FutureBorderColor
		{
			// Red is returned when there is no xAxis yet.
			get{ if(xAxis != null) return xAxis.FutureBorderColor; return Color.Red;}
			set{ if(xAxis != null) xAxis.FutureBorderColor = value;}
		}

		/// <summary>
		/// Uses the enum's ordinal as an index into TrendImages; e.g. TrendUpFaded (6) needs at
		/// least 7 images, and with fewer the current icon is left unchanged. TrendImages must be
		/// non-null.
		/// </summary>
		internal void SetClinicalTrend(ClinicalTrend ct)
		{
			if(TrendImages.Images.Count > (int)ct)
			{
				TrendIcon.Image = TrendImages.Images[(int)ct];
			}
		}
		/// <summary>
		/// Same as the enum overload, with a raw image index.
		/// </summary>
		internal void SetClinicalTrend(int image)
		{
			if(TrendImages.Images.Count > image)
			{
				TrendIcon.Image = TrendImages.Images[image];
			}
		}
		/// <summary>
		/// Standard clinical trends
		/// </summary>
		public enum ClinicalTrend {TrendDown, TrendNone, TrendUp, TrendEmpty, TrendDownFaded, TrendNoneFaded, TrendUpFaded};

		/// <summary>
		/// Holds the last computed trend; AddXYSeries calls Trend.TrendRemind when a new result
		/// differs. Because it starts at Unknown, the first non-Unknown result triggers a reminder.
		/// </summary>
		private Trend.ClinicalTrendEnum LastValue = Trend.ClinicalTrendEnum.Unknown;

		/// <summary>
		/// backgroundColor for whole CEGraphics
		/// </summary>
		public override Color BackColor 
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// Propagates the color to the axes and the series where they exist. CEGraphicsInit
				// sets BackColor before creating the axes, so it copies the color onto them
				// explicitly afterwards.
				base.BackColor = value;
				if(xAxis != null) xAxis.BackColor = value;
				if(yAxis != null) yAxis.BackColor = value;
				if(theXYSeries != null) theXYSeries.BackColor = value;
			}
		}

		/// <summary>
		/// The XYSeries object used to draw the graph.
		/// </summary>
		private XYSeries _xySeries;
		/// <summary>
		/// Assigning here does not add the series to Controls; the Add methods do that when they
		/// create one.
		/// </summary>
		public XYSeries theXYSeries
		{
			get { return _xySeries;}
			set{ _xySeries = value;}
		}
		/// <summary>
		/// Repaints only the series child, not this panel.
		/// </summary>
		public void InvalidateXYSeries()
		{
			if(_xySeries != null)
				_xySeries.Invalidate();
		}

		/// <summary>
		/// Begin of x-axis on display
		/// </summary>
		private int _xStart;
		/// <summary>
		/// The pixel bounds xStart/xEnd and yStart/yEnd are used only by the DrawLines mapping.
		/// </summary>
		private int xStart
		{
			get{ return _xStart;}
			set{ _xStart = value;}
		}

		/// <summary>
		/// Text on the y-axis
		/// </summary>
		private string _yText;
		public string YText
		{
			get{ return _yText;}
			set{ _yText = value;}
		}

		/// <summary>
		/// Text on the x-axis
		/// </summary>
		private string _xText;
		public string XText
		{
			get{ return _xText;}
			set{ _xText = value;}
		}
		
		/// <summary>
		/// End of x-axis on display
		/// </summary>
		private int _xEnd = 100;
		private int xEnd
		{
			get{ return _xEnd;}
			set{ _xEnd = value;}
		}

		private float _xMin;
		/// <summary>
		/// XMin/XMax and YMin/YMax form the data range that DrawLines maps onto the pixel bounds.
		/// </summary>
		public float XMin
		{
			get{ return _xMin;}
			set{ _xMin = value;}
		}
 
		private float _xMax = 100;
		public float XMax
		{
			get{ return _xMax;}
			set{ _xMax = value;}
		}

		/// <summary>
		/// user can examine values from this and all value earlier
		/// </summary>
		private DateTime _StartDateTime = DateTime.MinValue;
		/// <summary>
		/// StartDateTime and EndDateTime are the time span that SetXInterval(double) interpolates
		/// over.
		/// </summary>
		public DateTime StartDateTime
		{
			get{ return _StartDateTime;}
			set{ _StartDateTime = value;}
		}

		/// <summary>
		/// user can examine values from this and all value eralier
		/// </summary>
		private DateTime _EndDateTime = DateTime.MaxValue;
		public DateTime EndDateTime
		{
			get{ return _EndDateTime;}
			set{ _EndDateTime = value;}
		}

		/// <summary>
		/// Begin of y-axis on display
		/// </summary>
		private int _yStart;
		private int yStart 
		{
			get{ return _yStart;}
			set{ _yStart = value;}
		}

		/// <summary>
		/// End of y-axis on display
		/// </summary>
		private int _yEnd = 100;
		private int yEnd
		{
			get{ return _yEnd;}
			set{ _yEnd = value;}
		}

		private float _yMin;
		public float YMin
		{
			get{ return _yMin;}
			set{ _yMin = value;}
		}

		private float _yMax = 100;
		public float YMax
		{
			get{ return _yMax;}
			set{ _yMax = value;}
		}

		/// <summary>
		/// scroll of graph follows this scrollbar
		/// </summary>
		private MyTimeScrollBar _timeScrollBar;
		public MyTimeScrollBar theTimeScrollBar
		{
			get{ return _timeScrollBar;}
			set {_timeScrollBar = value;}
		}

		/// <summary>
		/// read: what is current unit on y-axis?
		/// change: change unit on y-axis
		/// </summary>
		public string Unit
		{
			// Returns an empty string when there is no yAxis.
			get
			{
				if(yAxis != null)
					return yAxis.Unit;
				return "";
			}
			set
			{
				if(yAxis != null)
					yAxis.Unit = value;
			}
		}
		#endregion

		#region METHODS
		/// <summary>
		/// Defaults to a white 100x100 panel.
		/// </summary>
		public CEGraphics()
		{
			CEGraphicsInit(Color.White, 100, 100);
		}

		public void LoadBitmaps(Assembly thisExe) 
		{
		}

		/// <summary>
		/// Initialize CEGraphics
		/// </summary>
		public void CEGraphicsInit(Color backColor, int width, int height) 
		{
            
			// Size and color are set before the axes exist, so the BackColor override forwards
			// nothing at this point.
			ClientSize = new Size(width, height);
			BackColor = backColor;
			xAxis = new XAxis(Color.Black);
			// Copies the current ShowTime onto the new axis.
			xAxis.ShowTime = ShowTime;
			Controls.Add(xAxis);
			xAxis.BackColor = BackColor;
			yAxis = new YAxis(Color.Black);
			Controls.Add(yAxis);
			yAxis.Location = new Point(0,0);
			yAxis.BackColor = BackColor;
			// Starts an empty 45x45 ImageList; the icon stays hidden until a layout pass sees a
			// non-zero image count.
			TrendImages = new ImageList();
            TrendIcon = new PictureBox();
			TrendIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			TrendIcon.Size = new Size(45, 45);
			Controls.Add(TrendIcon);
			TrendImages.ImageSize = new Size(45,45);
			TrendIcon.Visible = false;
			TrendIcon.BackColor = backColor;			
		}    


		/// <summary>
		/// Lays out the axes, the series and the trend icon after a resize.
		/// </summary>
		protected override void OnResize(EventArgs e) 
		{
			// The Y axis fills the height above the X axis with 1 pixel of overlap. The X axis
			// runs along the bottom, leaving a 40-pixel right margin.
			base.OnResize(e);
            
			if (xAxis != null) 
			{
				if 	(yAxis != null) 
					yAxis.Height = ClientSize.Height - xAxis.Height + 1;
				
				xAxis.Location = new Point(0, Height - xAxis.Height);
				xAxis.Width = (this.ClientSize.Width - 40);
			}
			int x = 0;
			if(_XYSeriesNeedUpdate &&theXYSeries != null) 
			{
				// Places the series right of the Y axis, with width = client width - Y axis width
				// + 1 - label width; e.g. 240 - 30 + 1 - 50 = 161. This reads yAxis without a null
				// check.
				theXYSeries.Location = new Point(yAxis.Width, yAxis.Top);
				x = theXYSeries.LastLabelWidth;
				theXYSeries.ClientSize = new Size(ClientSize.Width - yAxis.ClientSize.Width+1 - x, yAxis.Height);
			}
			if(_TrendIconNeedUpdate && TrendIcon != null && theXYSeries != null)
			{
				// Places the icon one label width from the right edge and two label heights down,
				// as a square of 90% of the label width (label 50 gives 45x45).
				TrendIcon.Location = new Point(Width - theXYSeries.LastLabelWidth,2*theXYSeries.LastLabelHeight);
                
				TrendIcon.Size = new Size((int)(theXYSeries.LastLabelWidth*.9), (int)(theXYSeries.LastLabelWidth*.9));
                
				TrendIcon.Visible = TrendImages.Images.Count > 0;
			}
		}
		/// <summary>
		/// Draws a 3-point chevron and a two-letter abbreviation at (x, y+8) in the series'
		/// last-value color. '^' and '&gt;' draw an upward chevron with its apex at y. 'v' and '*'
		/// draw a downward one between y+23 and y+28. 'w' draws both. Any other status, including
		/// the ' ' that OnPaint passes when no marker was found, draws no text and leaves all three
		/// points at the origin.
		/// </summary>
		private void DrawStatus(PaintEventArgs e, int x, int y, char status)
		{
			Point[] LL = new Point[3];
			switch (status)
			{
				case '^':
					LL[0] = new Point(x+2, y+5);
					LL[1] = new Point(x+7, y);
					LL[2] = new Point(x+12, y+5);
					e.Graphics.DrawString("RR", new Font("Arial", 8, FontStyle.Bold), new SolidBrush(theXYSeries.LastValueColor), x, y+8);
					break;
				case 'v':
					LL[0] = new Point(x+2, y+23);
					LL[1] = new Point(x+7, y+28);
					LL[2] = new Point(x+12, y+23);
					e.Graphics.DrawString("RR", new Font("Arial", 8, FontStyle.Bold), new SolidBrush(theXYSeries.LastValueColor), x, y+8);
					break;
				case 'w':
					LL[0] = new Point(x+2, y+23);
					LL[1] = new Point(x+7, y+28);
					LL[2] = new Point(x+12, y+23);
					e.Graphics.DrawString("RR", new Font("Arial", 8, FontStyle.Bold), new SolidBrush(theXYSeries.LastValueColor), x, y+8);
					break;
				case '>':
					LL[0] = new Point(x+2, y+5);
					LL[1] = new Point(x+7, y);
					LL[2] = new Point(x+12, y+5);
					e.Graphics.DrawString("LL", new Font("Arial", 8, FontStyle.Bold), new SolidBrush(theXYSeries.LastValueColor), x, y+8);
					break;
				case '*':
					LL[0] = new Point(x+2, y+23);
					LL[1] = new Point(x+7, y+28);
					LL[2] = new Point(x+12, y+23);
					e.Graphics.DrawString("DL", new Font("Arial", 8, FontStyle.Bold), new SolidBrush(theXYSeries.LastValueColor), x, y+8);
					break;
			}
			// Runs for every status, after the switch has filled the points.
			e.Graphics.DrawLines(new Pen(theXYSeries.LastValueColor, 2), LL);
			// 'w' adds the upper chevron to the lower one already drawn.
			if(status.Equals('w'))
			{
				LL[0] = new Point(x+2, y+5);
				LL[1] = new Point(x+7, y);
				LL[2] = new Point(x+12, y+5);
				e.Graphics.DrawLines(new Pen(theXYSeries.LastValueColor, 2), LL);
			}
		}

		/// <summary>
		/// Caches the measured width of "&gt;999.9"; -1 means it has not been measured yet, and it
		/// is set on the first paint that has a series.
		/// </summary>
		private int theMinWidth = -1;
		protected override void OnPaint (PaintEventArgs e) 
		{
			if(theXYSeries != null)
			{
				if(theMinWidth < 0)
				{
					// Measures ">999.9" with the same available width and icon flag used for
					// theLabel below, so the two widths are comparable.
					theMinWidth = theXYSeries.StringWidth(e.Graphics, ">999.9", Width - theXYSeries.Width - yAxis.Width - TrendIcon.Width, TrendIcon.Image == null);
				}
				int LastLabelWidth = theXYSeries.StringWidth(e.Graphics, theLabel, Width - theXYSeries.Width - yAxis.Width - TrendIcon.Width, TrendIcon.Image == null);
				if(LastLabelWidth < theMinWidth)
				{
					LastLabelWidth = theMinWidth;
				}
				if (xAxis != null) 
				{
					if 	(yAxis != null) 
						yAxis.Height = ClientSize.Height - xAxis.Height + 1;
				
					xAxis.Location = new Point(0, Height - xAxis.Height);
					// Paint layout replaces the resize layout: the X axis leaves 50 + label width,
					// and the series subtracts twice the label width. E.g. client 240, Y axis 30,
					// label 50 gives a series of 111 and an X axis of 140.
					xAxis.Width = (ClientSize.Width - 50 - LastLabelWidth);
					if(_XYSeriesNeedUpdate &&theXYSeries != null) 
					{
						theXYSeries.Location = new Point(yAxis.Width, yAxis.Top);
						theXYSeries.ClientSize = new Size(ClientSize.Width - yAxis.ClientSize.Width+1 - (2*LastLabelWidth), yAxis.Height);
						// Repaints the series after it has been resized.
						theXYSeries.Invalidate();
					}
				}
				if(_TrendIconNeedUpdate && TrendIcon != null && theXYSeries != null)
				{
					if(TrendImages.Images.Count > 0)
					{
						// Resets the icon to the image list size, replacing the 90% sizing from
						// OnResize, and places it 5 pixels right of the series at y = 5.
						TrendIcon.Size = TrendImages.ImageSize;						
					}
					TrendIcon.Location = new Point(yAxis.Width + theXYSeries.Width+5,5);
					TrendIcon.Visible = TrendImages.Images.Count > 0;
				}
				// Reserves the icon's width in the text column only when an image is assigned.
				int BitMapWidth = 0;
				if(TrendIcon != null)
				{
					if(TrendIcon.Image != null)
					{
						BitMapWidth = TrendIcon.Width;
					}
				}
				// Draws the title and last value only when the series has at least one point.
				if(theXYSeries.theSeries != null && theXYSeries.theSeries.theXYPoints.Count > 0)
				{
					// GraphStart is the x of the text column: after the Y axis, the series and the
					// icon, plus a 10-pixel gap. The title is drawn in black at the top.
					float GraphStart = yAxis.Width + theXYSeries.Width + BitMapWidth + 10;
					float h = 0;	
					string StringToDraw = theXYSeries.Text;	
					e.Graphics.DrawString(StringToDraw, theXYSeries.LastValueFont, new SolidBrush(Color.Black), GraphStart, h);
					// The last-value string can carry a marker. With the matching XYPoint.Show*
					// flag true, the marker is one character ('^', 'v', 'w', '>', '*'); with it
					// false, it is a three-character code such as "^RR". The marker is removed
					// from the text and recorded in status.
					StringToDraw = theXYSeries.GetLastValueString();
					char status = ' ';
					bool noDetection= true;
					int p = StringToDraw.IndexOf('(');
					// Parenthesized value: the marker must sit right after the '('; e.g. "(^12.3)"
					// with ShowOutsideReportableRange true becomes "(12.3)" with status '^'.
					if(p.Equals(0))
					{
						if(XYPoint.ShowOutsideReportableRange)
						{
							p = StringToDraw.IndexOf('^');
							if(p.Equals(1))
							{
								StringToDraw = '(' + StringToDraw.Substring(2);
								status = '^';
								noDetection = false;
							}
							else
							{
								p = StringToDraw.IndexOf('v');
								if(p.Equals(1))
								{
									StringToDraw = '(' + StringToDraw.Substring(2);
									status = 'v';
									noDetection = false;
								}
								else
								{
									p = StringToDraw.IndexOf('w');
									if(p.Equals(1))
									{
										StringToDraw = '(' + StringToDraw.Substring(2);
										status = 'w';
										noDetection = false;
									}
								}
							}
						}
						else
						{
							// With the flag false, Substring(4) drops "(^RR" and the '(' is put
							// back, so "(^RR12)" becomes "(12)".
							p = StringToDraw.IndexOf("^RR");
							if(p.Equals(1))
							{
								StringToDraw = '(' + StringToDraw.Substring(4);
								status = '^';	
								noDetection = false;
							}
							else
							{
								p = StringToDraw.IndexOf("vRR");
								if(p.Equals(1))
								{
									StringToDraw = '(' + StringToDraw.Substring(4);
									status = 'v';
									noDetection = false;
								}
								else
								{
									p = StringToDraw.IndexOf("wRR");
									if(p.Equals(1))
									{
										StringToDraw = '(' + StringToDraw.Substring(4);
										status = 'w';
										noDetection = false;
									}
							
								}
							}
						}
						// Runs on the already-trimmed string, so a later match overwrites the
						// status from an earlier one.
						if(XYPoint.ShowAboveLinearityInterval)
						{
							p = StringToDraw.IndexOf('>');
							if(p.Equals(1))
							{
								StringToDraw = '(' + StringToDraw.Substring(2);
								status = '>';
								noDetection = false;
							}
						}
						else
						{
							p = StringToDraw.IndexOf(">LL");
							if(p.Equals(1))
							{
								StringToDraw = '(' + StringToDraw.Substring(4);
								status = '>';	
								noDetection = false;
							}
						}
						if(XYPoint.ShowUnderDetectionLimit)
						{
							p = StringToDraw.IndexOf('*');
							if(p.Equals(1))
							{
								StringToDraw = '(' + StringToDraw.Substring(2);
								status = '*';
								noDetection = false;
							}
						}
						else
						{
							p = StringToDraw.IndexOf("*DL");
							if(p.Equals(1))
							{
								StringToDraw = '(' + StringToDraw.Substring(4);
								status = '*';	
								noDetection = false;
							}
						}
						// Drops everything from the first ')' on, so the closing parenthesis is
						// re-added after measuring.
						p = StringToDraw.IndexOf(')');
						if(p >= 0)
							StringToDraw = StringToDraw.Split(')')[0];

						SizeF theSize = e.Graphics.MeasureString(StringToDraw, theXYSeries.LastValueFont);
						// The marker's x comes from the width measured before this suffix, so the
						// two spaces before ')' leave the gap where DrawStatus draws.
						if(noDetection)
							StringToDraw += ")";
						else
							StringToDraw += "  )";
						// Moves down by the value's text height, so the value is drawn under the
						// title.
						h += (int)theSize.Height;
						int LastValuePixel = (int)theSize.Width;
						theXYSeries.LastValueCheckCurrentTime();
						e.Graphics.DrawString(StringToDraw, theXYSeries.LastValueFont, new SolidBrush(theXYSeries.LastValueColor), GraphStart, h);
						DrawStatus(e, (int)GraphStart + (int)theSize.Width + 5, (int)h, status);
					}		
					else // string does not start with a "("
					{
						// Unparenthesized value: the marker must be the first character. With the
						// flag true, only that character is removed. With it false, a leading code
						// replaces the whole string with a single space; e.g. "^RR" becomes " "
						// with status '^', so only the marker is shown.
						if(XYPoint.ShowOutsideReportableRange)
						{	
							p = StringToDraw.IndexOf('^');
							if(p.Equals(0))
							{
								StringToDraw = StringToDraw.Substring(1);
								status = '^';
							}
							else
							{
								p = StringToDraw.IndexOf('v');
								if(p.Equals(0))
								{
									StringToDraw = StringToDraw.Substring(1);
									status = 'v';
								}
								else
								{
									p = StringToDraw.IndexOf('w');
									if(p.Equals(0))
									{
										StringToDraw = StringToDraw.Substring(1);
										status = 'w';
									}
								}
							}
						}
						else
						{
							p = StringToDraw.IndexOf("^RR");
							if(p.Equals(0))
							{
								StringToDraw = " ";
								status = '^';
							}
							else
							{
								p = StringToDraw.IndexOf("vRR");
								if(p.Equals(0))
								{
									StringToDraw = " ";
									status = 'v';
								}
								else
								{
									p = StringToDraw.IndexOf("wRR");
									if(p.Equals(0))
									{
										StringToDraw = " ";
										status = 'w';
									}
									
								}
							}
						}
						// Checked after the range markers, on the possibly trimmed string; a match
						// overwrites status.
						if(XYPoint.ShowAboveLinearityInterval)
						{	
							p = StringToDraw.IndexOf('>');
							if(p.Equals(0))
							{
								StringToDraw = StringToDraw.Substring(1);
								status = '>';
							}
						}
						else
						{
							p = StringToDraw.IndexOf(">LL");
							if(p.Equals(0))
							{
								StringToDraw = " ";
								status = '>';
							}
						}
						// Checked last; a match here overwrites any earlier status.
						if(XYPoint.ShowUnderDetectionLimit)
						{	
							p = StringToDraw.IndexOf('*');
							if(p.Equals(0))
							{
								StringToDraw = StringToDraw.Substring(1);
								status = '*';
							}
						}
						else if(StringToDraw.IndexOf("*DL").Equals(0))
						{
							StringToDraw = " ";
							status = '*';	
						}

						// There is no parenthesis handling in this branch; the measured width of
						// the remaining text positions the marker.
						SizeF tSize = e.Graphics.MeasureString(StringToDraw, theXYSeries.LastValueFont);
						h += (int)tSize.Height;				
						int LastValuePixele = (int)tSize.Width;
						theXYSeries.LastValueCheckCurrentTime();
						e.Graphics.DrawString(StringToDraw, theXYSeries.LastValueFont, new SolidBrush(theXYSeries.LastValueColor), GraphStart, h);
						DrawStatus(e, (int)GraphStart + (int)tSize.Width + 5, (int)h, status);
					}
				}
			}
		}

		///////////////////////////////////////////////////////////
		/// <summary> 
		/// Draw a line graph using the values in the given arrays.
		/// </summary>
		///////////////////////////////////////////////////////////
		public void DrawLines(Graphics g, Color color, float[] xValues, float[] yValues) 
		{
			// Maps data to pixels linearly. X maps XMin→_xStart and XMax→_xEnd. Y is inverted:
			// YMin→_yEnd, YMax→_yStart. With the defaults (0–100 data, 0–100 pixels), y = 25 maps
			// to 25*(0-100)/100 + 100 = 75. yValues must be at least as long as xValues.
			Point[] pts = new Point[xValues.GetLength(0)];

			for(int i=0;i<xValues.GetLength(0);i++) 
			{
				pts[i] = new Point((int)((xValues[i] - XMin)*(_xEnd - _xStart)/(XMax - XMin) + _xStart),
					(int)((yValues[i] - YMin)*(_yStart - _yEnd)/(YMax - YMin) + _yEnd));
			}
			Pen pen = new Pen(color);
			// Joins consecutive points only, so fewer than two points draws nothing.
			for(int i=0;i<xValues.GetLength(0)-1;i++) 
			{
				g.DrawLine(pen, pts[i].X, pts[i].Y, pts[i+1].X, pts[i+1].Y);
			}
		}
		
		

		////////////////////////////////////////////////////////////////
		/// <summary> 
		/// Set the Y-Axis values. 
		/// </summary>
		////////////////////////////////////////////////////////////////
		public void SetYInterval(double yStart, double yEnd) 
		{
			// Forwards both ends to the Y axis without checking their order.
			if (yAxis != null) 
			{
				yAxis.BeginValue = yStart;
				yAxis.EndValue = yEnd;
			}
		}


		/// <summary>
		/// Sets the X-Range to be shown in the graph.
		/// </summary>
		public void SetXRange(DateTime start, DateTime end) 
		{
			// Only stores the range; SetXInterval(double) reads it later.
			StartDateTime = start;
			EndDateTime = end;
		}

		////////////////////////////////////////////////////////////////
		/// <summary> Sets the X-Axis interval to the given number of hours (12,24,or 48) 
		/// or minutes (1,2,or 30). 
		/// </summary>
		////////////////////////////////////////////////////////////////
		public void SetXInterval(DateTime start, XIntervalEnum xInterval) 
		{
			// The interval is set before the begin value.
			if (xAxis != null) 
			{
				xAxis.XInterval = xInterval;
				xAxis.BeginValue = start;
			}
		}
		internal void CalculateAndSetXIntervalBegin(DateTime end)
		{
			// Sets the X axis begin to end minus the interval's length in hours; e.g. hours24 and
			// end 14:00 give 14:00 the previous day. Minute and second intervals, and any value
			// not listed, use 0, so begin equals end.
			int _NrOfHours = 0;
			switch (xAxis.XInterval) 
			{
				case XIntervalEnum.hours1:
					_NrOfHours = 1;
					break;
				case XIntervalEnum.hours2:
					_NrOfHours = 2;
					break;
				case XIntervalEnum.hours4:
					_NrOfHours = 4;
					break;
				case XIntervalEnum.hours6:
					_NrOfHours = 6;
					break;
				case XIntervalEnum.hours12:
					_NrOfHours = 12;
					break;
				case XIntervalEnum.hours24:
					_NrOfHours = 24;
					break;
				case XIntervalEnum.hours48:
					_NrOfHours = 48;
					break;
				case XIntervalEnum.hours72:
					_NrOfHours = 72;
					break;
				case XIntervalEnum.hours96:
					_NrOfHours = 96;
					break;
				case XIntervalEnum.minutes1:
					_NrOfHours = 0;
					break;
				case XIntervalEnum.minutes2:
					_NrOfHours = 0;
					break;
				case XIntervalEnum.seconds30:
					_NrOfHours = 0;
					break;
			}	
			xAxis.BeginValue = end.AddHours(-_NrOfHours);
		}

		/// <summary>
		/// Keeps the axis' current interval; needs xAxis to be non-null.
		/// </summary>
		public void SetXInterval(DateTime start) 
		{
			SetXInterval(start, xAxis.XInterval);
		}

		/// <summary>
		/// for example the center in this case = 0.4, 0.6 or 0.5 etc.
		/// </summary>
		internal System.DateTime SetXInterval(double proportion)
		{
			// Rounding offset in hours: 1 for 12/24-hour views, 2 for 48, 3 for 72, 4 for 96, and
			// 0 otherwise.
			int _NrOfHours = 0;
			switch (xAxis.XInterval) 
			{
				case XIntervalEnum.hours12:
				case XIntervalEnum.hours24:
					_NrOfHours = 1;
					break;
				case XIntervalEnum.hours48:
					_NrOfHours = 2;
					break;
				case XIntervalEnum.hours72:
					_NrOfHours = 3;
					break;
				case XIntervalEnum.hours96:
					_NrOfHours = 4;
					break;
				default:
					break;
			}

			// A future EndDateTime, including the MaxValue default, is replaced by the current
			// hour plus the offset; e.g. 10:37 with hours24 gives 11:00 today. This changes the
			// stored EndDateTime.
			if (EndDateTime.CompareTo(DateTime.Now) > 0)
				EndDateTime = DateTime.Now.Date.Add(TimeSpan.FromHours(DateTime.Now.Hour + _NrOfHours));	//endtime is set to current hour plus the interval offset
			// Interpolates between start (proportion 0) and end (proportion 1); e.g. 00:00 to
			// 10:00 at 0.5 gives 05:00, which the next line turns into 06:00 for hours24. A
			// proportion that yields ticks outside the DateTime range makes the constructor throw.
			DateTime theDate = new DateTime((long)((proportion * (EndDateTime.Ticks - StartDateTime.Ticks))) + StartDateTime.Ticks); 
			theDate = theDate.Date.Add(TimeSpan.FromHours(theDate.Hour + _NrOfHours));	//endtime is set to proportion-clicked hour plus the interval offset
			
			// The computed time becomes the axis end; the axis begin is derived from it, and it is
			// also returned.
			CalculateAndSetXIntervalBegin(theDate);
			return theDate;
		}

		public void AddEventSeries(EventSeries anEventSeries)
		{	
			// With no series yet, creates one in red from the event series and adds it as a child.
			// Otherwise it swaps the event series and gives it a dark blue pen. Unlike
			// AddXYSeries, this does not bind the axes.
			if(theXYSeries == null) 
			{
				theXYSeries = new XYSeries(anEventSeries, Color.Red);
				Controls.Add(theXYSeries);
			}
			else 
			{
				theXYSeries.theEventSeries = anEventSeries;	
				theXYSeries.CreateEventPen(Color.DarkBlue);						
			}	
			_XYSeriesNeedUpdate = true;		
			Invalidate();
		}

		/// <summary>
		/// The two-argument overload sets the Y axis unit to an empty string.
		/// </summary>
		public void AddXYSeries(Series xySeries, string text) 
		{
			AddXYSeries(xySeries, text, "");
		}
		/// <summary>
		/// With no series it returns double.MinValue here and double.MaxValue from MinValue, so any
		/// real value wins a comparison against them.
		/// </summary>
		public double MaxValue()
		{
			if (theXYSeries!= null)
				return  theXYSeries.MaxValue();
			return double.MinValue;
		}
		public double MinValue()
		{
			if (theXYSeries != null)
				return  theXYSeries.MinValue();
			return double.MaxValue;
		}
		////////////////////////////////////////////////////////////////
		/// <summary> 
		/// This provides a means of plotting some X,Y data.  It 
		/// simply adds the Series object to our Controls. 
		/// </summary>
		////////////////////////////////////////////////////////////////
		public void AddXYSeries(Series xySeries, string text, string defaultDisplayUnit) 
		{
			// Creates a black series and adds it as a child on the first call; later calls only
			// swap its data series.
			if(theXYSeries == null) 
			{
				theXYSeries = new XYSeries(xySeries, Color.Black);
				Controls.Add(theXYSeries);
			}
			else 
			{
				theXYSeries.theSeries = xySeries;
			}
			// Copies display settings onto the series, binds it to both axes and sets its title.
			// yAxis must already exist.
			theXYSeries.ShowDate = ShowDate;
			yAxis.Unit = defaultDisplayUnit;
			yAxis.Invalidate();
			theXYSeries.StateAxis(xAxis, yAxis);
			theXYSeries.SetString(text);
			theXYSeries.BackColor = BackColor;
			if(xySeries != null)
			{
				// The trend is computed from all points in the series; a change from the last
				// result triggers Trend.TrendRemind.
				Trend.ClinicalTrendEnum ct =  Trend.ClinicalTrend(xySeries.theXYPoints);
				if(ct != LastValue)
				{
					Trend.TrendRemind();
					LastValue = ct;
				}
				// t is the age of the last value minus FadingTrend minutes; t <= 0 means it is
				// recent enough for normal icons. E.g. FadingTrend 30 and age 20 gives -10, so
				// icons are normal. With the default of 0, any positive age gives faded icons.
				TimeSpan t = theXYSeries.GetTimeSinceLastValue().Subtract(TimeSpan.FromMinutes(FadingTrend));
				if(t.TotalMinutes <= 0)
				{
					switch (ct)
					{
						case Trend.ClinicalTrendEnum.Down:
							SetClinicalTrend(ClinicalTrend.TrendDown);
							break;
						case Trend.ClinicalTrendEnum.Neutral:
							SetClinicalTrend(ClinicalTrend.TrendNone);
							break;
						case Trend.ClinicalTrendEnum.Unknown:
							SetClinicalTrend(ClinicalTrend.TrendEmpty);
							break;
						case Trend.ClinicalTrendEnum.Up:
							SetClinicalTrend(ClinicalTrend.TrendUp);
							break;
						default:
							break;
					}
				}
				else //Fading trend
				{
					switch (ct)
					{
						case Trend.ClinicalTrendEnum.Down:
							SetClinicalTrend(ClinicalTrend.TrendDownFaded);
							break;
						case Trend.ClinicalTrendEnum.Neutral:
							SetClinicalTrend(ClinicalTrend.TrendNoneFaded);
							break;
						case Trend.ClinicalTrendEnum.Unknown:
							SetClinicalTrend(ClinicalTrend.TrendEmpty);
							break;
						case Trend.ClinicalTrendEnum.Up:
							SetClinicalTrend(ClinicalTrend.TrendUpFaded);
							break;
						default:
							break;
					}
				}
			}
			else
				SetClinicalTrend(ClinicalTrend.TrendEmpty);

			// Marks the series layout as stale and invalidates, so OnPaint re-lays out the
			// children.
			_XYSeriesNeedUpdate = true;
			Invalidate();
		}
		#endregion
	}
}
