/*
 * Runs the edge detector on made-up images from Ui.Photo. The first test checks that strokes lie
 * on a dark rectangle's outline, touch all four sides, chain neighbouring pixels and stay one
 * pixel thin. The second checks that a plain image gives no strokes, and the third that lower
 * thresholds or less smoothing keep more edge pixels. Pixels adds up the points in all strokes,
 * and the size checks use it.
 */
using System;
using System.Drawing;
using Imaging;
using Xunit;

namespace PhotoS.Tests
{
	public class CannyTests : Ui
	{
		private static int Pixels(Point[][] lines)
		{
			int count = 0;
			foreach (Point[] line in lines)
				count += line.Length;
			return count;
		}

		[Fact]
		public void StrokesRunAlongTheOutlineOfADarkRectangle()
		{
			Rectangle dark = new Rectangle(20, 15, 40, 30);
			Point[][] lines = new Canny(Photo(80, 60, dark), 1.0f, 0.15f, 0.6f).Lines;

			Assert.NotEmpty(lines);
			bool[] sides = new bool[4];
			foreach (Point[] line in lines)
			{
				for (int i = 0; i < line.Length; i++)
				{
					Point p = line[i];
					int fromLeft = Math.Abs(p.X - dark.Left), fromRight = Math.Abs(p.X - dark.Right);
					int fromTop = Math.Abs(p.Y - dark.Top), fromBottom = Math.Abs(p.Y - dark.Bottom);
					bool alongX = p.X > dark.Left - 3 && p.X < dark.Right + 3;
					bool alongY = p.Y > dark.Top - 3 && p.Y < dark.Bottom + 3;
					// Rectangle.Right and Bottom are one past the last dark pixel (60 and 45
					// here), so a 2-pixel margin lets an edge found on either side of the step
					// pass.
					Assert.True((Math.Min(fromLeft, fromRight) <= 2 && alongY) || (Math.Min(fromTop, fromBottom) <= 2 && alongX), "off the outline: " + p);
					sides[0] |= fromLeft <= 2; sides[1] |= fromRight <= 2; sides[2] |= fromTop <= 2; sides[3] |= fromBottom <= 2;

					//each stroke is a chain of neighbouring pixels
					if (i > 0)
						Assert.True(Math.Abs(p.X - line[i - 1].X) <= 1 && Math.Abs(p.Y - line[i - 1].Y) <= 1);
				}
			}
			// The outline measures 2 × (40 + 30) = 140 pixels, inside the 120 to 180 range checked
			// next.
			Assert.All(sides, Assert.True);
			//one pixel thin: the outline is about its own length, not two or three times it
			Assert.InRange(Pixels(lines), 120, 180);
		}

		[Fact]
		public void AUniformImageGivesNoStrokes()
		{
			// Rectangle.Empty fills nothing, so every gradient and max are zero; Suppress skips
			// each pixel and Hysteresis keeps none.
			Assert.Empty(new Canny(Photo(40, 30, Rectangle.Empty), 2.0f, 0.2f, 0.8f).Lines);
		}

		[Fact]
		public void LowerThresholdsAndLessSmoothingKeepMoreEdges()
		{
			//a strong edge, a fainter one and fine dots
			Bitmap image = Photo(120, 60, new Rectangle(10, 10, 30, 40));
			using (Graphics graphics = Graphics.FromImage(image))
			{
				// A grey of 110 steps 145 from white against black's 255, about 0.57 of it, so the
				// fainter edge can start only under the lower high threshold.
				graphics.FillRectangle(new SolidBrush(Color.FromArgb(110, 110, 110)), 55, 10, 25, 40);
				for (int y = 10; y < 50; y += 8)
					graphics.FillRectangle(Brushes.Black, 100, y, 3, 3);
			}

			// Each low threshold is a quarter of its high one: 0.2375 = 0.95 / 4 and 0.1125 = 0.45
			// / 4.
			int lighter = Pixels(new Canny(image, 1.0f, 0.2375f, 0.95f).Lines);
			int darker = Pixels(new Canny(image, 1.0f, 0.1125f, 0.45f).Lines);
			Assert.True(lighter < darker, lighter + " < " + darker);

			// A sigma of 5 gives a kernel radius of 15, which flattens the 3-pixel dots far more
			// than the long rectangle edges.
			int fewer = Pixels(new Canny(image, 5.0f, 0.1125f, 0.45f).Lines);
			Assert.True(fewer < darker, fewer + " < " + darker);
		}
	}
}
