using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoS
{
	/// <summary>
	/// Tells that the trial is over and where a licence is bought.
	/// </summary>
	public class frmExpired : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblExpired;
		private System.Windows.Forms.Label lblURL;

		public frmExpired(string url)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.lblURL.Text = url;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblExpired = new System.Windows.Forms.Label();
			this.lblURL = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblExpired
			// 
			this.lblExpired.Location = new System.Drawing.Point(16, 16);
			this.lblExpired.Name = "lblExpired";
			this.lblExpired.Size = new System.Drawing.Size(368, 32);
			this.lblExpired.TabIndex = 0;
			this.lblExpired.Text = "The trial of 30 sketches is over. A license can be bought at:";
			// 
			// lblURL
			// 
			this.lblURL.Location = new System.Drawing.Point(16, 56);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(368, 16);
			this.lblURL.TabIndex = 1;
			// 
			// frmExpired
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 88);
			this.Controls.Add(this.lblURL);
			this.Controls.Add(this.lblExpired);
			this.Name = "frmExpired";
			this.Text = "Trial Expired";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
