using System;
using System.Windows.Forms;
using System.IO;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.TransApplet80.NeuralNetInterface80
{
    /// <summary>
    /// subsystem 1 for PolyNeural Network. This module contains all the training, exmination, cross validation and testing
    /// predictions.
    /// </summary>
    public class NeuralNetParametersSeg
    {
        /// <summary>
        /// To signal the end of an event.
        /// </summary>
        public const int EOL = 65000;

        /// <summary>
        /// To singal the end of an event for the compression case.
        /// </summary>
        public const int EOL0 = 6;

        /// <summary>
        /// X Translation's NN code.
        /// </summary>
        public const int SymxTranslation1D = 1;

        /// <summary>
        /// Y Translation's NN code.
        /// </summary>
        public const int SymyTranslation1D = 1;

        /// <summary>
        /// X scaling's NN code.
        /// </summary>
        public const int SymxScaling1D = 2;

        /// <summary>
        /// Y scaling's NN code.
        /// </summary>
        public const int SymyScaling1D = 2;

        /// <summary>
        /// X translation for 0.5D, X translation only in X=constant rows. 
        /// </summary>
        public const int SymxTranslation2D = 3;

        /// <summary>
        /// Y translation for 0.5D, Y translation only in Y=constant columns. 
        /// </summary>
        public const int SymyTranslation2D = 3;

        /// <summary>
        /// X/Y translation for 2D. 
        /// </summary>
        public const int Symxytranslation2D = 3;

        /// <summary>
        /// X Scaling for 0.5D, X Scaling only in X=constant rows. 
        /// </summary>
        public const int SymxScaling2D = 4;

        /// <summary>
        /// Y Scaling for 0.5D, Y Scaling only in Y=constant columns. 
        /// </summary>
        public const int SymyScaling2D = 4;

        /// <summary>
        /// X/Y Scaling for 2D.
        /// </summary>
        public const int SymxyScaling2D = 4;

        /// <summary>
        /// Curve Rotation for 0.5D, Rotate the curve only. 
        /// </summary>
        public const int SymzRotate2D = 5;

        /// <summary>
        /// Curve Rotation plus X Scaling for 2D.
        /// </summary>
        public const int SymzRotatexScaling2D = 6;

        /// <summary>
        /// Curve Rotation plus Y Scaling for 2D.
        /// </summary>
        public const int SymzRotateyScaling2D = 6;

        /// <summary>
        /// Curve Rotation plus X/Y Scaling for 2D.
        /// </summary>
        public const int SymzRotatexyScaling2D = 6;

        /// <summary>
        /// Normal Sensitive in NN ABM.
        /// </summary>
        public const int abmNormalSensitive = 0;

        /// <summary>
        /// Sensitive in NN ABM.
        /// </summary>
        public const int abmSensitive = 1;

        /// <summary>
        /// Sensitive Plus in NN ABM.
        /// </summary>
        public const int abmSensitivePlus = 2;

        /// <summary>
        /// Insensitive in NN ABM.
        /// </summary>
        public const int abmInsensitive = 3;

        /// <summary>
        /// Insensitive Plus in NN ABM.
        /// </summary>
        public const int abmInsensitivePlus = 4;

        /// <summary>
        /// To check whether we should make 0 for None random Train/Test file, or 1 for Random.
        /// </summary>
        public const int bm_TestTrainFile = 0;    /* random for Test/Train file */

        /// <summary>
        /// To check whether the NN shareware version is activated.
        /// </summary>
        public const int bm_shareware = 0;
 
        /// <summary>
        /// The output displayer
        /// </summary>
        public RichTextBox display;

        /// <summary>
        /// The dimensionality of the input space, total number of pixels.
        /// </summary>
        public int N;

        /// <summary>
        /// Total number of categories.
        /// </summary>
        public int n1;

        /// <summary>
        /// Total number of variables.
        /// </summary>
        public int m1;

        /// <summary>
        /// Segmented file order.
        /// </summary>
        internal IntList bm_order;

        /// <summary>
        /// Segmented file Index.
        /// </summary>
        internal IntList bm_index;

        /// <summary>
        /// Segmented file auxiliary.
        /// </summary>
        internal IntList bm_aux;

        /// <summary>
        /// VIT segment in NN, x starting point.
        /// </summary>
        public int xSegStart;

        /// <summary>
        /// VIT segment in NN, y starting point.
        /// </summary>
        public int ySegStart;

        /// <summary>
        /// VIT segment in NN, x length.
        /// </summary>
        public int xSegLength;

        /// <summary>
        /// VIT segment in NN, y length.
        /// </summary>
        public int ySegLength;

        /// <summary>
        /// VIT segment in NN, angle.
        /// </summary>
        public int segAngle;

        /// <summary>
        /// setMinimum and setMaximum set the pixel bounds; update1Pass saves all of these per class
        /// and assign1Pass brings them back.
        /// </summary>
        public int minimumPixels, maximumPixels, smallTranSegmentx0, smallTranSegmenty0;
        public int smallTranSegmentx1, smallTranSegmenty1, smallTranSegmentXstart;

        /// <summary>
        /// Slots are null until update1Pass stores lists for that class index.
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

        /// <summary>
        /// No member of this class opens or closes these streams.
        /// </summary>
        internal System.IO.Stream Instream;
        internal System.IO.Stream InstreamUse;
        internal System.IO.Stream InstreamR;

        internal System.IO.Stream Outstream;

        public int neuralW = 100;
        public int neuralH = 100;

        /// <summary>
        /// -1 marks an unset symmetry range and dimension.
        /// </summary>
        public int bm_SymStart = -1;
        public int bm_SymEnd = -1;
        public int bm_SymxDim = -1;
        public int bm_SymyDim = -1;
        public int bm_Symx;
        public int bm_Symy;
        public int bm_SymxScale;
        public int bm_SymyScale;
        public int bm_SymzRotate;
        public int SetOfSymmetryIndex;

        public int bm_line = -1;
        public int bm_line2 = -1;
        public int bm_line3 = -1;
        public int bm_line4 = -1;
        public int bm_line5 = -1;

        /// <summary>
        /// MAXCLASS sizes every per-class array in the constructor. Changing it afterwards does not
        /// resize them, so indices stay 0..30.
        /// </summary>
        public int MAXELEMENTS = 1000;
        public int MAXCLASS = 31;
        /// <summary>
        /// Bare names resolve against the working directory current when a file is opened, not when
        /// this object is built.
        /// </summary>
        public string Trainfilename = "example1a.txt";
        public string Retrainfilename = "example1a.txt";
        public string recognition1 = "example1b.txt";
        public string Outputfilename = "example1c.txt";
        public string UserDistfilename = "example1.usd";
        public string Helpfilename = "example1a.txt";

        /// <summary>
        /// The encrypted code for the software.
        /// </summary>
        private int trainCode = 1762498456;
        private int retrainCode = 1456756769;
        private int recognitionCode = 1980567378;
        
        /// <summary>
        /// Abm sensitivity level.
        /// </summary>
        public int sensitivity = 50;
        
        /// <summary>
        /// Abm weight cut level.
        /// </summary>
        public int weightCut = 100;
        
        /// <summary>
        /// Abm blurring method that chosen by users.
        /// </summary>
        public int blurring;

        /// <summary>
        /// Rotation in NN symmetry.
        /// </summary>
        public int rotationType;
        
        /// <summary>
        /// Translation in NN symmetry.
        /// </summary>
        public int translationType;

        /// <summary>
        /// Scaling in NN symmetry.
        /// </summary>
        public int scalingType;

        /// <summary>
        /// Data file type defined in NN.
        /// </summary>
        public int type;

        /// <summary>
        /// VIT segment size.
        /// </summary>
        public int segmentSize;

        /// <summary>
        /// The list of image positions.
        /// </summary>
        public int[] imgPos;

        /// <summary>
        /// Array which represent image weights.
        /// </summary>
        public long[] imgWeight;
    
        /// <summary>
        /// Image position that needs to be recorded per event.
        /// </summary>
        public int imgPosI;

        /// <summary>
        /// Image weight that needs to be recorded per event.
        /// </summary>
        public int imgWeightI;

        /// <summary>
        /// advisor() zeroes each sum together with its count.
        /// </summary>
        public int advisorBlurringSum;
        public int advisorBlurringCount;

        public int advisorIntWeightSum;
        public int advisorIntWeightCount;

        public int advisorSensitivitySum;
        public int advisorSensitivityCount;

        public NeuralNetParametersSeg(RichTextBox display)
        {
            this.display = display;
            bm_order = new IntList();
            bm_index = new IntList();
            // bm_aux is made only here; update1Pass neither saves nor replaces it, so it is shared
            // by every class.
            bm_aux = new IntList();
            bm_order1 = new IntList[MAXCLASS];
            bm_index1 = new IntList[MAXCLASS];
            minimumPixels1 = new int[MAXCLASS];
            maximumPixels1 = new int[MAXCLASS];

            smallTranSegmentx0_1 = new int[MAXCLASS];
            smallTranSegmenty0_1 = new int[MAXCLASS];
            smallTranSegmentx1_1 = new int[MAXCLASS];
            smallTranSegmenty1_1 = new int[MAXCLASS];
            smallTranSegmentXstart_1 = new int[MAXCLASS];
        }

        public void update1Pass(int x)
        {
            // Keeps references to the current lists and then starts new ones, so later inserts go
            // to fresh lists and the stored class stays as it was.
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

        public void assign1Pass(int x)
        {
            // Takes the stored lists by reference, so Reset and Advance on bm_order afterwards
            // move the stored list's read position too. x must be 0..MAXCLASS-1 or the array
            // access throws IndexOutOfRangeException.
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

        public void error(string errorMsg)
        {
            setText(errorMsg);
        }

        public void abm31a()
        {
            // abm31a1 must run first; it puts the index at -1 so this first step reaches 0.
            imgPosI++;
        }


        public void abm31b()
        {
            imgWeightI++;
        }

        public void abm31a1()
        {
            // Index -1 means no position is recorded yet; abm31a2 at -1 throws
            // IndexOutOfRangeException.
            imgPosI = -1;
        }

        public void abm31b1()
        {
            imgWeightI = -1;
        }

        public void abm31a2(int x)
        {
            // imgPos must be allocated by the caller; the write goes to the slot abm31a last
            // reached.
            imgPos[imgPosI] = x;
        }

        public void abm31b2(long x)
        {
            // Same rule as abm31a2, applied to imgWeight and its own index.
            imgWeight[imgWeightI] = x;
        }

        /// <summary>
        /// To set the minimum value for the VIT segment, array index starts from minimumPixels.
        /// </summary>
        public void setMinimum()
        {
            int k1;
            // Starting at N caps the minimum at N, which is also what a list holding only EOL
            // yields.
            int i1 = N;

            bm_order.Reset();            // set everypointer to bm_order
            // The loop stops only on EOL, so bm_order must end with it; the read position is left
            // on the EOL entry.
            while (bm_order.CurrentItem() != EOL)
            {
                k1 = bm_order.CurrentItem();
                if (i1 > k1)
                {
                    i1 = k1;
                }
                bm_order.Advance();
            }
            minimumPixels = i1;
        }

        /// <summary>
        /// Calculates the difference in image weights to determining whether a variation in weight justifies
        /// adding a new image position object.
        /// </summary>
        /// <param name="sign">Sign of the image weight, the direction of which to travel.</param>
        /// <param name="N">Total number of image positions in file currently being used.</param>
        /// <returns>Image weight difference</returns>
        public long weightGap(int sign, int N)
        {
            // N here is the parameter, not the field. Only N equal to 100², 90², 80², 70², 60² or
            // 50² has a gap, and 4900 and 3600 share 25. Example: sign -1 with N 8100 gives -35,
            // and N 5000 gives -1 for either sign.
            if (N == 10000)
                return sign * 50;
            if (N == 8100)
                return sign * 35;
            if (N == 6400)
                return sign * 30;
            if (N == 4900)
                return sign * 25;
            if (N == 3600)
                return sign * 25;
            if (N == 2500)
                return sign * 13;
            return -1;
        }

        public void setMaximum()
        {
            int k1;
            // Starting at 0 means a list of only EOL, or of only negative entries, yields 0.
            int i1 = 0;

            bm_order.Reset();            // set everypointer to bm_order
            // Same EOL rule as setMinimum: bm_order must end with it.
            while (bm_order.CurrentItem() != EOL)
            {
                k1 = bm_order.CurrentItem();
                if (i1 < k1)
                {
                    i1 = k1;
                }
                bm_order.Advance();
            }
            maximumPixels = i1;
        }
        
        /// <summary>
        /// To reset the advisor parameters since the dataset has been changed/updated.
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
        /// Append message to displayer.
        /// </summary>
        /// <param name="s"></param>
        internal void appendText(string s)
        {
            // AppendText keeps earlier output while setText replaces all of it. display must not
            // be null, and as a WinForms control it belongs on its UI thread.
            display.AppendText(s);
        }

        /// <summary>
        /// Set message to displayer.
        /// </summary>
        /// <param name="s"></param>
        private void setText(string s)
        {
            display.Text = s;
        }
    }
}
