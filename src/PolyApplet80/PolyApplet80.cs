/*
 * Wraps a single PolyApplet80_Layer behind the public I_PolyApplet80 surface, so that each
 * setting, training call and match request from a caller reaches the layer's GlobalData, its
 * trainer or its matcher. Construction first binds a Helper80 to the caller's RichTextBox and then
 * builds the layer, which reads that helper back through its owner reference, so messages from
 * this class and from the layer all go to one text box. Most members forward unchanged.
 * setRepresentation, setTranSmallSegment and the neuron-size getters write or read GlobalData
 * directly. No match11 variant returns a result until training has succeeded; before that, each
 * one writes a prompt and returns null.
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
    /// <summary>
    /// Public contract for callers: paired get and set methods for the shared settings, symmetry
    /// setup, training and the matching variants. Members such as setRepresentation, setNeuralNet,
    /// the second blurring pair and the filter setters exist only on the class.
    /// </summary>
    public interface I_PolyApplet80
    {

         /// <summary>
         /// The layer's implementation returns true unconditionally, so this does not report
         /// whether training has happened.
         /// </summary>
         bool getNeuralNetStatus();


       	 void setNeuralNetOpen(int x);
        int  getNeuralNetOpen();


        void setSensitivity(int x);
        int getSensitivity();


        void setBlurring(int x);
        int getBlurring();

        void setBlurringType(int x);
        int getBlurringType();

        void setInternalThreshold(int x);
        int getInternalThreshold();



        void setImageType(int x);
        int getImageType();


        void setSegmentSize(int x);
        int getSegmentSize();

        bool setSymmetry(int aSym);
        void deleteSymmetry();
        int getSymmetry();
        void setRotationType(int x);
        int getRotationType();
        void setTranslationType(int x);
        int getTranslationType();
        void setScalingType(int x);
        int getScalingType();
        bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension);
        void deleteSymDimension();
        int getSymmetryStart();
        int getSymmetryEnd();
        int getSymmetryXDimension();
        int getSymmetryYDimension();
        int getSymmetryX();
        int getSymmetryY();
        int getSymmetryW();
        int getSymmetryH();
        void setSymmetryX(int sx);
        void setSymmetryY(int sy);
        void setSymmetryW(int sw);
        void setSymmetryH(int sh);


        /// <summary>
        /// The int[] and char[] overloads take separate paths through the layer to the trainer and
        /// the matcher. Only the char[] form has the filter match variants.
        /// </summary>
        bool train(int[] trainArray);
        bool retrain(int[] reTrainArray);
        Results_1N match11(int[] matchArray);



        bool train(char[] trainArray);
        bool retrain(char[] reTrainArray);
        Results_1N match11(char[] matchArray);


        void setUseNNUSFilter(bool b);
        bool getUseNNUSFilter();


        /// <summary>
        /// Paired with setNNUSFilterFaultScale: the class implementation reads back the same
        /// matcher value that setter writes.
        /// </summary>
        void setNNUSFilterFaultScale(int x);
        int getBioFilterFaultScale();

        void setNNUSFilterThreshold(int x);
        int getNNUSFilterThreshold();

        void setNNUSFilterSensitivity(int x);
        int getNNUSFilterSensitivity();

        void setNNUSFilterBlurring(int x);
        int getNNUSFilterBlurring();

        void setNNUSFilterUseRelativeScore(int x);
        int getNNUSFilterUseRelativeScore();

        void setNNUSFilterShowFile(int x);
        int getNNUSFilterShowFile();

        void setNNUSFilterShowScore(int x);
        int getNNUSFilterShowScore();

        int getNNUSFilterLowCut();
        void setNNUSFilterLowCut(int x);

        int getNNUSFilterHighCut();
        void setNNUSFilterHighCut(int x);

        Results_1N match11_US(char[] matchArray);

        Results_1N match11_Bio(char[] matchArray);

        Results_1N match11_NF(char[] matchArray);

        /// <summary>
        /// fCode picks the matcher path: 0 gives plain match11, 1 gives match11_US, 2 gives
        /// match11_Bio and 3 gives match11_NF. Any other value falls back to plain match11.
        /// </summary>
        Results_1N match11(char[] matchArray, int fCode);

    }//end of I_PolyApplet80
    

    public class PolyApplet80 : I_PolyApplet80
    {

        /// <summary>
        /// Symmetry codes accepted by setSymmetry. Names that share a value are aliases: 1 covers
        /// both 1D translations, 2 both 1D scalings, and 3 every 2D translation. The layer checks
        /// against its own copies in PolyApplet80_Layer_Data, so the two sets must keep equal
        /// values for these public names to mean what the layer expects.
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
        /// Writes text to the RichTextBox given to the constructor. The layer's trainer and matcher
        /// are built with this same helper.
        /// </summary>
        internal Helper80 h70;

        /// <summary>
        /// Owns the GlobalData, the trainer and the matcher; every forwarding member below goes
        /// through it.
        /// </summary>
        internal PolyApplet80_Layer abmLayer;

        


        public PolyApplet80(RichTextBox display1)
        {
           
            // Must run before the layer is built. The layer's constructor reads a.h70 to hand it
            // to the trainer and matcher, and it would get null if this came later.
            h70 = new Helper80(display1);



            abmLayer = new PolyApplet80_Layer(this);

        }//end of constructor 


        /* Public functions */

        public void setNeuralNet(int x)
        {
            // Sets only gd.N. neuralW and neuralH keep their values, so getRepresentation,
            // getNeuronW and getNeuronH do not follow this change; setRepresentation is the call
            // that keeps all three in step.
            abmLayer.setNeuralNet(x);
        }
        public int getNeuralNet()
        {
            return abmLayer.getNeuralNet();
        }
        public bool getNeuralNetStatus()
        {
            return abmLayer.getNeuralNetStatus();
        }




        /// <summary>
        /// Maps a code to a square neuron grid and sets N to width times height. For example, a = 3
        /// gives 70 by 70 with N = 70*70 = 4900. Codes 1 to 5 step down from 90 to 50, and any
        /// other code, including 0 and negatives, selects 100 by 100 with N = 10000. The chosen
        /// size is also written to the display.
        /// </summary>
        public void setRepresentation(int a)
        {
            if (a == 1) //Signature 90x90
            {
                abmLayer.gd.neuralW = 90;
                abmLayer.gd.neuralH = 90;
                abmLayer.gd.N = 8100;
                appendText("90x90 Representation\n");
            }

            else if (a == 2) //Signature 80x80
            {
                abmLayer.gd.neuralW = 80;
                abmLayer.gd.neuralH = 80;
                abmLayer.gd.N = 6400;
                appendText("80x80 Representation\n");
            }

            else if (a == 3) //Signature 70x70
            {
                abmLayer.gd.neuralW = 70;
                abmLayer.gd.neuralH = 70;
                abmLayer.gd.N = 4900;
                appendText("70x70 Representation\n");
            }

            else if (a == 4) //Signature 60x60
            {
                abmLayer.gd.neuralW = 60;
                abmLayer.gd.neuralH = 60;
                abmLayer.gd.N = 3600;
                appendText("60x60 Representation\n");
            }

            else if (a == 5) //Signature 50x50
            {
                abmLayer.gd.neuralW = 50;
                abmLayer.gd.neuralH = 50;
                abmLayer.gd.N = 2500;
                appendText("50x50 Representation\n");
            }

            else
            {
                abmLayer.gd.neuralW = 100;
                abmLayer.gd.neuralH = 100;
                abmLayer.gd.N = 10000;
                appendText("100x100 Representation\n");
            }




            return;
        }


        /// <summary>
        /// Inverts setRepresentation using neuralW alone: 100 maps to 0, 90 to 1, and so on down to
        /// 50, which maps to 5. A width outside this list also reports 0, the same code as 100 by
        /// 100.
        /// </summary>
        public int getRepresentation()
        {
            if (abmLayer.gd.neuralW == 100)
                return 0;
            if (abmLayer.gd.neuralW == 90)
                return 1;
            if (abmLayer.gd.neuralW == 80)
                return 2;
            if (abmLayer.gd.neuralW == 70)
                return 3;
            if (abmLayer.gd.neuralW == 60)
                return 4;
            if (abmLayer.gd.neuralW == 50)
                return 5;

            return 0;
        }


        public void setRotationType(int x)
        {
            abmLayer.setRotationType(x);

            return;
        }
        public int getRotationType()
        {
            return abmLayer.getRotationType();
        }



        public void setTranslationType(int x)
        {
            abmLayer.setTranslationType(x);
            return;
        }
        public int getTranslationType()
        {
            return abmLayer.getTranslationType();
        }



        public void setScalingType(int x)
        {
            abmLayer.setScalingType(x);
            return;
        }
        public int getScalingType()
        {
            return abmLayer.getScalingType();
        }



        public void setSensitivity(int x)
        {
            // The layer clamps this to 0..100, so getSensitivity can return a different value from
            // the one passed, for example 100 after passing 150.
            abmLayer.setSensitivity(x);
            return;
        }
        public int getSensitivity()
        {
            return abmLayer.getSensitivity();
        }




        public void setBlurring(int x)
        {
            // The layer replaces negative values with 0 and sets no upper limit; the same holds
            // for the blurring type and both blurring2 settings.
            abmLayer.setBlurring(x);
            return;
        }
        public int getBlurring()
        {
            return abmLayer.getBlurring();
        }
        public void setBlurringType(int x)
        {
            abmLayer.setBlurringType(x);
            return;
        }

        public int getBlurringType()
        {
            return abmLayer.getBlurringType();
        }


        /// <summary>
        /// A second blur amount and type, stored apart from setBlurring and setBlurringType. They
        /// are not part of I_PolyApplet80, so callers need the concrete class to reach them.
        /// </summary>
        public void setBlurring2(int x)
        {
            abmLayer.setBlurring2(x);
            return;
        }
        public int getBlurring2()
        {
            return abmLayer.getBlurring2();
        }
        public void setBlurring2Type(int x)
        {
            abmLayer.setBlurring2Type(x);
            return;
        }
        public int getBlurring2Type()
        {
            return abmLayer.getBlurring2Type();
        }




        public void setInternalThreshold(int x)
        {
            abmLayer.setInternalThreshold(x);
            return;
        }
        public int getInternalThreshold()
        {
            return abmLayer.getInternalThreshold();
        }




        public void setSegmentSize(int x)
        {
            abmLayer.setSegmentSize(x);
        }


        /// <summary>
        /// Writes the five values straight into GlobalData in the order x0, y0, x1, y1, Xstart, the
        /// same as the layer's own setTranSmallSegment. The coordinates are not checked.
        /// </summary>
        public void setTranSmallSegment(int a1, int a2, int a3, int a4, int a5)
        {
             abmLayer.gd.smallTranSegmentx0 = a1;
             abmLayer.gd.smallTranSegmenty0 = a2;
             abmLayer.gd.smallTranSegmentx1 = a3;
             abmLayer.gd.smallTranSegmenty1 = a4;
             abmLayer.gd.smallTranSegmentXstart = a5;
        }


        public int getSegmentSize()
        {
            return abmLayer.getSegmentSize();
        }

        public void setImageType(int x)
        {
            abmLayer.setImageType(x);
        }
        public int getImageType()
        {
            return abmLayer.getImageType();
        }






        /// <summary>
        /// Must succeed before setSymmetry accepts anything. On success the layer raises its
        /// symStatus flag; on failure it clears the stored range and resets the symmetry index to
        /// 0.
        /// </summary>
        public bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension)
        {
            return abmLayer.setSymDimension(symStart, symEnd, xDimension, yDimension);
        }//end of setSymDimension



        public void deleteSymDimension()
        {
            abmLayer.deleteSymDimension();
        }//end of deleteSymDimension



        /// <summary>
        /// Returns false and resets the index to 0 unless a dimension has been set and the code is
        /// in 0..6 and consistent with that dimension.
        /// </summary>
        public bool setSymmetry(int aSym)
        {
            return abmLayer.setSymmetry(aSym);
        }//end of setSymmetry



        /// <summary>
        /// Clears only the symmetry code. The stored dimension stays, so setSymmetry can be called
        /// again straight away.
        /// </summary>
        public void deleteSymmetry()
        {
            abmLayer.deleteSymmetry();
        }

        //return the symmetry type. 
        public int getSymmetry()
        {
            return abmLayer.getSymmetry();
        }


        //include start point.
        public int getSymmetryStart()
        {
            return abmLayer.getSymmetryStart();
        }

        //include end point.
        public int getSymmetryEnd()
        {
            return abmLayer.getSymmetryEnd();
        }

        public int getSymmetryXDimension()
        {
            return abmLayer.getSymmetryXDimension();
        }

        public int getSymmetryYDimension()
        {
            return abmLayer.getSymmetryYDimension();
        }

        /// <summary>
        /// The X, Y, W and H region values live in GlobalData fields separate from the start, end
        /// and dimension range, and are stored without checks.
        /// </summary>
        public int getSymmetryX()
        {
            return abmLayer.getSymmetryX();
        }
        public int getSymmetryY()
        {
            return abmLayer.getSymmetryY();
        }
        public int getSymmetryW()
        {
            return abmLayer.getSymmetryW();
        }
        public int getSymmetryH()
        {
            return abmLayer.getSymmetryH();
        }


        public void setSymmetryX(int sx)
        {
            abmLayer.setSymmetryX(sx);
        }
        public void setSymmetryY(int sy)
        {
            abmLayer.setSymmetryY(sy);
        }
        public void setSymmetryW(int sw)
        {
            abmLayer.setSymmetryW(sw);
        }
        public void setSymmetryH(int sh)
        {
            abmLayer.setSymmetryH(sh);
        }



        /// <summary>
        /// Reports gd.neuralW as set by setRepresentation; setNeuralNet does not change it.
        /// </summary>
        public int getNeuronW()
        {
            return abmLayer.gd.neuralW;
        }
        public int getNeuronH()
        {
            return abmLayer.gd.neuralH;
        }

        public GlobalData GetGD()
        {
            return abmLayer.gd;
        }

        /// <summary>
        /// Answered by the matcher alone; no training check is made here.
        /// </summary>
        public bool maxRequirement(int x)
        {
            return abmLayer.matchingHigh.maxRequirement(x);
        }
        public bool minRequirement(int x)
        {
            return abmLayer.matchingHigh.minRequirement(x);
        }







        /// <summary>
        /// Training and retraining are not gated here. The array goes to the trainer through the
        /// layer, and the trainer's success flag is returned unchanged.
        /// </summary>
        public bool train(int[] trainArray)
        {   
                return abmLayer.train(trainArray);
        }

        public bool retrain(int[] reTrainArray)
        {

                return abmLayer.retrain(reTrainArray);
        }

        public Results_1N match11(int[] matchArray)
        {

            // This check runs here and again inside the layer. The prompt is written and null
            // returned before the matcher is touched, so callers must test the result for null.
            if (!abmLayer.isTrained())
            {
                appendText("Please train ABM first\n");
                return null;
            }

            return abmLayer.match11(matchArray);
        }

        public bool train(char[] trainArray)
        {

                return abmLayer.train(trainArray);
        }
        public bool retrain(char[] reTrainArray)
        {

                return abmLayer.retrain(reTrainArray);
        }
        public Results_1N match11(char[] matchArray)
        {

            if (!abmLayer.isTrained())
            {
                appendText("Please train ABM first\n");
                return null;
            }
            return abmLayer.match11(matchArray);
        }

        public Results_1N match11_US(char[] matchArray)
        {

            if (!abmLayer.isTrained())
            {
                appendText("Please train ABM first\n");
                return null;
            }

            return abmLayer.match11_US(matchArray);
        }

        public Results_1N match11_Bio(char[] matchArray)
        {

            if (!abmLayer.isTrained())
            {
                appendText("Please train ABM first\n");
                return null;
            }

            return abmLayer.match11_Bio(matchArray);
        }

        public Results_1N match11_NF(char[] matchArray)
        {

            if (!abmLayer.isTrained())
            {
                appendText("Please train ABM first\n");
                return null;
            }

            return abmLayer.match11_NF(matchArray);
        }

        public Results_1N match11(char[] matchArray, int fCode)
        {

            // Each branch calls a public method of this class, so every path repeats the training
            // check and can return null. For example, fCode = 2 runs match11_Bio, while fCode = 7
            // or -1 falls through to plain match11.
            if (fCode == 0)
            {
                return match11(matchArray);
            }
            else if (fCode == 1)
            {
                return match11_US(matchArray);
            }
            else if (fCode == 2)
            {
                return match11_Bio(matchArray);
            }
            else if (fCode == 3)
            {
                return match11_NF(matchArray);
            }
            else
                return match11(matchArray);
        }


        /// <summary>
        /// Internal so that the layer can route its messages through its owner to the same display.
        /// </summary>
        internal void appendText(string s)
        {
            h70.appendText(s);
            return;
        }
        internal void setText(string s)
        {
            h70.setText(s);
            return;
        }




        /* Public functions */

        public void setNeuralNetOpen(int x)
        {
            // The Open pair is the interface's name for setNeuralNet and getNeuralNet, so it too
            // changes only gd.N.
            setNeuralNet(x);
        }


        public int getNeuralNetOpen()
        {
            return getNeuralNet();
        }



        public void setUseNNUSFilter(bool b)
        {

            // The NNUS settings below are held by the matcher, not by GlobalData, and this class
            // passes them through without range checks.
            abmLayer.matchingHigh.setUseNNUSFilter(b);
        }
        public bool getUseNNUSFilter()
        {
            return abmLayer.matchingHigh.getUseNNUSFilter();
        }

        public void setNNUSFilterFaultScale(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterFaultScale(x);
            return;
        }

        /// <summary>
        /// Reads the value that setNNUSFilterFaultScale stores in the matcher.
        /// </summary>
        public int getBioFilterFaultScale()
        {
            return abmLayer.matchingHigh.getNNUSFilterFaultScale();
        }

        public void setNNUSFilterThreshold(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterThreshold(x);
            return;
        }
        public int getNNUSFilterThreshold()
        {
            return abmLayer.matchingHigh.getNNUSFilterThreshold();
        }

        public void setNNUSFilterSensitivity(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterSensitivity(x);
            return;
        }
        public int getNNUSFilterSensitivity()
        {
            return abmLayer.matchingHigh.getNNUSFilterSensitivity();
        }

        public void setNNUSFilterBlurring(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterBlurring(x);
            return;
        }
        public int getNNUSFilterBlurring()
        {

            return abmLayer.matchingHigh.getNNUSFilterBlurring();

        }

        public void setNNUSFilterUseRelativeScore(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterUseRelativeScore(x);
            return;
        }
        public int getNNUSFilterUseRelativeScore()
        {
            return abmLayer.matchingHigh.getNNUSFilterUseRelativeScore();
        }

        public void setNNUSFilterShowFile(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterShowFile(x);
            return;
        }
        public int getNNUSFilterShowFile()
        {
            return abmLayer.matchingHigh.getNNUSFilterShowFile();
        }

        public void setNNUSFilterShowScore(int x)
        {
            abmLayer.matchingHigh.setNNUSFilterShowScore(x);
            return;
        }
        public int getNNUSFilterShowScore()
        {

            return abmLayer.matchingHigh.getNNUSFilterShowScore();

        }


        /// <summary>
        /// The low and high cuts are passed to the matcher as given; nothing in this class keeps
        /// the low cut below the high cut.
        /// </summary>
        public void setNNUSFilterLowCut(int x)
        {

            abmLayer.matchingHigh.setNNUSFilterLowCut(x);

        }
        public int getNNUSFilterLowCut()
        {
            return abmLayer.matchingHigh.getNNUSFilterLowCut();
        }

        public void setNNUSFilterHighCut(int x)
        {

            abmLayer.matchingHigh.setNNUSFilterHighCut(x);

        }
        public int getNNUSFilterHighCut()
        {
            return abmLayer.matchingHigh.getNNUSFilterHighCut();
        }


        /// <summary>
        /// These four setters hand a filter object built by the caller to the matcher and return
        /// its bool reply unchanged. None of them is part of I_PolyApplet80.
        /// </summary>
        public bool setSignatureFilter2(NNSignatureGenerator80 sig80_2)
        {
            return abmLayer.matchingHigh.setSignatureFilter2(sig80_2);
        }

        public bool setUnsupervisedFilter2(UnsupervisedFilter uf80_2)
        {
            return abmLayer.matchingHigh.setUnsupervisedFilter2(uf80_2);
        }

        public bool setBioFilter2(BioFilter bf80_2a)
        {
            return abmLayer.matchingHigh.setBioFilter2(bf80_2a);
        }

        public bool setNeuralFilter2(NeuralFilter nf80_2a)
        {
            return abmLayer.matchingHigh.setNeuralFilter2(nf80_2a);
        }





    }//end of PolyApplet80
}//end of namespace
