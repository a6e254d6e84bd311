/*
 * Runs an N-by-M match between two image libraries and writes each match. Compare_doubleLoop and
 * Compare_doubleLoop_2007 follow the same steps with their own list fields: check both libraries
 * and lists exist, check that the first signature of each has as many attributes as bound_type,
 * then for every signature of the first list scan the whole second list. A pair is written only if
 * compareRecord accepts it and the engine's score reaches its threshold; countsum totals matches
 * across the run.
 */
using System ;
using Peldador.TransApplet80.ImageLibrary80 ;
using Peldador.TransApplet80.ImageSignature80 ;
using Peldador.TransApplet80.Helper80 ;
using Peldador.TransApplet80.ImageSignaturList80 ;
using Peldador.TransApplet80.SortinEngine80 ;

namespace Peldador.TransApplet80.MatchingEngineSorted80 {

	/**
	 * 
	 * This class serve as interface between public object 
	 * and internal data structure.
	 * 
	 * This Low Level Signature Comparison object.  It has the same Library Candidate as
	 * one of Higher Signatures
	 * 
	 * */

	public class MatchingEngineSortedObjectLow :MatchingEngineSortedObjectData {

	/**
	* Construct a object using the calling object
	*/
	public MatchingEngineSortedObjectLow(MatchingEngine abmbiln1)
        : base(abmbiln1)
        {
	}


	/*
	* A helper function to test the number of attribute of signature.
	*/
	protected bool testTemplateVsLib(
	Peldador.TransApplet80.ImageSignature80.ImageSignature80 trainTemplate,
	Peldador.TransApplet80.ImageSignature80.ImageSignature80 libTemplate
	) 
    {
		// All three counts must be equal, since bound_type is indexed by attribute position.
		int n1 = trainTemplate.getNumberOfAttributes();
		int n2 = libTemplate.getNumberOfAttributes();
		int n3 = bound_type.Length ;

		if(n1 ==n2 && n1 == n3) return true ;
		return false;
	}

	private bool testBothLib(
	ImageLibrary a1_lib, 
	ImageLibrary a2_lib) 
    {

		if(a1_lib == null) { appendText("No Input data a1! \n") ;
		return false ;
		}
		if(a2_lib == null) { appendText("No Input data a2! \n") ;
		return false ;
		}		
		return true ;
	}


	private ImageSignatureList a2_y,a1_y ;
	private bool testBothArray() 
	{
		if(a1_y == null) { appendText("Signature array 1 fails! \n") ;
		return false ;
		}
		if(a2_y == null) { appendText("Signature array 2 fails! \n") ;
		return false ;
		}		
		return true ;
	}

	/**
	 *  Main IDS alogrithm: compare record with Accumulated scale.
	 */
	 protected bool Compare_doubleLoop(ImageLibrary a1_lib, ImageLibrary a2_lib)
	 {

		// Stops at the first failing check and returns false; the attribute test compares only the
		// first item of each list.
		bool bb ;
		long i,j;
		
		if(canPrint)appendText("1. test both lib.\n");
		bb = testBothLib(a1_lib, a2_lib);
		if(!bb) return false ;

		if(canPrint)appendText("2. test both array.\n");
		a1_y = a1_lib.getList();
		i = a1_y.getN();
		
		if(canPrint)appendText("Array1: " + i + "\n");
		
		a2_y = a2_lib.getList();
		j = a2_y.getN();
		
		if(canPrint)appendText("Array1: " + j + "\n");

		bb = testBothArray();
		if(!bb) return false ;
		
		if(canPrint)appendText("3. test both array.\n");

		// Reset positions both lists on their first item for the attribute test.
		a1_y.Reset();
		a2_y.Reset();
		bb = testTemplateVsLib(a1_y.CurrentItem(), a2_y.CurrentItem());
		if(!bb) {

		setText("Image Template MisMatch in N: M Matching:\n");
		appendText("a1.txt file: " + a1_y.getM() + "\n");
		appendText("a2.txt file: " + a2_y.getM() + "\n");
		appendText("Training Length: " + bound_type.Length + "\n");
		
		return false ;
		}
		
		if(canPrint)appendText("Test completed.\n");

		return Compare_doubleLoop_start();
	}

	private bool singleLoop_Start( int i, 
	ImageSignature80.ImageSignature80 x ) 
    {

		try {
			ImageSignature80.ImageSignature80 y;
			int l = 0;
			
			// Each group starts with the probe's path, lists each matching path with its score,
			// and ends with the empty-string separator.
			appendText1(x.getImagePath() + x.getImageName());
			
			long n2=a2_y.getN();

			int iKount=0;
			// The second list is reset for every probe, so each probe sees all of its items.
			a2_y.Reset();
			
			while(!a2_y.EndOfList())
			{
				
				y = a2_y.CurrentItem();
				
				// compareRecord is a cheap filter; only surviving pairs get scored and tested
				// against the threshold.
				if(	compareRecord(x,y))
				{
				
				int j1 = abmbiln.meLayer.abmbilnsc.getScore(x, y, bound, abmtga);
				if (j1 >= abmbiln.getThreshold()) {

				l++;

				appendText1(y.getImagePath() + y.getImageName());
				appendText2(""+ abmbiln.meLayer.abmbilnsc.getScore(x, y, bound, abmtga));
				}
				}
			a2_y.Advance();
			iKount++;
			}
			// Matches are added only when the whole scan completes; an exception returns false
			// with this probe's matches uncounted.
			countsum += l;
			appendText1("");
			return true;

		}

		catch (Exception exception) {
			appendText(exception.ToString() +"\n");
			return false;
		}
	}
	int countsum = 0 ;

	private bool Compare_doubleLoop_start() 
	{
		// Reset here so each run totals its own matches.
		countsum = 0;
		try {
			
			long n1 = a1_y.getN();
			int i = 0 ;
			a1_y.Reset();
			while(!a1_y.EndOfList())
			{
			
			// At probe indexes 9, 19, 29 and so on, a newline goes to setText.
			if ((i % 10) == 9) {
				abmbiln.setText("\n");
			}

			ImageSignature80.ImageSignature80 x = a1_y.CurrentItem() ;
			bool bret = singleLoop_Start(i,x);
			// A failed probe ends the run before the total is written.
			if(!bret) return false;
				
			a1_y.Advance();
			i++;

			}

		} catch (Exception exception) {
			appendText(exception.ToString()+"\n");
			return false;
		}
		appendText2("Total Number of Matches = " + countsum);
		return true;
	}

	private ImageSignatureList a1_list,a2_list ;
	
	private bool testBothArray_2007() 
	{
		if(a1_list == null) { appendText("Signature array 1 fails! \n") ;
		return false ;
		}
		if(a2_list == null) { appendText("Signature array 2 fails! \n") ;
		return false ;
		}		
		return true ;
	}
	
	/// <summary>
	/// Same checks as Compare_doubleLoop on a1_list and a2_list, which are kept apart from a1_y and
	/// a2_y.
	/// </summary>
	protected bool Compare_doubleLoop_2007(ImageLibrary a1_lib, ImageLibrary a2_lib)
	 {
		bool bb ;
		int i,j;
		
		if(canPrint)appendText("1. test both lib.\n");
		bb = testBothLib(a1_lib, a2_lib);
		if(!bb) return false ;

		if(canPrint)appendText("2. test both array.\n");
		a1_list = a1_lib.getList();
		i = a1_list.getN();
		
		if(canPrint)appendText("Array1: " + i + "\n");
		
		a2_list = a2_lib.getList();
		j = a2_list.getN();
		
		if(canPrint)appendText("Array1: " + j + "\n");

		bb = testBothArray_2007();
		if(!bb) return false ;
		
		if(canPrint)appendText("3. test both array.\n");

		a1_list.Reset();
		a2_list.Reset();
		bb = testTemplateVsLib(a1_list.CurrentItem(), a2_list.CurrentItem());
		if(!bb) {

		setText("Image Template MisMatch in N: M Matching:\n");
		appendText("a1.txt file: " + a1_list.getM() + "\n");
		appendText("a2.txt file: " + a2_list.getM() + "\n");
		appendText("Training Length: " + bound_type.Length + "\n");
		
		return false ;
		}
		
		if(canPrint)appendText("Test completed.\n");

		return Compare_doubleLoop_start_2007();
	}


	private bool Compare_doubleLoop_start_2007() 
	{
		countsum = 0;
		try {
			
			a1_list.Reset();
			int i = 0 ;
			while(!a1_list.EndOfList())
			{
			
			if ((i % 10) == 9) {
				abmbiln.setText("\n");
			}

			ImageSignature80.ImageSignature80 x,y;
			
			x = a1_list.CurrentItem() ;
			// Advance comes after the probe, so the scan keeps the current item until it finishes.
			bool bret = singleLoop_Start_2007(i,x);
			if(!bret) return false;
				
			i++;
			a1_list.Advance();

			}

		} catch (Exception exception) {
			appendText(exception.ToString()+"\n");
			return false;
		}
		appendText2("Total Number of Matches = " + countsum);
		return true;
	}
	
	private bool singleLoop_Start_2007( int i, 
	ImageSignature80.ImageSignature80 x ) 
    {
		try {
			ImageSignature80.ImageSignature80 y;
			int l = 0;
			
			appendText1(x.getImagePath() + x.getImageName());
			
			a2_list.Reset();

			int iKount=0;
			while(!a2_list.EndOfList()) 
				{
				y = a2_list.CurrentItem();
				
				if(	compareRecord(x,y))	{
				
				int j1 = abmbiln.meLayer.abmbilnsc.getScore(x, y, bound, abmtga);
				
				
				if (j1 >= abmbiln.getThreshold()) {
		
				l++;
		
				appendText1(y.getImagePath() + y.getImageName());
				appendText2(""+ abmbiln.meLayer.abmbilnsc.getScore(x, y, bound, abmtga));
				}
				}
				// The second list must be advanced in every step, matched or not, or the loop
				// would not end.
				iKount++;
				a2_list.Advance();
			}
			
			countsum += l;
			appendText1("");
			return true;

		}

		catch (Exception exception) {
			appendText(exception.ToString() +"\n");
			return false;
		}
	}

	}
	
}
