/*
 * Clicks the main window's buttons and menus and checks which windows open. The tests cover the
 * menus, loading a non-image file and then an image, the sketch of a loaded photo, and the
 * thirty-sketch trial count kept on disk across a new main window. They also cover the help and
 * about windows and a licence window that refuses input. ShowWithPhoto skips the file dialog, and
 * ResetTrial deletes the saved count so a test that draws starts from zero.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Drawing;
using Xunit;

namespace PhotoS.Tests
{
	public class MainTests : Ui
	{
		//the photo as LoadImage leaves it: a dark rectangle on white
		private static frmMain ShowWithPhoto()
		{
			frmMain main = new frmMain();
			main.Show();
			// The photo goes into the private myImage field by reflection, so renaming that field
			// breaks this only at run time.
			typeof(frmMain).GetField("myImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(main, Photo(80, 60, new Rectangle(20, 15, 40, 30)));
			main.Controls["btnDrawContour"].Enabled = true;
			return main;
		}

		//the trial count, kept by the licensing module, starts again
		private static void ResetTrial()
		{
			// A main window is built and dropped first, because the test relies on that to set
			// License.CompanyName and ProductName before the folder path is made from them.
			new frmMain().Dispose();
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Licensing.License.CompanyName, Licensing.License.ProductName);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		[Fact]
		public void StartsWithItsMenusAndIcon()
		{
			frmMain main = new frmMain();
			main.Show();

			Assert.Equal("PhotoS", main.Text);
			Assert.NotNull(main.Icon);
			string[] menus = new string[main.Menu.MenuItems.Count];
			for (int i = 0; i < menus.Length; i++)
				menus[i] = main.Menu.MenuItems[i].Text;
			Assert.Equal(new[] { "File", "Edit", "License", "Help" }, menus);
			Assert.False(main.Controls["btnDrawContour"].Enabled);
		}

		[Fact]
		public void LoadPhotoRefusesAFileThatIsNoPhotoAndLoadsAPhoto()
		{
			frmMain main = new frmMain();
			main.Show();
			OpenFileDialog dialog = Field<OpenFileDialog>(main, "ofdLoadImage");
			string notes = Path.Combine(Path.GetTempPath(), "photos-test-notes.jpg");
			string photo = Path.Combine(Path.GetTempPath(), "photos-test-photo.png");
			File.WriteAllText(notes, "not a photo");
			Photo(80, 60, new Rectangle(20, 15, 40, 30)).Save(photo, System.Drawing.Imaging.ImageFormat.Png);

			dialog.FileName = notes;
			string told = null;
			// The outer answer accepts the file dialog as it is, and its action queues a second
			// answer that records the caption of the message box that follows.
			AnswerNextDialog(d => AnswerNextDialog(box => told = box.Text));
			((Button) main.Controls["btnLoadImage"]).PerformClick();
			Assert.Equal("Load Photo", told);
			Assert.False(main.Controls["btnDrawContour"].Enabled);

			dialog.FileName = photo;
			// This time only the file dialog is expected, so no second answer is queued.
			AnswerNextDialog(d => { });
			((Button) main.Controls["btnLoadImage"]).PerformClick();
			Assert.True(main.Controls["btnDrawContour"].Enabled);
			Assert.Equal(new Size(80, 60), ((PictureBox) main.Controls["pbxPhoto"]).Image.Size);
		}

		[Fact]
		public void DrawSketchOpensTheSketchOfThePhotosOutline()
		{
			ResetTrial();
			frmMain main = ShowWithPhoto();

			((Button) main.Controls["btnDrawContour"]).PerformClick();

			// The 80x60 size and line width 3 must pass through frmContour's constructor into its
			// Sketch.
			Sketch sketch = (Sketch) Open<frmContour>().Controls["sketch"];
			Assert.Equal(80, sketch.ImageWidth);
			Assert.Equal(60, sketch.ImageHeight);
			Assert.Equal(3, sketch.LineWidth);
			Bitmap drawn = sketch.BitmapFile(80, 60);
			// (40, 15) is on the rectangle's top edge, while (40, 30) is its inside and (5, 5) the
			// white margin, and neither should be drawn.
			Assert.True(drawn.GetPixel(40, 15).GetBrightness() < 0.5);
			Assert.True(drawn.GetPixel(40, 30).GetBrightness() > 0.9);
			Assert.True(drawn.GetPixel(5, 5).GetBrightness() > 0.9);
		}

		[Fact]
		public void AfterThirtySketchesDrawSketchOpensTheTrialOverWindowEvenAfterARestart()
		{
			ResetTrial();
			frmMain main = ShowWithPhoto();
			// Thirty clicks reach the limit exactly, and each should open one sketch window.
			for (int i = 0; i < 30; i++)
				((Button) main.Controls["btnDrawContour"]).PerformClick();
			Assert.Equal(30, Count<frmContour>());
			Assert.Null(Open<frmExpired>());

			// A fresh main window reads the count from disk, so its first click opens only the
			// expired window and the sketch count stays 30.
			main.Dispose();
			main = ShowWithPhoto();
			((Button) main.Controls["btnDrawContour"]).PerformClick();

			Assert.Equal(30, Count<frmContour>());
			// The address reaches the label through frmExpired's constructor.
			Assert.Equal("www.sketchvendor.example/photo-to-sketch/license.htm", Open<frmExpired>().Controls["lblURL"].Text);
		}

		[Fact]
		public void HelpAndAboutOpenTheirWindows()
		{
			frmMain main = new frmMain();
			main.Show();

			((Button) main.Controls["btnHelp"]).PerformClick();
			// About has no button, so its menu item is taken from the private field and clicked.
			Field<MenuItem>(main, "menuAbout").PerformClick();

			Assert.Contains("Save Sketch", Open<frmHelp>().Controls["txtHelp"].Text);
			Assert.Equal("PhotoS", Open<frmAbout>().Controls["lblProduct"].Text);
		}

		[Fact]
		public void EnterLicenseNumberRefusesANumberAndAnEmptyBoxAndStaysOpen()
		{
			frmMain main = new frmMain();
			main.Show();
			Assert.True(Field<MenuItem>(main, "menuEnter").Enabled);

			// The licence window is shown modeless, so a refusal shows as it staying visible with
			// a DialogResult other than OK.
			frmLicense license = new frmLicense();
			license.Show();
			foreach (string number in new[] { "1234-5678-9012", "" })
			{
				license.Controls["txtLicense"].Text = number;
				string told = null;
				AnswerNextDialog(box => told = box.Text);
				((Button) license.Controls["btnOK"]).PerformClick();

				Assert.Equal("License", told);
				Assert.NotEqual(DialogResult.OK, license.DialogResult);
				Assert.True(license.Visible);
			}
		}
	}
}
