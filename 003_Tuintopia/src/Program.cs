/*
 * Searches for a high-scoring layout of cards on a grid. It reads the field size and house
 * position from speelveld.ini, then for each seed reloads the card stock from kaarten.ini, fills
 * the field at random and improves it with alternating greedy-replacement and pairwise-swap
 * passes. Each layout that beats the best score so far is printed and written to output.ini, and
 * TestSolution finally re-reads that file against a fresh stock and recomputes its score. The
 * static field size and house position are set first in Main and read by every other method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IniParser;
using IniParser.Model;
using System.IO;

namespace Tuintopia
{
    class Program
    {
        /// <summary>
        /// Interior size of the field: valid cells run 1..y_count by 1..x_count, and row 0, column
        /// 0 and the last row and column stay a null border.
        /// </summary>
        private static int x_count;
        private static int y_count;
        /// <summary>
        /// Cell of the house's first half, as (x, y); the second half sits at x + 1 in the same
        /// row, so x + 1 must still lie within 1..x_count.
        /// </summary>
        private static Point first_house_part;

        /// <summary>
        /// Tries seeds 0, 1, 2, … until 100 have run or the elapsed-minutes component reaches 5,
        /// keeping the best score seen.
        /// </summary>
        static void Main(string[] args)
        {
            DateTime start_time = DateTime.Now;

            FileIniDataParser parser = new FileIniDataParser();
            IniData play_field = parser.LoadFile("speelveld.ini");
            x_count = Int32.Parse(play_field["speelveld"]["aantalveldenxas"]);
            y_count = Int32.Parse(play_field["speelveld"]["aantalveldenyas"]);
            first_house_part = Point.Parse(play_field["speelveld"]["eerstehuisdeel"]);

            Console.WriteLine("Field is {0} x {1}", y_count, x_count);
            Console.WriteLine("House is located at {0}", first_house_part);
            Console.WriteLine();

            // With iterations at 100 the break ends the loop after seeds 0 to 99, and since 2500
            // exceeds that, only seed 0 prints the periodic status line.
            int iterations = 100;
            int best_score = Int32.MinValue;
            int seed = 0;
            while (System.DateTime.Now.Subtract(start_time).Minutes < 5)
            {
                if (seed % 2500 == 0)
                    PrintStatus(start_time, seed);
                if (seed >= iterations)
                    break;
                // Cards are reloaded for every seed because the placement steps decrement the
                // shared count fields, so a stock left over from the previous seed would be used
                // up.
                SortedList<String, PlayCard> play_cards = ReadCards();

                PlayCard[,] field = NewField(play_cards);
                // Fixed order of passes: a random fill, then greedy picks and swaps alternate,
                // ending on a greedy pass; each Do… call repeats its pass until the total stops
                // changing.
                FillRandom(play_cards, field, seed);
                DoPickBest(play_cards, field);
                DoExchange(play_cards, field);
                DoPickBest(play_cards, field);
                DoExchange(play_cards, field);
                DoPickBest(play_cards, field);
                int score = CalcScore(field);

                // Strictly greater, so ties keep the earlier seed; best_score starting at
                // Int32.MinValue makes the first seed always get written.
                if (score > best_score)
                {
                    PrintStatus(start_time, seed);
                    PrintOutput(field);
                    Console.WriteLine();
                    WriteOutput(field);
                    best_score = score;
                }

                seed++;
            }
            PrintStatus(start_time, seed);
            Console.WriteLine("Done");
            // Reads the best output.ini back and checks it against a fresh stock of cards.
            TestSolution(ReadCards());
        }

        /// <summary>
        /// Prints the seed and elapsed minutes:seconds; the minutes value is the TimeSpan
        /// component, not the total.
        /// </summary>
        private static void PrintStatus(DateTime start_time, int seed)
        {
            TimeSpan span = DateTime.Now.Subtract(start_time);
            Console.WriteLine("iteration = {0}, time = {1}:{2:D2}", seed, span.Minutes, span.Seconds);
        }

        private static PlayCard[,] NewField(SortedList<String, PlayCard> play_cards)
        {
            // The extra row and column on each side keep CalcPosition's i±1, j±1 lookups inside
            // the array for edge cells.
            PlayCard[,] play_field = new PlayCard[y_count + 2, x_count + 2];

            PlayCard card;
            // Requires a "huis" section in kaarten.ini; if TryGetValue fails, card stays null and
            // setting its count below throws.
            play_cards.TryGetValue("huis", out card);
            // Both house cells reference the same PlayCard object, as every placed card does;
            // scoring skips the link between the two halves.
            play_field[first_house_part.GetY(), first_house_part.GetX()] = card;
            play_field[first_house_part.GetY(), first_house_part.GetX() + 1] = card;

            // Zeroing the stock, which ReadCards set to 2, keeps the random fill and the greedy
            // picks from placing the house anywhere else.
            card.count = 0;

            return play_field;
        }

        /// <summary>
        /// Fills every interior non-house cell with a card drawn uniformly among types still in
        /// stock, decrementing that type's count. Seeding Random with the seed number makes each
        /// seed repeatable. The stock must cover all non-house cells, or the retry loop never ends.
        /// </summary>
        private static void FillRandom(SortedList<String, PlayCard> play_cards, PlayCard[,] play_field, int seed)
        {
            Random random = new Random(seed);

            for (int i = 1; i <= y_count; i++)
                for (int j = 1; j <= x_count; j++)
                    if (play_field[i, j] == null || play_field[i, j].name != "huis")
                    {
                        int random_index;
                        do
                        {
                            // An index is redrawn until it points at a type with count above zero,
                            // so exhausted types are never placed.
                            random_index = random.Next(play_cards.Values.Count());
                        } while (play_cards.Values[random_index].count <= 0);
                        play_field[i, j] = play_cards.Values[random_index];
                        play_cards.Values[random_index].count--;
                    }
        }

        /// <summary>
        /// Repeats full Exchange passes until one leaves the total unchanged; since Exchange never
        /// keeps a swap that lowers the score, each pass ends at or above its starting total.
        /// </summary>
        private static void DoExchange(SortedList<string, PlayCard> play_cards, PlayCard[,] play_field)
        {
            int score = CalcScore(play_field);
            int last_score = 0;
            do
            {
                Exchange(play_field, play_cards);
                last_score = score;
                score = CalcScore(play_field);
            }
            while (score != last_score);
        }

        /// <summary>
        /// Same fixed-point loop as DoExchange, around PickBest: it stops at the first pass whose
        /// resulting total equals the previous one.
        /// </summary>
        private static void DoPickBest(SortedList<string, PlayCard> play_cards, PlayCard[,] play_field)
        {
            int score = CalcScore(play_field);
            int last_score = 0;
            do
            {
                PickBest(play_field, play_cards);
                last_score = score;
                score = CalcScore(play_field);
            }
            while (score != last_score);
        }

        /// <summary>
        /// Tries every ordered pair of distinct non-house cells, swapping their cards and undoing
        /// the swap only if the total drops, so swaps that tie are kept. Each pair is visited
        /// twice, as (a, b) and (b, a), and each trial scores the whole field twice, so one pass
        /// costs on the order of (x_count·y_count)³ cell evaluations.
        /// </summary>
        private static void Exchange(PlayCard[,] play_field, SortedList<String, PlayCard> play_cards)
        {
            for (int i = 1; i <= y_count; i++)
                for (int j = 1; j <= x_count; j++)
                    if (play_field[i, j] == null || play_field[i, j].name != "huis")
                    {
                        for (int ii = 1; ii <= y_count; ii++)
                            for (int jj = 1; jj <= x_count; jj++)
                                if ((i != ii || j != jj) &&
                                    (play_field[ii, jj] == null || play_field[ii, jj].name != "huis"))
                                {
                                    // Recomputed before every trial because earlier kept swaps
                                    // have already changed the total.
                                    int score = CalcScore(play_field);
                                    PlayCard swap = play_field[i, j];
                                    play_field[i, j] = play_field[ii, jj];
                                    play_field[ii, jj] = swap;
                                    int new_score = CalcScore(play_field);
                                    if (new_score < score)
                                    {
                                        swap = play_field[i, j];
                                        play_field[i, j] = play_field[ii, jj];
                                        play_field[ii, jj] = swap;
                                    }
                                }
                    }
        }

        /// <summary>
        /// For each non-house cell in turn, returns its card to stock and puts in the in-stock type
        /// that gives the highest CalcPosition for that cell alone, against its eight neighbours as
        /// they stand. Because the comparison is strict, ties go to the first type in the
        /// SortedList, the smallest name.
        /// </summary>
        private static void PickBest(PlayCard[,] play_field, SortedList<string, PlayCard> play_cards)
        {
            // process bottom-up, left-to-right, 
            for (int i = y_count; i >= 1; i--)
                for (int j = 1; j <= x_count; j++)
                    if (play_field[i, j] == null || play_field[i, j].name != "huis")
                    {
                        // calculate current value;
                        CalcPosition(play_field, i, j);
                        // return current item to the available set
                        if (play_field[i, j] != null)
                            play_field[i, j].count++;
                        // Emptying the cell lets its old card compete as a candidate; since that
                        // card was just put back in stock, a filled cell always has at least one
                        // candidate, so max_item gets set.
                        play_field[i, j] = null;
                        // find best new item
                        int max_score = Int32.MinValue;
                        PlayCard max_item = null;
                        foreach (PlayCard play_card in play_cards.Values)
                            if (play_card.count > 0)
                            {
                                // The candidate is written into the cell only so CalcPosition can
                                // read it; counts stay untouched until the winner is chosen.
                                play_field[i, j] = play_card;
                                int score = CalcPosition(play_field, i, j);
                                if (score > max_score)
                                {
                                    max_item = play_card;
                                    max_score = score;
                                }
                            }
                        // insert in field.
                        max_item.count--;
                        play_field[i, j] = max_item;
                    }
        }

        /// <summary>
        /// Prints the score and one line per row, from row y_count down to 1, each cell as [name]
        /// and an empty cell as [].
        /// </summary>
        private static void PrintOutput(PlayCard[,] play_field)
        {
            int score = CalcScore(play_field);
            Console.WriteLine("Score:{0}", score);
            for (int i = y_count; i >= 1; i--)
            {
                for (int j = 1; j <= x_count; j++)
                {
                    Console.Write("[{0}]", play_field[i, j] == null ? "" : play_field[i, j].name);
                }
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Writes the same text as PrintOutput to output.ini, replacing it; TestSolution depends on
        /// this layout: a "Score:N" line, then y_count rows from y_count down.
        /// </summary>
        private static void WriteOutput(PlayCard[,] play_field)
        {
            using (StreamWriter output = new StreamWriter("output.ini"))
            {
                int score = CalcScore(play_field);
                output.WriteLine("Score:{0}", score);
                for (int i = y_count; i >= 1; i--)
                {
                    for (int j = 1; j <= x_count; j++)
                    {
                        output.Write("[{0}]", play_field[i, j] == null ? "" : play_field[i, j].name);
                    }
                    output.WriteLine();
                }
            }
        }

        /// <summary>
        /// Rebuilds a field from output.ini using the given fresh stock, so each name consumes one
        /// unit and the house's stock of 2 covers both halves. Names that are unknown or out of
        /// stock are reported and their cell left empty. It then prints each cell's own score and
        /// card, and compares the stored score with a recomputed one.
        /// </summary>
        private static void TestSolution(SortedList<string, PlayCard> play_cards)
        {
            PlayCard[,] play_field = new PlayCard[y_count + 2, x_count + 2];

            int score_found;
            using (StreamReader input = new StreamReader("output.ini"))
            {
                String line = input.ReadLine();
                // The first line is "Score:N"; the part after the colon is the stored score.
                score_found = Int32.Parse(line.Split(':')[1]);
                for (int i = y_count; i >= 1; i--)
                {
                    line = input.ReadLine();
                    // Splitting "[a][]" on both brackets gives "", "a", "", "", "": names sit at
                    // odd indexes, so cell j reads index 2j − 1 and a well-formed row has
                    // 2·x_count + 1 parts.
                    String[] names = line.Split(new[] { '[', ']' });
                    // Integer halving turns the expected 2·x_count + 1 parts back into x_count;
                    // the message shows the raw part count.
                    if (names.Length / 2 != x_count)
                        Console.WriteLine("Expected {0} cards in line, found {1}", x_count, names.Length);
                    for (int j = 1; j <= x_count; j++)
                    {
                        String name = names[2 * j - 1];
                        if (name == "")
                            play_field[i, j] = null;
                        else
                        {
                            PlayCard card;
                            if (!play_cards.TryGetValue(name, out card))
                                Console.WriteLine("Card '{0}' is not defined", name);
                            else
                                if (card.count <= 0)
                                    Console.WriteLine("Card '{0}' is not available anymore", name);
                                else
                                {
                                    play_field[i, j] = card;
                                    card.count--;
                                }
                        }
                    }
                }
                input.Close();
            }

            // Both house cells must have been filled from the file; an empty one would be null
            // here and its name lookup would throw.
            if (play_field[first_house_part.GetY(), first_house_part.GetX()].name != "huis" ||
                play_field[first_house_part.GetY(), first_house_part.GetX() + 1].name != "huis")
                Console.WriteLine("House is not in the right place");

            Console.WriteLine("Playfield:");
            for (int i = y_count; i >= 1; i--)
                for (int j = 1; j <= x_count; j++)
                {
                    // Labels each cell as (x, y), column first, the reverse of the array's [row,
                    // column] order.
                    Console.WriteLine(new Point(j, i));
                    Console.WriteLine("Score = {0}", CalcPosition(play_field, i, j));
                    Console.WriteLine(play_field[i, j]);
                }

            // Recomputed from the rebuilt field, so a difference from score_found means the stored
            // score and the stored layout disagree, for example when cards were dropped while
            // reading.
            int score = CalcScore(play_field);
            Console.WriteLine("Score found in output.ini: {0}", score_found);
            Console.WriteLine("Correct score = {0}", score);
            Console.WriteLine();
        }

        /// <summary>
        /// Builds one PlayCard per section of kaarten.ini, keyed and sorted by section name. An
        /// aantal key on the house always yields count 2, one per half. Resource names in input and
        /// output share one list, so a name gets the same bit in both masks, assigned in order of
        /// first appearance: if the first card lists "p,q" as input, p is bit 0 and q bit 1. Other
        /// non-empty keys are looked up in the four-name outputs list to pick a bit of delivers
        /// (levert) or needs (nodig).
        /// </summary>
        private static SortedList<String, PlayCard> ReadCards()
        {
            FileIniDataParser parser = new FileIniDataParser();
            IniData cards = parser.LoadFile("kaarten.ini");
            SortedList<String, PlayCard> play_cards = new SortedList<string, PlayCard>();
            List<String> outputs = new List<String>() { "zon", "schaduw", "wind", "windbeschutting" };
            List<String> inputs = new List<string>();
            foreach (SectionData section in cards.Sections)
            {
                PlayCard play_card = new PlayCard();
                play_card.name = section.SectionName;
                foreach (KeyData key in section.Keys)
                {
                    if (key.KeyName == "aantal")
                    {
                        if (play_card.name == "huis")
                            play_card.count = 2;
                        else
                            play_card.count = Int32.Parse(key.Value);
                    }
                    else if (key.KeyName == "input")
                    {
                        String[] values = key.Value.Split(',');
                        foreach (String value in values)
                            if (value != "")
                            {
                                int index = inputs.IndexOf(value);
                                if (index == -1)
                                {
                                    inputs.Add(value);
                                    index = inputs.IndexOf(value);
                                }
                                play_card.input |= 1 << index;
                            }
                    }
                    else if (key.KeyName == "output")
                    {
                        String[] values = key.Value.Split(',');
                        foreach (String value in values)
                            if (value != "")
                            {
                                int index = inputs.IndexOf(value);
                                if (index == -1)
                                {
                                    inputs.Add(value);
                                    index = inputs.IndexOf(value);
                                }
                                play_card.output |= 1 << index;
                            }
                    }
                    else if (key.Value != "")
                    {
                        // Position in this list fixes the bit: the first two names land in bits
                        // 0–1 and the last two in bits 2–3, which CalcPosition compares as
                        // separate pairs.
                        int index = outputs.IndexOf(key.KeyName);
                        String[] actions = key.Value.Split(',');
                        foreach (String action in actions)
                        {
                            if (action == "levert")
                                play_card.delivers |= 1 << index;
                            else if (action == "nodig")
                                play_card.needs |= 1 << index;
                        }
                    }
                }
                // SortedList.Add throws if two sections share a name.
                play_cards.Add(play_card.name, play_card);
            }

            // Only a warning: more than 11 distinct resource names are listed, but reading
            // continues.
            if (11 < inputs.Count)
            {
                Console.WriteLine("Expected {0} types; found {1}:", 11, inputs.Count);
                foreach (String input in inputs)
                    Console.WriteLine(input);
            }

            return play_cards;
        }

        /// <summary>
        /// Sums CalcPosition over all interior cells. Every check in CalcPosition yields the same
        /// amount from either cell of a pair, house exceptions included, so each link is counted
        /// twice and the sum is even; halving gives each link once.
        /// </summary>
        private static int CalcScore(PlayCard[,] field)
        {
            int score = 0;
            for (int i = y_count; i >= 1; i--)
            {
                for (int j = 1; j <= x_count; j++)
                {
                    int pos_score = CalcPosition(field, i, j);
                    score += pos_score;
                }
            }
            // This counts every connection twice
            return score / 2;
        }

        /// <summary>
        /// Scores the card at (i, j) against its eight neighbours, with i + 1 named down and j + 1
        /// right; an empty cell scores 0. For each neighbour it adds the bits shared between this
        /// card's input and the neighbour's output and the reverse. It also matches delivers
        /// against needs in two 2-bit pairs: bits 0–1 flow from the smaller-i cell to the larger-i
        /// one, and bits 2–3, shifted down, flow from the smaller-j cell to the larger-j one.
        /// </summary>
        private static int CalcPosition(PlayCard[,] field, int i, int j)
        {
            PlayCard current = field[i, j];
            if (current == null)
                return 0;
            int score = 0;
            // These flags place this cell against the house at row hy, columns hx and hx+1: the
            // _bot pair are the two halves, _top the cells at row hy+1, and the unsuffixed pair
            // the cells at row hy−1.
            bool home_left_top = first_house_part.GetX() == j && first_house_part.GetY() + 1 == i;
            bool home_right_top = first_house_part.GetX() + 1 == j && first_house_part.GetY() + 1 == i;
            bool home_left_bot = first_house_part.GetX() == j && first_house_part.GetY() == i;
            bool home_right_bot = first_house_part.GetX() + 1 == j && first_house_part.GetY() == i;
            bool home_left = first_house_part.GetX() == j && first_house_part.GetY() - 1 == i;
            bool home_right = first_house_part.GetX() + 1 == j && first_house_part.GetY() - 1 == i;

            PlayCard next_right = field[i, j + 1];
            // Skipping the right neighbour from the first half, and the left neighbour from the
            // second half, means the two halves never score against each other.
            if (next_right != null && !home_left_bot)
            {

                score += (current.input & next_right.output).CountSetBits();
                score += (current.output & next_right.input).CountSetBits();

                int a = next_right.needs >> 2;
                int b = current.delivers >> 2;
                // Pair rule: each bit set in both adds 1, and values differing in both bits
                // subtract 1; needs 01 vs delivers 01 gives +1, 11 vs 11 gives +2, 01 vs 10 or 11
                // vs 00 gives −1, 01 vs 00 gives 0.
                score += (a & b).CountSetBits();
                score -= (a ^ b) == 3 ? 1 : 0;
            }

            PlayCard next_right_down = field[i + 1, j + 1];
            if (next_right_down != null)
            {
                // This diagonal joins the first half to (hy+1, hx+1) and the cell (hy−1, hx) to
                // the second half; for those links only the bits 2–3 comparison below counts.
                if (!home_left_bot && !home_left)
                {

                    score += (current.input & next_right_down.output).CountSetBits();
                    score += (current.output & next_right_down.input).CountSetBits();

                    int a = next_right_down.needs & 0x0003;
                    int b = current.delivers & 0x0003;
                    score += (a & b).CountSetBits();
                    score -= (a ^ b) == 3 ? 1 : 0;
                }

                int aa = next_right_down.needs >> 2;
                int bb = current.delivers >> 2;
                score += (aa & bb).CountSetBits();
                score -= (aa ^ bb) == 3 ? 1 : 0;
            }

            PlayCard next_down = field[i + 1, j];
            if (next_down != null)
            {
                score += (current.input & next_down.output).CountSetBits();
                score += (current.output & next_down.input).CountSetBits();

                int a = next_down.needs & 0x0003;
                int b = current.delivers & 0x0003;
                score += (a & b).CountSetBits();
                score -= (a ^ b) == 3 ? 1 : 0;
            }

            PlayCard next_down_left = field[i + 1, j - 1];
            if (next_down_left != null)
            {
                // Mirror of the down-right case: links from the second half to (hy+1, hx) and from
                // (hy−1, hx+1) to the first half keep only the bits 2–3 comparison.
                if (!home_right_bot && !home_right)
                {

                    score += (current.input & next_down_left.output).CountSetBits();
                    score += (current.output & next_down_left.input).CountSetBits();

                    int a = next_down_left.needs & 0x0003;
                    int b = current.delivers & 0x0003;
                    score += (a & b).CountSetBits();
                    score -= (a ^ b) == 3 ? 1 : 0;
                }

                // Here the neighbour has the smaller j, so it is the one delivering bits 2–3 to
                // this card.
                int aa = current.needs >> 2;
                int bb = next_down_left.delivers >> 2;
                score += (aa & bb).CountSetBits();
                score -= (aa ^ bb) == 3 ? 1 : 0;
            }

            PlayCard next_left = field[i, j - 1];
            if (next_left != null && !home_right_bot)
            {
                score += (current.input & next_left.output).CountSetBits();
                score += (current.output & next_left.input).CountSetBits();

                int a = current.needs >> 2;
                int b = next_left.delivers >> 2;
                score += (a & b).CountSetBits();
                score -= (a ^ b) == 3 ? 1 : 0;
            }

            PlayCard next_left_up = field[i - 1, j - 1];
            if (next_left_up != null)
            {
                // Same links as the down-right exception seen from the other end, which keeps the
                // pair's score identical from both sides.
                if (!home_right_bot && !home_right_top)
                {

                    score += (current.input & next_left_up.output).CountSetBits();
                    score += (current.output & next_left_up.input).CountSetBits();

                    int a = current.needs & 0x0003;
                    int b = next_left_up.delivers & 0x0003;
                    score += (a & b).CountSetBits();
                    score -= (a ^ b) == 3 ? 1 : 0;

                }

                int aa = current.needs >> 2;
                int bb = next_left_up.delivers >> 2;
                score += (aa & bb).CountSetBits();
                score -= (aa ^ bb) == 3 ? 1 : 0;
            }

            PlayCard next_up = field[i - 1, j];
            if (next_up != null)
            {
                score += (current.input & next_up.output).CountSetBits();
                score += (current.output & next_up.input).CountSetBits();

                // The neighbour has the smaller i, so it delivers bits 0–1 to this card.
                int a = current.needs & 0x0003;
                int b = next_up.delivers & 0x0003;
                score += (a & b).CountSetBits();
                score -= (a ^ b) == 3 ? 1 : 0;
            }

            PlayCard next_up_right = field[i - 1, j + 1];
            if (next_up_right != null)
            {
                // Same links as the down-left exception, seen from the other end.
                if (!home_left_bot && !home_left_top)
                {

                    score += (current.input & next_up_right.output).CountSetBits();
                    score += (current.output & next_up_right.input).CountSetBits();

                    int a = current.needs & 0x0003;
                    int b = next_up_right.delivers & 0x0003;
                    score += (a & b).CountSetBits();
                    score -= (a ^ b) == 3 ? 1 : 0;
                }

                int aa = next_up_right.needs >> 2;
                int bb = current.delivers >> 2;
                score += (aa & bb).CountSetBits();
                score -= (aa ^ bb) == 3 ? 1 : 0;
            }
            return score;
        }

    }
}
