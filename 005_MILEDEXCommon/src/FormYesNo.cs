/*
 * Shows messages through one shared dialog instance, either modally with a chosen button set or
 * non-modally as a progress note. The ShowDialog overloads set the timeout in showDialogTime and
 * start timer1. The four-argument overload then fills the texts, lays out the buttons through
 * Activate and FormYesNo_Resize, and blocks in Form.ShowDialog while holding locker. The modal
 * dialog ends when a button or matching key sets DialogResult, when timer1_Tick finds the timeout
 * passed, or on a focus loss more than five seconds after theShowTime. Other threads call
 * InvokeShowDialog, which queues the text and runs the dialog on aFormToInvokeOn's thread; Show
 * and DoHide drive the non-modal mode.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using System.Threading;

namespace MILEDEX.Common
{
	/// <summary>
	/// Shared message dialog with Yes, No, OK and Cancel buttons.
	/// </summary>
	public class FormYesNo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Seconds after theShowTime at which timer1_Tick cancels a modal dialog; 0 turns the
		/// timeout off.
		/// </summary>
		public static int showDialogTime = SHOW_DIALOG_TIMEOUT;

		/// <summary>
		/// Pixel sizes that FormYesNo_Resize subtracts from the form's Height and Width when
		/// placing the buttons, panel and marker label.
		/// </summary>
		private const int CAPTION_HEIGHT = 34;
		private const int BORDER_WIDTH = 8;
		private const int YMARGIN = 8;
		private const int SHOW_DIALOG_TIMEOUT = 120;

		private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel1;
		/// <summary>
		/// Holds the message text inside transparentPanel1; its size follows the panel in
		/// FormYesNo_Resize.
		/// </summary>
		private System.Windows.Forms.Label labelYesNoCancel;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonNo;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonYes;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonOK;
		/// <summary>
		/// Marker shown to the right of the panel; its text comes from SetLabelTypeText.
		/// </summary>
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Form SendingForm;

		public delegate void UpdateTimeHandler(String s);
		/// <summary>
		/// Chooses the marker text for the next dialog; every ShowDialog and Show call sets it
		/// before calling Activate.
		/// </summary>
		private static LabelType theLabelType = LabelType.Dynamic;

		/// <summary>
		/// True for modal dialogs and false for Show; it selects countdown or dot-appending in
		/// timer1_Tick and makes DoHide do nothing. It stays true after a modal dialog returns
		/// until the next Show.
		/// </summary>
		private static bool ShowDialogType = false;

		/// <summary>
		/// Last button set passed to Activate, read by FormYesNo_Resize to place the buttons.
		/// </summary>
		private System.Windows.Forms.MessageBoxButtons msgBoxButtons;

		/// <summary>
		/// Protected, so callers go through the static methods, which all use theFormYesNo.
		/// </summary>
		protected FormYesNo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Mono's ShowDialog disables every open form, this one too if Show left it hidden but open (CE only the others): enable it when shown.
			this.VisibleChanged += delegate { this.Enabled = true; };
		}

		// Windows CE brings a form it shows to the front, Mono leaves it where it stood: bring it up once shown.
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (value)
				BringToFront();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Serializes modal dialogs across threads, so a second caller waits until the first dialog
		/// returns. Monitor locks are reentrant, so it does not block a nested call on the same
		/// thread.
		/// </summary>
		public static Object locker = new Object();
		/// <summary>
		/// FIFO of texts waiting for InvokedShowDialog; it is locked because InvokeShowDialog can
		/// add to it from any thread.
		/// </summary>
		private static ArrayList texts = new ArrayList();
		/// <summary>
		/// The single instance every static method works on, so labels, layout and timer state
		/// carry over from one call to the next.
		/// </summary>
		private static FormYesNo theFormYesNo = new FormYesNo();
		/// <summary>
		/// Must be set before InvokeShowDialog is used, since it is dereferenced there without a
		/// check.
		/// </summary>
		public static Form aFormToInvokeOn;
		/// <summary>
		///    Hantera knappanslagningar med knapp tillordnad tangent.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The key code is cast straight to a char, e.g. Keys.Y (89) gives 'Y'. The first
			// button whose text starts with that char is clicked, and hidden buttons are not
			// skipped.
			char keyChar = (char)e.KeyValue;
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ColoredButton)
				{
					if (((ColoredButton)ctrl).Text.StartsWith(keyChar.ToString()))
					{
						((ColoredButton)ctrl).DoClick();
						// Returning here keeps the base handler from seeing a key that a button
						// has already handled.
						return;
					}
				}
			}
			base.OnKeyDown (e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ColoredButton)
				{
					// Stops at the first button whose TryAction accepts the char; the base handler
					// still runs afterwards.
					if ((ctrl as ColoredButton).TryAction(e.KeyChar) == true) break;
				}
			}
			base.OnKeyPress (e);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormYesNo));
      this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
      this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
      this.labelYesNoCancel = new System.Windows.Forms.Label();
      this.coloredButtonNo = new MILEDEX.WinCEControls.ColoredButton();
      this.coloredButtonYes = new MILEDEX.WinCEControls.ColoredButton();
      this.labelType = new System.Windows.Forms.Label();
      this.coloredButtonOK = new MILEDEX.WinCEControls.ColoredButton();
      this.timer1 = new System.Windows.Forms.Timer();
      this.transparentPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // coloredButtonCancel
      // 
      resources.ApplyResources(this.coloredButtonCancel, "coloredButtonCancel");
      this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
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
      // transparentPanel1
      // 
      resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
      this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
      this.transparentPanel1.Controls.Add(this.labelYesNoCancel);
      this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
      this.transparentPanel1.Framed = false;
      this.transparentPanel1.Name = "transparentPanel1";
      this.transparentPanel1.PenColor = System.Drawing.Color.Black;
      this.transparentPanel1.Transparent = false;
      // 
      // labelYesNoCancel
      // 
      resources.ApplyResources(this.labelYesNoCancel, "labelYesNoCancel");
      this.labelYesNoCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
      this.labelYesNoCancel.Name = "labelYesNoCancel";
      // 
      // coloredButtonNo
      // 
      resources.ApplyResources(this.coloredButtonNo, "coloredButtonNo");
      this.coloredButtonNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
      this.coloredButtonNo.BackColorControl = null;
      this.coloredButtonNo.Blink = 0;
      this.coloredButtonNo.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
      this.coloredButtonNo.LastControl = null;
      this.coloredButtonNo.MultipleLines = false;
      this.coloredButtonNo.Name = "coloredButtonNo";
      this.coloredButtonNo.NextControl = null;
      this.coloredButtonNo.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNo.NormalImage")));
      this.coloredButtonNo.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNo.PressedImage")));
      this.coloredButtonNo.RepeatKey = false;
      this.coloredButtonNo.Transparent = true;
      this.coloredButtonNo.Type = MILEDEX.WinCEControls.KeyType.NoKey;
      this.coloredButtonNo.Click += new System.EventHandler(this.coloredButtonNo_Click);
      // 
      // coloredButtonYes
      // 
      resources.ApplyResources(this.coloredButtonYes, "coloredButtonYes");
      this.coloredButtonYes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
      this.coloredButtonYes.BackColorControl = null;
      this.coloredButtonYes.Blink = 0;
      this.coloredButtonYes.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
      this.coloredButtonYes.LastControl = null;
      this.coloredButtonYes.MultipleLines = false;
      this.coloredButtonYes.Name = "coloredButtonYes";
      this.coloredButtonYes.NextControl = null;
      this.coloredButtonYes.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonYes.NormalImage")));
      this.coloredButtonYes.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonYes.PressedImage")));
      this.coloredButtonYes.RepeatKey = false;
      this.coloredButtonYes.Transparent = true;
      this.coloredButtonYes.Type = MILEDEX.WinCEControls.KeyType.YesKey;
      this.coloredButtonYes.Click += new System.EventHandler(this.coloredButtonYes_Click);
      // 
      // labelType
      // 
      resources.ApplyResources(this.labelType, "labelType");
      this.labelType.Name = "labelType";
      // 
      // coloredButtonOK
      // 
      resources.ApplyResources(this.coloredButtonOK, "coloredButtonOK");
      this.coloredButtonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
      this.coloredButtonOK.BackColorControl = null;
      this.coloredButtonOK.Blink = 0;
      this.coloredButtonOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
      this.coloredButtonOK.LastControl = null;
      this.coloredButtonOK.MultipleLines = false;
      this.coloredButtonOK.Name = "coloredButtonOK";
      this.coloredButtonOK.NextControl = null;
      this.coloredButtonOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.NormalImage")));
      this.coloredButtonOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.PressedImage")));
      this.coloredButtonOK.RepeatKey = false;
      this.coloredButtonOK.Transparent = true;
      this.coloredButtonOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
      this.coloredButtonOK.Click += new System.EventHandler(this.coloredButtonOK_Click);
      // 
      // timer1
      // 
      this.timer1.Interval = 1000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // FormYesNo
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
      this.ControlBox = false;
      this.Controls.Add(this.coloredButtonOK);
      this.Controls.Add(this.labelType);
      this.Controls.Add(this.coloredButtonYes);
      this.Controls.Add(this.coloredButtonNo);
      this.Controls.Add(this.transparentPanel1);
      this.Controls.Add(this.coloredButtonCancel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormYesNo";
      this.Load += new System.EventHandler(this.FormYesNo_Load);
      this.LostFocus += new System.EventHandler(this.FormYesNo_LostFocus);
      this.Resize += new System.EventHandler(this.FormYesNo_Resize);
      this.transparentPanel1.ResumeLayout(false);
      this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// theDefault is used only in Dynamic mode, e.g. Activate with OK and Dynamic gives "!".
		/// </summary>
		private void SetLabelTypeText(String theDefault)
		{
			switch (theLabelType)
			{
				case LabelType.None:
					labelType.Text = "";
					break;
				case LabelType.ExclamationMark:
					labelType.Text = "!";
					break;
				case LabelType.QuestionMark:
					labelType.Text = "?";
					break;
				case LabelType.Dynamic:
					labelType.Text = theDefault;
					break;
			}
		}
		/// <summary>
		/// Hides all four buttons for the non-modal Show mode and relays out. msgBoxButtons is left
		/// unchanged, so FormYesNo_Resize places the hidden buttons by the previous button set.
		/// </summary>
		private void Activate(bool anyButtonVisible)
		{
			coloredButtonCancel.Visible = false;
			coloredButtonOK.Visible = false;
			coloredButtonYes.Visible = false;
			coloredButtonNo.Visible = false;
			SetLabelTypeText("");
			FormYesNo_Resize(this, new System.EventArgs());
		}
		/// <summary>
		/// The Left values set for YesNoCancel are overwritten by FormYesNo_Resize at the end. The
		/// default branch's 57 and 246 remain only for button sets FormYesNo_Resize has no case
		/// for, such as OKCancel.
		/// </summary>
		private void Activate(MessageBoxButtons mbButtons)
		{
			msgBoxButtons = mbButtons;
			switch (mbButtons)
			{
				// No button is shown. The dialog ends through the timer, a focus loss or a key
				// matched in OnKeyDown.
				case MessageBoxButtons.AbortRetryIgnore:
					coloredButtonCancel.Visible = false;
					coloredButtonOK.Visible = false;
					coloredButtonYes.Visible = false;
					coloredButtonNo.Visible = false;
					SetLabelTypeText("!");
					break;
				case MessageBoxButtons.YesNoCancel:
					coloredButtonCancel.Visible = true;
					coloredButtonOK.Visible = false;
					coloredButtonYes.Visible = true;
					coloredButtonNo.Visible = true;
					coloredButtonYes.Left = 16;
					coloredButtonNo.Left = 152;
					SetLabelTypeText("?");
					break;
				case MessageBoxButtons.OK:
					coloredButtonCancel.Visible = false;
					coloredButtonOK.Visible = true;
					coloredButtonYes.Visible = false;
					coloredButtonNo.Visible = false;
					SetLabelTypeText("!");
					break;
				default:
					coloredButtonCancel.Visible = false;
					coloredButtonOK.Visible = false;
					coloredButtonYes.Visible = true;
					coloredButtonNo.Visible = true;
					coloredButtonYes.Left = 57;
					coloredButtonNo.Left = 246;
					SetLabelTypeText("?");
					break;
			}
			FormYesNo_Resize(this, new System.EventArgs());
		}

		/// <summary>
		/// showDialogTime 0 disables the timeout, but timer1 still runs so each tick raises the
		/// form.
		/// </summary>
		public static DialogResult ShowDialog(String text)
		{
			showDialogTime = 0;
			theFormYesNo.timer1.Enabled = true;
			return ShowDialog(text, "", MessageBoxButtons.OK, LabelType.Dynamic);
		}

		/// <summary>
		/// Timeout is in seconds and timer1 ticks every 1000 ms, so with 10 the Cancel comes on the
		/// first tick after 10 s.
		/// </summary>
		public static DialogResult ShowDialog(String text, int timeout)
		{
			showDialogTime = timeout;
			theFormYesNo.timer1.Enabled = true;
			return ShowDialog(text, "", MessageBoxButtons.OK, LabelType.Dynamic);
		}

		/// <summary>
		/// Runs on aFormToInvokeOn's thread and takes the oldest queued text.
		/// </summary>
		private static void InvokedShowDialog(object obj, System.EventArgs e)
		{
			String s;
			lock (texts)
			{
				s = texts[0] as String;
				texts.RemoveAt(0);
			}
			// The default InvokeShowDialog passes exactly SHOW_DIALOG_TIMEOUT and selects a plain
			// OK dialog. Any other value selects the buttonless AbortRetryIgnore layout. The
			// default branch resets showDialogTime to 0 before showing; the other keeps the requested time.
			if (showDialogTime == SHOW_DIALOG_TIMEOUT)
			{
				ShowDialog(s);
			}
			else
			{
				theFormYesNo.timer1.Enabled = true;
				ShowDialog(s, "", MessageBoxButtons.AbortRetryIgnore, LabelType.Dynamic);
			}

		}

		public static void InvokeShowDialog(String text, int showTime)
		{
			lock (texts)
			{
				// The text is queued before Invoke so that InvokedShowDialog finds it.
				texts.Add(text);
			}
			showDialogTime = showTime;
			// Invoke waits for the handler, so the calling thread blocks until the dialog is
			// dismissed.
			aFormToInvokeOn.Invoke(new EventHandler(InvokedShowDialog));
		}

		public static void InvokeShowDialog(String text)
		{
			InvokeShowDialog(text, SHOW_DIALOG_TIMEOUT);
		}

		/// <summary>
		/// text2 becomes the window caption.
		/// </summary>
		public static DialogResult ShowDialog(String text, String text2)
		{
			showDialogTime = 0;
			theFormYesNo.timer1.Enabled = true;
			return ShowDialog(text, text2, MessageBoxButtons.OK, LabelType.Dynamic);
		}

		/// <summary>
		/// Untimed dialog with the caller's button set and an empty caption.
		/// </summary>
		public static DialogResult ShowDialog(String text, MessageBoxButtons mbButtons)
		{
			showDialogTime = 0;
			theFormYesNo.timer1.Enabled = true;
			return ShowDialog(text, "", mbButtons, LabelType.Dynamic);
		}
		
		public static DialogResult ShowDialog(String text, String text2, MessageBoxButtons mbButtons)
		{
			showDialogTime = 0;
			theFormYesNo.timer1.Enabled = true;
			return ShowDialog(text, text2, mbButtons, LabelType.Dynamic);
		}
		
		/// <summary>
		/// Called directly, this overload neither enables timer1 nor resets showDialogTime; the
		/// overloads above do both before calling it.
		/// </summary>
		public static DialogResult ShowDialog(String text, String text2, MessageBoxButtons mbButtons, LabelType labelType)
		{
			DialogResult dr = DialogResult.OK;
			bool cursorHidden = false;
			lock (locker)
			{
				try
				{
					theFormYesNo.Text = text2;
					theFormYesNo.labelYesNoCancel.Text = text;
					theLabelType = labelType;
					theFormYesNo.Activate(mbButtons);
					// Recorded before showing, since both the timeout and the five-second
					// LostFocus grace count from it.
					theShowTime = System.DateTime.Now;
					// Paired with Cursor.Show below, which also runs in the catch if anything
					// throws.
					Cursor.Hide();
					cursorHidden = true;
					// Switches timer1_Tick to countdown mode and makes DoHide ignore calls during
					// the dialog.
					ShowDialogType = true;
					theFormYesNo.labelYesNoCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
					// Blocks until a button, the timer or a focus loss sets DialogResult. If
					// anything throws, the exception is swallowed and the caller gets Cancel.
					dr = theFormYesNo.ShowDialog();
					theFormYesNo.timer1.Enabled = false;
					Cursor.Show();
					cursorHidden = false;
				}
				catch (Exception)
				{
					theFormYesNo.timer1.Enabled = false;
					if (cursorHidden) Cursor.Show();
					dr = DialogResult.Cancel;
				}
			}
			return dr; // Result
		}

		/// <summary>
		/// Non-modal message with no buttons and no marker; exceptions are swallowed. Once timer1
		/// is on, each second adds a dot, so "Wait" reads "Wait..." after three ticks.
		/// </summary>
		public static void Show(String text)
		{
			try
			{
				theFormYesNo.labelYesNoCancel.Text = text;
				theFormYesNo.Text = "";
				theLabelType = LabelType.None;
				theFormYesNo.Activate(false);
				theShowTime = System.DateTime.Now;
				theFormYesNo.labelYesNoCancel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				Cursor.Hide();
				ShowDialogType = false;
				theFormYesNo.Show();
				theFormYesNo.timer1.Enabled = true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Hides the form and stops the dots, unless the last call was a modal dialog.
		/// </summary>
		public static void DoHide()
		{   
			if (FormYesNo.ShowDialogType) return;
			theFormYesNo.timer1.Enabled = false;
			theFormYesNo.Hide();
		}

		/// <summary>
		/// Setting DialogResult on the modal form ends ShowDialog with that value; timer1 is
		/// stopped first so no tick can override it. The other button handlers follow the same
		/// pattern.
		/// </summary>
		private void coloredButtonCancel_Click(object sender, System.EventArgs e)
		{
			theFormYesNo.timer1.Enabled = false;
			this.DialogResult = DialogResult.Cancel;
		}
		
		/// <summary>
		/// Hides the form and, if SendingForm is set, re-enables it, raises it and clears it so it
		/// is restored only once.
		/// </summary>
		private void CloseUp()
		{
			this.Hide();
			if (SendingForm != null)
			{
				SendingForm.Enabled = true;
				SendingForm.BringToFront();
				SendingForm.Show();
				SendingForm = null;
			}
		}

		private void coloredButtonYes_Click(object sender, System.EventArgs e)
		{
			theFormYesNo.timer1.Enabled = false;
			this.DialogResult = DialogResult.Yes;
		}

		private void coloredButtonNo_Click(object sender, System.EventArgs e)
		{
			theFormYesNo.timer1.Enabled = false;
			this.DialogResult = DialogResult.No;
		}

		private void coloredButtonOK_Click(object sender, System.EventArgs e)
		{
			theFormYesNo.timer1.Enabled = false;
			this.DialogResult = DialogResult.OK;       
		}
		/// <summary>
		/// Time of the last Show or ShowDialog, shared by timer1_Tick and FormYesNo_LostFocus.
		/// </summary>
		static DateTime theShowTime;
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Raised on every tick, modal or not, so the form stays above others.
			this.BringToFront();
			if (ShowDialogType)
			{
				if (showDialogTime == 0)
				{
					return;
				}
				// E.g. shown at t=0 with showDialogTime 10, the first tick after t=10 s cancels.
				if (theShowTime.AddSeconds(showDialogTime) < System.DateTime.Now)
				{
					theFormYesNo.timer1.Enabled = false;
					this.DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				theFormYesNo.labelYesNoCancel.Text += ".";
			}
		}

		/// <summary>
		/// Buttons sit on one row above the bottom margin. With Height 240 and button height 40,
		/// Top is 240-40-8-34 = 158 and the panel height is 240-40-16-34 = 150.
		/// </summary>
		private void FormYesNo_Resize(object sender, System.EventArgs e)
		{
			coloredButtonNo.Top = Height - coloredButtonNo.Height - YMARGIN - CAPTION_HEIGHT;
			coloredButtonOK.Top = coloredButtonNo.Top;
			coloredButtonYes.Top = coloredButtonNo.Top;
			coloredButtonCancel.Top = coloredButtonNo.Top;
			labelType.Left = this.Width - labelType.Width - 8;
			transparentPanel1.Width = (Width - labelType.Width - BORDER_WIDTH);
			transparentPanel1.Height = (Height - coloredButtonNo.Height - 2 * YMARGIN - CAPTION_HEIGHT);
      labelYesNoCancel.Height = transparentPanel1.Height - 2;
			labelYesNoCancel.Width = transparentPanel1.Width - 2;
			switch (msgBoxButtons)
			{
				case MessageBoxButtons.OK:
					// Integer division throughout. With Width 320 and button width 80, No and OK
					// sit at 120, Yes at 20 and Cancel at 160+60 = 220.
					coloredButtonNo.Left = (Width / 2) - (coloredButtonNo.Width / 2);
					coloredButtonYes.Left = (coloredButtonNo.Left / 2) - (coloredButtonNo.Width / 2);
					break;
				case MessageBoxButtons.YesNo:
					// With Width 320 and button width 80, Yes is centred on the first quarter at
					// 40 and No on the third at 200.
					coloredButtonYes.Left = (Width / 4) - (coloredButtonYes.Width / 2);
					coloredButtonNo.Left = (3 * Width /  4) - (coloredButtonNo.Width / 2);
					break;
				case MessageBoxButtons.YesNoCancel:
					coloredButtonNo.Left = (Width / 2) - (coloredButtonNo.Width / 2);
					coloredButtonYes.Left = (coloredButtonNo.Left / 2) - (coloredButtonNo.Width / 2);
					break;
			}
			coloredButtonOK.Left = coloredButtonNo.Left;
			// Cancel is always placed from No's position, even when hidden.
			coloredButtonCancel.Left = (Width /2) + (coloredButtonNo.Left / 2);
		}

		private void FormYesNo_Load(object sender, System.EventArgs e)
		{
		}

		private void FormYesNo_LostFocus(object sender, System.EventArgs e)
		{

			// Losing focus within 5 seconds of showing is ignored. After that, any focus loss
			// returns Cancel.
			// Mono destroys a closed dialog's window (CE hides it) and raises LostFocus then: only a question still shown is cancelled.
			if (Visible && theShowTime.AddSeconds(5) < System.DateTime.Now)
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
