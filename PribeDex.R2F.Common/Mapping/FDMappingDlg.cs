/*
 * Edits how Revit materials and profiles map to FEM-Design names. The tree has a Materials root
 * with five category nodes and a Profiles root. The constructor loads both collections for the
 * given FEM-Design version and builds the tree from them. Selecting a leaf fills the text boxes,
 * and edits are written back into the collections when a box loses focus or just before saving.
 * Add, remove, load and clear change the collections first and then rebuild the tree, so the
 * collections hold the data and the tree only shows it. Each change sets one shared changed flag,
 * which enables saving to FEM-Design and makes closing ask for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PribeDex.R2F.Common.Mapping
{
    public partial class FDMappingDlg : Form
    {
        //Messages
        string MSG_UNSELECTED_REMOVE = "Must select a Material or Profile in the treeview first";
        /// <summary>
        /// Caption and text of the warning RemoveEntry shows when the node it is given is not a
        /// material or profile leaf.
        /// </summary>
        string MSG_NO_VALID_ITEM = "No valid item";

        /// <summary>
        /// Used by every open and save file dialog here, so they list only .cnv files.
        /// </summary>
        const string FILTER = "Conversion files (*.cnv)|*.cnv";
        /// <summary>
        /// Root node keys. Lookups such as treeView.Nodes[MATERIALS] find roots by Name, so these
        /// must equal the Name set on the two root nodes.
        /// </summary>
        const string MATERIALS = "Materials";
        const string PROFILES = "Profiles";
        /// <summary>
        /// Group box captions shown until a leaf is selected; DisplayMaterialInfo and
        /// DisplayProfileInfo replace them with the node text.
        /// </summary>
        const string NO_MATERIAL_SELECTED = "No Material Selected";
        const string NO_PROFILE_SELECTED = "No Profile Selected";

        /// <summary>
        /// A single newline entry, used both to join FEM-Design names into the multiline box and to
        /// split the box text back into names.
        /// </summary>
        string[] Separator = new string[] { Environment.NewLine };

        /// <summary>
        /// Working copies of the mapping. The tree is rebuilt from these, and they are written out
        /// only by the save actions.
        /// </summary>
        MaterialCollection materialCollection = new MaterialCollection();
        ProfileCollection profileCollection = new ProfileCollection();

        /// <summary>
        /// Node that Add and Remove act on. It is set on selection and on right-click, so the
        /// context menu targets the clicked node.
        /// </summary>
        TreeNode activeNode;
        /// <summary>
        /// Backing field of SaveEnable and Changed.
        /// </summary>
        bool changed = false;

        /// <summary>
        /// Leaf text colors: black for a mapped item, red for one still missing FEM-Design data.
        /// </summary>
        Color colorOK = Color.Black;
        Color colorNotOK = Color.Red;

        /// <summary>
        /// Set once in the constructor. While false, the save button is never enabled, whatever
        /// changes.
        /// </summary>
        bool FDInstalled = false;

        //Action to fetch materials and profiles out of Revit Project
        Action<List<List<string>>> GetMaterialAndProfiles;

        //To keep track of the version the user wants
        FD.Version currentVersion;

        /// <summary>
        /// The getter is true only when FEM-Design is installed and something changed. The setter
        /// always stores the flag but toggles btnSave only when installed.
        /// </summary>
        private bool SaveEnable
        {
            get { 
                    return FDInstalled && changed; 
            }

            set { 
                    changed = value;
                    //Change state only if FD is installed
                    if (FDInstalled)
                    {
                        btnSave.Enabled = changed;
                    }
                }
        }

        /// <summary>
        /// The raw changed flag. Unlike SaveEnable it ignores installation, so Exit warns about
        /// unsaved edits even when saving to FEM-Design is impossible.
        /// </summary>
        private bool Changed
        {
            get { return changed; }
        }

        /// <summary>
        /// fetcher is called later by Load from Project. runVersion picks which FEM-Design install
        /// is checked and which stored mapping is loaded and saved.
        /// </summary>
        public FDMappingDlg(Action<List<List<string>>> fetcher, FD.Version runVersion)
        {
            InitializeComponent();
            currentVersion = runVersion;

            //Find out if this version of FD is installed
            FDInstalled = FD.IsVersionInstalled(currentVersion);

            GetMaterialAndProfiles = fetcher;

            // Must run after InitializeComponent, since it sets Tags and handlers on the
            // designer's controls.
            CreateUserHelp();

            //Add to TreeView
            materialCollection.Load(currentVersion);
            // Both collections are filled before BuildTree, which reads them.
            profileCollection.Load(currentVersion);

            BuildTree();

            // Starts on the Materials root with its categories expanded.
            treeView.Nodes[MATERIALS].Expand();
            treeView.SelectedNode = treeView.Nodes[MATERIALS];

            // Both group boxes share one position and only one is shown at a time;
            // EnableMaterialGB and EnableProfileGB switch between them.
            gbProfile.Location = gbMaterial.Location;
            gbProfile.Hide();

            // Edits are committed when a box loses focus, and UpdateMaterialInfo and
            // UpdateProfileInfo read the selected node, so the node being edited must still be
            // selected at that moment.
            tbFDMaterial.LostFocus += new EventHandler(tbFDMaterial_LostFocus);
            tbSize.LostFocus += new EventHandler(tbProfile_LostFocus);
            tbType.LostFocus += new EventHandler(tbProfile_LostFocus);

            //Disable saving until changes has been made
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Rebuilds both sections from the collections; called after every change that alters the
        /// collections.
        /// </summary>
        private void BuildTree()
        {
            //Build the gui tree with information from the corresponding lists
            BuildMaterialTree(materialCollection);
            BuildProfileTree(profileCollection);
        }

        /// <summary>
        /// Rebuilds only the children of Profiles. Each node's Name is the Revit name and is the
        /// key Find and Remove use later. A profile shows red unless both its FD type and FD size
        /// are non-empty.
        /// </summary>
        private void BuildProfileTree(ProfileCollection profileCollection)
        {
            //Cleanup
            treeView.Nodes[PROFILES].Nodes.Clear();

            foreach (MappedProfile profile in profileCollection)
            {
                TreeNode item = treeView.Nodes[PROFILES].Nodes.Add(profile.RevitName);
                item.Name = profile.RevitName; //name == key

                //If the item isn't matched yet, color it red to signify as much
                if (string.IsNullOrEmpty(profile.FDType) || string.IsNullOrEmpty(profile.FDSize))
                {
                    item.ForeColor = colorNotOK;
                }
            }
        }

        /// <summary>
        /// Category nodes are kept and only their children are rebuilt. A material with no
        /// FEM-Design names shows red.
        /// </summary>
        private void BuildMaterialTree(MaterialCollection mc)
        {
            //Cleanup
            foreach (TreeNode catagory in treeView.Nodes[MATERIALS].Nodes)
            {
                catagory.Nodes.Clear();
            }

            // Collection index i is taken to match the i-th category node under Materials
            // (Unassigned, Concrete, Steel, Generic, Wood), so the bound 5 and the node order must
            // stay in step with the collection.
            for (int i = 0; i < 5; i++)
            {
                foreach (MappedMaterial item in mc[i])
                {
                    TreeNode material = treeView.Nodes[MATERIALS].Nodes[i].Nodes.Add(item.RevitName);
                    material.Name = item.RevitName; //name == key

                    //If the item isn't matched yet, color it red to signify as much
                    if (item.FDList.Count == 0)
                    {
                        material.ForeColor = colorNotOK;
                    }
                }
            }
        }

        private void EnableMaterialGB()
        {
            gbMaterial.Show();
            gbProfile.Hide();
            gbMaterial.Text = NO_MATERIAL_SELECTED;
        }

        /// <summary>
        /// Looks the material up by node text and category text. Each FD name is followed by a
        /// newline, so "C12/15" and "K12" appear as two lines plus a trailing newline, which the
        /// split in UpdateMaterialInfo drops as an empty entry.
        /// </summary>
        private void DisplayMaterialInfo(TreeNode node)
        {
            gbMaterial.Text = node.Text;
            tbFDMaterial.Enabled = true;

            MappedMaterial material = materialCollection.Find(node.Text, node.Parent.Text);

            tbFDMaterial.Clear();
            foreach (string fdMaterial in material.FDList)
            {
                tbFDMaterial.Text += fdMaterial + Separator[0]; //Multiline textbox
            }

        }

        private void EnableProfileGB()
        {
            gbProfile.Text = NO_PROFILE_SELECTED;
            gbMaterial.Hide();
            gbProfile.Show();
        }

        /// <summary>
        /// Profiles have no categories, so they are looked up by node Name alone.
        /// </summary>
        private void DisplayProfileInfo(TreeNode node)
        {
            gbProfile.Text = node.Text;

            tbSize.Enabled = true;
            tbType.Enabled = true;

            MappedProfile materialProfile = profileCollection.Find(node.Name);

            tbSize.Text = materialProfile.FDSize;
            tbType.Text = materialProfile.FDType;

        }

        /// <summary>
        /// The fetcher must fill outList with two lists: materials at index 0, profiles at index 1.
        /// Each material string starts with a one-digit category index followed by the Revit name,
        /// so "2S355" goes to category 2 with name "S355". Strings whose first character is not a
        /// digit are skipped. Profile strings are used whole as Revit names.
        /// </summary>
        private void btnLoadFromProject_Click(object sender, EventArgs e)
        {

            List<List<string>> outList = new List<List<string>>();

            //Runs method specifically written for the project we're using.
            GetMaterialAndProfiles(outList);

            //First list == materials
            List<string> materials = outList[0];
            List<string> profiles = outList[1];

            //Fills in the tree with the new materials
            int category;
            foreach (string item in materials)
            {
                //Look for new stuff that came from the project
                if (int.TryParse(item.Substring(0, 1), out category))
                {
                    MappedMaterial material = new MappedMaterial();
                    material.RevitName = item.Substring(1, item.Length - 1);
                    materialCollection.Add(material, category, true);

                }
            }

            //second list == profiles
            foreach (string item in profiles)
            {
                MappedProfile profile = new MappedProfile();
                profile.RevitName = item;

                profileCollection.Add(profile, true);
            }

            // Rebuilds the tree and marks the form changed even if the project brought nothing
            // new.
            BuildTree();
            SaveEnable = true;
        }

        /// <summary>
        /// Commits the text boxes for the selected node before writing both collections for the
        /// current version, so an edit that never lost focus is still saved. Afterwards the changed
        /// flag is cleared and the save button disabled.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            UpdateMaterialInfo();
            UpdateProfileInfo();

            materialCollection.Save(currentVersion);
            profileCollection.Save(currentVersion);

            SaveEnable = false;
        }

        /// <summary>
        /// Shared by the Done button and File &gt; Exit. The prompt appears only while the changed
        /// flag is set.
        /// </summary>
        private void Exit(object sender, EventArgs e)
        {
            // Warn user about losing unsaved information
            if (Changed && MessageBox.Show("Any unsaved progress will be lost. Do you want to continue anyway? ", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            Close();
        }

        /// <summary>
        /// Only material leaves get through. Roots have no Parent, and for category and profile
        /// nodes the Parent's Parent is not Materials.
        /// </summary>
        private void UpdateMaterialInfo()
        {
            TreeNode selectedMaterial = treeView.SelectedNode;

            //We don't want a category to be selected
            if (selectedMaterial == null || selectedMaterial.Parent == null)
            {
                return;
            }

            //We don't want items in the Profile section to modify the building material section
            if (selectedMaterial.Parent.Parent != treeView.Nodes[MATERIALS])
            {
                return;
            }

            string[] strTemp;
            // Lines are split, trimmed, and blanks and duplicates dropped. Four lines "C12/15", "
            // 12 ", "", "C12/15" give ["C12/15", "12"].
            strTemp = tbFDMaterial.Text.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
            List<string> material = new List<string>();

            //We don't want empty fields added to the list, or duplicates
            for (int i = 0; i < strTemp.Length; i++)
            {
                if (string.Empty != strTemp[i].Trim())
                {
                    if (!material.Exists(x => x == strTemp[i].Trim()))
                    {
                        material.Add(strTemp[i].Trim());
                    }
                }
            }

            // A change counts when the counts differ or an old name is missing from the new list.
            // Order does not count, so reordering lines alone does not enable saving. The flag is
            // only ever set here, never cleared.
            MappedMaterial tempMaterial = materialCollection.Find(selectedMaterial.Text, selectedMaterial.Parent.Text);

            //If we've changed the material we need to enable the save button
            if (tempMaterial.FDList.Count == material.Count)
            {
                // -- Checks if the item exists in the other list -- //
                foreach (string item in tempMaterial.FDList)
                {
                    if (!material.Contains(item))
                    {
                        SaveEnable = true;
                        break;
                    }
                }
            }
            else
            { SaveEnable = true; }

            // Replaces the stored names in the existing list object rather than assigning a new
            // list.
            tempMaterial.FDList.Clear();
            tempMaterial.FDList.AddRange(material);

            // -- Indicate if the material needs are properly specified -- //
            if (tempMaterial.FDList.Count == 0)
            {
                selectedMaterial.ForeColor = colorNotOK;
            }
            else
            {
                selectedMaterial.ForeColor = colorOK;
            }

        }

        /// <summary>
        /// Commits material edits for the still-selected node as focus leaves the box.
        /// </summary>
        private void tbFDMaterial_LostFocus(object sender, EventArgs e)
        {
            UpdateMaterialInfo();
        }

        /// <summary>
        /// Only direct children of Profiles are updated. Trimmed box values are written, and saving
        /// enabled, only when they differ from the stored ones.
        /// </summary>
        private void UpdateProfileInfo()
        {
            TreeNode selectedProfile = treeView.SelectedNode;

            if (selectedProfile == null)
            {
                return;
            }

            if (selectedProfile.Parent != treeView.Nodes[PROFILES])
            {
                return;
            }

            MappedProfile temp = profileCollection.Find(selectedProfile.Name);

            if (temp == null)
            {
                return;
            }

            //Enable saving if something has changed
            string tempString = tbType.Text.Trim();
            if (tempString != temp.FDType)
            {
                temp.FDType = tempString;
                SaveEnable = true;
            }

            tempString = tbSize.Text.Trim();
            if (tempString != temp.FDSize)
            {
                temp.FDSize = tempString;
                SaveEnable = true;
            }

            //Indicate to the user if a profile is not correctly specified
            if (!string.IsNullOrEmpty(temp.FDSize) && !string.IsNullOrEmpty(temp.FDType))
            {
                selectedProfile.ForeColor = colorOK;
            }
            else
            {
                selectedProfile.ForeColor = colorNotOK;
            }
        }

        private void tbProfile_LostFocus(object sender, EventArgs e)
        {
            UpdateProfileInfo();
        }

        /// <summary>
        /// Right-clicking a TreeView node does not select it, so the clicked node is stored here
        /// for the context menu's Add and Remove.
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                activeNode = e.Node;
            }
        }

        /// <summary>
        /// The boxes are disabled and cleared first, so roots and category nodes show an empty,
        /// read-only panel.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Clean the boxes
            tbFDMaterial.Enabled = false;
            tbFDMaterial.Clear();
            tbSize.Enabled = false;
            tbSize.Clear();
            tbType.Enabled = false;
            tbType.Clear();

            //We're in a Material page if the node has a Parent with a Node named "Materials"
            TreeNode temp = e.Node;
            // Walks up to the root to choose which group box to show.
            while (temp.Parent != null)
            {
                temp = temp.Parent;
            }

            //If we can't find the treenode "Materials", then it must be the Profile Section
            if (temp == treeView.Nodes[MATERIALS])
            {
                EnableMaterialGB();
            }
            else
            {
                EnableProfileGB();
            }

            //We don't want to display anything if the user selects a category
            if (e.Node.Parent == null)
            {
                // Returning here leaves activeNode unchanged, so after selecting a root by
                // keyboard or left click, Add and Remove act on the node last selected or
                // right-clicked.
                return;
            }

            if (e.Node.Parent.Parent == treeView.Nodes[MATERIALS])
            {
                //Materials
                DisplayMaterialInfo(e.Node);
            }
            else if (e.Node.Parent == treeView.Nodes[PROFILES])
            {
                //Profiles
                DisplayProfileInfo(e.Node);
            }

            // Category nodes also reach this line, so Add can put a new material into the selected
            // category.
            activeNode = treeView.SelectedNode;

        }

        /// <summary>
        /// Shows the sender's Tag as help text, so each control wired to this handler needs a
        /// string Tag. RemoveAll drops every tooltip held by toolTip, including the one on
        /// tbFDMaterial, and nothing here adds it back.
        /// </summary>
        private void FDMappingDlg_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Control target = (Control)sender;
            lblHelp.Text = (string)target.Tag;
            hlpevent.Handled = true;

            //Removes any tooltip if it is shown at the same time as the help box
            toolTip.RemoveAll();
        }

        /// <summary>
        /// true labels the dialog for a material, false for a profile. It returns false on cancel
        /// or a blank name. On success result holds the name as typed, not trimmed. The dialog is
        /// disposed on every path.
        /// </summary>
        private bool RunAddDialog(string text, bool materialOrProfile, out string result)
        {
            //The dialog must be showed modally from here
            FDAddDialog addDialog = new FDAddDialog();

            addDialog.Text = "Add " + text;
            if (materialOrProfile)
            {
                //Material
                addDialog.lblName.Text = "Revit material name:";
            }
            else
            {
                //Profiles
                addDialog.lblName.Text = "Revit Family name + Type name:";
            }
            addDialog.Reset();

            result = ""; //init
            if (addDialog.ShowDialog() != DialogResult.OK)
            {
                addDialog.Dispose();
                return false;
            }

            if (string.Empty == addDialog.ItemName.Trim())
            {
                addDialog.Dispose();
                return false;
            }

            result = addDialog.ItemName;

            //Makes sure its gone
            addDialog.Dispose();

            return true;
        }

        /// <summary>
        /// Tags set here replace any Tag given at design time and supply the text shown by
        /// FDMappingDlg_HelpRequested.
        /// </summary>
        private void CreateUserHelp()
        {
            //Size Box
            tbType.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            tbType.Tag = "The FEM-Design Type\r\nExample: IPE";

            tbSize.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            tbSize.Tag = "The FEM-Design Size\r\nExample: 300";

            tbFDMaterial.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            tbFDMaterial.Tag = "Depending on code, you can have multiple FEM-Design materials mapped to the same Revit Material.\r\n" +
                "For example the Revit material:\r\n" +
                " Concrete - C12/15\r\n\r\n" +
                "Could be mapped to the following FEM-Design materials:\r\n" +
                "C12/15\r\n" +
                "12\r\n" +
                "K12\r\n\r\n" +
                "Don't forget to separate with newline";

            btnSave.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            btnSave.Tag = "The information will be saved to FEM-Design";

            btnDone.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            btnDone.Tag = "Close the window. All unsaved information will be lost";

            btnAdd.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            btnAdd.Tag = "Manually add an item";

            btnRemove.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            btnRemove.Tag = "Manually remove an item";

            btnLoadFromProject.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            btnLoadFromProject.Tag = "Load the materials and profiles from the current working project";

            treeView.HelpRequested += new HelpEventHandler(FDMappingDlg_HelpRequested);
            treeView.Tag = "Select a material or profile to begin mapping that item.\r\n\r\n" +
                "Items marked with red have not been mapped yet.";
        }

        /// <summary>
        /// level is the node's depth: 0 for a root, 1 for a category or profile, 2 for a material.
        /// </summary>
        private void AddEntry(TreeNode nodeToAddTo)
        {

            if (nodeToAddTo == null) { return; }

            // -- Sets up the dialog for adding an item -- //

            // -- Check if this is the Material section --//
            TreeNode temp = nodeToAddTo;
            int level = 0;
            while (temp.Parent != null)
            {
                temp = temp.Parent;
                level++;
            }

            if (temp == treeView.Nodes[MATERIALS])
            {
                //We're in the building materials section
                string materialNameToAdd;
                string header = "Material: ";
                //Makes sure the user adds stuff in the correct categories
                //Catagory
                if (0 == level)
                {
                    //Handles exception where the user is trying to add a material without selecting a catagory first
                    MessageBox.Show("Must select a category in the treeview first", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //Material
                else if (2 == level)
                {
                    //We're actually only interested in the Catagory, not the specific Material in this instance
                    nodeToAddTo = nodeToAddTo.Parent;
                }


                // A selected material has been replaced by its category, so the new item goes into
                // the same category. The collection is told the category by its node Name.
                if (RunAddDialog(header + nodeToAddTo.Name, true, out materialNameToAdd))
                {
                    MappedMaterial material = new MappedMaterial();
                    material.RevitName = materialNameToAdd;

                    materialCollection.Add(material, nodeToAddTo.Name, true);
                    SaveEnable = true;
                    // The expansion survives the BuildTree that follows, because the rebuild
                    // replaces only the children of this node.
                    nodeToAddTo.ExpandAll();
                }
            }
            else if (temp == treeView.Nodes[PROFILES])
            {
                //We're in the structural profile section
                string profileNameToAdd;
                string header = "Profile: ";

                //A specific profile is selected
                if (1 == level)
                {
                    // A selected profile is replaced by the Profiles root, so adding works from
                    // either.
                    nodeToAddTo = nodeToAddTo.Parent;
                }

                if (RunAddDialog(header + nodeToAddTo.Name, false, out profileNameToAdd))
                {
                    MappedProfile profile = new MappedProfile();
                    profile.RevitName = profileNameToAdd;
                    profileCollection.Add(profile, true);
                    SaveEnable = true;
                    nodeToAddTo.ExpandAll();
                }
            }

            //Update tree
            BuildTree();
        }

        private void addCallback(object sender, EventArgs e)
        {
            AddEntry(activeNode);
        }

        /// <summary>
        /// Only leaves are removed: materials at depth 2, found by name and category Name, and
        /// profiles at depth 1. Any other node shows a warning.
        /// </summary>
        private void RemoveEntry(TreeNode nodeToRemove)
        {
            // -- Check if this is the Material section --//
            TreeNode temp = nodeToRemove;
            int level = 0;
            while (temp.Parent != null)
            {
                temp = temp.Parent;
                level++;
            }

            if (temp == treeView.Nodes[MATERIALS])
            {
                string materialNameToRemove = nodeToRemove.Name;

                //Only materials can be deleted, as they don't have children nodes
                if (2 == level)
                {
                    materialCollection.Remove(materialNameToRemove, nodeToRemove.Parent.Name);
                    treeView.SelectedNode = nodeToRemove.NextNode;
                    SaveEnable = true;
                }
                else
                {
                    MessageBox.Show(MSG_UNSELECTED_REMOVE, MSG_NO_VALID_ITEM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (temp == treeView.Nodes[PROFILES])
            {
                //Only profiles can be deleted, as they don't have children nodes
                if (1 == level)
                {
                    profileCollection.Remove(nodeToRemove.Name);
                    treeView.SelectedNode = nodeToRemove.NextNode;
                    SaveEnable = true;

                }
                else
                {
                    MessageBox.Show(MSG_UNSELECTED_REMOVE, MSG_NO_VALID_ITEM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            //Update tree
            BuildTree();
        }

        private void removeCallback(object sender, EventArgs e)
        {
            RemoveEntry(activeNode);
        }

        /// <summary>
        /// Writes the materials to a chosen file. This is not a save to FEM-Design, so the changed
        /// flag is left as it is.
        /// </summary>
        private void saveMaterialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();

            save.Filter = FILTER;

            if (save.ShowDialog() == DialogResult.OK)
            {
                materialCollection.Save(save.FileName);
            }
            save.Dispose();
        }

        private void saveProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();

            save.Filter = FILTER;

            if (save.ShowDialog() == DialogResult.OK)
            {
                profileCollection.Save(save.FileName);
            }
            save.Dispose();
        }

        /// <summary>
        /// Empties the collection and rebuilds only the materials section. The empty state reaches
        /// FEM-Design only when the user saves.
        /// </summary>
        private void clearMaterialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            materialCollection.Clear();
            BuildMaterialTree(materialCollection);
            SaveEnable = true;
        }

        private void clearProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            profileCollection.Clear();
            BuildProfileTree(profileCollection);
            SaveEnable = true;
        }

        /// <summary>
        /// After the collection reads the chosen file, the whole tree is rebuilt and the form
        /// marked changed. Cancelling the dialog changes nothing.
        /// </summary>
        private void loadMaterialFileFromToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = FILTER;

            if (open.ShowDialog() == DialogResult.OK)
            {
                materialCollection.Load(open.FileName);
                BuildTree();
                SaveEnable = true;
            }
            open.Dispose();
        }

        private void loadProfilesFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = FILTER;

            if (open.ShowDialog() == DialogResult.OK)
            {
                profileCollection.Load(open.FileName);
                BuildTree();
                SaveEnable = true;
            }
            open.Dispose();
        }

    }
}
