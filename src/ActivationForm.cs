/*
 * A fixed dialog with one key field whose OK and Cancel buttons close it with the matching
 * DialogResult. The key is checked only when Verify_key_available is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

/// <summary>
/// Asks for a licence key. OK closes the dialog; the caller then asks Verify_key_available for the
/// licensing library's verdict on the key typed.
/// </summary>
public sealed class ActivationForm : Form
{
	private TLLInterface licensing = new TLLInterface(ImageResources.GetBinaryData(), StringTable.aso(40030217));
	private Label lblKey;
	private TextBox txtKey;
	private Button btnOk;
	private Button btnCancel;

	public ActivationForm()
	{
		InitializeComponent();
	}

	public bool Verify_key_available()
	{
		// Passes the text as typed, with no trimming, so an empty box is passed as an empty
		// string.
		return licensing.ActivateKey(txtKey.Text);
	}

	void InitializeComponent()
	{
		this.lblKey = new Label();
		this.txtKey = new TextBox();
		this.btnOk = new Button();
		this.btnCancel = new Button();
		this.lblKey.AutoSize = true;
		this.lblKey.Location = new Point(12, 18);
		this.lblKey.Text = "Licence key:";
		this.txtKey.Location = new Point(100, 15);
		this.txtKey.Name = "txtKey";
		this.txtKey.Size = new Size(260, 20);
		this.btnOk.DialogResult = DialogResult.OK;
		this.btnOk.Location = new Point(204, 50);
		this.btnOk.Name = "btnOk";
		this.btnOk.Text = "OK";
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.Location = new Point(285, 50);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Text = "Cancel";
		this.AcceptButton = this.btnOk;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new Size(374, 86);
		this.Controls.AddRange(new Control[] { this.lblKey, this.txtKey, this.btnOk, this.btnCancel });
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Activation";
	}
}
