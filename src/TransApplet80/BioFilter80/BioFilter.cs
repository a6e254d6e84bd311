using System.Windows.Forms;
using Peldador.TransApplet80.MatchingEngineSorted80;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.BioFilter80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    // The BioFilter: its training (MatchingEngineTrainingBF80), and a 1:1 match with
    // the scaled radii as the only bounds
    public class BioFilter : MatchingEngineTrainingBF80.MatchingEngineTrainingBF80
    {
        /// <summary>
        /// Engine for the 1:1 match. The threshold, sensitivity, blurring and relative-score
        /// settings below all forward to m.engine, so they belong to this instance alone.
        /// </summary>
        private FilterMatch m;

        public BioFilter(RichTextBox display)
            : base(display)
        {
            m = new FilterMatch(display);
        }

        public BioFilter(RichTextBox display, string dataFolder)
            : base(display, dataFolder)
        {
            m = new FilterMatch(display);
        }

        public Results_1N findMatch11(ImageSignature80 sig1, ImageSignature80 sig2)
        {
            // An untrained filter is reported in the display and gets a newly built Results_1N
            // back instead of an exception, so callers receive a result object either way.
            if (!isTrained())
            {
                appendText("BioFilter is not trained!\n");
                return new Results_1N();
            }
            // Passing this makes the match run against this filter's own training.
            return m.match11(this, sig1, sig2);
        }

        public void setBioFilterShowFile(int x) { m.showFile = x; }
        public int getBioFilterShowFile() { return m.showFile; }
        public void setBioFilterShowScore(int x) { m.showScore = x; }
        public int getBioFilterShowScore() { return m.showScore; }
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
