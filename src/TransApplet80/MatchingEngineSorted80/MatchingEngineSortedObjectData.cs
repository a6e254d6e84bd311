/*
 * Filters pairs of image signatures attribute by attribute before any scoring. setTrainingInput
 * must run first: it stores per-attribute absolute limits (bound), relative limits
 * (bound_percent), modes (bound_type) and two DataStructureNF objects whose getYMax gives a
 * further limit per attribute and current sum. compareRecord sets currentSum from attribute 0,
 * sends each attribute to a compareInt variant and tolerates a limited number of failures;
 * compareRecord_Diagnosis reports the first failing attribute instead. Text goes either to the
 * owning MatchingEngine or to three abmFile writers.
 */
using System ;
using System.Text;
using Peldador.TransApplet80.ImageLibrary80 ;
using Peldador.TransApplet80.ImageSignature80 ;
using Peldador.TransApplet80.Results_1N80 ;
using Peldador.TransApplet80.Helper80 ;
using Peldador.TransApplet80.MatchingEngineTraining80 ;
using Peldador.TransApplet80.MatchingEngineTrainingBF80 ;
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

	public class MatchingEngineSortedObjectData {
	protected char c =(char) 13;
	public MatchingEngine abmbiln;
	public Results_1N out63;
	private int iOutputType =0;
	
	protected StringBuilder sb;
	internal abmFile abmf;
	internal abmFile abmf1;
	internal abmFile abmf2;
	
	/// <summary>
	/// Indexed by attribute position: bound is the absolute difference limit, bound_percent the
	/// relative one.
	/// </summary>
	protected  int[] bound;
	protected int[] bound_percent;
	/// <summary>
	/// Mode 1 selects compareInt_x, 2 compareInt_y, 3 marks two attributes checked together by the
	/// four-argument compareInt, anything else compareInt0.
	/// </summary>
	protected  int[] bound_type;

	/// <summary>
	/// For attribute indexes above 0, getYMax(index, currentSum) gives a second limit: abmtga for
	/// absolute differences, abmtga1 for relative ones.
	/// </summary>
	protected DataStructureNF abmtga ;
	protected DataStructureNF abmtga1 ;

	internal bool canPrint = false ;

	internal bool isVersion2007 = true ;


	/*
	* Initial this object with its calling object
	*/
    public MatchingEngineSortedObjectData(MatchingEngine abmbiln1)
        {
		abmbiln = abmbiln1 ;
		out63 = new Results_1N(abmbiln1.display);
	
		// abmf gets plain text, abmf1 HTML links, abmf2 links with inline images.
		abmf = new abmFile(abmbiln1.msg);
		abmf1 = new abmFile(abmbiln1.msg);
		abmf2 = new abmFile(abmbiln1.msg);
	 }


     /*
	  * Given the Data Structure  DataNF and NormNF, this method set the comparison
	  * boundary (bound) and the comparison percentage boundary (bound_percent).
	  */
	 public bool setTrainingInput(DataStructureNF abmtga_in, DataStructureNF abmtga1_in, 
	int[] bound1, int[] bound_percent1, int[] bound_type1, int lCut, int hCut, int iOut)
	 {
		// Each argument is stored as soon as it passes its null check, so a false return can leave
		// earlier fields replaced and later ones unchanged.
		if(abmtga_in == null) return false ;
		abmtga = abmtga_in ;
		if(abmtga1_in == null) return false ;
		abmtga1 = abmtga1_in ;
		
		if(bound1 == null) return false ;
		bound = bound1 ;
		
		if(bound_percent1 == null) return false ;
		bound_percent = bound_percent1 ;
		
		if(bound_type1 == null) return false ;
		bound_type = bound_type1 ;
			
		lowCut = lCut ;
		highCut = hCut ;

		return true ;
	 }

	 private bool compareInt(int i1, int i2, int k)
	 {
     	int i = bound_type[k];
	     if (i == 0)	     return compareInt0(i1, i2, k);
	     if (i == 1)        return compareInt_x(i1, i2, k);
	     if (i == 2) 	     return compareInt_y(i1, i2, k);	     
	     return compareInt0(i1, i2, k);	    
	}

	 /// <summary>
	 /// Average of both signatures' attribute 0, set by compareRecord; getYMax reads it to choose
	 /// the neural limit.
	 /// </summary>
	 private int currentSum = 0;

	private bool compareInt0(int i1, int i2, int k)
	{
		int j = 0;
		int l = 0;
		bool flag = true;
		bool flag1 = true;
		// Four tests, stopping at the first failure: gap against bound[k], then abmtga's limit for
		// k above 0, then relative gap against bound_percent[k] and abmtga1's limit.
		j = Math.Abs(i1 - i2);
		if (j <= bound[k])	flag = true;
		else flag = false;
		if (!flag) return false;
		if (k > 0) {
			if (j <= abmtga.getYMax(k, currentSum)) flag = true;
			else flag = false;
		}
		if (!flag) return false;
		// Relative gap is the difference as a percentage of the mean, truncated: 40 and 60 give 20
		// * 200 / 100 = 40. A zero sum passes and feeds 0 to the neural test.
		l = i1 + i2;
		if (l == 0) {
			flag1 = true;
			j = 0;
		} else {
		    j = Math.Abs(i1 - i2) * 200 /l;
			if (j <= bound_percent[k])	flag1 = true;
			else flag1 = false;
		}
		if (!flag1) return false;
		if (k > 0) {
			if (j <= abmtga1.getYMax(k, currentSum)) flag1 = true;
			else flag1 = false;
		}
		return flag1;
	}

	 private bool compareInt_x(int i1, int i2, int k)
	{
		int j = 0;
		int l = 0;
		int i11 = 0;
		int j1 = 0;
		bool flag = true;
		bool flag1 = true;
		// Same tests as compareInt0, but the gap is the smaller of |i1 - i2| and |i1 + i2 - 72|:
		// 70 and 3 give min(67, 1) = 1. compareInt_y uses 93 instead.
		i11 = Math.Abs(i1-i2);
		j1 = Math.Abs(i1 - 72 + i2);
		j = Math.Min(i11, j1);
		
		if (j <= bound[k])		flag = true;
		else flag = false;
		if (!flag) return false;
		if (k > 0) {
			if (j <= abmtga.getYMax(k, currentSum)) flag = true;
			else flag = false;
		}
		if (!flag) return false;
		l = i1 + i2;
		if (l == 0) {
			flag1 = true;
			j = 0;
		} else {
			j = (Math.Min(i11, j1) * 200 ) /l ;
			if (j <= bound_percent[k])		flag1 = true;
			else flag1 = false;
		}
		if (!flag1) return false;
		if (k > 0) {
			if (j <= abmtga1.getYMax(k, currentSum)) flag1 = true;
			else flag1 = false;
		}
		return flag1;
	}

	 private bool compareInt_y(int i1, int i2, int k)
	{
		int j = 0;
		int l = 0;
		int i11 = Math.Abs(i1-i2);
		int j1 = Math.Abs(i1 - 93 + i2);
		int k1 = Math.Min(i11, j1);

		bool flag = true;
		bool flag1 = true;

		if (k1 <= bound[k])	flag = true;
		else flag = false;
		if (!flag) return false;
		if (k > 0) {
			if (k1 <= abmtga.getYMax(k, currentSum)) flag = true;
			else flag = false;
		}
		if (!flag) return false;
		l = i1 + i2;
		if (l == 0) {
			flag1 = true;
			j = 0;
		} else {
			j= Math.Min(i11, j1) * 200 / l ;
			if (j <= bound_percent[k])	flag1 = true;
			else flag1 = false;
		}
		if (!flag1) return false;
		if (k > 0) {
			if (j <= abmtga1.getYMax(k, currentSum)) flag1 = true;
			else flag1 = false;
		}
		return flag1;
	}

	 /// <summary>
	 /// Checks attributes k and k + 1 together, (i1, j1) from one signature and (i2, j2) from the
	 /// other. The absolute tests accept a crossed match, so (5, 9) against (9, 5) gives gap 0 for
	 /// both; the relative tests use only straight differences, here 4 * 200 / 14 = 57.
	 /// </summary>
	 private bool compareInt(int i1, int i2, int j1, int j2, int k)
	{
		int i11, j11, k11,l1,n,l;
		bool flag = true;
		bool flag1 = true;
		i11 = Math.Abs(i1-i2);
		j11 =Math.Abs(i1-j2);
		k11 = Math.Min(i11, j11);
		if (k11 <= bound[k])		flag = true;
		else return false;
		if (k > 0)	{
			if (k11 <= abmtga.getYMax(k, currentSum))flag = true;
			else return false;
		}


		i11 = Math.Abs(j1 - j2);
		j11 =Math.Abs(j1 - i2);
		k11 = Math.Min(i11, j11);

		if (k11 <= bound[k + 1])	flag = true;
		else return false;
		if (k > 0) {
			if (k11 <= abmtga.getYMax(k + 1, currentSum)) flag = true;
			else return false;
		}

		l1 = i1 + i2;
		k11=Math.Abs(i1-i2);
		if (l1 == 0) {
			flag1 = true;
			l = 0;
		} else {
		    l = k11 * 200 /l1 ;
			if (l <= bound_percent[k]) flag1 = true;
			else return false;
		}
		

		if (k > 0) {
			if (l <= abmtga1.getYMax(k, currentSum)) flag = true;
			else return false;
		}

		n = j1 + j2;
		k11 = Math.Abs(j1-j2);
		if (n == 0) {
			flag1 = true;
			l = 0;
		} else {
			l = k11 * 200 /n ;
		
			if (l <= bound_percent[k + 1])	flag1 = true;
			else return false;
		}

		if (k > 0) {
			if (l <= abmtga1.getYMax(k + 1, currentSum))
				flag = true;
			else
				return false;
		}

		if(!flag) return false;
		
		if(!flag1) return false;		

		return true;
	}

	 private int lowCut = 0 ;
	 private int highCut = 10000 ;
	 private bool belowLowCuts(int sum) {
		if (canPrint) appendText(" sum < lowCut : " + sum + " " + lowCut);
		if (sum < lowCut) return true;
		return false;
	}

	 private bool aboveHighCuts(int sum) {
		if (sum > highCut)
			return true;
		else
			return false;
	}

	 private bool doCompare(
	ImageSignature80.ImageSignature80 c1) 
    {
		bool flag = true;
		int i = c1.getSignatureAttributes(0);
		flag = belowLowCuts(i);
		
		if(canPrint)appendText(" "+flag);
		
		if (flag)
			return false;

		flag = aboveHighCuts(i);

		if(canPrint)appendText(" "+flag);

		if (flag)
			return false;
		return true;
	}

	/*
	* Test of Sensitivity Contribution.
	*/

	private int getSensitivityContribution(int i1, int i2, int k)
	{
		// Overshoot beyond the limit (getYMax, or bound[0] at k 0): 0 within it, else 1 +
		// overshoot * 10 / (1 + limit). Limit 9, gap 29 give 1 + 20 * 10 / 10 = 21.
		int j = 0;
		int l = 0;
		int i11=0;
		if (k > 0)
			j = abmtga.getYMax(k, currentSum);
		else
			j = bound[0];
		i11 = Math.Abs(i1 - i2);
		if (i11 <= j)
			return 0;
		else
			return 1 + (i11 - j) * 10 / (1 + j);
	}


	 internal bool compareRecord(
	ImageSignature80.ImageSignature80 c1,
	ImageSignature80.ImageSignature80 c2)
    {
		bool flag = true;
		int i = c1.getNumberOfAttributes();
		int j = c2.getNumberOfAttributes();
		int k = Math.Min(i, j);
		// The record fails once more attributes fail than blurring allows or summed overshoot
		// exceeds sensitivity.
		int l = abmbiln.getBlurring();
		int i11 = abmbiln.getSensitivity();
		int j11 = 0;
		int k11 = 0;
		// Only the first k - 2 attributes are compared, k being the smaller attribute count.
		for (int l11 = 0; l11 < k - 2 && flag; l11++) {
			int bstophigh = bound_type[l11];
			if (bstophigh != 3) {
				int i12 = c1.getSignatureAttributes(l11);
				int j12 = c2.getSignatureAttributes(l11);
				if (l11 == 0) {
					currentSum = (i12 + j12) / 2;
				}
				flag = compareInt(i12, j12, l11);
				if (!flag) {
					j11++;
					k11 += getSensitivityContribution(i12, j12, l11);
					bool flag1 = j11 <= l;
					bool flag2 = k11 <= i11;
					flag = flag1 && flag2;
				}
			}
		}

		if (!flag) return false;

		// Type-3 attributes are taken two at a time (the extra l11++); failures add to j11 from
		// the first pass, and only blurring decides.
		for (int l11 = 0; l11 < k - 2 && flag; l11++) {
			int bstophigh = bound_type[l11];
			if (bstophigh == 3) {
			    int i12 = c1.getSignatureAttributes(l11);
				int j12 = c2.getSignatureAttributes(l11);
				int k12 = c1.getSignatureAttributes(l11 + 1);
				int l12 = c2.getSignatureAttributes(l11 + 1);
				flag = compareInt(i12, j12, k12, l12, l11);
				if (!flag) j11++;
				flag = j11 <= l;
				l11++;
			}
		}
		return flag;
	}



	/*
	*  Compare Record with Accumulated Scale
	*/
	 internal long compareRecord_Diagnosis(
	ImageSignature80.ImageSignature80 c1,
	ImageSignature80.ImageSignature80 c2, int iLevel)
        {
		int j;

		// iLevel must be 1 or 2: 0 or below returns -2, above 2 returns -1.
		if(iLevel <= 0) return  -2 ;
		if(iLevel > 2)  return -1 ;


		j = 0;
		int l = 0;
		bool flag = true;

		int i = c1.getNumberOfAttributes();
		int l1 = c2.getNumberOfAttributes();
		int k = Math.Min(i, l1);

		int i2=0;
		
		appendText(
		 "Dimension: " + i + " " + 
		l1 + " " + k + "\n");

		// No failure is tolerated; the loop stops after the first, and i2 has already moved past
		// it, hence i2 - 1.
		for (i2 = 0; i2 < k - 2 && flag; i2++) {

			int bstophigh = bound_type[i2];
			if (bstophigh != 3) {
				j = c1.getSignatureAttributes(i2);
				l = c2.getSignatureAttributes(i2);
				if (i2 == 0) {
					currentSum = (j + l) / 2;
				}
				flag = flag && compareInt(j, l, i2);
			}
		}
		if (!flag) {
			appendText("BioFilter + neural Filter: \n");
			appendText("index = " + (i2 -1) + "\nBioFilter scale = "
			+ bound[i2 - 1] + "\nBioFilter relative = " 
			+ bound_percent[i2 - 1] + "\nNeural Filter sum = " 
			+ currentSum + "\nNeural Filter scale = "
			+ abmtga.getYMax(i2 - 1, currentSum) + "\nimage 1 = " + j
			+ "\nimage 2 = " + l + "\n");

			// Failure at attribute 3 returns -1003; a full pass returns -999.
			return -1 * (1000 + (i2 - 1));
		}

		 else return -999 ;
		 
	}

	 /*
	  * change the content of debugging information.
	  * The <HREF...  is added to help debugging using
	  * web-browser to show images.
	  */
	 private string getHtmlString1(string s) {
		if (s.Equals(""))
			return "<hr>";

			String s1 = "<P><A HREF= \""+s+"\">"+s+"</A></P>";

		return s1;
	}

	private string getHtmlString2(string s) {
		if (s.Equals(""))
			return "<hr>";
		string s1 = "<P><A HREF= \"" + s + "\">" + s 
		+ "</A></P><img  src=\"" + s 
		+ "\"  ><P></P>";
    
		return s1;
	}

	/// <summary>
	/// An empty string gives a horizontal rule in the two HTML outputs, separating result groups.
	/// </summary>
	internal void appendText1(String s) {
		abmf.print(s);
		abmf1.print(getHtmlString1(s));
		abmf2.print(getHtmlString2(s));
	}

	internal void appendText2(String s) {
		abmf.print(s);
		abmf1.print(s);
		abmf2.print(s);
    }
	internal void appendText(String s) {
		abmbiln.appendText(s);
    }

	internal void setText(String s) {
		abmbiln.setText(s);
    }
	}

}
