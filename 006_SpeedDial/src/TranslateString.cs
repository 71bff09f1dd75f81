/*
 * Holds the user-interface strings as static fields marked TranslatableItem, each initialised with
 * its English text; the fields are static and writable, so reading code sees whatever value they
 * currently hold.
 */
using System;

namespace SpeedDial
{
	internal class TranslateString
	{
	 public TranslateString()
		{
			//empty constructor
		}

        [l10n.TranslatableItem]
        public static String Registration = "Registration...";

        [l10n.TranslatableItem]
        public static String ShowPage = "Show pages";

        /// <summary>
        /// The phone, call and SMS entries contain a {0} composite-format placeholder that is
        /// filled with a value where the text is used.
        /// </summary>
        [l10n.TranslatableItem]
        public static String WorkPhoneMenuItem = "Work  {0}";

        [l10n.TranslatableItem]
        public static String HomePhoneMenuItem = "Home {0}";

        [l10n.TranslatableItem]
        public static String MobilePhoneMenuItem = "Mobile {0}";

        [l10n.TranslatableItem]
        public static String PhoneMenuItem = "Call {0}";

        [l10n.TranslatableItem]
        public static String SmsMenuItem = "SMS {0}";

        [l10n.TranslatableItem]
        public static String ToggleScreen = "Toggle full screen";

        [l10n.TranslatableItem]
        public static String EditPageAppearance = "Current page properties";

        [l10n.TranslatableItem]
        public static String EditDefaultProperties = "Default page properties";

        [l10n.TranslatableItem]
        public static String EditOptions = "Settings...";

        [l10n.TranslatableItem]
        public static String ShowAboutForm = "About...";

        [l10n.TranslatableItem]
        public static String Exit = "Exit";
	}
}
