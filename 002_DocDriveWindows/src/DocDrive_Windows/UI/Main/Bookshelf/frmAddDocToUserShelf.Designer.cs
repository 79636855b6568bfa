namespace DocDrive_Windows.UI.Main.Bookshelf
{
    partial class frmAddDocToUserShelf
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView = new DocDrive_Windows.Utils.ListView.LazyListView();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.Font = new System.Drawing.Font("MS UI Gothic", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listView.isWillRedraw = false;
            this.listView.KeyWord = null;
            this.listView.Location = new System.Drawing.Point(40, 90);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.PagePreviousIndex = 0;
            this.listView.Size = new System.Drawing.Size(360, 280);
            this.listView.TabIndex = 1;
            this.listView.UpdateItemIndex = -1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.List;
            this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            // 
            // styleManager
            // 
            this.styleManager.Owner = null;
            // 
            // frmAddDocToUserShelf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 420);
            this.Controls.Add(this.listView);
            this.ForeColor = System.Drawing.Color.Blue;
            this.Name = "frmAddDocToUserShelf";
            this.Text = "frmAddDocToUserShelf";
            this.Deactivate += new System.EventHandler(this.frmAddDocToUserShelf_Deactivate);
            this.Shown += new System.EventHandler(this.frmAddDocToUserShelf_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);
        }

        private DocDrive_Windows.Utils.ListView.LazyListView listView;
        private MetroFramework.Components.MetroStyleManager styleManager;
    }
}
