namespace BelveTia.VelreRen
{
    public static class Series
    {

        /// <summary>
        /// Stel een nieuwe reeks van gesorteerde getallen op.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static int[] CreateDistinct(int length)
        {
            var result = new int[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = i;
            }

            return result;
        }

        /// <summary>
        /// Permutate to sort series, browse throuh all possible permutations.
        /// When returns false the sorting is completed.
        /// </summary>
        /// <param name="numList">The array of digits.</param>
        /// <returns>Has another permutation or completed sorting.</returns>
        /// <remarks>
        /// https://stackoverflow.com/questions/11208479/iterative-optimized-algorithm-for-generating-all-permutations-of-a-multi-set
        /// </remarks>
        public static bool NextPermutation(this int[] numList)
        {
            var largestIndex = -1;
            
            // Finds the rightmost i where the values still rise. If there is none, the array is in
            // descending order, which is the last permutation.
            for (var i = numList.Length - 2; i >= 0; i--)
            {
                if (numList[i] < numList[i + 1])
                {
                    largestIndex = i;
                    break;
                }
            }

            if (largestIndex < 0) return false;


            var largestIndex2 = -1;
            // Picks the rightmost value larger than the pivot. The suffix is in descending order,
            // so this is the smallest larger value.
            for (var i = numList.Length - 1; i >= 0; i--)
            {
                if (numList[largestIndex] < numList[i])
                {
                    largestIndex2 = i;
                    break;
                }
            }

            // Swap
            var tmp = numList[largestIndex];
            numList[largestIndex] = numList[largestIndex2];
            numList[largestIndex2] = tmp;
            
            
            // Reversing the suffix turns it back into ascending order, which gives the next
            // permutation in lexicographic order.
            for (int i = largestIndex + 1, j = numList.Length - 1; i < j; i++, j--)
            {
                tmp = numList[i];
                numList[i] = numList[j];
                numList[j] = tmp;
            }

            return true;
        }
    }

}
