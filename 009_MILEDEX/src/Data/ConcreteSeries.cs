/*
 * A series that additionally records the analyte it belongs to.
 */
namespace MILEDEX.Data
{
	public class ConcreteSeries : MILEDEX.SeriesBase.Series
    {
		public MILEDEX.Chemistry.Analyte theAnalyte;
	}
}
