using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpeedDial.DataValue;

namespace SpeedDial.Controls
{
	public class ContactEditControl : UserControl
	{
		/// <summary>
		/// Reads and writes the text boxes directly and keeps no copy, so values always reflect
		/// what is on screen.
		/// </summary>
		public class ContactInfo
		{
			protected ContactEditControl ctrl;
			public ContactInfo(ContactEditControl ctrl)
			{
				this.ctrl = ctrl;
			}

			public string Nick
			{
				get { return ctrl.tbNick.Text; }
				set { ctrl.tbNick.Text = value; }
			}

			public string Surname
			{
				get { return ctrl.tbSurname.Text; }
				set { ctrl.tbSurname.Text = value; }
			}

			public string Name
			{
				get { return ctrl.tbName.Text; }
				set { ctrl.tbName.Text = value; }
			}

			/// <summary>
			/// Surname, Name and Patronim boxes start hidden, yet their values can still be read
			/// and set.
			/// </summary>
			public string Patronim
			{
				get { return ctrl.tbPatronim.Text; }
				set { ctrl.tbPatronim.Text = value; }
			}
		}
		protected ContactInfo contactInfo;
		/// <summary>
		/// Never assigned, so Dispose skips it.
		/// </summary>
		private IContainer components;
		private Label labelSurname;
		private Label labelName;
		private Label labelPatronim;
		private Label labelNick;
		private TextBox tbNick;
		private TextBox tbSurname;
		private TextBox tbName;
		private TextBox tbPatronim;

		public ContactEditControl()
		{
			InitializeComponent();
			contactInfo = new ContactInfo(this);
		}
		public ContactInfo CurrentContactInfo
		{
			get { return contactInfo; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelSurname = new Label();
			this.labelName = new Label();
			this.labelPatronim = new Label();
			this.labelNick = new Label();
			this.tbNick = new TextBox();
			this.tbSurname = new TextBox();
			this.tbName = new TextBox();
			this.tbPatronim = new TextBox();
			this.SuspendLayout();
			// 
			// labelSurname
			// 
			this.labelSurname.Location = new Point(4, 56);
			this.labelSurname.Name = "labelSurname";
			this.labelSurname.Size = new Size(189, 20);
			this.labelSurname.Text = "Surname";
			this.labelSurname.Visible = false;
			// 
			// labelName
			// 
			this.labelName.Location = new Point(4, 104);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(189, 20);
			this.labelName.Text = "Name";
			this.labelName.Visible = false;
			// 
			// labelPatronim
			// 
			this.labelPatronim.Location = new Point(4, 154);
			this.labelPatronim.Name = "labelPatronim";
			this.labelPatronim.Size = new Size(189, 20);
			this.labelPatronim.Text = "Patronim";
			this.labelPatronim.Visible = false;
			// 
			// labelNick
			// 
			this.labelNick.Location = new Point(4, 5);
			this.labelNick.Name = "labelNick";
			this.labelNick.Size = new Size(189, 20);
			this.labelNick.Text = "Nick";
			// 
			// tbNick
			// 
			this.tbNick.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbNick.Location = new Point(4, 28);
			this.tbNick.Name = "tbNick";
			this.tbNick.Size = new Size(189, 21);
			this.tbNick.TabIndex = 4;
			// 
			// tbSurname
			// 
			this.tbSurname.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbSurname.Location = new Point(4, 76);
			this.tbSurname.Name = "tbSurname";
			this.tbSurname.Size = new Size(189, 21);
			this.tbSurname.TabIndex = 9;
			this.tbSurname.Visible = false;
			// 
			// tbName
			// 
			this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbName.Location = new Point(4, 124);
			this.tbName.Name = "tbName";
			this.tbName.Size = new Size(189, 21);
			this.tbName.TabIndex = 10;
			this.tbName.Visible = false;
			// 
			// tbPatronim
			// 
			this.tbPatronim.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbPatronim.Location = new Point(4, 176);
			this.tbPatronim.Name = "tbPatronim";
			this.tbPatronim.Size = new Size(189, 21);
			this.tbPatronim.TabIndex = 11;
			this.tbPatronim.Visible = false;
			// 
			// ContactEditControl
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.tbSurname);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.tbPatronim);
			this.Controls.Add(this.tbNick);
			this.Controls.Add(this.labelNick);
			this.Controls.Add(this.labelPatronim);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelSurname);
			this.Name = "ContactEditControl";
			this.Size = new Size(197, 207);
			this.ResumeLayout(false);
		}
	}
}
