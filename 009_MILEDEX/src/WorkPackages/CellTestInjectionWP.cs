/*
 * Runs one cell-test injection: prepares, moves the cannula to the sample, aspirates a fixed
 * volume, measures, and logs compensated values with times relative to the first sample. It raises
 * an air-gap exception after logging if FinishUp returned a message.
 */
using System;
using System.Text;
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;
using MILEDEX.Exceptions;
using MILEDEX.Commands;
using MILEDEX.Common;

namespace MILEDEX.WorkPackages
{
  class CellTestInjectionWP : InjectionBaseWP
  {
    const Int32 CELL_TEST_INJECTION_VOLUME = 90;
    UInt32 theDelay = 96;
    public CellTestInjectionWP(UInt32 aDelay)
      : base(true)
    {
      Priority = 7394;
      theDelay = aDelay;
    }

    protected override void DoExecute()
    {
      this.Prepare(WavelengthNames.WavelengthBlack, 1);
      Int32 errnum=0;
      errnum |= (Int32) theCannula.GotoPosition(theSample);
      errnum |= (Int32)thePipettingPump.Aspirate((UInt32)CELL_TEST_INJECTION_VOLUME, PipettingPump.Speed.sLow, 3000);
      StartMeasurementThread(125, 24, theDelay);
      String errMsg;
      errMsg = FinishUp((UInt32)CELL_TEST_INJECTION_VOLUME);
      LogMaster.AddToLog(4096,
        String.Format("WaterValue\t{0}\n", WaterLevel)
        );
      StringBuilder theStringBuilder = new StringBuilder();
      theStringBuilder.Append("Compensated Values\r\n");
      theStringBuilder.Append("Time (ms)\tA/D Counts\r\n");
      // Times must have at least one entry; times 1500 and 1625 are logged as 0 and 125.
      UInt64 time0 = Times[0];
      for (Int32 i = 0; i < CompensatedValues.Length; i++)
      {
        theStringBuilder.Append(String.Format("{0}\t{1}\r\n", Times[i] - time0, CompensatedValues[i]));
      }
      LogMaster.AddToLog(4096, theStringBuilder.ToString());
      // Because the throw comes after both log writes, the measured data is logged even when
      // FinishUp reports an air-gap message.
      if (errMsg != "")
      {
        throw new AirGapIssueException(errMsg);
      }
    }
  }
}
