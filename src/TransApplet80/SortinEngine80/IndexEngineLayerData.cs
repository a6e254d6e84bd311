/*
 * Shared state for the indexing layers: file names, header counts, the print switch, the status
 * flag and the message window that every step reports to.
 */
using Peldador.TransApplet80.Helper80;


namespace Peldador.TransApplet80.SortinEngine80
{
	internal class IndexEngineLayerData
	{

        internal MessageWindow msg;
        internal Peldador.TransApplet80.Helper80.Helper80 h70;
		internal IndexingModule im; 
		internal bool canPrint;
        internal bool status;
        internal string inputFileName;
        internal long N;
        /// <summary>
        /// Number of signature values per row: the header's field count minus seven, set by the
        /// indexing module.
        /// </summary>
        internal int M;
        internal long N1;
        internal int M1;
        /// <summary>
        /// Default output names, used when the setters are not called.
        /// </summary>
        internal string outputIndexFileName="index.txt";
        internal string outputLibraryFileName="library.txt";
        internal string message="";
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
