/*
 * Shows one group box of check boxes per element export setting and writes each click straight
 * into the dialog's own ExportSettings object, which loaded the file when the dialog was built.
 * Each group box is named after its setting, so the handlers find the setting through the check
 * box's parent name and find sibling boxes by control name. The export box enables or disables the
 * material boxes, and the don't-export box disables the warn box while it is checked. Only OK
 * saves to the file; Cancel drops the in-memory changes along with the dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PribeDex.R2F.Common {
  public partial class ExportSettingsDlg : Form {
    private const string EXPORT_CHECKBOX = "Export";
    private const string MATERIAL_MISSING_CHECKBOX = "MaterialMissing";
    private const string WARN_MATERIAL_MISSING_CHECKBOX = "WarnMaterialMissing";
    private const string FLOW_PANEL_NAME = "FlowPanel";
    
    private ExportSettings settings = new ExportSettings();

    public ExportSettingsDlg() {
      InitializeComponent();

      Size optionSize = new Size(230, 20);
      FlowLayoutPanel panel = new FlowLayoutPanel();
      panel.Name = FLOW_PANEL_NAME;
      // The panel keeps a 10 pixel margin inside the client area and ends above the OK and Cancel
      // buttons, so they stay visible.
      panel.Size = new Size(ClientSize.Width - 20, ClientSize.Height - 50);
      panel.Location = new Point(10, 10);
      panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      panel.AutoScroll = true;
      this.Controls.Add(panel);

      GroupBox groupBox;
      CheckBox checkbox;
      CheckBox missingMaterialCheckbox;
      CheckBox warnMissingMaterialCheckbox;
      foreach (ExportSettings.ElementSetting setting in settings.ElementSettings()) {
        groupBox = new GroupBox();
        groupBox.Name = setting.Name;
        // Height grows with the option count: 20*3+30 = 90 pixels for three options, and 20+30 =
        // 50 for one.
        groupBox.Size = new Size(optionSize.Width,optionSize.Height*setting.Options.Count+30);
        groupBox.TabStop = false;
        groupBox.Text = setting.Name;
        panel.Controls.Add(groupBox);

        checkbox = new CheckBox();
        checkbox.Location = new Point(10, 20);
        checkbox.Text = EXPORT_CHECKBOX;
        checkbox.AutoSize = true;
        checkbox.Name = EXPORT_CHECKBOX;
        checkbox.CheckedChanged += new EventHandler(export_CheckedChanged);          
        groupBox.Controls.Add(checkbox);
        if (setting.Options.Count == 3) {
          missingMaterialCheckbox = new CheckBox();
          missingMaterialCheckbox.Location = new Point(10, 45);
          missingMaterialCheckbox.Text = "Don't export if material is missing";
          missingMaterialCheckbox.AutoSize = true;
          missingMaterialCheckbox.Name = MATERIAL_MISSING_CHECKBOX;
          missingMaterialCheckbox.CheckedChanged += new EventHandler(missingMaterial_CheckedChanged);
          groupBox.Controls.Add(missingMaterialCheckbox);
          warnMissingMaterialCheckbox = new CheckBox();
          warnMissingMaterialCheckbox.Location = new Point(10, 70);
          warnMissingMaterialCheckbox.Text = "Warn if material is missing";
          warnMissingMaterialCheckbox.AutoSize = true;
          warnMissingMaterialCheckbox.Name = WARN_MATERIAL_MISSING_CHECKBOX;
          warnMissingMaterialCheckbox.CheckedChanged += new EventHandler(warnMissingMaterial_CheckedChanged);
          groupBox.Controls.Add(warnMissingMaterialCheckbox);
          // Each Checked assignment is followed by a direct handler call, because assigning false
          // to a box that is already unchecked raises no CheckedChanged, yet the enabled states
          // still have to be applied. Export comes last so its handler sees the final don't-export
          // state: with export off and don't-export on, the don't-export handler has disabled the
          // warn box and export's handler leaves it alone.
          warnMissingMaterialCheckbox.Checked = setting.Options[2];
          warnMissingMaterial_CheckedChanged(warnMissingMaterialCheckbox,null);
          missingMaterialCheckbox.Checked = setting.Options[1];
          missingMaterial_CheckedChanged(missingMaterialCheckbox,null);
          checkbox.Checked = setting.Options[0];
          export_CheckedChanged(checkbox,null);
        } else {
          checkbox.Checked = setting.Options[0];
          export_CheckedChanged(checkbox,null);
        }
      }
    }

    private void export_CheckedChanged(object sender, EventArgs e) {
      CheckBox checkbox = sender as CheckBox;
      bool value = checkbox.Checked;
      ExportSettings.ElementSetting setting;
      if (settings.Find(checkbox.Parent.Name, out setting)) {
        setting.Options[0] = value;
      }
      // The warn box is touched only when don't-export is unchecked, because while don't-export is
      // checked the warn box must stay disabled whatever export is. For example, re-checking
      // export while don't-export is checked enables don't-export but not warn.
      bool missingMaterialChecked = false;
      Control[] missingMaterial = checkbox.Parent.Controls.Find(MATERIAL_MISSING_CHECKBOX, false);
      if (missingMaterial.Length > 0) {
        CheckBox cb = missingMaterial[0] as CheckBox;
        cb.Enabled = value;
        missingMaterialChecked = cb.Checked; 
      }
      if (!missingMaterialChecked) {
        missingMaterial = checkbox.Parent.Controls.Find(WARN_MATERIAL_MISSING_CHECKBOX, false);
        if (missingMaterial.Length > 0) {
          missingMaterial[0].Enabled = value;
        }
      }
    }

    private void missingMaterial_CheckedChanged(object sender, EventArgs e) {
      CheckBox checkbox = sender as CheckBox;
      bool value = checkbox.Checked;
      ExportSettings.ElementSetting setting;
      if (settings.Find(checkbox.Parent.Name, out setting)) {
        setting.Options[1] = value;
      }
      Control[] warnMissingMaterial = checkbox.Parent.Controls.Find(WARN_MATERIAL_MISSING_CHECKBOX, false);
      if (warnMissingMaterial.Length>0) {
        // This ignores the export state; during setup, export's handler runs afterwards and
        // disables the warn box again when export is off.
        warnMissingMaterial[0].Enabled = !value;
      }
    }

    private void warnMissingMaterial_CheckedChanged(object sender, EventArgs e) {
      CheckBox checkbox = sender as CheckBox;
      bool value = checkbox.Checked;
      ExportSettings.ElementSetting setting;
      if (settings.Find(checkbox.Parent.Name, out setting)) {
        setting.Options[2] = value;
      }
    }

    /// <summary>
    /// Changes reach the file only here. When Save fails the user is told and the dialog stays
    /// open.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e) {
      if (!settings.Save()) {
        MessageBox.Show("Couldn't save the export settings");
        return;
      }
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// There is no Save here, so clicks made in this dialog are lost with its ExportSettings
    /// object.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.Cancel;
      Close();
    }
  }
}
