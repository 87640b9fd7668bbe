using System;
using System.Windows.Forms;

namespace PribeDex.R2F.Common.Mapping {
  public partial class ChooseVersionDlg : Form {

    public FD.Version Version {
      get { return version; }
    }
    /// <summary>
    /// This keeps its default value if the dialog is closed without pressing either button; then
    /// the dialog's result is not OK.
    /// </summary>
    private FD.Version version;
    
    public ChooseVersionDlg() {
      InitializeComponent();
    }

    private void btn80_Click(object sender, EventArgs e) {
      version = FD.Version.FD800;
      DialogResult = DialogResult.OK;
    }

    private void btn90_Click(object sender, EventArgs e) {
      version = FD.Version.FD900;
      DialogResult = DialogResult.OK;
    }
  }
}
