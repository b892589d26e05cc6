/*
 * Collects a licence number in a modal dialog: the Enter key clicks btnOK through AcceptButton,
 * and Escape or the Cancel button ends the dialog with DialogResult.Cancel.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoS
{
	/// <summary>
	/// Takes a licence number and hands it to the licensing module; a refused number is told and
	/// the dialog stays open.
	/// </summary>
	public class frmLicense : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.TextBox txtLicense;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmLicense()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblLicense = new System.Windows.Forms.Label();
			this.txtLicense = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblLicense
			// 
			this.lblLicense.Location = new System.Drawing.Point(16, 16);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(256, 16);
			this.lblLicense.TabIndex = 0;
			this.lblLicense.Text = "License Number";
			// 
			// txtLicense
			// 
			this.txtLicense.Location = new System.Drawing.Point(16, 40);
			this.txtLicense.Name = "txtLicense";
			this.txtLicense.Size = new System.Drawing.Size(256, 20);
			this.txtLicense.TabIndex = 1;
			this.txtLicense.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(72, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 32);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(176, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 32);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// frmLicense
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(288, 128);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtLicense);
			this.Controls.Add(this.lblLicense);
			this.Name = "frmLicense";
			this.Text = "Enter License Number";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (Licensing.License.EnterLicense(this.txtLicense.Text))
			{
				// Setting DialogResult closes a dialog shown modally; btnOK has no DialogResult of
				// its own, so a refused number leaves the dialog open.
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(this, "The license number is not valid.", "License");
			}
		}
	}
}
