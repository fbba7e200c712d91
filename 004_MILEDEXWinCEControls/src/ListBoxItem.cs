/*
 * Holds the data for one row of ListBoxOwnerDrawn. The list draws IndicatorNumber inside the row's
 * indicator and passes PatientPosition to PatientColors.GetPatientColor for its colour.
 */
namespace MILEDEX.WinCEControls
{
	/// <summary>
	/// Summary description for ListBoxItem.
	/// </summary>
	public class ListBoxItem
	{
		public ListBoxItem(int aIndicatorNumber, int aPatientPosition, string aText)
		{
			IndicatorNumber = aIndicatorNumber;
			PatientPosition = aPatientPosition;
			Text = aText;
		}

		#region IndicatorNumber
		private int _indicatorNumber = 0;
		public int IndicatorNumber
		{
			get 
			{ 
				return _indicatorNumber;
			}
			set 
			{ 
				if (_indicatorNumber != value)
				{
					_indicatorNumber = value;
				}
			}
		}
		#endregion

		#region PatientPosition
		private int _patientPosition = 0;
		public int PatientPosition
		{
			get 
			{ 
				return _patientPosition;
			}
			set 
			{ 
				_patientPosition = value;
			}
		}
		#endregion

		#region Text
		private string _text = "";
		public string Text
		{
			get 
			{ 
				return _text;
			}
			set 
			{ 
				_text = value;
			}
		}
		#endregion

		/// <summary>
		/// The owning list displays, compares and matches rows by this string, so the row's Text is
		/// what it shows and selects by.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}

	}
}
