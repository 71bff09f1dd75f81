namespace SpeedDial.Controls {
    partial class ApereanceEditControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.imageAppearanceEditControl = new SpeedDial.Controls.ImageAppearanceEditControl();
            this.textAppearanceEditControl = new SpeedDial.Controls.TextAppearanceEditControl();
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
            this.imageAppearanceEditControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imageAppearanceEditControl.BackColor = System.Drawing.Color.Transparent;
            this.imageAppearanceEditControl.ForeColor = System.Drawing.SystemColors.Window;
            this.imageAppearanceEditControl.Location = new System.Drawing.Point(0, 241);
            this.imageAppearanceEditControl.Name = "imageAppearanceEditControl";
            this.imageAppearanceEditControl.Size = new System.Drawing.Size(235, 86);
            this.imageAppearanceEditControl.TabIndex = 53;
            // 
            // textAppearanceEditControl
            // 
            this.textAppearanceEditControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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

        #endregion

        private SpeedDial.Controls.TextAppearanceEditControl textAppearanceEditControl;
        private SpeedDial.Controls.ImageAppearanceEditControl imageAppearanceEditControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

    }
}
