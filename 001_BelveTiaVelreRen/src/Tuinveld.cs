using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BelveTia.VelreRen
{
    [DebuggerDisplay("{DebugToString()}")]
    public class Tuinveld : IEquatable<Tuinveld>
    {
        int hash;
        public Tuinveld(int x, int y)
        {
            X = x; Y = y;
            // Packs X into the low 16 bits and Y above them, so fields stay distinct only while X
            // is below 65536; [3,2] gives 3 + 131072 = 131075.
            hash = X + (Y << 16);
        }

        /// <summary>
        /// X-positie (0-n)
        /// </summary>
        public int X { get; private set; }
        /// <summary>
        /// Y-positie (0-n)
        /// </summary>
        public int Y { get; private set; }

        /// <summary>
        /// Geldige buren
        /// </summary>
        public Tuinveld[] Buren { get; internal set; }

        /// <summary>
        /// Geldige zuidburen
        /// </summary>
        public Tuinveld[] Zonburen { get; internal set; }

        /// <summary>
        /// Geldige noordburen
        /// </summary>
        public Tuinveld[] Windburen { get; internal set; }

        /// <summary>
        /// Recalculate score of this tuinveld, compensating for the current score at the tuin
        /// </summary>
        /// <param name="tuin"></param>
        /// <returns></returns>
        public virtual int UpdateScore(Tuin tuin)
        {
            // The old score is kept so the tuin total can be adjusted by the difference instead of
            // being summed again over all fields.
            int oldScore = Score;
            // Each neighbour array must be set before the first call; a null array throws here.
            int burenScore = Buren.Sum(delegate(Tuinveld buur)
            {
                return Tuinkaart.GetResourceScore(Kaart, buur.Kaart);
            });
            int zonburenScore = Zonburen.Sum(delegate(Tuinveld buur)
            {
                return Tuinkaart.GetZonzijdeScore(Kaart, buur.Kaart);
            });
            int windburenScore = Windburen.Sum(delegate(Tuinveld buur)
            {
                return Tuinkaart.GetWindzijdeScore(Kaart, buur.Kaart);
            });

            Score = burenScore + zonburenScore + windburenScore;

            // Tuin.Score stays equal to the sum of all field scores only if every change goes
            // through this method.
            tuin.Score += Score - oldScore;

            return Score;
        }

        /// <summary>
        /// Update score of this tile and its buren
        /// </summary>
        /// <param name="tuin"></param>
        public virtual void UpdateScoreBurenAndSelf(Tuin tuin)
        {
            // Neighbour scores also depend on this field's card, so they are recalculated after it
            // changes.
            UpdateScore(tuin);
            foreach (var buur in Buren)
            {
                buur.UpdateScore(tuin);
            }
        }

        /// <summary>
        /// Score of this tile on points of resource matches
        /// </summary>
        public int Score { get; private set; }

        public int GetCentrumScore(int x, int y)
        {
            // Manhattan distance to (x, y) minus the number of neighbours; from [1,1] to [4,3]
            // with 4 neighbours gives 3 + 2 - 4 = 1.
            return Math.Abs(x - X) + Math.Abs(y - Y) - Buren.Length;
        }

        /// <summary>
        /// Kaartnummer
        /// Totdat de kaart daadwerkelijk is geplaatst is dit altijd 0
        /// </summary>
        public int Kaart { get; set; }

        [ExcludeFromCodeCoverage]
        protected string DebugToString()
        {
            return string.Format("[{0},{1}], kaart: [{2}], score: {3}", X, Y, Tuinkaart.Naam(Kaart), Score);
        }

        public override int GetHashCode()
        {
            return hash;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Tuinveld;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Equality compares only the packed position, so two instances at the same X and Y are
        /// equal whatever their card or score.
        /// </summary>
        public bool Equals(Tuinveld other)
        {
            return other != null && hash == other.hash;
        }
    }
}
