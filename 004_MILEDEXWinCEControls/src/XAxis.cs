/*
 * Maps time to horizontal pixels for the graph and paints the time axis. XInterval picks the
 * window length in ticks, and BeginValue rounds the window start to an hour step for that length;
 * both recompute EndValue. Because the rounding reads the current interval, the interval should be
 * set before the start to get the matching rounding. GetPixelFromValue is the single time-to-pixel
 * scale that the index, tick, day-shift and now helpers build on. OnPaint draws ticks and labels
 * from GetTickPixels, then the line overlay that the parent's XY series stored through DrawALine.
 * Setting XInterval and painting both require the parent to be a CEGraphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using MILEDEX.SeriesBase;

namespace MILEDEX.WinCEControls
{
  public class XAxis : Axis
  {
    /// <summary>
    /// Number of tick steps across the window; GetTickPixels returns one more entry than this, so
    /// both edges get a tick.
    /// </summary>
    const int NR_OF_TICKS = 24;

    /// <summary>
    /// Font and brush for the time labels drawn when ShowTime is on.
    /// </summary>
    Font f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular );
    SolidBrush b = new SolidBrush(Color.Black);

    private Color _futureBorderColor = Color.Red;
    private bool _futureBorder = true;
    private Color _futureColor = Color.White;
    private bool _paintFutureFirst = false;
    private bool _FutureRectangle = false;

    /// <summary>
    /// Starts 6 pixels tall, which fits ticks only; ShowTime raises it to 20 to make room for
    /// labels.
    /// </summary>
    public XAxis( Color color ) : base( color )
    {
      penColor = color;
      Height = 6;
    }
    
    public Color FutureBorderColor
    {
      get{ return _futureBorderColor; }
      set{ _futureBorderColor = value; }
    }
    public bool FutureBorder
    {
      get{ return _futureBorder; }
      set{ _futureBorder = value; }
    }
    public Color FutureColor
    {
      get{ return _futureColor; }
      set{ _futureColor = value; }
    }
    public bool PaintFutureFirst
    {
      get{ return _paintFutureFirst; }
      set{ _paintFutureFirst = value; }
    }
    public bool FutureRectangle
    {
      get{ return _FutureRectangle ; }
      set{ _FutureRectangle  = value; }
    }

    private bool _showTime = false;
    public bool ShowTime
    {
      get{ return _showTime; }
      // Turning labels on raises the height to 20; turning them off leaves the height as it is.
      set{
        _showTime = value;
        if ( _showTime )
        {
          Height = 20;
        }
        Invalidate();
        }
    }

    private XIntervalEnum _xInterval = XIntervalEnum.hours24;

    /// <summary>
    /// Window length in ticks; kept in step with _xInterval by the XInterval setter, and used as
    /// the divisor of GetPixelFromValue.
    /// </summary>
    private long _interval = TimeSpan.FromHours(24).Ticks;

    public XIntervalEnum XInterval
    {
      get{ return _xInterval; }
      set
      {
        // Setting the same value returns early, so no recalculation or repaint happens.
        if ( _xInterval==value )
          return;

        _xInterval = value;

        switch ( _xInterval )
        {
          case XIntervalEnum.seconds30:
            _interval =  TimeSpan.FromSeconds(30).Ticks;
            break;
          case XIntervalEnum.minutes1:
            _interval = TimeSpan.FromMinutes(1).Ticks;
            break;
          case XIntervalEnum.minutes2:
            _interval =  TimeSpan.FromMinutes(2).Ticks;
            break;
          case XIntervalEnum.hours12:
            _interval = TimeSpan.FromHours(12).Ticks;
            break;
          case XIntervalEnum.hours24:
            _interval =  TimeSpan.FromHours(24).Ticks;
            break;
          case XIntervalEnum.hours48:
            _interval = TimeSpan.FromHours(48).Ticks;
            break;
          case XIntervalEnum.hours72:
            _interval =  TimeSpan.FromHours(72).Ticks;
            break;
          case XIntervalEnum.hours96:
            _interval =  TimeSpan.FromHours(96).Ticks;
            break;
          default:
            _interval =  TimeSpan.FromHours(24).Ticks;
            break;
        }
        // Only the end is moved; the start is not re-rounded here. Begin 14:00 with hours48 gives
        // an end two days later at 14:00.
        _endValue = _beginValue + TimeSpan.FromTicks(_interval);

        // The cast needs the parent to be a CEGraphics; the scroll bar, the parent and the XY
        // series panel are told so they redraw at the new scale.
        if ( ((CEGraphics)this.Parent).theTimeScrollBar != null )
        {
          ((CEGraphics)this.Parent).theTimeScrollBar.SetInterval(_xInterval);
        }

        Invalidate();
        ((CEGraphics)Parent).Invalidate();
        if ( ((CEGraphics)Parent).theXYSeries != null )
          ((CEGraphics)Parent).theXYSeries.Invalidate();
      }
    }// end of property

    /// <summary>
    /// Whole hours only, so the sub-hour windows report 0 and any unlisted value falls back to 24.
    /// </summary>
    public int XIntervalToHours()
    {
      switch ( XInterval )
      {
        case XIntervalEnum.seconds30:
          return 0;
        case XIntervalEnum.minutes1:
          return 0;
        case XIntervalEnum.minutes2:
          return 0;
        case XIntervalEnum.hours12:
          return 12;
        case XIntervalEnum.hours24:
          return 24;
        case XIntervalEnum.hours48:
          return 48;
        case XIntervalEnum.hours72:
          return 72;
        case XIntervalEnum.hours96:
          return 96;
        default:
          return 24;
      }
    }// end of XIntervalToHours()

    private DateTime _beginValue = DateTime.MinValue;

    public DateTime BeginValue
    {
      get{ return _beginValue;}
      // Truncates the start to an hour step matching the window: hours72 turns 14:47 into 12:00
      // (14/3*3), while hours48 turns it into 14:00, and hours12 and hours24 reach 14:00 by
      // dropping the minutes. Sub-hour windows keep the exact value.
      set
      {
        switch ( _xInterval )
        {
          case XIntervalEnum.hours12:
          case XIntervalEnum.hours24:
            _beginValue = value.Date.AddHours(value.Hour);
            break;
          case XIntervalEnum.hours48:
            _beginValue = value.Date.AddHours((value.Hour/2)*2);
            break;
          case XIntervalEnum.hours72:
            _beginValue = value.Date.AddHours((value.Hour/3)*3);
            break;
          case XIntervalEnum.hours96:
            _beginValue = value.Date.AddHours((value.Hour/4)*4);
            break;
          default:
            _beginValue = value;
            break;
        }
        _endValue = _beginValue + TimeSpan.FromTicks(_interval);
      }
    }//end of property

    /// <summary>
    /// Starts at MaxValue and stays there until BeginValue or XInterval recomputes it; the setter
    /// stores any value without checks.
    /// </summary>
    private DateTime _endValue = DateTime.MaxValue;

    public DateTime EndValue
    {
      get{ return _endValue;}
      set{ _endValue = value;}
    }// end of property

    /// <summary>
    /// Count of calendar dates the window can touch: a 24-hour window starting after midnight spans
    /// two dates, hence 2, and each further day adds one; hours12 also gives 2.
    /// </summary>
    public int GetNrOfDayShiftPixels()
    {
      switch ( XInterval )
      {
        case XIntervalEnum.hours12:
        case XIntervalEnum.hours24:
          return 2;
        case XIntervalEnum.hours48:
          return 3;
        case XIntervalEnum.hours72:
          return 4;
        case XIntervalEnum.hours96:
          return 5;
        default:
          return 2;
      }
    }//end of GetNrOfDayShiftPixels()

    /// <summary>
    /// Pixel offset of midnight no days after the start's date; no 0 gives that date's midnight, at
    /// or left of pixel 0. With start 14:00 in hours24 and no 1, midnight is 10 hours in, and 10/24
    /// of 551 truncates to 229.
    /// </summary>
    public int GetDayShiftPixel( int no )
    {
      return GetPixelFromValue( BeginValue.Date.AddDays(no) );
    }

    public string GetDayShiftString( int no )
    {
      return BeginValue.Date.AddDays(no).ToShortDateString();
    }

    public int GetNowPixel()
    {
      // Uses local time, as does DateTime.Today in the labels.
      int pixel = GetPixelFromValue( DateTime.Now );
      return pixel;
    }

    /// <summary>
    /// Returns the index just before the first point at or right of pixel 0, so a line can enter
    /// from the left edge; pixels -30, -5, 12 give 1. A visible first point gives 0, an empty list
    /// gives -1, and a list with no visible point keeps Count-1. The first element decides whether
    /// all elements are cast as event points or XY points.
    /// </summary>
    public int GetFirstPositivPixel( ArrayList xyseries )
    {
      int no = xyseries.Count-1;
      if ( no<0 )
        return no;

      if ( xyseries[0] is EventPoint )
      {
        for ( int i = 0; i<xyseries.Count; i++ )
        {
          if ( GetPixelFromValue( ((EventPoint)xyseries[i]).Time ) >=0 )
          {
            no = i-1;
            if ( no >= 0 )
            {
              break;
            }
              no = 0;
              break;
          }
        }//end of for

      }
      else
      {
        for ( int i = 0; i<xyseries.Count; i++ )
        {
          if ( GetPixelFromValue( ((XYPoint)xyseries[i]).Time ) >=0 )
          {
            no = i-1;
            if ( no >= 0 )
            {
              break;
            }
              no = 0;
              break;
          }
        }//end of for
      }
      return no;
    }//end of GetFirstPositivPixel()

    /// <summary>
    /// Scans from the end for the last point at or left of this control's Width and returns the
    /// index after it, clamped to Count-1, so a line can leave past the right edge; an empty list
    /// or no such point gives 0.
    /// </summary>
    public int GetLastDisplayablePixel( ArrayList xyseries )
    {
      int no = 0;
      if ( xyseries.Count < 1 )
        return 0;

      if ( xyseries[0] is EventPoint )
      {
        for ( int i = xyseries.Count-1; i>=0; i-- )
        {
          if ( GetPixelFromValue( ((EventPoint)xyseries[i]).Time ) <=this.Width )
          {
            no = i + 1;//=no for Sample or NULL Point 
            break;
          }
        }//end of for

      }
      else
      {
        for ( int i = xyseries.Count-1; i>=0; i-- )
        {
          if ( GetPixelFromValue( ((XYPoint)xyseries[i]).Time ) <=this.Width )
          {
            no = i + 1;//=no for Sample or NULL Point 
            break;
          }
        }//end of for
      }
      if ( no >= xyseries.Count )
        no = xyseries.Count - 1;
      return no;    
    }//end of GetLastDisplayablePixel()

    public int GetPixelFromValue(DateTime aValue)
    {
      // Offset from the window start scaled by the axis span, not an absolute pixel: with span 551
      // in hours24, 6 hours in gives 6/24 of 551, which truncates to 137. Earlier times give
      // negative pixels.
      long difTicks = aValue.Ticks - BeginValue.Ticks;
      if ( _interval != 0 )
        return (int)(difTicks * (EndPixel - BeginPixel)/ _interval );
      else
        return int.MaxValue;
    }//end of GetPixelFromValue()

    /// <summary>
    /// iBegin and iEnd are overwritten on every path with the window's starting hour and that hour
    /// plus 24. Hour windows round to the nearest hour first, so 13:40 becomes 14; sub-hour windows
    /// truncate.
    /// </summary>
    public int[] GetTickPixels(out int nrOfTicks, ref int iBegin, ref int iEnd )
    {
      nrOfTicks = NR_OF_TICKS;

      int[] ticks = new int[nrOfTicks+1];

      int i;

      switch (_xInterval)
      {
        case XIntervalEnum.seconds30:
          iBegin = _beginValue.TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.minutes1:
          iBegin = _beginValue.TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.minutes2:
          iBegin = _beginValue.TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.hours12:
          iBegin = _beginValue.AddMinutes(30).TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.hours24:
          iBegin = _beginValue.AddMinutes(30).TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.hours48:
          iBegin = _beginValue.AddMinutes(30).TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.hours72:
          iBegin = _beginValue.AddMinutes(30).TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        case XIntervalEnum.hours96:
          iBegin = _beginValue.AddMinutes(30).TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
        default:
          iBegin = _beginValue.AddMinutes(30).TimeOfDay.Hours;
          iEnd = iBegin + NR_OF_TICKS;
          nrOfTicks = NR_OF_TICKS;
          break;
      }

      //includes the control width of 1 pixel
      for ( i = iBegin; i <= iEnd; i++)
      {
        // Spreads span+1 pixels over the steps: with the fixed span 552, tick k sits at 23k, from
        // 0 to 552.
        ticks[i-iBegin] = (i-iBegin) * ( EndPixel - BeginPixel + 1 ) / nrOfTicks;
      }
      return ticks;
    }//end of GetTickPixels()

    /// <summary>
    /// Time one pixel covers, computed as window seconds over span+1 pixels, times 10 million ticks
    /// per second; hours24 over 552 pixels gives about 156.5 seconds. The one-minute start value is
    /// replaced on every path.
    /// </summary>
    public TimeSpan GetUpdateInterval()
    {
      TimeSpan interval = new TimeSpan(0,1,0);
      double temp;
      switch (_xInterval)
      {
        case XIntervalEnum.seconds30:
          temp = ((double)30) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.minutes1:
          temp = ((double)60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.minutes2:
          temp = ((double)120) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.hours12:
          temp = ((double)12*60*60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.hours24:
          temp = ((double)24*60*60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.hours48:
          temp = ((double)48*60*60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.hours72:
          temp = ((double)72*60*60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        case XIntervalEnum.hours96:
          temp = ((double)96*60*60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
        default:
          temp = ((double)24*60*60) / ((double)(EndPixel -BeginPixel + 1));
          interval = new TimeSpan( (long)Math.Round(temp * 10000000) );
          break;
      }
      return interval;
    }//end of GetUpdateInterval()

    /// <summary>
    /// Draws a horizontal line, then 25 ticks whose length and label depend on a minute counter,
    /// then the line overlay stored by the parent's XY series.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      int nrOfTicks = NR_OF_TICKS;

      e.Graphics.Clear( BackColor );
      Pen pen = new Pen( penColor );
      //Horizontale lijn...
      e.Graphics.DrawLine( pen, BeginPixel - 5, AxisPosition, EndPixel, AxisPosition );
    
      int xPixel;
      int tickWidth = 3;
      int labelWidth = 12;
      int iBeginTick = 0;
      int iEndTick = nrOfTicks;

      DateTime dateTimeValue;

      int[] ticks = GetTickPixels(out nrOfTicks, ref iBeginTick, ref iEndTick);

      int timeMinutes;
      // timeMinutes is the minute step per tick, and labelWidth and tickWidth are the divisors
      // that mark 5-pixel and 3-pixel ticks; all other ticks are 1 pixel.
      switch (_xInterval)
      {
        case XIntervalEnum.seconds30:
          tickWidth = 90*2;
          labelWidth = 90*4;
          timeMinutes = 30;
          break;
        case XIntervalEnum.minutes1:
          tickWidth = 90*2;
          labelWidth = 90*4;
          timeMinutes = 30;
          break;
        case XIntervalEnum.minutes2:
          tickWidth = 90*2;
          labelWidth = 90*4;
          timeMinutes = 30;
          break;
        case XIntervalEnum.hours12:
          tickWidth = 90*2;
          labelWidth = 90*4;
          timeMinutes = 30;
          break;
        case XIntervalEnum.hours24:
          tickWidth = 30*12;
          labelWidth = 30*24;
          timeMinutes = 30*2;
          break;
        case XIntervalEnum.hours48:
          tickWidth = 30*12;
          labelWidth = 30*48;
          timeMinutes = 30*4;
          break;
        case XIntervalEnum.hours72:
          tickWidth = 30*24;
          labelWidth = 30*48;
          timeMinutes = 30*6;
          break;
        case XIntervalEnum.hours96:
          tickWidth = 30*24;
          labelWidth = 30*48;
          timeMinutes = 30*8;
          break;
        default:
          tickWidth = 30*12;
          labelWidth = 30*24;
          timeMinutes = 30*2;
          break;
      }

      int timeMinutesBegin = 0;
      for ( int i = iBeginTick; i <= iEndTick; i++)
      {
        xPixel = ticks[i-iBeginTick] + BeginPixel;
        // Minute counter from the start hour: in hours24 starting at hour 14, tick 4 gives 1080, a
        // multiple of 360, so it draws a 3-pixel tick labelled 18:00. Tick 10 gives 1440, a
        // multiple of 720, so it draws a 5-pixel tick labelled 00:00.
        timeMinutesBegin = 30*2*iBeginTick+timeMinutes*(i - iBeginTick);

        if ( ( timeMinutesBegin % labelWidth ) == 0 )
        {
          e.Graphics.DrawLine( pen, xPixel, AxisPosition, xPixel, AxisPosition + 5 );
          if ( _showTime )
          {
            // Windows shorter than an hour label the actual time at that tick, with seconds.
            // Longer ones label today's date plus the counter's minute of day and show only its
            // time.
            dateTimeValue = ( _interval < TimeSpan.FromHours(1).Ticks ) ? _beginValue.AddTicks(_interval * (i - iBeginTick) / nrOfTicks) : DateTime.Today.AddMinutes(timeMinutesBegin%(24*60));
            e.Graphics.DrawString( ( _interval < TimeSpan.FromHours(1).Ticks ) ? dateTimeValue.ToLongTimeString() : dateTimeValue.ToString(MyCultureInfo.ShortTimeFormat),f,b,xPixel-15,6);
          }
        }
        else if ( ( timeMinutesBegin % tickWidth ) == 0 )
        {
          e.Graphics.DrawLine( pen, xPixel, AxisPosition, xPixel, AxisPosition + 3 );
          if ( _showTime == true )
          {
            dateTimeValue = ( _interval < TimeSpan.FromHours(1).Ticks ) ? _beginValue.AddTicks(_interval * (i - iBeginTick) / nrOfTicks) : DateTime.Today.AddMinutes(timeMinutesBegin%(24*60));
            e.Graphics.DrawString( ( _interval < TimeSpan.FromHours(1).Ticks ) ? dateTimeValue.ToLongTimeString() : dateTimeValue.ToString(MyCultureInfo.ShortTimeFormat),f,b,xPixel-15,6);
          }
        }
        else
        {
          e.Graphics.DrawLine( pen, xPixel, AxisPosition, xPixel, AxisPosition + 1 );
        }
      }//end of for

      // No overlay is drawn without an XY series or when its color is Color.Empty; the series'
      // initial black does not count as Empty.
      if ( ((CEGraphics)Parent).theXYSeries == null )
        return;

      if ( ((CEGraphics)Parent).theXYSeries.LineRectColor == Color.Empty )
        return;

      
      Pen linepen;
      Pen shadepen;
      Rectangle linerect;
      linepen = new Pen( ((CEGraphics)Parent).theXYSeries.LineRectColor );
      shadepen = new Pen( Color.Gray );
      // Undoes DrawALine's shift by adding the y axis width back, and moves y up by the series
      // height minus one, so the series' bottom row lands on this axis' row 0.
      linerect = ((CEGraphics)Parent).theXYSeries.LineRect;
      linerect.X+=((CEGraphics)Parent).yAxis.Width;
      linerect.Y -= ((CEGraphics)Parent).theXYSeries.Height-1;

      // Three colored strokes offset by 1 to 3 pixels plus two gray strokes give a thick shaded
      // line. The offsets go down for flat lines and sideways for steep ones, and toward the left
      // for steep lines that do not run rightward.
      if ( linerect.Right > linerect.Left )
      {

        if (Math.Abs(linerect.Width)>Math.Abs(linerect.Height) )
        {
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 1 );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 2 );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 3 );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top, linerect.Right, linerect.Bottom );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 4 );
        }
        else
        {
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom  );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right + 1, linerect.Bottom );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right + 2, linerect.Bottom );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top, linerect.Right, linerect.Bottom + 1 );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top , linerect.Right + 3, linerect.Bottom );
        }
      }
      else
      {
        if (Math.Abs(linerect.Width)>Math.Abs(linerect.Height) )
        {
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 1 );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 2 );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 3 );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top, linerect.Right, linerect.Bottom );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 4 );
        }
        else
        {
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right - 2, linerect.Bottom );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right - 1, linerect.Bottom );
          e.Graphics.DrawLine(linepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top, linerect.Right - 3, linerect.Bottom );
          e.Graphics.DrawLine(shadepen, linerect.Left, linerect.Top , linerect.Right, linerect.Bottom + 1 );
        }

      }
    }//end of OnPaint()

    protected override void OnResize(EventArgs e)
    {
      // The layout is fixed regardless of the control size: begin is 34 and end is 24*23-1+34 =
      // 585, so span+1 is 552 and ticks fall every 23 pixels.
      int tickPerMinute = NR_OF_TICKS - 1;

      BeginPixel = 34;
      EndPixel = NR_OF_TICKS * tickPerMinute -1 + BeginPixel;
      AxisPosition = 0;
      base.OnResize (e);
    }//end of OnResize()

    
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown (e);
    }//end of OnMouseDown()
    
  }// end of class XAxis

}// end of namespace
