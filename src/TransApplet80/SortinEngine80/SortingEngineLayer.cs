/*
 * Rewrites a loaded image library in the order given by an index file, tests whether a library is
 * sorted by attribute 0 of its items, and merges two sorted library files. sorting() runs the
 * inherited steps in order: load the library from inputFileName, read the index file, then write
 * the library rows in index order to outputLibraryFileName; the last step writes nothing. Each
 * isSorted call stores a result code in isSortedCode, which isSortedToString reports, and codes 0
 * and above count as sorted. merging runs isSorted on both files, loads each file into its own
 * ImageLibrary, and writes a two-way merge of the items under a combined header.
 */
using System;
using System.IO;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Helper80;
using System.Windows.Forms;

namespace Peldador.TransApplet80.SortinEngine80
{
	internal class SortingEngineLayer:SortingEngineLayerLow
	{
        internal ImageLibrary testLib1;
        internal ImageLibrary mergeLib1;
        internal ImageLibrary mergeLib2;
        /// <summary>
        /// Item and signature counts of the two loaded merge libraries; they supply the merged
        /// header and the loop bounds in Merge.
        /// </summary>
        private int mergeLib1_N;
        private int mergeLib1_M;
        private int mergeLib2_N;
        private int mergeLib2_M;
        /// <summary>
        /// Stays -5 until an isSorted call stores a result.
        /// </summary>
        private int isSortedCode=-5;
		public SortingEngineLayer(RichTextBox dis)
		{
            msg=new MessageWindow(dis);
            h70=new Peldador.TransApplet80.Helper80.Helper80(dis);
            lib=new ImageLibrary(dis);
            sm=new SortingModule(this);
		}
        public bool getStatus()
        {
            return (status);
        }        
		public bool setInputFile(string sFileName)
		{

			// Only existence is checked here; the library is loaded later in sorting.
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
		public bool setOutputMergeFile(string sFileName)
		{
            outputMergeFileName=sFileName;
            return true;						
		}
		public bool sorting()
		{
			// step 1 set input file from keyboard
			//step 2 read input file
			//step 3 index file
			//step 4 rearrangement
			//step 5 output
			try{
				if(canPrint)
					msg.appendText("Step 2. read input File\n");
				// Loads the library into lib using the signature type currently set on this layer.
				status=step2_readInputFile();
				if(!status)
					return false;
				if(canPrint)
					msg.appendText("Step 3. read Index File\n");
                // Needs the index file written by the indexing layer, with a row count equal to
                // the library's item count.
                status=step3_IndexFile();
				if(!status)
					return false;
				if(canPrint)
					msg.appendText("Step 4. Rearrange\n");
                // Writes the reordered library; this is where the output file is produced.
                status=step4_rearrange();
				if(!status)
					return false;

				if(canPrint)
					msg.appendText("Step 5. Output & Close\n");
                status=step5_output();
				if(!status)
					return false;

			}catch(Exception e){
				appendText(e.ToString());
				return false;
			}
			return true;
		}    
        public string isSortedToString()
        {
            // Describes each result code with its meaning and appends the code stored by the most
            // recent isSorted call.
            return " -5 : unspecified error\t"+
                " -4 : load library file fails\t"+
                " -3 : not sorted\t"+
                " -2 : library file not loaded\t"+
                " -1 : object not created\t"+
                " 0  : 0 item in the library\t"+
                " 1  : 1 item in the library\t"+
                " 2  : sorted\t"+
                "Current code is "+
                this.isSortedCode;
        }
		public bool isSorted(string filename)
		{
            // Codes 0, 1 and 2 mean sorted or trivially sorted; any negative code returns false.
            isSortedCode=this.isSorted1(filename);
            if(isSortedCode>=0)
                return true;
            return false;
		}
        private int isSorted1(string filename)
        {
            this.testLib1=null;
            // Drops the previous test library and forces a collection before another library is
            // loaded.
            System.GC.Collect();

            this.testLib1=new Peldador.TransApplet80.ImageLibrary80.ImageLibrary(h70.getRichTextBox());
            // The new library takes this layer's signature type before loading, so the type must
            // match the file's format or load fails.
            this.testLib1.setSignatureType(getSignatureType());
            if(this.testLib1==null)
            {
                this.msg.appendText("cannot create library object!\n");
                return -5;
            }

            if(canPrint)
                this.msg.appendText("Open File for isSorted testing\n");

            if(!File.Exists(filename))
            {
                msg.appendText("File, "+filename+" does not exist!\n");
                return -2;
            }

            bool tmp=this.testLib1.load(filename);
            if(!tmp)
            {
                this.msg.appendText("Load library file fails!\n");
                this.msg.appendText("There are two Library file type:\n");
                this.msg.appendText("Type 0: No Keywords\n");
                this.msg.appendText("Type 1: With Keywords\n");
                this.msg.appendText("This setting must be consistent in both ImageFinder and file!\n");
                return -4;
            }
            // After a successful load, the check is the same as for a library passed in directly.
            return isSorted1(this.testLib1);
        }

		public bool isSorted(ImageLibrary testLib)
		{
            isSortedCode=isSorted1(testLib);
            if(isSortedCode>=0)
                return true;
            return false;
		}
        private int isSorted1(ImageLibrary testLib)
        {
            if(testLib==null)
            {
                this.appendText("Null library!\n");
                return -1;
            }
            if(testLib.getList()==null)
            {
                this.appendText("No library file loaded!\n");
                return -2;
            }


            long sizeOfList=testLib.getList().getN();
            // Libraries with 0 or 1 items count as sorted without walking the list.
            if(sizeOfList==0)
            {
                this.appendText("Library has no items!\n");
                return 0;
            }
            if(sizeOfList==1)
            {
                this.appendText("Library has one item!\n");
                return 1;
            }

            try{

                // Rewinds the list and takes the first key as the previous key; the first pass
                // compares that item with itself. Equal neighbours pass, so keys 2, 2, 5 are
                // sorted, while 2, 5, 4 returns -3 when it reaches 4.
                testLib.getList().Reset();
                int preItemIndex=testLib.getList().CurrentItem().getSignatureAttributes(0);
                while(!testLib.getList().EndOfList())
                {
                    int theItemIndex=testLib.getList().CurrentItem().getSignatureAttributes(0);
                    if(preItemIndex<=theItemIndex)
                    {
                        testLib.getList().Advance();
                        preItemIndex=theItemIndex;
                    }
                    else
                        return -3;
                }
            }
            catch(Exception e)
            {
                // Any exception during the walk gives the unspecified-error code -5.
                this.appendText(e.ToString()+"!\n");
                return -5;
            }
            return 2;
        }
	    public bool merging(string file1, string file2, string outputMergeFileName1)
		{
            this.mergeLib1=null;
            this.mergeLib2=null;
            GC.Collect();

            outputMergeFileName=outputMergeFileName1;

            // Each isSorted call reloads its file into testLib1 and overwrites isSortedCode, so
            // after both checks the code reflects file2.
            bool tmp=this.isSorted(file1);
            if(!tmp)
            {
                this.msg.appendText("First library, "+file1+", is not sorted!\n");
                return false;
            }
            tmp=this.isSorted(file2);
            if(!tmp)
            {
                this.msg.appendText("Second library, "+file2+", is not sorted!\n");
                return false;
            }


            // Both files are loaded again into separate libraries, because the sortedness checks
            // kept only the last file in testLib1.
            this.mergeLib1=new Peldador.TransApplet80.ImageLibrary80.ImageLibrary(h70.getRichTextBox());
            this.mergeLib1.setSignatureType(getSignatureType());
            this.mergeLib2=new Peldador.TransApplet80.ImageLibrary80.ImageLibrary(h70.getRichTextBox());
            this.mergeLib2.setSignatureType(getSignatureType());

            if(canPrint)
                this.msg.appendText("Open two libraries\n");
            
            tmp=this.mergeLib1.load(file1);
            if(!tmp)
            {
                this.msg.appendText("Loading First Library Fails!\n");
                return false;
            }
            if(canPrint)
                this.msg.appendText("Open lib1\n");
            tmp=this.mergeLib2.load(file2);
            if(!tmp)
            {
                this.msg.appendText("Loading Second Library Fails!\n");
                return false;
            }
            this.mergeLib1_N=this.mergeLib1.getNumberOfSigutures();
            this.mergeLib1_M=this.mergeLib1.getList().getM();
            this.mergeLib2_N=this.mergeLib2.getNumberOfSigutures();
            this.mergeLib2_M=this.mergeLib2.getList().getM();

            if(canPrint)
                this.msg.appendText("N1, M1, N2, M2: "+mergeLib1_N+" "+mergeLib1_M+" "+this.mergeLib2_N+" "+this.mergeLib2_M+"\n");

            // Only the signature counts are compared; both libraries already use the same
            // signature type from this layer.
            if(this.mergeLib1_M!=this.mergeLib2_M)
            {
                this.msg.appendText("Number of Attributes are different: "+this.mergeLib1_M+" "+this.mergeLib2_M+"\nMerging fails!\n");
                return false;
            }
            tmp=this.Merge();
            if(!tmp)
                return false;
            this.msg.appendText("Merging completed!\n");
            return true;
		}
        private bool Merge()
        {

            try{
                // The merged file starts with the total item count and the per-row field count,
                // which is M + 7.
                System.IO.StreamWriter outputMergeFile=new System.IO.StreamWriter(this.outputMergeFileName);
                outputMergeFile.WriteLine(""+(mergeLib1_N+mergeLib2_N));
                outputMergeFile.WriteLine(""+(this.mergeLib1_M+7));
                long p1=0;
                long p2=0;
                long p3=0;
                this.mergeLib1.getList().Reset();
                this.mergeLib2.getList().Reset();
                while(p1<this.mergeLib1_N&&p2<this.mergeLib2_N)
                {
                    int indexOfT1=mergeLib1.getList().CurrentItem().getSignatureAttributes(0);
                    int indexOfT2=mergeLib2.getList().CurrentItem().getSignatureAttributes(0);
                    // With strict <, an equal key writes the second library's item first.
                    if(indexOfT1<indexOfT2)
                    {
                        outputMergeFile.WriteLine(mergeLib1.getList().CurrentItem().toString());
                        p3++;
                        p1++;
                        mergeLib1.getList().Advance();
                    }
                    else
                    {
                        outputMergeFile.WriteLine(mergeLib2.getList().CurrentItem().toString());
                        p3++;
                        p2++;
                        mergeLib2.getList().Advance();
                    }
                }
                while(p1<this.mergeLib1_N)
                {
                    outputMergeFile.WriteLine(mergeLib1.getList().CurrentItem().toString());
                    p3++;
                    p1++;
                    mergeLib1.getList().Advance();
                }
                while(p2<this.mergeLib2_N)
                {
                    outputMergeFile.WriteLine(mergeLib2.getList().CurrentItem().toString());
                    p3++;
                    p2++;
                    mergeLib2.getList().Advance();
                }
                // Checks that exactly N1 + N2 rows were written.
                if(p3!=(this.mergeLib1_N+this.mergeLib2_N))
                {
                    this.msg.appendText("Merging Error: "+mergeLib1_N+" + "+this.mergeLib2_N+" = "+p3+"\n");
                    return false;
                }

                // Close flushes the writer; the merged file is complete only after this line.
                outputMergeFile.Close();


            }catch(Exception exc)
            {
                msg.appendText(exc.ToString()+"\n");
                return false;
            }

            return true;
        }
	}
}
