/*
 * Collects a server, a user and a password, and builds the EWS client only when OK is clicked.
 * GetClient then hands that client to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;

/// <summary>
/// Signs in to the Exchange / Office 365 server. OK signs in and closes the dialog; a failed
/// sign-in shows its message and the dialog stays open.
/// </summary>
public sealed class SourceSelectionForm : Form
{
	private IEWSClient client;
	private TextBox txtServer;
	private TextBox txtUser;
	private TextBox txtPassword;
	private Button btnOk;
	private Button btnCancel;

	public SourceSelectionForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Null until a sign-in has succeeded.
	/// </summary>
	public IEWSClient GetClient()
	{
		return client;
	}

	/// <summary>
	/// OK has no DialogResult of its own, so the dialog closes only after the client is built and
	/// this handler sets OK.
	/// </summary>
	void BtnOk_Click(object sender, EventArgs e)
	{
		try
		{
			client = EWSClient.GetEWSClient(txtServer.Text, txtUser.Text, txtPassword.Text);
			this.DialogResult = DialogResult.OK;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, StringTable.aso(40037069), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	private TextBox AddField(string label, string name, int top)
	{
		this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, top + 3), Text = label });
		TextBox box = new TextBox { Location = new Point(110, top), Name = name, Size = new Size(250, 20) };
		this.Controls.Add(box);
		return box;
	}

	void InitializeComponent()
	{
		this.txtServer = AddField("Server address:", "txtServer", 12);
		this.txtUser = AddField("User (mailbox):", "txtUser", 42);
		this.txtPassword = AddField("Password:", "txtPassword", 72);
		this.txtPassword.UseSystemPasswordChar = true;
		this.btnOk = new Button { Location = new Point(204, 106), Name = "btnOk", Text = "OK" };
		this.btnOk.Click += new EventHandler(this.BtnOk_Click);
		this.btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(285, 106), Name = "btnCancel", Text = "Cancel" };
		this.Controls.AddRange(new Control[] { this.btnOk, this.btnCancel });
		this.AcceptButton = this.btnOk;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new Size(374, 142);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Sign in to Exchange / Office 365";
	}
}
