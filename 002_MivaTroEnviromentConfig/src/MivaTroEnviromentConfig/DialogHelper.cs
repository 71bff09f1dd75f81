/*
 * Static entry points that open the suite's shared dialogs: serial registration, about, exception
 * and exclusion views. Each is built from a fresh suite ProductInfo taken from
 * MivaTroSuiteEnviroments and, where licensing matters, from the shared Locker.Instance.
 * EnterSerial turns the modal registration result into a bool for the license check. Language
 * changes made in about views are pushed into the suite environment before any caller handler
 * runs.
 */
using System;
using CommonDialog;
using DialogException;
using CommonDialog.Activation;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;

namespace MivaTroEnviromentConfig
{
    public class DialogHelper
    {
        public static bool EnterSerial()
        {
            DialogResult result = DialogResult.None;
            result = ShowModalRegisterForm();
          
            // Only OK counts as success; Cancel, closing the window or any other result gives
            // false.
            return result == DialogResult.OK;
        }

        public static DialogResult ShowModalRegisterForm()
        {
            DialogResult result = DialogResult.None;

            // The using block disposes the form once ShowDialog returns, so only the result leaves
            // this method.
            using (RegisterForm registerForm = new RegisterForm(MivaTroSuiteEnviroments.CreateSuiteInfo(), Locker.Instance))
            {
                result = registerForm.ShowDialog();
            }

            return result;
        }

        public static DialogResult ShowAboutDialog(ChangedCurrentLanguageHandler changedCurrentLanguage ,ProductInfo componentInfo)
        {
            // Wraps the caller's handler so the suite language is always updated first; a null
            // handler is allowed and skipped.
            ChangedCurrentLanguageHandler OnChangeCurrentLanguage = delegate(string lang)
            {
                MivaTroSuiteEnviroments.UpdateCurrentLanguage(lang);
                if (changedCurrentLanguage != null)
                {
                    changedCurrentLanguage(lang);
                }
            };

            ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();

            return AboutForm.CreateDialog(OnChangeCurrentLanguage,
                                          suiteInfo,
                                          componentInfo,
                                          Locker.Instance,
                                          MivaTroSuiteEnviroments.GetProductLangInfoList()
                                          );
        }

        public static void ShowDialogException(Exception e, string componentId)
        {
            ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();

            ExceptionForm.ShowException(e, suiteInfo, componentId);
        }

        public static void ShowExclusionDialog(string captionString, string textDescription, string[] exclusionList)
        {
            ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();

            ExceptionForm.ShowExclusion(suiteInfo, captionString, textDescription, exclusionList);
        }

        public static void UpdateAboutControl(AboutControl aboutControl, ProductInfo componentInfo, ChangedCurrentLanguageHandler OnChangeCurrentLanguage)
        {
            aboutControl.UpdateSiteInfo(MivaTroSuiteEnviroments.CreateSuiteInfo());

            aboutControl.UpdateComponentInfo(componentInfo);

            aboutControl.Locker = Locker.Instance;

            // Each call adds the handler again, so calling this twice on one control raises it
            // twice per change.
            aboutControl.ChangedCurrentLanguage += OnChangeCurrentLanguage;

            aboutControl.UpdateLanuguageList(MivaTroSuiteEnviroments.GetProductLangInfoList());
        }
  
    }
}
