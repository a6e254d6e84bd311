/*
 * Drives one indexing run over a signature file. The caller names the input file and, if wanted,
 * the output names; indexing() then runs the inherited steps in order: open the file, read its
 * header and rows into arrays, sort, then close and write the index file. It stops at the first
 * step that reports failure, and each step's result is kept in the shared status flag. The
 * constructor builds the message window, helper and indexing module that every step reaches, so
 * they exist before any step runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Helper80;


namespace Peldador.TransApplet80.SortinEngine80
{
	internal class IndexEngineLayer:IndexEngineLayerLow
	{
		public IndexEngineLayer(RichTextBox dis)
		{
            msg=new MessageWindow(dis);
            h70=new Peldador.TransApplet80.Helper80.Helper80(dis);
            im=new IndexingModule(this);
		}
        public bool getStatus()
        {
            return (status);
        }        
		public bool setInputFile(string sFileName)
		{

			// Only existence is checked here; the file is opened later by the open step, which
			// also fails while inputFileName is still null.
			if(!File.Exists(sFileName))
				return false;
			inputFileName=sFileName;
            status=true;
            if(canPrint)
                msg.appendText("Step 1. Set Input File\n");
            return true;
		}
		public bool setOutputIndexFile(string sFileName)
		{
            outputIndexFileName=sFileName;
            return true;			
		}
		public bool setOutputLibraryFile(string sFileName)
		{
            outputLibraryFileName=sFileName;
            return true;						
		}		
		public bool indexing()
		{
			// step 1 set input file from keyboard
			//step 2 open input file 
			//step 3. read input file
			//step 4 sort
			//step 5 output files
			try{
				if(canPrint)
					msg.appendText("Step 2. Open File\n");
				// Each step depends on state left by the one before it (open reader, header
				// counts, filled arrays), so the order cannot change.
				status=step2_openFile();
				if(!status)
					return false;
				if(canPrint)
					msg.appendText("Step 3. Make Array\n");
				status=step3_makeArrays();
				if(!status)
					return false;
				if(canPrint)
					msg.appendText("Step 4. Sort\n");
				status=step4_sort();
				if(!status)
					return false;
				if(canPrint)
					msg.appendText("Step 5. Output & Close\n");
				status=step5_output();
				if(!status)
					return false;

			}catch(Exception e){
				// An exception from any step is written to the message window as text and becomes
				// a false return; status keeps whatever the last finished step set.
				appendText(e.ToString());
				return false;
			}
			return true;
		}    
	}
}
