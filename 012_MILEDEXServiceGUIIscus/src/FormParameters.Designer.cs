namespace MILEDEX.ServiceGUI_Iscus
{
    partial class FormParameters
    {
        private MILEDEX.WinCEControls.ColoredButton btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private MILEDEX.WinCEControls.ColoredButton btnNextXYZPosition;
        private MILEDEX.WinCEControls.ColoredButton btnSaveXYZPosition;
        private MILEDEX.WinCEControls.SIPNumericBox numStepsAfterSensor;
        private MILEDEX.WinCEControls.SIPNumericBox numX;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label5;
        private MILEDEX.WinCEControls.ColoredButton btnSaveMachineParameters;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private MILEDEX.WinCEControls.SIPTextBox txtMachineParameterValue;
        private MILEDEX.WinCEControls.ComboBoxSound cboxMachineParameter;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MainMenu mainMenu1;

        private void InitializeComponent()
        {
            this.btnClose = new MILEDEX.WinCEControls.ColoredButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSaveXYZPosition = new MILEDEX.WinCEControls.ColoredButton();
            this.btnNextXYZPosition = new MILEDEX.WinCEControls.ColoredButton();
            this.numStepsAfterSensor = new MILEDEX.WinCEControls.SIPNumericBox();
            this.numX = new MILEDEX.WinCEControls.SIPNumericBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblID = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSaveMachineParameters = new MILEDEX.WinCEControls.ColoredButton();
            this.txtMachineParameterValue = new MILEDEX.WinCEControls.SIPTextBox();
            this.cboxMachineParameter = new MILEDEX.WinCEControls.ComboBoxSound();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            // 
            // btnClose
            // 
            this.btnClose.Blink = 0;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(528, 480);
            this.btnClose.NormalImage = null;
            this.btnClose.PressedImage = null;
            this.btnClose.RepeatKey = false;
            this.btnClose.Size = new System.Drawing.Size(192, 48);
            this.btnClose.Text = "Close";
            this.btnClose.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.panel1.Controls.Add(this.btnSaveXYZPosition);
            this.panel1.Controls.Add(this.btnNextXYZPosition);
            this.panel1.Controls.Add(this.numStepsAfterSensor);
            this.panel1.Controls.Add(this.numX);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblID);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Size = new System.Drawing.Size(720, 144);
            // 
            // btnSaveXYZPosition
            // 
            this.btnSaveXYZPosition.Blink = 0;
            this.btnSaveXYZPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnSaveXYZPosition.Location = new System.Drawing.Point(16, 88);
            this.btnSaveXYZPosition.NormalImage = null;
            this.btnSaveXYZPosition.PressedImage = null;
            this.btnSaveXYZPosition.RepeatKey = false;
            this.btnSaveXYZPosition.Size = new System.Drawing.Size(120, 48);
            this.btnSaveXYZPosition.Text = "Save";
            this.btnSaveXYZPosition.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnSaveXYZPosition.Click += new System.EventHandler(this.btnSaveXYZPosition_Click);
            // 
            // btnNextXYZPosition
            // 
            this.btnNextXYZPosition.Blink = 0;
            this.btnNextXYZPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnNextXYZPosition.Location = new System.Drawing.Point(576, 88);
            this.btnNextXYZPosition.NormalImage = null;
            this.btnNextXYZPosition.PressedImage = null;
            this.btnNextXYZPosition.RepeatKey = false;
            this.btnNextXYZPosition.Size = new System.Drawing.Size(120, 48);
            this.btnNextXYZPosition.Text = "Next";
            this.btnNextXYZPosition.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnNextXYZPosition.Click += new System.EventHandler(this.btnNextXYZPosition_Click);
            // 
            // numStepsAfterSensor
            // 
            this.numStepsAfterSensor.Location = new System.Drawing.Point(568, 56);
            this.numStepsAfterSensor.NextControl = null;
            this.numStepsAfterSensor.Size = new System.Drawing.Size(128, 20);
            this.numStepsAfterSensor.Text = "0";
            this.numStepsAfterSensor.theInputPanel = this.inputPanel1;
            this.numStepsAfterSensor.Value = 0D;
            // 
            // numX
            // 
            this.numX.Location = new System.Drawing.Point(424, 56);
            this.numX.NextControl = null;
            this.numX.Size = new System.Drawing.Size(128, 20);
            this.numX.Text = "0";
            this.numX.theInputPanel = this.inputPanel1;
            this.numX.Value = 0D;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(136, 56);
            this.lblName.Size = new System.Drawing.Size(272, 20);
            this.lblName.Text = "---";
            // 
            // lblID
            // 
            this.lblID.Location = new System.Drawing.Point(16, 56);
            this.lblID.Text = "---";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(568, 32);
            this.label7.Size = new System.Drawing.Size(144, 20);
            this.label7.Text = "Steps after sensor";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(432, 32);
            this.label4.Text = "X";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(136, 32);
            this.label3.Text = "Name";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 32);
            this.label2.Text = "ID";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Size = new System.Drawing.Size(112, 20);
            this.label1.Text = "XYZPositions";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.btnSaveMachineParameters);
            this.panel2.Controls.Add(this.txtMachineParameterValue);
            this.panel2.Controls.Add(this.cboxMachineParameter);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Location = new System.Drawing.Point(8, 168);
            this.panel2.Size = new System.Drawing.Size(720, 120);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(16, 8);
            this.label5.Size = new System.Drawing.Size(240, 24);
            this.label5.Text = "Machine parameters";
            // 
            // btnSaveMachineParameters
            // 
            this.btnSaveMachineParameters.Blink = 0;
            this.btnSaveMachineParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnSaveMachineParameters.Location = new System.Drawing.Point(568, 32);
            this.btnSaveMachineParameters.NormalImage = null;
            this.btnSaveMachineParameters.PressedImage = null;
            this.btnSaveMachineParameters.RepeatKey = false;
            this.btnSaveMachineParameters.Size = new System.Drawing.Size(120, 48);
            this.btnSaveMachineParameters.Text = "Save";
            this.btnSaveMachineParameters.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnSaveMachineParameters.Click += new System.EventHandler(this.btnSaveMachineParameters_Click);
            // 
            // txtMachineParameterValue
            // 
            this.txtMachineParameterValue.Location = new System.Drawing.Point(312, 64);
            this.txtMachineParameterValue.NextControl = null;
            this.txtMachineParameterValue.Size = new System.Drawing.Size(152, 20);
            this.txtMachineParameterValue.Text = "sipTextBox1";
            this.txtMachineParameterValue.theInputPanel = this.inputPanel1;
            // 
            // cboxMachineParameter
            // 
            this.cboxMachineParameter.Location = new System.Drawing.Point(24, 64);
            this.cboxMachineParameter.Silent = true;
            this.cboxMachineParameter.Size = new System.Drawing.Size(232, 21);
            this.cboxMachineParameter.SelectedIndexChanged += new System.EventHandler(this.cboxMachineParameter_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(32, 40);
            this.label6.Size = new System.Drawing.Size(152, 16);
            this.label6.Text = "Parameter";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(320, 40);
            this.label8.Text = "Value";
            // 
            // FormParameters
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "FormParameters";
            this.Closed += new System.EventHandler(this.FormParameters_Closed);
        }
    }
}
