/*
 * Public entry point over two independent layers that share one RichTextBox: IndexEngineLayer
 * writes an index file, and SortingEngineLayer reads it to rewrite a library in key order, test
 * whether a library is sorted and merge libraries. The file-name setters go to both layers, so the
 * index name that indexing writes is the one sorting reads. Set the input and index names, call
 * indexing, then call sorting. getStatus is true only when the last status of both layers is true.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
namespace Peldador.TransApplet80.SortinEngine80
{
    public class SortingEngine:I_SorintEngine
    {
        private IndexEngineLayer sel;
        private SortingEngineLayer seLayer;
        public SortingEngine(RichTextBox dis)
        {
            sel=new IndexEngineLayer(dis);
            seLayer=new SortingEngineLayer(dis);
        }
        public bool getStatus()
        {
            return (sel.getStatus()&&seLayer.getStatus());
        }
        public bool setInputFile(string inputFile)
        {
            // The input file must exist; if the first layer rejects it, the second layer is not
            // set at all.
            bool b=sel.setInputFile(inputFile);
            if(!b)
                return false;
            b=seLayer.setInputFile(inputFile);
            if(!b)
                return false;

            return true;
        }
        public bool setOutputIndexFile(string outputIndexFile)
        {
            bool b=sel.setOutputIndexFile(outputIndexFile);
            if(!b)
                return false;
            b=seLayer.setOutputIndexFile(outputIndexFile);
            if(!b)
                return false;
            return true;
        }

        public bool setOutputLibraryFile(string outputLibraryFile)
        {
            bool b=sel.setOutputLibraryFile(outputLibraryFile);
            if(!b)
                return false;
            b=seLayer.setOutputLibraryFile(outputLibraryFile);
            if(!b)
                return false;
            return true;
        }


        /// <summary>
        /// Only the sorting layer uses a merge file name, and merging also replaces it with its own
        /// argument.
        /// </summary>
        public bool setOutputMergeFile(string outputIndexFile)
        {
            bool b=seLayer.setOutputMergeFile(outputIndexFile);
            if(!b)
                return false;
            return true;
        }


        public bool sorting()
        {
            return seLayer.sorting();
        }    
        public string isSortedToString()
        {
            return this.seLayer.isSortedToString();
        }

        public bool indexing()
        {
            return sel.indexing();
        }    
        public bool isSorted(string filename)
        {
            return this.seLayer.isSorted(filename);
        }

        public bool isSorted(ImageLibrary testLib)
        {
            return this.seLayer.isSorted(testLib);
        }

        public bool merging(string file1, string file2, string outputMergeFileName1)
        {
            return this.seLayer.merging(file1, file2, outputMergeFileName1);
        }

        public int getSignatureType()
        {
            return this.seLayer.getSignatureType();
        }

        public void setSignatureType(int x)
        {
            this.seLayer.setSignatureType(x);
        }
    }
}
