namespace PribeDex.R2F.Common.Mapping {
  partial class ChooseVersionDlg {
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
      this.label1 = new System.Windows.Forms.Label();
      this.btn80 = new System.Windows.Forms.Button();
      this.btn90 = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(291, 39);
      this.label1.TabIndex = 0;
      this.label1.Text = "Both FEM-Design 8.0 and 9.0 were found on the system. \r\n\r\nPlease select for which" +
                          " version the Mapping should be  run: ";
      // 
      // btn80
      // 
      this.btn80.Location = new System.Drawing.Point(72, 63);
      this.btn80.Name = "btn80";
      this.btn80.Size = new System.Drawing.Size(75, 23);
      this.btn80.TabIndex = 1;
      this.btn80.Text = "8.0";
      this.btn80.UseVisualStyleBackColor = true;
      this.btn80.Click += new System.EventHandler(this.btn80_Click);
      // 
      // btn90
      // 
      this.btn90.Location = new System.Drawing.Point(153, 63);
      this.btn90.Name = "btn90";
      this.btn90.Size = new System.Drawing.Size(75, 23);
      this.btn90.TabIndex = 2;
      this.btn90.Text = "9.0";
      this.btn90.UseVisualStyleBackColor = true;
      this.btn90.Click += new System.EventHandler(this.btn90_Click);
      // 
      // ChooseVersionDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(303, 98);
      this.Controls.Add(this.btn90);
      this.Controls.Add(this.btn80);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "ChooseVersionDlg";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button btn80;
    private System.Windows.Forms.Button btn90;
  }
}
