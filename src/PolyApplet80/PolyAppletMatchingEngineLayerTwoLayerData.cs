/*
 * Holds the state shared by the two-layer matching classes: three filter switches, the owning
 * engine `a`, the helpers `wt` and `sw` built from it, and a print switch; text output is
 * forwarded through `a.h80`.
 */
using System;
using Engine_Help;

namespace Peldador.PolyApplet80
{
    class PolyAppletMatchingEngineLayerTwoLayerData
    {
        internal bool useNNBioFilter;
        /// <summary>
        /// Defaults to true, so the derived layer's `match11` returns its signature score unless
        /// this is cleared.
        /// </summary>
        internal bool useNNUSFilter=true;
        internal bool useNNNeuralFilter;

        internal PolyAppletMatchingEngineTwoLayer80 a;
        internal WeightClassTwolayer wt;

        internal SignatureWeightTwoLayer sw;

        internal bool canPrint;

        public PolyAppletMatchingEngineLayerTwoLayerData(PolyAppletMatchingEngineTwoLayer80 a1)
        {
            a = a1;
            wt = new WeightClassTwolayer();
            sw = new SignatureWeightTwoLayer(a.h80);
        }

        internal void appendText(String s)
        {
            a.h80.appendText(s);
        }
    }
}
