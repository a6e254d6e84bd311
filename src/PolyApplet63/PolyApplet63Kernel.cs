/*
 * Wraps one shared NeuralNetParameters object and three handlers (training, input-file testing,
 * recognition) behind a flat set of setters, getters and run commands, and reports progress and
 * errors as text in a RichTextBox through Helper80. Setters clamp or check their input and store
 * it in gd; every handler was given gd when it was built, so later runs pick up the new values.
 * The status field sets the main call order: train or train33 sets it, and the retrain, retrieval
 * and recognition methods do not reach their handlers until it is true. Symmetry has an order of
 * its own: setSymDimension must succeed before setSymmetry accepts an index. Each run method that
 * takes an int gate parameter only proceeds when that value equals its matching private constant,
 * and the public no-argument wrappers pass that constant.
 */
using System;
using System.Runtime.CompilerServices;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.NeuralNetInterface80;
using System.Windows.Forms;
using System.Diagnostics;

namespace Peldador.PolyApplet63
{
    /// <summary>
    /// Holds no settings of its own apart from status and symStatus; every other setting lives in
    /// gd, so two kernels never share settings unless a caller shares gd.
    /// </summary>
    public class PolyApplet63Kernel
    {
        /// <summary>
        /// Several of these names share a value, for example both 1D translation names are 1 and
        /// all three 2D translation names are 3. This collapses setSymmetry's checks to the plain
        /// indices 0 through 6.
        /// </summary>
        public const int SymxTranslation1D = 1;
        public const int SymyTranslation1D = 1;
        public const int SymxScaling1D = 2;
        public const int SymyScaling1D = 2;
        public const int SymxTranslation2D = 3;
        public const int SymyTranslation2D = 3;
        public const int SymxyTranslation2D = 3;
        public const int SymxyScaling2D = 4;
        public const int SymzRotate2D = 5;
        public const int SymzRotatexyScaling2D = 6;
        /// <summary>
        /// setSymmetry does not use these private values. Each run method compares its int argument
        /// against one of them and refuses to proceed on a mismatch, and the public wrappers pass
        /// the right one.
        /// </summary>
        private const int SecurityTrain = 1276494311;
        private const int SecurityRetrain = 1389652323;
        private const int Security1N1CAll = 1998290543;
        private const int Security1N1CONE = 1857954332;
        private const int SecurityUserOne = 1986073161;
        private const int SecurityUserAll = 1226086423;
        private const int SecurityRetrieval = 1347428097;
        private const int SecurityLocal = 1579864443;
        /// <summary>
        /// Output target for messages; set() replaces it together with h80 and gd.display so all
        /// three keep writing to the same box.
        /// </summary>
        public RichTextBox display;
        /// <summary>
        /// Created before the handlers in both constructors because each handler constructor
        /// receives it; every setter below writes into it.
        /// </summary>
        public NeuralNetParameters gd;
        private TrainHandler trnh;
        private UserDataTest tu;
        private RecognitionHandler rh;
        /// <summary>
        /// Becomes true only through train(int) on success or train33; every retrain, retrieval and
        /// recognition path checks it first. A later failed train(int) sets it back to false.
        /// </summary>
        internal bool status;
        /// <summary>
        /// Set to true only by a successful setSymDimension; setSymmetry refuses while it is false,
        /// and accepting a 2D index clears it again.
        /// </summary>
        private bool symStatus;
        private Helper80 h80;
        private string abmMessage = "";
        public abmExample example = new abmExample();

        /// <summary>
        /// Builds gd first, then the three handlers that share it, then sets N to the neural area
        /// (height times width) from gd's starting dimensions.
        /// </summary>
        public PolyApplet63Kernel(RichTextBox d)
        {
            this.display = d;
            this.h80 = new Helper80(d);
            this.gd = new NeuralNetParameters(display);
            this.trnh = new TrainHandler(this.gd);
            this.tu = new UserDataTest(this.gd);
            this.rh = new RecognitionHandler(this.gd);
            this.gd.N = this.gd.neuralH * this.gd.neuralW;
        }

        /// <summary>
        /// Same wiring as the other constructor, but writes into a new RichTextBox that is not
        /// placed on any form here; call set() to redirect output.
        /// </summary>
        public PolyApplet63Kernel()
        {
            this.display = new RichTextBox();
            this.h80 = new Helper80(display);
            this.gd = new NeuralNetParameters(display);
            this.trnh = new TrainHandler(this.gd);
            this.tu = new UserDataTest(this.gd);
            this.rh = new RecognitionHandler(this.gd);
            this.gd.N = this.gd.neuralH * this.gd.neuralW;
        }

        /// <summary>
        /// Rebuilds h80 on the new box and updates gd.display so that aboutMessage, which writes
        /// through gd, also uses the new box.
        /// </summary>
        public void set(RichTextBox d)
        {
            this.display = d;
            this.h80 = new Helper80(display);
            this.gd.display = d;
        }

        /// <summary>
        /// Changes N alone; neuralW and neuralH are left as they were, and the next
        /// setRepresentation call overwrites N again.
        /// </summary>
        public void setN(int n)
        {
            gd.N = n;
        }

        public int getN()
        {
            return gd.N;
        }

        public void setStatus(bool b)
        {

        }

        public bool getStatus()
        {
            return true;
        }


        /// <summary>
        /// The same path serves as both the training and the retraining file.
        /// </summary>
        public void setTrainFile(string aFile)
        {
            gd.Trainfilename = aFile;
            gd.Retrainfilename = aFile;
        }

        public void setRecognitionFile(string aFile)
        {
            gd.recognition1 = aFile;
        }

        public void setOutputFile(string aFile)
        {
            gd.Outputfilename = aFile;
        }

        public void setHelpFile(string aFile)
        {
            gd.Helpfilename = aFile;
        }

        public string getHelpFile()
        {
            return gd.Helpfilename;
        }

        public string getOutputFile()
        {
            return gd.Outputfilename;
        }

        public string getTrainFile()
        {
            return gd.Trainfilename;
        }

        public string getRecognitionFile()
        {
            return gd.recognition1;
        }

        /// <summary>
        /// Each open method hands the stored path to openFile, which returns false and prints a
        /// message if starting it throws.
        /// </summary>
        public bool openTrainFile()
        {
            return openFile(getTrainFile());
        }
        public bool openRecognitionFile()
        {
            return openFile(getRecognitionFile());
        }
        public bool openOutputFile()
        {
            return openFile(getOutputFile());
        }

        public bool openHelpFile()
        {
            return openFile(getHelpFile());
        }

        /// <summary>
        /// Passes s unchanged to openFile; no path is built or checked here.
        /// </summary>
        public bool GoToHome(string s)
        {


            return openFile(s);
        }


        /// <summary>
        /// Any exception from Process.Start is caught and becomes a message plus false, so true
        /// means only that the start call did not throw.
        /// </summary>
        public bool openFile(string s)
        {
            try
            {
                Process.Start(s);


            }
            catch
            {
                appendText("Open file, " + s + " fails!\n ");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores up to four increasing break positions and sets bm_line to a regular spacing when
        /// the last two gaps match. Each branch sets the positions it does not use to -1. For
        /// example, 10, 20, 30, 40 gives gaps 10 and 10, so bm_line becomes 10. With 10, 20, 35, 50
        /// the gaps compared are 15 and 15, so bm_line is 15 even though the first gap is 10.
        /// </summary>
        public bool setLineBreaker(int line2, int line3, int line4, int line5)
        {
            // Cleared first so that a branch which finds unequal gaps leaves it at -1.
            gd.bm_line = -1;

            // A first position of zero or below clears every break and returns false; it is the
            // only false result.
            if (line2 <= 0)
            {
                deleteLineBreaker();
                return false;
            }
            else if (line3 <= line2)
            {
                gd.bm_line2 = line2;
                gd.bm_line3 = -1;
                gd.bm_line4 = -1;
                gd.bm_line5 = -1;
            }
            else if (line4 < line3)
            {
                gd.bm_line2 = line2;
                gd.bm_line3 = line3;
                gd.bm_line4 = -1;
                gd.bm_line5 = -1;
                int distance1 = gd.bm_line2;
                int distance2 = gd.bm_line3 - gd.bm_line2;
                if (distance1 == distance2)
                    gd.bm_line = distance1;
            }
            else if (line5 < line4)
            {
                gd.bm_line2 = line2;
                gd.bm_line3 = line3;
                gd.bm_line4 = line4;
                gd.bm_line5 = -1;
                int distance2 = gd.bm_line3 - gd.bm_line2;
                int distance3 = gd.bm_line4 - gd.bm_line3;
                if (distance2 == distance3)
                    gd.bm_line = distance3;
            }
            else
            {
                gd.bm_line2 = line2;
                gd.bm_line3 = line3;
                gd.bm_line4 = line4;
                gd.bm_line5 = line5;
                int distance3 = gd.bm_line4 - gd.bm_line3;
                int distance4 = gd.bm_line5 - gd.bm_line4;
                if (distance3 == distance4)
                    gd.bm_line = distance3;
            }
            return true;
        }

        /// <summary>
        /// Puts every break and the spacing back to -1, the same state the setter leaves when its
        /// first argument is not positive.
        /// </summary>
        public void deleteLineBreaker()
        {
            gd.bm_line2 = -1;
            gd.bm_line3 = -1;
            gd.bm_line4 = -1;
            gd.bm_line5 = -1;
            gd.bm_line = -1;
            appendMessage(" No line breaker");
        }

        public int getLineBreaker1()
        {
            return gd.bm_line2;
        }

        public int getLineBreaker2()
        {
            return gd.bm_line3;
        }

        public int getLineBreaker3()
        {
            return gd.bm_line4;
        }

        public int getLineBreaker4()
        {
            return gd.bm_line5;
        }

        /// <summary>
        /// All output goes through h80, which was built on the current display.
        /// </summary>
        private void appendText(string s)
        {
            h80.appendText(s);
        }

        private void setText(string s)
        {
            h80.appendText(s);
        }

        /// <summary>
        /// Resets only the index. The dimensions and symStatus stay as they were, so setSymmetry
        /// can be called again without re-entering dimensions.
        /// </summary>
        public void deleteSymmetry()
        {
            gd.SetOfSymmetryIndex = 0;
            appendMessage("No symmetry!  ");
        }

        /// <summary>
        /// Clamped to 0 through 100; for example, 150 is stored as 100 and -5 as 0.
        /// </summary>
        public void setSensitivity(int a)
        {
            gd.sensitivity = a;
            if (gd.sensitivity < 0)
                gd.sensitivity = 0;
            if (gd.sensitivity > 100)
                gd.sensitivity = 100;
        }

        public int getSensitivity()
        {
            return gd.sensitivity;
        }

        /// <summary>
        /// Clamped to 0 through 50 before it is stored, so 70 becomes 50. gd is written once, with
        /// the clamped value.
        /// </summary>
        public void setBlurring(int a)
        {
            int blurTemp = a;
            if (blurTemp < 0)
                blurTemp = 0;
            if (blurTemp > 50)
                blurTemp = 50;
            gd.blurring = blurTemp;
        }

        public int getBlurring()
        {
            return gd.blurring;
        }

        /// <summary>
        /// Negative input is stored as 0.
        /// </summary>
        public void setWeightCut(int a)
        {
            gd.weightCut = a;
            if (gd.weightCut < 0)
                gd.weightCut = 0;
            if (gd.weightCut > 100)
                gd.weightCut = 0;
        }

        public int getWeightCut()
        {
            return gd.weightCut;
        }

        /// <summary>
        /// Accepts 0 through 5; any other value is stored as 0.
        /// </summary>
        public void setRotationType(int a)
        {
            if (a >= 0 && a <= 5)
                gd.rotationType = a;
            else
                gd.rotationType = 0;
        }

        public int getRotationType()
        {
            return gd.rotationType;
        }

        /// <summary>
        /// Accepts 0 through 2; anything else becomes 0.
        /// </summary>
        public void setTranslationType(int a)
        {
            if (a >= 0 && a <= 2)
                gd.translationType = a;
            else
                gd.translationType = 0;
        }

        public int getTranslationType()
        {
            return gd.translationType;
        }

        /// <summary>
        /// Accepts 0 through 3; anything else becomes 0.
        /// </summary>
        public void setScalingType(int a)
        {
            if (a >= 0 && a <= 3)
                gd.scalingType = a;
            else
                gd.scalingType = 0;
        }

        public int getScalingType()
        {
            return gd.scalingType;
        }

        /// <summary>
        /// Maps a code to a square grid and sets N to its area. For example, a = 3 gives 70 by 70
        /// and N = 4900. Codes 1 to 5 step down from 90 to 50, and every other code, including 0
        /// and negatives, gives 100 by 100 with N = 10000.
        /// </summary>
        public void setRepresentation(int a)
        {
            if (a == 1)
            {
                gd.neuralW = 90;
                gd.neuralH = 90;
                gd.N = 8100;
                appendMessage("90x90 Representation\n");
            }
            else if (a == 2)
            {
                gd.neuralW = 80;
                gd.neuralH = 80;
                gd.N = 6400;
                appendMessage("80x80 Representation\n");
            }
            else if (a == 3)
            {
                gd.neuralW = 70;
                gd.neuralH = 70;
                gd.N = 4900;
                appendMessage("70x70 Representation\n");
            }
            else if (a == 4)
            {
                gd.neuralW = 60;
                gd.neuralH = 60;
                gd.N = 3600;
                appendMessage("60x60 Representation\n");
            }
            else if (a == 5)
            {
                gd.neuralW = 50;
                gd.neuralH = 50;
                gd.N = 2500;
                appendMessage("50x50 Representation\n");
            }
            else
            {
                gd.neuralW = 100;
                gd.neuralH = 100;
                gd.N = 10000;
                appendMessage("100x100 Representation\n");
            }
        }

        /// <summary>
        /// Inverse of setRepresentation, read from neuralW only; a width that no code produces maps
        /// to 0, the same as 100.
        /// </summary>
        public int getRepresentation()
        {
            if (gd.neuralW == 100) return 0;
            else if (gd.neuralW == 90) return 1;
            else if (gd.neuralW == 80) return 2;
            else if (gd.neuralW == 70) return 3;
            else if (gd.neuralW == 60) return 4;
            else if (gd.neuralW == 50) return 5;
            else return 0;
        }

        /// <summary>
        /// gd.setMinimum computes the value; getMinimumPixels only reads what it stored.
        /// </summary>
        public void setMinimumPixels()
        {
            gd.setMinimum();
        }

        public int getMinimumPixels()
        {
            return gd.minimumPixels;
        }

        /// <summary>
        /// Scales the count up by the blurring percentage and truncates it before comparing. For
        /// example, a = 50 with blurring 20 gives 60.0, then 60, which passes if minimumPixels is
        /// 60 or less.
        /// </summary>
        public bool minRequirement(int a)
        {
            double d1 = a * (1 + (gd.blurring / 100.0));
            int d2 = (int)d1;
            if (d2 >= gd.minimumPixels)
                return true;
            else
                return false;
        }



        public void setMaximumPixels()
        {
            gd.setMaximum();
        }

        public int getMaximumPixels()
        {
            return gd.maximumPixels;
        }

        /// <summary>
        /// Scales the count down by the blurring percentage and allows a margin from weightGap for
        /// the current sensitivity and neural area. For example, a = 100 with blurring 10 gives 90,
        /// which passes when 90 is at most maximumPixels plus that margin.
        /// </summary>
        public bool maxRequirement(int a)
        {
            long dg = gd.weightGap(gd.sensitivity, (gd.neuralH * gd.neuralW));
            double d1 = a * (1 - (gd.blurring / 100.0));
            int d2 = (int)d1;
            if (d2 <= gd.maximumPixels + dg)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clamped to 0 or 1.
        /// </summary>
        public void setSegmentSize(int a)
        {
            gd.segmentSize = a;
            if (gd.segmentSize < 0)
                gd.segmentSize = 0;
            if (gd.segmentSize > 1)
                gd.segmentSize = 1;
        }

        /// <summary>
        /// Stores the five values in order as x0, y0, x1, y1 and Xstart, with no range or ordering
        /// check.
        /// </summary>
        public void setTranSmallSegment(int a1,int a2,int a3,int a4,int a5)
        {
            gd.smallTranSegmentx0 = a1;
            gd.smallTranSegmenty0 = a2;
            gd.smallTranSegmentx1 = a3;
            gd.smallTranSegmenty1 = a4;
            gd.smallTranSegmentXstart = a5;
        }

        public int getSegmentSize()
        {
            return gd.segmentSize;
        }

        /// <summary>
        /// Accepts 0 through 5, but an out-of-range value falls back to 1, not 0 as in the other
        /// type setters.
        /// </summary>
        public void setType(int a)
        {
            if (a >= 0 && a <= 5)
                gd.type = a;
            else
                gd.type = 1;
        }

        public int getType()
        {
            return gd.type;
        }

        /// <summary>
        /// Needs a prior successful setSymDimension, which sets symStatus. Each rejection also
        /// resets the index to 0. Because the named constants equal the plain indices, only 0
        /// through 6 pass the validity test. Each family is then checked against the stored
        /// dimensions before its index is kept.
        /// </summary>
        public bool setSymmetry(int aSym)
        {
            if (!(symStatus))
            {
                appendMessage("Set symmetry dimension first!  ");
                gd.SetOfSymmetryIndex = 0;
                return false;
            }
            bool statSym0 = (aSym == 0);
            bool statSym1 = (aSym == 1 || aSym == SymxTranslation1D || aSym == SymyTranslation1D);
            bool statSym2 = (aSym == 2 || aSym == SymxScaling1D || aSym == SymyScaling1D);
            bool statSym3 = (aSym == 3 || aSym == SymxTranslation2D || aSym == SymyTranslation2D || aSym == SymxyTranslation2D);
            bool statSym4 = (aSym == 4 || aSym == SymxyScaling2D);
            bool statSym5 = (aSym == 5 || aSym == SymzRotate2D);
            bool statSym6 = (aSym == 6 || aSym == SymzRotatexyScaling2D);
            bool statSym = statSym0 || statSym1 || statSym2 || statSym3 || statSym4 || statSym5 || statSym6;
            if (!(statSym))
            {
                appendMessage("Invalid symmetry option!  ");
                gd.SetOfSymmetryIndex = 0;
                return false;
            }
            else
            {
                // Index 0 is accepted even though it turns symmetry off, and symStatus is left
                // set.
                if (aSym == 0)
                {
                    gd.SetOfSymmetryIndex = 0;
                    appendMessage("No symmetry! \n  ");
                }
                else if (statSym1)
                {
                    // For a 1D translation index, the set is rejected only when a y dimension is
                    // present and the x dimension does not equal the count of positions from start
                    // to end inclusive.
                    if (gd.bm_SymyDim > 0 && gd.bm_SymxDim != (gd.bm_SymEnd - gd.bm_SymStart + 1))
                    {
                        appendMessage("Symmetry parameters are inconsistent with 1D x-translation!  ");
                        gd.SetOfSymmetryIndex = 0;
                        return false;
                    }
                    else
                    {
                        gd.SetOfSymmetryIndex = aSym;
                        appendMessage("1D x-translation symmetry!  ");
                        return true;
                    }
                }
                else if (statSym2)
                {
                    if (gd.bm_SymyDim < 0 && gd.bm_SymxDim != (gd.bm_SymEnd - gd.bm_SymStart + 1))
                    {
                        appendMessage("Symmetry parameters are inconsistent with 1D x-scaling!  ");
                        gd.SetOfSymmetryIndex = 0;
                        return false;
                    }
                    else
                    {
                        gd.SetOfSymmetryIndex = aSym;
                        appendMessage("1D x-scale symmetry!  ");
                        return true;
                    }
                }
                else if (statSym3 || statSym4 || statSym5 || statSym6)
                {
                    // For 2D indices, the set is rejected when the x dimension is negative, or
                    // when y is negative and the product of x and y does not match the position
                    // count.
                    if (gd.bm_SymxDim < 0 || (gd.bm_SymyDim < 0 && gd.bm_SymxDim * gd.bm_SymyDim != (gd.bm_SymEnd - gd.bm_SymStart + 1)))
                    {
                        appendMessage("Parameters are inconsistent with 2D symmetry!  ");
                        gd.SetOfSymmetryIndex = 0;
                        return false;
                    }
                    else
                    {
                        gd.SetOfSymmetryIndex = aSym;
                        if (aSym == 3)
                        {
                            appendMessage("2D x- and y-translation symmetry! \n ");
                        }
                        else if (aSym == 4)
                        {
                            appendMessage(("2D scale symmetry!\n  "));
                        }
                        else if (aSym == 5)
                        {
                            appendMessage(("2D rotation symmetry!\n  "));
                        }
                        else if (aSym == 6)
                        {
                            appendMessage(("2D scale and rotation symmetry!\n  "));
                        }
                        // Accepting a 2D index clears symStatus, so setSymDimension must succeed
                        // again before the next setSymmetry call.
                        symStatus = false;
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the inputs in order, and each failure resets all four values to -1, clears
        /// symStatus and the symmetry index, and returns false. For example, start 0, end 11, x 3,
        /// y 4 passes because 3 times 4 equals 12 positions. A negative y needs x to equal the
        /// count; a negative x needs y to equal it. A zero dimension is neither negative nor
        /// positive, so none of the count checks apply to it.
        /// </summary>
        public bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension)
        {
            if (symStart < 0)
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;
                appendMessage("No Symmetry!  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }

            // Start equal to end is rejected, so at least two positions are needed.
            if (symStart >= symEnd)
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;
                appendMessage(" Invalid Parameters: Start Position >= End Position  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }

            if (xDimension < 0 && yDimension < 0)
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;
                appendMessage(" Please Enter x-Dimension  ");
                gd.SetOfSymmetryIndex = 0;
                symStatus = false;
                return false;
            }

            if (yDimension < 0 && (xDimension != (symEnd - symStart + 1)))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;
                appendMessage(" Parameters are inconsistent ");
                appendMessage(" x-Dimension <> Start Position - End Position + 1  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }

            if (xDimension < 0 && (yDimension != (symEnd - symStart + 1)))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;
                appendMessage(" Parameters are inconsistent ");
                appendMessage(" y-Dimension <> Start Position - End Position + 1  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }

            if (xDimension > 0 && yDimension > 0 && ((xDimension * yDimension) != (symEnd - symStart + 1)))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;
                appendMessage(" Parameters are inconsistent ");
                appendMessage(" (x-Dim)*(y-Dim ) <> Start Position - End Position + 1  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }
            // Stored only after every check passes, and symStatus is then set so setSymmetry can
            // proceed.
            gd.bm_SymStart = symStart;
            gd.bm_SymEnd = symEnd;
            gd.bm_SymxDim = xDimension;
            gd.bm_SymyDim = yDimension;
            appendMessage("Symmetry Parameters: ");
            appendMessage(" \nSymmetry starts at: " + gd.bm_SymStart);
            appendMessage(" \nSymmetry ends at: " + gd.bm_SymEnd);
            appendMessage(" \nx-Dimension is: " + gd.bm_SymxDim);
            appendMessage(" \ny-Dimension is: " + gd.bm_SymyDim + "\n");
            symStatus = true;
            return true;
        }

        /// <summary>
        /// Clears the dimensions and symStatus but leaves the symmetry index and writes no message.
        /// </summary>
        public void deleteSymDimension()
        {
            gd.bm_SymStart = -1;
            gd.bm_SymEnd = -1;
            gd.bm_SymxDim = -1;
            gd.bm_SymyDim = -1;
            symStatus = false;
        }

        public int getSymmetry()
        {
            return gd.SetOfSymmetryIndex;
        }

        public int getSymmetryStart()
        {
            return gd.bm_SymStart;
        }

        public int getSymmetryEnd()
        {
            return gd.bm_SymEnd;
        }

        public int getSymmetryXDimension()
        {
            return gd.bm_SymxDim;
        }

        public int getSymmetryYDimension()
        {
            return gd.bm_SymyDim;
        }

        /// <summary>
        /// The recognition file is tested only after the training file passes, so at most one error
        /// message appears.
        /// </summary>
        public bool testInput()
        {
            int c = tu.bm_trainDtest();
            if (c != 0)
            {
                appendMessage("Training File Format error!");
                return false;
            }
            int d = tu.bm_recognitionDtest();
            if (d != 0)
            {
                appendMessage("Recognition File Format error!");
                return false;
            }
            appendMessage("Input Files OK!");
            return true;
        }

        /// <summary>
        /// Trains and then runs user classification only if training succeeded; train(int) clears
        /// the display first.
        /// </summary>
        public bool classification()
        {
            if (train(SecurityTrain))
            {

                return recUserOne(SecurityUserOne);

            }
            else
                return false;
        }


        public bool distribution()
        {
            if (train(SecurityTrain))
            {
                return recUserAll(SecurityUserAll);
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the same result as train().
        /// </summary>
        public bool distribution_train()
        {
            if (train(SecurityTrain))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Runs recognition only; recUserAll reports that training is needed if status is false.
        /// </summary>
        public bool distribution_recognition()
        {
            return recUserAll(SecurityUserAll);
        }

        public bool classification1N1C()
        {

            if (train(SecurityTrain))
            {

                return rec1N1COne(Security1N1CONE);
            }
            else
                return false;
        }

        public bool distribution1N1C()
        {
            if (train(SecurityTrain))
            {
                return rec1N1CAll(Security1N1CAll);
            }
            else
                return false;
        }

        public bool train()
        {
            return train(SecurityTrain);
        }


        /// <summary>
        /// Converts each int to a char by its numeric value and counts entries above the character
        /// '0' (code 48) among the first N. For example, a value of 49 counts but 1 does not. The
        /// array must hold at least gd.N entries or the loop throws.
        /// </summary>
        public bool train50(int[] position2)
        {
            char[] position1 = new char[position2.Length];
            for (int i = 0; i < position2.Length; i++)
            {
                position1[i] = (char)position2[i];
            }
            int sum = 0;
            for (int i = 0; i < gd.N; i++)
            {
                if (position1[i] > '0')
                    sum++;
            }
            return train33(SecurityTrain, position1, sum);
        }

        /// <summary>
        /// Same conversion and count as train50, then retrieval through retrieval42, which reports
        /// the numeric result.
        /// </summary>
        public long retrieval50(int[] position2)
        {
            char[] position1 = new char[position2.Length];
            for (int i = 0; i < position2.Length; i++)
            {
                position1[i] = (char)position2[i];
            }
            int sum = 0;
            for (int i = 0; i < gd.N; i++)
            {
                if (position1[i] > '0')
                    sum++;
            }
            return retrieval42(SecurityRetrieval, position1, sum);
        }

        public bool retrain()
        {
            return retrain(SecurityRetrain);
        }

        public bool retrain50(int[] position2)
        {
            char[] position1 = new char[position2.Length];
            for (int i = 0; i < position2.Length; i++)
            {
                position1[i] = (char)position2[i];
            }
            int sum = 0;
            for (int i = 0; i < gd.N; i++)
            {
                if (position1[i] > '0')
                    sum++;
            }
            return retrain33(SecurityRetrain, position1, sum);
        }

        /// <summary>
        /// Takes chars directly, so no conversion is done; it still needs at least gd.N entries.
        /// </summary>
        public bool retrain(char[] position1)
        {
            int sum = 0;
            for (int i = 0; i < gd.N; i++)
            {
                if (position1[i] > '0')
                    sum++;
            }
            return retrain33(SecurityRetrain, position1, sum);
        }

        public bool Recognition_classification()
        {
            return recUserOne(SecurityUserOne);
        }

        public bool Recognition_classification1N1C()
        {
            return rec1N1COne(Security1N1CONE);
        }

        /// <summary>
        /// The long overloads return the handler's number, or -1 when a gate fails.
        /// </summary>
        public long Recognition_classification1N1C(char[] possibility)
        {
            return rec1N1COne(Security1N1CONE, possibility);
        }

        public bool Recognition_distribution()
        {
            return recUserAll(SecurityUserAll);
        }

        public bool Recognition_distribution1N1C()
        {
            return rec1N1CAll(Security1N1CAll);
        }

        public long Recognition_distribution1N1C(char[] possibility)
        {
            return rec1N1CAll(Security1N1CAll, possibility);
        }

        /// <summary>
        /// Passes repeat as the rectype argument of recLocalMinima after a successful train.
        /// </summary>
        public bool localMinima(int repeat)
        {
            if (train(SecurityTrain))
            {
                return recLocalMinima(repeat, SecurityLocal);
            }
            else
                return false;
        }

        /// <summary>
        /// The poly variants differ from the plain ones only in passing 1 instead of 0 to the
        /// recognition handler.
        /// </summary>
        public bool polyClassification()
        {
            if (train(SecurityTrain))
            {

                if (recUserOnePoly(SecurityUserOne))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public bool polyDistribution()
        {
            if (train(SecurityTrain))
            {

                if (recUserAllPoly(SecurityUserAll))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public bool polyClassification1N1C()
        {
            if (train(SecurityTrain))
            {

                if (rec1N1COnePoly(Security1N1CONE))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public bool polyDistribution1N1C()
        {
            if (train(SecurityTrain))
            {

                if (rec1N1CAllPoly(Security1N1CAll))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public bool polyTrain()
        {
            return train(SecurityTrain);
        }

        public bool polyRetrain()
        {
            return retrain(SecurityRetrain);
        }

        public bool polyRecognition_classification()
        {
            return recUserOnePoly(SecurityUserOne);
        }

        public bool polyRecognition_distribution()
        {
            return recUserAllPoly(SecurityUserAll);
        }

        public bool polyRecognition_classification1N1C()
        {
            return rec1N1COnePoly(Security1N1CONE);
        }

        public bool polyRecognition_distribution1N1C()
        {
            return rec1N1CAllPoly(Security1N1CAll);
        }


        public long polyRecognition_classification1N1C(char[] possibility)
        {
            return rec1N1COnePoly(Security1N1CONE, possibility);
        }

        public long polyRecognition_distribution1N1C(char[] possibility)
        {
            return rec1N1CAllPoly(Security1N1CAll, possibility);
        }

        /// <summary>
        /// Clears the display, checks the gate value, then trains with the current symmetry index.
        /// A zero result from bm_trainSym means success and is stored in status, so a failed run
        /// also blocks later recognition.
        /// </summary>
        public bool train(int x)
        {
            clearMessage();
            if (x != SecurityTrain)
            {
                appendMessage("Train initialization fails!");
                return false;
            }
            status = (trnh.bm_trainSym(gd.SetOfSymmetryIndex) == 0);
            if (!(status))
            {
                appendMessage("Command Training Fails");
            }
            return status;
        }

        /// <summary>
        /// Needs status from an earlier train; a retrain never changes status, whatever its result.
        /// </summary>
        public bool retrain(int x)
        {

            if (x != SecurityRetrain)
            {
                appendMessage("Retrain initialization fails!");
                return false;
            }
            if (status)
            {
                bool a = (trnh.bm_retrain(gd.SetOfSymmetryIndex) == 0);

                if (!(a))
                {
                    appendMessage("Command Retraining Fails");
                }
                else
                {
                    appendMessage("Retraining End!");
                }

                return a;
            }
            appendMessage("Please train ABM first");
            return false;
        }

        /// <summary>
        /// Sets status to true after htrain33 is called, without reading any result from it.
        /// </summary>
        public bool train33(int x, char[] position1, int sum)
        {

            if (x != SecurityTrain)
            {
                appendMessage("Train initialization fails!");
                return false;
            }
            trnh.htrain33(gd.SetOfSymmetryIndex, sum, position1);
            status = true;
            return status;
        }

        /// <summary>
        /// Like retrain(int), but the position array and count are passed to hretrain33, and true
        /// is returned without reading any result.
        /// </summary>
        public bool retrain33(int x, char[] position, int sum)
        {


            if (x != SecurityRetrain)
            {
                appendMessage("Retrain initialization fails!");
                return false;
            }
            if (status)
            {
                trnh.hretrain33(gd.SetOfSymmetryIndex, sum, position);
                return true;
            }
            appendMessage("Please train ABM first");
            return false;
        }

        /// <summary>
        /// Returns -1 with no message on a wrong gate value or when training has not run; otherwise
        /// it returns the handler's result unchanged.
        /// </summary>
        public int retrieval33(int x, char[] position, int sum)
        {


            if (x != SecurityRetrieval)
            {
                return -1;
            }
            if (!(status))
            {
                return -1;
            }
            int a = rh.bm_retrieval33(position, sum);
            return a;
        }

        /// <summary>
        /// Also returns -1 for a gate failure, with a message. The handler result is reported by
        /// sign: negative is a failure, zero is no match, and a positive value is printed.
        /// </summary>
        public long retrieval42(int x, char[] position, int sum)
        {


            if (x != SecurityRetrieval)
            {
                appendMessage("Recognition initialization fails!");
                return -1;
            }
            if (!(status))
            {
                appendMessage("Please train ABM first");
                return -1;
            }
            long a = rh.bm_retrieval42(position, sum);
            if (a < 0)
            {
                appendMessage("Retrieval Fail!");
            }
            else if (a > 0)
            {
                appendMessage(a + "\n");
            }
            else
            {
                appendMessage("No Match\n");
            }
            return a;
        }

        /// <summary>
        /// The mode argument is 0 here and 1 in the Poly variant; a handler result of 0 counts as
        /// success.
        /// </summary>
        public bool rec1N1CAll(int x)
        {

            if (x != Security1N1CAll)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_recognition1EFast(0) == 0);
                    if (!(a))
                    {
                        appendMessage("Command Recognition/1N1C Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Distribution End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        public bool rec1N1COne(int x)
        {

            if (x != Security1N1CONE)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_recognition1BFast(0) == 0);
                    if (!(a))
                    {
                        appendMessage("Command Recognition/1N1C Classification Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Classification End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Any non-negative handler result is reported as the end of the run and returned as is. -1
        /// is returned for gate failures, so a caller cannot tell those apart from a handler result
        /// of -1.
        /// </summary>
        public long rec1N1CAll(int x, char[] possibility)
        {
            if (x != Security1N1CAll)
            {
                appendMessage("Recognition initialization fails!");
                return -1;
            }
            else
            {
                if (status)
                {
                    long a = rh.bm_recognition1EFast(0, possibility);
                    if (a < 0)
                    {
                        appendMessage("Command Recognition/1N1C Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Distribution End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return -1;
        }

        public long rec1N1COne(int x, char[] possibility)
        {

            if (x != Security1N1CONE)
            {
                appendMessage("Recognition initialization fails!");
                return -1;
            }
            else
            {
                if (status)
                {
                    long a = rh.bm_recognition1BFast(0, possibility);
                    if (a < 0)
                    {
                        appendMessage("Command Recognition/1N1C Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Distribution End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return -1;
        }

        /// <summary>
        /// Same flow as rec1N1CAll, with mode 1.
        /// </summary>
        public bool rec1N1CAllPoly(int x)
        {

            if (x != Security1N1CAll)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_recognition1EFast(1) == 0);
                    if (!(a))
                    {
                        appendMessage("Command Recognition/1N1C Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Distribution End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow as rec1N1COne, with mode 1.
        /// </summary>
        public bool rec1N1COnePoly(int x)
        {

            if (x != Security1N1CONE)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_recognition1BFast(1) == 0);
                    if (!(a))
                    {
                        appendMessage("Command Recognition/1N1C Classification Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Classification End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Long result with mode 1; negative results print the failure message and are still
        /// returned.
        /// </summary>
        public long rec1N1CAllPoly(int x, char[] possibility)
        {

            if (x != Security1N1CAll)
            {
                appendMessage("Recognition initialization fails!");
                return -1;
            }
            else
            {
                if (status)
                {
                    long a = rh.bm_recognition1EFast(1, possibility);
                    if (a < 0)
                    {
                        appendMessage("Command Recognition/1N1C Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Distribution End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return -1;
        }

        /// <summary>
        /// Mode 1 version of the long rec1N1COne overload, with the same -1 gate results.
        /// </summary>
        public long rec1N1COnePoly(int x, char[] possibility)
        {

            if (x != Security1N1CONE)
            {
                appendMessage("Recognition initialization fails!");
                return -1;
            }
            else
            {
                if (status)
                {
                    long a = rh.bm_recognition1BFast(1, possibility);
                    if (a < 0)
                    {
                        appendMessage("Command Recognition/1N1C Classification Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/1N1C Classification End!");
                    }
                    return a;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return -1;
        }

        /// <summary>
        /// Unlike the other recognition paths, it returns false with no message when training has
        /// not run.
        /// </summary>
        public bool recLocalMinima(int rectype, int x)
        {


            if (x != SecurityLocal)
            {
                appendMessage("Command Recognition/Local Minima Initialization Fails");
                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_mostlikely(rectype) == 0);
                    if (!(a))
                    {
                        appendMessage("Command Recognition/Local Minima Fails");
                    }
                    else
                    {
                        appendMessage("Command Recognition/Local Minima End!");
                    }
                    return a;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes no messages on any path and passes mode 1 to bm_retrieval1.
        /// </summary>
        public bool retrieval(int x)
        {


            if (x != SecurityRetrieval)
            {

                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_retrieval1(1) == 0);

                    return a;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes both arrays straight to bm_retrieval2; no message is written, and false covers
        /// gate failures as well as a non-zero handler result.
        /// </summary>
        public bool retrieval30(int[] imgPos, long[] imgWeight, int x)
        {


            if (x != SecurityRetrieval)
            {

                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_retrieval2(imgPos, imgWeight) == 0);

                    return a;
                }
            }
            return false;
        }

        /// <summary>
        /// Silent like retrieval, with mode 1 fixed.
        /// </summary>
        public bool rec1N1CAll31(int x)
        {


            if (x != Security1N1CAll)
            {

                return false;
            }
            else
            {
                if (status)
                {
                    bool a = (rh.bm_recognition1EFast31(1) == 0);

                    return a;
                }
            }
            return false;
        }


        /// <summary>
        /// Runs three file checks in a fixed order before recognition, and any non-zero result
        /// stops with a message. x1 from the first training check is saved and then copied into
        /// par.x3 after the recognition check, so that value, not anything the recognition check
        /// leaves in par, reaches the second training check. The status gate is checked only after
        /// all three checks pass.
        /// </summary>
        public bool recUserAll(int x)
        {

            if (x != SecurityUserAll)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {

                int woof;
                abmParameter par = new abmParameter();
                int k = 0;

                k = tu.bm_trainDtestUser1(par);

                if (k != 0)
                {
                    appendMessage("Training File Error!\n");
                    return false;
                }
                woof = par.x1;
                k = tu.bm_recognitionDtestUser(par);
                if (k != 0)
                {
                    appendMessage("Recognition File Error!\n");
                    return false;
                }
                par.x3 = woof;
                k = tu.bm_trainDtestUser2(par);
                if (k != 0)
                {
                    appendMessage("Cannot Open files!\n");
                    return false;
                }

                if (status)
                {
                    bool stat = (rh.bm_recognitionUser(0) == 0);
                    if (!(stat))
                    {
                        appendMessage("Command Recognition/Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/Distribution End!\n");
                    }
                    return stat;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Same checks and ordering as recUserAll, but calls bm_recognitionUser1 with mode 0.
        /// </summary>
        public bool recUserOne(int x)
        {


            if (x != SecurityUserOne)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {

                int woof;
                abmParameter par = new abmParameter();
                int k = 0;

                k = tu.bm_trainDtestUser1(par);
                if (k != 0)
                {
                    appendMessage("Training File Error!\n");
                    return false;
                }

                woof = par.x1;
                k = tu.bm_recognitionDtestUser(par);
                if (k != 0)
                {
                    appendMessage("Recognition File Error!\n");
                    return false;
                }


                par.x3 = woof;

                k = tu.bm_trainDtestUser2(par);
                if (k != 0)
                {
                    appendMessage("Cannot Open files!\n");
                    return false;
                }

                if (status)
                {
                    bool stat = (rh.bm_recognitionUser1(0) == 0);
                    if (!(stat))
                    {
                        appendMessage("Command Recognition/Classification Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/Classification End!");
                    }
                    return stat;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Same checks and ordering as recUserAll, with mode 1 passed to bm_recognitionUser.
        /// </summary>
        public bool recUserAllPoly(int x)
        {


            if (x != SecurityUserAll)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {

                int woof;
                abmParameter par = new abmParameter();
                int k = 0;
                k = tu.bm_trainDtestUser1(par);
                if (k != 0)
                {
                    appendMessage("Training File Error!\n");
                    return false;
                }
                woof = par.x1;
                k = tu.bm_recognitionDtestUser(par);
                if (k != 0)
                {
                    appendMessage("Recognition File Error!\n");
                    return false;
                }
                par.x3 = woof;
                k = tu.bm_trainDtestUser2(par);
                if (k != 0)
                {
                    appendMessage("Cannot Open files!\n");
                    return false;
                }

                if (status)
                {
                    bool stat = (rh.bm_recognitionUser(1) == 0);
                    if (!(stat))
                    {
                        appendMessage("Command Recognition/Distribution Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/Distribution End!\n");
                    }
                    return stat;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Same checks and ordering as recUserOne, with mode 1 passed to bm_recognitionUser1.
        /// </summary>
        public bool recUserOnePoly(int x)
        {


            if (x != SecurityUserOne)
            {
                appendMessage("Recognition initialization fails!");
                return false;
            }
            else
            {

                int woof;
                abmParameter par = new abmParameter();
                int k = 0;

                k = tu.bm_trainDtestUser1(par);
                if (k != 0)
                {
                    appendMessage("Training File Error!\n");
                    return false;
                }

                woof = par.x1;

                k = tu.bm_recognitionDtestUser(par);
                if (k != 0)
                {
                    appendMessage("Recognition File Error!\n");
                    return false;
                }


                par.x3 = woof;

                k = tu.bm_trainDtestUser2(par);
                if (k != 0)
                {
                    appendMessage("Cannot Open files!\n");
                    return false;
                }
                if (status)
                {
                    bool stat = (rh.bm_recognitionUser1(1) == 0);
                    if (!(stat))
                    {
                        appendMessage("Command Recognition/Classification Fails");
                    }
                    else
                    {
                        appendMessage("Recognition/Classification End!");
                    }
                    return stat;
                }
                else
                {
                    appendMessage("Please train ABM first");
                }
            }
            return false;
        }

        /// <summary>
        /// Both message methods forward to appendText, so they behave the same.
        /// </summary>
        public void message(string errorMsg)
        {
            appendText(errorMsg);
        }

        public void appendMessage(String errorMsg)
        {
            appendText(errorMsg);
        }

        /// <summary>
        /// Calls setText with an empty string.
        /// </summary>
        public void clearMessage()
        {
            setText("");
        }

        /// <summary>
        /// Replaces the whole display text through gd.display rather than appending through h80.
        /// </summary>
        public void aboutMessage()
        {
            gd.display.Text = "Peldador PolyNet Applet 4.1";
        }

        /// <summary>
        /// Returns a fixed string.
        /// </summary>
        public string getAppletInfo()
        {
            return "http://vendor.example: What are you doing?";
        }

        /// <summary>
        /// The lowercase name makes this a separate method, so it does not override
        /// Object.ToString.
        /// </summary>
        public string toString()
        {
            return "http://vendor.example: What are you doing?";
        }


    }
}
