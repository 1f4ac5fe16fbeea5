/*
 * Picks a solver, reads speelveld.ini and kaarten.ini from a work folder, runs the solver until a
 * deadline and writes output.ini there. Arguments are positional: solver name prefix, work folder,
 * duration in seconds, and "w" to wait for Enter afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BelveTia.VelreRen.Application;
using BelveTia.VelreRen.Solvers;

namespace BelveTia.VelreRen
{
    public class Program
    {
        /// <summary>
        /// With an argument, the solver is the first assembly type whose name starts with it,
        /// ignoring case, and that implements ISolver. First() throws if none matches.
        /// </summary>
        public static void Main(params string[] args)
        {
            var start = DateTime.Now;


            // Get algoritme
            var solver = args.Length == 0
                ? new HibrideSolver()
                    : (ISolver)Activator.CreateInstance(
                        (from tp in typeof(Program).Assembly.GetTypes() 
                        where tp.Name.ToLowerInvariant().StartsWith(args[0].ToLowerInvariant()) && 
                            tp.GetInterfaces().Any(i => i == typeof(ISolver))
                        select tp).First());



            // Gather folder settings
            var workFolder = args.Length < 2 ? new DirectoryInfo(".") : new DirectoryInfo(args[1]);
            // int.Parse throws on a non-numeric third argument.
            var duration = args.Length < 3 ? 300 : int.Parse(args[2]);
            var waitOnEnter = args.Length >= 4 && args[3].ToLowerInvariant() == "w";
            
            // The run loop stops five seconds before the full duration from program start, e.g.
            // 300 gives start plus 295 seconds.
            var end = start.AddSeconds(duration - 5);

            // Where do we want to find the input
            var spelFile = new FileInfo(Path.Combine(workFolder.FullName, "speelveld.ini"));
            var kaartenFile = new FileInfo(Path.Combine(workFolder.FullName,"kaarten.ini"));
            var output = new FileInfo(Path.Combine(workFolder.FullName, "output.ini"));
            
            
            var lines = new List<string>();
            using (var sr = new StreamReader(spelFile.FullName))
            {
                // Empty lines are kept. Lines from both files go into one list, speelveld lines
                // first.
                lines.AddRange(sr.ReadToEnd().Split(new string[] { "\n", "\r\n" }, StringSplitOptions.None));
            }

            using (var sr = new StreamReader(kaartenFile.FullName))
            {
                lines.AddRange(sr.ReadToEnd().Split(new string[] { "\n", "\r\n" }, StringSplitOptions.None));
            }

            // Create a spel        
            var instructies = TuinInstructie.Create(lines);

            // We hebben het algoritme gekregen, maak een runner aan
            var runner = new Runner(
                solver,
                instructies,
                output,
                end);

            runner.Run();

            // Afhankelijk of wij moeten wachten, wachten wij
            if (waitOnEnter)
            {
                Console.ReadLine();
            }
        }
    }
}
