using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.ServiceGUI_Iscus
{
    /// <summary>
    /// Summary description for FormStep4.
    /// </summary>
    public partial class FormStep4 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disposes the Form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        #region Fields

        const string EXCLUDED_START_SYMBOL = "Skip ";
        const int NO_OF_PRODUCTION_TESTS = 5;
        private MILEDEX.WinCEControls.ColoredButton _btnEjectReagentRack;        
        private MILEDEX.WinCEControls.ColoredButton _btnApplyProductionTest;
        private MILEDEX.WinCEControls.ColoredButton _btnEjectVials;
        private CheckBox chkAutofillVials;
        private Panel panel2;
        private MILEDEX.WinCEControls.RadioButtonSound rbtnCleaning;
        private MILEDEX.WinCEControls.RadioButtonSound rbtnProduction;
        private Label label10;
        private MILEDEX.WinCEControls.SIPTextBox txtRackCode;
        private Label label30;
        private System.Windows.Forms.ListView lviewProductionTestStatus;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Label label7;
        private ListBox lbxProductionTests;
        private Label label11;
        private InputPanel inputPanel1;
        private MILEDEX.WinCEControls.ColoredButton btnPierceAll;
        private Label label5;
        MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;
        Model_ServiceGUI theModel;
        private bool _automaticRackCodeUpdate = false;
        private ProductionTestTracker theProductionTestTracker;
        #endregion

        #region Member methods

        /// <summary>
        /// The constructor of the Form.
        /// </summary>
        /// <param name="aIViewController">The ViewController used.</param>
        /// <param name="aModel">The Model of the GUI.</param>
        public FormStep4( MILEDEX.ViewLibrary.Interfaces.IViewController aIViewController, Model_ServiceGUI aModel )
        {
            InitializeComponent(); // This is found in FormStep4.Designer.cs
            theProductionTestTracker = new ProductionTestTracker(this.lviewProductionTestStatus);
            theIViewController = aIViewController;
            theModel = aModel;            
            theModel.FormCreated(this);
            theModel.OnUpdateEnabledServiceGroups += new Model_ServiceGUI.SimpleEventHandler(UpdateEnabledServiceGroups);
                      
        }

        private void InitializeComponent()
        {
            this._btnEjectReagentRack = new MILEDEX.WinCEControls.ColoredButton();
            this._btnApplyProductionTest = new MILEDEX.WinCEControls.ColoredButton();
            this._btnEjectVials = new MILEDEX.WinCEControls.ColoredButton();
            this.chkAutofillVials = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtnCleaning = new MILEDEX.WinCEControls.RadioButtonSound();
            this.label10 = new System.Windows.Forms.Label();
            this.txtRackCode = new MILEDEX.WinCEControls.SIPTextBox();
            this.rbtnProduction = new MILEDEX.WinCEControls.RadioButtonSound();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.label30 = new System.Windows.Forms.Label();
            this.lviewProductionTestStatus = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.label7 = new System.Windows.Forms.Label();
            this.lbxProductionTests = new System.Windows.Forms.ListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnPierceAll = new MILEDEX.WinCEControls.ColoredButton();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnEjectReagentRack
            // 
            this._btnEjectReagentRack.BackColor = System.Drawing.Color.LightSteelBlue;
            this._btnEjectReagentRack.BackColorControl = null;
            this._btnEjectReagentRack.Blink = 0;
            this._btnEjectReagentRack.DrawStyle = default(MILEDEX.WinCEControls.DrawStyleEnum);
            this._btnEjectReagentRack.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this._btnEjectReagentRack.LastControl = null;
            this._btnEjectReagentRack.Location = new System.Drawing.Point(576, 80);
            this._btnEjectReagentRack.MultipleLines = false;
            this._btnEjectReagentRack.Name = "_btnEjectReagentRack";
            this._btnEjectReagentRack.NextControl = null;
            this._btnEjectReagentRack.NormalImage = null;
            this._btnEjectReagentRack.PressedImage = null;
            this._btnEjectReagentRack.RepeatKey = false;
            this._btnEjectReagentRack.Size = new System.Drawing.Size(192, 32);
            this._btnEjectReagentRack.TabIndex = 1;
            this._btnEjectReagentRack.Text = "Reagents";
            this._btnEjectReagentRack.Transparent = false;
            this._btnEjectReagentRack.Type = default(MILEDEX.WinCEControls.KeyType);
            this._btnEjectReagentRack.Click += new System.EventHandler(this._btnEjectReagentRack_Click);
            // 
            // _btnApplyProductionTest
            // 
            this._btnApplyProductionTest.BackColor = System.Drawing.Color.LightSteelBlue;
            this._btnApplyProductionTest.BackColorControl = null;
            this._btnApplyProductionTest.Blink = 0;
            this._btnApplyProductionTest.DrawStyle = default(MILEDEX.WinCEControls.DrawStyleEnum);
            this._btnApplyProductionTest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this._btnApplyProductionTest.LastControl = null;
            this._btnApplyProductionTest.Location = new System.Drawing.Point(464, 120);
            this._btnApplyProductionTest.MultipleLines = false;
            this._btnApplyProductionTest.Name = "_btnApplyProductionTest";
            this._btnApplyProductionTest.NextControl = null;
            this._btnApplyProductionTest.NormalImage = null;
            this._btnApplyProductionTest.PressedImage = null;
            this._btnApplyProductionTest.RepeatKey = false;
            this._btnApplyProductionTest.Size = new System.Drawing.Size(96, 32);
            this._btnApplyProductionTest.TabIndex = 2;
            this._btnApplyProductionTest.Text = "Run Tests";
            this._btnApplyProductionTest.Transparent = false;
            this._btnApplyProductionTest.Type = default(MILEDEX.WinCEControls.KeyType);
            this._btnApplyProductionTest.Click += new System.EventHandler(this._btnApplyProductionTest_Click);
            // 
            // _btnEjectVials
            // 
            this._btnEjectVials.BackColor = System.Drawing.Color.LightSteelBlue;
            this._btnEjectVials.BackColorControl = null;
            this._btnEjectVials.Blink = 0;
            this._btnEjectVials.DrawStyle = default(MILEDEX.WinCEControls.DrawStyleEnum);
            this._btnEjectVials.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this._btnEjectVials.LastControl = null;
            this._btnEjectVials.Location = new System.Drawing.Point(576, 120);
            this._btnEjectVials.MultipleLines = false;
            this._btnEjectVials.Name = "_btnEjectVials";
            this._btnEjectVials.NextControl = null;
            this._btnEjectVials.NormalImage = null;
            this._btnEjectVials.PressedImage = null;
            this._btnEjectVials.RepeatKey = false;
            this._btnEjectVials.Size = new System.Drawing.Size(192, 32);
            this._btnEjectVials.TabIndex = 3;
            this._btnEjectVials.Text = "Open Vials";
            this._btnEjectVials.Transparent = false;
            this._btnEjectVials.Type = default(MILEDEX.WinCEControls.KeyType);
            this._btnEjectVials.Click += new System.EventHandler(this._btnEjectVials_Click);
            // 
            // chkAutofillVials
            // 
            this.chkAutofillVials.Location = new System.Drawing.Point(464, 40);
            this.chkAutofillVials.Name = "chkAutofillVials";
            this.chkAutofillVials.Size = new System.Drawing.Size(112, 20);
            this.chkAutofillVials.TabIndex = 4;
            this.chkAutofillVials.Text = "Autofill vials";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtnCleaning);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.txtRackCode);
            this.panel2.Controls.Add(this.rbtnProduction);
            this.panel2.Location = new System.Drawing.Point(576, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(192, 72);
            // 
            // rbtnCleaning
            // 
            this.rbtnCleaning.Enabled = false;
            this.rbtnCleaning.Location = new System.Drawing.Point(96, 48);
            this.rbtnCleaning.Name = "rbtnCleaning";
            this.rbtnCleaning.PenColor = System.Drawing.SystemColors.ControlText;
            this.rbtnCleaning.Silent = false;
            this.rbtnCleaning.Size = new System.Drawing.Size(104, 20);
            this.rbtnCleaning.TabIndex = 0;
            this.rbtnCleaning.Text = "Cleaning";
            this.rbtnCleaning.CheckedChanged += new System.EventHandler(this.rbtnProduction_CheckedChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(40, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 20);
            this.label10.Text = "ReagentSet Code";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtRackCode
            // 
            this.txtRackCode.AcceptsTab = true;
            this.txtRackCode.DiacriticCharacters = false;
            this.txtRackCode.Enabled = false;
            this.txtRackCode.FolderProof = false;
            this.txtRackCode.GreekCharacters = false;
            this.txtRackCode.LastControl = null;
            this.txtRackCode.Location = new System.Drawing.Point(8, 24);
            this.txtRackCode.MaxLength = 11;
            this.txtRackCode.Name = "txtRackCode";
            this.txtRackCode.NextControl = null;
            this.txtRackCode.Numeric = false;
            this.txtRackCode.RussianCharacters = false;
            this.txtRackCode.Size = new System.Drawing.Size(176, 23);
            this.txtRackCode.TabIndex = 2;
            this.txtRackCode.theInputPanel = null;
            this.txtRackCode.UpperCase = false;
            this.txtRackCode.TextChanged += new System.EventHandler(this.txtRackCode_TextChanged);
            // 
            // rbtnProduction
            // 
            this.rbtnProduction.Enabled = false;
            this.rbtnProduction.Location = new System.Drawing.Point(8, 48);
            this.rbtnProduction.Name = "rbtnProduction";
            this.rbtnProduction.PenColor = System.Drawing.SystemColors.ControlText;
            this.rbtnProduction.Silent = false;
            this.rbtnProduction.Size = new System.Drawing.Size(120, 20);
            this.rbtnProduction.TabIndex = 3;
            this.rbtnProduction.Text = "Production";
            this.rbtnProduction.CheckedChanged += new System.EventHandler(this.rbtnProduction_CheckedChanged);
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(8, 128);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(232, 20);
            this.label30.Text = "Production Test Status";
            // 
            // lviewProductionTestStatus
            // 
            this.lviewProductionTestStatus.Columns.Add(this.columnHeader1);
            this.lviewProductionTestStatus.Columns.Add(this.columnHeader2);
            this.lviewProductionTestStatus.Columns.Add(this.columnHeader3);
            this.lviewProductionTestStatus.Columns.Add(this.columnHeader4);
            this.lviewProductionTestStatus.Columns.Add(this.columnHeader5);
            this.lviewProductionTestStatus.Location = new System.Drawing.Point(0, 160);
            this.lviewProductionTestStatus.Name = "lviewProductionTestStatus";
            this.lviewProductionTestStatus.Size = new System.Drawing.Size(776, 336);
            this.lviewProductionTestStatus.TabIndex = 6;
            this.lviewProductionTestStatus.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Test";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Iteration";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Value";
            this.columnHeader4.Width = 170;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Result";
            this.columnHeader5.Width = 150;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(464, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 64);
            this.label7.Text = "Tap on a test to skip it";
            // 
            // lbxProductionTests
            // 
            this.lbxProductionTests.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lbxProductionTests.Items.Add("Optical");
            this.lbxProductionTests.Items.Add("Repeatability 0.5 µl");
            this.lbxProductionTests.Items.Add("Repeatability 0.2 µl");
            this.lbxProductionTests.Items.Add("Carry over");
            this.lbxProductionTests.Items.Add("Glucose");
            this.lbxProductionTests.Location = new System.Drawing.Point(232, 8);
            this.lbxProductionTests.Name = "lbxProductionTests";
            this.lbxProductionTests.Size = new System.Drawing.Size(224, 137);
            this.lbxProductionTests.TabIndex = 8;
            this.lbxProductionTests.SelectedIndexChanged += new System.EventHandler(this.lbxProductionTests_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(32, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(216, 48);
            this.label11.Text = "Run a production test. Insert production rack";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(0, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 20);
            this.label5.Text = "13.";
            // 
            // btnPierceAll
            // 
            this.btnPierceAll.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnPierceAll.BackColorControl = null;
            this.btnPierceAll.Blink = 0;
            this.btnPierceAll.DrawStyle = default(MILEDEX.WinCEControls.DrawStyleEnum);
            this.btnPierceAll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnPierceAll.LastControl = null;
            this.btnPierceAll.Location = new System.Drawing.Point(464, 80);
            this.btnPierceAll.MultipleLines = false;
            this.btnPierceAll.Name = "btnPierceAll";
            this.btnPierceAll.NextControl = null;
            this.btnPierceAll.NormalImage = null;
            this.btnPierceAll.PressedImage = null;
            this.btnPierceAll.RepeatKey = false;
            this.btnPierceAll.Size = new System.Drawing.Size(96, 32);
            this.btnPierceAll.TabIndex = 0;
            this.btnPierceAll.Text = "Pierce All";
            this.btnPierceAll.Transparent = false;
            this.btnPierceAll.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnPierceAll.Click += new System.EventHandler(this.btnPierceAll_Click);
            // 
            // FormStep4
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(786, 503);
            this.ControlBox = false;
            this.Controls.Add(this.btnPierceAll);
            this.Controls.Add(this._btnEjectReagentRack);
            this.Controls.Add(this._btnApplyProductionTest);
            this.Controls.Add(this._btnEjectVials);
            this.Controls.Add(this.chkAutofillVials);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lviewProductionTestStatus);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lbxProductionTests);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label30);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStep4";
            this.Text = "FormStep4";
            this.Load += new System.EventHandler(this.FormStep4_Load);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void UpdateEnabledServiceGroups()
        {
        }
        
        /// <summary>
        /// Constructs a rackcode from a single byte by filling in an expire date of now + 6 months.
        /// </summary>
        private string GetRackCode( uint rackCode )
        {
            string newRackCode;
            System.DateTime expireDate;

            MILEDEX.Common.RackCodeConverter.Encode( rackCode, System.DateTime.Now.AddMonths( 6 ), 1, out newRackCode, out expireDate );

            return newRackCode;
        }



        internal void DisplayRunInfo(MILEDEX.RunInformation.RunInfo theRunInfo)
        {
            if (theRunInfo is MILEDEX.RunInformation.RackHolderRI && (theRunInfo as MILEDEX.RunInformation.RackHolderRI).Code == 1)
            {
                bool ejected = (theRunInfo as MILEDEX.RunInformation.RackHolderRI).Ejected;
                this.txtRackCode.BackColor = (ejected) ? SystemColors.Window : SystemColors.Control;
                return;
            }

            if (theRunInfo is MILEDEX.RunInformation.ProductionTestScheduledRI)
            {
                MILEDEX.RunInformation.ProductionTestScheduledRI theI = theRunInfo as MILEDEX.RunInformation.ProductionTestScheduledRI;
                theProductionTestTracker.Clear();
                foreach (MILEDEX.RunInformation.ProductionTestScheduledRI.Test theTest in theI.theParts)
                {
                    theProductionTestTracker.AddTest(theTest.QueueNumber, theTest.Name, theTest.BatchSize);                    
                }
                theProductionTestTracker.UpdateListView();
            }
            else
            {
                if (theRunInfo is MILEDEX.RunInformation.ProductionStatusRI)
                {
                    MILEDEX.RunInformation.ProductionStatusRI theI = theRunInfo as MILEDEX.RunInformation.ProductionStatusRI;
                    TestStatus theT = new TestStatus();
                    theT.Time = DateTime.Now;
                    theT.Name = theI.Name;
                    theT.BatchSize = theI.BatchSize;
                    theT.QueueNumber = theI.QueueNumber;
                    theT.Iteration = theI.Iteration;
                    theT.Value = theI.Value;
                    switch (theI.Success)
                    {
                        case MILEDEX.RunInformation.ProductionStatusRI.SuccessState.notAvailable:
                            {
                                theT.Result = "Unknown";
                                break;
                            }
                        case MILEDEX.RunInformation.ProductionStatusRI.SuccessState.failure:
                            {
                                theT.Result = "Failed";
                                break;
                            }
                        case MILEDEX.RunInformation.ProductionStatusRI.SuccessState.success:
                            {
                                theT.Result = "OK";
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    theProductionTestTracker.UpdateTestStatus(theT);
                }
                else
                {
                    if (theRunInfo is MILEDEX.RunInformation.RackRI)
                    {
                        if (theRunInfo is MILEDEX.RunInformation.RackInsertedRI)
                        {
                            string rackCode;
                            System.DateTime expireDate;
                            try
                            {
                                Common.RackCodeConverter.Encode((theRunInfo as MILEDEX.RunInformation.RackInsertedRI).TypeCode, (theRunInfo as MILEDEX.RunInformation.RackInsertedRI).ExpireDate, (theRunInfo as MILEDEX.RunInformation.RackInsertedRI).IndividualCode, out rackCode, out expireDate);
                                this.txtRackCode.Text = rackCode;
                            }
                            catch (Exception)
                            {
                                this.txtRackCode.Text = "";
                            }
                        }
                        else
                            if (theRunInfo is MILEDEX.RunInformation.RackEjectedRI)
                            {
                                this.txtRackCode.Text = "";
                            }
                            else
                                if (theRunInfo is MILEDEX.RunInformation.NoRackRI)
                                {
                                    this.txtRackCode.Text = "";
                                }
                    }
                    else
                    {
                        if (theRunInfo is MILEDEX.RunInformation.RepeatabilityValuesRI)
                        {
                            MILEDEX.RunInformation.RepeatabilityValuesRI theValuesRI = (MILEDEX.RunInformation.RepeatabilityValuesRI)theRunInfo;
                            string tmp = "";
                            foreach (double dValue in theValuesRI.Values)
                            {                                
                                double pcty = dValue;
                                tmp = tmp + pcty.ToString() + '\r' + '\n';
                            }                            
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the contents of the FormStep4.
        /// </summary>
        private void Initialize()
        {
            this.lbxProductionTests.Items.Clear();
            this.lbxProductionTests.Items.Add("Optical");
            this.lbxProductionTests.Items.Add("Repeatability with vials 0.2 µl");          
            this.lbxProductionTests.Items.Add("Repeatability with vials 0.5 µl");
            this.lbxProductionTests.Items.Add("Carry over");
            this.lbxProductionTests.Items.Add("Glucose");

            System.DateTime timeStamp;
            uint theRackCode;
            uint theBatchSize;

            if (theIViewController.CurrentReagentSet(out timeStamp, out theRackCode, out theBatchSize))
            {
                string rackCode;
                System.DateTime expireDate;
                Common.RackCodeConverter.Encode(theRackCode, timeStamp, theBatchSize, out rackCode, out expireDate);
                this.rbtnProduction.Checked = (rackCode.Equals(GetRackCode(0))); // 0 is production code
                this.rbtnCleaning.Checked = (rackCode.Equals(GetRackCode(255))); // 255 is cleaning code

                this.txtRackCode.Text = rackCode;
            }
            else this.txtRackCode.Text = "";
        }

        private void lbxProductionTests_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index=lbxProductionTests.SelectedIndex;
            if(index < 0 || index >= lbxProductionTests.Items.Count)
                return;
            string theString = (string)lbxProductionTests.Items[index];
            if(theString.StartsWith( EXCLUDED_START_SYMBOL))
            {
                theString = theString.Remove( 0, EXCLUDED_START_SYMBOL.Length);
            }
            else
            {
                theString = EXCLUDED_START_SYMBOL +  theString;
            }
            lbxProductionTests.Items[index]=theString;
        }

        private void _btnApplyProductionTest_Click(object sender, EventArgs e)
        {
            bool[] theArray=new bool[NO_OF_PRODUCTION_TESTS];
            int i=0;
            foreach(object theO in this.lbxProductionTests.Items)
            {
                theArray[i]=!(theO as string).StartsWith(EXCLUDED_START_SYMBOL);
                i++;
            }

            theIViewController.ClearServiceLog();
            theIViewController.ResetProductionTest(theArray[0], theArray[1], theArray[2], theArray[3], theArray[4], this.chkAutofillVials.Checked);        
        }

        private void _btnEjectVials_Click(object sender, EventArgs e)
        {
            theModel.OpenVials();
        }

        private void _btnEjectReagentRack_Click(object sender, EventArgs e)
        {
            theModel.OpenReagents();
        }

        private void txtRackCode_TextChanged(object sender, EventArgs e)
        {
            if (!_automaticRackCodeUpdate)
            {
                rbtnCleaning.Checked = false;
                rbtnProduction.Checked = false;
            }
            theModel.CurrentlyEnteredRackCode = txtRackCode.Text;           
        }

        private void rbtnProduction_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void FormStep4_Load(object sender, EventArgs e)
        {
            Initialize();
            UpdateEnabledServiceGroups();
            txtRackCode.theInputPanel = this.inputPanel1;
        }

        private void btnPierceAll_Click(object sender, EventArgs e)
        {
            theIViewController.PierceAllBottles();
        }
        #endregion
     }
}
