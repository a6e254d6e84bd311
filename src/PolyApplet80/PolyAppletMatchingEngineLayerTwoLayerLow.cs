/*
 * Scores how closely two equal-length arrays of digit characters agree, for the matching layer
 * derived from this class, by dividing a given weight by how much the arrays differ.
 */
using System;
using Engine_Help;

namespace Peldador.PolyApplet80
{
    class PolyAppletMatchingEngineLayerTwoLayerLow:PolyAppletMatchingEngineLayerTwoLayerData 
    {
        public PolyAppletMatchingEngineLayerTwoLayerLow(PolyAppletMatchingEngineTwoLayer80 a1) :base(a1) 
        {
            
        }

        private void error(String errorMsg)
        {
            appendText(errorMsg);
        }
        
        /// <summary>
        /// `NElement` must be at least 1, since `A[0]` is read and several values are divided by
        /// it. The method shifts the array with the smaller sum upward in place, so the caller's
        /// `A` or `B` is changed. For example, with weight 100, a shift `n` of 0, a difference
        /// spread of 3 and a mean absolute difference of 1, the result is 10 + 300/5 = 70.
        /// </summary>
        internal long PolyContribution(char[] A, char[] B, int NElement, long BWeight)
        {
            //process on similarity
            int i, j, k, l, m, n, a_max, a_min, aii;
            a_max = a_min = 0;
            i = 0;
            for (j = 0; j < NElement; j++)
                i += A[j];

            k = 0;
            for (j = 0; j < NElement; j++)
                k += B[j];

            // `n` is the average per-element gap between the two sums. For example, A = "5555"
            // against B = "3333" gives m = 8, n = 2; B is raised to "5555", and the arrays then
            // match exactly.
            m = Math.Abs(i - k);
            n = m / NElement;
            if (n > 0)
            {
                if (i > k)
                {
                    for (j = 0; j < NElement; j++)
                    {
                        B[j] += (char)n;
                        // Caps at '9' so a shifted value stays a single digit.
                        if (B[j] > '9') B[j] = '9';
                    }
                }
                else
                {
                    for (j = 0; j < NElement; j++)
                    {
                        A[j] += (char)n;
                        if (A[j] > '9') A[j] = '9';
                    }
                }
            }

            aii = 0;
            l = a_max = a_min = A[0] - B[0];
            for (j = 1; j < NElement; j++)
            {
                if (a_max < A[j] - B[j]) a_max = A[j] - B[j];
                if (a_min > A[j] - B[j]) a_min = A[j] - B[j];
                aii += Math.Abs(A[j] - B[j]);
            }
            // `m` becomes the spread between the largest and smallest element difference; a
            // constant offset left after the shift gives a spread of 0.
            m = Math.Abs(a_max - a_min);
            aii /= NElement;
            // An exact match after shifting returns ten times the weight, capped at 2100000000
            // once the weight exceeds 210000000, so the product stays in that bound.
            if ((m + aii + n) == 0)
            {
                if (BWeight <= 210000000L) return BWeight * 10;
                return 2100000000L;
            }
            return 10 + BWeight * 3 / (1 + m + aii + n);
        }
    
    }
}
