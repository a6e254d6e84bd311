using System;
using Peldador.PolyApplet80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.PolyAppletBus80;
using Peldador.TransApplet80.PolyAppletTrain80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.UnsupervisedFilter80;

namespace Peldador.TransApplet80.PolyAppletMatching80
{
    using Helper80 = Peldador.TransApplet80.Helper80.Helper80;

    // The matcher of PolyApplet80: the two-layer matcher. A match gives a row with
    // the score and the segment of the best stored vector (X, Y, W, H, angle as R),
    // no row when nothing matches. The plain match scores on the first layer unless
    // setUseNNUSFilter(true); the _US, _Bio and _NF forms score on the second.
    public class PolyAppletMatching80 : PolyAppletMatchingEngineTwoLayer80
    {
        public PolyAppletMatching80(Helper80 h80a, GlobalData gda)
            : base(h80a, gda)
        {
            setUseNNUSFilter(false);
        }

        public Results_1N match11(int[] matchArray)
        {
            return match(polyAppletTrain80.digits(matchArray), 0);
        }

        public Results_1N match11(char[] matchArray) { return match(matchArray, 0); }
        public Results_1N match11_US(char[] matchArray) { return match(matchArray, 1); }
        public Results_1N match11_Bio(char[] matchArray) { return match(matchArray, 2); }
        public Results_1N match11_NF(char[] matchArray) { return match(matchArray, 3); }

        /// <summary>
        /// mCode 0 scores on the first layer unless the flag is already on; 1, 2 and 3 force the
        /// second layer for this call only.
        /// </summary>
        private Results_1N match(char[] c, int mCode)
        {
            int ones = 0;
            // Only the first N characters are counted, and a shorter vector counts what it has.
            // Any character from '1' upward counts as active.
            for (int i = 0; i < Math.Min(c.Length, gd.N); i++)
                if (c[i] >= '1') ones++;
            // The flag is saved and put back, so a _US, _Bio or _NF call never leaves the plain
            // match on the second layer.
            bool second = getUseNNUSFilter();
            if (mCode != 0) setUseNNUSFilter(true);
            long score = mCode == 0 ? match11(ones, c) : match11(ones, c, mCode);
            setUseNNUSFilter(second);
            Results_1N r = new Results_1N();
            // A score of zero or below means no match: an empty result whose getStatus is false.
            if (score <= 0) return r;
            r.addScore("" + score);
            // The segment comes from gd after the match, so the next match overwrites it.
            r.addX("" + gd.xSegStart);
            r.addY("" + gd.ySegStart);
            r.addW("" + gd.xSegLength);
            r.addH("" + gd.ySegLength);
            r.addR("" + gd.segAngle);
            return r;
        }

        // as PolyApplet63KernelSeg: whether an input of a active neurons can meet the stored vectors
        public bool minRequirement(int a)
        {
            // Blurring widens the count upward. For example, a = 100 with blurring 10 gives 110,
            // which is compared against minimumPixels.
            return (int)(a * (1.0 + gd.blurring / 100.0)) >= gd.minimumPixels;
        }

        public bool maxRequirement(int a)
        {
            // Blurring narrows the count downward. For example, a = 100 with blurring 10 gives 90,
            // which is compared against maximumPixels plus the sensitivity's weight gap.
            return (int)(a * (1.0 - gd.blurring / 100.0)) <= gd.maximumPixels + gd.weightGap(gd.sensitivity, gd.neuralH * gd.neuralW);
        }

        public bool setSignatureFilter2(NNSignatureGenerator80 sig80_2) { return setNNSignatureFilter(sig80_2); }
        public bool setUnsupervisedFilter2(UnsupervisedFilter uf80_2) { return setNNUSFilter(uf80_2); }

        public bool setBioFilter2(BioFilter bf80_2)
        {
            setNNBioFilter(bf80_2);
            // The filter goes to the engine even when it is null. The return only reports whether
            // it was non-null.
            return bf80_2 != null;
        }

        public bool setNeuralFilter2(NeuralFilter nf80_2)
        {
            setNNNeuralFilter(nf80_2);
            return nf80_2 != null;
        }
    }
}
