/*
 * Single concrete vial detector for this program, fixed at 16 vials and 8 bottles and tied to the
 * main form.
 */
using System.Windows.Forms;
using System.IO.Ports;
using IscusTest;

namespace IscusTest
{
	internal class VialDetector_FORSCUS : VialDetector_FORSCUS_Custom
	{	
		//constructor
		private VialDetector_FORSCUS(Form1 aForm)
		{
			VialCount = VIAL_COUNT;
			BottleCount = BOTTLE_COUNT;
			VialDetector.theForm = aForm;
		}
		~VialDetector_FORSCUS()
		{
			CloseSerialPort();
		}
		static private VialDetector_FORSCUS uniqueInstance = null;
		/// <summary>
		/// The form argument is used only on the first call, which creates the instance.
		/// </summary>
		static internal VialDetector_FORSCUS GetUniqueInstance(Form1 aForm) 
		{
			if(uniqueInstance == null) {				
				uniqueInstance = new VialDetector_FORSCUS(aForm);
			}
			return uniqueInstance;
		}
	}
}
