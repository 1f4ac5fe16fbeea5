/*
 * Runs the program on one set folder with a solver name and time limit, then checks the output.ini
 * it writes there against the expected text.
 */
using System;
using System.IO;
using BelveTia.VelreRen.Solvers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests
{
	public class TuinAssert
	{
		public static void ProgramDidRun(String expOutput, Type solver, DirectoryInfo rootdir, string subpath, int runtime)
		{
			DateTime starttime = DateTime.Now;
			string dir = Path.Combine(rootdir.FullName, subpath);
			Program.Main(new[] { solver.Name, dir, runtime.ToString() });
			TimeSpan span = DateTime.Now - starttime;
			Console.WriteLine("Run took {0:00} seconds", span.TotalSeconds);

			using (StreamReader sr = new StreamReader(Path.Combine(dir, "output.ini")))
			{
				String resultstring = sr.ReadToEnd();
				// Any CRLF in the expected text first becomes LF and then the platform newline, so
				// one string matches on every platform.
				Assert.AreEqual(expOutput.Replace("\r\n", "\n").Replace("\n", Environment.NewLine), resultstring);
			}
		}
	}
}
