/*
 * Pairs an analyte with a concentration value, both set once through the internal constructor.
 */
using MILEDEX.Chemistry;

namespace MILEDEX.CoreLibrary
{
  internal class AnalyteConcentration
  {
    public Analyte theAnalyte;
    public double Concentration;

    internal AnalyteConcentration(Analyte anAnalyte, double aConcentration)
    {
      this.theAnalyte = anAnalyte;
      this.Concentration = aConcentration;
    }
  }
}
