/*
 * Builds a small modal error window in code: a bold suite line, a component line, a red message
 * and a scrolling read-only details box. Both static entry points create the form, set the
 * remaining texts, show it modally and dispose it afterwards. The constructor translates the
 * controls and fills the suite line from the ProductInfo. ShowException puts the exception message
 * on the label and the full exception text in the details. ShowExclusion replaces the title with
 * the caption and lists the items one per line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using l10n;

namespace DialogException
{
    /// <summary>
    /// Reports an error of a suite component (its message, with the suite, its version and the
    /// component's id, and the details below), or a list of items with a caption and a description.
    /// </summary>
    public class ExceptionForm : Form
    {
        /// <summary>
        /// Format of the component line; {0} receives the component id passed to ShowException.
        /// </summary>
        [TranslatableItem]
        protected string ComponentFormat = "Component: {0}";

        private MainMenu mainMenu;
        private MenuItem menuItemClose;
        private Label labelSuite;
        private Label labelComponent;
        private Label labelMessage;
        private TextBox tbDetails;

        public ExceptionForm(ProductInfo suiteInfo)
        {
            InitializeComponent();
            new Localization("ExceptionForm", suiteInfo).TranslateAllControls(this);
            // With no suite info the suite line stays empty; Trim drops the space left over when
            // the version string is empty.
            if (suiteInfo != null)
            {
                labelSuite.Text = (suiteInfo.Title + " " + suiteInfo.ComponentVersionDateToStr()).Trim();
            }
        }

        private void InitializeComponent()
        {
            mainMenu = new MainMenu();
            menuItemClose = new MenuItem("Close", menuItemClose_Click);
            mainMenu.MenuItems.Add(menuItemClose);
            ClientSize = new Size(240, 268);

            labelSuite = new Label();
            labelSuite.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            labelSuite.Location = new Point(6, 4);
            labelSuite.Size = new Size(228, 18);
            labelSuite.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            labelComponent = new Label();
            labelComponent.Location = new Point(6, 24);
            labelComponent.Size = new Size(228, 18);
            labelComponent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            labelMessage = new Label();
            labelMessage.ForeColor = Color.Red;
            labelMessage.Location = new Point(6, 44);
            labelMessage.Size = new Size(228, 48);
            labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            tbDetails = new TextBox();
            tbDetails.Multiline = true;
            tbDetails.ReadOnly = true;
            tbDetails.ScrollBars = ScrollBars.Both;
            tbDetails.WordWrap = false;
            tbDetails.Location = new Point(6, 96);
            tbDetails.Size = new Size(228, 166);
            tbDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Controls.Add(labelSuite);
            Controls.Add(labelComponent);
            Controls.Add(labelMessage);
            Controls.Add(tbDetails);
            Menu = mainMenu;
            MinimizeBox = false;
            Name = "ExceptionForm";
            Text = "Error";
        }

        public static void ShowException(Exception e, ProductInfo suiteInfo, string componentId)
        {
            using (ExceptionForm form = new ExceptionForm(suiteInfo))
            {
                // These texts are set after the constructor's translation, so the translation does
                // not overwrite them.
                form.labelComponent.Text = string.Format(form.ComponentFormat, componentId);
                form.labelMessage.Text = e.Message;
                form.tbDetails.Text = e.ToString();
                form.ShowDialog();
            }
        }

        public static void ShowExclusion(ProductInfo suiteInfo, string captionString, string textDescription, string[] exclusionList)
        {
            using (ExceptionForm form = new ExceptionForm(suiteInfo))
            {
                form.Text = captionString;
                form.labelMessage.Text = textDescription;
                // The exclusion view never sets the component line, so that line stays blank.
                form.tbDetails.Lines = exclusionList;
                form.ShowDialog();
            }
        }

        private void menuItemClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form and returns control from ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
