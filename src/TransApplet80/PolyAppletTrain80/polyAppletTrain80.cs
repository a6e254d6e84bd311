/*
 * Checks a digit vector against the length N of the global data and counts its active cells. It
 * passes the count and the vector, with the symmetry set, to the Seg net's train or retrain
 * handler, and remembers whether the last training succeeded.
 */
using Peldador.PolyApplet63;
using Peldador.TransApplet80.PolyAppletBus80;

namespace Peldador.TransApplet80.PolyAppletTrain80
{
    using Helper80 = Peldador.TransApplet80.Helper80.Helper80;

    // The training of PolyApplet80: the Seg net's installer (TrainHandlerSeg) with the
    // symmetry set on the global data; a vector is N digits, '1'..'9' active
    public class polyAppletTrain80
    {
        private Helper80 h80;
        private GlobalData gd;
        private TrainHandlerSeg trn;
        private bool trained;

        public polyAppletTrain80(Helper80 h80a, GlobalData gda)
        {
            h80 = h80a;
            gd = gda;
            trn = new TrainHandlerSeg(gd);
        }

        public bool isTrained()
        {
            return trained;
        }

        public bool train(int[] trainArray)
        {
            return train(digits(trainArray));
        }

        public bool retrain(int[] reTrainArray)
        {
            return retrain(digits(reTrainArray));
        }

        public bool train(char[] trainArray)
        {
            if (!fits(trainArray)) return false;
            // trained follows the last train call, so a failed later training marks the net
            // untrained again.
            trained = trn.htrain33(gd.SetOfSymmetryIndex, active(trainArray), trainArray);
            return trained;
        }

        public bool retrain(char[] reTrainArray)
        {
            // Retraining a net that was never trained becomes a first training.
            if (!trained) return train(reTrainArray);
            if (!fits(reTrainArray)) return false;
            return trn.hretrain33(gd.SetOfSymmetryIndex, active(reTrainArray), reTrainArray);
        }

        private bool fits(char[] v)
        {
            // Longer vectors pass, but only the first N cells are counted as active.
            if (v != null && v.Length >= gd.N) return true;
            h80.appendText("The vector is shorter than N = " + gd.N + "!\n");
            return false;
        }

        private int active(char[] v)
        {
            int sum = 0;
            for (int i = 0; i < gd.N; i++)
                if (v[i] >= '1') sum++;
            return sum;
        }

        // the digits of a vector of values 0..9 (clamped), as the net takes them
        internal static char[] digits(int[] v)
        {
            if (v == null) return null;
            char[] c = new char[v.Length];
            for (int i = 0; i < v.Length; i++)
                c[i] = (char)('0' + (v[i] < 0 ? 0 : v[i] > 9 ? 9 : v[i]));
            return c;
        }
    }
}
