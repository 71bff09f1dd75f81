/*
 * xUnit tests for the shared dialogs: registration, about, error, colour, file selection, and
 * purchase with key entry. Each test registers a handler with ModalDialogs.WhenShown before
 * opening a modal dialog. The handler reads controls into locals, drives menu items, and answers
 * message boxes while the form is open. Asserts run only after the modal call returns. Tests that
 * change the language restore it. Tests that try a made-up key check that the stored licence state
 * or the subscription state has not changed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonDialog;
using CommonDialog.Activation;
using DialogException;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;
using Microsoft.Win32;
using MivaTroEnviromentConfig;
using Xunit;

namespace Tests
{
    public class CommonDialogTests
    {
        /// <summary>
        /// Returns the stored serial value, or null when the key is missing. The result is compared
        /// before and after, so a refused key can be shown to leave it unchanged.
        /// </summary>
        private static object StoredLicenceState()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\tpckl\b");
            return key == null ? null : key.GetValue("serial");
        }

        [Fact]
        public void RegistrationShowsTheSuiteAndTrialRefusesAMadeUpKeyAndCloseCancels()
        {
            // The locker is refreshed first, so the stored state and the form both reflect the
            // current licence.
            Locker.Instance.Refresh();
            object storedBefore = StoredLicenceState();
            string title = null, version = null, code = null, menuInTrial = null, message = null;
            bool openAfterRefusal = false;
            // The handler runs while the RegisterForm is shown modally. Everything it reads goes
            // into locals, because the asserts can only run after ShowModalRegisterForm returns.
            ModalDialogs.WhenShown<RegisterForm>(delegate(RegisterForm form)
            {
                title = form.SuiteTitle;
                version = form.SuiteVersion;
                code = ModalDialogs.Find(form, "tbActivationCode").Text;
                menuInTrial = form.Menu.MenuItems[1].Text;
                ModalDialogs.Find(form, "tbSerialNumber").Text = "1234-5678-9ABC-DEF0";
                // Sets up the answer "OK" for the message box raised by the next click, and
                // records its text.
                ModalDialogs.AnswerMessageBox("OK", delegate(string text) { message = text; });
                // MenuItems[1] reads Continue in trial. With an invalid key the form must stay
                // open with no DialogResult set.
                form.Menu.MenuItems[1].PerformClick();
                openAfterRefusal = form.Visible && form.DialogResult == DialogResult.None;
                // MenuItems[0] closes the form, and the result is then expected to be Cancel.
                form.Menu.MenuItems[0].PerformClick();
            });

            DialogResult result = DialogHelper.ShowModalRegisterForm();

            Assert.Equal("MivaTro Suite", title);
            Assert.Equal("v 3.0 (2008.02.04)", version);
            Assert.Equal(Environment.UserName, code);
            Assert.Equal("Continue", menuInTrial);
            Assert.Equal("Registration Key you entered is not valid.", message);
            Assert.True(openAfterRefusal);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(storedBefore, StoredLicenceState());
        }

        [Fact]
        public void AboutShowsSuiteComponentAndTrialAndChoosingALanguageChangesTheSuite()
        {
            // The component's title and version, as the about form is expected to show them.
            // Version 1.2 is shown as "v 1.2".
            ProductInfo component = new ProductInfo();
            component.Title = "Battery Indicator";
            component.Version = new Version(1, 2);
            string suiteTitle = null, componentTitle = null, licence = null, closeInRussian = null, heard = null;
            int languages = 0;
            ModalDialogs.WhenShown<AboutForm>(delegate(AboutForm form)
            {
                suiteTitle = ModalDialogs.Find(form, "labelSuiteTitle").Text;
                componentTitle = ModalDialogs.Find(form, "labelComponentTitle").Text + " " + ModalDialogs.Find(form, "labelComponentVersion").Text;
                licence = ModalDialogs.Find(form, "labelLicense").Text;
                ComboBox list = (ComboBox)ModalDialogs.Find(form, "cbLanguage");
                languages = list.Items.Count;
                // Choosing Russian calls the language callback and changes the suite-wide
                // language. The menu text read next is already translated.
                list.SelectedIndex = list.FindStringExact("Russian");
                closeInRussian = form.Menu.MenuItems[0].Text;
                form.Menu.MenuItems[0].PerformClick();
            });
            try
            {
                DialogHelper.ShowAboutDialog(delegate(string lang) { heard = lang; }, component);

                Assert.Equal("MivaTro Suite", suiteTitle);
                Assert.Equal("Battery Indicator v 1.2", componentTitle);
                Assert.Equal("Evaluation version: 15 days left", licence);
                Assert.Equal(2, languages);
                Assert.Equal("Russian", heard);
                Assert.Equal("Russian", MivaTroSuiteEnviroments.CreateSuiteInfo().langInfo.CurrentLang);
                Assert.Equal("Закрыть", closeInRussian);
            }
            finally
            {
                // The language is saved for the whole suite, so English is restored even when an
                // assert fails.
                MivaTroSuiteEnviroments.UpdateCurrentLanguage("English");
            }
        }

        [Fact]
        public void ErrorDialogShowsTheMessageWithTheComponent()
        {
            string suite = null, component = null, message = null;
            ModalDialogs.WhenShown<ExceptionForm>(delegate(ExceptionForm form)
            {
                // The exception form's first three controls are read by position: suite line,
                // component line, and message.
                suite = form.Controls[0].Text;
                component = form.Controls[1].Text;
                message = form.Controls[2].Text;
                form.Menu.MenuItems[0].PerformClick();
            });

            DialogHelper.ShowDialogException(new IOException("The card is full"), "BatteryIndicator");

            Assert.Equal("MivaTro Suite v 3.0 (2008.02.04)", suite);
            Assert.Equal("Component: BatteryIndicator", component);
            Assert.Equal("The card is full", message);
        }

        /// <summary>
        /// Clicks every button whose BackColor equals the given colour, then clicks the menu item
        /// at the given index. Index 0 leaves the chosen colour unused, and index 1 keeps it.
        /// </summary>
        private static void ChooseInColorDialog(Color color, int menuItem)
        {
            ModalDialogs.WhenShown<CommonDialog.ColorDialog>(delegate(CommonDialog.ColorDialog dialog)
            {
                foreach (Control control in dialog.Controls)
                {
                    if (control is Button && control.BackColor == color)
                    {
                        ((Button)control).PerformClick();
                    }
                }
                dialog.Menu.MenuItems[menuItem].PerformClick();
            });
        }

        [Fact]
        public void ColorEditGivesBackTheColourChosenWithOkOnly()
        {
            using (Form host = new Form())
            {
                ColorEdit colorEdit = new ColorEdit();
                colorEdit.SelectedColor = Color.White;
                host.Controls.Add(colorEdit);
                host.Show();
                // The first control of ColorEdit is the swatch button. Clicking it opens the
                // colour dialog, which the registered handler then drives.
                Button swatch = (Button)colorEdit.Controls[0];

                ChooseInColorDialog(Color.Red, 0);
                swatch.PerformClick();
                // After the pass with index 0, the colour is still White even though Red was
                // clicked.
                Assert.Equal(Color.White, colorEdit.SelectedColor);

                ChooseInColorDialog(Color.Red, 1);
                swatch.PerformClick();
                Assert.Equal(Color.Red, colorEdit.SelectedColor);
            }
        }

        [Fact]
        public void SelectDialogGivesBackTheFileChosenInItsFolder()
        {
            // The folder name is fixed, so it is reused across runs. CreateDirectory does nothing
            // if the folder exists, and the file is rewritten empty each time.
            string dir = Path.Combine(Path.GetTempPath(), "SelectDialogTest");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
            string filter = null;
            // The handler matches the form whose Text is "Open". Of its plain combo boxes, the one
            // whose text starts with "*" is read as the filter box, and any other box gets the
            // file name.
            ModalDialogs.WhenShown(delegate(Form form) { return form.Text == "Open"; }, delegate(Form form)
            {
                foreach (Control control in form.Controls)
                {
                    if (control.GetType() == typeof(ComboBox) && control.Text.StartsWith("*"))
                    {
                        filter = control.Text;
                    }
                    else if (control.GetType() == typeof(ComboBox))
                    {
                        control.Text = "notes.txt";
                    }
                }
                // The Open button is clicked only after the file name has been filled in.
                foreach (Control control in form.Controls)
                {
                    if (control is Button && control.Text == "Open")
                    {
                        ((Button)control).PerformClick();
                    }
                }
            });
            SelectDialog.SelectDialog selectDialog = new SelectDialog.SelectDialog();
            selectDialog.InitialDirectory = dir;
            selectDialog.Filters = new string[] { "*.txt" };

            Assert.Equal(DialogResult.OK, selectDialog.ShowDialog());
            Assert.Equal("*.txt", filter);
            // SelectedName is the full path, combining the initial folder and the chosen name.
            Assert.Equal(Path.Combine(dir, "notes.txt"), selectDialog.SelectedName);
        }

        [Fact]
        public void PurchaseAndKeyDialogsShowTheActivationCodeAndAMadeUpKeyIsRefused()
        {
            ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
            string purchaseCode = null, copied = null, description = null, keyCode = null, message = null;
            DialogResult keyResult = DialogResult.None;
            // The key-form handler is registered inside the purchase handler. It therefore applies
            // to the SerialKeyForm that MenuItems[1] opens from the purchase form.
            ModalDialogs.WhenShown<OnlinePurshaseForm>(delegate(OnlinePurshaseForm purchase)
            {
                purchaseCode = ModalDialogs.Find(purchase, "tbActivationCode").Text;
                // The clipboard is cleared first, so its text afterwards can only come from the
                // context menu's first item.
                Clipboard.Clear();
                ModalDialogs.Find(purchase, "tbActivationCode").ContextMenu.MenuItems[0].PerformClick();
                copied = Clipboard.GetText();
                description = ModalDialogs.Find(purchase, "labelRegistrDescription").Text;
                ModalDialogs.WhenShown<SerialKeyForm>(delegate(SerialKeyForm keyForm)
                {
                    keyCode = ModalDialogs.Find(keyForm, "tbActivationCode").Text;
                    ModalDialogs.Find(keyForm, "tbSerialNumber").Text = "0123-4567-89AB-CDEF";
                    // Sets up the answer "Cancel" for the refusal message box. The key form is
                    // then expected to end with DialogResult Cancel.
                    ModalDialogs.AnswerMessageBox("Cancel", delegate(string text) { message = text; });
                    keyForm.Menu.MenuItems[1].PerformClick();
                    keyResult = keyForm.DialogResult;
                });
                purchase.Menu.MenuItems[1].PerformClick();
                // If the purchase form is still open after the key form closes, MenuItems[0]
                // closes it, which makes the result Cancel.
                if (purchase.DialogResult == DialogResult.None)
                {
                    purchase.Menu.MenuItems[0].PerformClick();
                }
            });

            DialogResult result;
            using (OnlinePurshaseForm form = new OnlinePurshaseForm(suiteInfo, Locker.Instance, new ActivationController(suiteInfo, Locker.Instance)))
            {
                result = form.ShowDialog();
            }

            Assert.Equal(Environment.UserName, purchaseCode);
            Assert.Equal(purchaseCode, copied);
            Assert.Contains("version 3.x", description);
            Assert.Equal(Environment.UserName, keyCode);
            Assert.Equal("Registration Key you entered is not valid.", message);
            Assert.Equal(DialogResult.Cancel, keyResult);
            Assert.Equal(DialogResult.Cancel, result);
            // The refused key must not leave the locker in the subscription state.
            Assert.False(Locker.Instance.IsSubscriptionState());
        }
    }
}
