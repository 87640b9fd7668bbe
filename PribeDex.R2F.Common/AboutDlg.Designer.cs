namespace PribeDex.R2F.Common {
  partial class AboutDlg {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.lblName = new System.Windows.Forms.Label();
      this.lblRevitVersion = new System.Windows.Forms.Label();
      this.lblPluginVersion = new System.Windows.Forms.Label();
      this.lblFileVersion = new System.Windows.Forms.Label();
      this.btnOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lblName
      // 
      this.lblName.AutoSize = true;
      this.lblName.Location = new System.Drawing.Point(12, 9);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(120, 13);
      this.lblName.TabIndex = 0;
      this.lblName.Text = "Revit To FEM-Design";
      // 
      // lblRevitVersion
      // 
      this.lblRevitVersion.AutoSize = true;
      this.lblRevitVersion.Location = new System.Drawing.Point(12, 35);
      this.lblRevitVersion.Name = "lblRevitVersion";
      this.lblRevitVersion.Size = new System.Drawing.Size(200, 13);
      this.lblRevitVersion.TabIndex = 1;
      // 
      // lblPluginVersion
      // 
      this.lblPluginVersion.AutoSize = true;
      this.lblPluginVersion.Location = new System.Drawing.Point(12, 55);
      this.lblPluginVersion.Name = "lblPluginVersion";
      this.lblPluginVersion.Size = new System.Drawing.Size(200, 13);
      this.lblPluginVersion.TabIndex = 2;
      // 
      // lblFileVersion
      // 
      this.lblFileVersion.AutoSize = true;
      this.lblFileVersion.Location = new System.Drawing.Point(12, 75);
      this.lblFileVersion.Name = "lblFileVersion";
      this.lblFileVersion.Size = new System.Drawing.Size(200, 13);
      this.lblFileVersion.TabIndex = 3;
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(184, 100);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(68, 23);
      this.btnOK.TabIndex = 4;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // AboutDlg
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(264, 135);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.lblFileVersion);
      this.Controls.Add(this.lblPluginVersion);
      this.Controls.Add(this.lblRevitVersion);
      this.Controls.Add(this.lblName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "AboutDlg";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "About";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.Label lblRevitVersion;
    private System.Windows.Forms.Label lblPluginVersion;
    private System.Windows.Forms.Label lblFileVersion;
    private System.Windows.Forms.Button btnOK;
  }
}
