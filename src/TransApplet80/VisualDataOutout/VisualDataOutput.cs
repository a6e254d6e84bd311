/*
 * Public entry point that forwards to one VisualDataOutputLayer created with the given Helper80.
 * Callers use setInput, then process, then the getters. Each getter returns the layer's own field,
 * list or array, not a copy made here, so the values change on the next process call. Before any
 * process call, the cluster count is -1, min and max are 0, the lists are empty, and the weight
 * and reel number arrays are null.
 */
using System.Collections.Generic;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    public class VisualDataOutput : I_VisualDataOutout
    {
        VisualDataOutputLayer myLayer;

        public VisualDataOutput(Helper80 h80a)
        {
            myLayer = new VisualDataOutputLayer(h80a);
        }

        public bool setInput(Results_1N r)
        {
            return myLayer.setInput(r);
        }

        public bool process()
        {
            return myLayer.process();
        }

        public int getNumberOfClusters()
        {
            return myLayer.numberOfClusters;
        }

        public List<int> getList_Min()
        {
            return myLayer.results_Clustering.clusterList_Min;
        }

        public List<int> getList_Max()
        {
            return myLayer.results_Clustering.clusterList_Max;
        }

        /// <summary>
        /// Indexed by key1 minus getMin(); slots with no match hold 0.
        /// </summary>
        public int[] getArrayWeight()
        {
            return myLayer.results_Clustering.elementWeight;
        }
        public string[] getArrayReelNumber()
        {
            return myLayer.results_Clustering.elementReelNumber;
        }


        public int getMin()
        {
            return myLayer.minKey1;
        }

        public int getMax()
        {
            return myLayer.maxKey1;
        }

        public bool print()
        {
            return myLayer.results_Clustering.printList_Min_Max(myLayer.h80);
        }

    }
}
