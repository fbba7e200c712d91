/*
 * Guides the user through changing the cannula in phases, driven by button clicks and by calls
 * from outside the form. Open calls ReOpen, which stores the current reagent set code and asks the
 * view controller to start the change; the form then waits until RacksAreOut enables Done. Done
 * cancels the open rack actions and calls ChangeNeedle(false, rackCode), then waits for
 * RacksAreIn, which returns to the actions dialog through DoClose. SetPhase decides, for each
 * phase, which buttons are enabled and whether the instructions or the please-wait label are
 * shown. The form registers itself in formInitial.formChangeNeedle when activated and clears that
 * reference when closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using MILEDEX.Common;
using MILEDEX.WinCEControls;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// Dialog guiding the user through changing the needle.
	/// </summary>
	public class FormChangeNeedle : MILEDEX.WinCEControls.FormWithTryAction, IForscusForms
	{
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelHeading;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel4;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonOpen;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonDone;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel5;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelPleaseWait;
		private System.Windows.Forms.Panel panelTexts;
		FormInitial formInitial;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelRemoveUpperLid;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel6;
		private System.Windows.Forms.PictureBox pictureBoxUpperLid;
		private System.Windows.Forms.PictureBox pictureBoxRemoveNeedle;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel1;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel2;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel3;
		private System.Windows.Forms.PictureBox pictureBoxMountNeedle;
		private System.Windows.Forms.PictureBox pictureBoxLarge;
		private ColoredButton coloredButtonClose;
		private TransparentLabel labelClick;
		private TransparentPanel tpUpperLid;
		private TransparentLabel transparentLabel7;
		private TransparentLabel transparentLabel8;
		private TransparentPanel tpOldCannula;
		private TransparentPanel tpNewCannula;

		/// <summary>
		/// Reagent set code read when ReOpen is called with true; it is later passed to
		/// ChangeNeedle on Done and to CancelChangeNeedle on cancel, so ReOpen(false) keeps the
		/// earlier code.
		/// </summary>
		string rackCode;

		/// <summary>
		/// Phases given to SetPhase; phaseRacksAreOut and phaseRacksAreIn are reached only through
		/// the public RacksAreOut and RacksAreIn calls.
		/// </summary>
		private enum Phases
		{
			phaseBeforeOpen,
			phaseAfterOpen,
			phaseRacksAreOut,
			phaseAfterDone,
			phaseRacksAreIn,
		};

		private enum ViewPicture
		{
			AllSmall,
			UpperLid,
			RemoveNeedle,
			MountNeedle,
			UpperLidLarge,
			RemoveNeedleLarge,
			MountNeedleLarge
		};

		public FormChangeNeedle(FormInitial f)
		{
			InitializeComponent();

			formInitial = f;
			formInitial.SetFormAttributes(this, UserVerifyForm.FormReplaceCannula);
			formInitial.formStatus.EnableReagentAndVialIndicators(false);
			// For screw cannulas, texts and pictures are replaced by screw variants; a missing
			// resource stream leaves the designer image, and any exception while loading is
			// swallowed so the dialog still opens.
			if (formInitial.CannulaTypeIsScrew())
			{
				transparentLabel2.Text = formInitial.LocRM.GetString("strRemoveCannulaScrew");
				transparentLabel4.Text = formInitial.LocRM.GetString("strMountCannulaScrew");
				try
				{
					System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
					System.IO.Stream s1 = asm.GetManifestResourceStream("UserGUI.Remove needle Screw.jpg");
					if (s1 != null)
					{
						Bitmap b1 = new Bitmap(s1);
						pictureBoxRemoveNeedle.Image = b1;
					}
					s1 = asm.GetManifestResourceStream("UserGUI.mount needle Screw.jpg");
					if (s1 != null)
					{
						Bitmap b1 = new Bitmap(s1);
						pictureBoxMountNeedle.Image = b1;
					}
				}
				catch { }
			}
			// The cannula reference is appended in parentheses to the text already set by the
			// designer resources.
			transparentLabel3.Text += " (" + formInitial.GetCannulaRef() + ")";
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChangeNeedle));
			this.transparentLabelHeading = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel4 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel5 = new MILEDEX.WinCEControls.TransparentLabel();
			this.coloredButtonOpen = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonDone = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentLabelPleaseWait = new MILEDEX.WinCEControls.TransparentLabel();
			this.panelTexts = new System.Windows.Forms.Panel();
			this.tpOldCannula = new MILEDEX.WinCEControls.TransparentPanel();
			this.pictureBoxRemoveNeedle = new System.Windows.Forms.PictureBox();
			this.tpNewCannula = new MILEDEX.WinCEControls.TransparentPanel();
			this.pictureBoxMountNeedle = new System.Windows.Forms.PictureBox();
			this.transparentPanel2 = new MILEDEX.WinCEControls.TransparentPanel();
			this.tpUpperLid = new MILEDEX.WinCEControls.TransparentPanel();
			this.pictureBoxUpperLid = new System.Windows.Forms.PictureBox();
			this.transparentPanel3 = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentLabel8 = new MILEDEX.WinCEControls.TransparentLabel();
			this.labelClick = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel6 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabelRemoveUpperLid = new MILEDEX.WinCEControls.TransparentLabel();
			this.pictureBoxLarge = new System.Windows.Forms.PictureBox();
			this.transparentLabel7 = new MILEDEX.WinCEControls.TransparentLabel();
			this.panelTexts.SuspendLayout();
			this.tpOldCannula.SuspendLayout();
			this.tpNewCannula.SuspendLayout();
			this.tpUpperLid.SuspendLayout();
			this.SuspendLayout();
			// 
			// transparentLabelHeading
			// 
            resources.ApplyResources(this.transparentLabelHeading, "transparentLabelHeading");
			this.transparentLabelHeading.AutoSize = false;
			this.transparentLabelHeading.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.transparentLabelHeading.Blink = 0;
			this.transparentLabelHeading.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabelHeading.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelHeading.Framed = false;
			this.transparentLabelHeading.Name = "transparentLabelHeading";
			this.transparentLabelHeading.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabelHeading.Transparent = false;
			this.transparentLabelHeading.Click += new System.EventHandler(this.pictureBoxLarge_Click);
			// 
			// transparentLabel1
			// 
            resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel1.Blink = 0;
			this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel1.Transparent = false;
			// 
			// transparentLabel2
			// 
            resources.ApplyResources(this.transparentLabel2, "transparentLabel2");
			this.transparentLabel2.AutoSize = true;
			this.transparentLabel2.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel2.Blink = 0;
			this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel2.Framed = false;
			this.transparentLabel2.Name = "transparentLabel2";
			this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel2.Transparent = false;
			// 
			// transparentLabel3
			// 
			resources.ApplyResources(this.transparentLabel3, "transparentLabel3"); this.transparentLabel3.AutoSize = false;
			this.transparentLabel3.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel3.Blink = 0;
			this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel3.Framed = false;
			this.transparentLabel3.Name = "transparentLabel3";
			this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel3.Transparent = false;
			// 
			// transparentLabel4
			// 
            resources.ApplyResources(this.transparentLabel4, "transparentLabel4");
			this.transparentLabel4.AutoSize = true;
			this.transparentLabel4.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel4.Blink = 0;
			this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel4.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel4.Framed = false;
			this.transparentLabel4.Name = "transparentLabel4";
			this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel4.Transparent = false;
			// 
			// transparentLabel5
			// 
			resources.ApplyResources(this.transparentLabel5, "transparentLabel5"); this.transparentLabel5.AutoSize = false;
			this.transparentLabel5.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel5.Blink = 0;
			this.transparentLabel5.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel5.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel5.Framed = false;
			this.transparentLabel5.Name = "transparentLabel5";
			this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel5.Transparent = false;
			// 
			// coloredButtonOpen
			// 
            resources.ApplyResources(this.coloredButtonOpen, "coloredButtonOpen");
			this.coloredButtonOpen.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.coloredButtonOpen.BackColorControl = null;
			this.coloredButtonOpen.Blink = 0;
			this.coloredButtonOpen.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonOpen.LastControl = null;
			this.coloredButtonOpen.MultipleLines = false;
			this.coloredButtonOpen.Name = "coloredButtonOpen";
			this.coloredButtonOpen.NextControl = this.coloredButtonDone;
            this.coloredButtonOpen.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOpen.NormalImage")));
            this.coloredButtonOpen.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOpen.PressedImage")));
			this.coloredButtonOpen.RepeatKey = false;
			this.coloredButtonOpen.Transparent = true;
			this.coloredButtonOpen.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonOpen.Click += new System.EventHandler(this.coloredButtonOpen_Click);
			// 
			// coloredButtonDone
			// 
            resources.ApplyResources(this.coloredButtonDone, "coloredButtonDone");
			this.coloredButtonDone.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.coloredButtonDone.BackColorControl = null;
			this.coloredButtonDone.Blink = 0;
			this.coloredButtonDone.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonDone.LastControl = null;
			this.coloredButtonDone.MultipleLines = false;
			this.coloredButtonDone.Name = "coloredButtonDone";
			this.coloredButtonDone.NextControl = this.coloredButtonClose;
            this.coloredButtonDone.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDone.NormalImage")));
            this.coloredButtonDone.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDone.PressedImage")));
			this.coloredButtonDone.RepeatKey = false;
			this.coloredButtonDone.Transparent = true;
			this.coloredButtonDone.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonDone.Click += new System.EventHandler(this.coloredButtonDone_Click);
			// 
			// coloredButtonClose
			// 
            resources.ApplyResources(this.coloredButtonClose, "coloredButtonClose");
			this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.coloredButtonClose.BackColorControl = null;
			this.coloredButtonClose.Blink = 0;
			this.coloredButtonClose.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonClose.LastControl = null;
			this.coloredButtonClose.MultipleLines = false;
			this.coloredButtonClose.Name = "coloredButtonClose";
			this.coloredButtonClose.NextControl = this.coloredButtonOpen;
            this.coloredButtonClose.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonClose.NormalImage")));
            this.coloredButtonClose.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonClose.PressedImage")));
			this.coloredButtonClose.RepeatKey = false;
			this.coloredButtonClose.Transparent = true;
			this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonClose.Click += new System.EventHandler(this.coloredButtonCancel_Click);
			// 
			// coloredButtonCancel
			// 
            resources.ApplyResources(this.coloredButtonCancel, "coloredButtonCancel");
			this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.coloredButtonCancel.BackColorControl = null;
			this.coloredButtonCancel.Blink = 0;
			this.coloredButtonCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonCancel.LastControl = null;
			this.coloredButtonCancel.MultipleLines = false;
			this.coloredButtonCancel.Name = "coloredButtonCancel";
			this.coloredButtonCancel.NextControl = null;
            this.coloredButtonCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.NormalImage")));
            this.coloredButtonCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.PressedImage")));
			this.coloredButtonCancel.RepeatKey = false;
			this.coloredButtonCancel.Transparent = true;
			this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
			this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonCancel_Click);
			// 
			// transparentLabelPleaseWait
			// 
            resources.ApplyResources(this.transparentLabelPleaseWait, "transparentLabelPleaseWait");
			this.transparentLabelPleaseWait.AutoSize = false;
			this.transparentLabelPleaseWait.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.transparentLabelPleaseWait.Blink = 0;
			this.transparentLabelPleaseWait.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelPleaseWait.Framed = false;
			this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
			this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabelPleaseWait.Transparent = false;
			// 
			// panelTexts
			// 
            resources.ApplyResources(this.panelTexts, "panelTexts");
			this.panelTexts.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.panelTexts.Controls.Add(this.tpOldCannula);
			this.panelTexts.Controls.Add(this.tpNewCannula);
			this.panelTexts.Controls.Add(this.transparentPanel2);
			this.panelTexts.Controls.Add(this.tpUpperLid);
			this.panelTexts.Controls.Add(this.transparentPanel3);
			this.panelTexts.Controls.Add(this.transparentPanel1);
			this.panelTexts.Controls.Add(this.transparentLabel8);
			this.panelTexts.Controls.Add(this.labelClick);
			this.panelTexts.Controls.Add(this.coloredButtonDone);
			this.panelTexts.Controls.Add(this.transparentLabel5);
			this.panelTexts.Controls.Add(this.coloredButtonOpen);
			this.panelTexts.Controls.Add(this.transparentLabel6);
			this.panelTexts.Controls.Add(this.transparentLabelRemoveUpperLid);
			this.panelTexts.Controls.Add(this.transparentLabel2);
			this.panelTexts.Controls.Add(this.transparentLabel3);
			this.panelTexts.Controls.Add(this.transparentLabel1);
			this.panelTexts.Controls.Add(this.transparentLabel4);
			this.panelTexts.Name = "panelTexts";
			// 
			// tpOldCannula
			// 
            resources.ApplyResources(this.tpOldCannula, "tpOldCannula");
			this.tpOldCannula.Controls.Add(this.pictureBoxRemoveNeedle);
			this.tpOldCannula.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.tpOldCannula.Framed = true;
			this.tpOldCannula.Name = "tpOldCannula";
			this.tpOldCannula.PenColor = System.Drawing.Color.Black;
			this.tpOldCannula.Transparent = false;
			// 
			// pictureBoxRemoveNeedle
			// 
            resources.ApplyResources(this.pictureBoxRemoveNeedle, "pictureBoxRemoveNeedle");
			this.pictureBoxRemoveNeedle.Name = "pictureBoxRemoveNeedle";
			this.pictureBoxRemoveNeedle.Click += new System.EventHandler(this.pictureBoxRemoveNeedle_Click);
			// 
			// tpNewCannula
			// 
            resources.ApplyResources(this.tpNewCannula, "tpNewCannula");
			this.tpNewCannula.Controls.Add(this.pictureBoxMountNeedle);
			this.tpNewCannula.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.tpNewCannula.Framed = true;
			this.tpNewCannula.Name = "tpNewCannula";
			this.tpNewCannula.PenColor = System.Drawing.Color.Black;
			this.tpNewCannula.Transparent = false;
			// 
			// pictureBoxMountNeedle
			// 
            resources.ApplyResources(this.pictureBoxMountNeedle, "pictureBoxMountNeedle");
			this.pictureBoxMountNeedle.Name = "pictureBoxMountNeedle";
			this.pictureBoxMountNeedle.Click += new System.EventHandler(this.pictureBoxMountNeedle_Click);
			// 
			// transparentPanel2
			// 
			resources.ApplyResources(this.transparentPanel2, "transparentPanel2");
			this.transparentPanel2.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanel2.Framed = true;
			this.transparentPanel2.Name = "transparentPanel2";
			this.transparentPanel2.PenColor = System.Drawing.Color.Gray;
			this.transparentPanel2.Transparent = false;
			// 
			// tpUpperLid
			// 
            resources.ApplyResources(this.tpUpperLid, "tpUpperLid");
			this.tpUpperLid.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.tpUpperLid.Controls.Add(this.pictureBoxUpperLid);
			this.tpUpperLid.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.tpUpperLid.Framed = true;
			this.tpUpperLid.Name = "tpUpperLid";
			this.tpUpperLid.PenColor = System.Drawing.Color.Black;
			this.tpUpperLid.Transparent = false;
			// 
			// pictureBoxUpperLid
			// 
            resources.ApplyResources(this.pictureBoxUpperLid, "pictureBoxUpperLid");
			this.pictureBoxUpperLid.Name = "pictureBoxUpperLid";
			this.pictureBoxUpperLid.Click += new System.EventHandler(this.pictureBoxUpperLid_Click);
			this.pictureBoxUpperLid.ParentChanged += new System.EventHandler(this.pictureBoxUpperLid_ParentChanged);
			// 
			// transparentPanel3
			// 
			resources.ApplyResources(this.transparentPanel3, "transparentPanel3");
			this.transparentPanel3.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentPanel3.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanel3.Framed = true;
			this.transparentPanel3.Name = "transparentPanel3";
			this.transparentPanel3.PenColor = System.Drawing.Color.Gray;
			this.transparentPanel3.Transparent = false;
			// 
			// transparentPanel1
			// 
			resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
			this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanel1.Framed = true;
			this.transparentPanel1.Name = "transparentPanel1";
			this.transparentPanel1.PenColor = System.Drawing.Color.Gray;
			this.transparentPanel1.Transparent = false;
			// 
			// transparentLabel8
			// 
			resources.ApplyResources(this.transparentLabel8, "transparentLabel8"); this.transparentLabel8.AutoSize = false;
			this.transparentLabel8.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel8.Blink = 0;
			this.transparentLabel8.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel8.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel8.Framed = false;
			this.transparentLabel8.Name = "transparentLabel8";
			this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel8.Transparent = false;
			// 
			// labelClick
			// 
            resources.ApplyResources(this.labelClick, "labelClick");
			this.labelClick.AutoSize = false;
			this.labelClick.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.labelClick.Blink = 0;
			this.labelClick.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.labelClick.FrameColor = System.Drawing.Color.Black;
			this.labelClick.Framed = false;
			this.labelClick.Name = "labelClick";
			this.labelClick.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.labelClick.Transparent = false;
			// 
			// transparentLabel6
			// 
			resources.ApplyResources(this.transparentLabel6, "transparentLabel6"); this.transparentLabel6.AutoSize = false;
			this.transparentLabel6.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel6.Blink = 0;
			this.transparentLabel6.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel6.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel6.Framed = false;
			this.transparentLabel6.Name = "transparentLabel6";
			this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel6.Transparent = false;
			// 
			// transparentLabelRemoveUpperLid
			// 
			resources.ApplyResources(this.transparentLabelRemoveUpperLid, "transparentLabelRemoveUpperLid"); this.transparentLabelRemoveUpperLid.AutoSize = false;
			this.transparentLabelRemoveUpperLid.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabelRemoveUpperLid.Blink = 0;
			this.transparentLabelRemoveUpperLid.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabelRemoveUpperLid.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelRemoveUpperLid.Framed = false;
			this.transparentLabelRemoveUpperLid.Name = "transparentLabelRemoveUpperLid";
			this.transparentLabelRemoveUpperLid.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabelRemoveUpperLid.Transparent = false;
			// 
			// pictureBoxLarge
			// 
            resources.ApplyResources(this.pictureBoxLarge, "pictureBoxLarge");
			this.pictureBoxLarge.Name = "pictureBoxLarge";
			this.pictureBoxLarge.Click += new System.EventHandler(this.pictureBoxLarge_Click);
			// 
			// transparentLabel7
			// 
            resources.ApplyResources(this.transparentLabel7, "transparentLabel7"); this.transparentLabel7.AutoSize = false;
			this.transparentLabel7.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.transparentLabel7.Blink = 0;
			this.transparentLabel7.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel7.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel7.Framed = false;
			this.transparentLabel7.Name = "transparentLabel7";
			this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel7.Transparent = false;
			// 
			// FormChangeNeedle
			// 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.transparentLabel7);
			this.Controls.Add(this.transparentLabelPleaseWait);
			this.Controls.Add(this.transparentLabelHeading);
			this.Controls.Add(this.coloredButtonCancel);
			this.Controls.Add(this.panelTexts);
			this.Controls.Add(this.coloredButtonClose);
			this.Controls.Add(this.pictureBoxLarge);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChangeNeedle";
			this.Activated += new System.EventHandler(this.FormChangeNeedle_Activated);
			// Mono raises no Activated on this form: run it when shown.
			this.VisibleChanged += new System.EventHandler(this.FormChangeNeedle_Activated);
			this.Click += new System.EventHandler(this.pictureBoxLarge_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormChangeNeedle_Closing);
			this.panelTexts.ResumeLayout(false);
			this.tpOldCannula.ResumeLayout(false);
			this.tpNewCannula.ResumeLayout(false);
			this.tpUpperLid.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// phaseRacksAreIn only hides the please-wait label and leaves the buttons as they were,
		/// since RacksAreIn closes the form right afterwards.
		/// </summary>
		private void SetPhase(Phases DonePhase)
		{
			switch (DonePhase)
			{
				case (Phases.phaseBeforeOpen):
				{
					coloredButtonDone.Enabled    = false;
					coloredButtonOpen.Enabled    = true;
					coloredButtonCancel.Enabled    = true;
					panelTexts.Visible = true;
					transparentLabelPleaseWait.Visible = false;
				}
					break;
				case (Phases.phaseAfterOpen):
				{
					coloredButtonDone.Enabled    = false;
					coloredButtonOpen.Enabled    = false;
					coloredButtonCancel.Enabled    = true;
					panelTexts.Visible = false;
					transparentLabelPleaseWait.Visible = true;
				}
					break;
				case (Phases.phaseRacksAreOut):
				{
					coloredButtonDone.Enabled    = true;
					coloredButtonOpen.Enabled    = false;
					coloredButtonCancel.Enabled    = true;				
					panelTexts.Visible = true;
					transparentLabelPleaseWait.Visible = false;
				}
					break;
				case (Phases.phaseAfterDone):
				{
					coloredButtonDone.Enabled    = false;
					coloredButtonOpen.Enabled    = false;
					coloredButtonCancel.Enabled    = true;
					panelTexts.Visible = false;
					transparentLabelPleaseWait.Visible = true;
				}
					break;
				case (Phases.phaseRacksAreIn):
				{
					transparentLabelPleaseWait.Visible = false;
				}
					break;
			}
		}

		/// <summary>
		/// Passes true so the rack code is read fresh for this change.
		/// </summary>
		private void coloredButtonOpen_Click(object sender, System.EventArgs e)
		{
			ReOpen(true);
		}

		private void coloredButtonDone_Click(object sender, System.EventArgs e)
		{
			// Switches to the waiting phase before calling the controller, so Done and Open are
			// disabled while it works.
			SetPhase(Phases.phaseAfterDone);
			try
			{
                formInitial.theIViewController.CancelOpenReagentRack();
                formInitial.theIViewController.CancelOpenVialRack();
                formInitial.theIViewController.ChangeNeedle(false, rackCode); 
                formInitial.theIViewController.ResetHistory();
			}
			catch (Exception ex)
			{
				// On failure the message is shown and the form stays in the waiting phase with
				// only Cancel enabled.
				FormYesNo.ShowDialog(string.Format("Change needle error {0}", ex.Message));
				SetPhase(Phases.phaseAfterDone);
			}
		}


		/// <summary>
		/// Restores the actions dialog and its status tab and clears the reference in formActions
		/// before closing; the Closing handler then clears formInitial.formChangeNeedle.
		/// </summary>
		private void DoClose()
		{
			formInitial.SetLastDialog(DialogForm.DialogFormActions);
			formInitial.DoShow(DialogForm.DialogFormActions);
			formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditActions);
			formInitial.formActions.theChangeNeedleForm = null;
			this.Close();
		}

		public void DoCancel()

		{
			// The Open button is enabled only in phaseBeforeOpen (and initially), so its state
			// tells whether a needle change was started.
			if (coloredButtonOpen.Enabled == true)
			{
				// war noch kein Öffnen, einfach das Fenster schliessen
				DoClose();
			}
			else
			{
				// After Open, cancelling stops the rack openings and the needle change but does
				// not close the form itself; it remains in the waiting phase.
				SetPhase(Phases.phaseAfterDone);
				formInitial.theIViewController.CancelOpenReagentRack();
				formInitial.theIViewController.CancelOpenVialRack();
				formInitial.theIViewController.CancelChangeNeedle(rackCode);				
			}
		}

		/// <summary>
		/// Also wired to the Close button, so both buttons take the same cancel path.
		/// </summary>
		private void coloredButtonCancel_Click(object sender, System.EventArgs e)
		{
			DoCancel();
		}

		private void FormChangeNeedle_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Re-enables the reagent and vial indicators that the constructor turned off.
			formInitial.formChangeNeedle = null;
			formInitial.formStatus.EnableReagentAndVialIndicators(true);
		}

        /// <summary>
        /// Called from outside when the racks have moved out; this is the only path that enables
        /// Done.
        /// </summary>
        public void RacksAreOut()
        {
            SetPhase(Phases.phaseRacksAreOut);
        }


        public void RacksAreIn()

        {
            SetPhase(Phases.phaseRacksAreIn);
            DoClose();
        }
        /// <summary>
        /// On an exception the user sees the message and only Cancel stays enabled, through
        /// phaseAfterDone.
        /// </summary>
        public void ReOpen(bool setRackCode)
        {
            SetPhase(Phases.phaseAfterOpen);
            try
            {
                if (setRackCode)
                {
                    rackCode = formInitial.theIViewController.CurrentReagentSetCode();
                }
                formInitial.theIViewController.ChangeNeedle(true);
            }
            catch (Exception ex)
            {
                FormYesNo.ShowDialog(string.Format("Change needle error {0}", ex.Message));
                SetPhase(Phases.phaseAfterDone);
            }
        }

		private void pictureBoxUpperLid_Click(object sender, System.EventArgs e)
		{
		}

		private void pictureBoxRemoveNeedle_Click(object sender, System.EventArgs e)
		{

		}

		private void pictureBoxMountNeedle_Click(object sender, System.EventArgs e)
		{

		}

		private void pictureBoxLarge_Click(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Disables the status bar and records this dialog as the last one shown, reaching
		/// formInitial through formActions.
		/// </summary>
		public void OnShowForm()
		{
			formInitial.formActions.formInitial.FormStatusEnable(false);
			formInitial.formActions.formInitial.SetLastDialog(DialogForm.DialogFormChangeNeedle);
		}

		/// <summary>
		/// Only hides the please-wait label; buttons and phase are left unchanged.
		/// </summary>
		public void Activate()
		{
			transparentLabelPleaseWait.Visible = false;
		}

		private void pictureBoxUpperLid_ParentChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Also runs on VisibleChanged, which fires when the form is hidden as well as shown, so
		/// each step here must be harmless when repeated.
		/// </summary>
		private void FormChangeNeedle_Activated(object sender, System.EventArgs e)
		{
			formInitial.FormStatusEnable(false);
			formInitial.ActivateStatusMessages();
			formInitial.formChangeNeedle = this;
			// Both labels are hidden each time the form is activated, whatever the designer
			// resources set.
			this.labelClick.Visible = false;
			this.transparentLabel8.Visible = false;

		}

	}
}
