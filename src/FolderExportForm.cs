/*
 * Lets the user choose folders from a copy of a PST folder tree, along with export options, then
 * validates the choices and the license before handing everything to an export progress form. The
 * constructor clones the caller's first root node into a checkable tree. Checking a node pushes
 * its state down to its children. Test_Node_Check sets the shared flag when any node has a checked
 * child. The Start button validates the label and destination fields, shows the activation dialog
 * when needed, and calls convert, which asks for a source client and passes the tree, storage,
 * filters and options to ExportProgressForm. Helper methods save single items to files by
 * appending an extension to a path prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Resources;

using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Storage.Pst;
using TreeksLicensingLibrary2.EasyIntegration;

public sealed class FolderExportForm : System.Windows.Forms.Form
{
	#region variables
	
	private bool IsChecked;
	private FolderInfo _folderInfo;
	private string NodeName;
	private PersonalStorage pstStorage;
	private ImageList imageList1;
	private ToolStripMenuItem selectAllToolStripMenuItem;
	private ToolStripMenuItem selectSubFolderToolStripMenuItem;
	private ToolStripMenuItem enableReminderToolStripMenuItem;
	private ToolStripMenuItem disableSelectedReminderToolStripMenuItem;
	private ToolStripMenuItem enableAutoArchiveToolStripMenuItem;
	private ToolStripMenuItem disableAutoArchiveToolStripMenuItem;
	private ToolStripMenuItem enableJunkEmailSenderToolStripMenuItem;
	private ContextMenuStrip contextMenuStrip1;
	private FolderBrowserDialog folderBrowserDialog1;
	private ImageList imageList2;
	private Panel panel1;
	private RadioButton rbtnSingle;
	private RadioButton rbtnMultiple;
	private SplitContainer splitContainer1;
	private TreeView treeView1;
	private SaveFileDialog saveFileDialog1;
	private GroupBox grpPSTFileInput;
	private RadioButton radExist;
	private TextBox txtfilepath;
	private Button btnBack;
	private Button btnMigrate;
	private GroupBox grfExPrt;
	private Label lblmsg;
	private CheckBox chkSepFile;
	private CheckBox chkdate;
	private GroupBox grpfilter;
	private Label lbl2date;
	private Label lblfromdate;
	private DateTimePicker dtpendate;
	private DateTimePicker dtpstdate;
	private PictureBox ptrpath;
	private TextBox txtdesti;
	private RadioButton rdNewlocation;
	private CheckBox chkfileatt;
	private CheckBox chklable;
	private TextBox txtlblanme;
	/// <summary>
	/// Result of Test_Node_Check: true once any node in the walked tree has a checked child.
	/// </summary>
	private bool flag = false;
	private bool chk_login = false;
	/// <summary>
	/// Gets the Name of every node whose check changes, once per event, so a name can appear many
	/// times.
	/// </summary>
	private List<string> Skip_Flders = new List<string>();
	private List<MessageInfo> MLIST = new List<MessageInfo>();
	private List<MapiMessage> TList = new List<MapiMessage>();
	private char[] numeric = {'0','1','2','3','4','5','6','7','8','9','(',')',' '};
	/// <summary>
	/// License state read by the Start button; a null MyLicense or a demo license sends the user
	/// through the activation dialog.
	/// </summary>
	TLLInterface tli = new TLLInterface(ImageResources.GetBinaryData(), StringTable.aso(40030217));
	private System.ComponentModel.IContainer components = null;
	
	#endregion
	//
	#region code
	public FolderExportForm(TreeView ta,FolderInfo fi,string strname,PersonalStorage pst)
	{
		//
		// The InitializeComponent() call is required for Windows Forms designer support.
		//
		InitializeComponent();
		
		this._folderInfo = fi;
		this.NodeName = strname;
		this.pstStorage = pst;
		
		//clean up memory
		this.treeView1.Nodes.Clear();
		//add root
		this.treeView1.Nodes.Add((TreeNode)ta.Nodes[0].Clone());
		//set root icon
		this.treeView1.Nodes[0].ImageIndex=0;
		this.treeView1.Nodes[0].SelectedImageIndex=0;
		//expand the treeview
		this.treeView1.Nodes[0].Expand();
		// Nodes[1] throws ArgumentOutOfRangeException when the root has fewer than two children;
		// the catch lets the form open anyway.
		try
		{
			//expand the treeview
			this.treeView1.Nodes[0].Nodes[1].ExpandAll();
		}
		catch(Exception exp)
		{
			
		}
		//set the root to checked
		this.treeView1.Nodes[0].Checked = true;
		
	}
	//
	private void FillTreeView(TreeView treeView1,FolderInfo finfo)
	{
		// Any exception here, for example from Nodes[1], skips the remaining steps, so the root
		// can end up unexpanded and unchecked.
		try
		{
			//clean up memory
		    treeView1.Nodes.Clear();
			//add root
			treeView1.Nodes.Add(AddChildNode(finfo));
			//re-written to name
			treeView1.Nodes[0].Text = this.NodeName;
			//set root icon
			treeView1.Nodes[0].ImageIndex=0;
			treeView1.Nodes[0].SelectedImageIndex=0;
			//expand the treeview
			treeView1.Nodes[0].Expand();
			//expand the treeview
			treeView1.Nodes[0].Nodes[1].ExpandAll();
			//set the root to checked
			treeView1.Nodes[0].Checked = true;
			
		}
		catch(Exception exp)
		{
			
		}
	}
	//will enumerate all folder and subfolders
	internal static TreeNode AddChildNode(FolderInfo finfo)
	{
		//Fill the TreeView
		TreeNode treeNode = new TreeNode(finfo.DisplayName + " (" + finfo.ContentCount + ")");
		// The progress form finds the folder again by this name and the entry id in Tag.
		treeNode.Name = finfo.DisplayName;
		treeNode.Tag = finfo.EntryIdString;
		try
		{
			// Recurses depth first, so a folder shows as "Inbox (12)" with its subfolders nested
			// below it; if GetSubFolders throws, the node keeps only the children added before the
			// failure.
			foreach (FolderInfo childinfo in finfo.GetSubFolders())
			{
				treeNode.Nodes.Add(AddChildNode(childinfo));
			}
		}
		catch(Exception exp)
		{
			
		}
		return treeNode;
	}
	
	void BtnBack_Click(object sender, EventArgs e)
	{
		// Setting DialogResult on a modally shown form closes it and returns Cancel to the caller.
		this.DialogResult = DialogResult.Cancel;
	}
	
	//saves a message in the given format
	private void SaveMailMessage(MailMessage message, string path, string format)
	{
		// The format is matched against table strings in order; any value that matches none falls
		// through to the same save as the first branch.
		if(format == StringTable.aso(40040054))
		{
			message.Save(path + StringTable.aso(40026976), SaveOptions.DefaultMsg);
		}
		else if(format == StringTable.aso(40040072))
		{
			message.Save(path + StringTable.aso(40040125), SaveOptions.DefaultEml);
		}
		else if(format == StringTable.aso(40040066))
		{
			message.Save(path + StringTable.aso(40026654), SaveOptions.DefaultHtml);
		}
		else if(format == StringTable.aso(40040087))
		{
			message.Save(path + StringTable.aso(40040118), SaveOptions.DefaultMhtml);
		}
		else if(format == StringTable.aso(40040107))
		{
			// Writes only the body text; FileMode.Create replaces an existing file of the same
			// name.
			using(FileStream stream = new FileStream(path + StringTable.aso(40026608), FileMode.Create))
			using(TextWriter writer = new StreamWriter(stream))
			{
				writer.Write(message.Body);
				writer.Flush();
			}
		}
		else
		{
			message.Save(path + StringTable.aso(40026976), SaveOptions.DefaultMsg);
		}
	}
	
	//saves a contact item
	private void SaveContact(MessageInfo info, string path)
	{
		// The cast throws InvalidCastException if the extracted item is not a contact; path is
		// joined by plain concatenation, so it must already end with a separator to name a file
		// inside a folder.
		MapiContact contact = (MapiContact)pstStorage.ExtractMessage(info).ToMapiMessageItem();
		contact.Save(path + ToFileName(contact.NameInfo.DisplayName) + StringTable.aso(40027843), ContactSaveFormat.VCard);
	}
	
	//turns an item text into a single file name
	private static string ToFileName(string name)
	{
		// Null or empty input gives an empty name, leaving only path plus extension.
		if(string.IsNullOrEmpty(name))
		{
			return string.Empty;
		}
		char[] chars = name.ToCharArray();
		char[] invalid = Path.GetInvalidFileNameChars();
		// Each invalid character becomes an underscore, e.g. "Q1: Plan" becomes "Q1_ Plan" on
		// Windows, where ':' is invalid.
		for(int i = 0; i < chars.Length; i++)
		{
			if(Array.IndexOf(invalid, chars[i]) >= 0)
			{
				chars[i] = '_';
			}
		}
		return new string(chars);
	}
	
	//saves a calendar item
	private void SaveCalendar(MessageInfo info, string path)
	{
		MapiCalendar calendar = (MapiCalendar)pstStorage.ExtractMessage(info).ToMapiMessageItem();
		calendar.Save(path + ToFileName(calendar.Subject) + StringTable.aso(40027839), AppointmentSaveFormat.Ics);
	}
	
	#region AfterCheckEvent
	void TreeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		// Setting a child's Checked raises this event again for that child, so the state reaches
		// every descendant.
		foreach (TreeNode item in e.Node.Nodes) 
		{
			item.Checked = e.Node.Checked;
		}
		Skip_Flders.Add(e.Node.Name);
	}
	#endregion
	
	#region RadioButton CheckedChanged Events
	void Rbtn0CheckedChanged(object sender, EventArgs e)
	{
		// Multiple mode checks the whole tree and locks it; leaving it unchecks everything and
		// unlocks the tree for manual selection.
		treeView1.Nodes[0].Checked=rbtnMultiple.Checked;
	    treeView1.Enabled=!rbtnMultiple.Checked;
	}
	void Rbtn1CheckedChanged(object sender, EventArgs e)
	{
		
	}
	void radio_button1_CheckedChanged(object sender, EventArgs e)
	{
		txtfilepath.Enabled = chkfileatt.Checked; 
	}
	void Chk_date_Filter_CheckedChanged(object sender, EventArgs e)
	{
		grpfilter.Enabled = chkdate.Checked;
	}
	void btnStart_Conversion(object sender, EventArgs e)
	{
		// flag must be cleared before the walk because Test_Node_Check only ever sets it.
		flag = false;
		Test_Node_Check(treeView1.Nodes[0]);
		if(chkfileatt.Checked==true && txtfilepath.Text == string.Empty ){
		       MessageBox.Show("Write Label Name ", "Write PST Utility",MessageBoxButtons.OK,MessageBoxIcon.Information);
		       txtfilepath.Focus();
		}
		else if(chklable.Checked==true && txtlblanme.Text==string.Empty)
		{
			MessageBox.Show("Write Label Name ", "Write PST Utility",MessageBoxButtons.OK,MessageBoxIcon.Information);
		    txtlblanme.Focus();
		}
		else if(chkSepFile.Checked==true && (txtdesti.Text==string.Empty || txtdesti.Text==null))
		{
			MessageBox.Show("Select Attach file destination ", "Write PST Utility",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
		else if(flag == false)
		{
			// Reached when no node in the tree has a checked child, e.g. only the root is checked
			// or nothing is.
			MessageBox.Show(StringTable.aso(40040133), "Write PST Utility",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
		else
		{
			// With a full license, convert runs with chk_login unchanged, which is false unless an
			// earlier activation set it.
			if(tli.MyLicense == null || tli.MyLicense.IsDemo)
	        {
	        	ActivationForm lkeywindow = new ActivationForm();
		        DialogResult dr=lkeywindow.ShowDialog();
		        // Cancelling the activation dialog ends the click without exporting.
		        if (dr == System.Windows.Forms.DialogResult.OK)
		        {
		            bool isKeyAvailable=lkeywindow.Verify_key_available();
		            if (isKeyAvailable)
		            {
		            	chk_login = true;
		                convert();
		            }
		            else
		            {
		            	chk_login = true;
		            	DemoNoticeForm bnform = new DemoNoticeForm();
				     	bnform.ShowDialog();
		            }
		        }
	        }
			else
			{
				convert();
			}
		}
	}
	void convert(){
		SourceSelectionForm sourceForm = new SourceSelectionForm();
		if(sourceForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
			ExportProgressForm f1 = null;
			string labelName = string.Empty;
			// If both boxes are checked, chkfileatt wins: "A" in txtfilepath and "B" in txtlblanme
			// gives "A"; with neither box checked the label stays empty.
			if(chkfileatt.Checked || chklable.Checked)
			{
				labelName = chkfileatt.Checked ? txtfilepath.Text : txtlblanme.Text;
			}
			
			// Both branches build the same progress form and differ only in the mode string passed
			// as its fifth argument.
			if(rbtnMultiple.Checked == true){ 
				f1 = new ExportProgressForm(sourceForm.GetClient(), pstStorage, treeView1, this.NodeName, StringTable.aso(40040196), StringTable.aso(40040222), chk_login, radExist.Checked, labelName, chkdate.Checked, dtpstdate.Value, dtpendate.Value, chkSepFile.Checked, txtdesti.Text, rdNewlocation.Checked);
				DialogResult dr=f1.ShowDialog();
				if(dr==System.Windows.Forms.DialogResult.OK)
				{
					MessageBox.Show(StringTable.aso(40040238), "Write PST Utility",MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(StringTable.aso(40032489), "Write PST Utility",MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else if(rbtnSingle.Checked == true)
			{  
				// The selection is checked again so the single mode refuses to start with no
				// checked folder.
				flag = false;
				Test_Node_Check(treeView1.Nodes[0]);
				if(flag)
				{
					f1 = new ExportProgressForm(sourceForm.GetClient(), pstStorage, treeView1, this.NodeName, StringTable.aso(40040302), StringTable.aso(40040222), chk_login, radExist.Checked, labelName, chkdate.Checked, dtpstdate.Value, dtpendate.Value, chkSepFile.Checked, txtdesti.Text, rdNewlocation.Checked);
					DialogResult dr=f1.ShowDialog();
					
					if(dr==System.Windows.Forms.DialogResult.OK){
						MessageBox.Show(StringTable.aso(40040238), "Write PST Utility",MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(StringTable.aso(40032489), "Write PST Utility",MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}else{
					MessageBox.Show(StringTable.aso(40040319), "Write PST Utility",MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
	}
	void chkSepFileCheckedChanged(object sender, EventArgs e)
	{
		txtdesti.Enabled = chkSepFile.Checked;
		ptrpath.Enabled = chkSepFile.Checked;
	}
	void ptimgClick(object sender, EventArgs e)
	{
		// txtdesti is read-only, so this dialog is the only way to fill the destination.
		DialogResult dx2=folderBrowserDialog1.ShowDialog();
			if(dx2==DialogResult.OK)
			{
				txtdesti.Text=folderBrowserDialog1.SelectedPath;
			}
	}
	void chkDesChanged(object sender, EventArgs e)
	{
		txtfilepath.Enabled=chkfileatt.Checked && radExist.Checked;
	}
	void chklableCheckedChanged(object sender, EventArgs e)
	{
		txtlblanme.Enabled =chklable.Checked && rdNewlocation.Checked ;
	}
	
	//
	
	void blabkCheckedChanged(object sender, EventArgs e)
	{
		// radExist and rdNewlocation share a group box and exclude each other; each option enables
		// only its own checkbox, and its text box only when that checkbox is also checked.
		chklable.Enabled=rdNewlocation.Checked;
		chkfileatt.Enabled=radExist.Checked;
		txtfilepath.Enabled=radExist.Checked && chkfileatt.Checked;
		txtlblanme.Enabled =rdNewlocation.Checked && chklable.Checked;
	}
	void rdNewlocationCheckedChanged(object sender, EventArgs e)
	{
		chkfileatt.Enabled=radExist.Checked;
		chklable.Enabled=rdNewlocation.Checked;
		txtfilepath.Enabled=radExist.Checked && chkfileatt.Checked;
		txtlblanme.Enabled =rdNewlocation.Checked && chklable.Checked;
	}
	
	#endregion
	#endregion
	
	#region helper functions
   //check nodes checked or not
	private void Test_Node_Check(TreeNode tn)
	{
		int count = 0;
		
		// Counts checked direct children of this node only, then recurses, so a checked leaf adds
		// nothing by itself.
		if(tn.Nodes.Count > 0)
		{
			foreach(TreeNode tn1 in tn.Nodes)
			{
				bool isTrue = tn1.Checked; 
				if(isTrue)
				{
					count++;
				}
			}
		}
		
		if(tn.Nodes.Count > 0)
		{
			foreach(TreeNode tn1 in tn.Nodes)
			{
				Test_Node_Check(tn1);
			}
		}
		// The flag is only set here, and its callers clear it first; a subtree with no checked
		// children leaves it as it was.
		if(count > 0 )
		{
			flag = true;
		}
	}
	//
	#endregion
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	#region Designer code
	/// <summary>
	/// The designer sets rbtnMultiple, radExist and chkSepFile to checked before their handlers are
	/// attached, so those defaults raise no events; the tree starts disabled to match multiple
	/// mode.
	/// </summary>
	void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderExportForm));
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.selectSubFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.enableReminderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.disableSelectedReminderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.enableAutoArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.disableAutoArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.enableJunkEmailSenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.imageList2 = new System.Windows.Forms.ImageList(this.components);
		this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
		this.panel1 = new System.Windows.Forms.Panel();
		this.rbtnSingle = new System.Windows.Forms.RadioButton();
		this.rbtnMultiple = new System.Windows.Forms.RadioButton();
		this.splitContainer1 = new System.Windows.Forms.SplitContainer();
		this.treeView1 = new System.Windows.Forms.TreeView();
		this.btnBack = new System.Windows.Forms.Button();
		this.btnMigrate = new System.Windows.Forms.Button();
		this.grfExPrt = new System.Windows.Forms.GroupBox();
		this.ptrpath = new System.Windows.Forms.PictureBox();
		this.txtdesti = new System.Windows.Forms.TextBox();
		this.lblmsg = new System.Windows.Forms.Label();
		this.chkSepFile = new System.Windows.Forms.CheckBox();
		this.chkdate = new System.Windows.Forms.CheckBox();
		this.grpfilter = new System.Windows.Forms.GroupBox();
		this.lbl2date = new System.Windows.Forms.Label();
		this.lblfromdate = new System.Windows.Forms.Label();
		this.dtpendate = new System.Windows.Forms.DateTimePicker();
		this.dtpstdate = new System.Windows.Forms.DateTimePicker();
		this.grpPSTFileInput = new System.Windows.Forms.GroupBox();
		this.txtlblanme = new System.Windows.Forms.TextBox();
		this.chklable = new System.Windows.Forms.CheckBox();
		this.chkfileatt = new System.Windows.Forms.CheckBox();
		this.rdNewlocation = new System.Windows.Forms.RadioButton();
		this.radExist = new System.Windows.Forms.RadioButton();
		this.txtfilepath = new System.Windows.Forms.TextBox();
		this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
		this.contextMenuStrip1.SuspendLayout();
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.grfExPrt.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ptrpath)).BeginInit();
		this.grpfilter.SuspendLayout();
		this.grpPSTFileInput.SuspendLayout();
		this.SuspendLayout();
		// 
		// imageList1
		// 
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "Search message.png");
		this.imageList1.Images.SetKeyName(1, "Personal Folders.ico");
		this.imageList1.Images.SetKeyName(2, "Output_Folder.ico");
		this.imageList1.Images.SetKeyName(3, "Calendar folder.ico");
		// 
		// selectAllToolStripMenuItem
		// 
		this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
		this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.selectAllToolStripMenuItem.Text = "Select All(Ctrl + A)";
		// 
		// selectSubFolderToolStripMenuItem
		// 
		this.selectSubFolderToolStripMenuItem.Name = "selectSubFolderToolStripMenuItem";
		this.selectSubFolderToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.selectSubFolderToolStripMenuItem.Text = "Select Subfolders";
		// 
		// enableReminderToolStripMenuItem
		// 
		this.enableReminderToolStripMenuItem.Name = "enableReminderToolStripMenuItem";
		this.enableReminderToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.enableReminderToolStripMenuItem.Text = "Enable Reminder";
		// 
		// disableSelectedReminderToolStripMenuItem
		// 
		this.disableSelectedReminderToolStripMenuItem.Name = "disableSelectedReminderToolStripMenuItem";
		this.disableSelectedReminderToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.disableSelectedReminderToolStripMenuItem.Text = "Disable Reminder";
		// 
		// enableAutoArchiveToolStripMenuItem
		// 
		this.enableAutoArchiveToolStripMenuItem.Name = "enableAutoArchiveToolStripMenuItem";
		this.enableAutoArchiveToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.enableAutoArchiveToolStripMenuItem.Text = "Enable Archive";
		// 
		// disableAutoArchiveToolStripMenuItem
		// 
		this.disableAutoArchiveToolStripMenuItem.Name = "disableAutoArchiveToolStripMenuItem";
		this.disableAutoArchiveToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.disableAutoArchiveToolStripMenuItem.Text = "Disable Archive";
		// 
		// enableJunkEmailSenderToolStripMenuItem
		// 
		this.enableJunkEmailSenderToolStripMenuItem.Name = "enableJunkEmailSenderToolStripMenuItem";
		this.enableJunkEmailSenderToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
		this.enableJunkEmailSenderToolStripMenuItem.Text = "Enable Junk Email";
		// 
		// contextMenuStrip1
		// 
		this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
								this.enableJunkEmailSenderToolStripMenuItem,
								this.disableAutoArchiveToolStripMenuItem,
								this.enableAutoArchiveToolStripMenuItem,
								this.disableSelectedReminderToolStripMenuItem,
								this.enableReminderToolStripMenuItem,
								this.selectSubFolderToolStripMenuItem,
								this.selectAllToolStripMenuItem});
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new System.Drawing.Size(161, 158);
		// 
		// imageList2
		// 
		this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
		this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList2.Images.SetKeyName(0, "Admin.png");
		this.imageList2.Images.SetKeyName(1, "tletter.ico");
		this.imageList2.Images.SetKeyName(2, "l_Letter.ico");
		this.imageList2.Images.SetKeyName(3, "Calendar.ico");
		this.imageList2.Images.SetKeyName(4, "Inbox.ico");
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.rbtnSingle);
		this.panel1.Controls.Add(this.rbtnMultiple);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(821, 39);
		this.panel1.TabIndex = 1;
		// 
		// rbtnSingle
		// 
		this.rbtnSingle.AutoSize = true;
		this.rbtnSingle.Location = new System.Drawing.Point(141, 13);
		this.rbtnSingle.Name = "rbtnSingle";
		this.rbtnSingle.Size = new System.Drawing.Size(137, 17);
		this.rbtnSingle.TabIndex = 0;
		this.rbtnSingle.Text = "Create Single PST Insert";
		this.rbtnSingle.UseVisualStyleBackColor = true;
		this.rbtnSingle.CheckedChanged += new System.EventHandler(this.Rbtn1CheckedChanged);
		// 
		// rbtnMultiple
		// 
		this.rbtnMultiple.AutoSize = true;
		this.rbtnMultiple.Checked = true;
		this.rbtnMultiple.Location = new System.Drawing.Point(22, 13);
		this.rbtnMultiple.Name = "rbtnMultiple";
		this.rbtnMultiple.Size = new System.Drawing.Size(106, 17);
		this.rbtnMultiple.TabIndex = 0;
		this.rbtnMultiple.TabStop = true;
		this.rbtnMultiple.Text = "Create Multiple PST Files";
		this.rbtnMultiple.UseVisualStyleBackColor = true;
		this.rbtnMultiple.CheckedChanged += new System.EventHandler(this.Rbtn0CheckedChanged);
		// 
		// splitContainer1
		// 
		this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainer1.Location = new System.Drawing.Point(0, 39);
		this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.splitContainer1.Name = "splitContainer1";
		// 
		// splitContainer1.Panel1
		// 
		this.splitContainer1.Panel1.Controls.Add(this.treeView1);
		// 
		// splitContainer1.Panel2
		// 
		this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
		this.splitContainer1.Panel2.Controls.Add(this.btnBack);
		this.splitContainer1.Panel2.Controls.Add(this.btnMigrate);
		this.splitContainer1.Panel2.Controls.Add(this.grfExPrt);
		this.splitContainer1.Panel2.Controls.Add(this.chkdate);
		this.splitContainer1.Panel2.Controls.Add(this.grpfilter);
		this.splitContainer1.Panel2.Controls.Add(this.grpPSTFileInput);
		this.splitContainer1.Size = new System.Drawing.Size(821, 455);
		this.splitContainer1.SplitterDistance = 270;
		this.splitContainer1.TabIndex = 2;
		// 
		// treeView1
		// 
		this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.treeView1.CheckBoxes = true;
		this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.treeView1.Enabled = false;
		this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.treeView1.ImageIndex = 2;
		this.treeView1.ImageList = this.imageList2;
		this.treeView1.Location = new System.Drawing.Point(0, 0);
		this.treeView1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.treeView1.Name = "treeView1";
		this.treeView1.SelectedImageIndex = 1;
		this.treeView1.ShowNodeToolTips = true;
		this.treeView1.Size = new System.Drawing.Size(270, 455);
		this.treeView1.TabIndex = 0;
		this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterCheck);
		// 
		// btnBack
		// 
		this.btnBack.BackColor = System.Drawing.Color.White;
		this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnBack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
		this.btnBack.Location = new System.Drawing.Point(275, 411);
		this.btnBack.Name = "btnBack";
		this.btnBack.Size = new System.Drawing.Size(105, 31);
		this.btnBack.TabIndex = 50;
		this.btnBack.Text = "Back";
		this.btnBack.UseVisualStyleBackColor = false;
		this.btnBack.Click += new System.EventHandler(this.BtnBack_Click);
		// 
		// btnMigrate
		// 
		this.btnMigrate.BackColor = System.Drawing.Color.White;
		this.btnMigrate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnMigrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnMigrate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
		this.btnMigrate.Location = new System.Drawing.Point(429, 410);
		this.btnMigrate.Name = "btnMigrate";
		this.btnMigrate.Size = new System.Drawing.Size(105, 31);
		this.btnMigrate.TabIndex = 51;
		this.btnMigrate.Text = "Start";
		this.btnMigrate.UseVisualStyleBackColor = false;
		this.btnMigrate.Click += new System.EventHandler(this.btnStart_Conversion);
		// 
		// grfExPrt
		// 
		this.grfExPrt.Controls.Add(this.ptrpath);
		this.grfExPrt.Controls.Add(this.txtdesti);
		this.grfExPrt.Controls.Add(this.lblmsg);
		this.grfExPrt.Controls.Add(this.chkSepFile);
		this.grfExPrt.Location = new System.Drawing.Point(14, 319);
		this.grfExPrt.Name = "grfExPrt";
		this.grfExPrt.Size = new System.Drawing.Size(520, 71);
		this.grfExPrt.TabIndex = 49;
		this.grfExPrt.TabStop = false;
		this.grfExPrt.Text = "Export destination";
		// 
		// ptrpath
		// 
		this.ptrpath.Image = ((System.Drawing.Image)(resources.GetObject("ptrpath.Image")));
		this.ptrpath.Location = new System.Drawing.Point(458, 16);
		this.ptrpath.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.ptrpath.Name = "ptrpath";
		this.ptrpath.Size = new System.Drawing.Size(49, 46);
		this.ptrpath.TabIndex = 31;
		this.ptrpath.TabStop = false;
		this.ptrpath.Click += new System.EventHandler(this.ptimgClick);
		// 
		// txtdesti
		// 
		this.txtdesti.BackColor = System.Drawing.Color.White;
		this.txtdesti.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
		this.txtdesti.Location = new System.Drawing.Point(221, 28);
		this.txtdesti.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.txtdesti.Name = "txtdesti";
		this.txtdesti.ReadOnly = true;
		this.txtdesti.Size = new System.Drawing.Size(223, 23);
		this.txtdesti.TabIndex = 30;
		// 
		// lblmsg
		// 
		this.lblmsg.AutoSize = true;
		this.lblmsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.lblmsg.Location = new System.Drawing.Point(121, 34);
		this.lblmsg.Name = "lblmsg";
		this.lblmsg.Size = new System.Drawing.Size(90, 13);
		this.lblmsg.TabIndex = 29;
		this.lblmsg.Text = "Do you what to export outlook items in different location.";
		// 
		// chkSepFile
		// 
		this.chkSepFile.AutoSize = true;
		this.chkSepFile.Checked = true;
		this.chkSepFile.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkSepFile.Location = new System.Drawing.Point(19, 33);
		this.chkSepFile.Name = "chkSepFile";
		this.chkSepFile.Size = new System.Drawing.Size(86, 17);
		this.chkSepFile.TabIndex = 5;
		this.chkSepFile.Text = StringTable.aso(40033712);
		this.chkSepFile.UseVisualStyleBackColor = true;
		this.chkSepFile.CheckedChanged += new System.EventHandler(this.chkSepFileCheckedChanged);
		// 
		// chkdate
		// 
		this.chkdate.AutoSize = true;
		this.chkdate.Location = new System.Drawing.Point(30, 231);
		this.chkdate.Name = "chkdate";
		this.chkdate.Size = new System.Drawing.Size(15, 14);
		this.chkdate.TabIndex = 48;
		this.chkdate.UseVisualStyleBackColor = true;
		this.chkdate.CheckedChanged += new System.EventHandler(this.Chk_date_Filter_CheckedChanged);
		// 
		// grpfilter
		// 
		this.grpfilter.Controls.Add(this.lbl2date);
		this.grpfilter.Controls.Add(this.lblfromdate);
		this.grpfilter.Controls.Add(this.dtpendate);
		this.grpfilter.Controls.Add(this.dtpstdate);
		this.grpfilter.Enabled = false;
		this.grpfilter.Location = new System.Drawing.Point(12, 230);
		this.grpfilter.Name = "grpfilter";
		this.grpfilter.Size = new System.Drawing.Size(522, 75);
		this.grpfilter.TabIndex = 47;
		this.grpfilter.TabStop = false;
		this.grpfilter.Text = "Date Filter";
		// 
		// lbl2date
		// 
		this.lbl2date.AutoSize = true;
		this.lbl2date.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
		this.lbl2date.Location = new System.Drawing.Point(276, 32);
		this.lbl2date.Name = "lbl2date";
		this.lbl2date.Size = new System.Drawing.Size(38, 18);
		this.lbl2date.TabIndex = 30;
		this.lbl2date.Text = "To :";
		// 
		// lblfromdate
		// 
		this.lblfromdate.AutoSize = true;
		this.lblfromdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
		this.lblfromdate.Location = new System.Drawing.Point(15, 32);
		this.lblfromdate.Name = "lblfromdate";
		this.lblfromdate.Size = new System.Drawing.Size(56, 18);
		this.lblfromdate.TabIndex = 29;
		this.lblfromdate.Text = "From :";
		// 
		// dtpendate
		// 
		this.dtpendate.Location = new System.Drawing.Point(319, 30);
		this.dtpendate.Name = "dtpendate";
		this.dtpendate.Size = new System.Drawing.Size(187, 20);
		this.dtpendate.TabIndex = 2;
		// 
		// dtpstdate
		// 
		this.dtpstdate.Location = new System.Drawing.Point(79, 31);
		this.dtpstdate.Name = "dtpstdate";
		this.dtpstdate.Size = new System.Drawing.Size(185, 20);
		this.dtpstdate.TabIndex = 1;
		// 
		// grpPSTFileInput
		// 
		this.grpPSTFileInput.Controls.Add(this.chklable);
		this.grpPSTFileInput.Controls.Add(this.txtlblanme);
		this.grpPSTFileInput.Controls.Add(this.chkfileatt);
		this.grpPSTFileInput.Controls.Add(this.rdNewlocation);
		this.grpPSTFileInput.Controls.Add(this.radExist);
		this.grpPSTFileInput.Controls.Add(this.txtfilepath);
		this.grpPSTFileInput.Location = new System.Drawing.Point(12, 11);
		this.grpPSTFileInput.Name = "grpPSTFileInput";
		this.grpPSTFileInput.Size = new System.Drawing.Size(522, 198);
		this.grpPSTFileInput.TabIndex = 29;
		this.grpPSTFileInput.TabStop = false;
		this.grpPSTFileInput.Text = "Default Export Utility";
		// 
		// txtlblanme
		// 
		this.txtlblanme.Enabled = false;
		this.txtlblanme.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.txtlblanme.Location = new System.Drawing.Point(257, 146);
		this.txtlblanme.Name = "txtlblanme";
		this.txtlblanme.Size = new System.Drawing.Size(177, 26);
		this.txtlblanme.TabIndex = 33;
		// 
		// chklable
		// 
		this.chklable.AutoSize = true;
		this.chklable.Location = new System.Drawing.Point(21, 152);
		this.chklable.Name = "chklable";
		this.chklable.Size = new System.Drawing.Size(220, 17);
		this.chklable.TabIndex = 34;
		this.chklable.Text = "Enable Label Filter while packaging";
		this.chklable.UseVisualStyleBackColor = true;
		this.chklable.CheckedChanged += new System.EventHandler(this.chklableCheckedChanged);
		// 
		// chkfileatt
		// 
		this.chkfileatt.AutoSize = true;
		this.chkfileatt.Location = new System.Drawing.Point(21, 63);
		this.chkfileatt.Name = "chkfileatt";
		this.chkfileatt.Size = new System.Drawing.Size(220, 17);
		this.chkfileatt.TabIndex = 32;
		this.chkfileatt.Text = "Enable Label Filter while packaging";
		this.chkfileatt.UseVisualStyleBackColor = true;
		this.chkfileatt.CheckedChanged += new System.EventHandler(this.chkDesChanged);
		// 
		// rdNewlocation
		// 
		this.rdNewlocation.AutoSize = true;
		this.rdNewlocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.rdNewlocation.Location = new System.Drawing.Point(18, 108);
		this.rdNewlocation.Name = "rdNewlocation";
		this.rdNewlocation.Size = new System.Drawing.Size(341, 19);
		this.rdNewlocation.TabIndex = 31;
		this.rdNewlocation.Text = "Single EML Insert and Attachment reside together in a single folder:";
		this.rdNewlocation.UseVisualStyleBackColor = true;
		this.rdNewlocation.CheckedChanged += new System.EventHandler(this.rdNewlocationCheckedChanged);
		// 
		// radExist
		// 
		this.radExist.AutoSize = true;
		this.radExist.Checked = true;
		this.radExist.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.radExist.Location = new System.Drawing.Point(19, 26);
		this.radExist.Name = "radExist";
		this.radExist.Size = new System.Drawing.Size(169, 19);
		this.radExist.TabIndex = 29;
		this.radExist.TabStop = true;
		this.radExist.Text = "EML Insert and Attach saved in:";
		this.radExist.UseVisualStyleBackColor = true;
		this.radExist.CheckedChanged += new System.EventHandler(this.blabkCheckedChanged);
		// 
		// txtfilepath
		// 
		this.txtfilepath.Enabled = false;
		this.txtfilepath.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
		this.txtfilepath.Location = new System.Drawing.Point(257, 57);
		this.txtfilepath.Name = "txtfilepath";
		this.txtfilepath.Size = new System.Drawing.Size(177, 26);
		this.txtfilepath.TabIndex = 5;
		// 
		// saveFileDialog1
		// 
		this.saveFileDialog1.Filter = "\"PST Files (*.pst)|*.pst\"";
		// 
		// FolderExportForm
		// 
		this.AcceptButton = this.btnMigrate;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(821, 494);
		this.Controls.Add(this.splitContainer1);
		this.Controls.Add(this.panel1);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(836, 428);
		this.Name = "PST_to_Pst_Migration_Tool";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Advanced PST Splitter";
		this.contextMenuStrip1.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel2.ResumeLayout(false);
		this.splitContainer1.Panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
		this.splitContainer1.ResumeLayout(false);
		this.grfExPrt.ResumeLayout(false);
		this.grfExPrt.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.ptrpath)).EndInit();
		this.grpfilter.ResumeLayout(false);
		this.grpfilter.PerformLayout();
		this.grpPSTFileInput.ResumeLayout(false);
		this.grpPSTFileInput.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion		
}
