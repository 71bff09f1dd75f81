using SpeedDial.View;
namespace SpeedDial.Controls
{
    partial class EditFolderControl
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }


        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbFolderName = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbFolderName
            // 
            this.tbFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFolderName.Location = new System.Drawing.Point(4, 26);
            this.tbFolderName.Name = "tbFolderName";
            this.tbFolderName.Size = new System.Drawing.Size(257, 21);
            this.tbFolderName.TabIndex = 9;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(4, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(257, 15);
            this.labelTitle.Text = "Title";
            // 
            // EditFolderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tbFolderName);
            this.Controls.Add(this.labelTitle);
            this.Name = "EditFolderControl";
            this.Size = new System.Drawing.Size(266, 74);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TextBox tbFolderName;
        private System.Windows.Forms.Label labelTitle;
    }
}
