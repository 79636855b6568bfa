using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI.WebResponse;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Viewer
{
    /// <summary>
    /// Palette of the shapes the viewer can draw (rectangle, ellipse, line, arrow, double arrow, freehand).
    /// Choosing one closes the palette with DialogResult OK; valShape is then the new shape, of that pattern.
    /// </summary>
    public class frmAnnotationPopup : CustomMetroForm
    {
        private const int BUTTON_WIDTH = 120;
        private const int BUTTON_HEIGHT = 40;

        public ValShape valShape;

        public frmAnnotationPopup()
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
            this.Text = TextResourceUtils.GetResourceByResourceName("Shape");
        }

        private void ShapeButton_Click(object sender, EventArgs e)
        {
            ShapeType shapeType = (ShapeType)((Button)sender).Tag;
            valShape = new ValShape
            {
                pattern = (int)shapeType,
                font_size = 12
            };
            DialogResult = DialogResult.OK;
            Close();
        }

        private System.ComponentModel.IContainer components = null;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private FlowLayoutPanel pnlShapes;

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
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.pnlShapes = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // pnlShapes
            // 
            this.pnlShapes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShapes.Name = "pnlShapes";
            this.pnlShapes.Padding = new System.Windows.Forms.Padding(5);
            int tabIndex = 0;
            foreach (ShapeType shapeType in Enum.GetValues(typeof(ShapeType)))
            {
                var button = new Button
                {
                    Name = "btn" + shapeType,
                    Text = TextResourceUtils.GetResourceByResourceName(shapeType.ToString()),
                    Tag = shapeType,
                    Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT),
                    FlatStyle = FlatStyle.Flat,
                    ForeColor = Color.White,
                    TabIndex = tabIndex++
                };
                button.Click += new System.EventHandler(this.ShapeButton_Click);
                this.pnlShapes.Controls.Add(button);
            }
            // 
            // frmAnnotationPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(3 * (BUTTON_WIDTH + 6) + 50, 2 * (BUTTON_HEIGHT + 6) + 90);
            this.Controls.Add(this.pnlShapes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAnnotationPopup";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
