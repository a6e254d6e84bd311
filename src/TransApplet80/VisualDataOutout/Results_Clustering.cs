/*
 * Groups match results by their numeric key1 into clusters separated by long runs of unused key1
 * values. getNumberOfClusters first lays the matches onto arrays indexed by key1 minus minKey1. It
 * then gives each position a group number and returns the highest one. getClusterList then reads
 * those arrays to record each group's first and last used key1. The arrays and the two output
 * lists are fields kept between calls, so each run replaces the previous run's results.
 */
using System;
using System.Collections.Generic;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    class Results_Clustering
    {
        /// <summary>
        /// Number of consecutive empty positions that closes a cluster; fill_Cluster_Array shows
        /// where the split falls.
        /// </summary>
        int clusteringThreshold = 24;

        // Let's NOT print, since we need to view it on image anyway
        internal bool canPrint = false;
        internal bool canPrint_InitialArray = false;

        // Output
        internal List<int> clusterList_Min = new List<int>();
        internal List<int> clusterList_Max = new List<int>();

        // Variable
        internal int[] element = null;          // the array for the elements 0 or 1
        /// <summary>
        /// All four arrays share one index, key1 minus minKey1, and fill_Initial_Array allocates
        /// them anew on each run.
        /// </summary>
        internal int[] elementWeight = null;          // the array for the weight 0 - 100
        internal int[] elementClustering = null;// the array for clusters 1, 2, 3 ...
        internal string[] elementReelNumber = null;// the array for reel number

        // function
        internal int getNumberOfClusters(int maxKey1, int minKey1, Results_1N tempSort, Helper80 h80)
        {
            // Returns -1 if any stage fails or throws; the exception text goes to h80.
            try
            {
                /*
                 * Stage 1
                 */
                if (!fill_Initial_Array(maxKey1, minKey1, tempSort, h80))
                    return -1;
                if (canPrint_InitialArray)
                {
                    if (!printInitialArray(h80))
                        return -1;
                }

                /*
                 * Stage 2
                 */
                if (!fill_Cluster_Array(maxKey1, minKey1, tempSort, h80))
                    return -1;
                if (canPrint)
                {
                    if (!print_Cluster_Array(h80))
                        return -1;
                }
                // Group numbers only grow along the array, so the last position carries the
                // highest one, which is taken as the cluster count.
                return (elementClustering[elementClustering.Length - 1]);
            }
            catch (Exception e) { h80.appendText(e.ToString() + "\n"); }
            return -1;
        }

        internal bool fill_Initial_Array(int maxKey1, int minKey1, Results_1N tempSort, Helper80 h80)
        {
            try
            {
                int i;

                // Example: minKey1 10 and maxKey1 50 give 41 slots, one per key1 value from 10 to
                // 50.
                int tempLength = maxKey1 - minKey1 + 1;
                if (canPrint)
                    h80.appendLine(tempLength + "\t" + maxKey1 + "\t" + minKey1 + "");
                element = new int[tempLength];
                elementWeight = new int[tempLength];
                elementReelNumber = new string[tempLength];
                elementClustering = new int[tempLength];

                // Each match marks its slot with 1 and stores its parsed score and its key0. A
                // second match with the same key1 overwrites the first one's weight and key0. A
                // key1 outside minKey1..maxKey1, or a key1 or score that is not an integer,
                // throws, and the method returns false.
                for (i = 0; i < tempSort.getNumberOfMatches(); i++)
                {
                    int key1 = int.Parse(tempSort.getKey1(i));
                    element[key1 - minKey1] = 1;
                    elementWeight[key1 - minKey1] = int.Parse(tempSort.getScore(i));
                    elementReelNumber[key1 - minKey1] = tempSort.getKey0(i);
                }
            }
            catch (Exception e) { h80.appendText(e.ToString() + "\n"); return false; }
            return true;
        }

        internal bool printInitialArray(Helper80 h80)
        {
            try
            {
                int i;

                if (element == null)
                    return false;

                for (i = 0; i < element.Length; i++)
                {
                    h80.appendLine(element[i] + "\t" + elementWeight[i]);
                }
            }
            catch (Exception e) { h80.appendText(e.ToString() + "\n"); return false; }
            return true;
        }

        internal bool fill_Cluster_Array(int maxKey1, int minKey1, Results_1N tempSort, Helper80 h80)
        {
            try
            {
                int i;

                // Stage 2
                int ii = 0;
                int NumOfZeros = 0;
                int NumOfGroups = 1;
                // ii counts the current run of empty slots, and NumOfZeros counts marked slots
                // since the last split. When the run reaches clusteringThreshold after at least
                // one marked slot, the next slot starts a new group. The slot that completed the
                // run stays in the old group.
                for (i = 0; i < element.Length; i++)
                {
                    elementClustering[i] = NumOfGroups;

                    if (element[i] == 0)
                        ii++;
                    else
                    {
                        ii = 0;
                        NumOfZeros++;
                    }
                    if (ii == clusteringThreshold && NumOfZeros > 0)
                    {
                        ii = 0;
                        NumOfZeros = 0;
                        NumOfGroups++;
                    }
                    else if (ii == clusteringThreshold && NumOfZeros == 0)
                    {
                        // A run that reaches the threshold with no marked slot since the last
                        // split is held one below it, so a long empty stretch never creates an
                        // empty group. Example: marks at 0 and 30 leave a 24-slot gap at 1..24, so
                        // slots 25..30 form group 2. Marks at 0 and 24 leave a 23-slot gap and
                        // stay in one group.
                        ii--;
                        NumOfZeros = 0;
                    }
                }
            }
            catch (Exception e) { h80.appendText(e.ToString() + "\n"); return false; }
            return true;
        }

        internal bool print_Cluster_Array(Helper80 h80)
        {
            try
            {
                int i;

                if (element == null)
                    return false;
                if (elementClustering == null)
                    return false;

                for (i = 0; i < element.Length; i++)
                {
                    h80.appendLine(element[i] + "\t" + elementClustering[i]);
                }
            }
            catch (Exception e) { h80.appendText(e.ToString() + "\n"); return false; }
            return true;
        }


        /// <summary>
        /// For each group 1..NumberOfClusters, scans the passed arrays for the lowest and highest
        /// marked slot and adds each plus minKey1 to the output lists, which are cleared first. A
        /// NumberOfClusters of -1 or 0 leaves both lists empty. A group with no marked slot would
        /// yield element.Length + minKey1 as its min and minKey1 as its max.
        /// </summary>
        internal bool getClusterList(int NumberOfClusters, int[] element, int[] elementClustering, int minKey1, Helper80 h80)
        {
            clusterList_Min.Clear();
            clusterList_Max.Clear();

            int i = 0;
            for (i = 0; i < NumberOfClusters; i++)
            {
                int tempcGN = (i + 1);
                int temPcMin = element.Length;
                int tempMax = 0;

                int ii = 0;
                for (ii = 0; ii < element.Length; ii++)
                {
                    if (elementClustering[ii] != tempcGN)
                        continue;

                    if (element[ii] != 1)
                        continue;

                    if (temPcMin > ii)
                        temPcMin = ii;

                    if (tempMax < ii)
                        tempMax = ii;
                }

                // here is the-result
                clusterList_Min.Add(temPcMin + minKey1);
                clusterList_Max.Add(tempMax + minKey1);
            }

            return true;
        }

        /// <summary>
        /// Writes each cluster's index, min and max to h80 on separate lines; returns false only
        /// when the min list is null.
        /// </summary>
        internal bool printList_Min_Max(Helper80 h80)
        {
            if (clusterList_Min == null)
                return false;

            h80.appendLine("----------------- Print -------------------\n");

            int i;
            for (i = 0; i < clusterList_Min.Count; i++)
            {
                h80.appendLine("Cluster " + i + ": ");
                h80.appendLine("" + clusterList_Min[i]);
                h80.appendLine("" + clusterList_Max[i]);
            }

            return true;
        }
    }
}
