/*
 * A vial slot that also records a date, patient name and catheter for a batch sample; the date
 * starts as today with midnight time. StepStatus toggles between loaded and empty on each call,
 * and answers a busy or unavailable slot with a question sound instead of changing it.
 */
using System;

namespace MILEDEX.WinCEControls
{
    public class BatchSample : VialStatus
    {
        private DateTime _theDateTime;
        private string _patientName;
        private string _Catheter;

        public DateTime theDateTime
        {
            set { _theDateTime = value; }
            get { return _theDateTime; }
        }
        public string PatientName
        {
            set { _patientName = value; }
            get { return _patientName; }
        }
        public string Catheter
        {
            set { _Catheter = value; }
            get { return _Catheter; }
        }

        public BatchSample()
        {
            theDateTime = System.DateTime.Today;
        }

        public void StepStatus()
        {
            // An unknown status matches no case and is left unchanged, with no sound.
            switch (Status)
            {
                case VialStatusEnum.Vial:
                // Ready counts as loaded, so stepping it gives NoVial, and the next step gives
                // Vial, not Ready.
                case VialStatusEnum.Ready:
                    Status = VialStatusEnum.NoVial;
                    break;
                case VialStatusEnum.NoVial:
                    Status = VialStatusEnum.Vial;
                    break;
                case VialStatusEnum.Analysing:
                    MILEDEX.WinCEControls.Sound.PlayQuestion();
                    break;
                case VialStatusEnum.NotAvailable:
                    MILEDEX.WinCEControls.Sound.PlayQuestion();
                    break;
            }
        }

    }
}
