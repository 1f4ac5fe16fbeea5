/*
 * Describes one card type: its name, remaining stock, and four bit masks that Program compares
 * between neighbouring cells; ToString prints the masks in hex.
 */
using System;

namespace Tuintopia
{
    class PlayCard
    {
        public String name;
        public int count;

        public int input;
        public int output;
        public int delivers;
        public int needs;

        public override String ToString()
        {
            return String.Format("{0}: ({1})\ninput = {2:X}\noutput = {3:X}\ndelivers = {4:X}\nneeds = {5:X}\n", name, count, input, output, delivers, needs);
        }
    }
}
