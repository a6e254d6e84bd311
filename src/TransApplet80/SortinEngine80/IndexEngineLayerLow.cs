/*
 * Wraps each IndexingModule step in a method that stores the step's result in status and, when
 * canPrint is on, echoes the header counts or the current key/row table.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;


namespace Peldador.TransApplet80.SortinEngine80
{
	internal class IndexEngineLayerLow:IndexEngineLayerData
	{
		
		internal bool step2_openFile()
		{
            status=im.step1_openFile(inputFileName);
            if(!status)
                return false;
            return true;
		}
		internal bool step3_makeArrays()
		{
            // Load code 0 selects the primary-header reader, which fills N and M and sizes the
            // signature object.
            status=im.step2_readHeader(0);
            if(!status)
                return false;
            if(canPrint)
                appendText("N = "+this.N+" M = "+this.M+"\n");
            status=im.step3_readArray();
            if(!status)
                return false;
            if(canPrint)
                appendText(im.toString());
            
            return true;
		}
		
		internal bool step4_sort()
		{
			status=im.step4_sorting();
			if(!status)
				return false;
			if(canPrint)
                appendText(im.toString());
			return true;
		}
		
		internal bool step5_output()
		{
            // Closes the input reader and writes the index file; IndexingModule.step5 returns true
            // whatever those calls report.
            return im.step5();
		}
	}
}
