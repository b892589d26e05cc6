/*
 * A WinForms control that draws each point array in Lines as a black curve on a white bitmap of
 * ImageWidth by ImageHeight. The bitmap is shown below a strip of ControlsHeight pixels that holds
 * the settings, and it is shrunk to fit when needed. The user can save a resized copy as JPEG or
 * GIF. Draw reads Lines when the control loads, so Lines must be assigned before then. The width
 * and height boxes set FileWidth and FileHeight, and the other side is derived from the image's
 * aspect ratio when proportions are constrained.
 */
namespace Drawing {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class Sketch : System.Windows.Forms.UserControl {

		//declare image parameters
		public int ControlsHeight = 120;
		/// <summary>
		/// Size of the drawn bitmap in pixels; Lines coordinates are in this space.
		/// </summary>
		public int ImageWidth = 100;
		public int ImageHeight = 100;
		public int LineWidth = 1;

		private System.Windows.Forms.Button btnSave;

		private Bitmap myBitmap;
		public int FileWidth;
		public int FileHeight;
		/// <summary>
		/// True when the height box was edited last, so the width is the side to derive; false
		/// means the height is derived.
		/// </summary>
		private bool myAdjustX = false;
		/// <summary>
		/// Display zoom from Scale, at most 1 because the image is only ever shrunk.
		/// </summary>
		private float myScale = 1.0F;

		/// <summary>
		/// Each inner array is one curve; arrays with fewer than two points are skipped.
		/// </summary>
		public Point[][] Lines;

		private Graphics mySketch;
		private Label lblFileSize;
		private ComboBox cboLineWidth;
		private Label lblLineWidth;
		private TextBox txtX;
		private TextBox txtY;
		private CheckBox chkProportions;
		private Label lblWidth;
		private Label lblHeight;
		private SaveFileDialog sfdSaveImage;
		private System.ComponentModel.Container components = null;
  
		public Sketch() {
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent() {
			this.sfdSaveImage = new System.Windows.Forms.SaveFileDialog();
			this.btnSave = new System.Windows.Forms.Button();
			this.lblFileSize = new System.Windows.Forms.Label();
			this.cboLineWidth = new System.Windows.Forms.ComboBox();
			this.lblLineWidth = new System.Windows.Forms.Label();
			this.txtX = new System.Windows.Forms.TextBox();
			this.txtY = new System.Windows.Forms.TextBox();
			this.chkProportions = new System.Windows.Forms.CheckBox();
			this.lblWidth = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// sfdSaveImage
			// 
			this.sfdSaveImage.Filter = "Jpeg Files|*.jpeg|Gif Files|*.gif";
			this.sfdSaveImage.OverwritePrompt = false;
			// 
			// btnSave
			// 
			this.btnSave.Enabled = false;
			this.btnSave.Location = new System.Drawing.Point(16, 24);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(120, 32);
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "Save Sketch";
			this.btnSave.Visible = false;
			this.btnSave.Click += new System.EventHandler(this.btnSaveImage_Click);
			// 
			// lblFileSize
			// 
			this.lblFileSize.Location = new System.Drawing.Point(256, 16);
			this.lblFileSize.Name = "lblFileSize";
			this.lblFileSize.Size = new System.Drawing.Size(96, 16);
			this.lblFileSize.TabIndex = 2;
			this.lblFileSize.Text = "Image Size";
			// 
			// cboLineWidth
			// 
			this.cboLineWidth.Items.AddRange(new object[] {
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7",
															  "8",
															  "9",
															  "10",
															  "11",
															  "12",
															  "13",
															  "14",
															  "15"});
			this.cboLineWidth.Location = new System.Drawing.Point(424, 48);
			this.cboLineWidth.Name = "cboLineWidth";
			this.cboLineWidth.Size = new System.Drawing.Size(121, 21);
			this.cboLineWidth.TabIndex = 5;
			this.cboLineWidth.SelectedIndexChanged += new System.EventHandler(this.cboLineWidth_SelectedIndexChanged);
			// 
			// lblLineWidth
			// 
			this.lblLineWidth.Location = new System.Drawing.Point(448, 16);
			this.lblLineWidth.Name = "lblLineWidth";
			this.lblLineWidth.Size = new System.Drawing.Size(64, 24);
			this.lblLineWidth.TabIndex = 6;
			this.lblLineWidth.Text = "Line Width ";
			// 
			// txtX
			// 
			this.txtX.CausesValidation = false;
			this.txtX.Location = new System.Drawing.Point(216, 48);
			this.txtX.MaxLength = 5;
			this.txtX.Name = "txtX";
			this.txtX.Size = new System.Drawing.Size(48, 20);
			this.txtX.TabIndex = 9;
			this.txtX.Text = "";
			this.txtX.WordWrap = false;
			this.txtX.TextChanged += new System.EventHandler(this.txtX_TextChanged);
			// 
			// txtY
			// 
			this.txtY.Location = new System.Drawing.Point(336, 48);
			this.txtY.Name = "txtY";
			this.txtY.Size = new System.Drawing.Size(48, 20);
			this.txtY.TabIndex = 10;
			this.txtY.Text = "";
			this.txtY.TextChanged += new System.EventHandler(this.txtY_TextChanged);
			// 
			// chkProportions
			// 
			this.chkProportions.Checked = true;
			this.chkProportions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkProportions.Location = new System.Drawing.Point(224, 80);
			this.chkProportions.Name = "chkProportions";
			this.chkProportions.Size = new System.Drawing.Size(144, 24);
			this.chkProportions.TabIndex = 11;
			this.chkProportions.Text = "Constrain Proportions";
			// 
			// lblWidth
			// 
			this.lblWidth.Location = new System.Drawing.Point(168, 56);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Size = new System.Drawing.Size(40, 16);
			this.lblWidth.TabIndex = 12;
			this.lblWidth.Text = "Width";
			// 
			// lblHeight
			// 
			this.lblHeight.Location = new System.Drawing.Point(288, 56);
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.Size = new System.Drawing.Size(40, 16);
			this.lblHeight.TabIndex = 13;
			this.lblHeight.Text = "Height";
			// 
			// Sketch
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lblHeight);
			this.Controls.Add(this.lblWidth);
			this.Controls.Add(this.chkProportions);
			this.Controls.Add(this.txtY);
			this.Controls.Add(this.txtX);
			this.Controls.Add(this.lblLineWidth);
			this.Controls.Add(this.cboLineWidth);
			this.Controls.Add(this.lblFileSize);
			this.Controls.Add(this.btnSave);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "Sketch";
			this.Size = new System.Drawing.Size(560, 296);
			this.Click += new System.EventHandler(this.Sketch_Click);
			this.Load += new System.EventHandler(this.Sketch_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Sketch_Paint);
			this.ResumeLayout(false);

		}

		private void Sketch_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			//draw bitmap

			//interpolation required to allow the image to be resized proportionately on the form
			e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			// The transform also scales the offset, so the y position is divided by myScale; at
			// scale 0.5, 120/0.5 = 240 lands 120 screen pixels down.
			e.Graphics.ScaleTransform(this.myScale, this.myScale);

			if (myBitmap != null) {
				e.Graphics.DrawImage(myBitmap, 0, (int) (ControlsHeight / myScale));
			}
		}

		private void btnSaveImage_Click(object sender, System.EventArgs e) {
			if (chkProportions.Checked) {
				if (myAdjustX == false) {
					// Keeps the width and derives the height: width 200 with a 100x50 image gives
					// 200*50/100 = 100.
					FileHeight = int.Parse(Math.Round((float) FileWidth * ImageHeight / ImageWidth).ToString());
					this.txtY.Text = FileHeight.ToString();
				} else {
					FileWidth = int.Parse(Math.Round((float) FileHeight * ImageWidth / ImageHeight).ToString());
					this.txtX.Text = FileWidth.ToString();
				}
			}

			
			//identify the storage location

			if (sfdSaveImage.ShowDialog() == DialogResult.OK) {

				System.IO.Stream myStream;

				// FilterIndex is 1-based, so 1 is the Jpeg entry and anything else saves as GIF.
				if (sfdSaveImage.FilterIndex == 1) {
					if ((myStream = sfdSaveImage.OpenFile()) != null) {
						//Image Format represents the accepted file formats
						try {
							BitmapFile(FileWidth, FileHeight).Save(myStream, System.Drawing.Imaging.ImageFormat.Jpeg);
						} finally {
							myStream.Close();
						}
					}
				} else {
					if ((myStream = sfdSaveImage.OpenFile()) != null) {
						try {
							BitmapFile(FileWidth, FileHeight).Save(myStream, System.Drawing.Imaging.ImageFormat.Gif);
						} finally {
							myStream.Close();
						}
					}
				}
			}
		}

		//draw the sketch onto a new bitmap
		public void Draw() {

			//release the previous drawing
			if (myBitmap != null) {
				// mySketch is always created together with myBitmap, so both are released
				// together.
				mySketch.Dispose();
				myBitmap.Dispose();
			}

			//initialise the drawing and set a white background
			myBitmap = new Bitmap(ImageWidth, ImageHeight);
			mySketch = Graphics.FromImage(myBitmap);
			mySketch.Clear(Color.White);

			//create the black line
			Pen myPen = new Pen(Color.Black, LineWidth);
			myPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

			//draw the lines
			for (int a = 0; a < Lines.Length; a++) {
				// DrawCurve needs at least two points.
				if (Lines[a].GetLength(0) > 1)
					mySketch.DrawCurve(myPen, Lines[a]);
			}
			myPen.Dispose();

			btnSave.Enabled = true;
			btnSave.Visible = true;

			// set up the image to the form
			this.Refresh();
		}

		/// <summary>
		/// Stretches the on-screen bitmap to the requested size with nearest-neighbour sampling, so
		/// pixels are copied rather than blended; the caller owns the returned bitmap.
		/// </summary>
		public Bitmap BitmapFile(int myWidth, int myHeight) {
			//scale the bitmap image to the correct size for the file
			Bitmap myScaledBitmap = new Bitmap(myWidth, myHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			Graphics myScaledGraphics = Graphics.FromImage(myScaledBitmap);

			myScaledGraphics.Clear(Color.White);

			myScaledGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			myScaledGraphics.DrawImage(myBitmap, 0, 0, myWidth, myHeight);
			myScaledGraphics.Dispose();

			return myScaledBitmap;
		}

		private void Scale() {
			myScale = 1.0F;

			// Fits the image into the area under the controls, scaling by the side that overflows
			// most: with a 560x176 area and a 1120x176 image the ratios are 2 and 1, so the scale
			// is 560/1120 = 0.5.
			if (ImageWidth > ClientSize.Width | ImageHeight > (ClientSize.Height - ControlsHeight)) {
				if (((float) ImageWidth / ClientSize.Width) > ((float) ImageHeight / (ClientSize.Height - ControlsHeight))) {
					myScale = (float) ClientSize.Width / ImageWidth;
				} else {
					myScale = (ClientSize.Height - (float) ControlsHeight) / ImageHeight;
				}
			}
		}

		private void Sketch_Load(object sender, System.EventArgs e) {
			//initialise
			this.Cursor = Cursors.Default;

			// Run before Draw, whose Refresh paints using myScale.
			Scale();

			txtX.Text = ImageWidth.ToString();
			txtY.Text = ImageHeight.ToString();
			// The save size starts at the image's own size.
			FileWidth = ImageWidth;
			FileHeight = ImageHeight;

			//draw the sketch
			Draw();

			//set up the default line width
			cboLineWidth.SelectedIndex = LineWidth - 1;
		}

		private void cboLineWidth_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Index 0 to 14 maps to widths 1 to 15, and each change redraws the bitmap.
			LineWidth = this.cboLineWidth.SelectedIndex + 1;
			Draw();
		}

		private void txtX_TextChanged(object sender, System.EventArgs e) {
			try {
				// Text that is empty, non-numeric, too large or below 1 falls back to ImageWidth,
				// while the box keeps its text.
				FileWidth = int.Parse(this.txtX.Text);
				if (FileWidth < 1) {
					FileWidth = ImageWidth;
				}
			} catch (System.FormatException) {
				FileWidth = ImageWidth;
			} catch (System.OverflowException) {
				FileWidth = ImageWidth;
			}
			myAdjustX = false;
		}

		private void txtY_TextChanged(object sender, System.EventArgs e) {
			try {
				// Same fallback as the width box, using ImageHeight.
				FileHeight = int.Parse(this.txtY.Text);
				if (FileHeight < 1) {
					FileHeight = ImageHeight;
				}
			} catch (System.FormatException) {
				FileHeight = ImageHeight;
			} catch (System.OverflowException) {
				FileHeight = ImageHeight;
			}
			myAdjustX = true;
		}

		private void Sketch_Click(object sender, System.EventArgs e) {
			// Clicking the control applies the same proportion rule as saving, updating the box
			// for the derived side.
			if (chkProportions.Checked) {
				if (myAdjustX == false) {
					FileHeight = int.Parse(Math.Round((float) FileWidth * ImageHeight / ImageWidth).ToString());
					this.txtY.Text = FileHeight.ToString();
				} else {
					FileWidth = int.Parse(Math.Round((float) FileHeight * ImageWidth / ImageHeight).ToString());
					this.txtX.Text = FileWidth.ToString();
				}
			}
		}
	}
}
