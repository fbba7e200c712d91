/*
 * Forwards print commands to the shared FormInitial.Printer and shows that printer's status
 * messages in a small pop-up form. Each static helper passes through CheckPrinter, which drops the
 * call and resets the printer's DTR line while an error is pending. The instance subscribes to the
 * printer's StatusEvent. It turns each status into localized text, collects that text in the
 * static printerMessage, and runs SetLabel on the form's thread. SetLabel either shows the last
 * lines of the text or hides the form. A timer, a tap, or losing focus hides the form and turns on
 * the status-bar error indicator, and PrinterNotReady reopens the form from that indicator.
 */
using System;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using MILEDEX.WinCEControls;
using MILEDEX.Printer;
using MILEDEX.Printer.XE_50;
using MILEDEX.OSAccess;

namespace MILEDEX.UserGUI
{
	#region FormPrinterMessages

	public class FormPrinterMessages : System.Windows.Forms.Form
	{
		#region Members

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Timer timer1;
		private FormInitial formInitial;
		private const int NR_FEEDPRINTOUT_LINES = 8;
		/// <summary>
		/// Set by status events for communication errors, faults, and the Exception and Sleep
		/// printer states. Cleared only by ResetPrinter.
		/// </summary>
		private static bool resetBeforePrintout = false;
		/// <summary>
		/// Newline-terminated lines of pending printer messages, shared by all instances and by the
		/// event and UI paths. An empty string means the printer is OK.
		/// </summary>
		private static string printerMessage = "";
		/// <summary>
		/// Milliseconds before the pop-up hides itself: 60000 ms is 60 s.
		/// </summary>
		private const int TIMEOUT_HIDE_FORM = 60000;
		/// <summary>
		/// Marker value that is compared by string equality. It is never added to printerMessage.
		/// </summary>
		private const string PERIODIC_MESSAGE = "Periodic Message";

		#endregion Members

		#region Methods

		public static void Query(bool exceptionQuery)
		{
			if (CheckPrinter())
			{
				FormInitial.Printer.Query(exceptionQuery);
			}
		}

		public static void SelectFont(PrintCommands.FontSize fontSize)
		{
			if (CheckPrinter())
			{
				FormInitial.Printer.SelectFont(fontSize);
			}
		}
	
		public static void PrintLine(string s)
		{
			if (CheckPrinter())
			{
				FormInitial.Printer.PrintLine(s);
			}
		}
		public static void PrintLine(string s, bool WordWrap)
		{
			if (CheckPrinter())
			{
				FormInitial.Printer.PrintLine(s, WordWrap);
			}
		}
	
		/// <summary>
		/// CheckPrinter is evaluated once, before the loop. A count of zero or less sends nothing.
		/// </summary>
		public static void FeedLines(int NrOfLines)
		{
			if (CheckPrinter())
			{
				for (int i = 0; i < NrOfLines; i++)
				{
				FormInitial.Printer.SendLine(""); 
				}
			}
		}

		public static void FeedPrintOut()
		{
			FeedLines(NR_FEEDPRINTOUT_LINES);
		}

		public static void Print32Dashes()
		{
			PrintDashes(32);
		}

		public static void Print24Dashes()
		{
			PrintDashes(24);
		}

		public static void PrintDashes(int noOfDashes)
		{
			PrintChars('-', noOfDashes);
		}

		public static void Print24Underlines()
		{
			PrintUnderlines(24);
		}

		public static void Print32Underlines()
		{
			PrintUnderlines(32);
		}

		public static void PrintUnderlines(int noOfUnderlines)
		{
			PrintChars('_', noOfUnderlines);
		}

		/// <summary>
		/// Builds n copies of the character. For example, ('-', 3) gives "---". The string is sent
		/// through SendString, not SendLine, and a count of zero still sends an empty string.
		/// </summary>
		public static void PrintChars(char c, int noOfChars)
		{
			string chrs = "";
			for (int i = 0; i < noOfChars; i++)
			{
				chrs += c;
			}
			if (CheckPrinter())
			{
				FormInitial.Printer.SendString(chrs); 
			}
		}

		public static void SendLine(string s)
		{
			if (CheckPrinter())
			{
				FormInitial.Printer.SendLine(s); 
			}
		}

		public static void SendString(string s)
		{
			// This forwards to Printer.Print, not Printer.SendString.
			if (CheckPrinter())
			{
				FormInitial.Printer.Print(s);
			}
		}

		/// <summary>
		/// Returns false once per pending condition, so the command being attempted is dropped. If
		/// both conditions hold, only the reset flag is cleared, so the next call also resets and
		/// returns false, and only the call after that passes.
		/// </summary>
		private static bool CheckPrinter()
		{
			if (resetBeforePrintout)
			{
				ResetPrinter();
				return false;
			}
			if (printerMessage != "")
			{
				ResetPrinter();
				printerMessage = "";
				return false;
			}
			return true;
		}

		private static void ResetPrinter()
		{
			FormInitial.Printer.ResetDTR();
			resetBeforePrintout = false;
		}

		private void SetLabel(Object sender, EventArgs e)
		{
			labelMessage.Text = "";
			// With no message, the form is hidden if it or the error indicator is showing, so an
			// OK status clears both.
			if (printerMessage == "")
			{
				if (this.Visible || this.formInitial.formStatus.PrinterErrorIndicatorIsVisible())
				{
					Sound.PlayClick();
					formInitial.formStatus.ShowPrinterErrorIndicator(false);
					timer1.Enabled = false;
					this.Hide();
				}
			}
			else
			{
				string[] messages;
				lock (printerMessage)
				{
					messages = printerMessage.Split("\n".ToCharArray());
				}
				int firstToShow = 0;
				// Only the last 10 split elements are shown. Because the text ends with "\n", the
				// last element is empty. For example, 12 elements gives firstToShow = 2, and
				// elements 2 to 11 are shown.
				if (messages.GetLength(0) > 10)
					firstToShow = messages.GetLength(0) - 10;
				for (int i = firstToShow; i < messages.GetLength(0); i++)
				{
					labelMessage.Text += messages[i] + "\n";
				}
				Sound.PlayClick();
				formInitial.formStatus.ShowPrinterErrorIndicator(false);
				// Each new message restarts the 60 s hide timer.
				timer1.Interval = TIMEOUT_HIDE_FORM;
				timer1.Enabled = true;
				this.Show();
			}
		}

		/// <summary>
		/// If the message was earlier collapsed into the status-bar indicator, it is reopened
		/// centered. Returns whether the pop-up is now showing.
		/// </summary>
		public bool PrinterNotReady()
		{
			if (this.formInitial.formStatus.PrinterErrorIndicatorIsVisible())
			{
				this.ShowCentered();
				formInitial.formStatus.ShowPrinterErrorIndicator(false);
			}
			return this.Visible;
		}

		public FormPrinterMessages(FormInitial f)
		{
			InitializeComponent();
			this.formInitial = f;
			labelMessage.Text = "";
			// Printer is static, so this subscription keeps the form referenced by the printer for
			// as long as it exists.
			FormInitial.Printer.StatusEvent += new MILEDEX.Printer.XE_50.PrintCommands.StatusEventHandler(Printer_StatusEvent);
			this.LostFocus += new EventHandler(FormPrinterMessages_LostFocus);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrinterMessages));
			this.labelMessage = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			resources.ApplyResources(this.labelMessage, "labelMessage");
			this.labelMessage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelMessage.Name = "labelMessage";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// FormPrinterMessages
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPrinterMessages";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormPrinterMessages_MouseUp);
			this.ResumeLayout(false);
		}
		#endregion

		public void ShowCentered()
		{
			// Centers the form on the point (400, 300). For example, a Width of 300 gives Left =
			// 250.
			this.Left = 400 - this.Width/2 ;
			this.Top = 300 - this.Height/2;
			timer1.Interval = TIMEOUT_HIDE_FORM;
			timer1.Enabled = true;
			this.Show();
		}

		public void ShowMessage(string s)
		{
			lock (this.labelMessage.Text)
			{
				// The message is rebuilt from the label's current text plus the new line. SetLabel
				// then redraws the label from printerMessage, again limited to 10 lines.
				printerMessage = this.labelMessage.Text;
				printerMessage = printerMessage + s + "\n";
			}
			this.Invoke(new EventHandler(this.SetLabel));
		}

		private void Printer_StatusEvent(object sender, CommEventArgs e)
		{
			string addText;
			// "Not Set" stays when the message type is not Status or ExceptionCause, or when no
			// inner case matches. Below it becomes "" and clears every pending message.
			addText = "Not Set";
			switch (e.Message)
			{
				case MessageType.Status:
				case MessageType.ExceptionCause:
					switch (e.Condition)
					{
						case ConditionType.CommandError:
							addText = formInitial.LocRM.GetString("stringPrinterCommandError") +  e.ConditionValue.ToString();
							break;
						case ConditionType.DoorStatus:
							switch (e.ConditionValue)
							{
								case "Door closed":
									addText = "";
									break;
								default:
									addText = formInitial.LocRM.GetString("stringPrinterCloseDoor");
									break;
							}
							break;
						case ConditionType.PaperStatus:
							if (e.ConditionValue == "Paper OK")
							{
								addText =  "";
							}
							else			//media not ready
							{
								addText = formInitial.LocRM.GetString("stringPrinterLoadPaper");
							}
							break;
						case ConditionType.CommunicationsError:
							addText =  formInitial.LocRM.GetString("stringPrinterCommunicationError");
							resetBeforePrintout = true;
							break;
						case ConditionType.Reset:
							addText = "";
							break;
						case ConditionType.FaultDetected:
							switch (e.ConditionValue)
							{
								case "Printhead fault":
									addText = formInitial.LocRM.GetString("stringPrinterFaultDetected0");
									break;
								case "Logic board fault":
									addText = formInitial.LocRM.GetString("stringPrinterFaultDetected1");
									break;
								case "Paper source fault":
									addText = formInitial.LocRM.GetString("stringPrinterFaultDetected2");
									break;
							}
							// The reset is requested even when the fault value matched none of the
							// three texts.
							resetBeforePrintout = true;
							break;
						case ConditionType.PagePositionA:
							addText = "";
							break;
						case ConditionType.PrinterState:
							switch (e.ConditionValue)
							{
								case "On-line":
									addText = "";
									break;
								case "Off-line":
									addText = formInitial.LocRM.GetString("stringPrinterOffline");
									break;
								case "Exception":
									addText = formInitial.LocRM.GetString("stringPrinterException");
									resetBeforePrintout = true;
									break;
								case "Sleep":
									addText = formInitial.LocRM.GetString("stringPrinterSleep");
									resetBeforePrintout = true;
									break;
							}
							break;
						case ConditionType.PeriodicMessage:
							 addText = PERIODIC_MESSAGE;
							 break;
					}
					break;
			}
			if (addText == "Not Set")
			{
				addText = "";
			}

			// An OK-type status clears all accumulated text rather than removing a single line. A
			// periodic message leaves the text unchanged but still refreshes the form.
			if (addText == "")
				printerMessage = "";
			else if (addText != PERIODIC_MESSAGE)
				printerMessage += addText + "\n";

			// Invoke runs SetLabel on the thread that owns the form, where the label, timer and
			// visibility can be changed.
			this.Invoke(new EventHandler(this.SetLabel));
		}

		private void FormPrinterMessages_LostFocus(object sender, EventArgs e)
		{
			// Losing focus collapses a pending message into the status-bar indicator. An empty
			// message leaves the form as it is.
			if (printerMessage != "")
			{
				formInitial.formStatus.ShowPrinterErrorIndicator(true);
				timer1.Enabled = false;
				this.Hide();
			}
		}
		
		public void DoShow()
		{
		    base.Show();
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			formInitial.formStatus.ShowPrinterErrorIndicator(true);
			// Disabling the timer makes it fire only once per showing.
			timer1.Enabled = false;
			this.Hide();
		}

		private void FormPrinterMessages_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A tap anywhere on the form dismisses it to the indicator, as the timeout does.
			formInitial.formStatus.ShowPrinterErrorIndicator(true);
			timer1.Enabled = false;
			this.Hide();
		}

		// Windows CE brings a form it shows to the front, Mono leaves it where it stood: bring it up once shown.
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (value)
				BringToFront();
		}
		
		#endregion Methods
	}

	#endregion FormPrinterMessages
}
