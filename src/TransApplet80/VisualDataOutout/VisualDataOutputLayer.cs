/*
 * Runs the analysis on a stored Results_1N using the shared Results_MaxMin and Results_Clustering
 * objects inherited from VisualDataOutputLayerData. process finds the key1 range, clusters the
 * matches over that range and fills the per-cluster min/max lists. It copies the range into its
 * own fields so the facade can read them. getRidOffMiddleScores instead rewrites results_1N to
 * hold only two matches, the ones with the highest and lowest key1. setInput must be called first;
 * it only stores the reference.
 */
using System;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    class VisualDataOutputLayer : VisualDataOutputLayerLow
    {
        internal int numberOfClusters = -1;

        internal int maxKey1 = 0;
        internal int minKey1 = 0;

        internal Results_1N results_1N = null;
        internal Results_1N tempSort = null;


        public VisualDataOutputLayer(Helper80 h80a)
            : base(h80a)
        {

        }

        /// <summary>
        /// Stores the reference and reports whether it is non-null; a null input is still stored
        /// and makes process fail inside getMaxMin.
        /// </summary>
        public bool setInput(Results_1N r)
        {
            results_1N = r;
            return (results_1N != null);
        }

        internal bool process()
        {
            // A failed range search sets the count to 0, not -1, and stops before clustering, so
            // the cluster lists keep their previous contents.
            if (!results_MaxMin.getMaxMin(results_1N, h80))
            {
                numberOfClusters = 0;
                return false;
            }
               
            maxKey1 = results_MaxMin.maxKey1;
            minKey1 = results_MaxMin.minKey1;
            if (canPrint)
            {
                h80.appendLine("MaxMin End: min = " + minKey1 + "\tmax = " + maxKey1 + "\n");
            }

            tempSort = null;
            tempSort = results_1N;

            // Passes this layer's print flag on so the clustering stages print with it; the
            // initial-array print has its own flag, which is left as is.
            results_Clustering.canPrint = canPrint;
            numberOfClusters = results_Clustering.getNumberOfClusters(maxKey1, minKey1, tempSort, h80);
            if (canPrint)
                h80.appendLine("Num Of Cluster = " + numberOfClusters);

            // Runs even when the count is -1, in which case it only clears the lists; it reads the
            // arrays that getNumberOfClusters has just filled.
            results_Clustering.getClusterList(numberOfClusters, results_Clustering.element, results_Clustering.elementClustering, minKey1, h80);
            if (canPrint)
                results_Clustering.printList_Min_Max(h80);

            // True for 0 or more clusters; -1 from the clustering stage means failure.
            return numberOfClusters >= 0;
        }

        /// <summary>
        /// Replaces results_1N with a new Results_1N holding two entries: first the match with the
        /// highest key1, then the one with the lowest. The original list stays in tempSort. Every
        /// step logs to h80 regardless of canPrint.
        /// </summary>
        internal bool getRidOffMiddleScores()
        {
            try
            {
                results_MaxMin.getMaxMin(results_1N, h80);

                maxKey1 = results_MaxMin.maxKey1;
                minKey1 = results_MaxMin.minKey1;
                h80.appendLine("MaxMin End: min = " + minKey1 + "\tmax = " + maxKey1 + "\n");


                tempSort = null;
                tempSort = results_1N;

                results_1N = null;
                results_1N = new Results_1N();

                int i = 0;
                int maxIndex = 0;
                int minIndex = 0;
                // Keep the first
                string score = tempSort.getScore(0);
                // Both candidate sets start as copies of match 0, so with a single match both
                // output entries come from it.
                string x = tempSort.getX(0);
                string y = tempSort.getY(0);
                string w = tempSort.getW(0);
                string h = tempSort.getH(0);
                string imageID = tempSort.getImageID(0);
                string imagePath = tempSort.getImagePath(0);
                string imageName = tempSort.getImageName(0);
                string key0 = tempSort.getKey0(0);
                maxKey1 = int.Parse(tempSort.getKey1(0));
                string score2 = tempSort.getScore(0);
                string x2 = tempSort.getX(0);
                string y2 = tempSort.getY(0);
                string w2 = tempSort.getW(0);
                string h2 = tempSort.getH(0);
                string imageID2 = tempSort.getImageID(0);
                string imagePath2 = tempSort.getImagePath(0);
                string imageName2 = tempSort.getImageName(0);
                string key02 = tempSort.getKey0(0);
                minKey1 = int.Parse(tempSort.getKey1(0));
                h80.appendLine("" + maxKey1);

                // Strict comparisons keep the first match seen for a tied key1. maxIndex and
                // minIndex track the winners so that fields not copied in the loop can be read
                // from tempSort afterwards. Example: key1 values 7, 9, 3, 9 give maxIndex 1 and
                // minIndex 2.
                for (i = 1; i < tempSort.getNumberOfMatches(); i++)
                {
                    int tempKey1 = int.Parse(tempSort.getKey1(i));
                    h80.appendLine("" + tempKey1);

                    if (maxKey1 < tempKey1)
                    {
                        score = tempSort.getScore(i);
                        x = tempSort.getX(i);
                        y = tempSort.getY(i);
                        w = tempSort.getW(i);
                        h = tempSort.getH(i);
                        imageID = tempSort.getImageID(i);
                        imagePath = tempSort.getImagePath(i);
                        imageName = tempSort.getImageName(i);
                        key0 = tempSort.getKey0(i);
                        maxKey1 = tempKey1;
                        maxIndex = i;
                    }

                    if (minKey1 > tempKey1)
                    {
                        score2 = tempSort.getScore(i);
                        x2 = tempSort.getX(i);
                        y2 = tempSort.getY(i);
                        w2 = tempSort.getW(i);
                        h2 = tempSort.getH(i);
                        imageID2 = tempSort.getImageID(i);
                        imagePath2 = tempSort.getImagePath(i);
                        imageName2 = tempSort.getImageName(i);
                        key02 = tempSort.getKey0(i);
                        minKey1 = int.Parse(tempSort.getKey1(i));
                        minIndex = i;
                    }
                }

                // The max entry is appended first, so index 0 of the new list is the highest key1
                // and index 1 the lowest.
                int ijk = maxIndex;
                results_1N.addScore(score);
                results_1N.addX(x);
                results_1N.addY(y);
                results_1N.addW(w);
                results_1N.addH(h);
                results_1N.addImageID(imageID);
                results_1N.addImagePath(imagePath);
                results_1N.addImageName(imageName);
                results_1N.addR(tempSort.getR(ijk));
                results_1N.addKey0(key0);
                results_1N.addKey1("" + maxKey1);
                results_1N.addKey2(tempSort.getKey2(ijk));
                results_1N.addKey3(tempSort.getKey3(ijk));
                results_1N.addKey4(tempSort.getKey4(ijk));
                results_1N.addKey5(tempSort.getKey5(ijk));
                results_1N.addKey6(tempSort.getKey6(ijk));
                results_1N.addKey7(tempSort.getKey7(ijk));
                results_1N.addKey8(tempSort.getKey8(ijk));
                results_1N.addKey9(tempSort.getKey9(ijk));

                ijk = minIndex;
                results_1N.addScore(score2);
                results_1N.addX(x2);
                results_1N.addY(y2);
                results_1N.addW(w2);
                results_1N.addH(h2);
                results_1N.addImageID(imageID2);
                results_1N.addImagePath(imagePath2);
                results_1N.addImageName(imageName2);
                results_1N.addR(tempSort.getR(ijk));
                results_1N.addKey0(key02);
                results_1N.addKey1("" + minKey1);
                results_1N.addKey2(tempSort.getKey2(ijk));
                results_1N.addKey3(tempSort.getKey3(ijk));
                results_1N.addKey4(tempSort.getKey4(ijk));
                results_1N.addKey5(tempSort.getKey5(ijk));
                results_1N.addKey6(tempSort.getKey6(ijk));
                results_1N.addKey7(tempSort.getKey7(ijk));
                results_1N.addKey8(tempSort.getKey8(ijk));
                results_1N.addKey9(tempSort.getKey9(ijk));
            }
            catch (System.Exception e) { h80.appendText(e.ToString() + "\n"); return false; }
            return true;
        }
    }
}
