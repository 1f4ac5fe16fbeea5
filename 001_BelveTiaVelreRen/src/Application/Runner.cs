using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace BelveTia.VelreRen.Application
{
    public class Runner
    {

        public Runner(ISolver solver, IEnumerable<TuinInstructie> instructies, FileInfo output, DateTime einde)
        {
            this.Solver = solver;
            this.Spel = VelreRen.Spel.Create(instructies);
            this.OutputFile = output;
            this.Eindtijd = einde;
        }

        /// <summary>
        /// Het eindtijdstip van deze runner.
        /// </summary>
        public DateTime Eindtijd
        {
            get;
            private set;
        }

        /// <summary>
        /// Het algoritme dat gebruikt gaat worden voor het berekenen van het gewenste speelveld.
        /// </summary>
        public ISolver Solver
        {
            get;
            private set;
        }

        /// <summary>
        /// Het net te gebruiken spel. 
        /// </summary>
        public Spel Spel
        {
            get;
            private set;
        }

        /// <summary>
        /// De uiteindelijke output die wordt weggeschreven naar het bestand.
        /// </summary>
        public FileInfo OutputFile
        {
            get;
            private set;
        }

        /// <summary>
        /// Voer het algortime uit.
        /// </summary>
        public void Run()
        {
            var start = DateTime.Now;

            Console.WriteLine("Using {0}", this.Solver.GetType().Name);
            Console.WriteLine();

            // Init has to run before the snapshot, because it places the starting cards and
            // computes the first score.
            this.Solver.Init(Spel, this.Eindtijd);

            var oplossing = Oplossing.Create(this.Solver.Spel.Speelveld, this.Solver.Ticks);

            // Each DoTicks call does a bounded amount of work, so the deadline is checked between
            // calls. One call may still run past the end time.
            while (!this.Solver.Ready && DateTime.Now < Eindtijd)
            {
                if (this.Solver.DoTicks())
                {
                    // schrijf een resultaatregel
                    Console.WriteLine(
                        ToConsoleLine(
                            // De verstreken tijd
                            DateTime.Now - start,
                            // De score 
                            this.Solver.Spel.Speelveld.Score,
                            // De verstreken ticks
                            this.Solver.Ticks,
                            // het aantal velden op de pitch
                            this.Spel.Speelveld.VrijeKaarten.Length
                            ));
                }
            }

            // The output is the final board, not a separately kept best. Solvers that undo
            // rejected moves leave the best layout they found on the board.
            oplossing.Update(this.Solver.Spel.Speelveld, this.Solver.Ticks);


            // Silly as we can't simply write a file...
            using (var fs = new FileStream(this.OutputFile.FullName, FileMode.Create, FileAccess.Write))
            {
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(oplossing);
                sw.Flush();
            }

            // schrijf een laatste resultaatregel
            Console.WriteLine(
                ToConsoleLine(
                    // De verstreken tijd
                    DateTime.Now - start,
                    // De score 
                    this.Solver.Spel.Speelveld.Score,
                    // De verstreken ticks
                    this.Solver.Ticks,
                    // het aantal velden op de pitch
                    this.Spel.Speelveld.VrijeKaarten.Length
                    ));

            Console.WriteLine("Ready");
        }


        /// <summary>
        /// Geef score,tijd en ticks weer op het console, geschikt voor command prompt.
        /// </summary>
        /// <param name="span">In te geven tijdspan</param>
        /// <param name="score">score</param>
        /// <param name="ticks">ticks</param>
        /// <param name="veldcount">De hoeveelheid velden op het spel</param>
        public static string ToConsoleLine(TimeSpan span, int score, long ticks, int veldcount)
        {
            string prefix = "";
            // A zero span would divide by zero, so the rate is reported as 0 instead.
            double tps = span > TimeSpan.Zero ? (ticks / span.TotalSeconds) : 0;

            // Tricky way to shorten up for dispaly purposes...
            if (tps > 10000)
            {
                tps = tps / 1000;
                prefix="k";
            }

            if (tps > 10000)
            {
                tps = tps / 1000;
                prefix="M";
            }

            // This divides by veldcount, so an empty list of free fields throws
            // DivideByZeroException.
            var avg = (decimal)score / veldcount;


            return string.Format(CultureInfo.InvariantCulture, "{0:h\\:mm\\:ss\\.fff} {1} ({2:0.0000} avg) {3:0.0}{4} ticks/sec ({5})",
                span, score, avg, tps, prefix, ticks);
        }
    }

}
