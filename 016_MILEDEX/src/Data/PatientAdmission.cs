using System;

namespace MILEDEX.Data
{
	/// <summary>
	/// One admission of a patient (a row of the Admission table). It is closed once it has an end
	/// date.
	/// </summary>
	public class PatientAdmission
	{
		/// <summary>
		/// Whether the MD data of the admission has been reduced.
		/// </summary>
		public enum DataReductionState
		{
			Unknown,
			Off,
			On
		}

		public int IdentityDB;
		public Guid UniqueID;
		public string PatientID = "";
		public DateTime AdmissionDate;
		public DateTime AdmissionEndDate = DateTime.MinValue;
		public string CreatedByMachine = "";
		public string Note = "";
		public DataReductionState DataReduction = DataReductionState.Unknown;

		public bool Closed
		{
			get { return AdmissionEndDate != DateTime.MinValue; }
		}
	}
}
