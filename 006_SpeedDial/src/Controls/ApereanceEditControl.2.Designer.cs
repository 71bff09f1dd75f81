namespace SpeedDial.Controls
{
    partial class ApereanceEditControl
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.imageAppearanceEditControl = new ImageAppearanceEditControl();
            this.textAppearanceEditControl = new TextAppearanceEditControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 17);
            this.label1.Text = "Text";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 221);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.Text = "Image";
            // 
            // imageAppearanceEditControl
            // 
            this.imageAppearanceEditControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.imageAppearanceEditControl.BackColor = System.Drawing.Color.Transparent;
            this.imageAppearanceEditControl.ForeColor = System.Drawing.SystemColors.Window;
            this.imageAppearanceEditControl.Location = new System.Drawing.Point(0, 241);
            this.imageAppearanceEditControl.Name = "imageAppearanceEditControl";
            this.imageAppearanceEditControl.Size = new System.Drawing.Size(235, 86);
            this.imageAppearanceEditControl.TabIndex = 53;
            // 
            // textAppearanceEditControl
            // 
            this.textAppearanceEditControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textAppearanceEditControl.BackColor = System.Drawing.Color.Transparent;
            this.textAppearanceEditControl.ForeColor = System.Drawing.SystemColors.Window;
            this.textAppearanceEditControl.Location = new System.Drawing.Point(0, 20);
            this.textAppearanceEditControl.Name = "textAppearanceEditControl";
            this.textAppearanceEditControl.Size = new System.Drawing.Size(235, 196);
            this.textAppearanceEditControl.TabIndex = 52;
            // 
            // ApereanceEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.imageAppearanceEditControl);
            this.Controls.Add(this.textAppearanceEditControl);
            this.Name = "ApereanceEditControl";
            this.Size = new System.Drawing.Size(235, 327);
            this.ResumeLayout(false);
        }

        private TextAppearanceEditControl textAppearanceEditControl;
        private ImageAppearanceEditControl imageAppearanceEditControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
