namespace SpeedDial.Controls
{
    partial class TextAppearanceEditControl
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.nmInnerSpace = new System.Windows.Forms.NumericUpDown();
            this.labelAlign = new System.Windows.Forms.Label();
            this.cbShow = new System.Windows.Forms.CheckBox();
            this.cbDefaultFont = new System.Windows.Forms.CheckBox();
            this.fontEditControl = new SpeedDial.Controls.FontEditControl();
            this.selectingDockControl = new SpeedDial.Controls.SelectingDockGrid();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 20);
            this.label1.Text = "Inner Space:";
            this.label1.Visible = false;
            // 
            // nmInnerSpace
            // 
            this.nmInnerSpace.Location = new System.Drawing.Point(4, 75);
            this.nmInnerSpace.Name = "nmInnerSpace";
            this.nmInnerSpace.Size = new System.Drawing.Size(88, 22);
            this.nmInnerSpace.TabIndex = 77;
            this.nmInnerSpace.Visible = false;
            // 
            // labelAlign
            // 
            this.labelAlign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAlign.Location = new System.Drawing.Point(8, 29);
            this.labelAlign.Name = "labelAlign";
            this.labelAlign.Size = new System.Drawing.Size(108, 20);
            this.labelAlign.Text = "Align:";
            // 
            // cbShow
            // 
            this.cbShow.Location = new System.Drawing.Point(3, 1);
            this.cbShow.Name = "cbShow";
            this.cbShow.Size = new System.Drawing.Size(232, 20);
            this.cbShow.TabIndex = 67;
            this.cbShow.Text = "Always show text";
            // 
            // cbDefaultFont
            // 
            this.cbDefaultFont.Location = new System.Drawing.Point(3, 85);
            this.cbDefaultFont.Name = "cbDefaultFont";
            this.cbDefaultFont.Size = new System.Drawing.Size(232, 20);
            this.cbDefaultFont.TabIndex = 74;
            this.cbDefaultFont.Text = "Font by default";
            this.cbDefaultFont.CheckStateChanged += new System.EventHandler(this.cbDefaultFont_CheckStateChanged);
            // 
            // fontEditControl
            // 
            this.fontEditControl.BackColor = System.Drawing.Color.Transparent;
            this.fontEditControl.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.fontEditControl.Location = new System.Drawing.Point(0, 108);
            this.fontEditControl.Name = "fontEditControl";
            this.fontEditControl.Size = new System.Drawing.Size(240, 65);
            this.fontEditControl.TabIndex = 73;
            // 
            // selectingDockControl
            // 
            this.selectingDockControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selectingDockControl.BackColor = System.Drawing.Color.Transparent;
            this.selectingDockControl.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.selectingDockControl.Location = new System.Drawing.Point(122, 27);
            this.selectingDockControl.Name = "selectingDockControl";
            this.selectingDockControl.Size = new System.Drawing.Size(72, 49);
            this.selectingDockControl.TabIndex = 60;
            // 
            // TextAppearanceEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.nmInnerSpace);
            this.Controls.Add(this.fontEditControl);
            this.Controls.Add(this.cbShow);
            this.Controls.Add(this.selectingDockControl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbDefaultFont);
            this.Controls.Add(this.labelAlign);
            this.Name = "TextAppearanceEditControl";
            this.Size = new System.Drawing.Size(240, 177);
            this.Click += new System.EventHandler(this.TextAppearanceEditControl_Click);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelAlign;
        private SelectingDockGrid selectingDockControl;
        private System.Windows.Forms.CheckBox cbShow;
        private System.Windows.Forms.CheckBox cbDefaultFont;
        protected FontEditControl fontEditControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nmInnerSpace;
    }
}
