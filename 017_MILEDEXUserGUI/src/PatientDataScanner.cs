/*
 * Collects patient admission data from XML files under a directory tree, grouped per patient.
 * StartScanForAdmissionData clears earlier results and queues a Scanner on the thread pool. The
 * Scanner walks the tree depth-first and asks the view controller to parse each XML file. Every
 * hit goes to Scan_AdmissionDataFound, which, under a lock on AdmissionDataGroups, adds it to the
 * matching patient's group or creates a new group. Both public events are raised on that pool
 * thread. Stopping only flags the running Scanner and clears the list.
 */
using System;
using System.Collections;
using System.Threading;
using System.IO;

using MILEDEX.Common;
using MILEDEX.Data;
using MILEDEX.UserGUI;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;

namespace MILEDEX.UserGUI
{
	public class AdmissionDataGroup
	{
		/// <summary>
		/// Parallel to thePatientAdmissionPaths: entry i here was found in directory entry i there,
		/// and the two are always appended together.
		/// </summary>
		public ArrayList thePatientAdmissions = new ArrayList();

		public ArrayList thePatientAdmissionPaths = new ArrayList();

		public AdmissionDataGroup(PatientAdmission aPatientAdmission, string path)
		{
			thePatientAdmissions.Add(aPatientAdmission);
			thePatientAdmissionPaths.Add(path);
		}

		public override string ToString()
		{
			// The constructor stores one admission, so index 0 exists. The text is that
			// admission's date followed by its UniqueID in parentheses.
			PatientAdmission admission = thePatientAdmissions[0] as PatientAdmission;
			return String.Format("{1} ({0})", admission.UniqueID.ToString(), admission.AdmissionDate);
		}

		/// <summary>
		/// This is the comparer-class made for sorting PatientAdmission by end date.
		/// </summary>
		public class internalComparerDate : IComparer
		{
			#region IComparer Members

			/// <summary>
			/// Sorts PatientAdmission items, not groups, by AdmissionEndDate with the earliest
			/// first. An item of any other type makes the cast null and throws.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				return (x as PatientAdmission).AdmissionEndDate.CompareTo((y as PatientAdmission).AdmissionEndDate);
			}

			#endregion

		}
	}

	public class PatientAdmissionGroup: AdmissionDataGroup
	{
		/// <summary>
		/// Static, so this one setting decides the text of every group.
		/// </summary>
		public static ListboxItemFormat lbFormat = ListboxItemFormat.IDNameDate;

		public Patient thePatient;

		/// <summary>
		/// Cleared as soon as any admission in the group is not Closed, either by the constructor
		/// or by Scan_AdmissionDataFound; nothing here sets it back to true.
		/// </summary>
		public bool Final = true;

		/// <summary>
		/// Not set in this file. ToString and the date comparer read it, so until it is set it
		/// holds DateTime.MinValue.
		/// </summary>
		public DateTime EndDateTime = DateTime.MinValue;

		public PatientAdmissionGroup(PatientAdmission aPatientAdmission, Patient aPatient, string subPath): base(aPatientAdmission, subPath)
		{
			thePatient = aPatient;
			if (aPatientAdmission.Closed == false)
				Final = false;
		}

		public override string ToString()
		{
			return ToString(PatientAdmissionGroup.lbFormat);
		}

		private string ToString(ListboxItemFormat lbif)
		{
			// Seven placeholders fit all three layouts. For IDNameDate with ID P1 and names A B,
			// the text is "P1 | A B | date", or "(P1 | A B | date)" when the group is not final.
			// NameIDDate puts a bare "|" before the ID.
			string f = "{0}{1}{2}{3}{4}{5}{6}";
			if (!Final)
				f = "(" + f + ")";
			if (thePatientAdmissions.Count > 0)
			{
				switch(lbif)
				{
					case ListboxItemFormat.DateIDName:
						return String.Format(f, EndDateTime.ToShortDateString(), " | ", thePatient.PatientID,  " | ", thePatient.FirstName, " ", thePatient.LastName);
					case ListboxItemFormat.NameIDDate:
						return String.Format(f, thePatient.FirstName, " ", thePatient.LastName, "|", thePatient.PatientID, " | ", EndDateTime.ToShortDateString());
					case ListboxItemFormat.IDNameDate:
					default:
						return String.Format(f, thePatient.PatientID, " | ", thePatient.FirstName, " ", thePatient.LastName, " | ", EndDateTime.ToShortDateString());
				}
			}
			else
			{
				return "Unable to display patient data";
			}
		}

		/// <summary>
		/// This is the comparer-class made for sorting PatientAdmissionGroup by date.
		/// </summary>
		public new class internalComparerDate : IComparer
		{
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				// The arguments are reversed, so the latest EndDateTime sorts first.
				return (y as PatientAdmissionGroup).EndDateTime.CompareTo((x as PatientAdmissionGroup).EndDateTime);
			}

			#endregion

		}

		/// <summary>
		/// This is the comparer-class made for sorting PatientAdmissionGroup by lastname.
		/// </summary>
		public new class internalComparerName : IComparer
		{
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				return (x as PatientAdmissionGroup).thePatient.LastName.CompareTo((y as PatientAdmissionGroup).thePatient.LastName);
			}

			#endregion

		}

		/// <summary>
		/// This is the comparer-class made for sorting PatientAdmissionGroup by patientID.
		/// </summary>
		public new class internalComparerID : IComparer
		{
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				return (x as PatientAdmissionGroup).thePatient.PatientID.CompareTo((y as PatientAdmissionGroup).thePatient.PatientID);
			}

			#endregion

		}
	}

	public class PatientDataScanner
	{
		/// <summary>
		/// Carries the directory the file was found in, not the file's own path.
		/// </summary>
		private delegate void InnerAdmissionDataFoundDelegate(PatientAdmission adm, Patient pat, string path);
		
		/// <summary>
		/// newItem is true when a new group was added, and false when the admission joined an
		/// existing patient's group.
		/// </summary>
		public delegate void AdmissionDataFoundDelegate(bool newItem);
		public delegate void ScanCompleteDelegate(bool noException);

		public event AdmissionDataFoundDelegate OnAdmissionDataFound = null;		
		public event ScanCompleteDelegate OnScanComplete = null;

		public ArrayList AdmissionDataGroups = new ArrayList();

		class Scanner
		{
			private IViewController theIViewController;

			private string theDataPath;

			/// <summary>
			/// Set by Abort from another thread and polled by DoScan and Run. Once it is set, no
			/// further hits or completion are reported.
			/// </summary>
			private bool _aborted;

			private InnerAdmissionDataFoundDelegate _onInnerAdmissionDataFound;
			public ScanCompleteDelegate _onScanComplete;

			public Scanner(string aDataPath, IViewController anIViewController, InnerAdmissionDataFoundDelegate onInnerAdmissionDataFound, ScanCompleteDelegate onScanComplete)
			{
				theIViewController = anIViewController;
				theDataPath = aDataPath;
				_onInnerAdmissionDataFound = onInnerAdmissionDataFound;
				_onScanComplete = onScanComplete;
			}

			/// <summary>
			/// Files in a directory are reported before its subdirectories are visited. A missing
			/// directory is skipped, and one that cannot be listed is treated as empty.
			/// </summary>
			private void DoScan(string aPath)
			{
				PatientAdmission adm;
				Patient pat;

				if (!Directory.Exists(aPath))
					return;

				string[] xmlFiles;
				try
				{
					xmlFiles = Directory.GetFiles(aPath, "*.xml");
				}
				catch (Exception e)
				{
					xmlFiles = new string[0];
				}

				foreach (string f in xmlFiles)
				{
					if (_aborted)
						return;
					if (theIViewController.ScanForAdmissionData(f, out adm, out pat))
					{
						// Checked again after parsing, because Abort may arrive while the file is
						// being parsed.
						if (_aborted)
							return;
						_onInnerAdmissionDataFound(adm, pat, aPath);
					}
				}

				string[] subDir;
				try
				{
					subDir = Directory.GetDirectories(Path.Combine(theDataPath, aPath));
				}
				catch (Exception e)
				{
					subDir = new string[0];
				}

				foreach (string p in subDir)
				{
					DoScan(p);
				}

			}

			/// <summary>
			/// Completion is reported even after an exception, with noException false, but not
			/// after Abort. Listing failures are absorbed inside DoScan and do not count as
			/// exceptions.
			/// </summary>
			public void Run(object o)
			{
				bool noException = true;
				try
				{
					DoScan(theDataPath);
				}
				catch
				{
					noException = false;
				}
				finally
				{
					if (!_aborted)
						_onScanComplete(noException);
				}		
			}

			public void Abort()
			{
				_aborted = true;
			}

		}

		private Scanner theScanner = null;


		private void Scan_AdmissionDataFound(PatientAdmission adm, Patient pat, string path)
		{
			bool admissionExist = false;
			// The scan thread adds to this list while StopScanForAdmissionData clears it. Both use
			// the same monitor.
			Monitor.Enter(AdmissionDataGroups);	//To avoid corrupt AdmissionDataGroups
			if (pat != null)
			{
				foreach (AdmissionDataGroup a in AdmissionDataGroups)
				{
					if (!(a is PatientAdmissionGroup))
						continue;
					PatientAdmissionGroup group = a as PatientAdmissionGroup;
					// Patient.Equals decides whether two admissions share a group. A second
					// admission for the same patient joins the first one's group, and the event
					// reports newItem as false.
					if (group.thePatient.Equals(pat))
					{
						admissionExist = true;
						group.thePatientAdmissions.Add(adm);
						group.thePatientAdmissionPaths.Add(path);
						if (!adm.Closed) group.Final = false;
						break;
					}
				}
				if (!admissionExist)
				{
					AdmissionDataGroups.Add(new PatientAdmissionGroup(adm, pat, path));
				}
			}
			else
			{//Admission data does not belong to a patient?!
				// Admissions without a patient each get their own plain group and always count as
				// new.
				AdmissionDataGroups.Add(new AdmissionDataGroup(adm, path));
			}
			Monitor.Exit(AdmissionDataGroups);
			// Raised after the lock is released, on the scanning thread.
			if (OnAdmissionDataFound != null)
				OnAdmissionDataFound(!admissionExist);
		}


		private void Scan_ScanComplete(bool noException)
		{
			if (OnScanComplete != null)
				OnScanComplete(noException);
		}
		
		public void StopScanForAdmissionData()
		{

			// The old Scanner is only flagged, not waited for.
			if (theScanner!=null)
			{
				theScanner.Abort();
				theScanner = null;
			}

			lock (AdmissionDataGroups)
			{
				AdmissionDataGroups.Clear();
			}
		}

		public void StartScanForAdmissionData(string path, IViewController theIViewController)
		{
			StopScanForAdmissionData();
			theScanner = new Scanner(path, theIViewController, new InnerAdmissionDataFoundDelegate(Scan_AdmissionDataFound), new ScanCompleteDelegate(Scan_ScanComplete));
			ThreadPool.QueueUserWorkItem(theScanner.Run);
		}

	}
}
