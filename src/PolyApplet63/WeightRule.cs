namespace Peldador.PolyApplet63
{
    /// <summary>
    /// The weight rule of the net.
    ///
    /// weight(ones, j, sensitivity, N) is the weight of a stored pattern with
    /// j active neurons, all of them present in an input that has ones active
    /// neurons out of N.  The gap, ones - j, is the part of the input that the
    /// pattern does not explain.  The sensitivity (0..100) sets the gap that is
    /// still accepted:
    ///
    ///     allowed = sensitivity * N / 200
    ///
    /// (sensitivity * 50 for N = 10000, as NeuralNetParameters.weightGap gives).  A
    /// pattern without neurons (j = 0), one larger than the input, or one whose
    /// gap is above the allowed gap weighs 0: it is rejected.  Otherwise
    ///
    ///     weight = 1000 * j * (allowed + 1 - gap) / (allowed + 1)
    ///
    /// so more matched neurons weigh more, and every input neuron that the
    /// pattern leaves unexplained takes a share away.  With j &lt;= N &lt;= 1,000,000
    /// a weight stays below 1e9, under the callers' clamp at 2.1e9.
    ///
    /// getSensitivity(ones, j, sensitivity, N) is the lowest sensitivity at
    /// which the weight is still above 0; 101 when there is none.
    /// </summary>
    internal class WeightRule
    {
        /// <summary>
        /// A pattern with no neurons, or with more neurons than the input has, cannot lie inside it
        /// and is rejected.
        /// </summary>
        public long weight(int ones, int j, int sensitivity, int N)
        {
            if (j <= 0 || j > ones)
                return 0;
            long allowed = (long)sensitivity * N / 200;
            long gap = ones - j;
            if (gap > allowed)
                return 0;
            // Division truncates. Example: ones 10, j 8, sensitivity 1, N 10000 give allowed 50,
            // gap 2 and 8000 * 49 / 51 = 7686. If the product is below allowed + 1, the weight is
            // 0 here too.
            return 1000L * j * (allowed + 1 - gap) / (allowed + 1);
        }

        public int getSensitivity(int ones, int j, int sensitivity, int N)
        {
            for (int s = 0; s <= 100; s++)
            {
                if (weight(ones, j, s, N) > 0)
                    return s;
            }
            // 101 lies outside 0..100, so it marks that no sensitivity gives a positive weight.
            return 101;
        }
    }
}
