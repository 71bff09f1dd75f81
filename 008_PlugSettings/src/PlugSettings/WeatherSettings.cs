/*
 * Lets the user pick a country and a city from the city codes file beside the assembly, starting
 * from the choice stored under the current user's registry key, and stores the new choice when the
 * form closes. Load fills the country list; choosing a country refills the city list, and choosing
 * a city shows its code, each through the combo box events. Indexes in both combo boxes are used
 * directly as indexes into CityCodes, so the lists must keep the order in which they were filled.
 * After saving, a message is posted to StartupClass.Handle with flags that say whether the city
 * code changed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GismeteoCityCodes;

namespace PlugSettings
{
	/// <summary>
	/// The weather page's settings: the city whose weather the plugin shows, chosen by country from
	/// the city codes shipped beside the program. Kept under the plugin's Weather key.
	/// </summary>
	public class WeatherSettings : System.Windows.Forms.Form
	{
		#region private const
		/// <summary>
		/// Bit flags of the message telling the plugin what changed.
		/// </summary>
		private enum WeatherSettingsFlags
		{
			wsCityChanged = 0x1
		}
		private const string CityCodesFileName = "cities.dat";
		#endregion
		Countries CityCodes;
		string RegCountry;
		string RegCity;
		/// <summary>
		/// The code read at load, compared with the saved one to decide the wsCityChanged flag.
		/// </summary>
		string RegCityCode;
		bool SaveSettings=true;
		private System.Windows.Forms.TabControl WeatherTabControl;
		private System.Windows.Forms.TabPage LocationTabPage;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label LocationPropMainLabel;
		private System.Windows.Forms.Label CountryLabel;
		private System.Windows.Forms.ComboBox CountryComboBox;
		private System.Windows.Forms.Label CityLabel;
		private System.Windows.Forms.ComboBox CityComboBox;
		private System.Windows.Forms.Label CityCodeLabel;
		private System.Windows.Forms.Label CityCodeValueLabel;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemCancel;
		private System.Windows.Forms.MenuItem menuItemOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public WeatherSettings()
		{
			InitializeComponent();
			StartupClass.Localizator.TranslateAllControls(this);
			menuItemCancel.Text=StartupClass.Localizator.TryTranslate("menuItemCancel","Cancel");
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
		private void InitializeComponent()
		{
			this.WeatherTabControl = new System.Windows.Forms.TabControl();
			this.LocationTabPage = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LocationPropMainLabel = new System.Windows.Forms.Label();
			this.CountryLabel = new System.Windows.Forms.Label();
			this.CountryComboBox = new System.Windows.Forms.ComboBox();
			this.CityLabel = new System.Windows.Forms.Label();
			this.CityComboBox = new System.Windows.Forms.ComboBox();
			this.CityCodeLabel = new System.Windows.Forms.Label();
			this.CityCodeValueLabel = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			this.WeatherTabControl.SuspendLayout();
			this.LocationTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// WeatherTabControl
			// 
			this.WeatherTabControl.Controls.Add(this.LocationTabPage);
			this.WeatherTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WeatherTabControl.Location = new System.Drawing.Point(0, 0);
			this.WeatherTabControl.Name = "WeatherTabControl";
			this.WeatherTabControl.SelectedIndex = 0;
			this.WeatherTabControl.Size = new System.Drawing.Size(240, 268);
			this.WeatherTabControl.TabIndex = 0;
			// 
			// LocationTabPage
			// 
			this.LocationTabPage.AutoScroll = true;
			this.LocationTabPage.Controls.Add(this.panel1);
			this.LocationTabPage.Controls.Add(this.LocationPropMainLabel);
			this.LocationTabPage.Controls.Add(this.CountryLabel);
			this.LocationTabPage.Controls.Add(this.CountryComboBox);
			this.LocationTabPage.Controls.Add(this.CityLabel);
			this.LocationTabPage.Controls.Add(this.CityComboBox);
			this.LocationTabPage.Controls.Add(this.CityCodeLabel);
			this.LocationTabPage.Controls.Add(this.CityCodeValueLabel);
			this.LocationTabPage.Location = new System.Drawing.Point(0, 0);
			this.LocationTabPage.Name = "LocationTabPage";
			this.LocationTabPage.Size = new System.Drawing.Size(240, 245);
			this.LocationTabPage.Text = "Location";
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
			// LocationPropMainLabel
			// 
			this.LocationPropMainLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.LocationPropMainLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.LocationPropMainLabel.Location = new System.Drawing.Point(3, 5);
			this.LocationPropMainLabel.Name = "LocationPropMainLabel";
			this.LocationPropMainLabel.Size = new System.Drawing.Size(233, 16);
			this.LocationPropMainLabel.Text = "Weather Settings";
			// 
			// CountryLabel
			// 
			this.CountryLabel.Location = new System.Drawing.Point(4, 36);
			this.CountryLabel.Name = "CountryLabel";
			this.CountryLabel.Size = new System.Drawing.Size(233, 20);
			this.CountryLabel.Text = "Country:";
			// 
			// CountryComboBox
			// 
			this.CountryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CountryComboBox.Location = new System.Drawing.Point(4, 55);
			this.CountryComboBox.Name = "CountryComboBox";
			this.CountryComboBox.Size = new System.Drawing.Size(232, 22);
			this.CountryComboBox.TabIndex = 1;
			this.CountryComboBox.SelectedIndexChanged += new System.EventHandler(this.CountryComboBox_SelectedIndexChanged);
			// 
			// CityLabel
			// 
			this.CityLabel.Location = new System.Drawing.Point(4, 87);
			this.CityLabel.Name = "CityLabel";
			this.CityLabel.Size = new System.Drawing.Size(233, 20);
			this.CityLabel.Text = "City:";
			// 
			// CityComboBox
			// 
			this.CityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CityComboBox.Location = new System.Drawing.Point(4, 106);
			this.CityComboBox.Name = "CityComboBox";
			this.CityComboBox.Size = new System.Drawing.Size(232, 22);
			this.CityComboBox.TabIndex = 2;
			this.CityComboBox.SelectedIndexChanged += new System.EventHandler(this.CityComboBox_SelectedIndexChanged);
			// 
			// CityCodeLabel
			// 
			this.CityCodeLabel.Location = new System.Drawing.Point(4, 138);
			this.CityCodeLabel.Name = "CityCodeLabel";
			this.CityCodeLabel.Size = new System.Drawing.Size(120, 20);
			this.CityCodeLabel.Text = "City code:";
			// 
			// CityCodeValueLabel
			// 
			this.CityCodeValueLabel.Location = new System.Drawing.Point(124, 138);
			this.CityCodeValueLabel.Name = "CityCodeValueLabel";
			this.CityCodeValueLabel.Size = new System.Drawing.Size(112, 20);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemCancel);
			this.mainMenu1.MenuItems.Add(this.menuItemOK);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// menuItemOK
			// 
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
			// 
			// WeatherSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.WeatherTabControl);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "WeatherSettings";
			this.Text = "Weather";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WeatherSettings_Closing);
			this.Load += new System.EventHandler(this.WeatherSettings_Load);
			this.WeatherTabControl.ResumeLayout(false);
			this.LocationTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void WeatherSettings_Load(object sender, System.EventArgs e)
		{
			try
			{
				CityCodes=new Countries(Path.Combine(Path.GetDirectoryName(typeof(WeatherSettings).Assembly.Location),CityCodesFileName));
			}
			catch
			{
				// Without the city codes both lists stay empty and nothing is saved.
				return;
			}
			for (int i=0;i<CityCodes.GetCountriesCount();i++)
				CountryComboBox.Items.Add(CityCodes.GetCountry(i).Name);
			// OpenSubKey gives null when the key is missing, as before the first save, and the
			// stored values then stay null.
			Microsoft.Win32.RegistryKey key=Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\JalnoVex\\MivaTro\\Plugin\\Weather");
			if (key !=null)
			{
				// A missing or non-string value reads as null through the as cast.
				RegCountry=key.GetValue("Country") as string;
				RegCity=key.GetValue("City") as string;
				RegCityCode=key.GetValue("CityCode") as string;
				key.Close();
			}
			// A stored country or city that the codes do not hold gives the first one.
			int countryIndex=(RegCountry==null)?-1:CountryComboBox.Items.IndexOf(RegCountry);
			if (CountryComboBox.Items.Count>0)
				CountryComboBox.SelectedIndex=(countryIndex<0)?0:countryIndex;
			// The stored city is searched for only after that refill, and only among the selected
			// country's cities; if it is absent, the first city stays selected.
			int cityIndex=(RegCity==null)?-1:CityComboBox.Items.IndexOf(RegCity);
			if (cityIndex>=0)
				CityComboBox.SelectedIndex=cityIndex;
		}

		private void CountryComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Country country=CityCodes.GetCountry(CountryComboBox.SelectedIndex);
			CityComboBox.Items.Clear();
			for (int i=0;i<country.GetCitiesCount();i++)
				CityComboBox.Items.Add(country.GetCity(i).Name);
			// Selecting a city raises the city handler, which sets the code label; an empty list
			// raises nothing, so the label is cleared here instead.
			if (CityComboBox.Items.Count>0)
				CityComboBox.SelectedIndex=0;
			else
				CityCodeValueLabel.Text="";
		}

		private void CityComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CityCodeValueLabel.Text=SelectedCity().Code;
		}

		private City SelectedCity()
		{
			return CityCodes.GetCountry(CountryComboBox.SelectedIndex).GetCity(CityComboBox.SelectedIndex);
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

		private void WeatherSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// As in the date and time settings, any close but Cancel saves.
			if (SaveSettings && CityComboBox.SelectedIndex>=0) SaveFormSettings();
		}

		private void SaveFormSettings()
		{
			City city=SelectedCity();
			// CreateSubKey opens the key for writing, creating it on the first save.
			Microsoft.Win32.RegistryKey key=Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\JalnoVex\\MivaTro\\Plugin\\Weather");
			key.SetValue("Country",CityCodes.GetCountry(CountryComboBox.SelectedIndex).Name);
			key.SetValue("City",city.Name);
			key.SetValue("CityCode",city.Code);
			key.Close();
			int flags=0;
			// For example, a stored code equal to the chosen one gives flags 0; with no stored
			// code, any non-null code sets the flag.
			if(city.Code!=RegCityCode) flags|=(int)WeatherSettingsFlags.wsCityChanged;
			StartupClass.PostMessage(StartupClass.Handle,StartupClass.WM_WEATHER_SETTINGS_ACCEPTION,0,flags);
		}
	}
}
