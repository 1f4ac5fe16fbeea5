/*
 * Parses the lines of a game text file into name/value instructions. Blank lines and the
 * [speelveld] header are dropped. A line starting with '[' becomes a card instruction named by the
 * text inside the brackets, and any other line is split at its first '=' into a name and a value.
 * The value becomes an int, a two-int array, a BeschikbaarType or a ResourceType, whichever rule
 * matches first, or stays null when the value is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelveTia.VelreRen
{
    [DebuggerDisplay("{DebugToString()}")]
    public class TuinInstructie
    {
        /// <summary>
        /// IsInt32 accepts digits only, and IsInt32Array exactly two digit groups joined by one
        /// comma; a sign or spaces fail both tests.
        /// </summary>
        static readonly Regex IsInt32 = new Regex(@"^\d+$", RegexOptions.Compiled);
        static readonly Regex IsInt32Array = new Regex(@"^\d+,\d+$", RegexOptions.Compiled);

        public bool IsKaart { get; set; }

        public string Naam { get; set; }
        public object Waarde { get; set; }


        public static TuinInstructie[] Create(IEnumerable<string> lines)
        {
            return lines.Where(ln => ln != string.Empty && ln != "[speelveld]").Select(ln => Create(ln)).ToArray();
        }

        /// <summary>
        /// Create a parsed TuinInstructie from a spel.txt line
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static TuinInstructie Create(string line)
        {
            TuinInstructie result = new TuinInstructie() { IsKaart = line[0] == '[' };
            // A card line loses its first and last characters. A non-card line with no '=' makes
            // IndexOf return -1, so Substring throws.
            result.Naam = result.IsKaart ? line.Substring(1, line.Length - 2) : line.Substring(0, line.IndexOf('='));
            if (!result.IsKaart)
            {
                var val = line.Substring(line.IndexOf('=') + 1);
                if (IsInt32.IsMatch(val))
                {
                    // int
                    result.Waarde = int.Parse(val);
                }
                else if (IsInt32Array.IsMatch(val))
                {
                    // int[2]
                    var vals = val.Split(',');
                    result.Waarde = new[] { int.Parse(vals[0]), int.Parse(vals[1]) };
                }
                else if (val.Contains("nodig") || val.Contains("levert"))
                {
                    // beschikbaar
                    BeschikbaarType beschikbaar = BeschikbaarType.geen;
                    // Each comma-separated word is parsed by enum name and OR-ed in, so
                    // "nodig,levert" gives beide; an unknown word makes Enum.Parse throw.
                    foreach (var v in val.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        beschikbaar |= (BeschikbaarType)Enum.Parse(typeof(BeschikbaarType), v);
                    }
                    result.Waarde = beschikbaar;
                }
                else if (val.Length > 0)
                {
                    // input / output
                    ResourceType resources = ResourceType.geen;
                    // Resource names combine into one flag value; for example, "water,mest" gives
                    // 6.
                    foreach (var v in val.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        resources |= (ResourceType)Enum.Parse(typeof(ResourceType), v);
                    }
                    result.Waarde = resources;
                }
            }
            return result;
        }

        [ExcludeFromCodeCoverage]
        string DebugToString()
        {
            return string.Format("{0}, val: {1} ({2})", Naam, Waarde, Waarde == null ? "null" : Waarde.GetType().Name);
        }
    }
}
