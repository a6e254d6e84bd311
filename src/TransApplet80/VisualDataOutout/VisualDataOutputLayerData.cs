/*
 * Holds state shared by the layer classes: the Helper80 used for logging, the print flag, and one
 * Results_MaxMin and one Results_Clustering that every process run reuses.
 */
namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    class VisualDataOutputLayerData
    {
        // general
        internal Helper80 h80 = null;

        /*
         * Visual Data Output Options
         */
        internal bool canPrint = false;

        /*
         * Visual Data Output Vriables
         */
        internal Results_MaxMin results_MaxMin = new Results_MaxMin();
        internal Results_Clustering results_Clustering = new Results_Clustering();

        public VisualDataOutputLayerData(Helper80 h80a)
        {
            h80 = h80a;
        }
    }
}
