/*
 * Wraps SortingModule steps in methods that store each result in status. The index step opens the
 * index file, takes N from the loaded library, reads the index header into N1, and requires the
 * two counts to match before it reads the key/row pairs and closes the file.
 */
using System;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Helper80;
using System.Windows.Forms;


namespace Peldador.TransApplet80.SortinEngine80
{
	internal class SortingEngineLayerLow:SortingEngineLayerData
	{

		internal bool step2_readInputFile()
		{
             status=lib.load(inputFileName);
            if(!status)
                return false;
            return true;
		}
		internal bool step3_IndexFile()
		{
            status=sm.step1_openFile(outputIndexFileName);
            if(!status)
                return false;
            // N must be set before the arrays are read, because SortingModule sizes its arrays
            // from N.
            N=lib.getNumberOfSigutures();
            status=sm.step2_readHeader();
            if(!status)
                return false;

            if(canPrint)
                msg.appendText("Library file has "+N+" records!\n Index file has "+N1+" records!\n");

            // A count mismatch fails with no message other than the counts printed when canPrint
            // is on.
            if(N!=N1)
            {
                status=false; 
                return false;
            }
            status=sm.step3_readArray();
            if(!status)
                return false;
            if(canPrint)
            {
                msg.appendText(sm.toString());
            }
            status=sm.step5_close();
            if(!status)
                return false;
            return true;			

		}
		
		internal bool step4_rearrange()
		{
			return (sm.step4_rearrange());
		}
		internal bool step5_output()
		{
			// Nothing is left to write at this point; the output file was already written by the
			// rearrange step.
			return true;
		}
	}
}
