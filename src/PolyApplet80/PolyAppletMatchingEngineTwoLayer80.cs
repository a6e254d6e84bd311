/*
 * Exposes a two-layer matching engine to callers as one object, forwarding match11 calls and
 * filter configuration to a PolyAppletMatchingEngineTwoLayerLayer created in the constructor. The
 * signature generator and the three second-layer filters (unsupervised, bio and neural) are stored
 * on the layer's sw member. The per-filter enable flags live on the layer itself. Parameter
 * getters and setters for each filter reach through sw to the filter object installed at the time
 * of the call, so that filter must be installed before its parameters are read or written. The
 * interface lists the match11 overload without a match code and the per-filter settings, but not
 * the enable flags or the signature generator setter.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.PolyAppletBus80;
namespace Peldador.PolyApplet80
{
    /// <summary>
    /// Contract the engine class implements. Callers holding only this interface can run the
    /// two-argument match11 and configure the three filters and their parameters. They must use the
    /// class itself for the mCode overload, the enable flags and setNNSignatureFilter.
    /// </summary>
    internal interface I_PolyAppletMatchingEngineTwolayer80
    {
        long match11(int ones, char[] possibility);


        bool setNNUSFilter(UnsupervisedFilter nnusFilter1);
        UnsupervisedFilter getNNUSFilter();
        void setNNUSFilterFaultScale(int x);
        int getNNUSFilterFaultScale();
        void setNNUSFilterThreshold(int x);
        int getNNUSFilterThreshold();
        void setNNUSFilterSensitivity(int x);
        int getNNUSFilterSensitivity();
        void setNNUSFilterBlurring(int x);
        int getNNUSFilterBlurring();
        void setNNUSFilterUseRelativeScore(int x);
        int getNNUSFilterUseRelativeScore();
        void setNNUSFilterShowFile(int x);
        int getNNUSFilterShowFile();
        void setNNUSFilterShowScore(int x);
        int getNNUSFilterShowScore();

        int getNNUSFilterLowCut();
        void setNNUSFilterLowCut(int x);
        int getNNUSFilterHighCut();
        void setNNUSFilterHighCut(int x);

        void setNNBioFilter(BioFilter NNBioFilter1);
        BioFilter getNNBioFilter();
        void setNNBioFilterFaultScale(int x);
        int getNNBioFilterFaultScale();
        void setNNBioFilterThreshold(int x);
        int getNNBioFilterThreshold();
        void setNNBioFilterSensitivity(int x);
        int getNNBioFilterSensitivity();
        void setNNBioFilterBlurring(int x);
        int getNNBioFilterBlurring();
        void setNNBioFilterUseRelativeScore(int x);
        int getNNBioFilterUseRelativeScore();
        void setNNBioFilterShowFile(int x);
        int getNNBioFilterShowFile();
        void setNNBioFilterShowScore(int x);
        int getNNBioFilterShowScore();
        int getNNBioFilterLowCut();
        void setNNBioFilterLowCut(int x);
        int getNNBioFilterHighCut();
        void setNNBioFilterHighCut(int x);

        void setNNNeuralFilter(NeuralFilter NNNeuralFilter1);
        NeuralFilter getNNNeuralFilter();
        void setNNNeuralFilterFaultScale(int x);
        int getNNNeuralFilterFaultScale();
        void setNNNeuralFilterThreshold(int x);
        int getNNNeuralFilterThreshold();
        void setNNNeuralFilterSensitivity(int x);
        int getNNNeuralFilterSensitivity();
        void setNNNeuralFilterBlurring(int x);
        int getNNNeuralFilterBlurring();
        void setNNNeuralFilterUseRelativeScore(int x);
        int getNNNeuralFilterUseRelativeScore();
        void setNNNeuralFilterShowFile(int x);
        int getNNNeuralFilterShowFile();
        void setNNNeuralFilterShowScore(int x);
        int getNNNeuralFilterShowScore();
        int getNNNeuralFilterLowCut();
        void setNNNeuralFilterLowCut(int x);
        int getNNNeuralFilterHighCut();
        void setNNNeuralFilterHighCut(int x);
    }
    public class PolyAppletMatchingEngineTwoLayer80 : I_PolyAppletMatchingEngineTwolayer80
    {
        /// <summary>
        /// Helper and shared data handed in by the constructor. They are internal, so other types
        /// in this assembly can read them through the engine.
        /// </summary>
        internal Helper80 h80;
        internal GlobalData gd;
        /// <summary>
        /// Holds the matching state. match11 and the filter accessors read or write it or its sw
        /// member.
        /// </summary>
        PolyAppletMatchingEngineTwoLayerLayer pmeLayer;

        public PolyAppletMatchingEngineTwoLayer80(Helper80 h80a, GlobalData gda)
        {
            this.h80 = h80a;
            this.gd = gda;
            // h80 and gd are assigned first, so both are already set when the layer is constructed
            // with a reference to this engine.
            pmeLayer = new PolyAppletMatchingEngineTwoLayerLayer( this );
        }
        /// <summary>
        /// Passes ones and the character vector unchanged to the layer and returns its long result
        /// as is. Which filter is used is left to the layer's two-argument overload, since no match
        /// code is passed.
        /// </summary>
        public long match11(int ones, char[] possibility)
        {
            return pmeLayer.match11( ones, possibility);
        }
        /// <summary>
        /// Same as the overload above, but mCode is also passed through unchanged; what each code
        /// selects is decided by the layer.
        /// </summary>
        public long match11(int ones, char[] possibility, int mCode)
        {
            return pmeLayer.match11( ones, possibility, mCode);
        }

        /// <summary>
        /// Installs the generator that turns character vectors into signatures. Passing null clears
        /// it and returns false; any other value returns true. The check reads the field after the
        /// assignment, so the result reflects what is now stored.
        /// </summary>
        public bool setNNSignatureFilter(NNSignatureGenerator80 sig80_2)
        {
            pmeLayer.sw.sigGen = sig80_2;
            if (pmeLayer.sw.sigGen == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as setNNSignatureFilter, for the unsupervised filter: null is stored and
        /// reported as false. The NNUSFilter parameter accessors below dereference this object, so
        /// they throw NullReferenceException while it is null.
        /// </summary>
        public bool setNNUSFilter(UnsupervisedFilter nnusFilter1)
        {
            pmeLayer.sw.nnusFilter = nnusFilter1;
            if (pmeLayer.sw.nnusFilter == null)
            {
                return false;
            }
            return true;

        }
        public UnsupervisedFilter getNNUSFilter()
        {
            return pmeLayer.sw.nnusFilter;
        }
        /// <summary>
        /// Only stores the flag on the layer. It does not check that an unsupervised filter is
        /// installed and does not touch the filter object itself.
        /// </summary>
        public void setUseNNUSFilter(bool b)
        {
            pmeLayer.useNNUSFilter = b;
        }
        public bool getUseNNUSFilter()
        {
            return pmeLayer.useNNUSFilter;
        }
        /// <summary>
        /// Each parameter accessor from here through the ShowScore pair forwards x, or the result,
        /// unchanged to the installed unsupervised filter. This engine stores no copy, so after
        /// setNNUSFilter installs a different object these getters report that object's values.
        /// </summary>
        public void setNNUSFilterFaultScale(int x)
        {
            pmeLayer.sw.nnusFilter.setUnsupervisedFilterFaultScale(x);
        }
        public int getNNUSFilterFaultScale()
        {
            return pmeLayer.sw.nnusFilter.getUnsupervisedFilterFaultScale();
        }
        public void setNNUSFilterThreshold(int x)
        {
            pmeLayer.sw.nnusFilter.setThreshold(x);
        }
        public int getNNUSFilterThreshold()
        {
            return pmeLayer.sw.nnusFilter.getThreshold();
        }
        public void setNNUSFilterSensitivity(int x)
        {
            pmeLayer.sw.nnusFilter.setSensitivity(x);
        }
        public int getNNUSFilterSensitivity()
        {
            return pmeLayer.sw.nnusFilter.getSensitivity();
        }
        public void setNNUSFilterBlurring(int x)
        {
            pmeLayer.sw.nnusFilter.setBlurring(x);
        }
        public int getNNUSFilterBlurring()
        {
            return pmeLayer.sw.nnusFilter.getBlurring();
        }
        public void setNNUSFilterUseRelativeScore(int x)
        {
            pmeLayer.sw.nnusFilter.setUseRelativeScore(x);
        }
        public int getNNUSFilterUseRelativeScore()
        {
            return pmeLayer.sw.nnusFilter.getUseRelativeScore();
        }
        public void setNNUSFilterShowFile(int x)
        {
            pmeLayer.sw.nnusFilter.setUnsupervisedFilterShowFile(x);
        }
        public int getNNUSFilterShowFile()
        {
            return pmeLayer.sw.nnusFilter.getUnsupervisedFilterShowFile();
        }
        public void setNNUSFilterShowScore(int x)
        {
            pmeLayer.sw.nnusFilter.setUnsupervisedFilterShowScore(x);
        }
        public int getNNUSFilterShowScore()
        {
            return pmeLayer.sw.nnusFilter.getUnsupervisedFilterShowScore();
        }

        public void setNNUSFilterLowCut(int x)
        {
        }
        public int getNNUSFilterLowCut()
        {
            return 0;
        }
        public void setNNUSFilterHighCut(int x)
        {
        }
        public int getNNUSFilterHighCut()
        {
            return 0;
        }

        /// <summary>
        /// Unlike setNNUSFilter, this returns nothing and accepts null without signalling it. The
        /// bio parameter accessors that follow throw NullReferenceException until a non-null
        /// BioFilter is stored.
        /// </summary>
        public void setNNBioFilter(BioFilter nnbioFilter1)
        {
            pmeLayer.sw.nnbioFilter = nnbioFilter1;
        }
        public BioFilter getNNBioFilter()
        {
            return pmeLayer.sw.nnbioFilter;
        }
        /// <summary>
        /// Flag kept on the layer only; setting it does not depend on whether a bio filter is
        /// installed.
        /// </summary>
        public void setUseNNBioFilter(bool b)
        {
            pmeLayer.useNNBioFilter = b;
        }
        public bool getUseNNBioFilter()
        {
            return pmeLayer.useNNBioFilter;
        }
        /// <summary>
        /// Bio parameter accessors forward straight to the BioFilter held in sw, with no value kept
        /// here. A later setNNBioFilter call makes them address the new object.
        /// </summary>
        public void setNNBioFilterFaultScale(int x)
        {
            pmeLayer.sw.nnbioFilter.setBioFilterFaultScale(x);
        }
        public int getNNBioFilterFaultScale()
        {
            return pmeLayer.sw.nnbioFilter.getBioFilterFaultScale();
        }
        public void setNNBioFilterThreshold(int x)
        {
            pmeLayer.sw.nnbioFilter.setThreshold(x);
        }
        public int getNNBioFilterThreshold()
        {
            return pmeLayer.sw.nnbioFilter.getThreshold();
        }
        public void setNNBioFilterSensitivity(int x)
        {
            pmeLayer.sw.nnbioFilter.setSensitivity(x);
        }
        public int getNNBioFilterSensitivity()
        {
            return pmeLayer.sw.nnbioFilter.getSensitivity();
        }
        public void setNNBioFilterBlurring(int x)
        {
            pmeLayer.sw.nnbioFilter.setBlurring(x);
        }
        public int getNNBioFilterBlurring()
        {
            return pmeLayer.sw.nnbioFilter.getBlurring();
        }
        public void setNNBioFilterUseRelativeScore(int x)
        {
            pmeLayer.sw.nnbioFilter.setUseRelativeScore(x);
        }
        public int getNNBioFilterUseRelativeScore()
        {
            return pmeLayer.sw.nnbioFilter.getUseRelativeScore();
        }
        public void setNNBioFilterShowFile(int x)
        {
            pmeLayer.sw.nnbioFilter.setBioFilterShowFile(x);
        }
        public int getNNBioFilterShowFile()
        {
            return pmeLayer.sw.nnbioFilter.getBioFilterShowFile();
        }
        public void setNNBioFilterShowScore(int x)
        {
            pmeLayer.sw.nnbioFilter.setBioFilterShowScore(x);
        }
        public int getNNBioFilterShowScore()
        {
            return pmeLayer.sw.nnbioFilter.getBioFilterShowScore();
        }

        public void setNNBioFilterLowCut(int x)
        {
        }
        public int getNNBioFilterLowCut()
        {
            return 0;
        }
        public void setNNBioFilterHighCut(int x)
        {
        }
        public int getNNBioFilterHighCut()
        {
            return 0;
        }

        /// <summary>
        /// Same as setNNBioFilter, for the neural filter: there is no return value and null is
        /// accepted. The neural parameter accessors below need a non-null filter.
        /// </summary>
        public void setNNNeuralFilter(NeuralFilter nnneuralFilter1)
        {
            pmeLayer.sw.nnneuralFilter = nnneuralFilter1;
        }
        public NeuralFilter getNNNeuralFilter()
        {
            return pmeLayer.sw.nnneuralFilter;
        }
        /// <summary>
        /// Enable flag stored on the layer; setting it true does not install a neural filter.
        /// </summary>
        public void setUseNNNeuralFilter(bool b)
        {
            pmeLayer.useNNNeuralFilter = b;
        }
        public bool getUseNNNeuralFilter()
        {
            return pmeLayer.useNNNeuralFilter;
        }
        /// <summary>
        /// Neural parameter accessors forward to whichever NeuralFilter sw holds at the time of the
        /// call, keeping nothing in this engine.
        /// </summary>
        public void setNNNeuralFilterFaultScale(int x)
        {
            pmeLayer.sw.nnneuralFilter.setNeuralFilterFaultScale(x);
        }
        public int getNNNeuralFilterFaultScale()
        {
            return pmeLayer.sw.nnneuralFilter.getNeuralFilterFaultScale();
        }
        public void setNNNeuralFilterThreshold(int x)
        {
            pmeLayer.sw.nnneuralFilter.setThreshold(x);
        }
        public int getNNNeuralFilterThreshold()
        {
            return pmeLayer.sw.nnneuralFilter.getThreshold();
        }
        public void setNNNeuralFilterSensitivity(int x)
        {
            pmeLayer.sw.nnneuralFilter.setSensitivity(x);
        }
        public int getNNNeuralFilterSensitivity()
        {
            return pmeLayer.sw.nnneuralFilter.getSensitivity();
        }
        public void setNNNeuralFilterBlurring(int x)
        {
            pmeLayer.sw.nnneuralFilter.setBlurring(x);
        }
        public int getNNNeuralFilterBlurring()
        {
            return pmeLayer.sw.nnneuralFilter.getBlurring();
        }
        public void setNNNeuralFilterUseRelativeScore(int x)
        {
            pmeLayer.sw.nnneuralFilter.setUseRelativeScore(x);
        }
        public int getNNNeuralFilterUseRelativeScore()
        {
            return pmeLayer.sw.nnneuralFilter.getUseRelativeScore();
        }
        public void setNNNeuralFilterShowFile(int x)
        {
            pmeLayer.sw.nnneuralFilter.setNeuralFilterShowFile(x);
        }
        public int getNNNeuralFilterShowFile()
        {
            return pmeLayer.sw.nnneuralFilter.getNeuralFilterShowFile();
        }
        public void setNNNeuralFilterShowScore(int x)
        {
            pmeLayer.sw.nnneuralFilter.setNeuralFilterShowScore(x);
        }
        public int getNNNeuralFilterShowScore()
        {
            return pmeLayer.sw.nnneuralFilter.getNeuralFilterShowScore();
        }

        public void setNNNeuralFilterLowCut(int x)
        {
        }
        public int getNNNeuralFilterLowCut()
        {
            return 0;
        }
        public void setNNNeuralFilterHighCut(int x)
        {
        }
        public int getNNNeuralFilterHighCut()
        {
            return 0;
        }
    }
}
