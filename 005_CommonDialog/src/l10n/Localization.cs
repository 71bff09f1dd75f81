using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;

namespace l10n
{
    /// <summary>
    /// The texts of one section (a form or a program) in the suite's current language, read from
    /// the language's file Languages\<language>.ini in the suite's folder: lines "key=text" under
    /// "[section]". A control or menu item is found by its name, a [TranslatableItem] field by the
    /// field's name. English is built in: a missing file or key keeps the text the code has, and a
    /// text translated before gets its own text back.
    /// </summary>
    public class Localization
    {
        internal static readonly string DefaultLanguage = "English";
        private static readonly string LanguagesFolderName = "Languages";
        private static readonly string LanguageFileExtension = ".ini";

        private static readonly ConditionalWeakTable<object, Dictionary<string, string>> ownTexts =
            new ConditionalWeakTable<object, Dictionary<string, string>>();

        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        private readonly string section;

        public Localization(string section, ProductInfo suiteInfo)
        {
            this.section = section;
            if (suiteInfo == null || suiteInfo.langInfo == null || string.IsNullOrEmpty(suiteInfo.langInfo.CurrentLang))
            {
                return;
            }
            string path = Path.Combine(LanguagesDirectory(suiteInfo), suiteInfo.langInfo.CurrentLang + LanguageFileExtension);
            if (!File.Exists(path))
            {
                return;
            }
            string current = null;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    current = text.Substring(1, text.Length - 2).Trim();
                    continue;
                }
                int separator = text.IndexOf('=');
                if (current == section && separator > 0 && !text.StartsWith(";"))
                {
                    texts[text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim();
                }
            }
        }

        private static string LanguagesDirectory(ProductInfo suiteInfo)
        {
            return Path.Combine(suiteInfo.InstallDir ?? "", LanguagesFolderName);
        }

        /// <summary>
        /// The built-in English, then each language whose file the suite ships.
        /// </summary>
        internal static ProductLangInfo[] GetLanguages(ProductInfo suiteInfo)
        {
            List<ProductLangInfo> languages = new List<ProductLangInfo>();
            languages.Add(new ProductLangInfo(DefaultLanguage));
            string dir = LanguagesDirectory(suiteInfo);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*" + LanguageFileExtension);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    languages.Add(new ProductLangInfo(Path.GetFileNameWithoutExtension(file)));
                }
            }
            return languages.ToArray();
        }

        public string TryTranslate(string key, string defaultText)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : defaultText;
        }

        /// <summary>
        /// Translates the static [TranslatableItem] string fields of the type.
        /// </summary>
        public void TryTranslate(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == typeof(string) && field.IsDefined(typeof(TranslatableItemAttribute), false))
                {
                    Translate(type, field.Name, (string)field.GetValue(null), delegate(string text) { field.SetValue(null, text); });
                }
            }
        }

        /// <summary>
        /// Translates the control and every control in it, the menu items that the control holds in
        /// its fields and its [TranslatableItem] string fields.
        /// </summary>
        public void TranslateAllControls(Control control)
        {
            TranslateControls(control);

            for (Type type = control.GetType(); type != null && type.Assembly != typeof(Control).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(MenuItem).IsAssignableFrom(field.FieldType))
                    {
                        MenuItem menuItem = (MenuItem)field.GetValue(control);
                        if (menuItem != null)
                        {
                            Translate(menuItem, field.Name, menuItem.Text, delegate(string text) { menuItem.Text = text; });
                        }
                    }
                    else if (field.FieldType == typeof(string) && field.IsDefined(typeof(TranslatableItemAttribute), false))
                    {
                        Translate(control, field.Name, (string)field.GetValue(control), delegate(string text) { field.SetValue(control, text); });
                    }
                }
            }
        }

        private void TranslateControls(Control control)
        {
            if (!string.IsNullOrEmpty(control.Name))
            {
                Translate(control, control.Name, control.Text, delegate(string text) { control.Text = text; });
            }
            foreach (Control child in control.Controls)
            {
                TranslateControls(child);
            }
        }

        /// <summary>
        /// Sets the translation of the key, keeping the owner's own text the first time; with no
        /// translation, an owner that this section translated before gets its own text back.
        /// </summary>
        private void Translate(object owner, string key, string currentText, Action<string> setText)
        {
            Dictionary<string, string> own = ownTexts.GetOrCreateValue(owner);
            string ownKey = section + "/" + key;
            string text;
            if (texts.TryGetValue(key, out text))
            {
                if (!own.ContainsKey(ownKey))
                {
                    own[ownKey] = currentText;
                }
                setText(text);
            }
            else if (own.TryGetValue(ownKey, out text))
            {
                own.Remove(ownKey);
                setText(text);
            }
        }
    }
}
