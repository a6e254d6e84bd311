/*
 * Holds the shared settings and working state of the neural-net code: symmetry and sensitivity
 * codes, image sizes, file paths, pixel-count bounds, and a text box for messages. Scan results
 * live in the current bm_order and bm_index lists and the segment fields. update1Pass files these
 * under a class slot and starts fresh lists, and assign1Pass copies a slot back into the current
 * fields, so a caller saves each class after filling it and restores it before use. setMinimum and
 * setMaximum walk bm_order up to its end marker, and the abm31 methods move cursors over imgPos
 * and imgWeight.
 */
namespace Peldador.TransApplet80.NeuralNetInterface80
{

using System;
using System.Windows.Forms;
using System.IO;

    public class NeuralNetParameters
	{
	   /// <summary>
	   /// End-of-list marker: the loops over bm_order stop when CurrentItem returns this value, so
	   /// a real entry that equals 65000 would end the walk early.
	   /// </summary>
	   public const int EOL = 65000; 
	   public const int EOL0 = 6;
	   /// <summary>
	   /// The x and y variants share a value (1, 2, 3, 4 and 6), so a comparison against these
	   /// codes cannot tell the axes apart.
	   /// </summary>
	   public const int SymxTranslation1D = 1;
	   public const int SymyTranslation1D = 1;
	   public const int SymxScaling1D = 2;
	   public const int SymyScaling1D = 2;
	   public const int SymxTranslation2D = 3;
	   public const int SymyTranslation2D = 3;
	   public const int Symxytranslation2D = 3;
	   public const int SymxScaling2D = 4;
	   public const int SymyScaling2D = 4;
	   public const int SymxyScaling2D = 4;
	   public const int SymzRotate2D = 5;
	   public const int SymzRotatexScaling2D = 6;
	   public const int SymzRotateyScaling2D = 6;
	   public const int SymzRotatexyScaling2D = 6; 
	   public const int abmNormalSensitive = 0;
	   public const int abmSensitive = 1;
	   public const int abmSensitivePlus = 2;
	   public const int abmInsensitive = 3;
	   public const int abmInsensitivePlus = 4;
	   public const int bm_TestTrainFile = 0;
	   public const int bm_shareware = 0;



	   public RichTextBox display; 
	   public int neuralW = 100;
	   public int neuralH = 100;
	   public int N=0;
	   public int n1=0;
	   public int m1=0;
	   public int minimumPixels=10000;
	   public int MAXELEMENTS=1000;
	   public int MAXCLASS = 31;
	   public int bm_SymStart = -1;
	   /// <summary>
	   /// Current working lists; update1Pass replaces them with new lists, and assign1Pass points
	   /// them at a saved slot.
	   /// </summary>
	   internal IntList bm_order;
	   internal IntList bm_index;
	   public int maximumPixels = 0;
	   public int bm_SymEnd = -1;
 
	    public int smallTranSegmentx0;
		public int smallTranSegmenty0;
		public int smallTranSegmentx1;
		public int smallTranSegmenty1;
		public int smallTranSegmentXstart;
		/// <summary>
		/// Per-class slots indexed 0 to MAXCLASS-1, filled by update1Pass and read back by
		/// assign1Pass.
		/// </summary>
		internal IntList[] bm_order1;
		internal IntList[] bm_index1;
		public int[] minimumPixels1;
		public int[] maximumPixels1;
		public int[] smallTranSegmentx0_1;
		public int[] smallTranSegmenty0_1;
		public int[] smallTranSegmentx1_1;
		public int[] smallTranSegmenty1_1;
		public int[] smallTranSegmentXstart_1;


	   internal Stream Instream;
	   internal Stream InstreamUse;
	   internal Stream InstreamR;
	   internal Stream Outstream;


	   /// <summary>
	   /// These paths are resolved against the working directory once, when the object is built, so
	   /// a later directory change does not move them.
	   /// </summary>
	   public string Trainfilename = Path.Combine(Directory.GetCurrentDirectory(), "example1a.txt");
	   public string Retrainfilename = Path.Combine(Directory.GetCurrentDirectory(), "example1a.txt");
	   public string recognition1 = Path.Combine(Directory.GetCurrentDirectory(), "example1b.txt"); 
	   public string Outputfilename = Path.Combine(Directory.GetCurrentDirectory(), "example1c.txt");
	   public string UserDistfilename = Path.Combine(Directory.GetCurrentDirectory(), "example1.usd");
	   public string Helpfilename = Path.Combine(Directory.GetCurrentDirectory(), "example1a.txt"); 
	   public int bm_Symx;
	   public int bm_Symy;
	   public int bm_SymxScale;
	   public int bm_SymyScale;
	   public int bm_SymzRotate;
	   public int bm_SymxDim = -1;
	   public int bm_SymyDim = -1;
	   public int SetOfSymmetryIndex;
	   public int bm_line = -1;
	   public int bm_line2 = -1;
	   public int bm_line3 = -1;
	   public int bm_line4 = -1;
	   public int bm_line5 = -1;
	   public int blurring;
	   public int rotationType;
	   public int translationType;
	   public int scalingType;
	   public int type;
	   public int segmentSize;
	   public int[] imgPos;
	   public long[] imgWeight;
	   public int imgPosI;
	   public int imgWeightI;
	   public int advisorBlurringSum;
	   public int advisorBlurringCount;
	   public int advisorIntWeightSum;
	   public int advisorIntWeightCount;
	   public int advisorSensitivitySum;
	   public int advisorSensitivityCount;


	   private int trainCode = 1762498456;
	   private int retrainCode = 1456756769;
	   private int recognitionCode = 1980567378;


	   public int sensitivity = 50;
	   public int weightCut = 100;




	    /// <summary>
	    /// Sizes every per-class array with MAXCLASS, which is already 31 from its initializer
	    /// here; changing MAXCLASS afterwards does not resize them.
	    /// </summary>
	    public NeuralNetParameters(RichTextBox display)
	    {
	        this.display = display; 
	       bm_order = new IntList();
	       bm_index = new IntList();
	       bm_order1 = new IntList[MAXCLASS];
	       bm_index1= new IntList[MAXCLASS];
	       minimumPixels1 = new int[MAXCLASS];
		   maximumPixels1 = new int[MAXCLASS];
		   smallTranSegmentx0_1 = new int[MAXCLASS];
		   smallTranSegmenty0_1 = new int[MAXCLASS];
	       smallTranSegmentx1_1 = new int[MAXCLASS];
		   smallTranSegmenty1_1 = new int[MAXCLASS];
		   smallTranSegmentXstart_1 = new int[MAXCLASS];
	    }


		/// <summary>
		/// Files the current scan under class x, which must be 0 to 30 or the array index throws.
		/// The slot keeps the list objects themselves, so new lists are created afterwards; without
		/// that step, the next class's scan would write into the saved lists.
		/// </summary>
		public void update1Pass(int x)
		{
		 bm_order1[x] = bm_order;
		 bm_index1[x] = bm_index;
		 minimumPixels1[x] = minimumPixels;
		 maximumPixels1[x] = maximumPixels;
		 smallTranSegmentx0_1[x] = smallTranSegmentx0;
		 smallTranSegmenty0_1[x] = smallTranSegmenty0;
		 smallTranSegmentx1_1[x] = smallTranSegmentx1;
		 smallTranSegmenty1_1[x] = smallTranSegmenty1;
		 smallTranSegmentXstart_1[x] = smallTranSegmentXstart;

		 bm_order = new IntList();
		 bm_index = new IntList();	 
		}

		/// <summary>
		/// Restores class x into the current fields. The lists are shared with the slot, so later
		/// changes to them also change the saved copy, and a slot that was never filled gives null
		/// lists.
		/// </summary>
		public void assign1Pass(int x)
		{
		 bm_order = bm_order1[x];
		 bm_index = bm_index1[x];
		 minimumPixels = minimumPixels1[x];
		 maximumPixels = maximumPixels1[x];
		 smallTranSegmentx0 = smallTranSegmentx0_1[x];
		 smallTranSegmenty0 = smallTranSegmenty0_1[x];
		 smallTranSegmentx1 = smallTranSegmentx1_1[x];
		 smallTranSegmenty1 = smallTranSegmenty1_1[x];
		 smallTranSegmentXstart = smallTranSegmentXstart_1[x];
		}

	 /// <summary>
	 /// Replaces the whole display text instead of appending to it, so earlier messages are
	 /// cleared.
	 /// </summary>
	 public void error(String errorMsg)
	   {
	     setText(errorMsg);
	   }

	 /// <summary>
	 /// Cursor pattern: abm31a1 or abm31b1 sets the index to -1, then each abm31a or abm31b moves
	 /// it up before abm31a2 or abm31b2 writes there. A write right after a reset would use index
	 /// -1 and throw. The constructor does not allocate imgPos or imgWeight, so they must be set
	 /// first.
	 /// </summary>
	 public void abm31a()
	   {
	     imgPosI++;
	   }
	 public void abm31b()
	   {
	     imgWeightI++;
	   }
	 public void abm31a1()
	   {
	     imgPosI = -1;
	   }
	 public void abm31b1()
	   {
	     imgWeightI = -1;
	   }

	 public void abm31a2(int x)
	   {
	     imgPos[imgPosI] = x;
	   }
	 public void abm31b2(long x)
	   {
	     imgWeight[imgWeightI] = x;
	   }


	//---------------------------filter image for training -------------

	public void setMinimum()
	{
	  int a;
	  // Starting from N caps the result at N. With entries 400, 250 and 900 and N at 10000, the
	  // result is 250; an empty list, whose first item is EOL, gives N.
	  int b = N;

	  bm_order.Reset();
	  while (bm_order.CurrentItem() != NeuralNetParameters.EOL)
	  {
	    a = bm_order.CurrentItem();
	    if (b > a)
	      b = a;
	    bm_order.Advance();
	  }

	  minimumPixels = b;
	 }

	 /// <summary>
	 /// Maps the square pixel counts 100², 90², 80², 70², 60² and 50² to a step size times sign;
	 /// for example, sign -1 and N 4900 give -25. Any other N returns -1 whatever the sign. The
	 /// parameter N hides the field N.
	 /// </summary>
	 public long weightGap(int sign, int N)
	   {
              
                        if (N == 10000)
                        {
                          return sign * 50;
                        }
                        else if (N == 8100)
                        {
                          return  sign * 35;
                        }
                        else if (N == 6400)
                        {
                          return  sign * 30;
                        }
                        else if (N == 4900)
                        {
                          return  sign * 25;
                        }
                        else if (N == 3600)
                        {
                          return  sign * 25;
                        }
                        else if (N == 2500)
                        {
                          return  sign * 13;
                        }
                        else 
                        {
                          return -1;
                        }
                   }




	 public void setMaximum()
	 {
	   int a;
	   // Starting at 0 means an empty list leaves maximumPixels at 0 and a negative entry is never
	   // picked.
	   int b = 0;

	   bm_order.Reset();
	   while (bm_order.CurrentItem() != NeuralNetParameters.EOL)
	   {
	     a = bm_order.CurrentItem();
	     if (b < a)
	       b = a;
	     bm_order.Advance();
	   }

	   maximumPixels = b;
	  }



      /// <summary>
      /// Zeroes the six advisor sums and counts so that a new round of accumulation starts from
      /// nothing.
      /// </summary>
      public void advisor()
	   {
	     advisorBlurringSum = 0;
	     advisorBlurringCount = 0;
	     advisorIntWeightSum = 0;
	     advisorIntWeightCount = 0;
	     advisorSensitivitySum = 0;
	     advisorSensitivityCount = 0;
	   }





/// <summary>
/// Adds to the display text, unlike error, which overwrites it.
/// </summary>
internal void appendText(string s)
{
display.AppendText(s); 
}
private void setText(string s)
{
display.Text = s; 
}


	}

}
