using MILEDEX.WinCEControls;

namespace MILEDEX.UserGUI
{
    public partial class FormControlSamples
    {
        #region Member declarations

        private System.Windows.Forms.Label transparentLabelPatient;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonPrint;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonReturn;
        private FormInitial formInitial;
        private MILEDEX.WinCEControls.ColoredButton btnRefresh;
        private MILEDEX.WinCEControls.TransparentPanel pnlRefresh;
        private MILEDEX.WinCEControls.ListBoxOwnerDrawn listBoxControlSamples;
        private System.Windows.Forms.Label label1;
        private MILEDEX.WinCEControls.RadioButtonSound radioButtonSortOnDate;
        private MILEDEX.WinCEControls.RadioButtonSound radioButtonSortOnAnalyte;
        private MILEDEX.WinCEControls.TransparentPanel pnlSort;
        private MILEDEX.WinCEControls.CheckBoxSound cboxShowControls;
        private MILEDEX.WinCEControls.CheckBoxSound cboxShowAutoControls;
        private System.Windows.Forms.Label label2;
        private MILEDEX.WinCEControls.TransparentPanel pnlContent;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="FormControlSamples"/> class.
        /// </summary>
        /// <param name="f">
        /// The main <see cref="FormInitial"/> form.
        /// </param>
        public FormControlSamples(FormInitial f)
        {
            InitializeComponent();
            this.formInitial = f;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> if managed resources should be disposed; otherwise, <see langword="false"/>.</param>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormControlSamples));
            this.transparentLabelPatient = new System.Windows.Forms.Label();
            this.coloredButtonPrint = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonReturn = new MILEDEX.WinCEControls.ColoredButton();
            this.btnRefresh = new MILEDEX.WinCEControls.ColoredButton();
            this.pnlRefresh = new MILEDEX.WinCEControls.TransparentPanel();
            this.listBoxControlSamples = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonSortOnDate = new MILEDEX.WinCEControls.RadioButtonSound();
            this.radioButtonSortOnAnalyte = new MILEDEX.WinCEControls.RadioButtonSound();
            this.pnlSort = new MILEDEX.WinCEControls.TransparentPanel();
            this.cboxShowControls = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cboxShowAutoControls = new MILEDEX.WinCEControls.CheckBoxSound();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlContent = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlSort.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            //
            // transparentLabelPatient
            //
            resources.ApplyResources(this.transparentLabelPatient, "transparentLabelPatient");
            this.transparentLabelPatient.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabelPatient.Name = "transparentLabelPatient";
            //
            // coloredButtonPrint
            //
            resources.ApplyResources(this.coloredButtonPrint, "coloredButtonPrint");
            this.coloredButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonPrint.BackColorControl = null;
            this.coloredButtonPrint.Blink = 0;
            this.coloredButtonPrint.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonPrint.LastControl = null;
            this.coloredButtonPrint.MultipleLines = false;
            this.coloredButtonPrint.Name = "coloredButtonPrint";
            this.coloredButtonPrint.NextControl = this.coloredButtonReturn;
            this.coloredButtonPrint.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.NormalImage")));
            this.coloredButtonPrint.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.PressedImage")));
            this.coloredButtonPrint.RepeatKey = false;
            this.coloredButtonPrint.Transparent = true;
            this.coloredButtonPrint.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrint.Click += new System.EventHandler(this.coloredButtonPrint_Click);
            //
            // coloredButtonReturn
            //
            resources.ApplyResources(this.coloredButtonReturn, "coloredButtonReturn");
            this.coloredButtonReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonReturn.BackColorControl = null;
            this.coloredButtonReturn.Blink = 0;
            this.coloredButtonReturn.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonReturn.LastControl = null;
            this.coloredButtonReturn.MultipleLines = false;
            this.coloredButtonReturn.Name = "coloredButtonReturn";
            this.coloredButtonReturn.NextControl = this.btnRefresh;
            this.coloredButtonReturn.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.NormalImage")));
            this.coloredButtonReturn.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.PressedImage")));
            this.coloredButtonReturn.RepeatKey = false;
            this.coloredButtonReturn.Transparent = true;
            this.coloredButtonReturn.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
            this.coloredButtonReturn.Click += new System.EventHandler(this.coloredButtonReturn_Click);
            //
            // btnRefresh
            //
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnRefresh.BackColorControl = null;
            this.btnRefresh.Blink = 0;
            this.btnRefresh.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnRefresh.LastControl = null;
            this.btnRefresh.MultipleLines = false;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.NextControl = this.coloredButtonPrint;
            this.btnRefresh.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.NormalImage")));
            this.btnRefresh.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.PressedImage")));
            this.btnRefresh.RepeatKey = false;
            this.btnRefresh.Transparent = true;
            this.btnRefresh.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            //
            // pnlRefresh
            //
            resources.ApplyResources(this.pnlRefresh, "pnlRefresh");
            this.pnlRefresh.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlRefresh.Framed = true;
            this.pnlRefresh.Name = "pnlRefresh";
            this.pnlRefresh.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.pnlRefresh.Transparent = false;
            //
            // listBoxControlSamples
            //
            resources.ApplyResources(this.listBoxControlSamples, "listBoxControlSamples");
            this.listBoxControlSamples.AutoSize = false;
            this.listBoxControlSamples.BackColor = System.Drawing.Color.White;
            this.listBoxControlSamples.BorderColor = System.Drawing.Color.Black;
            this.listBoxControlSamples.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxControlSamples.ForeColor = System.Drawing.Color.Black;
            this.listBoxControlSamples.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.listBoxControlSamples.InhibitIndexChangeDelegate = false;
            this.listBoxControlSamples.LoosingFocus = false;
            this.listBoxControlSamples.MarkedIndex = -1;
            this.listBoxControlSamples.MaxShownItems = 15;
            this.listBoxControlSamples.Name = "listBoxControlSamples";
            this.listBoxControlSamples.OriginalWidth = 700;
            this.listBoxControlSamples.SelectedIndex = -1;
            this.listBoxControlSamples.Silent = false;
            this.listBoxControlSamples.SelectedIndexChanged += new System.EventHandler(this.listBoxControlSamples_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label1.Name = "label1";
            // 
            // radioButtonSortOnDate
            // 
            resources.ApplyResources(this.radioButtonSortOnDate, "radioButtonSortOnDate");
            this.radioButtonSortOnDate.Checked = true;
            this.radioButtonSortOnDate.Name = "radioButtonSortOnDate";
            this.radioButtonSortOnDate.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.radioButtonSortOnDate.Silent = false;
            this.radioButtonSortOnDate.CheckedChanged += new System.EventHandler(this.radioButtonSortOnDate_CheckedChanged);
            // 
            // radioButtonSortOnAnalyte
            // 
            resources.ApplyResources(this.radioButtonSortOnAnalyte, "radioButtonSortOnAnalyte");
            this.radioButtonSortOnAnalyte.Name = "radioButtonSortOnAnalyte";
            this.radioButtonSortOnAnalyte.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.radioButtonSortOnAnalyte.Silent = false;
            this.radioButtonSortOnAnalyte.CheckedChanged += new System.EventHandler(this.radioButtonSortOnAnalyte_CheckedChanged);
            // 
            // pnlSort
            // 
            resources.ApplyResources(this.pnlSort, "pnlSort");
            this.pnlSort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.pnlSort.Controls.Add(this.radioButtonSortOnAnalyte);
            this.pnlSort.Controls.Add(this.radioButtonSortOnDate);
            this.pnlSort.Controls.Add(this.label1);
            this.pnlSort.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlSort.Framed = true;
            this.pnlSort.Name = "pnlSort";
            this.pnlSort.PenColor = System.Drawing.Color.Black;
            this.pnlSort.Transparent = false;
            // 
            // cboxShowControls
            // 
            resources.ApplyResources(this.cboxShowControls, "cboxShowControls");
            this.cboxShowControls.Name = "cboxShowControls";
            this.cboxShowControls.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cboxShowControls.Silent = false;
            this.cboxShowControls.CheckStateChanged += new System.EventHandler(this.cboxShowControls_CheckStateChanged);
            // 
            // cboxShowAutoControls
            // 
            resources.ApplyResources(this.cboxShowAutoControls, "cboxShowAutoControls");
            this.cboxShowAutoControls.Checked = true;
            this.cboxShowAutoControls.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cboxShowAutoControls.Name = "cboxShowAutoControls";
            this.cboxShowAutoControls.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cboxShowAutoControls.Silent = false;
            this.cboxShowAutoControls.CheckStateChanged += new System.EventHandler(this.cboxShowControls_CheckStateChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label2.Name = "label2";
            // 
            // pnlContent
            // 
            resources.ApplyResources(this.pnlContent, "pnlContent");
            this.pnlContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.pnlContent.Controls.Add(this.label2);
            this.pnlContent.Controls.Add(this.cboxShowAutoControls);
            this.pnlContent.Controls.Add(this.cboxShowControls);
            this.pnlContent.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlContent.Framed = true;
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.PenColor = System.Drawing.Color.Black;
            this.pnlContent.Transparent = false;
            // 
            // FormControlSamples
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.ControlBox = false;
            this.Controls.Add(this.listBoxControlSamples);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlSort);
            this.Controls.Add(this.coloredButtonPrint);
            this.Controls.Add(this.coloredButtonReturn);
            this.Controls.Add(this.transparentLabelPatient);
            this.Controls.Add(this.pnlRefresh);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormControlSamples";
            this.GotFocus += new System.EventHandler(this.FormControlSamples_GotFocus);
            this.pnlSort.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
