/*
 * Extends the call item editing form with a Contact tab that hosts a ContactEditControl. The
 * constructor builds the tab after the base form is complete, translates this form's own strings
 * and selects the new tab; ContactInfo hands out the control's contact record.
 */
using System.Windows.Forms;
using SmartControls.Interfaces;
using l10n;
using SmartControls;
using SpeedDial.Interfaces;
namespace SpeedDial.Controls
{
	public class EditContactForm : EditCallItemForm
	{
		private System.ComponentModel.IContainer components;
		protected TabPage contactEditTabPage;
		protected ContactEditControl contactEditControl;
		protected ContactEditControl.ContactInfo contactInfo;
        protected Localization editContactLocalization;
		
		public EditContactForm(IDrawer drawer,IDrawerFactory drawerFactory):base(drawer,drawerFactory)
		{
            editContactLocalization = new Localization("EditContactForm", MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());


            // Page for control of Contact edit
            contactEditTabPage = new TabPage();
            contactEditTabPage.Text = "Contact";
            contactEditTabPage.AutoScroll = true;

            contactEditControl = new ContactEditControl();
            contactEditControl.Dock = DockStyle.Top;
            contactEditControl.Parent = contactEditTabPage;
            tabControl.TabPages.Add(contactEditTabPage);

            // Captures the control's CurrentContactInfo once, here; the ContactInfo property
            // returns this stored reference rather than asking the control again.
            contactInfo = contactEditControl.CurrentContactInfo;
            // Translation runs after the Contact tab is added, so its controls are included.
            editContactLocalization.TranslateAllControls (this);
            UpdateLangStrings();
            SelectTabPage(contactEditTabPage);
 
		}

		
		public ContactEditControl.ContactInfo ContactInfo
		{ 
            get { return contactInfo; }
		}


		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// EditContactForm
			// 
			this.AutoScaleMode = AutoScaleMode.Dpi;
		}
	}
}
