/*
 * Finds the largest and smallest key1 among the matches of a Results_1N, parsing each key1 as an
 * int. It keeps them in maxKey1 and minKey1 for the caller to read, and also keeps the input in
 * tempSort. A key1 that fails to parse, or any other exception, is logged to h80. The method then
 * returns false, leaving the fields at whatever values they had reached.
 */
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    class Results_MaxMin
    {
        // Let's NOT print, since we need to view it on image anyway
        internal bool canPrint = false;

        // Input
        internal Results_1N tempSort = null;

        // Output
        internal int maxKey1 = 0;
        internal int minKey1 = 0;

        // function
        internal bool getMaxMin(Results_1N results_1N, Helper80 h80)
        {
            try
            {
                tempSort = null;
                tempSort = results_1N;

                /*
                 * finding maxKey1 and minKey1
                 */
                int i = 0;
                // Both start from match 0, so the loop begins at 1; with a single match min and
                // max are equal.
                maxKey1 = int.Parse(tempSort.getKey1(0));
                minKey1 = int.Parse(tempSort.getKey1(0));
                if (canPrint)
                {
                    h80.appendLine("maxKey1 = " + maxKey1);
                    h80.appendLine("minKey1 = " + minKey1);
                }
                for (i = 1; i < tempSort.getNumberOfMatches(); i++)
                {
                    int tempKey1 = int.Parse(tempSort.getKey1(i));
                    if (canPrint)
                        h80.appendLine("" + tempKey1);

                    if (maxKey1 < tempKey1)
                    {
                        maxKey1 = tempKey1;
                    }
                    if (minKey1 > tempKey1)
                    {
                        minKey1 = int.Parse(tempSort.getKey1(i));
                    }
                }
            }
            catch (System.Exception e) { h80.appendText(e.ToString() + "\n"); return false; }
            return true;
        }
    }
}
