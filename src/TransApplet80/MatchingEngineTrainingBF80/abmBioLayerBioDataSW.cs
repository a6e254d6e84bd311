/*
 * Holds per-attribute trained radii, relative radii and comparison types, plus their count M.
 */
namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    public class abmBioLayerBioDataSW
    {
        public int[] radius;
        public int[] relativeRadius;
        public int[] type;
        public int M;
    }
}
