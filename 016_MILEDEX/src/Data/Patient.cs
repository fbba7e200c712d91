using System;

namespace MILEDEX.Data
{
	/// <summary>
	/// A patient as stored in the Patient table. Final is true when every admission of the
	/// patient is closed.
	/// </summary>
	public class Patient
	{
		public string PatientID = "";
		public string FirstName = "";
		public string LastName = "";
		public bool Final = false;

		public Patient()
		{
		}

		public Patient(string patientID)
		{
			PatientID = patientID;
		}

		public Patient(string patientID, string firstName, string lastName)
		{
			PatientID = patientID;
			FirstName = firstName;
			LastName = lastName;
		}

		public override string ToString()
		{
			return PatientID;
		}

		/// <summary>
		/// The id followed by the name, e.g. "12345 Anna Berg".
		/// </summary>
		public string ToStringDetailed()
		{
			return string.Format("{0} {1} {2}", PatientID, FirstName, LastName).Trim();
		}
	}

	/// <summary>
	/// A patient as the user GUI holds it in a patient position, with the admission note.
	/// </summary>
	public class PatientDetailed : Patient
	{
		public string Note = "";
		public bool ThisIsANewPatient = false;
	}
}
