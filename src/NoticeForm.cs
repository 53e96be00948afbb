/*
 * A base dialog that lays out a title, a notice text and one OK button; its subclasses only choose
 * the title and the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A fixed notice with an OK button: the demo notice after a refused key, and the error notice of
/// the progress forms.
/// </summary>
public class NoticeForm : Form
{
	private Label lblNotice;
	private Button btnOk;

	/// <summary>
	/// Protected, so notices are made only through subclasses such as the two below.
	/// </summary>
	protected NoticeForm(string title, string notice)
	{
		this.lblNotice = new Label();
		this.btnOk = new Button();
		this.lblNotice.Location = new Point(12, 12);
		// The label keeps this fixed size, so a longer notice wraps and is then cut off at the
		// bottom.
		this.lblNotice.Size = new Size(350, 50);
		this.lblNotice.Text = notice;
		// OK closes the dialog through its DialogResult. No CancelButton is set, so Escape does
		// not close it.
		this.btnOk.DialogResult = DialogResult.OK;
		this.btnOk.Location = new Point(287, 70);
		this.btnOk.Name = "btnOk";
		this.btnOk.Text = "OK";
		this.AcceptButton = this.btnOk;
		this.ClientSize = new Size(374, 104);
		this.Controls.AddRange(new Control[] { this.lblNotice, this.btnOk });
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = title;
	}
}

public sealed class DemoNoticeForm : NoticeForm
{
	public DemoNoticeForm() : base("Demo version", "The key was not accepted. The demo version moves at most 20 items a folder; activate a licence to move them all.")
	{
	}
}

public sealed class ErrorDialog : NoticeForm
{
	public ErrorDialog() : base("Error", StringTable.aso(40016095))
	{
	}
}
