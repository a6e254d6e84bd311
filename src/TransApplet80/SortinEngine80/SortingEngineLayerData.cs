/*
 * Shared state for the sorting layers: the library, the sorting module, the message window, file
 * names with default values, header counts, the status flag and the signature type.
 */
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Helper80;


namespace Peldador.TransApplet80.SortinEngine80
{
    internal class SortingEngineLayerData
    {
        internal ImageLibrary lib;
        public int getSignatureType()
        {
            return signatureType;
        }

        public void setSignatureType(int x)
        {
            // Clamps the type into 0..1, so -3 becomes 0 and 5 becomes 1, then passes it to lib;
            // lib must therefore exist before this is called.
            if(x<0)
                signatureType=0;
            else if(x>1)
                signatureType=1;
            else
                signatureType=x;
            lib.setSignatureType(signatureType);
        }

        internal MessageWindow msg;
        internal Peldador.TransApplet80.Helper80.Helper80 h70;
        internal SortingModule sm;
        internal bool canPrint;
        internal bool status;
        internal string inputFileName;
        /// <summary>
        /// N is the library's item count; N1 is the row count from the index file header.
        /// </summary>
        internal long N;
        internal int M;
        internal long N1;
        internal int M1;
        internal string outputIndexFileName="index.txt";
        internal string outputLibraryFileName="library.txt";
        internal string outputMergeFileName="merge.txt";
        internal string message="";
        private int signatureType;
        internal void appendText(string s)
        {
            msg.appendText(s);
        }
        internal string getMessage()
        {
            return msg.display3.Text;
        }

    }
}
