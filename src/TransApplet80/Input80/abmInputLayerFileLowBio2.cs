//abmInputLayerFileLowBio2.cs

namespace Peldador.TransApplet80.Input80
{
	using System;
    using System.IO;
	
	/// <summary>
	/// Holds the lines of a text file and splits them into blocks separated by blank lines. The
	/// step methods run in number order, each reading the fields filled by the one before. They
	/// report failure by clearing the file-input status on input.abmil.
	/// </summary>
	internal class abmInputLayerFileLowBio2
	{
		Input80 input;
        #region variables
		/// <summary>
		/// NLines is the physical line count from step6_getContent; it sizes lines in
		/// step7_AssignLine.
		/// </summary>
		protected int NLines=0;
		protected String[] lines=null;

        /// <summary>
        /// N is the number of non-blank runs. blockCount[i] is the line count of block i, and
        /// blocks[i] holds its lines.
        /// </summary>
        protected int N = 0;
		private int[] blockCount=null;
        protected String[][] blocks = null;

        /// <summary>
        /// The Temp fields hold the step 10 result while step12_Restructure rebuilds blocks,
        /// blockCount and N from it.
        /// </summary>
        private int NTemp = 0;
        private int[] blockCountTemp = null;
        private String[][] blocksTemp = null;
        #endregion       
		
		#region Constructors 
        public abmInputLayerFileLowBio2(Input80 a1)
		{
			input=a1;
		}
		#endregion

		#region bool step6_getContent(String sFileName)
        /// <summary>
        /// Reads the file once only to count its lines; step7_AssignLine reads the contents again.
        /// </summary>
        protected bool step6_getContent(String sFileName)
		{
			String sTmp=sFileName;
			if ( !File.Exists(sTmp)) 
			{
                input.f.setText("Invalid file: \"" + sTmp + "\"\nPlease enter a valid file!\n");
                input.abmil.setFileInputNameStatus(false);
				return false;
			}

			FileInfo fi = new FileInfo(sTmp);
			StreamReader sr = fi.OpenText();	
			String s;

			int lineCounter=0;
			try 
			{
				// The loop body also runs for the final ReadLine that returns null, so lineCounter
				// ends one above the line count. A three-line file gives 4, hence NLines=3.
				do 
				{
					s = sr.ReadLine();
					lineCounter++;
				}
				while (s!=null);

				sr.Close();	
				fi=null;
			}
			catch 
			{
                input.f.setText("Cannot read from file: " + sTmp+"\n");
                input.abmil.setFileInputNameStatus(false);
				return false;
			}

			NLines=lineCounter-1;

            // An empty file fails here: the status is cleared and false is returned.
            if (NLines == 0)
			{
	            appendText("Number of lines in file, " +sTmp+", is 0!\n"); 
                input.abmil.setFileInputNameStatus(false);
                return false;
			}

            input.f.appendText("Step 6. The file has " + NLines + " lines.\n"); 
			return true;
		}
		#endregion




		/// <summary>
		/// Makes a path read from the file absolute against the current directory. Blank lines and
		/// lines under three characters come back unchanged, so blank separator lines stay blank
		/// for the block steps. Paths of the form X:\ are kept, and a leading .\ or \ is dropped
		/// before joining. Example: with current directory C:\run, both img\a.bmp and .\img\a.bmp
		/// become C:\run\img\a.bmp.
		/// </summary>
		private String relToAbs(String sTmp)
		{
			if (isBlank(sTmp)) return sTmp;
			if (sTmp.Length<3) return sTmp;
			
			char[] chars=sTmp.ToCharArray();
			char c0=chars[0],c1=chars[1],c2=chars[2];
			
			if (c1==':' && c2=='\\') return sTmp; 
			String currentDir=Directory.GetCurrentDirectory();
			if (c0=='.' && c1=='\\') 
			{
				return currentDir+"\\"+sTmp.Substring(2);
			}
			else if (c0=='\\') 
			{
				return currentDir+"\\"+sTmp.Substring(1);
			}
			else 
			{
				return currentDir+"\\"+sTmp;
			}
		}



		#region bool step7_AssignLine(String sFileName,int NumOfLine)
		/// <summary>
		/// Reads the file again and stores each line through relToAbs into an array of NumOfLine
		/// entries. A file that has grown since the count overflows the array, which lands in the
		/// catch.
		/// </summary>
		protected bool step7_AssignLine(String sFileName,int NumOfLine)
		{
			lines=null;
			lines=new String[NumOfLine];
			try 
			{
				FileInfo fi = new FileInfo(sFileName);
				StreamReader sr = fi.OpenText();	
				String s;

				int i=0;
				do 
				{
					s = sr.ReadLine();
					if (s!=null) {
                        lines[i] = relToAbs(s);
                    }
					i++;					
				}
				while (s!=null);

				sr.Close();	
				fi=null;
			}
			catch 
			{
                input.f.setText("Cannot read from file: " + sFileName+"\n or array index out of bound!\n");
                input.abmil.setFileInputNameStatus(false);
				return false;
			}
            input.f.appendText("Step 7. Read from file.\n");
			return true;
		}
		#endregion


		#region bool isBlank(String s)
		/// <summary>
		/// True for null and for strings made only of spaces, tabs and '\n'. An empty string is
		/// also blank, since 0 of 0 characters match.
		/// </summary>
		private bool isBlank(String s)
		{
			if (s==null) return true;			
			int emptySpaces=0;
			        
			char[] c=s.ToCharArray();
			for (int i=0;i<s.Length;i++)
			{
				if (c[i]==' ' || c[i]=='\t' || c[i]=='\n') emptySpaces++;
			}
			if (emptySpaces==s.Length) return true;
			return false;
		}
		#endregion

		#region int step8_readN()
		/// <summary>
		/// Counts blocks with a two-state scan. State 0 waits for a non-blank line, which starts a
		/// block and moves to state 1; state 1 holds until a blank line. Any run of blank lines is
		/// one separator. Example: a, b, blank, blank, c gives 2.
		/// </summary>
		protected int step8_readN()
		{
			int stepStatus=0;
			//stepStatus=0, finding a none blank line
			//stepStatus=1, find a blank line
			int blockCounter=0;

			int i;
			try
			{
				for (i=0;i<lines.Length;i++)
				{
					switch (stepStatus)
					{
						case 0: 
							{
								if (isBlank(lines[i])) 
								{
									stepStatus=0;
								}
								else 
								{
									blockCounter++;
									stepStatus=1;
								}
								break;
							}
						case 1: 
							{
								if (isBlank(lines[i])) 
								{
									stepStatus=0;
								}
								else 
								{
									stepStatus=1;
								}
								
								break;
							}
						default:
							break;
					}

				} 
				appendText("N = " + blockCounter+ "\n");
			}
			catch
			{
                appendText("Step 8. File Input reading error, array index out of bounds\n");
                input.abmil.setFileInputNameStatus(false);
				return 0;
			}

			// With no blocks the status is cleared, but 0 is still returned and the step 8 summary
			// is still written.
			if (blockCounter==0) 
			{
                appendText("Step 8. File Input reading error, input has no data!\n");
                input.abmil.setFileInputNameStatus(false);
			}

            appendText("Step 8. Find the number of blocks, " +blockCounter+ "!\n"); 

			return blockCounter;
		}
		#endregion

        
		#region bool step9_getBlockCount();
		/// <summary>
		/// Records the length of each block in blockCount, which is sized N+1. The scan starts in
		/// state 1, as if after a blank line, so leading blank lines are skipped. A non-blank line
		/// adds to the running count, and a blank line after a block stores that count and moves to
		/// the next block number.
		/// </summary>
		protected bool step9_getBlockCount()
		{
			int stepStatus=0;
			//stepStatus=0, finding a none blank line
			//stepStatus=1, find a blank line

            blockCount = new int[N + 1];

			int currentBlockCount=0;

			int i;
            int currentBlockNumber = 0;

            try 
            {
                currentBlockCount = 0;
                stepStatus = 1;//start with a blank line;
                currentBlockNumber = 0;
                for (i = 0; i < lines.Length; i++)
                {
                    switch (stepStatus)
                    {

                        case 0:
                            {
                                if (!isBlank(lines[i]))
                                {
                                    currentBlockCount++;
                                    stepStatus = 0;
                                }
                                else
                                {
                                    if (stepStatus == 0)
                                    {
                                        stepStatus = 1;

                                        // Trace: for a, b, blank, c this stores blockCount[0]=2;
                                        // the last block is stored after the loop.
                                        blockCount[currentBlockNumber] = currentBlockCount;

                                        appendText("Block " + currentBlockNumber + ": " + blockCount[currentBlockNumber] + "!\n");
                                        currentBlockNumber++;
                                        currentBlockCount = 0;
                                    }
                                }
                                break;
                            }
                        case 1:
                            {
                                if (!isBlank(lines[i]))
                                {
                                    currentBlockCount++;
                                    stepStatus = 0;
                                }
                                break;
                            }
                        default:
                            break;
                    }

                }
                // A file ending on a non-blank line leaves the last block open, so its count is
                // stored here. With a trailing blank line it was already stored in the loop.
                if (lines.Length > 0)
                {
                    if (stepStatus == 0)
                    {
                        blockCount[currentBlockNumber] = currentBlockCount;
                        appendText("Block " + currentBlockNumber + ": " + blockCount[currentBlockNumber] + "!\n");
                    }
                }
            }
            catch 
            {
                appendText("Step 9. Find block counts error!\n");
                input.abmil.setFileInputNameStatus(false);
            }
            // Returns true even after the catch; failure shows only through the status.
            appendText("Step 9. Find block counts!\n");
			return true;
		}
		#endregion



       /// <summary>
       /// Writes one line with the index and count for each of the first N blocks.
       /// </summary>
       private void step9_test() { 
            String sTmp="";
                    
            for (int i=0;i<N;i++) 
            {
                sTmp=sTmp+i+". " + blockCount[i]+"\n";    
            }
            appendText(sTmp);        
        }




		#region bool step10_getBlock()
		/// <summary>
		/// Copies the lines into jagged arrays sized from blockCount, using the same scan as
		/// step9_getBlockCount. index is the position within the current block and resets at each
		/// block end.
		/// </summary>
		protected bool step10_getBlock()
		{
			if (N==0) 
			{
				appendText("Step 10. File Input reading error, input has no data!\n");
                input.abmil.setFileInputNameStatus(false);
                return false;
			}
			// A single block with no lines is treated as no data.
			if (N==1 && blockCount[0]==0) 
			{
				appendText("Step 10. File Input reading error, input has no data!\n");
                input.abmil.setFileInputNameStatus(false);
                return false;
			}
            
            try 
            {
                // Only rows 0 to N-1 are allocated. The row at index N stays null, and later loops
                // stop before it.
                blocks = new String[N + 1][];
                int i = 0;
                for (i = 0; i < N; i++)
                {
                    blocks[i] = new String[blockCount[i]];
                }

                int currentBlockCount = 0;
                int stepStatus = 1;
                //stepStatus=0, finding a none blank line
                //stepStatus=1, find a blank line
                int index = 0;

                i = 0;
                int currentBlockNumber = 0;

                for (i = 0; i < lines.Length; i++)
                {
                    if (!isBlank(lines[i]))
                    {
                        blocks[currentBlockNumber][index] = lines[i];
                        index++;

                        currentBlockCount++;
                        stepStatus = 0;
                    }
                    else
                    {
                        if (stepStatus == 0)
                        {
                            stepStatus = 1;
                            // blockCount is rewritten with the count just seen, which matches the
                            // step 9 value for the same lines.
                            blockCount[currentBlockNumber] = currentBlockCount;

                            index = 0;
                            appendText("Block " + currentBlockNumber + ": " + blockCount[currentBlockNumber] + "!\n");
                            currentBlockNumber++;
                            currentBlockCount = 0;
                        }
                    }
                }
            }
            catch 
            {
                appendText("Step 10. Get block error!\n");
                input.abmil.setFileInputNameStatus(false);
            }
            appendText("Step 10. Get blocks!\n");
			return true;
		}
		#endregion
		
		
		#region void step11_print()
		/// <summary>
		/// Builds one listing of every block: a header with its length, then each line numbered
		/// from 0, with a blank line between blocks.
		/// </summary>
		protected 
		void step11_print()
		{
			String s="";
            try 
            {
                for (int i = 0; i < N; i++)
                {
                    s += "Block " + i + ". Length = " + blockCount[i] + "\n";
                    for (int j = 0; j < blockCount[i]; j++)
                    {
                        s += j + ". " + blocks[i][j] + "\n";
                    }
                    s += "\n";
                }
            }
            catch
            {
                appendText("Step 11. Print block error!\n");
                input.abmil.setFileInputNameStatus(false);
            }
			appendText(s);
		}
		#endregion


        #region private bool Step12_1_init();
        /// <summary>
        /// Moves the step 10 arrays and N into the Temp fields and clears blocks and blockCount, so
        /// the later substeps build new ones. Fails if step 10 left either array null.
        /// </summary>
        private bool Step12_1_init()
        {
            if (blocks == null) 
            {
                return false;
            }

            if (blockCount == null) 
            {
                return false;
            }

            blocksTemp = blocks;
            NTemp = N;
            blockCountTemp = blockCount;

            blocks = null;
            blockCount = null;
            appendText("Step 12.1 Restructure block initializtion!\n");

            return true; 
        }
        #endregion


        #region private bool checkImage(String sTmp);
        /// <summary>
        /// As written this accepts every entry, so countBlock returns the full block length and
        /// assignBlock copies every line.
        /// </summary>
        private bool checkImage(String sTmp)
        {
            return true;
        }
        #endregion


        #region private int countBlock(String[] currentBlock);
        /// <summary>
        /// Counts the entries of a block that pass checkImage; a null block counts 0.
        /// </summary>
        private int countBlock(String[] currentBlock)
        {
            if (currentBlock == null) 
            {
                return 0;
            }

            int NcurrentBlock=currentBlock.Length;
            int counter = 0;
            for (int i = 0; i < NcurrentBlock; i++)
            {
                if (checkImage(currentBlock[i]))
                {
                    counter++;
                }
            }
            return counter;
        }
        #endregion


        #region private bool Step12_2_recountN();
        /// <summary>
        /// Adds 1 to N for each Temp block with at least one accepted entry, so N must be zeroed
        /// first, as step12_Restructure does. Example: Temp lengths 3, 0, 2 give N=2. A total of 0
        /// clears the status.
        /// </summary>
        private bool Step12_2_recountN()
        {
            if (blocksTemp == null) return false;

            String[] currentBlock=null;
            int blockLength=0;
 
            for (int i = 0; i < NTemp; i++)
            {
                currentBlock = blocksTemp[i];

                blockLength = countBlock(currentBlock);

                appendText("Block " + i + ": " + blockLength + "\n"); 

                if (blockLength > 0) 
                {
                    N++;
                }
            }
            if (N == 0) 
            {
                appendText("Step 12.2 File Input reading error, input has no valid data!\n");
                input.abmil.setFileInputNameStatus(false);

                return false;
            }
            appendText("Step 12.2 Restructure: block recount, " + N + "!\n"); 
            return true;
        }
        #endregion


         #region bool Step12_3_recountBlock();
        /// <summary>
        /// Allocates blocks and blockCount for N. It fills blockCount with the lengths of the
        /// non-empty Temp blocks, packed in order: lengths 3, 0, 2 give {3, 2}.
        /// </summary>
        private bool Step12_3_recountBlock()
        {
            blocks = new String[N][];
            blockCount = new int[N];

            
            if (blocksTemp == null) 
            {
                return false;
            }

            if (blockCount == null) 
            {
                return false;
            }
            
            String[] currentBlock=null;
            int blockLength=0;

            int counter = 0;
            for (int i = 0; i < NTemp; i++)
            {
                currentBlock = blocksTemp[i];
                blockLength = countBlock(currentBlock);
                appendText("Block " + i + ": " + blockLength + "\n"); 
                if (blockLength > 0) 
                {
                    blockCount[counter] = blockLength;
                    counter++;
                }
            }
            appendText("Step 12.3 Restructure: Get block recount!\n"); 
            return true;
         }
        #endregion


          #region private bool Step12_4_getBlock() 
        /// <summary>
        /// Allocates each row from blockCount, then copies each non-empty Temp block into the next
        /// row. It skips the same blocks as Step12_3_recountBlock, so row counter and
        /// blockCount[counter] describe the same block.
        /// </summary>
        private bool Step12_4_getBlock()
        {
            if (blockCount == null) 
            {
                return false;
            }

            int i=0,counter=0;
            String[] currentBlock=null;
            int blockLength=0;
            
            try 
            {
                for (i = 0; i < N; i++)
                {
                    blocks[i] = new String[blockCount[i]];
                }

               

                i = 0;
                counter = 0;

                for (i = 0; i < NTemp; i++)
                {
                    currentBlock = blocksTemp[i];
                    blockLength = countBlock(currentBlock);
                    appendText("Block " + i + ": " + blockLength + "\n"); 
                    
                    if (blockLength > 0)
                    {
                        assignBlock(currentBlock, counter);
                        counter++;
                    }

                }

            }
            catch 
            {
                appendText("Step 12.4 Get block error!\n");
                input.abmil.setFileInputNameStatus(false);
            }
            appendText("Step 12.4 Get blocks!\n");
            return true;
        }

          /// <summary>
          /// Copies the accepted entries of currentBlock, in order, into blocks[iBlock], which must
          /// already have room for them. Returns how many were copied.
          /// </summary>
          private int assignBlock(String[] currentBlock,int iBlock)
        {
            if (currentBlock == null) 
            {
                return 0;
            }

            int NcurrentBlock=currentBlock.Length;
            int counter = 0;
            for (int i = 0; i < NcurrentBlock; i++)
            {
                if (checkImage(currentBlock[i]))
                {
                    blocks[iBlock][counter]=currentBlock[i];
                    counter++;
                }
            }
            return counter;
    
        }
        #endregion

        #region protected bool step12_Restructure()
        /// <summary>
        /// Rebuilds the blocks with empty ones dropped, and the order matters. init first moves the
        /// arrays aside. N is then reset, because Step12_2_recountN counts up from it. Finally
        /// counts and rows are rebuilt from the Temp arrays.
        /// </summary>
        protected bool step12_Restructure()
        {
            bool b = true;
            b = Step12_1_init();
            if (b == false)
            {
                appendText("Step 12. Restructure block initializtion fail!\n");
                input.abmil.setFileInputNameStatus(false);

                return false;
            }

            N = 0;

            b = Step12_2_recountN();
            // Step12_2_recountN and Step12_4_getBlock report failure through the status, so the
            // status is checked rather than b.
            if (input.abmil.getFileInputNameStatus() == false) 
            {
                return false;
            }

            b = Step12_3_recountBlock();
            if (b == false) 
            {
                return false;
            }

            b = Step12_4_getBlock();
            if (input.abmil.getFileInputNameStatus() == false)
            {
                return false;
            }
          
            return b;
        }
		#endregion

		#region private void appendText(String s) 
		/// <summary>
		/// appendText and setText both forward to input.f.setText.
		/// </summary>
		private
		void appendText(String s) 
        {
            input.f.setText(s);
        }
		#endregion


		#region private void setText(String s) 
		private
		void setText(String s) 
        {
            input.f.setText(s);
        }
		#endregion

	}
}
