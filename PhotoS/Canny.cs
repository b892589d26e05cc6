using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Imaging
{
	/// <summary>
	/// Canny edge detection of a photo, its edges traced into strokes for Drawing.Sketch.
	/// The constructor does all the work; Lines holds the result.
	/// </summary>
	public class Canny
	{
		/// <summary>
		/// Each inner array is one stroke: neighbouring edge pixels in order along the edge,
		/// in the image's own pixel coordinates.
		/// </summary>
		public Point[][] Lines;

		private int myWidth;
		private int myHeight;

		// 4-neighbours first, so a stroke does not cut a corner and leave a pixel behind.
		private static readonly int[] NeighbourX = {1, 0, -1, 0, 1, -1, -1, 1};
		private static readonly int[] NeighbourY = {0, 1, 0, -1, 1, 1, -1, -1};

		/// <param name="sigma">Gaussian smoothing; larger gives fewer details.</param>
		/// <param name="lowThreshold">Fraction of the largest gradient that continues an edge.</param>
		/// <param name="highThreshold">Fraction of the largest gradient that starts an edge.</param>
		public Canny(Bitmap image, float sigma, float lowThreshold, float highThreshold)
		{
			myWidth = image.Width;
			myHeight = image.Height;

			float[] grey = Smooth(Grey(image), sigma);

			//gradient by the Sobel operator
			float[] gx = new float[grey.Length];
			float[] gy = new float[grey.Length];
			float[] magnitude = new float[grey.Length];
			float max = 0;
			for (int y = 0; y < myHeight; y++)
			{
				for (int x = 0; x < myWidth; x++)
				{
					float dx = At(grey, x + 1, y - 1) + 2 * At(grey, x + 1, y) + At(grey, x + 1, y + 1)
						- At(grey, x - 1, y - 1) - 2 * At(grey, x - 1, y) - At(grey, x - 1, y + 1);
					float dy = At(grey, x - 1, y + 1) + 2 * At(grey, x, y + 1) + At(grey, x + 1, y + 1)
						- At(grey, x - 1, y - 1) - 2 * At(grey, x, y - 1) - At(grey, x + 1, y - 1);
					int i = y * myWidth + x;
					gx[i] = dx;
					gy[i] = dy;
					magnitude[i] = (float) Math.Sqrt(dx * dx + dy * dy);
					max = Math.Max(max, magnitude[i]);
				}
			}

			bool[] kept = Hysteresis(Suppress(magnitude, gx, gy), max * lowThreshold, max * highThreshold);
			Lines = Trace(kept);
		}

		//the grey level of each pixel, 0 to 255
		private float[] Grey(Bitmap image)
		{
			BitmapData data = image.LockBits(new Rectangle(0, 0, myWidth, myHeight), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			byte[] bytes = new byte[data.Stride * myHeight];
			Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
			image.UnlockBits(data);

			float[] grey = new float[myWidth * myHeight];
			for (int y = 0; y < myHeight; y++)
			{
				for (int x = 0; x < myWidth; x++)
				{
					int b = y * data.Stride + 3 * x;
					grey[y * myWidth + x] = 0.114f * bytes[b] + 0.587f * bytes[b + 1] + 0.299f * bytes[b + 2];
				}
			}
			return grey;
		}

		//separable Gaussian blur; the kernel reaches three sigma each side, at least one pixel
		private float[] Smooth(float[] grey, float sigma)
		{
			int radius = Math.Max(1, (int) Math.Ceiling(3 * sigma));
			float[] kernel = new float[2 * radius + 1];
			float sum = 0;
			for (int k = -radius; k <= radius; k++)
			{
				kernel[k + radius] = (float) Math.Exp(-k * k / (2.0 * sigma * sigma));
				sum += kernel[k + radius];
			}

			for (int k = 0; k < kernel.Length; k++)
			{
				kernel[k] /= sum;
			}
			return Blur(Blur(grey, kernel, 1, 0), kernel, 0, 1);
		}

		//one pass of the kernel along the direction (dx, dy)
		private float[] Blur(float[] values, float[] kernel, int dx, int dy)
		{
			int radius = kernel.Length / 2;
			float[] blurred = new float[values.Length];
			for (int y = 0; y < myHeight; y++)
			{
				for (int x = 0; x < myWidth; x++)
				{
					float b = 0;
					for (int k = -radius; k <= radius; k++)
					{
						b += kernel[k + radius] * At(values, x + k * dx, y + k * dy);
					}
					blurred[y * myWidth + x] = b;
				}
			}
			return blurred;
		}

		//a value of the image, the border repeated outside it
		private float At(float[] values, int x, int y)
		{
			x = Math.Min(Math.Max(x, 0), myWidth - 1);
			y = Math.Min(Math.Max(y, 0), myHeight - 1);
			return values[y * myWidth + x];
		}

		//keeps only the magnitudes that are a maximum across the edge, so edges are one pixel thin
		private float[] Suppress(float[] magnitude, float[] gx, float[] gy)
		{
			float[] thin = new float[magnitude.Length];
			for (int y = 0; y < myHeight; y++)
			{
				for (int x = 0; x < myWidth; x++)
				{
					int i = y * myWidth + x;
					if (magnitude[i] == 0)
						continue;

					//the gradient's direction rounded to one of four: 0, 45, 90 or 135 degrees
					double angle = Math.Atan2(gy[i], gx[i]) * 180 / Math.PI;
					if (angle < 0)
						angle += 180;
					int dx, dy;
					if (angle < 22.5 || angle >= 157.5) { dx = 1; dy = 0; }
					else if (angle < 67.5) { dx = 1; dy = 1; }
					else if (angle < 112.5) { dx = 0; dy = 1; }
					else { dx = -1; dy = 1; }

					// ">" on one side and ">=" on the other keeps one pixel of a plateau two wide.
					if (magnitude[i] > At(magnitude, x - dx, y - dy) && magnitude[i] >= At(magnitude, x + dx, y + dy))
						thin[i] = magnitude[i];
				}
			}
			return thin;
		}

		//starts edges at the high threshold and follows them down to the low one
		private bool[] Hysteresis(float[] thin, float low, float high)
		{
			bool[] kept = new bool[thin.Length];
			Stack<int> open = new Stack<int>();
			for (int i = 0; i < thin.Length; i++)
			{
				if (thin[i] > 0 && thin[i] >= high)
				{
					kept[i] = true;
					open.Push(i);
				}
			}
			while (open.Count > 0)
			{
				int i = open.Pop();
				for (int n = 0; n < 8; n++)
				{
					int x = i % myWidth + NeighbourX[n];
					int y = i / myWidth + NeighbourY[n];
					if (x < 0 || y < 0 || x >= myWidth || y >= myHeight)
						continue;
					int j = y * myWidth + x;
					if (!kept[j] && thin[j] > 0 && thin[j] >= low)
					{
						kept[j] = true;
						open.Push(j);
					}
				}
			}
			return kept;
		}

		//chains the kept pixels into strokes, each pixel in one stroke
		private Point[][] Trace(bool[] kept)
		{
			List<Point[]> lines = new List<Point[]>();
			for (int i = 0; i < kept.Length; i++)
			{
				if (!kept[i])
					continue;
				kept[i] = false;
				Point start = new Point(i % myWidth, i / myWidth);

				//walk one way from the start, then the other way, and join the two
				List<Point> forward = Walk(kept, start);
				List<Point> backward = Walk(kept, start);
				backward.Reverse();
				backward.Add(start);
				backward.AddRange(forward);
				lines.Add(backward.ToArray());
			}
			return lines.ToArray();
		}

		private List<Point> Walk(bool[] kept, Point from)
		{
			List<Point> points = new List<Point>();
			bool found = true;
			while (found)
			{
				found = false;
				for (int n = 0; n < 8 && !found; n++)
				{
					int x = from.X + NeighbourX[n];
					int y = from.Y + NeighbourY[n];
					if (x < 0 || y < 0 || x >= myWidth || y >= myHeight || !kept[y * myWidth + x])
						continue;
					kept[y * myWidth + x] = false;
					from = new Point(x, y);
					points.Add(from);
					found = true;
				}
			}
			return points;
		}
	}
}
