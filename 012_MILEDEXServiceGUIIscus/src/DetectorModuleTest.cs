/*
 * Keeps an on/off flag for a detector module test and forwards each change to the view controller
 * together with the public Visible value.
 */
namespace MILEDEX.ServiceGUI_Iscus
{
    public class DetectorModuleTest
    {
        /// <summary>
        /// The view controller
        /// </summary>
        private MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;
        public DetectorModuleTest(MILEDEX.ViewLibrary.Interfaces.IViewController aIViewController)
        {
            theIViewController = aIViewController;
        }
        private bool _active;
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
                // Visible is read at the moment Active is set, so a caller must set Visible first;
                // changing Visible alone does not notify the controller.
                theIViewController.LedAmplificationTest(Visible, _active);
            }
        }
        public bool Visible;
    }
}
