/*
 * Checks three parts of the shared suite environment: a component's product info written to and
 * read back from the registry, a form's translation between two languages, and the licence gate
 * during its grace days. Language and licence state are global, so the tests put English back and
 * clear the licence key before they use it.
 */
using System;
using System.Windows.Forms;
using CommonDialog.Activation;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;
using l10n;
using Microsoft.Win32;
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
            // The component name picks the registry subkey, and the same name reads it back.
            MivaTroSuiteRegistryConfigInfo.WriteRegistryInfo(written, "TestComponent");

            ProductInfo read = MivaTroSuiteRegistryConfigInfo.CreateComponentProductInfo("TestComponent");

            Assert.Equal("Battery Indicator", read.Title);
            Assert.Equal(new Version(3, 1, 2), read.Version);
            Assert.Equal(new DateTime(2008, 2, 4), read.BuildDate);
            Assert.Equal("/device/BatteryBar.exe", read.ApplicationPath);
            Assert.Equal("/device", read.InstallDir);
            // The version string shows only major and minor, so 3.1.2 becomes "v 3.1" with the
            // build date in brackets.
            Assert.Equal("v 3.1 (2008.02.04)", read.ComponentVersionDateToStr());
        }

        /// <summary>
        /// Subclass that exposes the protected RegisterTitle, so the test can read the title the
        /// translation sets.
        /// </summary>
        private class TestSerialKeyForm : SerialKeyForm
        {
            public TestSerialKeyForm(ProductInfo suiteInfo) : base(suiteInfo, Locker.Instance, null)
            {
            }

            public string Title
            {
                get { return RegisterTitle; }
            }
        }

        [Fact]
        public void ChosenLanguageTranslatesAFormAndEnglishGivesItsTextsBack()
        {
            TestSerialKeyForm form = new TestSerialKeyForm(MivaTroSuiteEnviroments.CreateSuiteInfo());
            // The controls are looked up once, before any translation, and the same objects are
            // checked after each language change. The separator item must keep its "-" text.
            Control description = form.Controls["labelDiscription"];
            MenuItem activate = form.Menu.MenuItems[1];
            MenuItem separator = form.Controls["tbSerialNumber"].ContextMenu.MenuItems[3];
            try
            {
                MivaTroSuiteEnviroments.UpdateCurrentLanguage("Russian");
                ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
                Assert.Equal("Russian", suiteInfo.langInfo.CurrentLang);

                new Localization("SerialKeyForm", suiteInfo).TranslateAllControls(form);

                Assert.Equal("Имя владельца устройства (DeviceID):", description.Text);
                Assert.Equal("Активировать", activate.Text);
                Assert.Equal("Регистрация", form.Title);
                Assert.Equal("-", separator.Text);

                MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
                new Localization("SerialKeyForm", MivaTroSuiteEnviroments.CreateSuiteInfo()).TranslateAllControls(form);

                Assert.Equal("Device Owner Name (DeviceID):", description.Text);
                Assert.Equal("Activate", activate.Text);
                Assert.Equal("Registration", form.Title);
            }
            finally
            {
                MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
                form.Dispose();
            }
        }

        [Fact]
        public void LicenceGatePassesTheGraceDaysWithoutTheDialogAndWantsAHandler()
        {
            // Deleting this subkey and refreshing the locker starts the licence from scratch,
            // where Load passes without calling the handler. A null handler is refused with
            // ArgumentException.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\tpckl\b", false);
            Locker.Instance.Refresh();
            bool handlerCalled = false;

            bool passed = new SuiteLicenseProvider().Load(delegate { handlerCalled = true; return false; });

            Assert.True(passed);
            Assert.False(handlerCalled);
            Assert.Throws<ArgumentException>(delegate { new SuiteLicenseProvider().Load(null); });
        }
    }
}
