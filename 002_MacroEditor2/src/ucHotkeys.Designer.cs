namespace MacroEditor2
{
    partial class ucHotkeys
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucHotkeys));
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxHotkeys = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.KeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuKeyEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMacroEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChangeKeymap = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialogKeymap = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxHotkeys
            // 
            resources.ApplyResources(this.textBoxHotkeys, "textBoxHotkeys");
            this.textBoxHotkeys.Name = "textBoxHotkeys";
            this.textBoxHotkeys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxHotkeys_KeyDown);
            this.textBoxHotkeys.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxHotkeys_KeyUp);
            this.textBoxHotkeys.Leave += new System.EventHandler(this.textBoxHotkeys_Leave);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KeysToolStripMenuItem,
            this.menuKeyEdit,
            this.menuMacroEdit,
            this.menuFileOpen,
            this.menuChangeKeymap});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // KeysToolStripMenuItem
            // 
            this.KeysToolStripMenuItem.Name = "KeysToolStripMenuItem";
            resources.ApplyResources(this.KeysToolStripMenuItem, "KeysToolStripMenuItem");
            // 
            // menuKeyEdit
            // 
            this.menuKeyEdit.Name = "menuKeyEdit";
            this.menuKeyEdit.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            resources.ApplyResources(this.menuKeyEdit, "menuKeyEdit");
            this.menuKeyEdit.Click += new System.EventHandler(this.menuKeyEdit_Click);
            // 
            // menuMacroEdit
            // 
            this.menuMacroEdit.Name = "menuMacroEdit";
            this.menuMacroEdit.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            resources.ApplyResources(this.menuMacroEdit, "menuMacroEdit");
            this.menuMacroEdit.Click += new System.EventHandler(this.menuMacroEdit_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            resources.ApplyResources(this.menuFileOpen, "menuFileOpen");
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuChangeKeymap
            // 
            this.menuChangeKeymap.Name = "menuChangeKeymap";
            resources.ApplyResources(this.menuChangeKeymap, "menuChangeKeymap");
            this.menuChangeKeymap.Click += new System.EventHandler(this.menuChangeKeymap_Click);
            // 
            // ucHotkeys
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBoxHotkeys);
            this.Controls.Add(this.labelTitle);
            this.Name = "ucHotkeys";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.TextBox textBoxHotkeys;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuKeyEdit;
        private System.Windows.Forms.ToolStripMenuItem menuMacroEdit;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuChangeKeymap;
        private System.Windows.Forms.OpenFileDialog openFileDialogKeymap;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem KeysToolStripMenuItem;
    }
}
