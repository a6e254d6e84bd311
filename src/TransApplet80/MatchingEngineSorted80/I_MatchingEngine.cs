/*
 * Declares the matching engine contract: integer tuning settings as get and set pairs, setters
 * that load a sorted library, a query signature and two kinds of training data, and searches that
 * each return a Results_1N, either for two given signatures or with a percent argument.
 */
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
    public interface I_MatchingEngine
    {
        int getLowCut();
        void setLowCut(int x);
        int getHighCut();
        void setHighCut(int x);
        void setNeuralOutputType(int x);
        int getNeuralOutputType();
        void setThreshold(int x);
        int getThreshold();
        void setSensitivity(int x);
        int getSensitivity();
        void setBlurring(int x);
        int getBlurring();
        void setUseRelativeScore(int x);
        int getUseRelativeScore();
        bool setLibrarySorted(ImageLibrary80.ImageLibrary lib); // SORTED signature only
        bool setSignature(ImageSignature80.ImageSignature80 sig);
        bool setNFTraining(MatchingEngineTraining80.MatchingEngineTraining80 a);
        bool setBFTraining(MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bf63);
        /// <summary>
        /// Takes both signatures as arguments, while the other searches take at most one.
        /// </summary>
        Results_1N findMatch11(ImageSignature80.ImageSignature80 sig1, ImageSignature80.ImageSignature80 sig2);
        Results_1N findMatch();
        /// <summary>
        /// In MatchingEngine, the 1, 5 and 10 percent methods below call this with that fixed
        /// percent.
        /// </summary>
        Results_1N findMatch(ImageSignature80.ImageSignature80 sig, int percent);
        Results_1N findMatch1Percent(ImageSignature80.ImageSignature80 sig);
        Results_1N findMatch5Percent(ImageSignature80.ImageSignature80 sig);
        Results_1N findMatch10Percent(ImageSignature80.ImageSignature80 sig);
    }
}
