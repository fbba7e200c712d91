#pragma warning disable 1591
using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;

namespace MILEDEX.SeriesBase
{
#region Patient id.

	/// <summary>
	/// Identifies a patient either by a string id or by an admission Guid. Only one of the two is
	/// set by each constructor.
	/// </summary>
	public class PatientIdentifier
	{
		public PatientIdentifier(String aPatientID)
		{patientID = aPatientID;}
		public PatientIdentifier(Guid anAdmissionGuid)
		{admissionGuid = new Guid(anAdmissionGuid.ToByteArray());}

		/// <summary>
		/// When the other identifier has a non-empty string id, the string ids are compared.
		/// Otherwise the Guids are compared, so two Guid-based identifiers with equal Guids are
		/// equal. A bare Guid or String argument is compared against the matching field directly.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is PatientIdentifier)
			{
				if(!String.IsNullOrEmpty(((PatientIdentifier) obj).patientID))
					return ((PatientIdentifier) obj).patientID.Equals(patientID);
				else
					return ((PatientIdentifier) obj).admissionGuid.Equals(admissionGuid);
			}
			if(obj is Guid)
				return ((Guid)obj).Equals(admissionGuid);
			else if (obj is String)
				return ((String) obj).Equals(patientID);
			return false;
		}
		/// <summary>
		/// Hashes the string id when it is non-empty, otherwise the admission Guid, matching the
		/// fields that Equals compares.
		/// </summary>
		public override int GetHashCode()
		{return !String.IsNullOrEmpty(patientID) ? patientID.GetHashCode() : admissionGuid.GetHashCode();}
		/// <summary>
		/// Keeps whichever form is set: the string id when it is non-empty, otherwise the admission
		/// Guid.
		/// </summary>
		public PatientIdentifier Clone()
		{
			if(!String.IsNullOrEmpty(patientID))
			{return new PatientIdentifier(patientID);}
			else
			{return new PatientIdentifier(admissionGuid);}
		}

		private String patientID;
		private Guid   admissionGuid;
	}

#endregion

	/// <summary>
	/// Base class for sample series.
	/// Contains mutex lock for thread safety, Clone(), setting and getting patient id.
	/// Do not create instance of this class.
	/// </summary>
	public abstract class AbstractSeries : ICloneable
	{
	#region Public Methods

		/// <summary>
		/// Every BeginLock must be paired with EndLock on the same thread. ReleaseMutex throws if
		/// the calling thread does not own the mutex.
		/// </summary>
		public void BeginLock()
		{mut.WaitOne();}
		public void EndLock()
		{mut.ReleaseMutex();}
		public PatientIdentifier thePatientIdentifier
		{
			get { return _patientIdentifier; }
			set { _patientIdentifier = value;}
		}
		public void SetPatientIdentifier(String aPatientId)
		{_patientIdentifier = new PatientIdentifier(aPatientId);}
		public void SetPatientIdentifier(Guid admissionUniqueID)
		{_patientIdentifier = new PatientIdentifier(admissionUniqueID);}
		protected virtual void DoSort()
		{}
		public void Sort()
		{DoSort();}
		/// <summary>
		/// The clone shares the same Mutex instance, because MemberwiseClone copies the reference.
		/// Locking the clone therefore also blocks the original.
		/// </summary>
		public object Clone()
		{return DoClone();}

		public bool Calculated;

	#endregion
		
	#region Protected members

		protected Mutex mut = new Mutex();

	#endregion

	#region Private members

		protected PatientIdentifier _patientIdentifier;

		abstract protected Object DoClone();

	#endregion

        protected AbstractSeries()
        { }
	}

	/// <summary>
	/// A regular sample series.
	/// </summary>
	public class Series : AbstractSeries
	{
	#region Public methods
		public ArrayList theXYPoints = new ArrayList();
		public string AnalyteCode;
		public string CatheterLocation;

		public string DisplayUnit
		{
			get {return _DisplayUnit;}
			set 
			{
				// The unit can be set freely only while it is empty. After that, only the same
				// value may be assigned again.
				if(_DisplayUnit.Length==0) 
				{_DisplayUnit = value;}
				else 
				{
					if(_DisplayUnit.Equals(value) == false)
						throw new ApplicationException("Not allowed. Use UpdateDisplayUnit instead");
				}
			}
		}
		private String _DisplayUnit = "";

		/// <summary>
		/// Multiplies every concentration by the factor, so calling this twice converts twice. For
		/// example, 5.0 with a factor of 18 becomes 90.0. Only XYPointMD points carry their own
		/// unit label.
		/// </summary>
		public void UpdateDisplayUnit(String newUnit, double conversionFactor)
		{
			foreach(XYPoint point in theXYPoints)
			{
				if(point is XYPointMD)
				(point as XYPointMD).theUnit = newUnit;
				point.Concentration *= conversionFactor;
			}
			_DisplayUnit = newUnit;
		}

		private class internalComparer : IComparer
		{
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				// Orders points by time. Ties between two XYPointMD points are ordered by attempt
				// number.
				int res = ((x as XYPoint).Time.Ticks).CompareTo((y as XYPoint).Time.Ticks);
				if(res == 0 && x is XYPointMD && y is XYPointMD)
				{
					// AttemptNo is uint, so the subtraction wraps when x has the lower attempt
					// number. For example, 1 - 2 becomes 4294967295u, and the int cast then gives
					// -1.
					res = (int) ((x as XYPointMD).AttemptNo - (y as XYPointMD).AttemptNo);
				}
				return res;
			}
			#endregion
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Sorting uses class internalComparer
		/// </summary>
		protected override void DoSort()
		{
			theXYPoints.Sort(new internalComparer() as IComparer);
		}
		/// <summary>
		/// The clone gets its own point list and patient identifier.
		/// The list is a shallow copy, so the XYPoints themselves are
		/// shared between instances.
		/// </summary>
		protected override object DoClone()
		{
			Series newInstance = this.MemberwiseClone() as Series;
			newInstance.theXYPoints = theXYPoints.Clone() as ArrayList;
			// Leaves the identifier null if no patient identifier has been set.
			newInstance._patientIdentifier = _patientIdentifier == null ? null : _patientIdentifier.Clone();
			return newInstance;
		}
		#endregion
	}

	/// <summary>
	/// A series of event points.
	/// </summary>
    public class EventSeries : AbstractSeries
    {
        #region Public methods
        
        public ArrayList theEventPoints = new ArrayList();

        private class internalComparer : IComparer
        {
            #region IComparer Members

            int System.Collections.IComparer.Compare(object x, object y)
            {
                return (x as AbstractPoint).Time.Ticks.CompareTo((y as AbstractPoint).Time.Ticks);
            }

            #endregion
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sorting uses class internalComparer
        /// </summary>
        protected override void DoSort()
        {
            theEventPoints.Sort(new internalComparer() as IComparer);
        }
        /// <summary>
        /// The clone gets its own point list and patient identifier.
        /// The list is a shallow copy, so the EventPoints themselves are
        /// shared between instances.
        /// </summary>
        protected override object DoClone()
        {
            EventSeries newInstance = this.MemberwiseClone() as EventSeries;
            newInstance.theEventPoints = theEventPoints.Clone() as ArrayList;
            // Leaves the identifier null if no patient identifier has been set.
            newInstance._patientIdentifier = _patientIdentifier == null ? null : _patientIdentifier.Clone();
            return newInstance;
        }
        #endregion
    }

	public static class MyCultureInfo
    {
        public static String ShortTimeFormat = "HH:mm";

        /// <summary>
        /// Builds a time format from the UI culture's long time pattern with the seconds part
        /// removed. For example, "HH:mm:ss" becomes "HH:mm". A pattern without separator+"ss" after
        /// its first character is used unchanged.
        /// </summary>
        public static void SetShortTimeFormat()
        {
            DateTimeFormatInfo dtfi = CultureInfo.CurrentUICulture.DateTimeFormat;
            String temp = dtfi.LongTimePattern;
            Int32 indxOfSec = temp.IndexOf(dtfi.TimeSeparator + "ss");
            // Removes 3 characters, which assumes the time separator is exactly one character
            // long.
            if (indxOfSec > 0) temp = temp.Remove(indxOfSec, 3);
            ShortTimeFormat = temp;
        }
	}

}
