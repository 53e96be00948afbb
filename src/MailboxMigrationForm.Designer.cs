sealed partial class MailboxMigrationForm
{
    private System.Windows.Forms.Label lblStatus;
    private System.Windows.Forms.Button btnStop;
    private System.Windows.Forms.ProgressBar pbrFiles;
    private System.Windows.Forms.Button btnResume;

    private System.ComponentModel.IContainer components = null;
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailboxMigrationForm));
        this.lblStatus = new System.Windows.Forms.Label();
        this.btnStop = new System.Windows.Forms.Button();
        this.pbrFiles = new System.Windows.Forms.ProgressBar();
        this.btnResume = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.lblStatus.AutoSize = true;
        this.lblStatus.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblStatus.Location = new System.Drawing.Point(14, 12);
        this.lblStatus.MaximumSize = new System.Drawing.Size(485, 38);
        this.lblStatus.MinimumSize = new System.Drawing.Size(485, 38);
        this.lblStatus.Name = "label1";
        this.lblStatus.Size = new System.Drawing.Size(485, 38);
        this.lblStatus.TabIndex = 24;
        this.lblStatus.Text = "Initializing....";
        this.lblStatus.Click += new System.EventHandler(this.lblStatus_Click);
        // 
        // btnStop
        // 
        this.btnStop.BackColor = System.Drawing.Color.White;
        this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnStop.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
        this.btnStop.Location = new System.Drawing.Point(120, 94);
        this.btnStop.Name = "btnStop";
        this.btnStop.Size = new System.Drawing.Size(105, 31);
        this.btnStop.TabIndex = 23;
        this.btnStop.Text = "Stop";
        this.btnStop.UseVisualStyleBackColor = false;
        this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
        // 
        // pbrFiles
        // 
        this.pbrFiles.Location = new System.Drawing.Point(11, 57);
        this.pbrFiles.Name = "pbrFiles";
        this.pbrFiles.Size = new System.Drawing.Size(491, 23);
        this.pbrFiles.TabIndex = 22;
        this.pbrFiles.Click += new System.EventHandler(this.pbrFiles_Click);
        // 
        // btnResume
        // 
        this.btnResume.BackColor = System.Drawing.Color.White;
        this.btnResume.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnResume.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnResume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
        this.btnResume.Location = new System.Drawing.Point(311, 94);
        this.btnResume.Name = "btnResume";
        this.btnResume.Size = new System.Drawing.Size(105, 31);
        this.btnResume.TabIndex = 30;
        this.btnResume.Text = "Pause";
        this.btnResume.UseVisualStyleBackColor = false;
        this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
        // 
        // frmMigration
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(512, 137);
        this.Controls.Add(this.btnResume);
        this.Controls.Add(this.lblStatus);
        this.Controls.Add(this.btnStop);
        this.Controls.Add(this.pbrFiles);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MaximumSize = new System.Drawing.Size(528, 176);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(528, 176);
        this.Name = "frmMigration";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Migration PST to Office 365";
        this.Load += new System.EventHandler(this.ucPstToExchange_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
