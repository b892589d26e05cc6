/*
 * Checks the sketch window built from a single horizontal stroke. BitmapFile must draw at the size
 * asked and redraw at a new line width. Saving must write JPEG or GIF at the right size through
 * the save dialog, and a click must derive the width from an edited height. Show builds the window
 * and returns its Sketch control, so each test starts fresh.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Drawing;
using Xunit;

namespace PhotoS.Tests
{
	/// <summary>
	/// The sketch window as frmMain.DrawContour opens it: a horizontal stroke at y 20 across an
	/// 80x60 sketch, line width 3.
	/// </summary>
	public class SketchTests : Ui
	{
		private Sketch Show()
		{
			Point[][] lines = { new Point[] { new Point(10, 20), new Point(40, 20), new Point(70, 20) } };
			frmContour contour = new frmContour(lines, 80, 60, 3);
			contour.Show();
			return (Sketch) contour.Controls["sketch"];
		}

		[Fact]
		public void DrawsTheStrokesAtTheSizeAskedAndRedrawsAtANewLineWidth()
		{
			Sketch sketch = Show();

			// Doubling 80x60 to 160x120 moves the stroke from y 20 to y 40, while y 50 and y 100
			// are expected clear of it.
			Bitmap file = sketch.BitmapFile(160, 120);
			Assert.Equal(new Size(160, 120), file.Size);
			Assert.True(file.GetPixel(80, 40).GetBrightness() < 0.5);
			Assert.True(file.GetPixel(80, 50).GetBrightness() > 0.9);
			Assert.True(file.GetPixel(80, 100).GetBrightness() > 0.9);

			((ComboBox) sketch.Controls["cboLineWidth"]).SelectedIndex = 9;
			// The wider line should now darken y 48, 8 pixels from the stroke's centre, closer
			// than the y 50 found clear at width 3.
			Assert.True(sketch.BitmapFile(160, 120).GetPixel(80, 48).GetBrightness() < 0.5);
		}

		[Fact]
		public void SavesJpegAtTheSketchSizeWhenTheWidthIsEmptiedAndGifAtTheChosenProportionalSize()
		{
			Sketch sketch = Show();
			SaveFileDialog dialog = Field<SaveFileDialog>(sketch, "sfdSaveImage");
			string jpeg = Path.Combine(Path.GetTempPath(), "photos-test.jpeg");
			string gif = Path.Combine(Path.GetTempPath(), "photos-test.gif");

			// With the width field empty, the save is expected to fall back to the sketch's own
			// 80x60.
			sketch.Controls["txtX"].Text = "";
			dialog.FileName = jpeg;
			AnswerNextDialog(d => { });
			((Button) sketch.Controls["btnSave"]).PerformClick();

			sketch.Controls["txtX"].Text = "160";
			dialog.FileName = gif;
			// FilterIndex counts from 1, so 2 picks the dialog's second filter, which is expected
			// to be GIF.
			dialog.FilterIndex = 2;
			AnswerNextDialog(d => { });
			((Button) sketch.Controls["btnSave"]).PerformClick();

			// Typing 160 keeps the 80:60 proportions, so the height follows as 160 × 60 / 80 =
			// 120.
			Assert.Equal("120", sketch.Controls["txtY"].Text);
			using (Image saved = Image.FromFile(jpeg))
			{
				Assert.Equal(new Size(80, 60), saved.Size);
				Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, saved.RawFormat);
			}
			using (Image saved = Image.FromFile(gif))
			{
				Assert.Equal(new Size(160, 120), saved.Size);
				Assert.Equal(System.Drawing.Imaging.ImageFormat.Gif, saved.RawFormat);
			}
		}

		[Fact]
		public void AClickDerivesTheWidthFromAnEditedHeight()
		{
			Sketch sketch = Show();

			sketch.Controls["txtY"].Text = "30";
			// OnClick is protected, so it is raised by reflection; a height of 30 gives a width of
			// 30 × 80 / 60 = 40.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sketch, new object[] { System.EventArgs.Empty });

			Assert.Equal("40", sketch.Controls["txtX"].Text);
			Assert.Equal(40, sketch.FileWidth);
		}
	}
}
