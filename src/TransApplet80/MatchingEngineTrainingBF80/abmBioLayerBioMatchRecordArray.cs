/*
 * Fixed array of N preallocated rows of m columns. set copies values into the existing row instead
 * of storing the given object, so callers can reuse one scratch row. get returns the stored row
 * itself, or null for an index outside 0..N-1.
 */
namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    class abmBioLayerBioMatchRecordArray
    {
        public abmBioLayerBioMatchRecord[] ta;
        private int N;

        public abmBioLayerBioMatchRecordArray(int n, int m)
        {
            N = n;
            ta = new abmBioLayerBioMatchRecord[N];
            for (int j1 = 0; j1 < N; j1++)
            {
                ta[j1] = new abmBioLayerBioMatchRecord(m);
            }
        }

        internal abmBioLayerBioMatchRecord get(int i)
        {
            if (i < 0 || i >= N)
            {
                return null;
            }
            return ta[i];
        }

        internal int getN()
        {
            return N;
        }

        internal void set(abmBioLayerBioMatchRecord x, int i)
        {
            if (i < 0 || i >= N)
            {
                return;
            }
            ta[i].set(x);
        }
    }
}
