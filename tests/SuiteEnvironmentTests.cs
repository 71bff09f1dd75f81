using System;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using l10n;
using MivaTroEnviromentConfig;
using Xunit;

namespace Tests
{
    public class SuiteEnvironmentTests
    {
        [Fact]
        public void ComponentInfoReadsBackWhatItsInstallerWrote()
        {
            ProductInfo written = new ProductInfo();
            written.Title = "Battery Indicator";
            written.Version = new Version(3, 1, 2);
            written.BuildDate = ProductInfo.PasreBuildDate("2008.02.04");
            written.ApplicationPath = "/device/BatteryBar.exe";
            written.IconFilePath = "/device/BatteryBar.exe";
            written.InstallDir = "/device";
            MivaTroSuiteRegistryConfigInfo.WriteRegistryInfo(written, "TestComponent");

            ProductInfo read = MivaTroSuiteRegistryConfigInfo.CreateComponentProductInfo("TestComponent");

            Assert.Equal("Battery Indicator", read.Title);
            Assert.Equal(new Version(3, 1, 2), read.Version);
            Assert.Equal(new DateTime(2008, 2, 4), read.BuildDate);
            Assert.Equal("/device/BatteryBar.exe", read.ApplicationPath);
            Assert.Equal("/device", read.InstallDir);
            Assert.Equal("v 3.1 (2008.02.04)", read.ComponentVersionDateToStr());
        }

        private class KeyForm : Form
        {
            public Label labelDiscription = new Label();
            public Label labelUntranslated = new Label();
            public MenuItem menuItemOk = new MenuItem("Activate");
            [TranslatableItem]
            public string RegisterTitle = "Registration";

            public KeyForm()
            {
                labelDiscription.Name = "labelDiscription";
                labelDiscription.Text = "Device Owner Name (DeviceID):";
                labelUntranslated.Name = "labelUntranslated";
                labelUntranslated.Text = "Untranslated";
                Controls.Add(labelDiscription);
                Controls.Add(labelUntranslated);
            }
        }

        [Fact]
        public void ChosenLanguageTranslatesAFormAndEnglishGivesItsTextsBack()
        {
            KeyForm form = new KeyForm();
            try
            {
                MivaTroSuiteEnviroments.UpdateCurrentLanguage("Russian");
                ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
                Assert.Equal("Russian", suiteInfo.langInfo.CurrentLang);

                new Localization("SerialKeyForm", suiteInfo).TranslateAllControls(form);

                Assert.Equal("Имя владельца устройства (DeviceID):", form.labelDiscription.Text);
                Assert.Equal("Активировать", form.menuItemOk.Text);
                Assert.Equal("Регистрация", form.RegisterTitle);
                Assert.Equal("Untranslated", form.labelUntranslated.Text);

                MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
                new Localization("SerialKeyForm", MivaTroSuiteEnviroments.CreateSuiteInfo()).TranslateAllControls(form);

                Assert.Equal("Device Owner Name (DeviceID):", form.labelDiscription.Text);
                Assert.Equal("Activate", form.menuItemOk.Text);
                Assert.Equal("Registration", form.RegisterTitle);
            }
            finally
            {
                MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
                form.Dispose();
            }
        }
    }
}
