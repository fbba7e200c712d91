/*
 * Hosts a borderless tab strip at the top of the screen and, on each tab change, shows the form
 * the model returns for that tab index in the area below it. A view controller must be attached
 * before the form loads, because Load reads the syringe size from it and sets the syringe size and
 * tip volume through it. Load also starts remote control and FTP, shrinks the strip to 32 px,
 * removes the Development tab and shows the Step 1 form directly.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 
using MILEDEX.WinCEControls;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.Common.GUI;
using MILEDEX.OSAccess;





namespace MILEDEX.ServiceGUI_Iscus
{
    public class frmServiceMain : System.Windows.Forms.Form
    {
        private MILEDEX.WinCEControls.TabControlSound tabControl;
        private System.Windows.Forms.TabPage tabModuleTest;
        private System.Windows.Forms.TabPage tabService;
        private System.Windows.Forms.TabPage tabDevelopment;

        private System.Windows.Forms.TabPage tabProduction1;

        private System.Windows.Forms.TabPage tabInfoPage;
        private System.Windows.Forms.TabPage tabProduction3;
        private System.Windows.Forms.TabPage tabProduction4;
        private System.Windows.Forms.TabPage tabProduction5;
        private System.Windows.Forms.TabPage tabProduction2;


        private IViewController theIViewController;
        Model_ServiceGUI theModel;

        // Tab indexes, in the order the tabs are added to tabControl.
        internal const int INDEX_FORM_STEP1 = 0;
        internal const int INDEX_FORM_STEP2 = 1;
        internal const int INDEX_FORM_STEP3 = 2;
        internal const int INDEX_FORM_STEP4 = 3;
        internal const int INDEX_FORM_STEP5 = 4;
        internal const int INDEX_FORM_SERVICE = 5;
        internal const int INDEX_FORM_MODULE_TEST = 6;
        internal const int INDEX_FORM_INFO = 7;
        internal const int INDEX_FORM_DEVELOPMENT = 8;

        /// <summary>
        /// The open parameters form, cleared by the form when it closes.
        /// </summary>
        internal FormParameters frmParameters;

        public Form GetMainForm()
        {
            return this;
        }
        public void AttachViewController(IViewController aViewController)
        {
            theIViewController = aViewController;
            // The controller is told which GUI is active as soon as it is attached.
            theIViewController.SetGUI(Model_ServiceGUI.USER_GUI);

        }

        internal void UpdateStatusText(string newText)
        {
        }



		public frmServiceMain(Model_ServiceGUI aModel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            theModel = aModel;
		}

        private void InitializeComponent()
        {
            this.tabControl = new MILEDEX.WinCEControls.TabControlSound();
            this.tabProduction1 = new System.Windows.Forms.TabPage();
            this.tabProduction2 = new System.Windows.Forms.TabPage();
            this.tabProduction3 = new System.Windows.Forms.TabPage();
            this.tabProduction4 = new System.Windows.Forms.TabPage();
            this.tabProduction5 = new System.Windows.Forms.TabPage();
            this.tabService = new System.Windows.Forms.TabPage();
            this.tabModuleTest = new System.Windows.Forms.TabPage();
            this.tabInfoPage = new System.Windows.Forms.TabPage();
            this.tabDevelopment = new System.Windows.Forms.TabPage();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabProduction1);
            this.tabControl.Controls.Add(this.tabProduction2);
            this.tabControl.Controls.Add(this.tabProduction3);
            this.tabControl.Controls.Add(this.tabProduction4);
            this.tabControl.Controls.Add(this.tabProduction5);
            this.tabControl.Controls.Add(this.tabService);
            this.tabControl.Controls.Add(this.tabModuleTest);
            this.tabControl.Controls.Add(this.tabInfoPage);
            this.tabControl.Controls.Add(this.tabDevelopment);
            this.tabControl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(800, 40);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabProduction1
            // 
            this.tabProduction1.Location = new System.Drawing.Point(4, 29);
            this.tabProduction1.Size = new System.Drawing.Size(792, 7);
            this.tabProduction1.Text = "Step 1";
            // 
            // tabProduction2
            // 
            this.tabProduction2.Location = new System.Drawing.Point(4, 29);
            this.tabProduction2.Size = new System.Drawing.Size(792, 7);
            this.tabProduction2.Text = "Step 2";
            // 
            // tabProduction3
            // 
            this.tabProduction3.Location = new System.Drawing.Point(4, 29);
            this.tabProduction3.Size = new System.Drawing.Size(792, 7);
            this.tabProduction3.Text = "Step 3";
            // 
            // tabProduction4
            // 
            this.tabProduction4.Location = new System.Drawing.Point(4, 29);
            this.tabProduction4.Size = new System.Drawing.Size(792, 7);
            this.tabProduction4.Text = "Step 4";
            // 
            // tabProduction5
            // 
            this.tabProduction5.Location = new System.Drawing.Point(4, 29);
            this.tabProduction5.Size = new System.Drawing.Size(792, 7);
            this.tabProduction5.Text = "Step 5";
            // 
            // tabService
            // 
            this.tabService.Location = new System.Drawing.Point(4, 29);
            this.tabService.Size = new System.Drawing.Size(792, 7);
            this.tabService.Text = "Service";
            // 
            // tabModuleTest
            // 
            this.tabModuleTest.Location = new System.Drawing.Point(4, 29);
            this.tabModuleTest.Size = new System.Drawing.Size(792, 7);
            this.tabModuleTest.Text = "Module Test";
            // 
            // tabInfoPage
            // 
            this.tabInfoPage.Location = new System.Drawing.Point(4, 29);
            this.tabInfoPage.Size = new System.Drawing.Size(792, 7);
            this.tabInfoPage.Text = "Info";
            // 
            // tabDevelopment
            // 
            this.tabDevelopment.Location = new System.Drawing.Point(4, 29);
            this.tabDevelopment.Size = new System.Drawing.Size(792, 7);
            this.tabDevelopment.Text = "Development";
            // 
            // frmServiceMain
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(800, 88);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Form1";

            this.Load += new System.EventHandler(this.frmServiceMain_Load);

        }

        private void frmServiceMain_Load(object sender, System.EventArgs e)
        {
            //32 px high
            this.Height = 32;

            // Development is the last tab added, so removing it leaves the indexes 0 to 7 of the
            // remaining tabs unchanged and the INDEX_FORM constants still match.
            tabControl.TabPages.RemoveAt(tabControl.TabPages.IndexOf(tabDevelopment));
            tabControl.SelectedIndex = 0;
            // Step 1 is already the selected tab, so its form is shown here.
            tabControl_SelectedIndexChanged(tabControl, EventArgs.Empty);

            // manualy Start Remote control
            OS_Access.StartWinVNC();
            // manualy Start FTP
            OS_Access.StartFTP();
            //update the syringe size
            uint syringeMilliliters = theIViewController.GetSyringeSize();
            // The size just read is written back at startup so SetSyringeSize is applied with the
            // current value.
            theIViewController.SetSyringeSize(syringeMilliliters);
            //update the default tip volume
            theIViewController.SetTipVolume(IscusParameters.TipVolume);

        }



        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // display hourglass
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The model maps the selected index to the form for that tab.
                Form theForm = theModel.GetFormFromIndex(tabControl.SelectedIndex);

                //sets the position for each form.
                theForm.StartPosition = FormStartPosition.Manual;
                // Places the form under the strip in an 800 by 568 area, e.g. with the strip at 32
                // px the form gets y = 32 and height 568 - 32 = 536.
                theForm.Bounds = new Rectangle(0, Height, 800, 568 - Height);
                theForm.Show();
                theForm.BringToFront();
            }
            finally
            {
                // Restored in finally so the wait cursor clears even if getting or showing the
                // form throws.
                Cursor.Current = Cursors.Default;
            }
        }



    }
}
