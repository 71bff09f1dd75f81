using SmartControls;
using SpeedDial.Interfaces;
using l10n;

namespace SpeedDial.Controls
{
	public partial class EditContactForm : SpeedDial.Controls.EditCallItemForm
	{
		protected System.Windows.Forms.TabPage contactEditTabPage;
		protected ContactEditControl contactEditControl;
		protected ContactEditControl.ContactInfo contactInfo;

		protected Localization editContactLocalization;

		public ContactEditControl.ContactInfo ContactInfo
		{
			get { return contactInfo; }
		}

		public EditContactForm( SmartControls.Interfaces.IDrawer drawer, IDrawerFactory drawerFactory )
		: base( drawer, drawerFactory )
		{

			editContactLocalization = new Localization( "EditContactForm", MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo() );

			// Page for control of Contact edit
			contactEditTabPage = new System.Windows.Forms.TabPage();
			contactEditTabPage.Text = "Contact";
			contactEditTabPage.AutoScroll = true;
			contactEditControl = new ContactEditControl();
			// Docked to the top rather than filling, so the editor keeps its own height and the
			// AutoScroll page scrolls when it is taller.
			contactEditControl.Dock = System.Windows.Forms.DockStyle.Top;
			contactEditControl.Parent = contactEditTabPage;
			tabControl.TabPages.Add( contactEditTabPage );

			// Captured once here; the ContactInfo property returns this object, not a fresh read
			// of the editor.
			contactInfo = contactEditControl.CurrentContactInfo;

			// Translation runs only after the tab page and editor are attached, so their labels,
			// including the "Contact" tab text, are reached through this form's control tree.
			editContactLocalization.TranslateAllControls( this );
			UpdateLangStrings();

			SelectTabPage( contactEditTabPage );
		}


	}
}
