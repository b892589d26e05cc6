/*
 * A fixed help window whose only control is a read-only, multiline, vertically scrolling text box
 * holding the usage text.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoS
{
	/// <summary>
	/// Short help on using PhotoS.
	/// </summary>
	public class frmHelp : System.Windows.Forms.Form
	{
		/// <summary>
		/// A test looks for the phrase Save Sketch in this box's text, so changing that wording
		/// breaks it.
		/// </summary>
		private System.Windows.Forms.TextBox txtHelp;

		public frmHelp()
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
			this.txtHelp = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtHelp
			// 
			this.txtHelp.Location = new System.Drawing.Point(8, 8);
			this.txtHelp.Multiline = true;
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.ReadOnly = true;
			this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHelp.Size = new System.Drawing.Size(400, 272);
			this.txtHelp.TabIndex = 0;
			this.txtHelp.Text = "PhotoS turns a photo into a line sketch.\r\n\r\n" +
				"Load Photo: choose the photo; it is shown in the main window.\r\n\r\n" +
				"Lighter / Darker: towards Darker more of the photo's edges are drawn.\r\n\r\n" +
				"Fewer Details / More Details: towards More Details finer edges are drawn.\r\n\r\n" +
				"Draw Sketch: finds the photo's edges and opens them as a sketch.\r\n\r\n" +
				"In the sketch window:\r\n" +
				"Line Width: the width of the sketch's lines, 1 to 15.\r\n" +
				"Width and Height: the size of the saved file.\r\n" +
				"Constrain Proportions: the other size follows the one you typed, at the sketch's proportions.\r\n" +
				"Save Sketch: saves the sketch as a JPEG or GIF file, as the file type you choose.";
			// 
			// frmHelp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 288);
			this.Controls.Add(this.txtHelp);
			this.Name = "frmHelp";
			this.Text = "PhotoS Help";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
