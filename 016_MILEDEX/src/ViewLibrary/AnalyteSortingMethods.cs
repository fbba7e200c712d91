using System;
using System.Collections;
using MILEDEX.SeriesBase;

namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// This class is used by the AnalyteTimePlot 
	/// </summary>
	public class CompareAnalyte : IComparer
	{
		#region IComparer Members

		int IComparer.Compare( Object x, Object y )
		{
			if( x is ControlSamplePoint && y is ControlSamplePoint )
			{
				// Order is by analyte code, then calibrator type, then newest time first.
				int comp = string.Compare( ( x as ControlSamplePoint ).AnalyteCode, ( y as ControlSamplePoint ).AnalyteCode );
				if( comp == 0 )
				{
					comp = string.Compare( ( x as ControlSamplePoint ).CalibratorType, ( y as ControlSamplePoint ).CalibratorType );
					if( comp == 0 )
					{
						if( ( ( x as ControlSamplePoint ).Time == ( y as ControlSamplePoint ).Time ) )
						{
							return 0;
						}
						// Returning 1 for the older point puts later times ahead of earlier ones,
						// so each group runs newest to oldest.
						if( ( x as ControlSamplePoint ).Time < ( y as ControlSamplePoint ).Time )
						{
							// Swap place as this point is older.
						 	return 1;
						}
						// Do not swap place.
						return -1;
					}
					else
					{
						return comp;
					}
				}
				else
				{
				 return comp;
				}
			}
            else
            {               
                // Are we comparing to a null object 
                // to find where a new object should be
                // inserted?
                if (y == null)
                {
                    return 1;
                }
                if (x == null)
                {
                    return -1;
                }
                return 0;
            }
		}

		#endregion
	}

	/// <summary>
	/// This class is used by the DatePlot 
	/// </summary>
	public class CompareDate : IComparer
	{
		#region IComparer Members

		int IComparer.Compare( Object x, Object y )
		{
			if ( x is ControlSamplePoint && y is ControlSamplePoint )
			{
				// Points with equal times are ordered by analyte code so the order is stable
				// across redraws.
				if ( ( x as ControlSamplePoint ).Time == ( y as ControlSamplePoint ).Time )
				{
					return string.Compare( ( x as ControlSamplePoint ).AnalyteCode, ( y as ControlSamplePoint ).AnalyteCode );
				}
				// Newest first: an older point compares greater and moves toward the end.
				if ( ( x as ControlSamplePoint ).Time < ( y as ControlSamplePoint ).Time )
				{
					// Swap place as this point is older.
					return 1;
				}
				// Do not swap place.
				return -1;
			}
			else
			{               
				// Are we comparing to a null object 
				// to find where a new object should be
				// inserted?
				if ( y == null )
				{
					return 1;
				}
				if ( x == null )
				{
					return -1;
				}
				return 0;
			}
		}

		#endregion
	}

}
