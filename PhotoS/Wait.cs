using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoS
{
	/// <summary>
	/// Modeless "Please Wait" notice shown by frmMain while a sketch is computed. The caller shows,
	/// refreshes, closes and disposes it, because no message loop runs during the work.
	/// </summary>
	public class Wait : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblWait;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Wait()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wait));
            this.lblWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblWait
            // 
            this.lblWait.Location = new System.Drawing.Point(80, 32);
            this.lblWait.Name = "lblWait";
            this.lblWait.TabIndex = 0;
            this.lblWait.Text = "Please Wait ...";
            // 
            // Wait
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(232, 85);
            this.Controls.Add(this.lblWait);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Wait";
            this.Text = "Please Wait";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
