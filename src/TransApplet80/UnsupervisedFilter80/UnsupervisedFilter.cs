/*
 * Turns a fault scale into bounds on a training object built on the fly, so FilterMatch can
 * compare two signatures without any training file. Each findMatch11 call rewrites the shared
 * bounds object, taking M from sig1, and then matches through m.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.MatchingEngineSorted80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.UnsupervisedFilter80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    // The filter without training: two signatures match when each compared attribute
    // differs by at most the fault scale (in attribute units), but for the blurring
    public class UnsupervisedFilter : FilterSettings
    {
        private int faultScale = 20;
        private MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bounds = new MatchingEngineTrainingBF80.MatchingEngineTrainingBF80(null);

        public UnsupervisedFilter(RichTextBox display)
        {
            m = new FilterMatch(display);
        }

        public Results_1N findMatch11(ImageSignature80 sig1, ImageSignature80 sig2)
        {
            // M comes from sig1 only; every attribute gets the same radius, the fault scale, and
            // type 0 from the zero-filled array.
            int M = sig1.getNumberOfAttributes();
            int[] radius = new int[M], relativeRadius = new int[M];
            for (int k = 0; k < M; k++)
            {
                radius[k] = faultScale;
                relativeRadius[k] = 200;
            }
            bounds.setParameterM(M);
            bounds.setParameterRadius(radius);
            bounds.setParameterRelativeRadius(relativeRadius);
            bounds.setParameterType(new int[M]);
            bounds.setBioFilterFaultScale(0);
            // The bounds get fault scale 0 and are marked trained before m.match11 reads them.
            bounds.setIsTrained(true);
            return m.match11(bounds, sig1, sig2);
        }

        /// <summary>
        /// A negative fault scale is stored as 0.
        /// </summary>
        public void setUnsupervisedFilterFaultScale(int x) { faultScale = x < 0 ? 0 : x; }
        public int getUnsupervisedFilterFaultScale() { return faultScale; }
        public void setUnsupervisedFilterShowFile(int x) { m.showFile = x; }
        public int getUnsupervisedFilterShowFile() { return m.showFile; }
        public void setUnsupervisedFilterShowScore(int x) { m.showScore = x; }
        public int getUnsupervisedFilterShowScore() { return m.showScore; }
    }
}
