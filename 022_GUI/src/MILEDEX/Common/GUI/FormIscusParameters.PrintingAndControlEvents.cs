/*
 * Handles the parameter form's control events: scaling fields for the selected analyte and
 * catheter, unit changes, validation of the Y-scale and normal-interval number boxes, sound, vial
 * and dirty-state toggles, and printing of all scaling settings. Scaling values live in
 * IscusParameters.parameterCatheter, with one row per analyte and one column per catheter. The
 * catheter combo lists those columns and then an All Catheters entry last. Most handlers only set
 * isReturnDirty, which the Return button reads to decide whether to save. The number-box LostFocus
 * handlers first repair the pair's ordering, then call SetAttributeForSipNumericBox, which colours
 * both boxes by StopClose's verdict.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using MILEDEX.WinCEControls;
using MILEDEX.Printer.XE_50;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Common.GUI.Enums;

namespace MILEDEX.Common.GUI
{
	public partial class FormIscusParameters : WinCEControls.FormWithTryAction
	{
		/// <summary>
		/// Inserted into the add, delete and in-use catheter messages through string.Format; it
		/// starts as an empty string.
		/// </summary>
		public static string CatheterString = "";

		/// <summary>
		/// Selects which of the four per-catheter values GetCommonValue compares across catheters.
		/// </summary>
		private enum SipNumBox {YMax, YMin, NormalIntervalMax, NormalIntervalMin}

		/// <summary>
		/// Refreshes the scaling boxes for the current analyte and catheter with Sound.Silent
		/// forced on, then restores the previous flag, so a caller that had already silenced sound
		/// stays silenced. Every refresh also marks the form dirty.
		/// </summary>
		private void PopulateScalingFieldsOnFocus(object sender, EventArgs e)
		{
			bool silent = Sound.Silent;
			Sound.Silent = true;
			PopulateScalingFields(GetAnalyteIndex(), comboBoxCatheters.SelectedIndex);
			isReturnDirty = true;
			Sound.Silent = silent;     
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
		}

		/// <summary>
		/// Returns the value as text only when every catheter of the analyte agrees, otherwise an
		/// empty string so the box shows no single value. Example: YScaleMax 10, 10, 12 gives "",
		/// while 10, 10, 10 gives "10". FindAnalyte returning -1 makes the array access throw, and
		/// the catch also returns "".
		/// </summary>
		private string GetCommonValue(SipNumBox sipNumBox, string analyte)
		{
			double returnValue = 0.0;
			try //idx=-1 might occur
			{
				// Find an analyte-catheter combo box without the value 
				int analyteIdx = IscusParameters.FindAnalyte(analyte);
				switch(sipNumBox)
				{
					case SipNumBox.YMax:
						returnValue =               IscusParameters.parameterCatheter[analyteIdx, 0].YScaleMax;
						// The loop stops at Count-1 because the last combo item is the All
						// Catheters entry, not a catheter column.
						for(int i=1; i<comboBoxCatheters.Items.Count-1; i++)
							if(returnValue != IscusParameters.parameterCatheter[analyteIdx, i].YScaleMax)
								return "";
						break;
					case SipNumBox.YMin:
						returnValue =               IscusParameters.parameterCatheter[analyteIdx, 0].YScaleMin;
						for(int i=1; i<comboBoxCatheters.Items.Count-1; i++)
							if(returnValue != IscusParameters.parameterCatheter[analyteIdx, i].YScaleMin)
								return "";
						break;
					case SipNumBox.NormalIntervalMax:
						returnValue =               IscusParameters.parameterCatheter[analyteIdx, 0].NormalIntervalMax;
						for(int i=1; i<comboBoxCatheters.Items.Count-1; i++)
							if(returnValue != IscusParameters.parameterCatheter[analyteIdx, i].NormalIntervalMax)
								return "";
						break;
					case SipNumBox.NormalIntervalMin:
						returnValue =               IscusParameters.parameterCatheter[analyteIdx, 0].NormalIntervalMin;
						for(int i=1; i<comboBoxCatheters.Items.Count-1; i++)
							if(returnValue != IscusParameters.parameterCatheter[analyteIdx, i].NormalIntervalMin)
								return "";
						break;
				}

				return returnValue.ToString();
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Runs the same scan as GetCommonValue over UseNormalInterval. Mixed flags give
		/// Indeterminate, and so does any exception from a missing analyte; otherwise the shared
		/// flag becomes Checked or Unchecked.
		/// </summary>
		private CheckState GetCommonCheckState(string analyte)
		{
			try //idx=-1 might occur
			{
				// Find an analyte-catheter combo box without the check state
				bool value;
				int analyteIdx = IscusParameters.FindAnalyte(analyte);
				value =               IscusParameters.parameterCatheter[analyteIdx, 0].UseNormalInterval;
				for(int i=1; i<comboBoxCatheters.Items.Count-1; i++)
					if(value != IscusParameters.parameterCatheter[analyteIdx, i].UseNormalInterval)
						return CheckState.Indeterminate;

				if(value == true)
					return CheckState.Checked;
				else
					return CheckState.Unchecked;
			}
			catch
			{
				return CheckState.Indeterminate;
			}
		}
		/// <summary>
		/// Acts only when the All Catheters entry is selected, matched by its localized text. Each
		/// box then shows the common value or stays blank, and the check box may become
		/// indeterminate.
		/// </summary>
		private void SetCommonValues()
		{
			//"All Catheters" selected
			if(comboBoxCatheters.SelectedIndex > -1 && comboBoxCatheters.SelectedItem.ToString() == theCommonGui.GetString("stringAllCatheters"))
			{
				if(comboBoxAnalytes.SelectedIndex > -1)
				{
					// Load SIPValues with analyte-catheter combo box values!!!
					sipNumericBoxYMax.Text              = GetCommonValue(SipNumBox.YMax,              (comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName);
					sipNumericBoxYMin.Text              = GetCommonValue(SipNumBox.YMin,              (comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName);
					sipNumericBoxNormalIntervalMax.Text = GetCommonValue(SipNumBox.NormalIntervalMax, (comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName);
					sipNumericBoxNormalIntervalMin.Text = GetCommonValue(SipNumBox.NormalIntervalMin, (comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName);
					checkBoxUseNormalInterval.CheckState= GetCommonCheckState((comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName);
				}
			}
		}

			/// <summary>
			/// Hides both unit labels for LPRatio and LGRatio and shows the analyte's current unit
			/// for all others, then refreshes the scaling fields. The global Sound.Silent flag is
			/// saved and restored around the whole update.
			/// </summary>
			private void comboBoxAnalytes_SelectedIndexChanged(object sender, EventArgs e)
			{
			bool silent = Sound.Silent;
			Sound.Silent = true;
			int analyte = GetAnalyteIndex();
			if(analyte > -1)
			{
				if((comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName == "LPRatio")
				{
					labelYMaxUnit.Visible = false;
					labelYMinUnit.Visible = false;
				}
				else if ((comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName == "LGRatio")
				{
					labelYMaxUnit.Visible = false;
					labelYMinUnit.Visible = false;
				}
				else
				{
					labelYMaxUnit.Visible = true;
					labelYMinUnit.Visible = true;
					labelYMaxUnit.Text = parameterAnalyte[analyte].Unit;
					labelYMinUnit.Text = parameterAnalyte[analyte].Unit;
				}
			}

			PopulateScalingFieldsOnFocus(sender, e);
			Sound.Silent = silent;
			}

			/// <summary>
			/// Builds the text lines for the backup files: a title, the date and time, then for
			/// each analyte its catheters with the Y scale as min/max and the normal interval as
			/// min-max or the not-used string. Row i of parameterCatheter is paired with
			/// parameterAnalyte[i].
			/// </summary>
			private ArrayList printParameters()
			{
			ArrayList theArrayList = new ArrayList();

			theArrayList.Add(theCommonGui.GetString("stringIscus"));
			theArrayList.Add(DateTime.Now.ToShortDateString() + " " +  DateTime.Now.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat));
			theArrayList.Add("");
			
			string analyte = "";
			for(int i=0; i<parameterCatheter.GetLength(0); i++)
			{
				analyte = theCommonGui.GetString("str"+IscusParameters.parameterAnalyte[i].Name);
				// Analytes whose localized name is UREA in upper case are left out of the listing.
				if(analyte.ToUpper() != "UREA")
				{
					theArrayList.Add(theCommonGui.GetString("stringAnalyte") + ": " + analyte + " (" + IscusParameters.parameterAnalyte[i].Unit + ")");
					for(int j=0; j<parameterCatheter.GetLength(1); j++)
					{
						theArrayList.Add(" " + theCommonGui.GetString("stringCatheter") + ": " + parameterCatheter[i,j].Name);
						theArrayList.Add("  " + theCommonGui.GetString("stringYScale")     + ": " + parameterCatheter[i,j].YScaleMin.ToString() + "/" + parameterCatheter[i,j].YScaleMax.ToString());
                        if (IscusParameters.parameterCatheter[i, j].UseNormalInterval)
                        {
                            theArrayList.Add("  " + theCommonGui.GetString("stringNormalInterval") + ": " + parameterCatheter[i, j].NormalIntervalMin.ToString() + "-" + parameterCatheter[i, j].NormalIntervalMax.ToString());
                        }
                        else
                        {
                            theArrayList.Add("  " + theCommonGui.GetString("stringNormalInterval") + ": " + theCommonGui.GetString("strNotUsed"));
                        }
					}
					theArrayList.Add("");
				}
			}
			return theArrayList;
		}
		private void coloredButtonPrint_Click(object sender, EventArgs e)
		{
			//Security (Exception could still be in slider controls)
			if(StopClose(null, false)) return; // There is still a non-validated value!

			// The same line list feeds both backup files. Each medium is written only if its root
			// folder exists, and any I/O failure is swallowed so that printing still goes ahead.
			ArrayList theArrayList = printParameters();

			#region write parameters to SDMEM\BACKUP for later printing...
			try
			{
				if(Directory.Exists("\\SDMEM\\"))
				{
					// It could be that the directory does not exist yet
					FormStatusBar.GetUniqueInstance().SetExternalMedia(ExternalMedia.SDCardSave);
					if(!Directory.Exists("\\SDMEM\\BACKUP\\"))
						Directory.CreateDirectory("\\SDMEM\\BACKUP\\");
					// Passing false overwrites any earlier IscusParameters.txt instead of
					// appending to it.
					StreamWriter sw = new StreamWriter("\\SDMEM\\BACKUP\\IscusParameters.txt", false);
					try
					{
						foreach(string s in theArrayList)
							sw.WriteLine(s);
					}
					finally
					{
						// The inner try around Close keeps a close error from replacing an
						// exception thrown by the write loop.
						try{ sw.Close(); } catch{}
					}
				}
			}
			catch {}
			#endregion

			#region write parameters to harddisk\BACKUP for later printing...
			try
			{
				if(Directory.Exists("\\Hard Disk\\"))
				{
					// It could be that the directory does not exist yet
					FormStatusBar.GetUniqueInstance().SetExternalMedia(ExternalMedia.USBMemorySave);
					if(!Directory.Exists("\\Hard Disk\\BACKUP\\"))
						Directory.CreateDirectory("\\Hard Disk\\BACKUP\\");
					StreamWriter sw = new StreamWriter("\\Hard Disk\\BACKUP\\IscusParameters.txt", false);
					try
					{
						foreach(string s in theArrayList)
							sw.WriteLine(s);
					}
					finally
					{
						try{ sw.Close(); } catch{}
					}
				}
			}
			catch {}
			finally
			{
				// Clears the media indicator set by either block; this is the only finally that
				// does it, so it also runs after the SD write.
				FormStatusBar.GetUniqueInstance().SetExternalMedia();
			}
			#endregion write parameters to harddisk\BACKUP for later printing...

			#region Print table with parameters
			string analyte = "";
			try
			{
				// Unlike the saved text, the printout adds a time-scale line from cbTimeScale. Any
				// printer exception is shown in a dialog, and the rest of the printout is
				// abandoned.
				Printer.Query(false);
				Printer.SelectFont(PrintCommands.FontSize.Points10);
				Printer.PrintLine(theCommonGui.GetString("stringIscus"));
				Printer.PrintLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat));
				Printer.PrintLine(theCommonGui.GetString("stringTimeScale") + ": " + cbTimeScale.SelectedItem.ToString());
				Printer.PrintLine("");
				for(int i=0; i<parameterCatheter.GetLength(0); i++)
				{
					analyte = theCommonGui.GetString("str"+IscusParameters.parameterAnalyte[i].Name);
					if(analyte.ToUpper() != "UREA")
					{
						Printer.PrintLine(theCommonGui.GetString("stringAnalyte") + ": " + analyte + " (" + IscusParameters.parameterAnalyte[i].Unit + ")");
						for(int j=0; j<parameterCatheter.GetLength(1); j++)
						{
							Printer.PrintLine(" " + theCommonGui.GetString("stringCatheter") + ": " + parameterCatheter[i,j].Name);
							Printer.PrintLine("  " + theCommonGui.GetString("stringYScale")     + ": " + parameterCatheter[i,j].YScaleMin.ToString() + "/" + parameterCatheter[i,j].YScaleMax.ToString());
                            if (IscusParameters.parameterCatheter[i, j].UseNormalInterval)
                            {
                                Printer.PrintLine("  " + theCommonGui.GetString("stringNormalInterval") + ": " + parameterCatheter[i, j].NormalIntervalMin.ToString() + "-" + parameterCatheter[i, j].NormalIntervalMax.ToString());
                            }
                            else
                            {
                                Printer.PrintLine("  " + theCommonGui.GetString("stringNormalInterval") + ": " + theCommonGui.GetString("strNotUsed"));
                            }
						}
						Printer.PrintLine("");
					}
				}
				Printer.FeedPrintOut();
			}
			catch(Exception ex)
			{
				FormYesNo.ShowDialog(ex.Message);
 			}
			#endregion
		}
		private void coloredButtonPrintAll_Click(object sender, EventArgs e)
		{
		}

		private void SetDirtyOnEvent(object sender, EventArgs e)
		{
			isReturnDirty = true;
		}
		/// <summary>
		/// Rescales the four stored limits of every catheter of one analyte by the factor between
		/// the old and new unit, then refreshes the boxes. Example: factor 2 turns YScaleMax 10
		/// into 20 and an interval of 4-6 into 8-12.
		/// </summary>
		private void UnitChangeSettings(int analyte, string oldUnit, string newUnit)
		{
			double convFactor = 1.0;
			for(int catheter=0; catheter<parameterCatheter.GetLength(1); catheter++)
			{
				convFactor = theIViewController.GetConversionFactor(oldUnit, newUnit, parameterAnalyte[analyte].Name);
				parameterCatheter[analyte, catheter].NormalIntervalMax *= convFactor;
				parameterCatheter[analyte, catheter].NormalIntervalMin *= convFactor;
				parameterCatheter[analyte, catheter].YScaleMax         *= convFactor;
				parameterCatheter[analyte, catheter].YScaleMin         *= convFactor;
			} 
			PopulateScalingFields(GetAnalyteIndex(), comboBoxCatheters.SelectedIndex);
		}

		/// <summary>
		/// Applies a unit picked for the analyte selected in the list box. Picking the same unit
		/// again changes no values, but the form is still marked dirty.
		/// </summary>
		private void comboBoxSoundUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list box may leave some analytes out, so the analyte is found by storage name.
			int listIndex = listBoxAnalytes.SelectedIndex;
			int analyte = listIndex >= 0 ? IscusParameters.FindAnalyte((listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName) : -1;
			if(analyte >=0 && analyte < parameterAnalyte.GetLength(0) && comboBoxSoundUnit.SelectedIndex >=0)
			{
				listBoxAnalytes.Silent = true;
				if(parameterAnalyte[analyte].Unit != comboBoxSoundUnit.SelectedItem.ToString())
				{
					string oldUnit = parameterAnalyte[analyte].Unit;
					parameterAnalyte[analyte].Unit = comboBoxSoundUnit.SelectedItem.ToString();
					UnitChangeSettings(analyte, oldUnit, parameterAnalyte[analyte].Unit);
					// Update list box
					AnalyteListItem newItem = new AnalyteListItem((listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName, (listBoxAnalytes.SelectedItem as AnalyteListItem).ToStringName, parameterAnalyte[analyte].Unit);
					// The list item is replaced rather than edited so that the list shows the new
					// unit, and the selection is put back at the same index.
					listBoxAnalytes.Items.RemoveAt(listIndex);
					listBoxAnalytes.Items.Insert(listIndex, newItem);
					listBoxAnalytes.SelectedIndex = listIndex;
					listBoxAnalytes.Refresh();
					// The scaling-tab unit labels follow only when the scaling tab's analyte is
					// the one whose unit changed.
					if((comboBoxAnalytes.SelectedItem as AnalyteListItem).StorageName == (listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName)
					{
						labelYMaxUnit.Text = parameterAnalyte[analyte].Unit;
						labelYMinUnit.Text = parameterAnalyte[analyte].Unit;
					}
				}
				isReturnDirty = true;
				listBoxAnalytes.Silent = false;
			}
			// Cleared on every call; listBoxAnalytes_SelectedIndexChanged sets it before changing
			// this combo's selection.
			comboBoxSoundUnit.Silent = false;
		}

		/// <summary>
		/// With a valid analyte and catheter selected, stores the scaling values currently shown
		/// through RememberScalingFields.
		/// </summary>
		private void coloredButtonSameY_Click(object sender, EventArgs e)
		{
			int analyte  = GetAnalyteIndex();
			int catheter = comboBoxCatheters.SelectedIndex;
			if(analyte >= 0 && catheter >= 0)
			{
				RememberScalingFields(analyte);
			}
		}

		/// <summary>
		/// On a tab change, validates whichever scaling box still has focus together with its
		/// partner; if several report focus, the last check wins. If StopClose still finds an
		/// invalid value, tab 0 is reselected; otherwise focus moves to the tab control.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			Sound.PlayClick();
			// One of the numbers could change => validate it...
			SIPNumericBox snb  = null;
			SIPNumericBox snb2 = null;
			if(sipNumericBoxNormalIntervalMax.Focused)
			{snb = sipNumericBoxNormalIntervalMax; snb2 = sipNumericBoxNormalIntervalMin;}
			if(sipNumericBoxNormalIntervalMin.Focused)
			{snb = sipNumericBoxNormalIntervalMin; snb2 = sipNumericBoxNormalIntervalMax;}
			if(sipNumericBoxYMax.Focused)
			{snb = sipNumericBoxYMax;              snb2 = sipNumericBoxYMin;}
			if(sipNumericBoxYMin.Focused)
			{snb = sipNumericBoxYMin;              snb2 = sipNumericBoxYMax;}
			SetAttributeForSipNumericBox(snb,snb2);
			// Security (Exception could still be in slider controls)
			if(StopClose(null, false))
			{
				// There is still a non-validated value!
				// This could be if the other component does not match!!
				if(tabControl1.SelectedIndex != 0)
				{
					// Back to tab 0
					tabControl1.SelectedIndex = 0;
					return;
				}
			}
			else
				tabControl1.Focus();
		}

		#region SetRemoteDataHost
		private void coloredButtonSetRemoteDataHost_Click(object sender, EventArgs e)
		{
		}
		private void FormIscusParameters_GotFocus(object sender, EventArgs e)
		{
		}
		#endregion SetRemoteDataHost

		/// <summary>
		/// Shows the unit combo only for non-ratio analytes and selects the item's unit. IndexOf
		/// gives -1 when the unit is not in the list, which leaves nothing selected.
		/// </summary>
		private void listBoxAnalytes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(listBoxAnalytes.SelectedIndex >= 0)
			{
				comboBoxSoundUnit.Visible = ((listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName != "LPRatio") && 
					((listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName != "LGRatio");
				comboBoxSoundUnit.Silent = true;
				comboBoxSoundUnit.SelectedIndex = comboBoxSoundUnit.Items.IndexOf((listBoxAnalytes.SelectedItem as AnalyteListItem).Unit);
			}
		}

		/// <summary>
		/// Choosing this click sound plays it at once as a preview and marks the form dirty; the
		/// matching unchecked event does nothing.
		/// </summary>
		private void radioButtonSoundMenuSelSound_CheckedChanged(object sender, EventArgs e)
		{
			if(radioButtonSoundMenuSelSound.Checked)
			{
				Sound.ClickFile = "menusel.wav";
				Sound.PlayClick();
				isReturnDirty = true;
			}
		}

		/// <summary>
		/// Same as the menu-select button, using the other sound file.
		/// </summary>
		private void radioButtonSoundMenuPopSound_CheckedChanged(object sender, EventArgs e)
		{
			if(radioButtonSoundMenuPopSound.Checked)
			{
				Sound.ClickFile = "menupop.wav";
				Sound.PlayClick();
				isReturnDirty = true;
			}
		}

		/// <summary>
		/// Clicking the form background moves focus to the Return button, so a focused number box
		/// receives its LostFocus handling.
		/// </summary>
		private void FormIscusParameters_MouseDown(object sender, MouseEventArgs e)
		{
			coloredButtonReturn.Focus();
		}

		/// <summary>
		/// Keeps the tab order in step with the check box. With the interval on, YMax leads to the
		/// interval max box, which then gets focus; otherwise YMax leads to YMin, and YMax gets
		/// focus.
		/// </summary>
		private void checkBoxUseNormalInterval_Click(object sender, EventArgs e)
		{
			if(checkBoxUseNormalInterval.Checked == true)
			{
				sipNumericBoxYMax.NextControl = sipNumericBoxNormalIntervalMax;
				sipNumericBoxNormalIntervalMax.Focus();
				sipNumericBoxNormalIntervalMax.SelectAll();
			}
			else
			{
				sipNumericBoxYMax.NextControl = sipNumericBoxYMin;
				sipNumericBoxYMax.Focus();
				sipNumericBoxYMax.SelectAll();
			}
		}

		#region SipNumericBoxTreatment (copied from ShiftParameterForm)
		private void sipNumericBoxYMin_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancels validation while min is not strictly below max, so min 5 with max 5 is
			// rejected.
			e.Cancel = sipNumericBoxYMin.Value >= sipNumericBoxYMax.Value;
		}
		private void sipNumericBoxYMax_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Applies the same rule from the max box, so whichever box loses focus is held until
			// the pair is ordered.
			e.Cancel = sipNumericBoxYMin.Value >= sipNumericBoxYMax.Value;
		}
		/// <summary>
		/// Paints both boxes yellow and returns focus to snb when StopClose reports a problem, and
		/// paints them white otherwise. Null arguments do nothing.
		/// </summary>
		private void SetAttributeForSipNumericBox(MILEDEX.WinCEControls.SIPNumericBox snb,MILEDEX.WinCEControls.SIPNumericBox snb2)
		{
			if(snb == null || snb2 == null)
				return;

			// Guards against reentry, since snb.Focus() can fire the LostFocus handlers that call
			// this method again.
			if(settingAttribute)
				return;
			else
				settingAttribute = true;

			if(StopClose(snb,true))
			{
				snb.BackColor  = System.Drawing.Color.Yellow;
				snb2.BackColor = System.Drawing.Color.Yellow;
				snb.Focus();
				snb.SelectAll();
				WinCEControls.Sound.PlayClick();
			}
			else
			{
				snb.BackColor = System.Drawing.Color.White;
				snb2.BackColor = System.Drawing.Color.White;
			}

			settingAttribute = false;
		}

		/// <summary>
		/// Example: max 0 with min 3 sets min to 0, and because max is still not above it, max
		/// becomes 1. Max 8 with min 9 only sets min to 0.
		/// </summary>
		private void FixYScale()
		{
			// Fix mistakes during sliding up
			if(sipNumericBoxYMax.Value <= sipNumericBoxYMin.Value)
			{
				sipNumericBoxYMin.Value = 0;
				if(sipNumericBoxYMax.Value <= sipNumericBoxYMin.Value)
					sipNumericBoxYMax.Value = 1;
			}
		}
		private void sipNumericBoxYMin_LostFocus(object sender, EventArgs e)
		{
			FixYScale();
			SetAttributeForSipNumericBox(sipNumericBoxYMin,sipNumericBoxYMax);
		}

		private void sipNumericBoxYMax_LostFocus(object sender, EventArgs e)
		{
			FixYScale();
			SetAttributeForSipNumericBox(sipNumericBoxYMax,sipNumericBoxYMin);
		}
		/// <summary>
		/// Pulls min down to max when the two cross, so min 7 with max 4 becomes 4-4. Equal values
		/// are allowed here, unlike on the Y scale.
		/// </summary>
		private void FixIntervalMaxMin()
		{
			if(sipNumericBoxNormalIntervalMin.Value > sipNumericBoxNormalIntervalMax.Value)
				sipNumericBoxNormalIntervalMin.Value = sipNumericBoxNormalIntervalMax.Value;
		}
		private void sipNumericBoxNormalIntervalMax_LostFocus(object sender, EventArgs e)
		{
			FixIntervalMaxMin();
			SetAttributeForSipNumericBox(sipNumericBoxNormalIntervalMax,sipNumericBoxNormalIntervalMin);
		}
		private void sipNumericBoxNormalIntervalMin_LostFocus(object sender, EventArgs e)
		{
			FixIntervalMaxMin();
			SetAttributeForSipNumericBox(sipNumericBoxNormalIntervalMin,sipNumericBoxNormalIntervalMax);
		}
		#endregion SipNumericBoxTreatment (copied from ShiftParameterForm)

		/// <summary>
		/// Looks for per-language settings under the chosen application folder on the patient-data
		/// medium. With no selection, it hides the language panel and disables loading.
		/// </summary>
		private void comboBoxApplications_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(comboBoxApplications.SelectedIndex > -1)
			{
				XMLSource dataSource;
				dataSource = CommonGui.GetDataSource(PATIENT_DATA_DEVICE);

				ShowHidePanelLanguages(dataSource, "IscusApplicationsSettings" + "\\" + comboBoxApplications.SelectedItem.ToString());
			}
			else
			{
				panelLanguages.Visible = false;
				coloredButtonLoadSettings.Enabled = false;
			}
		}

		/// <summary>
		/// Each vial button marks the form dirty and applies its vial type, which SetMicrovialType
		/// also passes to the view controller at once.
		/// </summary>
		private void viMicrovial_MyClick(object sender, EventArgs e)
		{
			isReturnDirty = true;
			SetMicrovialType(VialTypeEnum.vtMicrovial);
		}

		private void viPreclinical_MyClick(object sender, EventArgs e)
		{
			isReturnDirty = true;
			SetMicrovialType(VialTypeEnum.vtPreclinicalVials_Chromacol);
		}

        private void cbRunRegularly_CheckStateChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// A visible count means multiple injections, so it is raised to at least 2. Hiding it
        /// resets the count to a single injection.
        /// </summary>
        private void cbMultipleSampleInjections_CheckStateChanged(object sender, EventArgs e)
        {
            udMultipleSampleInjections.Visible = cbMultipleSampleInjections.Checked;
            if (udMultipleSampleInjections.Visible && udMultipleSampleInjections.Value < 2)
                udMultipleSampleInjections.Value = 2;
            if (!udMultipleSampleInjections.Visible)
                udMultipleSampleInjections.Value = 1;
        }

        private void btnRunAutoControlNow_Click(object sender, EventArgs e)
        {
            this.theIViewController.RunAutoControlsNow();
        }

        private void cbTrendReminder_CheckStateChanged(object sender, EventArgs e)
        {
            // Marks dirty when the box differs from the stored value. Toggling it back keeps
            // dirtiness set by other controls.
            isReturnDirty = isReturnDirty || (cbTrendReminder.Checked != IscusParameters.TrendReminder);
        }

		private void viETH_MyClick(object sender, EventArgs e)
		{
			isReturnDirty = true;
			SetMicrovialType(VialTypeEnum.vtPreclinicalVials_ETH);
		}

        private void cbLogErrors_CheckStateChanged(object sender, EventArgs e)
        {
            isReturnDirty = true;
        }

        private void cbLogInfo_CheckStateChanged(object sender, EventArgs e)
        {
            isReturnDirty = true;
        }


        /// <summary>
        /// Follows the same rule as the trend reminder box: the form becomes dirty only when the
        /// box differs from the stored flag.
        /// </summary>
        private void cbOutsideNormalIntervalIndicator_CheckStateChanged(object sender, EventArgs e)
        {
            isReturnDirty = isReturnDirty || (cbOutsideNormalIntervalIndicator.Checked != IscusParameters.OutsideNormalIntervalIndicator);
        }

        private void cbTimeScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Combo index 0 to 4 must match hours12 to hours96 in order. This handler only
            // sets dirty and never clears it.
            switch (IscusParameters.TimeScale)
            {
                case XIntervalEnum.hours12: 
                    if (cbTimeScale.SelectedIndex != 0)
                        isReturnDirty = true;
                    break;
                case XIntervalEnum.hours24:
                    if (cbTimeScale.SelectedIndex != 1)
                        isReturnDirty = true;
                    break;
                case XIntervalEnum.hours48:
                    if (cbTimeScale.SelectedIndex != 2)
                        isReturnDirty = true;
                    break;
                case XIntervalEnum.hours72:
                    if (cbTimeScale.SelectedIndex != 3)
                        isReturnDirty = true;
                    break;
                case XIntervalEnum.hours96:
                    if (cbTimeScale.SelectedIndex != 4)
                        isReturnDirty = true;
                    break;
                // A stored time scale not listed above leaves the dirty flag unchanged.
                default:
                    break;
            }
        }
	}
}
