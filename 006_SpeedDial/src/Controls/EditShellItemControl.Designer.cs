namespace SpeedDial.Controls
{
    partial class EditShellItemControl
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbParams = new System.Windows.Forms.TextBox();
            this.btnShowDialog = new System.Windows.Forms.Button();
            this.tbAppPath = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelPath = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.labelParameters = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tbParams);
            this.panel1.Controls.Add(this.btnShowDialog);
            this.panel1.Controls.Add(this.tbAppPath);
            this.panel1.Controls.Add(this.tbName);
            this.panel1.Controls.Add(this.labelPath);
            this.panel1.Controls.Add(this.labelText);
            this.panel1.Controls.Add(this.labelParameters);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 152);
            // 
            // tbParams
            // 
            this.tbParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbParams.Location = new System.Drawing.Point(5, 120);
            this.tbParams.Name = "tbParams";
            this.tbParams.Size = new System.Drawing.Size(226, 21);
            this.tbParams.TabIndex = 8;
            // 
            // btnShowDialog
            // 
            this.btnShowDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowDialog.Location = new System.Drawing.Point(207, 72);
            this.btnShowDialog.Name = "btnShowDialog";
            this.btnShowDialog.Size = new System.Drawing.Size(25, 21);
            this.btnShowDialog.TabIndex = 4;
            this.btnShowDialog.Text = "...";
            this.btnShowDialog.Click += new System.EventHandler(this.button1_Click);
            // 
            // tbAppPath
            // 
            this.tbAppPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAppPath.Location = new System.Drawing.Point(5, 72);
            this.tbAppPath.Name = "tbAppPath";
            this.tbAppPath.Size = new System.Drawing.Size(199, 21);
            this.tbAppPath.TabIndex = 3;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(5, 25);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(227, 21);
            this.tbName.TabIndex = 2;
            // 
            // labelPath
            // 
            this.labelPath.Location = new System.Drawing.Point(3, 53);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(233, 20);
            this.labelPath.Text = "Path";
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(4, 4);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(231, 20);
            this.labelText.Text = "Text";
            // 
            // labelParameters
            // 
            this.labelParameters.Location = new System.Drawing.Point(4, 102);
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.Size = new System.Drawing.Size(229, 19);
            this.labelParameters.Text = "Parameters";
            // 
            // EditShellItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "EditShellItemControl";
            this.Size = new System.Drawing.Size(240, 192);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbParams;
        private System.Windows.Forms.Label labelParameters;
        private System.Windows.Forms.Button btnShowDialog;
        private System.Windows.Forms.TextBox tbAppPath;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Label labelText;
    }
}
