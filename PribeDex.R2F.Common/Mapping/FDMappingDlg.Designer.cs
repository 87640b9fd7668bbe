namespace PribeDex.R2F.Common.Mapping
{
    partial class FDMappingDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Unassigned");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Concrete");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Steel");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Generic");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Wood");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode(FDMappingDlg.MATERIALS, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode(FDMappingDlg.PROFILES);
            this.treeView = new System.Windows.Forms.TreeView();
            this.rcMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnLoadFromProject = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tbFDMaterial = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.tbSize = new System.Windows.Forms.TextBox();
            this.tbType = new System.Windows.Forms.TextBox();
            this.gbMaterial = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.gbProfile = new System.Windows.Forms.GroupBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gbHelp = new System.Windows.Forms.GroupBox();
            this.lblHelp = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMaterialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadMaterialFileFromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMaterialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadProfilesFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rcMenu.SuspendLayout();
            this.gbMaterial.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbProfile.SuspendLayout();
            this.gbHelp.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.ContextMenuStrip = this.rcMenu;
            this.treeView.Location = new System.Drawing.Point(6, 19);
            this.treeView.Name = "treeView";
            treeNode1.ForeColor = System.Drawing.SystemColors.WindowText;
            treeNode1.Name = "Unassigned";
            treeNode1.Text = "Unassigned";
            treeNode2.Name = "Concrete";
            treeNode2.Text = "Concrete";
            treeNode3.Name = "Steel";
            treeNode3.Text = "Steel";
            treeNode4.Name = "Generic";
            treeNode4.Text = "Generic";
            treeNode5.Name = "Wood";
            treeNode5.Text = "Wood";
            treeNode6.Name = "Materials";
            treeNode6.Text = "Materials";
            treeNode6.ToolTipText = "All mapped materials here";
            treeNode7.Name = "Profiles";
            treeNode7.Text = "Profiles";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7});
            this.treeView.Size = new System.Drawing.Size(216, 376);
            this.treeView.TabIndex = 0;
            this.treeView.Tag = "";
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            // 
            // rcMenu
            // 
            this.rcMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.rcMenu.Name = "contextMenuStrip1";
            this.rcMenu.Size = new System.Drawing.Size(125, 48);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addCallback);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeCallback);
            // 
            // btnLoadFromProject
            // 
            this.btnLoadFromProject.Location = new System.Drawing.Point(114, 401);
            this.btnLoadFromProject.Name = "btnLoadFromProject";
            this.btnLoadFromProject.Size = new System.Drawing.Size(108, 21);
            this.btnLoadFromProject.TabIndex = 2;
            this.btnLoadFromProject.Text = "Load from Project";
            this.btnLoadFromProject.UseVisualStyleBackColor = true;
            this.btnLoadFromProject.Click += new System.EventHandler(this.btnLoadFromProject_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 300;
            this.toolTip.AutoPopDelay = 3000;
            this.toolTip.InitialDelay = 400;
            this.toolTip.ReshowDelay = 60;
            // 
            // tbFDMaterial
            // 
            this.tbFDMaterial.Location = new System.Drawing.Point(20, 59);
            this.tbFDMaterial.Multiline = true;
            this.tbFDMaterial.Name = "tbFDMaterial";
            this.tbFDMaterial.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbFDMaterial.Size = new System.Drawing.Size(162, 147);
            this.tbFDMaterial.TabIndex = 2;
            this.toolTip.SetToolTip(this.tbFDMaterial, "Type the FEM-Design material name here");
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(256, 461);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(136, 21);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save to FEM-Design";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(398, 461);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(64, 21);
            this.btnDone.TabIndex = 5;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.Exit);
            // 
            // tbSize
            // 
            this.tbSize.Location = new System.Drawing.Point(46, 128);
            this.tbSize.Name = "tbSize";
            this.tbSize.Size = new System.Drawing.Size(143, 20);
            this.tbSize.TabIndex = 5;
            this.tbSize.Tag = "The FEM-Design Size\\r\\nExample: 300";
            // 
            // tbType
            // 
            this.tbType.Location = new System.Drawing.Point(46, 78);
            this.tbType.Name = "tbType";
            this.tbType.Size = new System.Drawing.Size(143, 20);
            this.tbType.TabIndex = 4;
            // 
            // gbMaterial
            // 
            this.gbMaterial.Controls.Add(this.label1);
            this.gbMaterial.Controls.Add(this.tbFDMaterial);
            this.gbMaterial.Location = new System.Drawing.Point(256, 27);
            this.gbMaterial.Name = "gbMaterial";
            this.gbMaterial.Size = new System.Drawing.Size(206, 222);
            this.gbMaterial.TabIndex = 3;
            this.gbMaterial.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "FEM-Design Material";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnRemove);
            this.groupBox2.Controls.Add(this.btnLoadFromProject);
            this.groupBox2.Controls.Add(this.btnAdd);
            this.groupBox2.Controls.Add(this.treeView);
            this.groupBox2.Location = new System.Drawing.Point(12, 27);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(228, 455);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Revit";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(6, 428);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(56, 21);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.removeCallback);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(6, 401);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(56, 21);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.addCallback);
            // 
            // gbProfile
            // 
            this.gbProfile.Controls.Add(this.lblSize);
            this.gbProfile.Controls.Add(this.lblType);
            this.gbProfile.Controls.Add(this.tbSize);
            this.gbProfile.Controls.Add(this.tbType);
            this.gbProfile.Controls.Add(this.label2);
            this.gbProfile.Location = new System.Drawing.Point(256, 255);
            this.gbProfile.Name = "gbProfile";
            this.gbProfile.Size = new System.Drawing.Size(206, 165);
            this.gbProfile.TabIndex = 4;
            this.gbProfile.TabStop = false;
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(9, 131);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(27, 13);
            this.lblSize.TabIndex = 7;
            this.lblSize.Text = "Size";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(9, 81);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(31, 13);
            this.lblType.TabIndex = 6;
            this.lblType.Text = "Type";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(48, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "FEM-Design Profile";
            // 
            // gbHelp
            // 
            this.gbHelp.Controls.Add(this.lblHelp);
            this.gbHelp.Location = new System.Drawing.Point(256, 255);
            this.gbHelp.Name = "gbHelp";
            this.gbHelp.Size = new System.Drawing.Size(206, 197);
            this.gbHelp.TabIndex = 8;
            this.gbHelp.TabStop = false;
            this.gbHelp.Text = "Help";
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.Location = new System.Drawing.Point(6, 16);
            this.lblHelp.MaximumSize = new System.Drawing.Size(195, 195);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(189, 91);
            this.lblHelp.TabIndex = 0;
            this.lblHelp.Text = "For help. click the questionmark in the top-right corner. Then click on the contr" +
                "ol you wish help for.\r\n\r\nTo begin it is recommended that you load materials and " +
                "profiles from your working project.";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(471, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveMaterialToolStripMenuItem,
            this.loadMaterialFileFromToolStripMenuItem,
            this.clearMaterialsToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveProfileToolStripMenuItem,
            this.loadProfilesFromFileToolStripMenuItem,
            this.clearProfileToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveMaterialToolStripMenuItem
            // 
            this.saveMaterialToolStripMenuItem.Name = "saveMaterialToolStripMenuItem";
            this.saveMaterialToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.saveMaterialToolStripMenuItem.Text = "Save Materials to File";
            this.saveMaterialToolStripMenuItem.Click += new System.EventHandler(this.saveMaterialToolStripMenuItem_Click);
            // 
            // loadMaterialFileFromToolStripMenuItem
            // 
            this.loadMaterialFileFromToolStripMenuItem.Name = "loadMaterialFileFromToolStripMenuItem";
            this.loadMaterialFileFromToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.loadMaterialFileFromToolStripMenuItem.Text = "Load Materials from File";
            this.loadMaterialFileFromToolStripMenuItem.Click += new System.EventHandler(this.loadMaterialFileFromToolStripMenuItem_Click);
            // 
            // clearMaterialsToolStripMenuItem
            // 
            this.clearMaterialsToolStripMenuItem.Name = "clearMaterialsToolStripMenuItem";
            this.clearMaterialsToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.clearMaterialsToolStripMenuItem.Text = "Empty Material Section";
            this.clearMaterialsToolStripMenuItem.Click += new System.EventHandler(this.clearMaterialsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(195, 6);
            // 
            // saveProfileToolStripMenuItem
            // 
            this.saveProfileToolStripMenuItem.Name = "saveProfileToolStripMenuItem";
            this.saveProfileToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.saveProfileToolStripMenuItem.Text = "Save Profiles to File";
            this.saveProfileToolStripMenuItem.Click += new System.EventHandler(this.saveProfileToolStripMenuItem_Click);
            // 
            // loadProfilesFromFileToolStripMenuItem
            // 
            this.loadProfilesFromFileToolStripMenuItem.Name = "loadProfilesFromFileToolStripMenuItem";
            this.loadProfilesFromFileToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.loadProfilesFromFileToolStripMenuItem.Text = "Load Profiles from File";
            this.loadProfilesFromFileToolStripMenuItem.Click += new System.EventHandler(this.loadProfilesFromFileToolStripMenuItem_Click);
            // 
            // clearProfileToolStripMenuItem
            // 
            this.clearProfileToolStripMenuItem.Name = "clearProfileToolStripMenuItem";
            this.clearProfileToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.clearProfileToolStripMenuItem.Text = "Empty Profile Section";
            this.clearProfileToolStripMenuItem.Click += new System.EventHandler(this.clearProfileToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(195, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.Exit);
            // 
            // FDMappingDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(471, 500);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbProfile);
            this.Controls.Add(this.gbHelp);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbMaterial);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FDMappingDlg";
            this.Text = "Revit to FEM-Design: Material and Profile Mapping";
            this.rcMenu.ResumeLayout(false);
            this.gbMaterial.ResumeLayout(false);
            this.gbMaterial.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.gbProfile.ResumeLayout(false);
            this.gbProfile.PerformLayout();
            this.gbHelp.ResumeLayout(false);
            this.gbHelp.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Button btnLoadFromProject;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox gbMaterial;
        private System.Windows.Forms.TextBox tbFDMaterial;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox gbProfile;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.TextBox tbSize;
        private System.Windows.Forms.TextBox tbType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbHelp;
        private System.Windows.Forms.Label lblHelp;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ContextMenuStrip rcMenu;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMaterialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMaterialToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem clearProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadMaterialFileFromToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadProfilesFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
