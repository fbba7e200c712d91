/*
 * Receives window messages from another application and turns them into actions on the main CLIA
 * form and into log entries through the static CLIA class. WndProc dispatches on the message
 * number. Message 1065 carries a sub-code in WParam and an argument in LParam, while the other
 * messages carry a sender handle, a flag or a bit mask. The constructor gives the window a fixed
 * title and keeps the form that every later dispatch acts on.
 */
using Microsoft.WindowsCE.Forms;

namespace CLIAModule
{
  using MILEDEX.OSAccess;
  using System;
  using System.Text;

  public class MyMsgWindow : MessageWindow
  {
    private FormCLIA theMainForm;

    /// <summary>
    /// Reads and writes the native window title through OS_Access using this window's handle. The
    /// getter passes the builder's capacity of 256 as the limit.
    /// </summary>
    public string Text
    {
      get
      {
        StringBuilder sb = new StringBuilder(256);

        OS_Access.GetWindowText(Hwnd, sb, sb.Capacity);
        return sb.ToString();


      }
      set
      {
        OS_Access.SetWindowText(Hwnd, value);
      }
    }

    public MyMsgWindow(FormCLIA aForm)
      : base()
    {
      theMainForm = aForm;
      Text = "ISCUSflexCLIAModule";
    }

    /// <summary>
    /// Every message, handled or not, is passed on to the base WndProc at the end.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      switch (m.Msg)
      {
        case 1069:
          // LParam carries a handle that is stored on the form before SendCLIAIsActive is called.
          this.theMainForm.theApplicationHandle = m.LParam.ToInt32();
          this.theMainForm.SendCLIAIsActive();
          break;
        case 1064:
          this.theMainForm.theApplicationHandle = m.LParam.ToInt32();
          CLIA.mainHandle = this.theMainForm.theApplicationHandle;
          // WParam packs two values. The low byte is the authorize category and the rest is the
          // second argument, so 515 gives category 3 and argument 2.
          this.theMainForm.AuthorizeBegin((AuthorizeCathegory)(m.WParam.ToInt32() % 256), m.WParam.ToInt32() / 256);
          break;
        case 1065:
          // WParam selects what happened, and any code not listed here is ignored.
          switch (m.WParam.ToInt32())
          {
            case 12:
              {
                // The order matters. The unit flag comes from refreshing the nominal levels, and
                // it is applied before the log line so that the text reads the new GlucoseUnit.
                bool usemmolliter = CLIA.UpdateNominalControlLevels();
                CLIA.UpdateControlLevels();
                CLIA.UpdateReportableRanges();
                CLIA.SetGlucoseUnit(usemmolliter);
                CLIA.AppendToCLIALog("Change of Glucose Unit to " + CLIA.GlucoseUnit, "ISCUSflex");
              }
              break;
            case 2:
            case 3:
              CLIA.UpdateLastSample();
              CLIA.UpdateControlLevels();
              // Any nonzero LParam becomes true.
              bool flag = Convert.ToBoolean(m.LParam.ToInt32());
              // The normal-sample user is logged when one is set; otherwise the batch user is
              // logged.
              if (this.theMainForm.theAuthorizeForm.LastNormalUserName != "")
              {
                CLIA.WriteSampleToCLIALog(this.theMainForm.theAuthorizeForm.LastNormalUserName, flag);
              }
              else
              {
                CLIA.WriteSampleToCLIALog(this.theMainForm.theAuthorizeForm.LastBatchUserName, flag);
              }
              break;
            case 1:
              CLIA.UpdateLastControl();
              CLIA.UpdateControlLevels();
              // Falls back to the literal name Unknown when no control user is recorded.
              if (this.theMainForm.theAuthorizeForm.LastControlUserName != "")
              {
                CLIA.WriteControlToCLIALog(this.theMainForm.theAuthorizeForm.LastControlUserName);
              }
              else
              {
                CLIA.WriteControlToCLIALog("Unknown");
              }
              // Besides the CLIA log entry, the control is also written to a text file under the
              // flash store.
              CLIA.WriteToControlLog(System.IO.Path.Combine("\\NAND Store\\", "MCU\\CLIA\\CLIAControls.txt"));
              break;
            case 6:
              CLIA.UpdateLastEvent();
              // LParam values 1, 2 and 3 pick a specific event type, and any other value is logged
              // as unclassified.
              switch (m.LParam.ToInt32())
              {
                case 1:
                  CLIA.WriteEventToCLIALog(this.theMainForm.theAuthorizeForm.LastEventUserName, TypeOfEvent.TypeEventMachineStart);
                  break;
                case 2:
                  CLIA.WriteEventToCLIALog(this.theMainForm.theAuthorizeForm.LastEventUserName, TypeOfEvent.TypeEventReminder);
                  break;
                case 3:
                  CLIA.WriteEventToCLIALog(this.theMainForm.theAuthorizeForm.LastEventUserName, TypeOfEvent.TypeEventDate);
                  break;
                default:
                  CLIA.WriteEventToCLIALog(this.theMainForm.theAuthorizeForm.LastEventUserName, TypeOfEvent.TypeEventUnClassified);
                  break;
              }
              break;
            case 4:
              CLIA.WriteSwitchRCToCLIALog(this.theMainForm.theAuthorizeForm.LastSwitchUserName);
              break;
            case 8:
              CLIA.WritePatientDataPrintToCLIALog(this.theMainForm.theAuthorizeForm.LastNormalUserName);
              break;
            case 14:
              CLIA.WritePatientDataCopyToCLIALog(this.theMainForm.theAuthorizeForm.LastNormalUserName);
              break;
            case 7:
              CLIA.WriteOpenDatabaseToCLIALog(this.theMainForm.theAuthorizeForm.LastNormalUserName);
              break;
            case 15:
              CLIA.WriteOpenServiceCodeToCLIALog(this.theMainForm.theAuthorizeForm.LastAdministratorUserName);
              break;
            case 16:
              CLIA.WriteOpenAdminCLIAToCLIALog(this.theMainForm.theAuthorizeForm.LastAdministratorUserName);
              break;
            case 9:
              CLIA.WritePatientDataHandlingSettingsToCLIALog(this.theMainForm.theAuthorizeForm.LastControlUserName);
              break;
            case 10:
              CLIA.WriteQATabOpenToCLIALog(this.theMainForm.theAuthorizeForm.LastQAUserName);
              break;
            case 11:
              this.theMainForm.OpenFormRegisterLotAndExpireDate();
              break;
            case 5:
              // The inactive notice is sent before the form closes.
              this.theMainForm.SendCLIAIsActive(false);
              this.theMainForm.Close();
              break;
          }
          break;
        case 1068:
          // WParam 0 clears NeedUpdate, then shows the form and brings it to the front; any other
          // value hides it.
          if (m.WParam.ToInt32() == 0)
          {
            this.theMainForm.NeedUpdate = false;
            this.theMainForm.Show();
            this.theMainForm.BringToFront();
          }
          else
          {
            this.theMainForm.Hide();
          }
          break;
        case 1067:
          this.theMainForm.ViewCLIALog();
          break;
        case 1073:
          this.theMainForm.useBarcodeScanner = Convert.ToBoolean(m.WParam.ToInt32());
          break;
        case 1074:
          FormControlLevels.CliaNominalCLManualCalc = true;
          // WParam is a bit mask: bit 0 sets nominal calculation, bit 1 sets limits and bit 2 sets
          // manual nominal. For example, 5 sets the first and third flags to true and limits to
          // false.
          int num = m.WParam.ToInt32();
          FormControlLevels.CliaNominalCLCalc = (num & 1) > 0;
          FormControlLevels.CliaLimitsCalc = (num & 2) > 0;
          FormControlLevels.CliaNominalCLManualCalc = (num & 4) > 0;
          break;
        case 1075:
          // Any nonzero WParam turns the lot number check on.
          CLIA.CheckLotNumber = Convert.ToBoolean(m.WParam.ToInt32());
          break;
      }
      base.WndProc(ref m);
    }
  }

}
