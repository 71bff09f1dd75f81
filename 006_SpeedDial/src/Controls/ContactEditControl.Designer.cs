namespace SpeedDial.Controls {
    partial class ContactEditControl {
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
            this.labelSurname = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelPatronim = new System.Windows.Forms.Label();
            this.labelNick = new System.Windows.Forms.Label();
            this.tbNick = new System.Windows.Forms.TextBox();
            this.tbSurname = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.tbPatronim = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelSurname
            // 
            this.labelSurname.Location = new System.Drawing.Point(4, 56);
            this.labelSurname.Name = "labelSurname";
            this.labelSurname.Size = new System.Drawing.Size(189, 20);
            this.labelSurname.Text = "Surname";
            this.labelSurname.Visible = false;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(4, 104);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(189, 20);
            this.labelName.Text = "Name";
            this.labelName.Visible = false;
            // 
            // labelPatronim
            // 
            this.labelPatronim.Location = new System.Drawing.Point(4, 154);
            this.labelPatronim.Name = "labelPatronim";
            this.labelPatronim.Size = new System.Drawing.Size(189, 20);
            this.labelPatronim.Text = "Patronim";
            this.labelPatronim.Visible = false;
            // 
            // labelNick
            // 
            this.labelNick.Location = new System.Drawing.Point(4, 5);
            this.labelNick.Name = "labelNick";
            this.labelNick.Size = new System.Drawing.Size(189, 20);
            this.labelNick.Text = "Nick";
            // 
            // tbNick
            // 
            this.tbNick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNick.Location = new System.Drawing.Point(4, 28);
            this.tbNick.Name = "tbNick";
            this.tbNick.Size = new System.Drawing.Size(189, 21);
            this.tbNick.TabIndex = 4;
            // 
            // tbSurname
            // 
            this.tbSurname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSurname.Location = new System.Drawing.Point(4, 76);
            this.tbSurname.Name = "tbSurname";
            this.tbSurname.Size = new System.Drawing.Size(189, 21);
            this.tbSurname.TabIndex = 9;
            this.tbSurname.Visible = false;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(4, 124);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(189, 21);
            this.tbName.TabIndex = 10;
            this.tbName.Visible = false;
            // 
            // tbPatronim
            // 
            this.tbPatronim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPatronim.Location = new System.Drawing.Point(4, 176);
            this.tbPatronim.Name = "tbPatronim";
            this.tbPatronim.Size = new System.Drawing.Size(189, 21);
            this.tbPatronim.TabIndex = 11;
            this.tbPatronim.Visible = false;
            // 
            // ContactEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tbSurname);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.tbPatronim);
            this.Controls.Add(this.tbNick);
            this.Controls.Add(this.labelNick);
            this.Controls.Add(this.labelPatronim);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelSurname);
            this.Name = "ContactEditControl";
            this.Size = new System.Drawing.Size(197, 207);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelSurname;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelPatronim;
        private System.Windows.Forms.Label labelNick;
        private System.Windows.Forms.TextBox tbNick;
        private System.Windows.Forms.TextBox tbSurname;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.TextBox tbPatronim;

    }
}
