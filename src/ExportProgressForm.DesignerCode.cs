/*
 * Builds the fixed-size progress dialog: a progress bar, a status label held at one size, and
 * Cancel and Pause buttons, with their Click handlers and the form's Load handler wired up; the
 * Load handler starts the work. Dispose releases the designer container.
 */
using System;

using System.Windows.Forms;


partial class ExportProgressForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.ProgressBar prbPSTtoEWSMigration;
    private System.Windows.Forms.Button btnCancle;
    private System.Windows.Forms.Label lblFileInformation;
    private System.Windows.Forms.Button btnMigrationID;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // components stays null unless the designer adds container-owned components, so it is
        // checked before it is disposed.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgressForm));
        this.prbPSTtoEWSMigration = new System.Windows.Forms.ProgressBar();
        this.btnCancle = new System.Windows.Forms.Button();
        this.lblFileInformation = new System.Windows.Forms.Label();
        this.btnMigrationID = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // prbPSTtoEWSMigration
        // 
        this.prbPSTtoEWSMigration.Location = new System.Drawing.Point(12, 57);
        this.prbPSTtoEWSMigration.Name = "prbPSTtoEWSMigration";
        this.prbPSTtoEWSMigration.Size = new System.Drawing.Size(491, 23);
        this.prbPSTtoEWSMigration.TabIndex = 0;
        // 
        // btnCancle
        // 
        this.btnCancle.BackColor = System.Drawing.Color.White;
        this.btnCancle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnCancle.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCancle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
        this.btnCancle.Location = new System.Drawing.Point(114, 94);
        this.btnCancle.Name = "btnCancle";
        this.btnCancle.Size = new System.Drawing.Size(105, 31);
        this.btnCancle.TabIndex = 17;
        this.btnCancle.Text = "Cancel";
        this.btnCancle.UseVisualStyleBackColor = false;
        this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
        // 
        // lblFileInformation
        // 
        this.lblFileInformation.AutoSize = true;
        this.lblFileInformation.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFileInformation.Location = new System.Drawing.Point(16, 16);
        this.lblFileInformation.MaximumSize = new System.Drawing.Size(485, 38);
        this.lblFileInformation.MinimumSize = new System.Drawing.Size(485, 38);
        this.lblFileInformation.Name = "lblFileInformation";
        this.lblFileInformation.Size = new System.Drawing.Size(485, 38);
        this.lblFileInformation.TabIndex = 18;
        this.lblFileInformation.Text = "Pre-Processing Data...";
        // 
        // btnMigrationID
        // 
        this.btnMigrationID.BackColor = System.Drawing.Color.White;
        this.btnMigrationID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnMigrationID.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnMigrationID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
        this.btnMigrationID.Location = new System.Drawing.Point(305, 94);
        this.btnMigrationID.Name = "btnMigrationID";
        this.btnMigrationID.Size = new System.Drawing.Size(105, 31);
        this.btnMigrationID.TabIndex = 29;
        this.btnMigrationID.Text = "Pause";
        this.btnMigrationID.UseVisualStyleBackColor = false;
        this.btnMigrationID.Click += new System.EventHandler(this.btnMigrationID_Click);
        // 
        // ExportProgressForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(515, 137);
        this.Controls.Add(this.btnMigrationID);
        this.Controls.Add(this.lblFileInformation);
        this.Controls.Add(this.btnCancle);
        this.Controls.Add(this.prbPSTtoEWSMigration);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MaximumSize = new System.Drawing.Size(531, 176);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(531, 176);
        this.Name = "PSTtoOffice365ConvertingForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "PST to Office 365 Migration Running";
        this.Load += new System.EventHandler(this.PSTtoEWSConvertingForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
