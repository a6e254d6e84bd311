/*
 * Runs a 1:1 match of two signatures after giving the engine a BioFilter training and a
 * NeuralFilter training. When at least one match comes back, it can write the pair's names and
 * first score to the display. Without a NeuralFilter training, the BioFilter's scaled radii and
 * relative radii become one-point NeuralFilter tables. FilterSettings passes threshold,
 * sensitivity, blurring and the relative-score switch to the engine of its FilterMatch.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    // The 1:1 match of the filters: the matching engine with a BioFilter training and a
    // NeuralFilter training, or with the BioFilter's scaled radii as the NeuralFilter's bounds
    internal class FilterMatch
    {
        internal MatchingEngine engine;
        internal MatchingEngineTraining80.MatchingEngineTraining80 nf;
        internal int showFile;
        internal int showScore;

        internal FilterMatch(RichTextBox display)
        {
            engine = new MatchingEngine(display);
            nf = new MatchingEngineTraining80.MatchingEngineTraining80(display);
        }

        internal Results_1N match11(MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bf, ImageSignature80 a, ImageSignature80 b)
        {
            // setScale comes first so the data read next is the scaled one.
            bf.setScale();
            MatchEngineTrainingBFObjectData r = bf.getAbmbilsw_Scaled();
            // Each table holds one point per attribute at level 0, so getYMax returns that radius
            // whatever the level asked for.
            nf.setTables(new DataStructureNF(r.radius), new DataStructureNF(r.relativeRadius));
            return match11(bf, nf, a, b);
        }

        internal Results_1N match11(MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bf, MatchingEngineTraining80.MatchingEngineTraining80 nf1, ImageSignature80 a, ImageSignature80 b)
        {
            // Both trainings are set on every call; the engine keeps whichever were set last.
            engine.setBFTraining(bf);
            engine.setNFTraining(nf1);
            Results_1N r = engine.findMatch11(a, b);
            if (r != null && r.getNumberOfMatches() > 0)
            {
                // Any nonzero switch turns output on; the folder and name are joined as they
                // stand.
                if (showFile != 0)
                    engine.appendText(a.getImagePath() + a.getImageName() + " ~ " + b.getImagePath() + b.getImageName() + "\n");
                if (showScore != 0)
                    engine.appendText("Score: " + r.getScore(0) + "\n");
            }
            return r;
        }
    }

    // The settings of a filter's 1:1 match (UnsupervisedFilter, NeuralFilter)
    public class FilterSettings
    {
        internal FilterMatch m;

        public void setThreshold(int x) { m.engine.setThreshold(x); }
        public int getThreshold() { return m.engine.getThreshold(); }
        public void setSensitivity(int x) { m.engine.setSensitivity(x); }
        public int getSensitivity() { return m.engine.getSensitivity(); }
        public void setBlurring(int x) { m.engine.setBlurring(x); }
        public int getBlurring() { return m.engine.getBlurring(); }
        public void setUseRelativeScore(int x) { m.engine.setUseRelativeScore(x); }
        public int getUseRelativeScore() { return m.engine.getUseRelativeScore(); }
    }
}
