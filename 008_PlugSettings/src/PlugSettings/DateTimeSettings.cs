/*
 * A Windows CE form for the time format (12 or 24 hours), the colon blinking interval (1 to 5
 * seconds, or off) and a date pattern with a one-character separator. On Load it reads these from
 * a per-user registry key and keeps copies of the stored values. When the form closes after OK, it
 * writes the current choices back to the key. It then posts a message to the StartupClass window,
 * setting one bit for each setting that differs from what was read. In the combo box, '*' marks
 * where the separator goes; the real separator is swapped in on save and swapped out on load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using MivaTroEnviromentConfig;

namespace PlugSettings
{
	/// <summary>
	/// Summary description for DateTimeSettings.
	/// </summary>
	public class DateTimeSettings : System.Windows.Forms.Form
	{
		#region private const
		/// <summary>
		/// Bits ORed into the lParam of the message posted after saving; each bit says one group of
		/// settings differs from the value loaded at start.
		/// </summary>
		private enum DateTimeSettingsFlags
		{
			dtsTimeFormatChanged = 0x1,
			dtsDateFormatChanged = 0x2,
			dtsColonBlinkingChanged = 0x4
		}
		#endregion
		/// <summary>
		/// RegTF24, RegDateFormat and RegColonBlinkingInterval hold what Load read, so
		/// SaveFormSettings can tell which settings changed.
		/// </summary>
		bool RegTF24;
		string DateFormat;
		string RegDateFormat;
		/// <summary>
		/// Starts true, so closing the form by any path other than Cancel also saves.
		/// </summary>
		bool SaveSettings=true;
		/// <summary>
		/// A value of 0 means blinking is off, both when written to the registry and when read
		/// back.
		/// </summary>
		int ColonBlinkingInterval=1;
		int RegColonBlinkingInterval=1;
		/// <summary>
		/// Stays '.' unless the registry holds a non-empty Separator value.
		/// </summary>
		char Separator='.';
		private System.Windows.Forms.TabPage TimeTabPage;
		private System.Windows.Forms.TabPage DateTabPage;
		private System.Windows.Forms.MenuItem menuItemCancel;
		private System.Windows.Forms.MenuItem menuItemOK;
		private System.Windows.Forms.Label DateFormatLabel;
		private System.Windows.Forms.Panel DateFormatInfoPanel;
		private System.Windows.Forms.Panel DateFormatInfoClientPanel;
		private System.Windows.Forms.Label YYYInfoLabel;
		private System.Windows.Forms.Label YYInfoLabel;
		private System.Windows.Forms.Label YInfoLabel;
		private System.Windows.Forms.Label MMMMInfoLabel;
		private System.Windows.Forms.Label MMMInfoLabel;
		private System.Windows.Forms.Label MMInfoLabel;
		private System.Windows.Forms.Label YYYlabel;
		private System.Windows.Forms.Label YYlabel;
		private System.Windows.Forms.Label Ylabel;
		private System.Windows.Forms.Label MMMMlabel;
		private System.Windows.Forms.Label MMMlabel;
		private System.Windows.Forms.Label MMlabel;
		private System.Windows.Forms.Label MInfoLabel;
		private System.Windows.Forms.Label Mlabel;
		private System.Windows.Forms.Label DDDDInfoLabel;
		private System.Windows.Forms.Label DDDDlabel;
		private System.Windows.Forms.Label DDDInfoLabel;
		private System.Windows.Forms.Label DDDlabel;
		private System.Windows.Forms.Label DDInfoLabel;
		private System.Windows.Forms.Label DDlabel;
		private System.Windows.Forms.Label DInfoLabel;
		private System.Windows.Forms.Label Dlabel;	
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TabControl DateTimeTabControl;
					
		private System.Windows.Forms.TextBox SeparatorBox;
		private System.Windows.Forms.ComboBox DateFormatComboBox;
		private System.Windows.Forms.Label SeparatorLabel;
		private System.Windows.Forms.Label DatePropMainLabel;
		private System.Windows.Forms.RadioButton TF24RadioBtn;
		private System.Windows.Forms.RadioButton TF12RadioBtn;
		private System.Windows.Forms.Label TimeFormatLabel;
		private System.Windows.Forms.CheckBox ColonBlinkingCheckBox;
		private System.Windows.Forms.Label ColonBlinkingLabel;
		private System.Windows.Forms.TrackBar ColonBlinkingTrackBar;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label FormatInfoLabel;
		private System.Windows.Forms.Label TimePropMainLabel;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DateTimeSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			StartupClass.Localizator.TranslateAllControls(this);
			menuItemCancel.Text=StartupClass.Localizator.TryTranslate("menuItemCancel","Cancel");
			// The checkbox text embeds the interval, so it is rebuilt here; " 1 " matches the
			// trackbar's initial value.
			ColonBlinkingCheckBox.Text=StartupClass.Localizator.TryTranslate("ColonBlinkingCheckBox","Use colon blinking every")+" 1 "+StartupClass.Localizator.TryTranslate("Sec","sec");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DateTimeTabControl = new System.Windows.Forms.TabControl();
			this.TimeTabPage = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.TimePropMainLabel = new System.Windows.Forms.Label();
			this.TF24RadioBtn = new System.Windows.Forms.RadioButton();
			this.TF12RadioBtn = new System.Windows.Forms.RadioButton();
			this.ColonBlinkingCheckBox = new System.Windows.Forms.CheckBox();
			this.ColonBlinkingTrackBar = new System.Windows.Forms.TrackBar();
			this.TimeFormatLabel = new System.Windows.Forms.Label();
			this.ColonBlinkingLabel = new System.Windows.Forms.Label();
			this.DateTabPage = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.DateFormatInfoPanel = new System.Windows.Forms.Panel();
			this.DateFormatInfoClientPanel = new System.Windows.Forms.Panel();
			this.YYYInfoLabel = new System.Windows.Forms.Label();
			this.YYInfoLabel = new System.Windows.Forms.Label();
			this.YInfoLabel = new System.Windows.Forms.Label();
			this.MMMMInfoLabel = new System.Windows.Forms.Label();
			this.MMMInfoLabel = new System.Windows.Forms.Label();
			this.MMInfoLabel = new System.Windows.Forms.Label();
			this.YYYlabel = new System.Windows.Forms.Label();
			this.YYlabel = new System.Windows.Forms.Label();
			this.Ylabel = new System.Windows.Forms.Label();
			this.MMMMlabel = new System.Windows.Forms.Label();
			this.MMMlabel = new System.Windows.Forms.Label();
			this.MMlabel = new System.Windows.Forms.Label();
			this.MInfoLabel = new System.Windows.Forms.Label();
			this.Mlabel = new System.Windows.Forms.Label();
			this.DDDDInfoLabel = new System.Windows.Forms.Label();
			this.DDDDlabel = new System.Windows.Forms.Label();
			this.DDDInfoLabel = new System.Windows.Forms.Label();
			this.DDDlabel = new System.Windows.Forms.Label();
			this.DDInfoLabel = new System.Windows.Forms.Label();
			this.DDlabel = new System.Windows.Forms.Label();
			this.DInfoLabel = new System.Windows.Forms.Label();
			this.Dlabel = new System.Windows.Forms.Label();
			this.SeparatorBox = new System.Windows.Forms.TextBox();
			this.DateFormatComboBox = new System.Windows.Forms.ComboBox();
			this.SeparatorLabel = new System.Windows.Forms.Label();
			this.DatePropMainLabel = new System.Windows.Forms.Label();
			this.DateFormatLabel = new System.Windows.Forms.Label();
			this.FormatInfoLabel = new System.Windows.Forms.Label();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			this.DateTimeTabControl.SuspendLayout();
			this.TimeTabPage.SuspendLayout();
			this.DateTabPage.SuspendLayout();
			this.DateFormatInfoPanel.SuspendLayout();
			this.DateFormatInfoClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// DateTimeTabControl
			// 
			this.DateTimeTabControl.Controls.Add(this.TimeTabPage);
			this.DateTimeTabControl.Controls.Add(this.DateTabPage);
			this.DateTimeTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DateTimeTabControl.Location = new System.Drawing.Point(0, 0);
			this.DateTimeTabControl.Name = "DateTimeTabControl";
			this.DateTimeTabControl.SelectedIndex = 0;
			this.DateTimeTabControl.Size = new System.Drawing.Size(240, 268);
			this.DateTimeTabControl.TabIndex = 0;
			// 
			// TimeTabPage
			// 
			this.TimeTabPage.AutoScroll = true;
			this.TimeTabPage.Controls.Add(this.panel1);
			this.TimeTabPage.Controls.Add(this.TimePropMainLabel);
			this.TimeTabPage.Controls.Add(this.TF24RadioBtn);
			this.TimeTabPage.Controls.Add(this.TF12RadioBtn);
			this.TimeTabPage.Controls.Add(this.ColonBlinkingCheckBox);
			this.TimeTabPage.Controls.Add(this.ColonBlinkingTrackBar);
			this.TimeTabPage.Controls.Add(this.TimeFormatLabel);
			this.TimeTabPage.Controls.Add(this.ColonBlinkingLabel);
			this.TimeTabPage.Location = new System.Drawing.Point(0, 0);
			this.TimeTabPage.Name = "TimeTabPage";
			this.TimeTabPage.Size = new System.Drawing.Size(240, 245);
			this.TimeTabPage.Text = "Time";
			// 
			// panel1
			// 
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlText;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(239, 1);
			// 
			// TimePropMainLabel
			// 
			this.TimePropMainLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.TimePropMainLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.TimePropMainLabel.Location = new System.Drawing.Point(3, 5);
			this.TimePropMainLabel.Name = "TimePropMainLabel";
			this.TimePropMainLabel.Size = new System.Drawing.Size(233, 16);
			this.TimePropMainLabel.Text = "Time Settings";
			// 
			// TF24RadioBtn
			// 
			this.TF24RadioBtn.Location = new System.Drawing.Point(4, 80);
			this.TF24RadioBtn.Name = "TF24RadioBtn";
			this.TF24RadioBtn.Size = new System.Drawing.Size(234, 20);
			this.TF24RadioBtn.TabIndex = 37;
			this.TF24RadioBtn.TabStop = false;
			this.TF24RadioBtn.Text = "24 hours";
			// 
			// TF12RadioBtn
			// 
			this.TF12RadioBtn.Checked = true;
			this.TF12RadioBtn.Location = new System.Drawing.Point(4, 55);
			this.TF12RadioBtn.Name = "TF12RadioBtn";
			this.TF12RadioBtn.Size = new System.Drawing.Size(234, 20);
			this.TF12RadioBtn.TabIndex = 36;
			this.TF12RadioBtn.Text = "12 hours (AM/PM)";
			// 
			// ColonBlinkingCheckBox
			// 
			this.ColonBlinkingCheckBox.Checked = true;
			this.ColonBlinkingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ColonBlinkingCheckBox.Location = new System.Drawing.Point(4, 138);
			this.ColonBlinkingCheckBox.Name = "ColonBlinkingCheckBox";
			this.ColonBlinkingCheckBox.Size = new System.Drawing.Size(236, 20);
			this.ColonBlinkingCheckBox.TabIndex = 33;
			this.ColonBlinkingCheckBox.Text = "Use colon blinking every 1 sec";
			this.ColonBlinkingCheckBox.CheckedChanged += new System.EventHandler(this.ColonBlinkingCheckBox_CheckStateChanged);
			// 
			// ColonBlinkingTrackBar
			// 
			this.ColonBlinkingTrackBar.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top;
			this.ColonBlinkingTrackBar.Location = new System.Drawing.Point(0, 161);
			this.ColonBlinkingTrackBar.Maximum = 5;
			this.ColonBlinkingTrackBar.Minimum = 1;
			this.ColonBlinkingTrackBar.Name = "ColonBlinkingTrackBar";
			this.ColonBlinkingTrackBar.Size = new System.Drawing.Size(238, 34);
			this.ColonBlinkingTrackBar.TabIndex = 31;
			this.ColonBlinkingTrackBar.Value = 1;
			this.ColonBlinkingTrackBar.ValueChanged += new System.EventHandler(this.ColonBlinkingTrackBar_ValueChanged);
			// 
			// TimeFormatLabel
			// 
			this.TimeFormatLabel.Location = new System.Drawing.Point(4, 36);
			this.TimeFormatLabel.Name = "TimeFormatLabel";
			this.TimeFormatLabel.Size = new System.Drawing.Size(234, 20);
			this.TimeFormatLabel.Text = "Time format:";
			// 
			// ColonBlinkingLabel
			// 
			this.ColonBlinkingLabel.Location = new System.Drawing.Point(4, 117);
			this.ColonBlinkingLabel.Name = "ColonBlinkingLabel";
			this.ColonBlinkingLabel.Size = new System.Drawing.Size(236, 20);
			this.ColonBlinkingLabel.Text = "Colon blinking:";
			// 
			// DateTabPage
			// 
			this.DateTabPage.AutoScroll = true;
			this.DateTabPage.Controls.Add(this.panel2);
			this.DateTabPage.Controls.Add(this.DateFormatInfoPanel);
			this.DateTabPage.Controls.Add(this.SeparatorBox);
			this.DateTabPage.Controls.Add(this.DateFormatComboBox);
			this.DateTabPage.Controls.Add(this.SeparatorLabel);
			this.DateTabPage.Controls.Add(this.DatePropMainLabel);
			this.DateTabPage.Controls.Add(this.DateFormatLabel);
			this.DateTabPage.Controls.Add(this.FormatInfoLabel);
			this.DateTabPage.Location = new System.Drawing.Point(0, 0);
			this.DateTabPage.Name = "DateTabPage";
			this.DateTabPage.Size = new System.Drawing.Size(240, 245);
			this.DateTabPage.Text = "Date";
			// 
			// panel2
			// 
			this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top;
			this.panel2.BackColor = System.Drawing.SystemColors.ControlText;
			this.panel2.Location = new System.Drawing.Point(0, 24);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(244, 1);
			// 
			// DateFormatInfoPanel
			// 
			this.DateFormatInfoPanel.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top;
			this.DateFormatInfoPanel.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.DateFormatInfoPanel.Controls.Add(this.DateFormatInfoClientPanel);
			this.DateFormatInfoPanel.Location = new System.Drawing.Point(4, 133);
			this.DateFormatInfoPanel.Name = "DateFormatInfoPanel";
			this.DateFormatInfoPanel.Size = new System.Drawing.Size(232, 108);
			// 
			// DateFormatInfoClientPanel
			// 
			this.DateFormatInfoClientPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Bottom;
			this.DateFormatInfoClientPanel.AutoScroll = true;
			this.DateFormatInfoClientPanel.BackColor = System.Drawing.SystemColors.Control;
			this.DateFormatInfoClientPanel.Controls.Add(this.YYYInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.YYInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.YInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MMMMInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MMMInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MMInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.YYYlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.YYlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.Ylabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MMMMlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MMMlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MMlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.MInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.Mlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DDDDInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DDDDlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DDDInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DDDlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DDInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DDlabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.DInfoLabel);
			this.DateFormatInfoClientPanel.Controls.Add(this.Dlabel);
			this.DateFormatInfoClientPanel.Location = new System.Drawing.Point(1, 1);
			this.DateFormatInfoClientPanel.Name = "DateFormatInfoClientPanel";
			this.DateFormatInfoClientPanel.Size = new System.Drawing.Size(230, 105);
			// 
			// YYYInfoLabel
			// 
			this.YYYInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.YYYInfoLabel.Location = new System.Drawing.Point(42, 206);
			this.YYYInfoLabel.Name = "YYYInfoLabel";
			this.YYYInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.YYYInfoLabel.Text = "Full year number (2008)";
			// 
			// YYInfoLabel
			// 
			this.YYInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.YYInfoLabel.Location = new System.Drawing.Point(42, 186);
			this.YYInfoLabel.Name = "YYInfoLabel";
			this.YYInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.YYInfoLabel.Text = "Reduced year number (08)";
			// 
			// YInfoLabel
			// 
			this.YInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.YInfoLabel.Location = new System.Drawing.Point(42, 166);
			this.YInfoLabel.Name = "YInfoLabel";
			this.YInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.YInfoLabel.Text = "Reduced year number (8)";
			// 
			// MMMMInfoLabel
			// 
			this.MMMMInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MMMMInfoLabel.Location = new System.Drawing.Point(42, 146);
			this.MMMMInfoLabel.Name = "MMMMInfoLabel";
			this.MMMMInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.MMMMInfoLabel.Text = "Full month name.";
			// 
			// MMMInfoLabel
			// 
			this.MMMInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MMMInfoLabel.Location = new System.Drawing.Point(42, 126);
			this.MMMInfoLabel.Name = "MMMInfoLabel";
			this.MMMInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.MMMInfoLabel.Text = "Reduced month name.";
			// 
			// MMInfoLabel
			// 
			this.MMInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MMInfoLabel.Location = new System.Drawing.Point(42, 106);
			this.MMInfoLabel.Name = "MMInfoLabel";
			this.MMInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.MMInfoLabel.Text = "Month number (01)";
			// 
			// YYYlabel
			// 
			this.YYYlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.YYYlabel.Location = new System.Drawing.Point(5, 206);
			this.YYYlabel.Name = "YYYlabel";
			this.YYYlabel.Size = new System.Drawing.Size(33, 20);
			this.YYYlabel.Text = "yyy";
			// 
			// YYlabel
			// 
			this.YYlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.YYlabel.Location = new System.Drawing.Point(5, 186);
			this.YYlabel.Name = "YYlabel";
			this.YYlabel.Size = new System.Drawing.Size(33, 20);
			this.YYlabel.Text = "yy";
			// 
			// Ylabel
			// 
			this.Ylabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Ylabel.Location = new System.Drawing.Point(5, 166);
			this.Ylabel.Name = "Ylabel";
			this.Ylabel.Size = new System.Drawing.Size(33, 20);
			this.Ylabel.Text = "y";
			// 
			// MMMMlabel
			// 
			this.MMMMlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MMMMlabel.Location = new System.Drawing.Point(5, 146);
			this.MMMMlabel.Name = "MMMMlabel";
			this.MMMMlabel.Size = new System.Drawing.Size(33, 20);
			this.MMMMlabel.Text = "MMMM";
			// 
			// MMMlabel
			// 
			this.MMMlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MMMlabel.Location = new System.Drawing.Point(5, 126);
			this.MMMlabel.Name = "MMMlabel";
			this.MMMlabel.Size = new System.Drawing.Size(33, 20);
			this.MMMlabel.Text = "MMM";
			// 
			// MMlabel
			// 
			this.MMlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MMlabel.Location = new System.Drawing.Point(5, 106);
			this.MMlabel.Name = "MMlabel";
			this.MMlabel.Size = new System.Drawing.Size(33, 20);
			this.MMlabel.Text = "MM";
			// 
			// MInfoLabel
			// 
			this.MInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.MInfoLabel.Location = new System.Drawing.Point(42, 86);
			this.MInfoLabel.Name = "MInfoLabel";
			this.MInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.MInfoLabel.Text = "Month number (1)";
			// 
			// Mlabel
			// 
			this.Mlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Mlabel.Location = new System.Drawing.Point(5, 86);
			this.Mlabel.Name = "Mlabel";
			this.Mlabel.Size = new System.Drawing.Size(33, 20);
			this.Mlabel.Text = "M";
			// 
			// DDDDInfoLabel
			// 
			this.DDDDInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DDDDInfoLabel.Location = new System.Drawing.Point(42, 66);
			this.DDDDInfoLabel.Name = "DDDDInfoLabel";
			this.DDDDInfoLabel.Size = new System.Drawing.Size(585, 20);
			this.DDDDInfoLabel.Text = "Full day of week name.";
			// 
			// DDDDlabel
			// 
			this.DDDDlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DDDDlabel.Location = new System.Drawing.Point(5, 66);
			this.DDDDlabel.Name = "DDDDlabel";
			this.DDDDlabel.Size = new System.Drawing.Size(33, 20);
			this.DDDDlabel.Text = "dddd";
			// 
			// DDDInfoLabel
			// 
			this.DDDInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DDDInfoLabel.Location = new System.Drawing.Point(42, 46);
			this.DDDInfoLabel.Name = "DDDInfoLabel";
			this.DDDInfoLabel.Size = new System.Drawing.Size(585, 20);
			this.DDDInfoLabel.Text = "Reduced day of week name.";
			// 
			// DDDlabel
			// 
			this.DDDlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DDDlabel.Location = new System.Drawing.Point(5, 46);
			this.DDDlabel.Name = "DDDlabel";
			this.DDDlabel.Size = new System.Drawing.Size(33, 20);
			this.DDDlabel.Text = "ddd";
			// 
			// DDInfoLabel
			// 
			this.DDInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DDInfoLabel.Location = new System.Drawing.Point(42, 26);
			this.DDInfoLabel.Name = "DDInfoLabel";
			this.DDInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.DDInfoLabel.Text = "Day of month number (07)";
			// 
			// DDlabel
			// 
			this.DDlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DDlabel.Location = new System.Drawing.Point(5, 26);
			this.DDlabel.Name = "DDlabel";
			this.DDlabel.Size = new System.Drawing.Size(33, 20);
			this.DDlabel.Text = "dd";
			// 
			// DInfoLabel
			// 
			this.DInfoLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.DInfoLabel.Location = new System.Drawing.Point(42, 6);
			this.DInfoLabel.Name = "DInfoLabel";
			this.DInfoLabel.Size = new System.Drawing.Size(582, 20);
			this.DInfoLabel.Text = "Day of month number (7)";
			// 
			// Dlabel
			// 
			this.Dlabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.Dlabel.Location = new System.Drawing.Point(5, 6);
			this.Dlabel.Name = "Dlabel";
			this.Dlabel.Size = new System.Drawing.Size(33, 20);
			this.Dlabel.Text = "d";
			// 
			// SeparatorBox
			// 
			this.SeparatorBox.Location = new System.Drawing.Point(4, 84);
			this.SeparatorBox.MaxLength = 1;
			this.SeparatorBox.Name = "SeparatorBox";
			this.SeparatorBox.Size = new System.Drawing.Size(27, 21);
			this.SeparatorBox.TabIndex = 38;
			this.SeparatorBox.Text = ".";
			// 
			// DateFormatComboBox
			// 
			this.DateFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.DateFormatComboBox.Items.Add("ddd, MM*dd*yyy");
			this.DateFormatComboBox.Items.Add("ddd, dd*MM*yyy");
			this.DateFormatComboBox.Items.Add("ddd, MM*dd*yy");
			this.DateFormatComboBox.Items.Add("ddd, dd*MM*yy");
			this.DateFormatComboBox.Items.Add("ddd, yyy*MM*dd");
			this.DateFormatComboBox.Items.Add("ddd, yy*MM*dd");
			this.DateFormatComboBox.Location = new System.Drawing.Point(4, 51);
			this.DateFormatComboBox.Name = "DateFormatComboBox";
			this.DateFormatComboBox.Size = new System.Drawing.Size(128, 22);
			this.DateFormatComboBox.TabIndex = 37;
			this.DateFormatComboBox.Text = "ddd, dd*MM*yyy";
			// 
			// SeparatorLabel
			// 
			this.SeparatorLabel.Location = new System.Drawing.Point(36, 87);
			this.SeparatorLabel.Name = "SeparatorLabel";
			this.SeparatorLabel.Size = new System.Drawing.Size(203, 20);
			this.SeparatorLabel.Text = "- separator (*)";
			// 
			// DatePropMainLabel
			// 
			this.DatePropMainLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.DatePropMainLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.DatePropMainLabel.Location = new System.Drawing.Point(3, 5);
			this.DatePropMainLabel.Name = "DatePropMainLabel";
			this.DatePropMainLabel.Size = new System.Drawing.Size(233, 16);
			this.DatePropMainLabel.Text = "Date Settings";
			// 
			// DateFormatLabel
			// 
			this.DateFormatLabel.Location = new System.Drawing.Point(4, 32);
			this.DateFormatLabel.Name = "DateFormatLabel";
			this.DateFormatLabel.Size = new System.Drawing.Size(233, 20);
			this.DateFormatLabel.Text = "Date format:";
			// 
			// FormatInfoLabel
			// 
			this.FormatInfoLabel.Location = new System.Drawing.Point(4, 114);
			this.FormatInfoLabel.Name = "FormatInfoLabel";
			this.FormatInfoLabel.Size = new System.Drawing.Size(233, 20);
			this.FormatInfoLabel.Text = "Format info:";
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemCancel);
			this.mainMenu1.MenuItems.Add(this.menuItemOK);
			// 
			// menuItemOK
			// 
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
			// 
			// DateTimeSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.DateTimeTabControl);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "DateTimeSettings";
			this.Text = "Date/Time";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DateTimeSettings_Closing);
			this.Load += new System.EventHandler(this.DateTimeSettings_Load);
			this.DateTimeTabControl.ResumeLayout(false);
			this.TimeTabPage.ResumeLayout(false);
			this.DateTabPage.ResumeLayout(false);
			this.DateFormatInfoPanel.ResumeLayout(false);
			this.DateFormatInfoClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void DateTimeSettings_Load(object sender, System.EventArgs e)
		{
			Microsoft.Win32.RegistryKey key=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\JalnoVex\\MivaTro\\Plugin\\DateTime",true);
			if (key !=null)
			{
				try
				{
					// Each value is read in its own try block, so a missing value (null, making
					// ToString throw) leaves only that setting at its designer default.
					TF24RadioBtn.Checked= (key.GetValue("TF24").ToString()=="1");
					TF12RadioBtn.Checked= !TF24RadioBtn.Checked;
					RegTF24=TF24RadioBtn.Checked;
				}
				catch{}
				try
				{
					// Only the first character is kept; an empty stored string throws and keeps
					// '.'.
					Separator=key.GetValue("Separator").ToString()[0];
					SeparatorBox.Text=Separator.ToString();
				}
				catch{}
				try
				{
					RegDateFormat=key.GetValue("DateFormat").ToString();
					DateFormatComboBox.Text=RegDateFormat;
					// Separator must already be loaded here. With separator '.', the stored "ddd,
					// dd.MM.yyy" shows as "ddd, dd*MM*yyy".
					DateFormatComboBox.Text = DateFormatComboBox.Text.Replace(Separator,'*');
				}
				catch{}
				try
				{
					// The unboxing cast expects the integer that SaveFormSettings writes; any
					// other type throws and is ignored.
					RegColonBlinkingInterval=(int)key.GetValue("ColonBlinkingInterval");
					ColonBlinkingCheckBox.Checked=!(RegColonBlinkingInterval==0);
					ColonBlinkingInterval=RegColonBlinkingInterval;
					// The trackbar range is 1 to 5, so a stored 0 (off) must not be assigned to
					// it.
					if (ColonBlinkingCheckBox.Checked) ColonBlinkingTrackBar.Value=RegColonBlinkingInterval;
				}
				catch{}
				key.Close();
			}
		}

		private void menuItemOK_Click(object sender, System.EventArgs e)
		{
			SaveSettings=true;
			Close();
		}

		private void menuItemCancel_Click(object sender, System.EventArgs e)
		{
			SaveSettings=false;
			Close();
		}

		private void DateTimeSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (SaveSettings) SaveFormSettings();
		}

		private void SaveFormSettings()
		{
			// For example, "ddd, dd*MM*yyy" with separator "/" becomes "ddd, dd/MM/yyy".
			DateFormat=DateFormatComboBox.Text.Replace("*",SeparatorBox.Text);
			Microsoft.Win32.RegistryKey key=Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\JalnoVex\\MivaTro\\Plugin\\DateTime");
			key.SetValue("TF24",((TF24RadioBtn.Checked)?1:0));
			// An unchecked box is saved as 0, which Load reads back as off.
			if(!ColonBlinkingCheckBox.Checked)ColonBlinkingInterval=0;
			key.SetValue("ColonBlinkingInterval",ColonBlinkingInterval);
			key.SetValue("DateFormat",DateFormat);
			key.SetValue("Separator",SeparatorBox.Text);
			key.Close();
			int flags=0;
			if((TF24RadioBtn.Checked && !RegTF24) || (TF12RadioBtn.Checked && RegTF24)) flags|=(int)DateTimeSettingsFlags.dtsTimeFormatChanged;
			if(RegColonBlinkingInterval!=ColonBlinkingInterval) flags|=(int)DateTimeSettingsFlags.dtsColonBlinkingChanged;
			// For example, a new separator alone still changes DateFormat, so bit 0x2 is set; if
			// the time format also changed, flags is 0x1|0x2 = 3.
			if(DateFormat!=RegDateFormat || Separator.ToString()!=SeparatorBox.Text) flags|=(int)DateTimeSettingsFlags.dtsDateFormatChanged;
			// The message carries wParam 0 and the change bits as lParam.
			StartupClass.PostMessage(StartupClass.Handle,StartupClass.WM_DATETIME_SETTINGS_ACCEPTION,0,flags);
		}

		private void ColonBlinkingCheckBox_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Re-enabling takes the trackbar's current position as the interval again.
			ColonBlinkingTrackBar.Enabled=ColonBlinkingCheckBox.Checked;
			if (ColonBlinkingTrackBar.Enabled) ColonBlinkingInterval=ColonBlinkingTrackBar.Value;
		}

		private void ColonBlinkingTrackBar_ValueChanged(object sender, System.EventArgs e)
		{
			// With the trackbar at 3, the untranslated text reads "Use colon blinking every 3
			// sec".
			ColonBlinkingCheckBox.Text=StartupClass.Localizator.TryTranslate("ColonBlinkingCheckBox","Use colon blinking every")+" "+ColonBlinkingTrackBar.Value+" "+StartupClass.Localizator.TryTranslate("Sec","sec");
			ColonBlinkingInterval=ColonBlinkingTrackBar.Value;
		}

		private void InfoLinkLabel_Click(object sender, System.EventArgs e)
		{
			// Each call flips the format reference panel between shown and hidden.
			DateFormatInfoPanel.Visible=!DateFormatInfoPanel.Visible;
		}
	}
}
