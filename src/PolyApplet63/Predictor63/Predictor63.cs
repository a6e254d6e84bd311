/*
 * Builds a neural component x, a data component y and a display helper around one RichTextBox,
 * then forwards calls to them. Settings properties pass straight through to y or x. init copies
 * file names from y into x, and y can run init again through its netFileNamesSet callback.
 * One-shot prediction calls go to an action instance, while split train and predict calls go to an
 * actionTrainPredict instance. Both helpers reach back into this object's public x and y fields
 * and its display methods.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.PolyApplet63.abm2;
using System;
using System.IO;

namespace Peldador.PolyApplet63.Predictor63
{
    public class Predictor63 : I_Predictor63
    {
        #region fields
        
        /// <summary>
        /// Receives all status text, because action and actionTrainPredict send their messages
        /// through this object's appendText.
        /// </summary>
        public Helper80 h80;
        /// <summary>
        /// Public so the action classes can call its distribution methods directly; init keeps its
        /// file names in step with y.
        /// </summary>
        public PolyApplet63 x;
        /// <summary>
        /// Public for the same reason: the action classes call its encode and decode routines, and
        /// init and the pass-through properties read and write its names and settings.
        /// </summary>
        public abm2Main y;
        action act;
        actionTrainPredict act1;
        /// <summary>
        /// Working directory with a trailing backslash, captured once when the instance is created.
        /// </summary>
        string currentDir = Directory.GetCurrentDirectory() + "\\";

        #endregion

        #region ctor
        
        //client creates all other elements
        public Predictor63(RichTextBox display1)
        {
            //h80 data
            h80 = new Helper80(display1);

            //neural data
            x = new PolyApplet63(display1);

            y = new abm2Main(display1);

            // The helper constructors only store this reference and touch x and y later, when
            // their methods are called, so creating them before init is harmless.
            act = new action(this);
            act1 = new actionTrainPredict(this);

            // Must follow the creation of x and y, since init reads names from y and writes them
            // into x.
            init();
            // Registers init as y's callback, so each time y invokes netFileNamesSet the current
            // names are pushed into x again; the lambda discards init's bool result.
            y.netFileNamesSet = () => init();
        }

        /// <summary>
        /// Copies the train, recognition, output and user distribution file names from y into x. It
        /// checks none of them and always returns true, so a null or empty name is passed on
        /// unchanged.
        /// </summary>
        internal bool init()
        {
            x.setTrainFile(y.AbmTrainName);
            x.setRecognitionFile(y.AbmRecognitionName);
            x.setOutputFile(y.AbmOutputName);
            // The user distribution name is written into a field nested inside x rather than
            // through one of x's setter methods.
            x.abm.gd.UserDistfilename = y.AbmUserDistributionName;

            return true;
        }

        #endregion

        #region methods

        public bool openPredictorTrainFile()
        {
            return y.openPredictorTrainFile();
        }
        public bool openOutputFile()
        {
            return y.openOutputFile();
        }

        /// <summary>
        /// Not part of the interface; it forwards to y's recognition-file opener.
        /// </summary>
        public bool openPredictionFile()
        {
            return y.openAbmRecognitionFile();
        }

        /// <summary>
        /// These five properties hold no state here; reads and writes go straight to y, so a value
        /// set through either object is seen by both.
        /// </summary>
        public String PredictorTrainName
        {
            get{ return y.PredictorTrainName;}
            set{y.PredictorTrainName = value;}
        }
        public String OutputName
        {
            get { return y.OutputName; }
            set { y.OutputName = value; }
        }

        public Int32 Precision
        {
            get { return y.Precision; }
            set { y.Precision = value; }
        }    

        public Int32 Trend
        {
            get { return y.Trend; }
            set { y.Trend = value; }
        }
        
        public Double Emptyfield
        {
            get { return y.Emptyfield; }
            set { y.Emptyfield = value; }
        }  

        /// <summary>
        /// Sensitivity, Blurring and InternalWeightCut go through x's getter and setter methods
        /// instead; InternalWeightCut reads and writes x's internal threshold.
        /// </summary>
        public Int32 Sensitivity
        {
            get { return x.getSensitivity(); }
            set { x.setSensitivity(value); }
        } 

        public Int32 Blurring
        {
           get { return x.getBlurring(); }
            set { x.setBlurring(value); }
        }  

        public Int32 InternalWeightCut
        {
            get { return x.getInternalThreshold(); }
            set { x.setInternalThreshold(value); }
        }

        #endregion

        
        #region methods

        /// <summary>
        /// Each interface method hands the whole encode, compute and decode run to act; action sets
        /// the step order and the failure messages.
        /// </summary>
        public bool predictorBinaryLinearPlusInt()
        {
             return act.predictorBinaryLinearPlusInt();
        }
        
        public bool predictorBinaryLinearPlusReal()
        {
            return act.predictorBinaryLinearPlusReal();
        }

        public bool predictorBinaryLinearMinusReal()
        {
            return act.predictorBinaryLinearMinusReal();
        }

        public bool predictorBinaryLinearMinusInt()
        {
            return act.predictorBinaryLinearMinusInt();
        }
      
        public bool predictorBinaryLinearZeroInt()
        {
            return act.predictorBinaryLinearZeroInt();
        }
        
        public bool predictorBinaryLinearZeroReal()
        {
            return act.predictorBinaryLinearZeroReal();
        }
        
        public bool predictorBinaryExpPlus()
        {
            return act.predictorBinaryExpPlus();
        }
        
        public bool predictorBinaryExpMinus()
        {
			return act.predictorBinaryExpMinus();
        }

        public bool predictorBinaryExpZero()
        {
            return act.predictorBinaryExpZero();
        }



        /// <summary>
        /// These pairs split a run in two through act1: _Train encodes and trains, _Predict
        /// recognizes and decodes, and openFile decides whether the output file is opened
        /// afterwards.
        /// </summary>
        public bool predictorBinaryLinearZeroInt_Train()
        {
            return act1.predictorBinaryLinearZeroInt_train();
        }

        public bool predictorBinaryLinearZeroInt_Predict(bool openFile)
        {
            return act1.predictorBinaryLinearZeroInt_predict(openFile);
        }

        public bool predictorBinaryLinearPlusInt_Train()
        {
            return act1.predictorBinaryLinearPlusInt_train();
        }

        public bool predictorBinaryLinearPlusInt_Predict(bool openFile)
        {
            return act1.predictorBinaryLinearPlusInt_predict(openFile);
        }

        /// <summary>
        /// Returns the decoder's array instead of a flag, or null on failure; max0_avg1 is passed
        /// through unchanged.
        /// </summary>
        public double[] predictorBinaryLinearPlusInt_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            return act1.predictorBinaryLinearPlusInt_predictMaxAvg(openFile, max0_avg1);
        }

        public bool predictorBinaryLinearMinusInt_Train()
        {
            return act1.predictorBinaryLinearMinusInt_train();
        }

        public bool predictorBinaryLinearMinusInt_Predict(bool openFile)
        {
            return act1.predictorBinaryLinearMinusInt_predict(openFile);
        }

        public double[] predictorBinaryLinearMinusInt_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            return act1.predictorBinaryLinearMinusInt_predictMaxAvg(openFile, max0_avg1);
        }


        public bool predictorBinaryLinearZeroReal_Train()
        {
            return act1.predictorBinaryLinearZeroReal_train();
        }

        public bool predictorBinaryLinearZeroReal_Predict(bool openFile)
        {
            return act1.predictorBinaryLinearZeroReal_Predict(openFile);  }

        public bool predictorBinaryLinearPlusReal_Train()
        {
            return act1.predictorBinaryLinearPlusReal_train();
        }

        public bool predictorBinaryLinearPlusReal_Predict(bool openFile)
        {
            return act1.predictorBinaryLinearPlusReal_Predict(openFile);
        }

        public double[] predictorBinaryLinearPlusReal_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            return act1.predictorBinaryLinearPlusReal_PredictMaxAvg(openFile, max0_avg1);
        }

        public bool predictorBinaryLinearMinusReal_Train()
        {
            return act1.predictorBinaryLinearMinusReal_train();
        }

        public bool predictorBinaryLinearMinusReal_Predict(bool openFile)
        {
            return act1.predictorBinaryLinearMinusReal_Predict(openFile);
        }

        public double[] predictorBinaryLinearMinusReal_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            return act1.predictorBinaryLinearMinusReal_PredictMaxAvg(openFile, max0_avg1);
        }


        public bool predictorBinaryExpZero_Train()
        {
            return act1.predictorBinaryExpZero_train();
        }

        public bool predictorBinaryExpZero_Predict(bool openFile)
        {
            return act1.predictorBinaryExpZero_Predict(openFile);
        }

        public bool predictorBinaryExpPlus_Train()
        {
            return act1.predictorBinaryExpPlus_train();
        }

        public bool predictorBinaryExpPlus_Predict(bool openFile)
        {
            return act1.predictorBinaryExpPlus_Predict(openFile);
        }
        public double[] predictorBinaryExpPlus_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            return act1.predictorBinaryExpPlus_PredictMaxAvg(openFile, max0_avg1);
        }

        public double[] predictorBinaryExpMinus_PredictMaxAvg(bool openFile, int max0_avg1)
        {
            return act1.predictorBinaryExpMinus_PredictMaxAvg(openFile, max0_avg1);
        }

        public bool predictorBinaryExpMinus_Train()
        {
            return act1.predictorBinaryExpMinus_train();
        }

        public bool predictorBinaryExpMinus_Predict(bool openFile)
        {
            return act1.predictorBinaryExpMinus_Predict(openFile);
        }
        #endregion

        #region h80 display functions

        /// <summary>
        /// Both action classes route their messages through these two methods to h80, the helper
        /// built around the constructor's RichTextBox.
        /// </summary>
        internal void appendText(String s)
        {
            h80.appendText(s);
        }
        internal void setText(String s)
        {
            h80.setText(s);
        }

        #endregion
    }
}
