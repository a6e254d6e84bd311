/*
 * Implements each operation that PolyApplet80 forwards, reading and writing the GlobalData gd, the
 * trainer trnh and the matcher matchingHigh, which it inherits through PolyApplet80_Layer_Low from
 * PolyApplet80_Layer_Data. Setters copy a value into gd, and some clamp it first. Symmetry setup
 * takes two steps: setSymDimension validates and stores an index range and its grid shape and
 * raises symStatus, and only after that does setSymmetry accept a code, checked against that
 * shape. Every rejected symmetry step resets the symmetry index to 0. Matching returns null until
 * the trainer reports it is trained, and messages reach the owner's display through a.appendText.
 */
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.PolyAppletTrain80;
using Peldador.TransApplet80.PolyAppletMatching80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Peldador.TransApplet80.PolyAppletBus80;

namespace Peldador.PolyApplet80
{
    class PolyApplet80_Layer : PolyApplet80_Layer_Low
    {
        /// <summary>
        /// All state is created by the base constructors, which read a.h70, so the owner must have
        /// set its helper before calling this.
        /// </summary>
        internal PolyApplet80_Layer(PolyApplet80 a1):
            base(a1)
	    {

	    }//end of Constructor   


        internal void setNeuralNet(int x)
        {
            // Only N changes. neuralW and neuralH stay as PolyApplet80.setRepresentation left
            // them.
            gd.N = x;
        }
        internal int getNeuralNet()
        {
            return gd.N;
        }

        internal bool getNeuralNetStatus()
        {
                // Always true, whatever the training or configuration state.
                return true;
        }




        public void setRotationType(int a)
        {
            // The rotation, translation and scaling types are stored without range checks.
            gd.rotationType = a;
        }
        public int getRotationType()
        {
            return gd.rotationType;
        }

        public void setTranslationType(int a)
        {
            gd.translationType = a;
        }
        public int getTranslationType()
        {
            return gd.translationType;
        }
        public void setScalingType(int a)
        {
            gd.scalingType = a;
        }
        public int getScalingType()
        {
            return gd.scalingType;
        }

        public void setSensitivity(int a)
        {
            // Clamped to 0..100: for example, 150 stores 100 and -5 stores 0.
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


        public void setBlurring(int a)
        {
            // Only negative values are corrected, to 0; there is no upper limit. The blurring type
            // and both blurring2 setters follow the same rule.
            gd.blurring = a;
            if (gd.blurring < 0)
                gd.blurring = 0;
        }
        public int getBlurring()
        {
            return gd.blurring;
        }
        public void setBlurringType(int a)
        {
            gd.blurringType = a;
            if (gd.blurringType < 0)
                gd.blurringType = 0;
        }

        public int getBlurringType()
        {
            return gd.blurringType;
        }
        
        public void setBlurring2(int x)
        {
            gd.blurring2 = x;
            if (gd.blurring2 < 0)
                gd.blurring2 = 0;
        }
        public int getBlurring2()
        {
            return gd.blurring2;
        }
        public void setBlurring2Type(int x)
        {
            gd.blurring2Type = x;
            if (gd.blurring2Type < 0)
                gd.blurring2Type = 0;
        }
        public int getBlurring2Type()
        {
            return gd.blurring2Type;
        }




        internal void setInternalThreshold(int x)
        {
            // Uses the same lower clamp as the blur settings: a negative threshold becomes 0.
            gd.internalweightCut = x;
            if (gd.internalweightCut < 0)
                gd.internalweightCut = 0;
        }
        internal int getInternalThreshold()
        {
            return gd.internalweightCut;
        }




        public void setSegmentSize(int a)
        {
            // Stored as given, with no check against the neuron grid size.
            gd.segmentSize = a;
        }

        /// <summary>
        /// Performs the same five assignments as PolyApplet80.setTranSmallSegment, which writes gd
        /// directly rather than calling this method.
        /// </summary>
        public void setTranSmallSegment(int a1, int a2, int a3, int a4, int a5)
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

        internal void setImageType(int x)
        {
            // Stored as given, without validation.
            gd.imagetype = x;
        }
        internal int getImageType()
        {
            return gd.imagetype;
        }





        public bool setSymmetry(int aSym)
        {

            // A dimension from setSymDimension is required first. Without it, the index is forced
            // to 0, which also clears any earlier code.
            if (!symStatus)
            {
                a.appendText("Set symmetry dimension first!  ");
                gd.SetOfSymmetryIndex = 0;
                return false;
            }

            // Because the named codes share values, this accepts exactly 0 to 6: 1 and 2 for the
            // 1D kinds, 3 for every 2D translation, and 4 to 6 for 2D scaling and rotation. For
            // example, 7 or -1 is rejected here.
            if ((aSym != 0)
                && (aSym != SymxTranslation1D) && (aSym != SymyTranslation1D)
                && (aSym != SymxScaling1D) && (aSym != SymyScaling1D)
                && (aSym != SymxTranslation2D) && (aSym != SymyTranslation2D)
                && (aSym != SymxyTranslation2D) && (aSym != SymxyScaling2D)
                    && (aSym != SymzRotate2D) && (aSym != SymzRotatexyScaling2D))

            {
                a.appendText("Invalid symmetry option!  ");
                gd.SetOfSymmetryIndex = 0;
                return false;
            }

            // Code 0 prints this message and then falls through every branch below to the final
            // assignment, which only code 0 ever reaches.
            if (aSym == 0)
                a.appendText("No symmetry! \n  ");


            //1D x-translation
            if (aSym == SymxTranslation1D)
            {

                // When a y-dimension is set, x must span the whole range alone. With start 0 and
                // end 9 (a span of 10), x = 10 with y = 1 passes, while x = 2 with y = 5, though
                // valid for setSymDimension, fails here. When y is not positive, the check is
                // skipped.
                if ((gd.bm_SymyDim > 0) && ((gd.bm_SymxDim) != (gd.bm_SymEnd - gd.bm_SymStart + 1)))
                {
                    a.appendText("Symmetry parameters are inconsistent with 1D x-translation!  ");
                    gd.SetOfSymmetryIndex = 0;
                    return false;
                }

                gd.SetOfSymmetryIndex = aSym;
                a.appendText("1D x-translation symmetry!  ");
                return true;

            }
            else
                if (aSym == SymxScaling1D)
                {

                    // Applies the same consistency rule as the 1D translation case.
                    if ((gd.bm_SymyDim > 0) && ((gd.bm_SymxDim) != (gd.bm_SymEnd - gd.bm_SymStart + 1)))
                    {
                        a.appendText("Symmetry parameters are inconsistent with 1D x-scaling!  ");
                        gd.SetOfSymmetryIndex = 0;
                        return false;
                    }

                    gd.SetOfSymmetryIndex = aSym;
                    a.appendText("1D x-scale symmetry!  ");
                    return true;

                }//end 1D x-scale



            //2D symmetries
            if ((aSym == SymxTranslation2D) || (aSym == SymyTranslation2D)
                    || (aSym == SymxyTranslation2D) || (aSym == SymxyScaling2D)
                        || (aSym == SymzRotate2D) || (aSym == SymzRotatexyScaling2D))
            {

                // Rejects a negative x-dimension, or a negative y-dimension whose product with x
                // differs from the span. With a span of 10, x = 2 with y = 5 passes, x = -1 fails
                // at once, and x = 10 with y = -1 gives a product of -10 and fails.
                if ((gd.bm_SymxDim < 0) || ((gd.bm_SymyDim < 0) && ((gd.bm_SymxDim * gd.bm_SymyDim) != (gd.bm_SymEnd - gd.bm_SymStart + 1))))
                {
                    a.appendText("Parameters are inconsistent with 2D symmetry!  ");
                    gd.SetOfSymmetryIndex = 0;
                    return false;
                }

                gd.SetOfSymmetryIndex = aSym;

                // Code 3 covers all three translation names. Codes 3 to 6 each write a message,
                // and all of them return true once the index is stored.
                if (aSym == SymxTranslation2D)
                {
                    a.appendText("2D x- and y-translation symmetry! \n " );
                }
                else
                    if (aSym == SymxyScaling2D)
                    {
                        a.appendText("2D scale symmetry!\n  ");
                    }
                    else
                        if (aSym == SymzRotate2D)
                        {
                            a.appendText("2D rotation symmetry!\n  ");
                        }
                        else
                            if (aSym == SymzRotatexyScaling2D)
                            {
                                a.appendText("2D scale and rotation symmetry!\n  ");
                            }

                return true;
            }



            // Reached only for aSym = 0 after the checks above; it stores the no-symmetry code.
            gd.SetOfSymmetryIndex = aSym;
            return true;
        }//end of setSymmetry


     


        //add a symmetry dimension segment.
        public bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension)
        {
            // Every failing check below resets start, end and both dimensions to -1, clears
            // symStatus and sets the index to 0, so a failed call also undoes any earlier
            // successful one.
            if (symStart < 0) //startIndex must be a postive integer.
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;

                a.appendText("No Symmetry!  ");

                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }//end of if.

            // The range must hold at least two indices, and both ends are inclusive.
            if (symStart >= symEnd) //endIndex must be bigger than startIndex
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;

                a.appendText(" Invalid Parameters: Start Position >= End Position  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }//end of if.

            // At least one dimension must be non-negative.
            if ((xDimension < 0) && (yDimension < 0))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;

                a.appendText(" Please Enter x-Dimension  ");
                gd.SetOfSymmetryIndex = 0;
                symStatus = false;
                return false;
            }//end of if.

            // With only x given (y negative), x must equal the inclusive span; for example, start
            // 10 and end 19 need x = 10.
            if ((yDimension < 0) && (xDimension != (symEnd - symStart + 1)))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;

                a.appendText(" Parameters are inconsistent ");
                a.appendText(" x-Dimension <> Start Position - End Position + 1  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }//end of if.

            // With only y given (x negative), y must equal the inclusive span instead.
            if ((xDimension < 0) && (yDimension != (symEnd - symStart + 1)))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;

                a.appendText(" Parameters are inconsistent ");
                a.appendText(" y-Dimension <> Start Position - End Position + 1  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }//end of if.



            // With both dimensions positive, their product must equal the span: start 10 and end
            // 19 accept 2 by 5 but reject 3 by 5, since 15 is not 10. When one dimension is 0 and
            // the other is not negative, no check applies and the values are stored as given.
            if ((xDimension > 0) && (yDimension > 0) && (xDimension * yDimension != (symEnd - symStart + 1)))
            {
                gd.bm_SymStart = -1;
                gd.bm_SymEnd = -1;
                gd.bm_SymxDim = -1;
                gd.bm_SymyDim = -1;

                a.appendText(" Parameters are inconsistent ");
                a.appendText(" (x-Dim)*(y-Dim ) <> Start Position - End Position + 1  ");
                symStatus = false;
                gd.SetOfSymmetryIndex = 0;
                return false;
            }



            //successfully add a symmetry
            gd.bm_SymStart = symStart;
            gd.bm_SymEnd = symEnd;
            gd.bm_SymxDim = xDimension;
            gd.bm_SymyDim = yDimension;



            a.appendText("Symmetry Parameters: " );
            a.appendText(" \nSymmetry starts at: " + gd.bm_SymStart);
            a.appendText(" \nSymmetry ends at: " + gd.bm_SymEnd);
            a.appendText(" \nx-Dimension is: " + gd.bm_SymxDim );
            a.appendText(" \ny-Dimension is: " + gd.bm_SymyDim + "\n");
            // setSymmetry tests symStatus. The symmetry index itself is left unchanged by a
            // successful call.
            symStatus = true;
            return true;


        }//end of setSymDimension



        public void deleteSymDimension()
        {
            // Clears the range and symStatus but leaves the symmetry index as it was, and writes
            // no message. Later setSymmetry calls fail until a new dimension is set.
            gd.bm_SymStart = -1;
            gd.bm_SymEnd = -1;
            gd.bm_SymxDim = -1;
            gd.bm_SymyDim = -1;
            symStatus = false;

        }//end of deleteSymDimension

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




        public void deleteSymmetry()
        {
            // Only the code is cleared; the range and symStatus remain, so setSymmetry can be used
            // again without a new dimension.
            gd.SetOfSymmetryIndex = 0;
            a.appendText("No symmetry!  ");
        }

        internal int getSymmetryX()
        {
            // The region fields are independent of the symmetry range, and no method here
            // validates them.
            return gd.bm_SymROI_X;
        }
        internal int getSymmetryY()
        {
            return gd.bm_SymROI_Y;
        }
        internal int getSymmetryW()
        {
            return gd.bm_SymROI_W;
        }
        internal int getSymmetryH()
        {
            return gd.bm_SymROI_H;
        }

        internal void setSymmetryX(int sx)
        {
            gd.bm_SymROI_X = sx;
        }
        internal void setSymmetryY(int sy)
        {
            gd.bm_SymROI_Y = sy;
        }
        internal void setSymmetryW(int sw)
        {
            gd.bm_SymROI_W = sw;
        }
        internal void setSymmetryH(int sh)
        {
            gd.bm_SymROI_H = sh;
        }



        internal bool train(int[] trainArray)
        {
            // Training goes straight to the trainer; nothing in this layer checks the array length
            // against gd.N.
            return trnh.train(trainArray);
        }

        internal bool retrain(int[] reTrainArray)
        {
            return trnh.retrain(reTrainArray);
        }



        internal bool train(char[] trainArray)
        {
            return trnh.train(trainArray);
        }
        internal bool retrain(char[] reTrainArray)
        {
            return trnh.retrain(reTrainArray);
        }

        public bool isTrained()
        {
            // The single source of trained state, consulted by every match method here and in
            // PolyApplet80.
            return trnh.isTrained();
        }


        internal Results_1N match11(int[] matchArray)
        {

            // Repeats the owner's check, so calls from inside the assembly that bypass
            // PolyApplet80 are still refused with null.
            if (!isTrained())
            {
                a.appendText("Please train ABM first");
                return null;
            }

            return matchingHigh.match11(matchArray);


        }

        internal Results_1N match11(char[] matchArray)
        {

            if (!isTrained())
            {
                a.appendText("Please train ABM first");
                return null;
            }
            return matchingHigh.match11(matchArray);
        }

        internal Results_1N match11_US(char[] matchArray)
        {

            // The filter variants differ only in which matcher method they run, and all share the
            // same guard.
            if (!isTrained())
            {
                a.appendText("Please train ABM first");
                return null;
            }


            return matchingHigh.match11_US(matchArray);
        }

        internal Results_1N match11_Bio(char[] matchArray)
        {

            if (!isTrained())
            {
                a.appendText("Please train ABM first");
                return null;
            }


            return matchingHigh.match11_Bio(matchArray);
        }

        internal Results_1N match11_NF(char[] matchArray)
        {

            if (!isTrained())
            {
                a.appendText("Please train ABM first");
                return null;
            }


            return matchingHigh.match11_NF(matchArray);
        }





    }//end of PolyApplet80_Layer
}//end of namespace
