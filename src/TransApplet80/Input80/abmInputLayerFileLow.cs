/*
 * Turns a text list of image paths into blocks of lines, then keeps only the entries that pass the
 * image checks. Child classes call the protected steps in order. step6 counts the lines, step7
 * reads them into lines, and step8 counts the blank-separated blocks into N. step9 sizes each
 * block, step10 copies the lines into blocks, and a step12 variant rebuilds blocks with only the
 * valid entries, dropping blocks that end up empty. Each step reports failure by writing to a.f
 * and setting a.abmil's file-input status to false, and callers check that status rather than only
 * the return value.
 */
using System;
using System.Windows.Forms;
using System.IO; // To get DirectoryInfo

namespace Peldador.TransApplet80.Input80 {
	/// <summary>
	/// abmInputLayerFileLow is the base class which will be inherited by
	/// Segmented and UnSegmented children classes.
	/// The input file can be either segmented (via key points) or unsegmented.
	/// Each segment is a block. 
	/// </summary>
	internal class abmInputLayerFileLow {

	/// <summary>
	/// Owner object: a.f receives every message, a.abmil holds the status flag that each step sets
	/// false on failure, and a.abmif.imageStatus is one of the two tests an entry must pass in
	/// step12.
	/// </summary>
	private Input80 a;
	/// <summary>
	/// Line count from step6; step7 sizes lines with it.
	/// </summary>
	protected int NLines;
	/// <summary>
	/// File lines after relToAbs. Blank lines are kept as they are, so they still split blocks.
	/// </summary>
	protected string [] lines;
	/// <summary>
	/// Number of blocks. step8 sets it, then step12 resets it to 0 and recounts only the blocks
	/// with at least one valid entry.
	/// </summary>
	protected int N;
	/// <summary>
	/// Entries per block, indexed like blocks.
	/// </summary>
	int [] blockCount;
	protected string [][] blocks;
	/// <summary>
	/// Parallel to blocks at the same [block][entry] index. Only the segmented restructure fills
	/// these arrays.
	/// </summary>
	public string [][] blocksPath;
	public string [][] blocksName;
	public string [][] blocksID;
	public int    [][] blocksX;
	public int    [][] blocksY;
	public int    [][] blocksW;
	public int    [][] blocksH;
	/// <summary>
	/// Copies of N, blockCount and blocks from before the restructure. Step12_1_init sets them and
	/// the recount steps read them.
	/// </summary>
	private int      NTemp;
	private int []   blockCountTemp;
	private string[][] blocksTemp;
	private bool canPrint = false; // By default, print error, but not step information

	
	/// <summary>
	/// One parser reused for every line on the segmented path. Each setData overwrites its previous
	/// state, so its values must be read right after parsing.
	/// </summary>
	private pathNameIDXYWHKey pni;
	
	public abmInputLayerFileLow(Input80 a1) {
	   a = a1;
	   pni = new pathNameIDXYWHKey();
	}

	/*****************************************************************
	 *
	 * STEP6 --- Read the content of the file to a string array.
	 *           Each line ends with new line character.
	 *           Count the lines.
	 *
	 *****************************************************************/
	protected bool step6_getContent(string sFileName) {
			
		// First of two reads of the file: it only counts lines into NLines, which step7 then uses
		// to size lines.
		string sBaseFile = sFileName;
		// The existence check comes first because OpenText below runs outside the try, so opening
		// a missing file there would throw uncaught.
		if(!File.Exists(sBaseFile)) {
			a.f.setText("Invalid file: \""+sBaseFile+"\"\n"+
						"Please enter a valid file!\n");
			a.abmil.setFileInputNameStatus(false);
			return false;
		}

		FileInfo f = new FileInfo(sBaseFile);
		StreamReader sr = f.OpenText();
		String sl;
		int     i = 0;
		try {
			// ReadLine is called once more than there are lines, the last call returning null, so
			// i ends one too high. For example, a 3-line file gives i = 4 and NLines = 3.
			do {
				sl = sr.ReadLine();
				i++;
			} while (sl!=null);
			sr.Close();
			f = null;
		} 
		catch {
			  a.f.setText("Cannot read from file: "+sBaseFile+"\n");
			  a.abmil.setFileInputNameStatus(false);
			  return false;
		}

		NLines = i-1 ;
		
		// An empty file fails here, before step7 reads it a second time.
		if(NLines == 0) {
			appendText("Number of lines in file, "+sBaseFile+", is 0!\n");
			a.abmil.setFileInputNameStatus(false);
			return false;
		}
			   
		if(canPrint) {
			a.f.appendText("Step 6. The file has "+NLines+" lines.\n");
		}
			   
		return true;
	}

	/// <summary>
	/// Joins a relative path line to the current directory. Blank lines and lines under three
	/// characters come back unchanged, so blank separators survive for step8. A line whose second
	/// and third characters are ":\" is kept as absolute, as is one starting with "/". For example,
	/// ".\a.jpg", "\a.jpg" and "a.jpg" all become current directory + separator + "a.jpg".
	/// </summary>
	internal string relToAbs(String sTmp) {
		if(isBlank(sTmp)) {
			return sTmp;
		}
			
		if(sTmp.Length < 3) {
			return sTmp;
		}
			   
		char [] cT = sTmp.ToCharArray();
		char c0 = cT[0];
		char c1 = cT[1];
		char c2 = cT[2];
		if((c1 == ':' && c2 == '\\') || c0 == '/') {
			return sTmp;
		}
			   
		String sCurrentDir = Directory.GetCurrentDirectory();
		if(c0 == '.' && c1 == '\\') {
			return sCurrentDir + Path.DirectorySeparatorChar + sTmp.Substring(2);
		}
			   
		if(c0 == '\\') {
			return sCurrentDir + Path.DirectorySeparatorChar + sTmp.Substring(1);
		}
			   
		return sCurrentDir + Path.DirectorySeparatorChar + sTmp;
	}

	/*****************************************************************
	 *
	 * STEP7 --- Assign the number of lines for lines.
	 *
	 *****************************************************************/
	protected bool step7_AssignLine(string sFileName, int NumOfLine) {
		
		// Reads the file a second time into lines, an array sized by step6's count. If the file
		// has gained lines since then, the write past the end throws and the catch below reports
		// it.
		lines = null;
		lines = new string [NumOfLine];
			
		try {
			FileInfo f = new FileInfo(sFileName);
			StreamReader sr = f.OpenText();
			String sl;
			int     i = 0;
			do {
				sl     = sr.ReadLine();
				if(sl!=null) {
					// Each line goes through relToAbs, so every later step sees paths already
					// joined to the current directory.
					lines[i] = relToAbs(sl);
				}
				i++;
			}
			while(sl!=null);
			sr.Close();
			f = null;
		} 
		catch {
			a.f.setText("Cannot read from file: "+sFileName+"\n"+
						" or array index out of bound!\n");
			a.abmil.setFileInputNameStatus(false);
			return false;
		}

		if(canPrint) {
			a.f.appendText("Step 7. Read from file.\n");
		}

		return true;
	}

	/// <summary>
	/// True for null, or for a string made only of spaces, tabs and newlines. An empty line also
	/// counts as blank, since 0 blank characters equals its length of 0.
	/// </summary>
	private bool isBlank(String s) {
		if(s==null) { 
			return true;
		}
		int b = 0;
		char [] cT = s.ToCharArray();
		for(int i = 0; i<s.Length; i++) {
			if( cT[i] == ' ' || cT[i] == '\t' || cT[i] == '\n') {
				b++;
			}
		}
		if(b==s.Length) {
			return true;
		}
		return false;
	}

	/*****************************************************************
	 *
	 * STEP8 --- Get the number of blocks.
	 *
	 *****************************************************************/
	protected int step8_readN() {
		// Counts blocks as runs of non-blank lines. i0 is 0 at the start or after a blank line and
		// 1 inside text, and n0 rises on each change from 0 to 1. For example, the lines a, b,
		// blank, blank, c give 2.
		int		i0 = 0; // 0 in bank space, 1 in text space.
		int		n0 = 0;
		int		i;

		try {
			for(i = 0; i<lines.Length; i++) {
				switch(i0) {
					case 0:
						{
							if(isBlank(lines[i])) {
								i0 = 0;
							}
							else {
								n0++;
								i0 = 1;
							}
							continue;
						}
					// Inside text the switch falls through to the check below, which only updates
					// i0 and counts nothing.
					case 1:
						break;
					default:
						continue;
				}
				if(isBlank(lines[i])) {
					i0 = 0;
				}
				else {
					i0 = 1;
				}
			}

			if(canPrint) {
				appendText("N = " + n0 + "\n");
			}
		} 
		catch {
			appendText("Step 8. File Input reading error, array index out of bounds\n");
			a.abmil.setFileInputNameStatus(false);
			return 0;
		}

		// With zero blocks the method still returns 0 but sets the status false, and the caller
		// stops on that status.
		if(n0==0) {
				appendText("Step 8. File Input reading error, input has no data!\n");
				a.abmil.setFileInputNameStatus(false);
		}

		if(canPrint) {
			appendText("Step 8. Find the number of blocks, "+ n0 + "!\n");
		}

		return n0;
	}

	/*****************************************************************
	 *
	 * STEP9 --- Get the block counts for every block.
	 *
	 *****************************************************************/
	protected bool step9_getBlockCount() {
		// Fills blockCount[j] with the length of the j-th block, using the same blank-line rule as
		// step8. b0 is 1 at the start or after a blank line, and a block's count is stored at the
		// first blank line after it. For example, a, b, blank, c gives counts 2 and 1.
		try {
			// Sized N+1, one more than the number of blocks step8 found.
			blockCount = new int [N+1];
			int		n0 = 0;
			int		b0 = 1;
			int		i,j;

			j = 0;

			n0 = 0;
			for(i = 0; i<lines.Length; i++) {
				if(!isBlank(lines[i])) {
					n0++;
					b0=0;
				}
				else {
					if(b0==0) {
						b0=1;
						blockCount[j] = n0;
						if(canPrint) {
							appendText("Block "+j+": "
							+ blockCount[j] + "!\n");
						}
						j++;
							n0=0;
					}
				}
			}

			// A last block with no blank line after it has not been stored yet, so it is recorded
			// here.
			if(lines.Length > 0) {
				if(b0==0) {
					blockCount[j] = n0;
					if(canPrint) {
						appendText("Block "+j+": "
						+ blockCount[j] + "!\n");
					}
				}
			}
			
		} 
		catch {
			// Failure is signalled only through the status flag; the method still returns true.
			appendText("Step 9. Find block counts error!\n");
			a.abmil.setFileInputNameStatus(false);
		}

		if(canPrint) {
			appendText("Step 9. Find block counts!\n");
		}
		return true;
	}

	/// <summary>
	/// Writes the count of each block from 0 to N-1 in a single message.
	/// </summary>
	private void step9_test() {
		String sTemp = "";
		for(int i = 0; i<N; i++) {
			sTemp = sTemp + i + ". " + blockCount[i] + "\n";
		}
		appendText(sTemp);
	}

	/*****************************************************************
	 *
	 * STEP10 --- Get the blocks.
	 *
	 *****************************************************************/
	protected bool step10_getBlock() {
		// Copies non-blank lines into blocks[j][k], where k counts within a block and j moves on
		// at the first blank line after one. Each row is sized from step9's counts, so step9 must
		// run first. A single block of length 0 is rejected as having no data.
		if(N==0) {
				appendText("Step 10. File Input reading error, input has no data!\n");
				a.abmil.setFileInputNameStatus(false);
				return false;
		}
		if(N==1) {
			if(blockCount[0]==0) {
				appendText("Step 10. File Input reading error, input has no data!\n");
				a.abmil.setFileInputNameStatus(false);
				return false;
			}
		}

		try {
			blocks = new string [N+1][];
			int		i,j,k;
			for(i = 0; i<N; i++) {
				blocks[i] = new string [blockCount[i]];
			}

			int		n0 = 0;
			int		b0 = 1;

			k = 0;

			n0 = 0;
			j = 0;
			for(i = 0; i<lines.Length; i++) {
				if(!isBlank(lines[i])) {
					blocks[j][k] = lines[i];
					k++;
					n0++;
					b0=0;
				}
				else {
					if(b0==0) {
						b0=1;
						// Rewrites the count found while copying; for an unchanged file it equals
						// step9's value.
						blockCount[j] = n0;
						k = 0;
						if(canPrint) {
							appendText("Block "+j+": "
							+ blockCount[j] + "!\n");
						}
						j++;
							n0=0;
					}
				}
			}
		} 
		catch {
			appendText("Step 10. Get block error!\n");
			a.abmil.setFileInputNameStatus(false);
		}
		if(canPrint) {
			appendText("Step 10. Get blocks!\n");
		}
		return true;
	}

	/*****************************************************************
	 *
	 * STEP11 --- Print the blocks.
	 *
	 *****************************************************************/
	protected void step11_print() {
		// Builds one text listing each block's length and its numbered entries, and writes it in
		// one call. Does nothing unless canPrint is set.
		if(!canPrint) {
		   return;
		}
		String sTemp = "";
			
		try {
			for(int j = 0; j<N; j++) {
				sTemp = sTemp + "Block "+j+". Length = "+blockCount[j] +"\n";
				int i;

				for(i=0; i<blockCount[j]; i++) {
				   sTemp = sTemp + i + ". " + blocks[j][i] + "\n";
				}
				sTemp = sTemp + "\n";

			}
		} 
		catch {
			appendText("Step 11. Print block error!\n");
			a.abmil.setFileInputNameStatus(false);
		}
		appendText(sTemp);
	}

	/// <summary>
	/// Moves the current blocks into the Temp fields and clears them, so the recount steps rebuild
	/// blocks from scratch. Fails if either array is still null.
	/// </summary>
	private bool Step12_1_init() {
		if(blocks==null) {
			return false;
		}
		if(blockCount==null) {
			return false;
		}
		blocksTemp    = blocks;
		NTemp         = N;
		blockCountTemp= blockCount;
		blocks        = null;
		blockCount    = null;
		if(canPrint) {
		   appendText("Step 12.1 Restructure block initializtion!\n");
		}
		return true;
	}


	/// <summary>
	/// An entry is valid only when a.abmif.imageStatus accepts it and the file exists.
	/// </summary>
	private bool checkImage(String sTmp) {
		if(!a.abmif.imageStatus(sTmp)) {
			return false;
		}
		if(!File.Exists(sTmp)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Number of entries in one block that pass checkImage; 0 for a null block.
	/// </summary>
	private int countBlock(String [] currentBlock) {
		if(currentBlock==null) {
			return 0;
		}
		int i = currentBlock.Length;
		int n = 0;
		for(int m = 0; m<i; m++) {
			if(checkImage(currentBlock[m])) {
				n++;
			}
		}
		return n;
	}

	/// <summary>
	/// Adds to N one for each block in blocksTemp with at least one valid entry, so N must be 0
	/// beforehand. If no block qualifies, the step fails and sets the status false.
	/// </summary>
	private bool Step12_2_recountN() {
		if(blocksTemp == null) {
			return false;
		}
			
		String [] currentBlock = null;
		int       c            = 0;
			
		for(int m = 0; m<NTemp; m++) {
			currentBlock = blocksTemp[m];
			c           = countBlock(currentBlock);
			if(canPrint) {
			    appendText("Block "+ m + ": " + c + "\n");
			}
			if(c>0) {
				N++;
			}
		}
		if(N==0) {
				appendText("Step 12.2 File Input reading error, input has no valid data!\n");
				a.abmil.setFileInputNameStatus(false);
				return false;
		}
		if(canPrint) {
			appendText("Step 12.2 Restructure: block recount, "+ N + "!\n");
		}
		return true;
	}

	/// <summary>
	/// Allocates blocks and blockCount with N slots and writes each kept block's valid count at a
	/// packed index k. For example, valid counts 2, 0, 3 in blocksTemp give N = 2 and blockCount
	/// {2, 3}.
	/// </summary>
	private bool Step12_3_recountBlock() {
		blocks = new String [N][];
		blockCount = new int [N];
		if(blocksTemp == null) {
			return false;
		}
		if(blockCount == null) {
			return false;
		}

		String [] currentBlock = null;
		int       c            = 0;
		int       j            = 0;
		int       k            = 0;
		for(j = 0; j<NTemp; j++) {
			currentBlock = blocksTemp[j];
			c            = countBlock(currentBlock);
			if(canPrint) {
			   appendText("Block "+ j + ": " + c + "\n");
			}
			if(c>0) {
				blockCount[k] = c;
				k++;
			}
		}
		if(canPrint) {
			appendText("Step 12.3 Restructure: Get block recount!\n");
		}
		return true;
	}

	/// <summary>
	/// Sizes each new row from blockCount, then copies the valid entries through assignBlock. It
	/// skips empty blocks by the same rule as Step12_3, so j stays in step with k. Validity is
	/// checked again here, and the counts must match those Step12_3 stored for the writes to fit
	/// their rows.
	/// </summary>
	private bool Step12_4_getBlock() {
		if(blockCount == null) {
			return false;
		}
		int b = 0;
		int j = 0;
		String [] currentBlock = null;
		int    c               = 0;
		try {
			for(b = 0; b<N; b++) {
				blocks[b] = new String [blockCount[b]];
			}
			b = 0;
			j = 0;
			for(b = 0; b<NTemp; b++) {
				currentBlock = blocksTemp[b];
				c            = countBlock(currentBlock);
				if(canPrint) {
				   appendText("Block "+ b + ": " + c + "\n");
				}
				if(c>0) {
					assignBlock(currentBlock,j);
					j++;
				}
			}
		} 
		catch {
			appendText("Step 12.4 Get block error!\n");
			a.abmil.setFileInputNameStatus(false);
		}
		if(canPrint) {
			appendText("Step 12.4 Get blocks!\n");
		}
		return true;
	}

	/// <summary>
	/// Writes the valid entries of currentBlock, in their order, into blocks[iBlock] and returns
	/// how many were written.
	/// </summary>
	private int assignBlock(String [] currentBlock, int iBlock) {
		if(currentBlock==null) {
			return 0;
		}
		int i = currentBlock.Length;
		int n = 0;
		for(int m = 0; m<i; m++) {
			if(checkImage(currentBlock[m])) {
				blocks[iBlock][n] = currentBlock[m];
				n++;
			}
		}
		return n;
	}

	/*****************************************************************
	 *
	 * STEP12 --- Restructure the blocks, make sure validity.
	 *
	 *****************************************************************/
	protected bool step12_Restructure() {

		// Runs the four restructure steps in order. Init must come first because the recounts read
		// the Temp fields, and N is zeroed because Step12_2 adds to it. Steps 12.2 and 12.4 are
		// judged by the status flag, steps 12.1 and 12.3 by their return value.
		bool rtValue = true;
			
		rtValue = Step12_1_init();
		if(!rtValue) {
			appendText("Step 12. Restructure block initializtion fail!\n");
			a.abmil.setFileInputNameStatus(false);
			return false;
		}
			
		N = 0;
		rtValue = Step12_2_recountN();
		if(!a.abmil.getFileInputNameStatus()) {
			return false;
		}
			
		rtValue = Step12_3_recountBlock();
		if(!rtValue) {
			return false;
		}

		rtValue = Step12_4_getBlock();
		if(!a.abmil.getFileInputNameStatus()) {
			return false;
		}
			
		return rtValue;
	}


	/// <summary>
	/// Like step11_print, but also prints each entry's parallel path, name, ID, X, Y, W and H
	/// values, separated by tabs.
	/// </summary>
	protected void step11_print_Segmented() {
		if(!canPrint) {
			return;
		}
		String sTemp = "";
			
		try {
			for(int j = 0; j<N; j++) {
				sTemp = sTemp + "Block "+j+". Length = "+blockCount[j] +"\n";
				int i;

				for(i=0; i<blockCount[j]; i++) {
					sTemp = sTemp + i + ". " + blocks[j][i] + 
							"\t" + blocksPath[j][i] +
							"\t" + blocksName[j][i] +
							"\t" + blocksID[j][i] + 
							"\t" + blocksX[j][i] + 
							"\t" + blocksY[j][i] + 
							"\t" + blocksW[j][i] + 
							"\t" + blocksH[j][i] + 
							"\n";
				}
				sTemp = sTemp + "\n";

			}
		} 
		catch {
			appendText("Step 11. Print block error!\n");
			a.abmil.setFileInputNameStatus(false);
		}
		appendText(sTemp);
	}

	/// <summary>
	/// Same sequence as step12_Restructure, but the _Segmented steps also fill the parallel
	/// metadata arrays.
	/// </summary>
	protected bool step12_Restructure_Segmented() {

		bool rtValue = true;
			
		rtValue = Step12_1_init();
		if(!rtValue) {
			appendText("Step 12. Restructure block initializtion fail!\n");
			a.abmil.setFileInputNameStatus(false);
			return false;
		}
			
		N = 0;

		rtValue = Step12_2_recountN_Segmented();
		if(!a.abmil.getFileInputNameStatus()) {
			return false;
		}
			
		rtValue = Step12_3_recountBlock_Segmented();
		if(!rtValue) {
			return false;
		}

		rtValue = Step12_4_getBlock_Segmented();
		if(!a.abmil.getFileInputNameStatus()) {
			return false;
		}
			
		return rtValue;
	}

	/// <summary>
	/// Parses the line with pni, then requires the parsed file to exist and its absolute path to
	/// pass a.abmif.imageStatus.
	/// </summary>
	private bool checkImage_Segmented(String sTmp) {
		pni.setData(sTmp);
		if(!pni.getFileExist()) {
			return false;
		}
		if(!a.abmif.imageStatus(pni.getAbsolutePath())) {
			return false;
		}
		return true;
	}

	private int countBlock_Segmented(String [] currentBlock) {
		if(currentBlock==null) {
			return 0;
		}
		int i = currentBlock.Length;
		int n = 0;
		for(int m = 0; m<i; m++) {
			if(checkImage_Segmented(currentBlock[m])) {
				n++;
			}
		}
		return n;
	}

	/// <summary>
	/// Segmented counterpart of Step12_2_recountN, judging entries with checkImage_Segmented.
	/// </summary>
	private bool Step12_2_recountN_Segmented() {
		if(blocksTemp == null) {
			return false;
		}
			
		String [] currentBlock = null;
		int       c            = 0;
			
		for(int m = 0; m<NTemp; m++) {
			currentBlock = blocksTemp[m];
			c           = countBlock_Segmented(currentBlock);
			if(canPrint) {
			    appendText("Block "+ m + ": " + c + "\n");
			}
			if(c>0) {
				N++;
			}
		}
		if(N==0) {
				appendText("Step 12.2 File Input reading error, input has no valid data!\n");
				a.abmil.setFileInputNameStatus(false);
				return false;
		}
		if(canPrint) {
			appendText("Step 12.2 Restructure: block recount, "+ N + "!\n");
		}
		return true;
	}

	/// <summary>
	/// Also allocates the outer arrays of blocksPath through blocksH, each with N rows like blocks.
	/// </summary>
	private bool Step12_3_recountBlock_Segmented() {
		blocks = new String [N][];
		blockCount = new int [N];
		if(blocksTemp == null) {
			return false;
		}
		if(blockCount == null) {
			return false;
		}
			
		blocksPath = new String [N][];
		blocksName = new String [N][];
		blocksID   = new String [N][];
		blocksX    = new int [N][];
		blocksY    = new int [N][];
		blocksW    = new int [N][];
		blocksH    = new int [N][];

		String [] currentBlock = null;
		int       c            = 0;
		int       j            = 0;
		int       k            = 0;
		for(j = 0; j<NTemp; j++) {
			currentBlock = blocksTemp[j];
			c            = countBlock_Segmented(currentBlock);
			if(canPrint) {
			   appendText("Block "+ j + ": " + c + "\n");
			}
			if(c>0) {
				blockCount[k] = c;
				k++;
			}
		}
		if(canPrint) {
			appendText("Step 12.3 Restructure: Get block recount!\n");
		}
		return true;
	}

	/// <summary>
	/// Parses each valid line again with pni. It stores the absolute path in blocks, and the parsed
	/// fields at the same [iBlock][n] position in the parallel arrays.
	/// </summary>
	private int assignBlock_Segmented(String [] currentBlock, int iBlock) {
		if(currentBlock==null) {
			return 0;
		}
		int i = currentBlock.Length;
		int n = 0;
		for(int m = 0; m<i; m++) {
			if(checkImage_Segmented(currentBlock[m])) {
				pni.setData(currentBlock[m]);
				blocks[iBlock][n] = pni.getAbsolutePath();
				blocksPath[iBlock][n]=pni.getPath();
				blocksName[iBlock][n]=pni.getName();
				blocksID[iBlock][n]=pni.getID();
				blocksX[iBlock][n]=pni.geX();
				blocksY[iBlock][n]=pni.getY();
				blocksW[iBlock][n]=pni.getW();
				blocksH[iBlock][n]=pni.getH();
				n++;
			}
		}
		return n;
	}

	/// <summary>
	/// Sizes every parallel row of each kept block from blockCount. Then it fills them through
	/// assignBlock_Segmented, skipping blocks with no valid entry just as Step12_3 did.
	/// </summary>
	private bool Step12_4_getBlock_Segmented() {
		if(blockCount == null) {
			return false;
		}
		int b = 0;
		int j = 0;
		String [] currentBlock = null;
		int    c               = 0;
		try {
			for(b = 0; b<N; b++) {
				blocks[b]     = new String [blockCount[b]];
				blocksPath[b] = new String [blockCount[b]];
				blocksName[b] = new String [blockCount[b]];
				blocksID[b]   = new String [blockCount[b]];
				blocksX[b]    = new int [blockCount[b]];
				blocksY[b]    = new int [blockCount[b]];
				blocksW[b]    = new int [blockCount[b]];
				blocksH[b]    = new int [blockCount[b]];

			}
			b = 0;
			j = 0;
			for(b = 0; b<NTemp; b++) {
				currentBlock = blocksTemp[b];
				c            = countBlock_Segmented(currentBlock);
				if(canPrint) {
				   appendText("Block "+ b + ": " + c + "\n");
				}
				if(c>0) {
					assignBlock_Segmented(currentBlock,j);
					j++;
				}
			}
		} 
		catch {
			appendText("Step 12.4 Get block error!\n");
			a.abmil.setFileInputNameStatus(false);
		}
		if(canPrint) {
			appendText("Step 12.4 Get blocks!\n");
		}
		return true;
	}

	/// <summary>
	/// Every message goes to a.f.
	/// </summary>
	private void appendText(String s) {
		a.f.appendText(s);
	}

	private void setText(String s) {
		a.f.setText(s);
	}
	}// END of class abmInputLayerFileLow
}
