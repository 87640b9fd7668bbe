using System;
using System.Windows.Forms;

namespace PribeDex.R2F.Common.Mapping {
  /// <summary>
  /// Asks for the name of a material or profile to add; the caller sets the title and the label.
  /// </summary>
  public partial class FDAddDialog : Form {

    /// <summary>
    /// The text as typed, untrimmed.
    /// </summary>
    public string ItemName {
      get { return tbName.Text; }
    }

    public FDAddDialog() {
      InitializeComponent();
    }

    public void Reset() {
      tbName.Text = string.Empty;
    }
  }
}
