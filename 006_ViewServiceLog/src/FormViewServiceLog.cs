/*
 * Shows the service log in a list box, one entry for each run of identical consecutive lines, and
 * lets the user refresh the list, print it, or pick an entry to see recommended measures. The
 * constructor builds the controls and then tries to open the printer into a static field; if that
 * throws, the Print button is hidden. Loading the form and the Refresh button both rebuild the
 * list from a fixed log file path. Printing walks the entries already in the list rather than
 * rereading the file. Closing releases the printer, if one was opened, and exits the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using MILEDEX.WinCEControls;
using MILEDEX.Printer.XE_50;


namespace ViewServiceLog
{
	/// <summary>
	/// Purpose: Form that shows the Service Log file.
	/// </summary>
	public class FormViewServiceLog : System.Windows.Forms.Form
    {
        #region Private variables

        //Control mask
        private MILEDEX.WinCEControls.ColoredButton coloredButtonClose;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonRefresh;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonPrint;
        private System.Windows.Forms.ListBox listBoxServiceLog;

        //Other variables
        public static MILEDEX.Printer.XE_50.PrintCommands myPrinter;        
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the FormViewServiceLog class.
        /// </summary>
        public FormViewServiceLog()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // If opening the printer throws, myPrinter stays null and the catch hides the Print
            // button so its handler cannot be reached; the Close handler checks for null for the
            // same reason.
            try
            {
                myPrinter = new PrintCommands(2);
            }
            catch
            {
                coloredButtonPrint.Visible = false;
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        /// <summary>
        /// Initialize the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxServiceLog = new System.Windows.Forms.ListBox();
            this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonRefresh = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonPrint = new MILEDEX.WinCEControls.ColoredButton();
            // 
            // listBoxServiceLog
            // 
            this.listBoxServiceLog.Size = new System.Drawing.Size(794, 522);
            this.listBoxServiceLog.SelectedIndexChanged += new System.EventHandler(this.listBoxServiceLog_SelectedIndexChanged);
            // 
            // coloredButtonClose
            // 
            this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonClose.Blink = 0;
            this.coloredButtonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonClose.Location = new System.Drawing.Point(528, 520);
            this.coloredButtonClose.NormalImage = null;
            this.coloredButtonClose.PressedImage = null;
            this.coloredButtonClose.RepeatKey = false;
            this.coloredButtonClose.Size = new System.Drawing.Size(120, 48);
            this.coloredButtonClose.Text = "Close";
            this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonClose.Click += new System.EventHandler(this.coloredButton1_Click);
            // 
            // coloredButtonRefresh
            // 
            this.coloredButtonRefresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonRefresh.Blink = 0;
            this.coloredButtonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonRefresh.Location = new System.Drawing.Point(144, 520);
            this.coloredButtonRefresh.NormalImage = null;
            this.coloredButtonRefresh.PressedImage = null;
            this.coloredButtonRefresh.RepeatKey = false;
            this.coloredButtonRefresh.Size = new System.Drawing.Size(120, 48);
            this.coloredButtonRefresh.Text = "Refresh";
            this.coloredButtonRefresh.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonRefresh.Click += new System.EventHandler(this.coloredButtonRefresh_Click);
            // 
            // coloredButtonPrint
            // 
            this.coloredButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonPrint.Blink = 0;
            this.coloredButtonPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonPrint.Location = new System.Drawing.Point(336, 520);
            this.coloredButtonPrint.NormalImage = null;
            this.coloredButtonPrint.PressedImage = null;
            this.coloredButtonPrint.RepeatKey = false;
            this.coloredButtonPrint.Size = new System.Drawing.Size(120, 48);
            this.coloredButtonPrint.Text = "Print";
            this.coloredButtonPrint.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrint.Click += new System.EventHandler(this.coloredButtonPrint_Click);
            // 
            // FormViewServiceLog
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.ClientSize = new System.Drawing.Size(794, 568);
            this.Controls.Add(this.coloredButtonPrint);
            this.Controls.Add(this.coloredButtonRefresh);
            this.Controls.Add(this.coloredButtonClose);
            this.Controls.Add(this.listBoxServiceLog);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.Text = "Service Log";
            this.Load += new System.EventHandler(this.Form1_Load);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            //Show the form
			System.Windows.Forms.Application.Run(new FormViewServiceLog());
		}

        /// <summary>
        /// Refreshes the list box from the file
        /// </summary>
        public void RefreshListBox()
        {
            try
            {
                // Each refresh starts from an empty list; if reading fails partway, the entries
                // added so far stay and the empty catch hides the error.
                listBoxServiceLog.Items.Clear();

                using (StreamReader sr = new StreamReader(@"\NAND Store\MCU\LogFile.txt"))
                {
                    String line;
                    // Holds the pending entry that later identical lines are folded into; it is
                    // added to the list only once a different line arrives or the file ends.
                    ServiceLogItem serviceLogItem = null;

                    while ((line = sr.ReadLine()) != null)
                    {
                        if (serviceLogItem == null)
                        {
                            serviceLogItem = new ServiceLogItem(line);
                        }
                        else
                        {
                            ServiceLogItem newServiceLogItem = new ServiceLogItem(line);
                            // Consecutive lines with the same joined text collapse into one entry:
                            // lines A, A, A, B give entry A with replica 3, and B becomes the new
                            // pending entry. Repeats that are not adjacent stay separate.
                            if (serviceLogItem.originalString == newServiceLogItem.originalString)
                            {
                                serviceLogItem.replica++;
                            }
                            else
                            {
                                listBoxServiceLog.Items.Add(serviceLogItem);
                                serviceLogItem = new ServiceLogItem(line);
                            }
                        }
                    }
                    // The pending entry has not been added when the loop ends; it is added unless
                    // its text is empty, so a blank final line is dropped.
                    if (serviceLogItem.originalString != "")
                    {
                        listBoxServiceLog.Items.Add(serviceLogItem);
                    }
                    
                }
            }
            catch (Exception)
            {
            }
        }

        #region Private Methods
        /// <summary>
        /// Fill the list box
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Fixed 800 by 600 form, with the list widened to the full form width.
            this.Width = 800;
            this.Height = 600;
            listBoxServiceLog.Width = 800;
            
            // Update the view
            RefreshListBox();

            Cursor.Show();
        }

        #region Button events

        /// <summary>
        /// Close the form
        /// </summary>
        private void coloredButton1_Click(object sender, EventArgs e)
        {
            // Release the printer before closing; myPrinter is null when opening it failed in the
            // constructor.
            if (myPrinter != null)
                myPrinter.Close();

            this.Close();
            // Exit ends the message loop started in Main, so the process stops.
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Shows the measures for the item the user selects
        /// </summary>
        private void listBoxServiceLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxServiceLog.SelectedIndex > -1)
            {
                // Every item is a ServiceLogItem because RefreshListBox adds nothing else, so the
                // cast result is used without a null check.
                ServiceLogItem serviceLogItem = listBoxServiceLog.SelectedItem as ServiceLogItem;
                // Lines without a tab, unparsable command fields and unmapped command numbers all
                // end up Unknown, so they get this short message with the raw text as the title.
                if (serviceLogItem.command == ServiceLogItem.Commands.Unknown)
                {
                    MessageBox.Show("No measures to recommend", serviceLogItem.originalString);
                    return;
                }
                // The title joins the command name and the error text, e.g. "MoveRelativeX |
                // Encoder timeout" for command 4 with error code 10.
                MessageBox.Show("Measures:\n" + serviceLogItem.Measures() + "\n\nCommand Description:\n" + serviceLogItem.CommandDescription(), serviceLogItem.command.ToString() + " | " + serviceLogItem.ErrorCode(serviceLogItem.errorCode));
            }
        }

        /// <summary>
        /// Update the list box
        /// </summary>
        private void coloredButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshListBox();
        }

        /// <summary>
        /// Print the log file
        /// </summary>
        private void coloredButtonPrint_Click(object sender, EventArgs e)
        {
            
            // The finally block restores the normal cursor even when a printer call throws.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // An exception from any printer call lands in the catch and is reported only as
                // "Printer not ready".
                myPrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points8);
                myPrinter.PrintLine("");
                myPrinter.PrintLine("");
                myPrinter.PrintLine("");
                myPrinter.PrintLine(String.Format("Service log - {0}", System.DateTime.Now.ToShortDateString()));
                myPrinter.PrintLine("");

                // Prints the entries currently in the list, so the output reflects the last
                // refresh rather than the current file; ToStringShort leaves out the command name
                // and error text shown on screen.
                foreach (ServiceLogItem serviceLogItem in listBoxServiceLog.Items)
                {
                    myPrinter.PrintLine(serviceLogItem.ToStringShort());
                }
                myPrinter.PrintLine("");
                myPrinter.PrintLine("End of Service log");
                myPrinter.PrintLine("");
                myPrinter.PrintLine("");
                myPrinter.PrintLine("");
                myPrinter.PrintLine("");
                myPrinter.PrintLine("");
            }
            catch
            {
                MessageBox.Show("Printer not ready");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #endregion
    }
}
