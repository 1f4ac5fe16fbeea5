using System;
using System.IO;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests
{
    [TestClass]
    public class TuintopiaTest
    {
        [TestMethod]
        public void Main_005x004_Plus003_()
        {
            // Tuintopia reads and writes in the current folder, so it runs in a copy of the set.
            string dir = Directory.CreateTempSubdirectory().FullName;
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Sets", "005x004_+003")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            string cwd = Directory.GetCurrentDirectory();
            TextWriter stdout = Console.Out;
            StringWriter console = new StringWriter();
            try
            {
                Directory.SetCurrentDirectory(dir);
                Console.SetOut(console);
                // Its classes are internal, so the program is started through its entry point.
                Assembly.Load("Tuintopia").EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(stdout);
                Directory.SetCurrentDirectory(cwd);
            }

            // The house stays on its cells 2 and 3 of the second row, and the check of output.ini
            // finds the score that was written.
            string exp = "Score:68\n[k005][k001][k005][k001][k006]\n[k004][huis][huis][k007][k006]\n[k008][k001][k008][k003][k006]\n[k004][k003][k008][k003][k008]\n";
            Assert.AreEqual(exp.Replace("\n", Environment.NewLine), File.ReadAllText(Path.Combine(dir, "output.ini")));
            StringAssert.Contains(console.ToString(), "Score found in output.ini: 68");
            StringAssert.Contains(console.ToString(), "Correct score = 68");
        }
    }
}
