/*
 * Holds one measurement series or one event series as a panel laid over the graph area, with its
 * pens, the two axes that scale it and a pending line overlay. StateAxis must run before hit
 * testing, because GetClosestPoint maps point times to pixels through the axes without a null
 * check. GetClosestPoint turns a mouse position into the nearest point within 100 pixels.
 * DrawALine stores a rectangle that the parent's x axis reads and paints on its next repaint.
 */
using System;
using MILEDEX.SeriesBase;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
	public abstract class AbstractXYSeries : Panel
	{
    public enum LineThickness
    {
      None = 0,
      Single = 1,
      Double = 2,
      Triple = 3
    };
    /// <summary>
    /// Static, so one box size is shared by every series instance.
    /// </summary>
    private static int _size = 4;
      
    #region Properties
    public Series theSeries;
		public EventSeries theEventSeries;
    
    internal XAxis xAxis;
    internal YAxis yAxis;
    
    internal Pen pen;
    internal Pen eventPen;

    internal Rectangle LineRect = new Rectangle(0,0,0,0);
    internal Color LineRectColor = Color.FromArgb(0,0,0);

    public AbstractPoint LastSelectedPoint;

    #endregion // Properties

    /// <summary>
    /// Only the XY members are set; theEventSeries and eventPen stay null, which GetClosestPoint
    /// relies on to choose its searches.
    /// </summary>
    internal AbstractXYSeries( Series aSeries, Color color )
    {
      theSeries = aSeries;
      pen = new Pen(color);
    }//end of AbstractXYSeries()
    
    internal AbstractXYSeries( EventSeries anEventSeries, Color color )
    {
      theEventSeries = anEventSeries;
      eventPen = new Pen(color);
    }//end of AbstractXYSeries()

    public static int BoxSize
    {
      get{ return _size;}
      set{ _size = value;}
    }

    /// <summary>
    /// The panel sits one pixel right of the x axis begin pixel, so the offsets that
    /// XAxis.GetPixelFromValue returns serve directly as this panel's x coordinates.
    /// </summary>
    public void StateAxis(  XAxis xaxis, YAxis yaxis )
    {
      xAxis = xaxis;
      yAxis = yaxis;
      Location = new Point(xAxis.BeginPixel+1, yAxis.Top );
    }//end of StateAxis()

    
    private LineThickness _lineStyle = LineThickness.Single;
    public LineThickness LineStyle
    {
      get{ return _lineStyle;}
      set{ _lineStyle = value;}
    }
    #region Hit Detection

    /// <summary>
    /// Scans XY points in time order for the first one right of the mouse and compares it with its
    /// left neighbour; mouse at 50 with points at 40 and 55 gives offsets -10 then 5, so the point
    /// at 55 wins. A winner more than 100 pixels away yields null. Event points are checked only
    /// when the scan ends without returning, and they replace the result only when strictly nearer.
    /// </summary>
    internal AbstractPoint GetClosestPoint(MouseEventArgs e,out int xPixel, out int yPixel )
    {

      AbstractPoint theRetPoint = null;
      AbstractPoint thePrePoint = null;

      xPixel = 0;
      yPixel = 0;

      int xpix = -10000;
      int minpix = 10000;

      // A click in the top 20 pixels with an event series present skips the XY scan; minpix then
      // stays 10000, so any event point nearer than that wins.
      if ( e.Y <= 20 && theEventSeries!=null )
      {
        //EventPoint  
      }
      else
      {
        //XYPoint
        if ( theSeries != null )
        {
          if ( theSeries.theXYPoints != null )
          {
            for ( int i = 0; i < theSeries.theXYPoints.Count ; i++ )
            {
              thePrePoint = theRetPoint;
              theRetPoint = theSeries.theXYPoints[i] as XYPoint;
              xpix = xAxis.GetPixelFromValue( theRetPoint.Time ) - e.X ;
              if ( xpix > 0 && i > 0 )
              {
                if ( Math.Abs(minpix)>Math.Abs(xpix) )
                {
                  if ( Math.Abs(xpix)>100 )
                  {
                    theRetPoint = null;
                    break;
                  }

                  xPixel = xAxis.GetPixelFromValue( theRetPoint.Time ) ;
                  yPixel = yAxis.GetPixelFromValue( ((XYPoint)theRetPoint).Concentration ) ;
                  return theRetPoint; 
                }

                // The left neighbour is nearer or equally near; it is returned unless more than
                // 100 pixels away.
                if ( Math.Abs(minpix)>100 )
                {
                  theRetPoint = null;
                  break;
                }

                xPixel = xAxis.GetPixelFromValue( thePrePoint.Time ) ;
                yPixel = yAxis.GetPixelFromValue( ((XYPoint)thePrePoint).Concentration ) ;
                return thePrePoint; 

              }
              minpix = xpix;

              // At the last point nothing is to the right, so it is returned at the end with its
              // pixels when it is within 100 px, and no point otherwise.
              if ( i== theSeries.theXYPoints.Count-1 )
              {
                if ( Math.Abs(xpix) <= 100 )
                {
                  xPixel = xAxis.GetPixelFromValue( theRetPoint.Time ) ;
                  yPixel = yAxis.GetPixelFromValue( ((XYPoint)theRetPoint).Concentration ) ;
                }
                else
                  theRetPoint = null;
              }
            }
          }

        }

      }
      
      // minpix still holds the last XY offset, so an event point must be strictly nearer to
      // replace the XY result; an event point's y pixel is fixed at 10.
      if ( theEventSeries!=null )
      {
        thePrePoint = theRetPoint;
        if ( theEventSeries.theEventPoints != null )
        {
          for ( int i = 0; i < theEventSeries.theEventPoints.Count ; i++ )
          {
            theRetPoint = theEventSeries.theEventPoints[i] as EventPoint;
            xpix = xAxis.GetPixelFromValue( theRetPoint.Time ) - e.X ;
            if ( Math.Abs(minpix)>Math.Abs(xpix) )
            {
              thePrePoint = theRetPoint;
              xPixel = xAxis.GetPixelFromValue( theRetPoint.Time ) ;
              yPixel = 10 ;
              minpix = xpix;
            }
          }
        }
 
        if ( thePrePoint!=null )
        {
          xPixel = xAxis.GetPixelFromValue( thePrePoint.Time ) ;
          return thePrePoint;
        }


      }
      return theRetPoint;
    }//end of GetClosestPoint( MouseEventArgs e )

    #endregion // Hit Detection

    protected override void OnResize(EventArgs e)
    {
      if( xAxis != null && yAxis != null )
      {
        ClientSize = new Size( xAxis.EndPixel - xAxis.BeginPixel + 1 , yAxis.Height );
      }
      base.OnResize (e);
    }//end of OnResize()

    

    /// <summary>
    /// Stores the line with x shifted left by the parent's y axis width, then repaints this panel
    /// and the x axis, whose OnPaint adds that width back to draw it; width and height may be
    /// negative.
    /// </summary>
    public void DrawALine(int x1,int y1,int x2, int y2, Color c )
    {
      LineRect.Width = x2-x1;
      LineRect.Height = y2-y1;
      LineRect.X = x1-((CEGraphics)Parent).yAxis.Width;
      LineRect.Y = y1;
      LineRectColor = c;
      Invalidate();
      ((CEGraphics)Parent).xAxis.Invalidate();
    }

  }// end of class
}// end of namespace
