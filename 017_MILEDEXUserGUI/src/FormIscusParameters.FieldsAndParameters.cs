/*
 * Moves settings between the stored IscusParameters and the controls of the settings form, in both
 * directions. PopulateFields fills the controls from IscusParameters. It prefers the remote-client
 * host, port and protocol reported by the view controller, unless told to use only the stored
 * parameters. SetIscusParameters reads the controls back, records whether the remote data or log
 * settings changed, and pushes the results to the view controller, the registry, the graph form
 * and CLIA. Scaling values for each analyte and catheter pair live in the parameterCatheter array
 * and are copied to and from the scaling boxes by PopulateScalingFields and the two
 * RememberScalingFields overloads. The load button reads a parameter XML file and then calls
 * PopulateFields again so the form shows what was loaded.
 */
using System;
using System.Collections;
using MILEDEX.Chemistry;
using MILEDEX.OSAccess;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

using MILEDEX.WinCEControls;
using System.Xml.Serialization;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Common.GUI;

namespace MILEDEX.UserGUI
{
  public partial class FormIscusParameters : FormWithTryAction, IForscusForms
  {
    /// <summary>
    /// setComboBoxItems rebuilds the catheter combo from the refreshed location list.
    /// useOnlyIscusParameters ignores the device's remote client and the device's Glucose injection
    /// count; the XML load passes true for both.
    /// </summary>
    private void PopulateFields(bool setComboBoxItems, bool useOnlyIscusParameters)
    {
      // Mutes click sounds while controls are set in code, since checking radio buttons and boxes
      // can play them; the mute is replaced by the sound check box state near the end.
      Sound.Silent = true;
      // An AnalysisOrder other than these three strings leaves all three radio buttons as they
      // were.
      if(IscusParameters.AnalysisOrder=="Normal")
        rbAnalysisOrderNormal.Checked = true;
      else if(IscusParameters.AnalysisOrder=="Time")
        rbAnalysisOrderTime.Checked = true;
      else if(IscusParameters.AnalysisOrder=="Random")
        rbAnalysisOrderRandom.Checked = true;

      checkBoxSoundAutomaticPrintOut.Checked = IscusParameters.AutomaticPrintOut;
      // An empty AM string means a 24-hour clock, where the hour combo index equals the hour;
      // otherwise a 12-hour combo is used together with the AM and PM buttons.
      if(FormInitial.theAMstring=="")
        comboBoxSoundDailyPrintTimeHour.SelectedIndex = IscusParameters.DailyPrintTime.Hours;
      else
      {
        // Hours 0 to 11 map straight to the index with AM. Hour 12 maps to index 0 with PM, and
        // hours 13 to 23 lose 12, so 15:00 shows index 3 with PM. SetIscusParameters adds the 12
        // back for PM.
        switch(IscusParameters.DailyPrintTime.Hours)
        {
          case 0: case 1: case 2: case 3: case 4: case 5: case 6:
          case 7: case 8: case 9: case 10: case 11:
            comboBoxSoundDailyPrintTimeHour.SelectedIndex = IscusParameters.DailyPrintTime.Hours;
            rbAM.Checked = true;
            break;
          case 12:
            comboBoxSoundDailyPrintTimeHour.SelectedIndex = 0;
            rbPM.Checked = true;
            break;
          default:
            comboBoxSoundDailyPrintTimeHour.SelectedIndex = IscusParameters.DailyPrintTime.Hours - 12;
            rbPM.Checked = true;
            break;
        }
      }
      // The minute combo holds five-minute steps, so 35 minutes gives index 7; minutes off a step,
      // such as 37, are rounded down to the same index by the integer division.
      comboBoxSoundDailyPrintTimeMinute.SelectedIndex = IscusParameters.DailyPrintTime.Minutes/5;

      ExportProtocolEnum protocolEnum;

      // Use settings from device instead, if it is configured
      string dataHost;
      int dataPort;

      // Reads the host, port and protocol of the remote client as currently configured on the
      // device.
      formInitial.theIViewController.GetRemoteClient(out dataHost, out dataPort, out protocolEnum);
      // A non-empty device host wins over the stored parameters unless only stored parameters are
      // wanted; data sending is then shown as on and the host panel enabled, whatever
      // SendDataToHost says.
      if (dataHost != null && dataHost.Length > 0 && !useOnlyIscusParameters)
      {
        checkBoxSendData.Checked = true;

        sipTextBoxRemoteDataHost.Text = dataHost;
        sipTextBoxRemoteDataPort.Text = dataPort.ToString();

        panelRemoteDataHost.Enabled = true;
        // Any protocol other than ASTM and MILEDEXExt is shown as XML.
        switch (protocolEnum)
        {
          case ExportProtocolEnum.ASTM:
          rbASTM.Checked = true;
          break;
          case ExportProtocolEnum.MILEDEXExt:
            rbMiledexExt.Checked = true;
            break;
          default:
            rbXML.Checked = true;
            break;
        }
      }
      else
      {
        checkBoxSendData.Checked = IscusParameters.SendDataToHost;
        sipTextBoxRemoteDataHost.Text = IscusParameters.RemoteDataHost;
        sipTextBoxRemoteDataPort.Text = IscusParameters.RemoteDataPort;
        // In this branch, a protocol outside the three listed cases leaves the radio buttons
        // unchanged.
        switch (IscusParameters.Protocol)
        {
          case ExportProtocolEnum.ASTM: rbASTM.Checked = true; break;
          case ExportProtocolEnum.MILEDEXExt: rbMiledexExt.Checked = true; break;
          case ExportProtocolEnum.XML: rbXML.Checked = true; break;
        }
        // The host panel is editable only while sending is on.
        panelRemoteDataHost.Enabled = IscusParameters.SendDataToHost;
      }
      checkBoxSendLog.Checked = IscusParameters.SendLogToHost;
      // A vial type string other than these three leaves the current vial selection as it is.
      switch(IscusParameters.MicrovialType)
      {
        case "MicroVial" : SetMicrovialType(VialTypeEnum.vtMicrovial); break;
        case "Chromacol" : SetMicrovialType(VialTypeEnum.vtPreclinicalVials_Chromacol); break;
        case "ETH"       : SetMicrovialType(VialTypeEnum.vtPreclinicalVials_ETH); break;
      }
      if( useOnlyIscusParameters == true)
      {
        udMultipleSampleInjections.Value = IscusParameters.SampleInjections;
      }
      else
      {
        // With device settings in use, the injection count comes from the Glucose analyte in the
        // view controller, not from the stored parameters.
        udMultipleSampleInjections.Value = formInitial.theIViewController.GetAnalyteAnalysisInjections("Glucose");
      }
      // The multiple-injection option counts as on only for more than one injection, and the count
      // box is shown only then.
      cbMultipleSampleInjections.Checked = (udMultipleSampleInjections.Value > 1);
      udMultipleSampleInjections.Visible = (cbMultipleSampleInjections.Checked);
      sipTextBoxRemoteLogHost.Text = IscusParameters.RemoteLogHost;
      sipTextBoxRemoteLogPort.Text = IscusParameters.RemoteLogPort;

      cbNetworkStorage.Checked = IscusParameters.UseNetworkStore;
      tbNetworkStorage.Text = IscusParameters.NetworkStore;
      // Strips leading and trailing backslashes, so a stored share of \\srv\data\ shows as
      // srv\data; SetIscusParameters puts them back before storing.
      tbNetworkStorage.Text = tbNetworkStorage.Text.Trim( "\\".ToCharArray() );

      checkBoxSound.Checked = IscusParameters.Sound;
      cbTrendReminder.Checked = IscusParameters.TrendReminder;
      cbUseSIP.Checked = IscusParameters.UseSIP;
      cbLockAnalysisPositions.Checked = IscusParameters.LockAnalysisPositions;
      cbOutsideNormalIntervalIndicator.Checked =IscusParameters. OutsideNormalIntervalIndicator;

      // BeginUpdate with EndUpdate in finally stops a redraw per added item and always turns
      // drawing back on, even if reading the locations throws.
      listBoxCatheterLocations.BeginUpdate();
      try
      {
        listBoxCatheterLocations.Items.Clear();
        foreach (string s in formInitial.GetCatheterLocationsSorted())
          listBoxCatheterLocations.Items.Add(s);
      }
      finally
      {
        listBoxCatheterLocations.EndUpdate();
      }
      // The catheter combo is built from this list box, so the combo can only be rebuilt after the
      // list has been refilled.
      if (setComboBoxItems)
        FixComboBoxCatheters(true);
      // Uses the analyte index corrected by GetAnalyteIndex and the catheter combo position.
      PopulateScalingFields(GetAnalyteIndex(), comboBoxCatheters.SelectedIndex);


      // Combo indices 0 to 4 stand for 12, 24, 48, 72 and 96 hours; any other scale falls back to
      // 24 hours at index 1. SetIscusParameters uses the same mapping in reverse.
      switch(IscusParameters.TimeScale)
      {
        case XIntervalEnum.hours12: 
            cbTimeScale.SelectedIndex = 0;
            break;
        case XIntervalEnum.hours24: 
          cbTimeScale.SelectedIndex = 1;
          break;
        case XIntervalEnum.hours48: 
          cbTimeScale.SelectedIndex = 2;
          break;
        case XIntervalEnum.hours72: 
          cbTimeScale.SelectedIndex = 3;
          break;
        case XIntervalEnum.hours96: 
          cbTimeScale.SelectedIndex = 4;
          break;
        default:
          cbTimeScale.SelectedIndex = 1;
          break;
      }

      // Ends the silence set at the start, now following the sound check box.
      Sound.Silent = !checkBoxSound.Checked;
      ClickFile = IscusParameters.ClickFile;
      // Only menupop.wav selects the pop sound; an empty name, menusel.wav or any other name
      // selects the menu-select sound.
      switch (ClickFile)
      {
        case "":
        case "menusel.wav":
        default:
          radioButtonSoundMenuSelSound.Checked = true;
          radioButtonSoundMenuPopSound.Checked = false;
          break;
        case "menupop.wav":
          radioButtonSoundMenuSelSound.Checked = false;
          radioButtonSoundMenuPopSound.Checked = true;
          break;
      }

      cbRunAtReagentChange.Checked      = IscusParameters.AutoControlRunAtReagentChange;
      cbRunAfterCalibration.Checked      = IscusParameters.AutoControlRunAfterCalibration;
      // Shown in whole hours with days folded in; minutes and seconds are dropped, so 1 day 2
      // hours 30 minutes shows 26. SetIscusParameters splits the count back into days and hours.
      udHours.Value                     = IscusParameters.AutoControlRunRegularlyInterval.Days*24 + IscusParameters.AutoControlRunRegularlyInterval.Hours;
      // The calibration interval is also shown in whole hours, days included. For example, 1 day
      // 3 hours shows as 27.
      udCalibrationinterval.Value = IscusParameters.CalibrationInterval.Days*24 + IscusParameters.CalibrationInterval.Hours;

      cbUseVialID.Checked = IscusParameters.UseVialID;

      // Shows the first address that the DNS lookup returns for this host name; with several
      // addresses, the order of AddressList decides which one.
      labelIP.Text = "ISCUS IP = " + System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString();
    }

    /// <summary>
    /// Copies one analyte and catheter entry of parameterCatheter into the scaling boxes. Negative
    /// indices, or indices past the array bounds, leave the boxes as they are. When the
    /// all-catheters item is selected, SetCommonValues fills the boxes instead.
    /// </summary>
    private void PopulateScalingFields(int analyteIndex, int catheterIndex)
    {
      if (analyteIndex < 0) return;
      if (catheterIndex < 0) return;

      // The analyte index is bounded by parameterAnalyte's length and then used on the first
      // dimension of parameterCatheter.
      if (analyteIndex < parameterAnalyte.GetLength(0))
      {
        // The all-catheters item is recognized by its localized text, the same string
        // FixComboBoxCatheters appends as the last item.
        if (comboBoxCatheters.SelectedItem.ToString()==formInitial.LocRM.GetString("stringAllCatheters"))
        {
          SetCommonValues();
          return;
        }
        if (catheterIndex < parameterCatheter.GetLength(1))
        {
          checkBoxUseNormalInterval.Checked = parameterCatheter[analyteIndex, catheterIndex].UseNormalInterval;
          sipNumericBoxNormalIntervalMax.Text = parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMax.ToString();
          sipNumericBoxNormalIntervalMin.Text = parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMin.ToString();
          sipNumericBoxYMax.Text = parameterCatheter[analyteIndex, catheterIndex].YScaleMax.ToString();
          sipNumericBoxYMin.Text = parameterCatheter[analyteIndex, catheterIndex].YScaleMin.ToString();
        }
      }
    }

    /// <summary>
    /// Writes the scaling boxes back into one analyte and catheter entry. The check box is always
    /// stored, but each numeric box only when its value is valid, so an invalid entry keeps the
    /// previous number. Out-of-range indices skip everything, including the dirty flag.
    /// </summary>
    private void RememberScalingFields(int analyteIndex, int catheterIndex)
    {
      if (analyteIndex < parameterAnalyte.GetLength(0) && catheterIndex < parameterCatheter.GetLength(1))
      {
        parameterCatheter[analyteIndex, catheterIndex].UseNormalInterval = checkBoxUseNormalInterval.Checked;
        if (sipNumericBoxNormalIntervalMax.ValueIsValid)
          parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMax = sipNumericBoxNormalIntervalMax.Value;
        if (sipNumericBoxNormalIntervalMin.ValueIsValid)
          parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMin = sipNumericBoxNormalIntervalMin.Value;
        if (sipNumericBoxYMax.ValueIsValid)
          parameterCatheter[analyteIndex, catheterIndex].YScaleMax = sipNumericBoxYMax.Value;
        if (sipNumericBoxYMin.ValueIsValid)
          parameterCatheter[analyteIndex, catheterIndex].YScaleMin = sipNumericBoxYMin.Value;
        isReturnDirty = true;
      }
    }

    /// <summary>
    /// Applies the scaling boxes to every catheter column of one analyte. It is used when the
    /// all-catheters item is selected or the same-Y button is pressed. Invalid boxes leave the old
    /// values in each column.
    /// </summary>
    private void RememberScalingFields(int analyteIndex)
    {
      if (analyteIndex < parameterAnalyte.GetLength(0) )
      {
        for (int i = 0; i < parameterCatheter.GetLength(1); i++)
        {
          parameterCatheter[analyteIndex, i].UseNormalInterval = checkBoxUseNormalInterval.Checked;
          if (sipNumericBoxNormalIntervalMax.ValueIsValid)
            parameterCatheter[analyteIndex, i].NormalIntervalMax = sipNumericBoxNormalIntervalMax.Value;
          if (sipNumericBoxNormalIntervalMin.ValueIsValid)
            parameterCatheter[analyteIndex, i].NormalIntervalMin = sipNumericBoxNormalIntervalMin.Value;
          if (sipNumericBoxYMax.ValueIsValid)
            parameterCatheter[analyteIndex, i].YScaleMax = sipNumericBoxYMax.Value;
          if (sipNumericBoxYMin.ValueIsValid)
            parameterCatheter[analyteIndex, i].YScaleMin = sipNumericBoxYMin.Value;
          isReturnDirty = true;
        }
      }
    }

    /// <summary>
    /// Writes the network store flag as a DWORD and the path as a string under
    /// HKEY_LOCAL_MACHINE\Ident, then calls OS_Access.SaveRegistry after both writes.
    /// </summary>
    private void SetNetworkStoreInRegistry(bool useNetworkStore, string networkStore)
    {
      Registry.SetValue("HKEY_LOCAL_MACHINE\\Ident", "UseNetworkStore", useNetworkStore, RegistryValueKind.DWord);
      Registry.SetValue("HKEY_LOCAL_MACHINE\\Ident", "NetworkStore", networkStore, RegistryValueKind.String);
      OS_Access.SaveRegistry();
    }

    /// <summary>
    /// Reads every control back into IscusParameters and applies the side effects: analysis order
    /// and media root on the view controller, registry store path, graph time scale, display units
    /// and CLIA units. RemoteHostChanged and RemoteLogChanged are set by comparing the old stored
    /// values with the controls before they are overwritten.
    /// </summary>
    private void SetIscusParameters()
    {
      MILEDEX.ViewLibrary.DataClasses.AnalysisOrder ao;
      // Normal is used when neither random nor time order is checked.
      if(rbAnalysisOrderRandom.Checked)
      {
        ao = new MILEDEX.ViewLibrary.DataClasses.AnalysisOrder_Randomized();
        IscusParameters.AnalysisOrder = "Random";
      }
      else if(rbAnalysisOrderTime.Checked)
      {
        ao = new MILEDEX.ViewLibrary.DataClasses.AnalysisOrder_Chronological();
        IscusParameters.AnalysisOrder = "Time";
      }
      else
      {
        ao = new MILEDEX.ViewLibrary.DataClasses.AnalysisOrder_Normal();
        IscusParameters.AnalysisOrder = "Normal";
      }
      
      // The order object goes to the view controller at once; the matching string is what
      // IscusParameters keeps.
      formInitial.theIViewController.SetAnalysisOrder(ao);

      // Saves the scaling boxes into parameterCatheter first, so edits not yet stored are in the
      // array when it is handed to IscusParameters below.
      RememberScalingFieldsOnFocus(this, new EventArgs());

      switch(cbTimeScale.SelectedIndex)
      {
        case 0: 
          IscusParameters.TimeScale = XIntervalEnum.hours12;
          break;
        case 1: 
          IscusParameters.TimeScale = XIntervalEnum.hours24;
          break;
        case 2: 
          IscusParameters.TimeScale = XIntervalEnum.hours48;
          break;
        case 3: 
          IscusParameters.TimeScale = XIntervalEnum.hours72;
          break;
        case 4: 
          IscusParameters.TimeScale = XIntervalEnum.hours96;
          break;
        default:
          IscusParameters.TimeScale = XIntervalEnum.hours24;
          break;
      }

      // The graph form may not exist yet, so the scale is passed to it only when it does.
      if (formInitial != null && formInitial.formGraphs != null)
      {
        formInitial.formGraphs.SetTimeScale(IscusParameters.TimeScale);
      }

      IscusParameters.AutomaticPrintOut = checkBoxSoundAutomaticPrintOut.Checked;
      // The print time is rebuilt only when both hour and minute are selected; otherwise the
      // previous time stays.
      if(comboBoxSoundDailyPrintTimeHour.SelectedIndex >= 0 && comboBoxSoundDailyPrintTimeMinute.SelectedIndex >= 0)
      {
        IscusParameters.DailyPrintTime = TimeSpan.FromTicks(0);
        // In 24-hour mode the hour is parsed from the item text. In 12-hour mode the index is
        // used, plus 12 for PM, so index 3 with PM gives 15 hours and index 0 with PM gives 12.
        if(FormInitial.theAMstring=="")
          IscusParameters.DailyPrintTime = IscusParameters.DailyPrintTime.Add(TimeSpan.FromHours(int.Parse(comboBoxSoundDailyPrintTimeHour.SelectedItem.ToString())));
        else
        {
          if(rbAM.Checked)
            IscusParameters.DailyPrintTime = IscusParameters.DailyPrintTime.Add(TimeSpan.FromHours(comboBoxSoundDailyPrintTimeHour.SelectedIndex));
          else
            IscusParameters.DailyPrintTime = IscusParameters.DailyPrintTime.Add(TimeSpan.FromHours(comboBoxSoundDailyPrintTimeHour.SelectedIndex + 12));
        }
        // Minutes are parsed from the minute item's text and added to the hours, for example 15
        // hours plus 35 gives 15:35.
        IscusParameters.DailyPrintTime = IscusParameters.DailyPrintTime.Add(TimeSpan.FromMinutes(int.Parse(comboBoxSoundDailyPrintTimeMinute.SelectedItem.ToString())));
      }

      // Worked out before the new values are stored, because the comparison needs the old ones.
      RemoteHostChanged = 
        (IscusParameters.SendDataToHost != checkBoxSendData.Checked) ||
        (IscusParameters.RemoteDataHost != sipTextBoxRemoteDataHost.Text) ||
        (IscusParameters.RemoteDataPort != sipTextBoxRemoteDataPort.Text);
      IscusParameters.SendDataToHost = checkBoxSendData.Checked;
      IscusParameters.RemoteDataHost = sipTextBoxRemoteDataHost.Text;
      IscusParameters.RemoteDataPort = sipTextBoxRemoteDataPort.Text;
      // With none of the three buttons checked, Protocol keeps its previous value.
      if (rbMiledexExt.Checked) IscusParameters.Protocol = ExportProtocolEnum.MILEDEXExt;
      else if (rbASTM.Checked) IscusParameters.Protocol = ExportProtocolEnum.ASTM;
      else if (rbXML.Checked) IscusParameters.Protocol = ExportProtocolEnum.XML;
      // Fills this form's remoteClient, port and eProt fields with the client's current settings;
      // only the protocol is compared below.
      formInitial.theIViewController.GetRemoteClient(out this.remoteClient, out this.port, out this.eProt);
      // Another protocol than the client's alone also makes the client start again with it.
      RemoteHostChanged = RemoteHostChanged || (IscusParameters.Protocol != this.eProt);

      // Same comparison for the log host, again made before the stored values are replaced.
      RemoteLogChanged = 
        (IscusParameters.SendLogToHost != checkBoxSendLog.Checked) ||
        (IscusParameters.RemoteLogHost != sipTextBoxRemoteLogHost.Text) ||
        (IscusParameters.RemoteLogPort != sipTextBoxRemoteLogPort.Text);
      IscusParameters.SendLogToHost = checkBoxSendLog.Checked;
      IscusParameters.RemoteLogHost = sipTextBoxRemoteLogHost.Text;
      IscusParameters.RemoteLogPort = sipTextBoxRemoteLogPort.Text;

      IscusParameters.MicrovialType          = MicrovialType();
      // Cassette code use is taken from the cassette code form, not from a control here.
      IscusParameters.UseCassetteCode        = formInitial.formCassetteCode.UseCassetteCode;

      IscusParameters.UseNetworkStore        = cbNetworkStorage.Checked;
      tbNetworkStorage.Text = tbNetworkStorage.Text.Trim( "\\".ToCharArray() );
      // Wraps the trimmed text as a UNC share, so srv\data becomes \\srv\data\.
      IscusParameters.NetworkStore = "\\\\" + tbNetworkStorage.Text + "\\";

      // Additionally, set the paths to the store in the registry even if it was not changed.
      // This will ensure that login of another user will use the same store path.
      if (IscusParameters.UseNetworkStore)
      {
        // When network storage is off, the removable media root and registry path are set to empty
        // strings.
        formInitial.theIViewController.SetRemovableMediaRoot(IscusParameters.NetworkStore);
        SetNetworkStoreInRegistry(true, IscusParameters.NetworkStore);
      }
      else
      {
        formInitial.theIViewController.SetRemovableMediaRoot("");
        SetNetworkStoreInRegistry(false, "");
      }

      IscusParameters.Sound                  = checkBoxSound.Checked;
      IscusParameters.TrendReminder          = cbTrendReminder.Checked;

      IscusParameters.UseSIP                 = cbUseSIP.Checked;
      IscusParameters.LockAnalysisPositions  = cbLockAnalysisPositions.Checked; 
      IscusParameters.OutsideNormalIntervalIndicator =cbOutsideNormalIntervalIndicator.Checked;

      // Hands the form's working arrays to IscusParameters.
      IscusParameters.parameterCatheter = parameterCatheter;
      IscusParameters.parameterAnalyte = parameterAnalyte;

      // Taken from Sound.ClickFile rather than the ClickFile value loaded in PopulateFields.
      IscusParameters.ClickFile              = Sound.ClickFile;

      // Set units in iView.
      // Set connected analyte units using CLIA. This also forces iView to reload the analytes for graphing.
      List<string> listAnalyte = new List<string>();
      List<string> listUnit = new List<string>();
      List<double> listConvert = new List<double>();
      Analyte myAnalyte;
      string code;
      string unit;
      double conv = 1;
      // comboBoxAnalytes may leave analytes out, so each unit is found by storage name.
      for (int i = 0; i < comboBoxAnalytes.Items.Count; i++)
      {
        // FindAnalyte maps the storage name to a parameterAnalyte index, so the combo position
        // itself is never used as the index.
        code = ((AnalyteListItem)comboBoxAnalytes.Items[i]).StorageName;
        unit = parameterAnalyte[IscusParameters.FindAnalyte(code)].Unit;
        // reload is false here because the series are reloaded once after the loop.
        SetDisplayUnitForAnalyte(code, unit, false);
        listAnalyte.Add(code);
        listUnit.Add(unit);

        // A code that GetAnalyteFromCode does not know gets factor 1; others get the factor from
        // storage unit to presentation unit.
        myAnalyte = Analyte.GetAnalyteFromCode(code);
        if( null == myAnalyte )
          conv = 1;
        else
          conv = Unit.Convert(myAnalyte.StorageUnit, myAnalyte.PresentationUnit, myAnalyte);

        listConvert.Add(conv);

      }
      // The three lists are parallel: entry i of each belongs to the same analyte.
      CLIA.SetUnits(listAnalyte, listUnit, listConvert);

      // Force iView to reload analytes before an analysis is stored.
      formInitial.theIViewController.ReloadSeriesFromDB();
      formInitial.theIViewController.ReloadEventSeriesFromDB();

      IscusParameters.UseVialID                        = cbUseVialID.Checked;
      // Splits the hour count into days and hours, so 27 gives 1 day 3 hours, the reverse of the
      // display in PopulateFields.
      IscusParameters.AutoControlRunRegularlyInterval  = new TimeSpan((int)udHours.Value/24, (int)udHours.Value%24, 0, 0);
      IscusParameters.AutoControlRunAtReagentChange    = cbRunAtReagentChange.Checked;
      IscusParameters.AutoControlRunAfterCalibration    = cbRunAfterCalibration.Checked;
      IscusParameters.CalibrationInterval              = TimeSpan.FromHours((double)udCalibrationinterval.Value);
    }

    /// <summary>
    /// Acts only when the static CLIA state is Yes and the code is exactly Glucose. mg/dL selects
    /// that unit and any other text selects mmol/L. A SET_CLIA_UNITS event is then sent.
    /// </summary>
    public static void UpdateGlucoseUnitForCLIA(string analyteCode, string newUnit)
    {
      if ((FormInitial.CLIAIsActiveStatic == CLIAIsActive.Yes) &&
          analyteCode.Equals("Glucose"))
      {
        switch (newUnit)
        {
          case "mg/dL":
            CLIA.GlucoseUnit = GlucoseUnitEnum.mg_dL;
            break;
          default:
            CLIA.GlucoseUnit = GlucoseUnitEnum.GLU_UNIT_MMOLL;
            break;
        }
        CLIA.SendISCUSflexEvent(ActionIDEnum.SET_CLIA_UNITS);
      }
    }

    /// <summary>
    /// Passes reload through to the view controller. SetIscusParameters passes false and reloads
    /// once afterwards, while SetScaling passes true for a single change.
    /// </summary>
    private void SetDisplayUnitForAnalyte(string analyteCode, string newUnit, bool reload)
    {
      formInitial.theIViewController.SetDisplayUnitForAnalyte(analyteCode, newUnit, reload);
      // Checks the instance CLIA state here; UpdateGlucoseUnitForCLIA then checks the static state
      // as well.
      if (formInitial.CLIAIsActive == CLIAIsActive.Yes)
      {
        // Set glucose unit for CLIA
        UpdateGlucoseUnitForCLIA(analyteCode, newUnit);
      }
    }

    /// <summary>
    /// Loads a parameter set from XML. Default reagent positions are read first, except in CLIA
    /// usage. Then the parameters come from the language sub-folder chosen by the radio buttons, or
    /// straight from the data source when the language panel is hidden. step records progress for
    /// the error message.
    /// </summary>
    private void coloredButtonLoadSettings_Click(object sender, EventArgs e)
    {
      string step="";
      XMLSource xmlSource = formInitial.GetDataSource(PATIENT_DATA_DEVICE);
      string storagePath = FormInitial.GetStoragePathRoot(xmlSource);
      if(formInitial.theIViewController.GetUsageFilter() != UsageFilter.CLIA) // Not allowed in ISCUSflex versions
      {
          // Tries the storage path first and falls back to the NAND Store folder; if both fail,
          // the failure is ignored.
          try
          {
            DefaultReagentPositions.ReadXML(storagePath); // Load default reagent pos.
          }
          catch
          {
            try
            {
              DefaultReagentPositions.ReadXML("\\NAND Store\\"); // Load default reagent pos.
            }
            catch
            {
            }
          }
      }

      Cursor.Current = Cursors.WaitCursor;
      try
      {
        step = " Before ReadXML";
        bool catheterAdded;
        if (panelLanguages.Visible)
        {
          if(radioButtonDEAT.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir+"\\DE-AT",xmlSource);
          else if(radioButtonDELU.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir+"\\DE-LU",xmlSource);
          else if (radioButtonSV.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\SV", xmlSource);
          else if(radioButtonDE.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir+"\\DE",xmlSource);
          else if (radioButtonDK.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\DK", xmlSource);
          else if (radioButtonIT.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\IT", xmlSource);
          else if (radioButtonFR.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\FR", xmlSource);
          else if (radioButtonNL.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\NL", xmlSource);
          else if (radioButtonES.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\ES", xmlSource);
          else
            catheterAdded = false;
          // EN is not part of the chain above; when it is checked the chain yields false and this
          // read sets the result.
          if(radioButtonEN.Checked)
            catheterAdded = IscusParameters.ReadXML(this.selectedSubDir + "\\EN", xmlSource);
        }
        else
          catheterAdded = IscusParameters.ReadXML(xmlSource);

        // Only sets the flag; a load that adds no catheter leaves an earlier true in place.
        if (catheterAdded)
          this.catheterAddedOrDeleted = true;

        this.isReturnDirty = true;
        step = "After ReadXML";
        this.parameterCatheter = IscusParameters.parameterCatheter;
        step = "After parameterCatheter";
        // Rebuilds the combo boxes and shows only the loaded values, ignoring the device's remote
        // client and injection count.
        PopulateFields(true, true);
      }
      catch
      {
        // Any exception in the load is reduced to a message naming the last step reached.
        MessageBox.Show(string.Format("Error at {0}", step));
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    private void checkBoxSendLog_CheckStateChanged(object sender, EventArgs e)
    {
      // The log host panel is shown only while logging is on, and focus moves to the host box with
      // its text selected for editing.
      panelRemoteLogHost.Visible = checkBoxSendLog.Checked;
      if (checkBoxSendLog.Checked)
      {
        sipTextBoxRemoteLogHost.Focus();
        sipTextBoxRemoteLogHost.SelectAll();
      }
      this.isReturnDirty = true;
    }

    private void checkBoxSound_CheckStateChanged(object sender, EventArgs e)
    {
      // Muting takes effect at once, not only when settings are saved.
      Sound.Silent = !checkBoxSound.Checked;
      transparentPanelSoundChoices.Enabled = checkBoxSound.Checked;
      this.isReturnDirty = true;
    }

    public void FixComboBoxCatheters()
    {
      FixComboBoxCatheters(false);
    }

    /// <summary>
    /// Rebuilds the catheter combo from the location list box, sorted with the default string
    /// order, and appends the all-catheters item last. The previous selection is restored by
    /// position, not by name, when the new list is long enough; an earlier -1 clears the selection.
    /// </summary>
    public void FixComboBoxCatheters(bool fixCombos)
    {
      comboBoxCatheters.BeginUpdate();
      int selectedIndex = comboBoxCatheters.SelectedIndex;
      try
      {
        comboBoxCatheters.Items.Clear();

        // Sort items so the normal items come first and the cassettes are sorted by their cid.
        // This gives the end user better chance to remember which index is which cassette.
        System.Collections.ArrayList sortedItems = new System.Collections.ArrayList();
        // Fill ArrayList with the items
        foreach( string item in listBoxCatheterLocations.Items ) sortedItems.Add( item );
        // Sort ArrayList
        sortedItems.Sort();

        // Add sorted items in combobox
        foreach( string item in sortedItems ) comboBoxCatheters.Items.Add( item );

        // The all-catheters entry is always the last item; GetCommonValue relies on this by
        // stopping at Count - 1.
        comboBoxCatheters.Items.Add( formInitial.LocRM.GetString 
          ("stringAllCatheters") );
        // fixCombos also rebuilds the patient form's combos.
        if (fixCombos)
          formInitial.formPatient.FixCombos();
      }
      finally
      {
        comboBoxCatheters.EndUpdate();
        if (comboBoxCatheters.Items.Count > selectedIndex)
          comboBoxCatheters.SelectedIndex = selectedIndex;
      }
    }

    public void DeleteComboBoxCatheter(string s)
    {
    }
  }
}
