using System;
using System.Windows.Forms;

namespace PribeDex.R2F.Common {
  /// <summary>
  /// Shows the add-in's name with the Revit, plug-in and R2F file versions the caller passes.
  /// </summary>
  public partial class AboutDlg : Form {

    public AboutDlg(string revitVersion, string pluginVersion, string fdVersion) {
      InitializeComponent();
      lblRevitVersion.Text = "Revit version: " + revitVersion;
      lblPluginVersion.Text = "Plug-in version: " + pluginVersion;
      lblFileVersion.Text = "File version: " + fdVersion;
    }

    private void btnOK_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
