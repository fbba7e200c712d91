/*
 * A chart series control that draws time-stamped sample values and event markers on a graph and
 * colours its last-value text by the age of the newest usable sample. OnPaint first calls
 * LastValueCheckCurrentTime, which relies on GetTimeSinceLastValue. It then draws the background
 * layers (limit band, grid, future area, day shifts), connects the visible samples and marks the
 * events. The value, minimum and maximum readers and the painting of samples and events take the
 * series lock with BeginLock/EndLock around their reads. OnMouseDown and FormattedValue cast
 * Parent to CEGraphics, so the control must be hosted in one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MILEDEX.SeriesBase;


namespace MILEDEX.WinCEControls
{
	/// <summary>
	///   A data series compatible with XY graphs.
	/// </summary>

	public class XYSeries : AbstractXYSeries
	{
		#region Fields

		
		 #region int _nrOfDecimals

		/// <summary>
		/// Number of decimals to show in data
		/// </summary>
		private int _nrOfDecimals = 1;

		/// <summary>
		/// Number of decimals to show in data
		/// </summary>
		public int NrOfDecimals
		{
			get { return _nrOfDecimals; }
			set { _nrOfDecimals = value; }
		}


		#endregion

		 #region int _fadingValue

		/// <summary>
		/// Minutes each last value color lasts
		/// </summary>
		private int _fadingValue = 0;

		/// <summary>
		/// Minutes each last value color lasts
		/// </summary>
		public int FadingValue
		{
			// Zero turns fading off, and LastValueCheckCurrentTime then keeps the last value
			// black; otherwise this is the width in minutes of each gray step.
			get { return _fadingValue; }
			set { _fadingValue = value; }
		}


		#endregion

		 #region bool _showDate

		/// <summary>
		/// When true, OnPaint draws a vertical line and a white-backed label at each day shift the
		/// x axis reports.
		/// </summary>
		private bool _showDate = false;

		public bool ShowDate
		{
			get { return _showDate; }
			set { _showDate = value; }
		}


		#endregion

		 #region bool _useLimit

		/// <summary>
		/// Signals that the limit should be used
		/// </summary>
		private bool _useLimit = true;

		/// <summary>
		/// Signals if limit should be used
		/// </summary>
		public bool UseLimit
		{
			// When true, OnPaint fills the band between LimitHigh and LimitLow with LimitColor
			// before drawing the grid, so the grid lines lie on top of the band.
			get { return _useLimit; }
			set { _useLimit = value; }
		}


		#endregion

		 #region double _limitLow

		/// <summary>
		/// Converted to a pixel by the y axis; the band height is pixel(LimitLow) −
		/// pixel(LimitHigh) + 1, so it only has positive height when LimitLow maps lower on screen
		/// than LimitHigh.
		/// </summary>
		private double _limitLow;

		public double LimitLow
		{
			get { return _limitLow; }
			set { _limitLow = value; }
		}


        #endregion

		 #region double _limitHigh

		private double _limitHigh=0;

		public double LimitHigh
		{
			get { return _limitHigh; }
			set { _limitHigh = value; }
		}

		
		#endregion

		 #region Color _limitColor

		private Color _limitColor = Color.FromArgb(153,204,255);

		public Color LimitColor
		{
			get { return _limitColor; }
			set { _limitColor = value;}
		}



		#endregion

		 #region Color _lastValueColor

		/// <summary>
		/// Only LastValueCheckCurrentTime writes this, and it can only be read through
		/// LastValueColor.
		/// </summary>
		private Color _lastValueColor = Color.Black;
        #endregion

		 #region Font _lastValueFont

		/// <summary>
		/// StringWidth replaces this font repeatedly with resized copies, so its size after a call
		/// depends on the control height and the last text measured.
		/// </summary>
		private Font _lastValueFont=new Font(FontFamily.GenericSansSerif ,24, FontStyle.Regular);

		public Font LastValueFont
		{
			get { return _lastValueFont; }
			set { _lastValueFont = value; }
		}



        #endregion
       
		 #region int LastLabelWidth

		/// <summary>
		/// LastLabelWidth and LastLabelHeight are updated by StringWidth only when noIconImage is
		/// true.
		/// </summary>
		public int LastLabelWidth=30;


        #endregion

		 #region int LastLabelHeight

		public int LastLabelHeight=30;

        #endregion


		#endregion

		#region Methods

		 #region GetGray

        /// <summary>
        /// Get a gray color from a gray level 0-255.
        /// </summary>
		private Color GetGray(byte grayLevel)
		{
			// Equal red, green and blue give a neutral gray, and a higher level is lighter: 51 is
			// dark, 221 nearly white.
			return Color.FromArgb(grayLevel,grayLevel,grayLevel);
		}

        /// <summary>
        /// Get the <see cref="TimeSpan"/> since last value from <see cref="Series"/>.
        /// </summary>
		internal TimeSpan GetTimeSinceLastValue()
		{
			// TimeSpan.MaxValue stands for "no usable sample", so missing series, missing points
			// or only failed/undefined samples all read as an unlimited age.
			TimeSpan retv=TimeSpan.MaxValue;

			if (theSeries==null)
			{
				return retv;
			}
			if (theSeries.theXYPoints==null)
			{
				return retv;
			}

			// Walk backwards from the newest sample. Failed and undefined samples are stepped over
			// so the age comes from the latest sample that was actually measured.
			int i=theSeries.theXYPoints.Count-1;
			// An empty list gives i = -1, so the loop is skipped and MaxValue is returned.
			bool goOn=i>-1;

			while (goOn)
			{
				// Each element is cast first to XYPointMD and then to XYPoint; an element of any
				// other type makes the cast throw.
				SampleStatusCode s=((XYPoint)(XYPointMD)theSeries.theXYPoints[i]).SampleStatus;

				switch (s)
				{
				
					case SampleStatusCode.measurement_OK:
					case SampleStatusCode.under_detection_limit:
					case SampleStatusCode.above_linearity_limit:
					case SampleStatusCode.less_than:
					case SampleStatusCode.below_reportable_range:
					case SampleStatusCode.above_reportable_range:
					case SampleStatusCode.outside_reportable_range:
					
						// Age is measured against the local clock, so a sample stamped in the
						// future gives a negative span.
						DateTime now=DateTime.Now;
						retv=now.Subtract(((XYPoint)(XYPointMD)theSeries.theXYPoints[i]).Time);
						goOn=false;
						break;

					// Failed and undefined samples, and any status not listed above, leave goOn
					// true so the walk continues to the next older sample.
					case SampleStatusCode.measurement_failed:
					case SampleStatusCode.undefined:
						break;
				}

				i--;

				if (i<0)
				{
					goOn=false;
				}

			}
		
			return retv;
		}

        /// <summary>
        /// Check the time since last valid value, and sets <see cref="LastValueColor"/>
        /// accordingly.
        /// </summary>
		internal void LastValueCheckCurrentTime()
		{
			// With no series or no points the method returns without touching the colour, so the
			// previous colour stays.
			if (theSeries!=null && theSeries.theXYPoints!=null)
			{
				TimeSpan ts=GetTimeSinceLastValue();

				if (_fadingValue==0)
				{
					_lastValueColor=Color.Black;
					return;
				}
				
				// The first fading period is a grace period. Example with FadingValue 10: an age
				// of 8 min gives −2 and stays black, while an age of 25 min gives 15, which fails
				// "<10" but passes "<20", so the gray level is 102.
				ts=ts.Subtract(TimeSpan.FromMinutes(_fadingValue));
				
				if (ts.TotalMinutes<=0)
				{
					_lastValueColor=Color.Black;
					return;
				}

				if (ts.TotalMinutes<_fadingValue)
				{
					_lastValueColor=GetGray(51);
					return;
				}

				if (ts.TotalMinutes<2*_fadingValue)
				{
					_lastValueColor=GetGray(102);
					return;
				}

				if (ts.TotalMinutes<3*_fadingValue)
				{
					_lastValueColor=GetGray(153);
					return;
				}

				if (ts.TotalMinutes<4*_fadingValue)
				{
					_lastValueColor=GetGray(178);
					return;
				}
				if (ts.TotalMinutes<5*_fadingValue)
				{
					_lastValueColor=GetGray(204);
					return;
				}
					// Reached when the age is at least six fading periods, including the unlimited
					// age returned when no usable sample exists.
					_lastValueColor=GetGray(221);
			}
		}

		public Color LastValueColor
		{
			get
			{
				return _lastValueColor;
			}
		}



		#endregion

		#region XYSeries constructors
		/// <summary>
		/// Creates a new series with the to the server coupled xypoints and with the desired color..
		/// </summary>
		/// <param name="xyPoints">Coupled <see cref="Series"/></param>
		/// <param name="color">Line color</param>
		public XYSeries(Series xyPoints,Color color):base(xyPoints,color)
		{
			;
		}

		/// <summary>
		/// Creates a new series with the to the server coupled xypoints and with the desired color..
		/// </summary>
		/// <param name="xyPoints">Coupled <see cref="EventSeries"/></param>
		/// <param name="color">Line color</param>
		public XYSeries(EventSeries xyPoints,Color color):base(xyPoints,color)
		{
			;
		}


        #endregion

		#region Set specific Pen colors

		#region CreateEventPen

        /// <summary>
        /// Creates the Event Pen.
        /// </summary>
		public void CreateEventPen(Color color)
		{
			// OnPaint uses this pen for the event markers.
			eventPen=new Pen(color);
		}

		#endregion

        #endregion

		#region Label methods
		
		#region SetString

		/// <summary>
		/// Set the text of the series.
		/// </summary>
		public void SetString(string text)
		{
			this.Text=text;
		}

        #endregion

        #region StringWidth

        /// <summary>
        /// Get the StringWidth from given Graphics.
        /// </summary>
		public int StringWidth(Graphics g,string text,int theWidth,bool noIconImage)
		{

			// The first loop changes the font in 4-point steps until the text height lies between
			// Height/6 and Height/3, using integer division. With Height 90 the band is 15–30 px,
			// so text measuring 40 px high is shrunk and measured again.
			SizeF strSize;
			bool goOn=true;				

			do
			{
				strSize=g.MeasureString(text,LastValueFont);
				goOn=strSize.Height>this.Height/3;
				
				if (goOn)
				{
					LastValueFont=new Font(LastValueFont.Name,LastValueFont.Size-4, LastValueFont.Style);
				}
				else
				{
					goOn=strSize.Height<this.Height/6;

					if (goOn)
					{
						LastValueFont=new Font(LastValueFont.Name,LastValueFont.Size+4, LastValueFont.Style);
					}
				}
			
			} while (goOn);

			// When noIconImage is false, this width from the height fitting is returned as is.
			int Width=(int) strSize.Width;

			if (noIconImage)
			{
				// Shrinks until the text plus a 20 px margin fits theWidth, or until the size is
				// no longer above 7. The check comes before each step, so a size of 8 still steps
				// down to 4.
				while (strSize.Width+20>theWidth && LastValueFont.Size>7)
				{
					LastValueFont=new Font(LastValueFont.Name,LastValueFont.Size-4, LastValueFont.Style);
					strSize=g.MeasureString(text,LastValueFont);
				}

				LastLabelHeight=(int) strSize.Height;
				LastLabelWidth=(int) strSize.Width;
				Width=(int)strSize.Width;

                // The returned width has a floor of 169 in this path, while LastLabelWidth keeps
                // the measured width.
                if (Width<169)
				{
					Width=169;
				}
			}
			
			return Width;
		}

        #endregion

        #region GetLastValueString

        /// <summary>
        /// Get the value string for the last value from <see cref="Series"/>.
        /// </summary>
		public string GetLastValueString()
		{
			if (theSeries==null)
			{
				return "";
			}

			string retv="!!!";

			
			// Reads the newest element while holding the series lock. The finally block releases
			// the lock even when the read throws, and the exception still reaches the caller.
			theSeries.BeginLock();
			try
			{
				retv=((XYPoint)(XYPointMD) theSeries.theXYPoints[theSeries.theXYPoints.Count-1]).FormattedValue(_nrOfDecimals);
			}
			finally
			{
				theSeries.EndLock();
			}

			return retv;
		}

		/// <summary>
		/// Formats the sample at the given index with NrOfDecimals, using the same lock pattern as
		/// GetLastValueString.
		/// </summary>
		public string FormattedValue(int index)
		{
			if (theSeries==null)
			{
				return "";
			}

			string retv="!!!";

			theSeries.BeginLock();
			try
			{
				retv=((XYPoint)(XYPointMD) theSeries.theXYPoints[index]).FormattedValue(_nrOfDecimals);
			}
			finally
			{
				theSeries.EndLock();
			}

			return retv;
		}

        #endregion

        #endregion

        #region MaxValue

		/// <summary>
		/// Returns double.MinValue when there is no series, no point list or no points, so callers
		/// can recognise "no data". Every element, including failed or hidden samples, counts
		/// toward the maximum.
		/// </summary>
		public double MaxValue()
		{
			double retv=double.MinValue;

			if (theSeries==null)
			{
				return retv;
			}
			if (theSeries.theXYPoints==null)
			{
				return retv;
			}

			theSeries.BeginLock();
			try
			{
			foreach (XYPoint currXYPoint in theSeries.theXYPoints)
			{
                if (currXYPoint.Concentration>retv)
				{
                    retv=currXYPoint.Concentration;
				}
			}
			}
			finally
			{
				theSeries.EndLock();
			}

			return retv;
		}
        #endregion

        #region MinValue

		/// <summary>
		/// The counterpart of MaxValue: double.MaxValue means no data, and every element counts.
		/// </summary>
		public double MinValue()
		{
			double retv=double.MaxValue;

			if (theSeries==null)
			{
				return retv;
			}
			if (theSeries.theXYPoints==null)
			{
				return retv;
			}

			theSeries.BeginLock();
			try
			{
            foreach (XYPoint currXYPoint in theSeries.theXYPoints)
			{
				if (currXYPoint.Concentration<retv)
				{
                    retv=currXYPoint.Concentration;
				}
			}
			}
			finally
			{
				theSeries.EndLock();
			}

			return retv;
		}
		#endregion

		#region OnMouseDown

		/// <summary>
		/// The steps run in order: base handling, click sound, stamping the scroll bar's
		/// last-change time, finding the nearest point, and then notifying the parent.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{	
			// Let the base graphics class do common stuff.
			base.OnMouseDown(e);

			// Press sound
			Sound.PlayClick();
        
			// Update last time our scroll bar was changed, by scrolling or if a value was clicked.
			if (((CEGraphics) this.Parent).theTimeScrollBar!=null)
			{
				((CEGraphics) this.Parent).theTimeScrollBar.lastValueChangeTime=DateTime.Now;
			}

			int relativeX,relativeY;

			// GetClosestPoint also returns the touch position through relativeX/relativeY, and
			// these are passed on to the parent.
			LastSelectedPoint=GetClosestPoint(e,out relativeX,out relativeY);

            // Tell the parent about the event.
			if (LastSelectedPoint!=null && ((CEGraphics) this.Parent).yAxis!=null)
			{
				// An empty axis unit selects the unit-free text. Both calls include the vial ID
				// and put the value before the time.
				if (((CEGraphics) this.Parent).yAxis.Unit=="")
				{
					((CEGraphics) this.Parent).CEGraphics_OnTouch(relativeX,relativeY,FormattedValue(false,false,LastSelectedPoint,true));
				}
				else
				{
					((CEGraphics) this.Parent).CEGraphics_OnTouch(relativeX,relativeY,FormattedValue(false,true,LastSelectedPoint,true));

				}
			}
		}
        #endregion

		#region FormattedValue

		/// <summary>
		/// The point type, value and vial ID always come from LastSelectedPoint, and so does the
		/// time in the unit branches. aPoint supplies the null check and the time in the other
		/// branches. Time uses the "t" short-time pattern of the current culture, and a timeFirst
		/// result has the shape "time, value unit (vial)".
		/// </summary>
		public string FormattedValue(bool timeFirst,bool includeUnit,AbstractPoint aPoint,bool includeVialID)
		{
			if (aPoint==null)
			{
				return "";
			}

			if (LastSelectedPoint is XYPoint)
			{
				XYPoint theXYPoint=(XYPoint) LastSelectedPoint;

				if (includeUnit)
				{
					if (timeFirst)
					{
						if (includeVialID)
						{
							return String.Format("{0}, {1} {2} ({3})", theXYPoint.Time.ToString("t"),theXYPoint.FormattedValue(),((CEGraphics) this.Parent).yAxis.Unit,((XYPointMD) LastSelectedPoint).VialID);
						}
						else
						{
							return String.Format("{0}, {1} {2}", theXYPoint.Time.ToString("t"),theXYPoint.FormattedValue(),((CEGraphics) this.Parent).yAxis.Unit);
						}
					}
					else 
					{
						if (includeVialID)
						{
							// The placeholders are reordered so the text reads "value unit (vial),
							// time" while the arguments keep the same order.
							return String.Format("{1} {2} ({3}), {0}", theXYPoint.Time.ToString("t"),theXYPoint.FormattedValue(),((CEGraphics) this.Parent).yAxis.Unit,((XYPointMD) LastSelectedPoint).VialID);
						}
						else
						{
							return String.Format("{1} {2}, {0}", theXYPoint.Time.ToString("t"),theXYPoint.FormattedValue(),((CEGraphics) this.Parent).yAxis.Unit);
						}
					}
				}
				else
				{
					if (timeFirst)
					{
						if (includeVialID)
						{
							return String.Format("{0}, {1} ({2})", aPoint.Time.ToString("t"),theXYPoint.FormattedValue(),((XYPointMD) LastSelectedPoint).VialID);
						}
						else
						{
							return String.Format("{0}, {1}", aPoint.Time.ToString("t"),theXYPoint.FormattedValue());
						}
					}
					else
					{
						if (includeVialID)
						{
							return String.Format("{1} ({2}), {0}", aPoint.Time.ToString("t"),theXYPoint.FormattedValue(),((XYPointMD) LastSelectedPoint).VialID);
						}
						else
						{
							return String.Format("{1}, {0}", aPoint.Time.ToString("t"),theXYPoint.FormattedValue());
						}
					}
				}
			}
			else
			{
				// A point that is not an XYPoint is treated as an EventPoint: the unit and vial-ID
				// flags are ignored, and any other type makes the cast throw.
				if (timeFirst)
				{
					return String.Format("{0}, {1}", aPoint.Time.ToString("t"),((EventPoint) LastSelectedPoint).EventText);
				}
				else
				{
					return String.Format("{1}, {0}", aPoint.Time.ToString("t"),((EventPoint) LastSelectedPoint).EventText);
				}
			}
		}

		/// <summary>
		/// The shorter overloads chain down to the full one: the vial ID is off, and
		/// LastSelectedPoint is used when no point is passed.
		/// </summary>
		public string FormattedValue(bool timeFirst,bool includeUnit,AbstractPoint aPoint)
		{
			return FormattedValue(timeFirst,includeUnit,aPoint,false);
		}

		public string FormattedValue(bool timeFirst,bool includeUnit)
		{
			return FormattedValue(timeFirst,includeUnit,LastSelectedPoint);
		}

		/// <summary>
		/// These two overloads always include the axis unit.
		/// </summary>
		public string FormattedValue(bool timeFirst,XYPoint aPoint)
		{
			return FormattedValue(timeFirst,true,aPoint);
		}

		public string FormattedValue(bool timeFirst)
		{				
			return FormattedValue(timeFirst,true,LastSelectedPoint);
		}
		
		#endregion

		#region OnPaint

		protected override void OnPaint(PaintEventArgs e)
		{
			int Dummy;

			// Get interesting pixels
			int[] ticksY=yAxis.GetTickPixels(out Dummy);
			// The first y tick is the top edge of the future area and of the vertical grid lines.
			int topPixel=ticksY[0];
			// These values go in by reference with 24 hours requested; their values after the call
			// are not used here.
			int j_Older=0;int j_NrOfHours=24;
			int[] xTicks= xAxis.GetTickPixels(out Dummy,ref j_Older,ref j_NrOfHours);
            int nowPixel=  xAxis.GetNowPixel();
			// The last x tick is the right edge of the future rectangle.
			int rightMostPixel=xTicks[xTicks.Length-1];

			Pen BlackPen=new Pen(Color.Gray);
			Pen GrayPen=new Pen(Color.LightGray);

			// Recomputing the colour on every paint lets the fading advance even when no new data
			// arrives.
			LastValueCheckCurrentTime();

			#region Paint future area first
			// PaintFutureFirst decides whether the grid lines are drawn over the future area or
			// the future area covers them; only one of the two blocks runs.
			if (xAxis.PaintFutureFirst)
			{
				if (xAxis.FutureRectangle)
				{
					e.Graphics.FillRectangle(new SolidBrush(xAxis.FutureColor),nowPixel,topPixel,rightMostPixel-nowPixel,Height);
				}
				if (xAxis.FutureBorder)
				{
					e.Graphics.DrawLine(new Pen(xAxis.FutureBorderColor),nowPixel,topPixel,nowPixel,Height);
				}
			}
			#endregion

			#region Paint limit
			if (_useLimit)
			{
				e.Graphics.FillRectangle(new SolidBrush(LimitColor),0,yAxis.GetPixelFromValue(LimitHigh),Width,yAxis.GetPixelFromValue(LimitLow)-yAxis.GetPixelFromValue(LimitHigh)+1); 
			}
			#endregion

			#region Paint horisontal lines
			for (int k=0;k<ticksY.GetLength(0);k++)
			{
				e.Graphics.DrawLine(new Pen(Color.LightGray),0,ticksY[k],Width,ticksY[k]);
			}
			#endregion	

			SampleStatusCode s_Curr,s_Next;
			bool goOnCurr,goOnNext;
			double val;
			int i2;

			#region Paint vertical lines.
			// The loop starts at index 1, so the first tick gets no line, and each line is drawn
			// one pixel left of its tick.
			for (i2=1;i2<xTicks.GetLength(0);i2++)
			{
				e.Graphics.DrawLine(new Pen(Color.LightGray),xTicks[i2]-1,topPixel,xTicks[i2]-1,Height);
			}

			#endregion

			#region Paint future area after lines
			if (!xAxis.PaintFutureFirst)
			{
				if (xAxis.FutureRectangle)
				{
					e.Graphics.FillRectangle(new SolidBrush(xAxis.FutureColor),nowPixel,topPixel,rightMostPixel-nowPixel,Height);
				}
				if (xAxis.FutureBorder)
				{
					e.Graphics.DrawLine(new Pen(xAxis.FutureBorderColor),nowPixel,topPixel,nowPixel,Height);
				}
			}
			#endregion

			#region Paint day shift
			if (_showDate)
			{
				int nrOfDayShiftPixels=xAxis.GetNrOfDayShiftPixels();
				Font f=new Font(FontFamily.GenericSansSerif,10,FontStyle.Regular);
				SolidBrush drawBrush = new SolidBrush(Color.Black);
				// The pixel of day shift 1 is read before the loop so the skip test for the first
				// shift can use it.
				int sPixel=xAxis.GetDayShiftPixel(1);

				for (int j=0;j<nrOfDayShiftPixels;j++)
				{
					// The first day shift is skipped if the pixel of day shift 1 is at most 80.
					if (((j!=0) || (sPixel>80)))
					{
						sPixel=xAxis.GetDayShiftPixel(j);
						string dayShiftString=xAxis.GetDayShiftString(j);
				
						e.Graphics.DrawLine(new Pen(Color.Gray),sPixel,0,sPixel,Height);
						Size fontSize=e.Graphics.MeasureString(dayShiftString,f).ToSize();
						// A white box behind the label at x+4, y 5 keeps the date readable over
						// the grid lines.
						e.Graphics.FillRectangle(new SolidBrush(Color.White),sPixel+4,5,fontSize.Width,fontSize.Height);
						e.Graphics.DrawString(dayShiftString,f,drawBrush,sPixel+4,5);   
					}
				}
			}
			#endregion
			
			int i1,i,xAxisPixel,yAxisPixel,firstPixel,lastPixel;
		
			// col2/raw2 hold the screen position of the last drawn visible sample; int.MinValue
			// means none yet, so the first visible sample gets only a box.
			int col2=int.MinValue;
			int raw2=int.MinValue;

			#region Paint Lines and rectangles
			if (theSeries!=null)
			{
				theSeries.BeginLock();
				try
				{
					// Despite their names, these values are used as indices into theXYPoints; a
					// negative first index means there is nothing to draw.
					firstPixel= xAxis.GetFirstPositivPixel(theSeries.theXYPoints);
					lastPixel=xAxis.GetLastDisplayablePixel(theSeries.theXYPoints);

					for (i=firstPixel;i<=lastPixel;i++)				
					{
						if (firstPixel<0)
						{
							break;
						}
			
					
						// For people not using any lines.
						if (LineStyle!=LineThickness.None)
						{
							// The current sample is drawn only on the first iteration, and every
							// iteration draws sample i+1, so each sample box is drawn once.
							s_Curr=((XYPoint)(XYPointMD)(theSeries.theXYPoints[i])).SampleStatus;
							xAxisPixel=xAxis.GetPixelFromValue(((XYPoint)(XYPointMD) theSeries.theXYPoints[i]).Time);
							
							val=((XYPoint)(theSeries.theXYPoints[i])).Concentration;
							yAxisPixel=yAxis.GetPixelFromValue(val);
							// goOn indicates that the data of that Current point could be represented
							// in a graph.
							goOnCurr=(s_Curr!=SampleStatusCode.measurement_failed) && (s_Curr!=SampleStatusCode.undefined) && !double.IsInfinity(val);

							#region First pixel
							if (i==firstPixel)			
							{
					
								if (goOnCurr)
								{

									// Hidden samples get a light-gray box and do not update
									// col2/raw2, so the line runs past them from the previous
									// visible sample.
									if (((XYPoint)theSeries.theXYPoints[i]).Hidden)
									{
										e.Graphics.DrawRectangle(GrayPen,xAxisPixel-AbstractXYSeries.BoxSize/2,yAxisPixel-AbstractXYSeries.BoxSize/2,AbstractXYSeries.BoxSize,AbstractXYSeries.BoxSize);
									}
									else
									{
										e.Graphics.DrawRectangle(pen,xAxisPixel-AbstractXYSeries.BoxSize/2,yAxisPixel-AbstractXYSeries.BoxSize/2,AbstractXYSeries.BoxSize,AbstractXYSeries.BoxSize);
										col2=xAxisPixel;
										raw2=yAxisPixel;
									}
								}

							}
							#endregion
							
							#region Other pixels
							// The i < lastPixel guard keeps i+1 inside the displayable range.
							if (i<lastPixel)
							{
								s_Next=((XYPoint)(XYPointMD) theSeries.theXYPoints[i+1]).SampleStatus;

					
								i2=xAxis.GetPixelFromValue(((XYPoint) theSeries.theXYPoints[i+1]).Time);

								val=((XYPoint)(theSeries.theXYPoints[i+1])).Concentration;
								yAxisPixel=yAxis.GetPixelFromValue(val);
								goOnNext=(s_Next!=SampleStatusCode.measurement_failed) && (s_Next!=SampleStatusCode.undefined) && !double.IsInfinity(val);

								// Next sample just should be shown
								if (goOnNext)
								{

									if (((XYPoint)theSeries.theXYPoints[i+1]).Hidden)
									{
										e.Graphics.DrawRectangle(GrayPen,i2-AbstractXYSeries.BoxSize/2,yAxisPixel-AbstractXYSeries.BoxSize/2,AbstractXYSeries.BoxSize,AbstractXYSeries.BoxSize);
									}
									else
									{
										e.Graphics.DrawRectangle(pen,i2-AbstractXYSeries.BoxSize/2,yAxisPixel-AbstractXYSeries.BoxSize/2,AbstractXYSeries.BoxSize,AbstractXYSeries.BoxSize);
                                        if (col2>int.MinValue)
										{
											// Failed, undefined, infinite or hidden samples in
											// between are bridged. Example: A visible, B failed, C
											// visible draws one line from A to C.
											e.Graphics.DrawLine(pen,col2,raw2,i2,yAxisPixel);
										}

										// Next point now is the last one.
										col2=i2;
										raw2=yAxisPixel;
									}
								}
							}
							#endregion
						}// End if we are using lines
					}// End for each XAxis
				}
				finally
				{
					theSeries.EndLock();
				}
			}
			#endregion

			#region Event lines
			if (theEventSeries!=null)
			{
				theEventSeries.BeginLock();
				try
				{
					firstPixel= xAxis.GetFirstPositivPixel(theEventSeries.theEventPoints);
					lastPixel=xAxis.GetLastDisplayablePixel(theEventSeries.theEventPoints);
					for (i1=firstPixel;i1<=lastPixel;i1++)
					{
						if (firstPixel<0)
						{
							break;
						}

						// For people not using any lines.
						if (LineStyle!=LineThickness.None)
						{
							xAxisPixel=xAxis.GetPixelFromValue(((EventPoint) theEventSeries.theEventPoints[i1]).Time);
							// Each event is drawn at the axis begin pixel as a 2×8 bar, with a 2×2
							// dot 3 px below it.
							yAxisPixel=yAxis.BeginPixel;

							e.Graphics.DrawRectangle(eventPen,xAxisPixel-1,yAxisPixel,2,8); 
							e.Graphics.DrawRectangle(eventPen,xAxisPixel-1,yAxisPixel+11,2,2);
						}
					}
				}
				finally
				{
					theEventSeries.EndLock();
				}
			}

			#endregion

			#region Paint rectangle around cursor point

			// Color.Empty turns the cursor marker off. Otherwise it is a thick diagonal line:
			// three coloured lines offset by 1–3 px, between two lines in the pen named BlackPen
			// (which is gray). The offsets are vertical when the rectangle is wider than tall, and
			// horizontal otherwise.
			if (LineRectColor!=Color.Empty)
			{
				Pen GreenPen=new Pen(LineRectColor);

				if (LineRect.Right>LineRect.Left)
				{
					// There is two different types of rectangles.
					if (Math.Abs(LineRect.Width)>Math.Abs(LineRect.Height))
					{
					
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+1);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+2);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+3);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+4);
					}
					else
					{
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right+1,LineRect.Bottom);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right+2,LineRect.Bottom);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+1);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right+3,LineRect.Bottom);
					}
				}
				else
				{
					// There is two different types of rectangles.
					if (Math.Abs(LineRect.Width)>Math.Abs(LineRect.Height))
					{
					
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+1);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+2);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+3);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+4);
					}
					else
					{
						// When Right is not greater than Left, the horizontal offsets run
						// leftwards instead.
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right-2,LineRect.Bottom);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right-1,LineRect.Bottom);
						e.Graphics.DrawLine(GreenPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right-3,LineRect.Bottom);
						e.Graphics.DrawLine(BlackPen,LineRect.Left,LineRect.Top,LineRect.Right,LineRect.Bottom+1);
					}
				}
			}

			#endregion
		}
		#endregion

		#endregion


	}
}
