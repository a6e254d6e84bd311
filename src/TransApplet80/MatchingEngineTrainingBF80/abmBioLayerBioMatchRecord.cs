/*
 * Fixed-length row of strings with range-checked access: get returns "-1" for an index outside
 * 0..M-1, and set ignores such an index. set(record) copies through get, so a shorter source fills
 * the extra slots with "-1".
 */
using System;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    class abmBioLayerBioMatchRecord
    {
        public String[] t;
        int M;

        public abmBioLayerBioMatchRecord(int m)
        {
            M = m;
            t = new String[M];
        }

        public string get(int i)
        {
            if (i < 0 || i >= M)
            {
                return "-1";
            }
            return t[i];
        }

        internal int getM()
        {
            return M;
        }

        internal string[] getData()
        {
            return t;
        }

        internal void set(string x, int i)
        {
            if (i < 0 || i >= M)
            {
                return;
            }
            t[i] = x;
        }

        internal void set(abmBioLayerBioMatchRecord x)
        {
            for (int j = 0; j < M; j++)
            {
                t[j] = x.get(j);
            }
        }
    }
}
