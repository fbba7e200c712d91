using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MILEDEX.OSAccess;
using MILEDEX.WinCEControls;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// The service code dialog of the actions screen (FormSIP holds the same fields for the
	/// on-screen keyboard). With service code protection an access code is asked for first.
	/// </summary>
	public class FormQuestion : Form
	{
		/// <summary>
		/// The service code commands offered in the help list.
		/// </summary>
		public string[] HelpStrings = { DELETE_MIGRATE };
		public bool AccessCodeNeeded;
		internal Label labelEnterCode;
		internal ComboboxOwnerDrawn cboxHelp;
		private SIPTextBox textBoxCode;
		private ColoredButton btnOK;
		private ColoredButton btnCancel;
		private FormInitial formInitial;
		private const string DELETE_MIGRATE = "DELETE MIGRATE";

		public FormQuestion(FormInitial f)
		{
			formInitial = f;
			InitializeComponent();
			formInitial.SetFormAttributes(this);
			ResetTheServiceCodeTimer();
		}

		private void InitializeComponent()
		{
			this.labelEnterCode = new Label();
			this.cboxHelp = new ComboboxOwnerDrawn();
			this.textBoxCode = new SIPTextBox();
			this.btnOK = new ColoredButton();
			this.btnCancel = new ColoredButton();
			this.SuspendLayout();
			this.labelEnterCode.Font = new Font("Arial", 14F, FontStyle.Bold);
			this.labelEnterCode.Bounds = new Rectangle(40, 60, 500, 30);
			this.cboxHelp.Bounds = new Rectangle(40, 100, 400, 32);
			this.cboxHelp.TextChanged += new EventHandler(this.cboxHelp_TextChanged);
			this.textBoxCode.Bounds = new Rectangle(40, 150, 400, 32);
			this.textBoxCode.UpperCase = true;
			this.textBoxCode.NextControl = this.btnOK;
			this.btnOK.Bounds = new Rectangle(460, 150, 100, 40);
			this.btnOK.Text = "OK";
			this.btnOK.Type = KeyType.OKKey;
			this.btnOK.BackColor = Color.FromArgb(153, 204, 153);
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Bounds = new Rectangle(580, 150, 100, 40);
			this.btnCancel.Text = formInitial.LocRM.GetString("strCancel");
			this.btnCancel.Type = KeyType.CancelKey;
			this.btnCancel.BackColor = Color.FromArgb(153, 204, 153);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.BackColor = Color.FromArgb(221, 221, 221);
			this.Controls.Add(this.labelEnterCode);
			this.Controls.Add(this.cboxHelp);
			this.Controls.Add(this.textBoxCode);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			for (int i = 0; i < HelpStrings.Length; i++)
			{
				this.cboxHelp.Items.Add(HelpStrings[i]);
			}
			this.Name = "FormQuestion";
			this.Text = formInitial.LocRM.GetString("strServiceCode");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Every new request for the service code starts behind the access code again when the
		/// parameters protect the service code.
		/// </summary>
		public void ResetTheServiceCodeTimer()
		{
			AccessCodeNeeded = IscusParameters.ServiceCodeProtection;
		}

		public void DoShow(bool verificationNeeded)
		{
			AccessCodeNeeded = verificationNeeded;
			SetServiceCodeAttributes();
			textBoxCode.Text = "";
			Show();
			BringToFront();
			textBoxCode.Focus();
		}

		/// <summary>
		/// Red and the access code prompt while the access code is awaited.
		/// </summary>
		private void SetServiceCodeAttributes()
		{
			BackColor = AccessCodeNeeded ? Color.Red : Color.FromArgb(221, 221, 221);
			labelEnterCode.Text = formInitial.LocRM.GetString(AccessCodeNeeded ? "strAccesCode" : "strServiceCode");
			cboxHelp.Visible = !AccessCodeNeeded;
		}

		/// <summary>
		/// Cancel: nothing more to do (no code, or a command that is done). Retry: the code is not
		/// accepted. FormSIP also takes OK (open the service GUI) and Ignore (access code accepted),
		/// but no access code or service code is held on this machine, so only the commands of
		/// the help list are carried out.
		/// </summary>
		public DialogResult ServiceCodeHandler(string code)
		{
			code = code.Trim().ToUpper();
			if (code == "")
			{
				return DialogResult.Cancel;
			}
			if (!AccessCodeNeeded && code == DELETE_MIGRATE)
			{
				foreach (string device in new string[] { OS_Access.SDMEM_CARD, OS_Access.USB_HARDDISK })
				{
					string folder = Path.Combine(device, OS_Access.MIGRATE_FOLDER);
					if (Directory.Exists(folder))
					{
						OS_Access.DeleteDirectory(folder);
					}
				}
				return DialogResult.Cancel;
			}
			return DialogResult.Retry;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (ServiceCodeHandler(textBoxCode.Text) == DialogResult.Cancel)
			{
				Hide();
				return;
			}
			textBoxCode.SelectAll();
			textBoxCode.Focus();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Hide();
		}

		private void cboxHelp_TextChanged(object sender, EventArgs e)
		{
			textBoxCode.Text = cboxHelp.Text;
		}
	}
}
