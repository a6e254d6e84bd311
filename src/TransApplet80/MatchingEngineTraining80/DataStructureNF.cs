using System;
using System.Collections.Generic;

namespace Peldador.TransApplet80.MatchingEngineTraining80
{
    // A table of the NeuralFilter training: for each attribute, the differences of the
    // matching pairs, each at the level (attribute 0) of its pair
    public class DataStructureNF
    {
        /// <summary>
        /// points[k] holds {level, difference} entries for attribute k.
        /// </summary>
        private List<int[]>[] points;

        internal DataStructureNF(int M)
        {
            points = new List<int[]>[M];
            for (int k = 0; k < M; k++)
                points[k] = new List<int[]>();
        }

        // one difference an attribute at every level
        internal DataStructureNF(int[] difference)
            : this(difference.Length)
        {
            // Every attribute gets its one difference at level 0.
            for (int k = 0; k < difference.Length; k++)
                add(k, 0, difference[k]);
        }

        internal void add(int k, int level, int difference)
        {
            points[k].Add(new int[] { level, difference });
        }

        // the largest difference of attribute k learnt at the level nearest to sum
        public int getYMax(int k, int sum)
        {
            // An out-of-range k or an attribute with no entries gives 0.
            if (k < 0 || k >= points.Length)
                return 0;
            int nearest = int.MaxValue, y = 0;
            foreach (int[] p in points[k])
            {
                int d = Math.Abs(p[0] - sum);
                // On equal distance the larger difference wins. With entries (10,3), (20,7),
                // (30,5) and sum 25, the result is 7.
                if (d < nearest || (d == nearest && p[1] > y))
                {
                    nearest = d;
                    y = p[1];
                }
            }
            return y;
        }
    }
}
