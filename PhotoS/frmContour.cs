using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoS
{
	/// <summary>
	/// The sketch window: one Drawing.Sketch, handed the strokes and the photo's size before it loads.
	/// </summary>
	public class frmContour : System.Windows.Forms.Form
	{
		private Drawing.Sketch sketch;

		public frmContour(Point[][] lines, int imageWidth, int imageHeight, int lineWidth)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.sketch.Lines = lines;
			this.sketch.ImageWidth = imageWidth;
			this.sketch.ImageHeight = imageHeight;
			this.sketch.LineWidth = lineWidth;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sketch = new Drawing.Sketch();
			this.SuspendLayout();
			// 
			// sketch
			// 
			this.sketch.Location = new System.Drawing.Point(0, 0);
			this.sketch.Name = "sketch";
			this.sketch.Size = new System.Drawing.Size(560, 296);
			this.sketch.TabIndex = 0;
			// 
			// frmContour
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 296);
			this.Controls.Add(this.sketch);
			this.Name = "frmContour";
			this.Text = "Sketch";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
