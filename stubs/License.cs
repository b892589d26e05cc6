// Stand-in for the licensing module that PhotoS was built against, which is not part of this
// code and cannot be had. It keeps the trial count for real and accepts no licence at all.
using System;
using System.IO;

namespace Licensing
{
	public class License
	{
		//set by the program before any other call
		public static string CompanyName;
		public static string ProductName;
		public static int Key1;
		public static int Key2;
		public static int Key3;

		/// <summary>
		/// Whether a licence was accepted; this stand-in accepts none.
		/// </summary>
		public static bool Licensed
		{
			get { return false; }
		}

		public static bool CheckLicense()
		{
			return Licensed;
		}

		/// <summary>
		/// Says whether the licence number is accepted; this stand-in refuses every number.
		/// </summary>
		public static bool EnterLicense(string number)
		{
			return false;
		}

		/// <summary>
		/// True while fewer than max sketches have been drawn.
		/// </summary>
		public static bool CheckTrial(short max)
		{
			return Trials() < max;
		}

		/// <summary>
		/// Counts one more sketch drawn, and keeps the count on disk.
		/// </summary>
		public static void AddTrial()
		{
			int trials = Trials() + 1;
			Directory.CreateDirectory(Path.GetDirectoryName(TrialFile()));
			File.WriteAllText(TrialFile(), trials.ToString());
		}

		//the number of sketches drawn, kept per user under CompanyName and ProductName
		private static int Trials()
		{
			return File.Exists(TrialFile()) ? int.Parse(File.ReadAllText(TrialFile())) : 0;
		}

		private static string TrialFile()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName, ProductName, "trial");
		}
	}
}
