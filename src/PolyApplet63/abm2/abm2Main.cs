using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Peldador.PolyApplet63.abm2
{
    /**
     * 
     * This is main class.  
     * 
     */
    public class abm2Main : abm2Data
    {
        /** For access to function of pure bio-feed applet */
        private abmBioLayerBioFile abmbf;

        /** For generating X or 0 character of specific scheme */
        private abm2StringGenerator abm2sg;

        /** For specific implementation file conversion conversion */
        private abm2Action abm2a;

        /** Encoder that encodes user data into abm2 strings */        
        internal abm2Encoder abm2e;

        /** Decoder that decodes abm2 string into user data file*/
        internal abm2Decoder abm2d;

        /** For access to function of Helper80 */
        public Peldador.TransApplet80.Helper80.Helper80 h80;

        /** For access to function of Results_1N */
        public Peldador.TransApplet80.Results_1N80.Results_1N results;

        /** For connecting all data that are shared between main class and its inner classes */
        internal abm2Connector abm2c = new abm2Connector();

        /** String of results */
        internal string sResults = "";



        /**
         * Abm applet constructor
         * @param display1 - place to output user display string
         * 
         */
        public abm2Main(RichTextBox display1)
            : base(display1)
        {
            // abm2sg, abm2a, abm2e and abm2d receive this object while h80 and results are still
            // null; those two are assigned last.
            abmbf = new abmBioLayerBioFile(display1);
            abm2sg = new abm2StringGenerator(this);
            abm2a = new abm2Action(this);
            abm2e = new abm2Encoder(this);
            abm2d = new abm2Decoder(this);
            h80 = new TransApplet80.Helper80.Helper80(display1);
            results = new Peldador.TransApplet80.Results_1N80.Results_1N(display1);
        }


        /** 
         *To open a file in the system default program 
         *@param s - the path for the file
         * 
         * */
        private bool openFile(string s)
        {
            try{//open file
                // Any exception, such as a missing file or no program for its type, is reported on
                // the display and turns into false.
                System.Diagnostics.Process.Start(s);
            }catch{
                appendText("Open file, "+s+" fails!\n ");
                return false;
            }
            return true;           
        }


        /** 
         *  To open the training file. This file was saved when user ran 'Preprocessing'
         *@return flag indicating if open is successful
         */
        public bool openAbmTrainFile()
        {
            return openFile(AbmTrainName);
        }

        /** 
         *  To open the retraining file. This file was saved when user ran 'Preprocessing'
         *@return flag indicating if open is successful
         */
        public bool openAbmRetrainFile()
        {
            return openFile(AbmRetrainName);
        }

        /** 
         *  To open the recognition file. This file was saved when user ran 'Preprocessing'
         *@return flag indicating if open is successful
         */
        public bool openAbmRecognitionFile()
        {
            return openFile(abmRecognitionName);
        }

        /** 
         *  To open the decoded decision maker output file. 
         * This file was saved when user ran 'Predict (Linear)'
         *@return flag indicating if open is successful
         */
        public bool openOutputFile()
        {
            return openFile(outputName);
        }

        /** 
         *  To open the predictor training file. 
         *@return flag indicating if open is successful
         */
        public bool openPredictorTrainFile()
        {
            return openFile(PredictorTrainName);
        }

        /** 
         *  To open the decision maker decoded training file. 
         * This file was saved when user ran 'Predict (Linear)'
         *@return flag indicating if open is successful
         */
        public bool openDecisionMakerTrainFile()
        {
            return openFile(DecisionMakerTrainName);
        }

        /** 
         *  To open the decision maker decoded recognition file. 
         * This file was saved when user ran 'Predict (Linear)'
         *@return flag indicating if open is successful
         */
        public bool openDecisionMakerRecoFile()
        {
            return openFile(DecisionMakerRecoName);
        }


        /** 
         *  To save data file into file. This is for "pure bio-feed" only
         *@return flag indicating if open is successful
         */
        public bool save(String sFile, String sOutput)
        {
            // This overload writes the given text as is through abmbf; the one-argument overload
            // writes abmTrainText instead.
            return abmbf.save(sFile, sOutput);
        }
      
        


        /** 
         *  To save the training file. This file will be saved when user ran 'Preprocessing'
         *@param sFile - output file path
         *@return flag indicating if open is successful
         */
        public bool save(String sFile)
        {
            // temp1 is the abmTrainText slot being written, and it also goes into the error
            // message.
            int temp1 = 0;
            try{
                //create a StreamWriter object
                StreamWriter a = new StreamWriter(sFile);
                // Slot 0 is always written, even when empty. Every written slot is set to null, so
                // a second call without refilling slot 0 throws and returns false.
                a.Write(abmTrainText[temp1].ToString());//the beginning
                abmTrainText[temp1] = null;
                temp1++;//move
                // temp1 only moves past a non-empty slot, so after the first empty slot every
                // later check tests that same slot, and nothing beyond it is written. At most
                // slots 0 to 9 are written. A null slot, or an array too short while the slots are
                // full, throws and returns false.
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                if (abmTrainText[temp1].Length != 0)
                {
                    a.Write(abmTrainText[temp1].ToString());
                    abmTrainText[temp1] = null;
                    temp1++;
                }
                //Close it!
                a.Close();
            }catch(Exception B){
                // Shows the slot reached and its length, or "null" when that slot was already
                // cleared or lies past the end of the array.
                appendText(B.ToString()+" "+temp1+" "+(temp1 < abmTrainText.Length && abmTrainText[temp1] != null ? abmTrainText[temp1].Length.ToString() : "null")+"\n");
                return false;
            }
            return true;
        }
               
        /** 
         *  X character - for general use. This character represents the data that either being unknowned
         *  or in tempories. For Applet 'Results_1N', 'Predict (Linear)', and 'Predict (Exp)' 
         *  this characters represent the unknown input that require prediction.
         *  For Applet 'Similarity Measure_N', this character represent a filler such that 
         *  weights are the same as rows.
         * 
         *@return  X string based on the encoding scheme
         */
        internal String getXString()
        {
            return abm2sg.getXString();
        }

        /** 
         *  Empty character - for general use. This character represents the data that either do not exist or 
         *  have no sign (e.g., up or down).  For Applet 'Results_1N', 'Predict (Linear)', and 'Predict (Exp)' 
         *  this characters represent the unknown input that require prediction.
         *  For Applet 'Similarity Measure_N', this character represent a filler such that 
         *  weights are the same as rows.
         *@return  0 string based on the encoding scheme
         */
        internal String getEmptyString()
        {
            return abm2sg.getEmptyString();
        }

        /** 
         *  Ignioring character - for Applet 'Predict (Linear)', and 'Predict (Exp)' 
         *  this character are used in recognition file to represent the data that would be
         *  used as training, but not used as recognition. 
         * 
         *@param bm_mode - encoding num [0~7].
         *@param bm_xout - decoded int represence for a character
         *@return - string of decoded char
         */
        internal String getString(int bm_mode, int bm_xout)
        {
            return abm2sg.getString(bm_mode, bm_xout);
        }

    

        /**
         *  Polynomial X character - for Applet 'Similarity Measure_N' 
         *@return - Polynomial X char
         */
        internal String getXStringPoly()
        {
            // A fixed lower-case "x", unlike getXString, which depends on the encoding scheme in
            // abm2sg.
            return "x";
        }

        /**
         *  Polynomial 0 character - for Applet 'Similarity Measure_N' 
         *@return - Polynomial 0 char
         */
        internal String getEmptyStringPoly()
        {
            // A fixed "0", unlike getEmptyString, which depends on abm2sg.
            return "0";            
        }

        /** 
         *  Polynomial character - for Applet 'Predict (Linear)', and 'Predict (Exp)' 
         *  this character are used in recognition file to represent the data that would be
         *  used as training, but not used as recognition. 
         * 
         *@param bm_mode - encoding num [0~7].
         *@param bm_xout - decoded int represence for a character
         *@return - string of decoded char
         */        
        internal String getStringPoly(int bm_mode, int bm_xout)
        {
            // Values above 9 are capped so each token is one digit, e.g. 12 becomes "9". Values
            // below 0 pass through unchanged, so -3 gives "-3".
            if (bm_xout > 9)
            {
                bm_xout = 9;
            }
            return "" + bm_xout;
        }
                
        /** 
         *  Specific action you take when you click "encode decision maker (+)" button
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerEncodeBinaryLinearPlus()
        {
            return abm2a.decisionMakerEncodeBinaryLinearPlus();
        }


        /** 
         *  Specific action you take when you click "encode decision maker (-)" button
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerEncodeBinaryLinearMinus()
        {
            return abm2a.decisionMakerEncodeBinaryLinearMinus();
        }

        /** 
         *  Specific action you take when you click "encode decision maker (0)" button
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerEncodeBinaryLinearZero()
        {
            return abm2a.decisionMakerEncodeBinaryLinearZero();
        }

        /** 
         *  Specific action you take when you click "encode" 
         *  button for "Similarity Measure_N" applet
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerEncodePolyLinear()
        {
            return abm2a.decisionMakerEncodePolyLinear();
        }

        /** 
         *  Specific action you take when you click "encode predictor (+)" button
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodeBinaryLinearPlus()
        {
            return abm2a.predictorEncodeBinaryLinearPlus();
        }

        /** 
         *  Specific action you take when you click "encode predictor (-)" button
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodeBinaryLinearMinus()
        {
            return abm2a.predictorEncodeBinaryLinearMinus();
        }


        /** 
         *  Specific action you take when you click "encode predictor (0)" button
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodeBinaryLinearZero()
        {
            return abm2a.predictorEncodeBinaryLinearZero();
        }

        /** 
         *  Specific action you take when you click "encode prediction" 
         * button for "Predict (Exp)" applet
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodePolyLinear()
        {
            return abm2a.predictorEncodePolyLinear();
        }

        /** 
         *  Specific action you take when you click "encode predictor (+)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public List<string> predictorEncodeBinaryLinearList_Neural(double[] max, double[] min, int bm_mode)
        {
            return abm2a.predictorEncodeBinaryLinearList_Neural(max, min, bm_mode);
        }

        /** 
         *  Specific action you take when you click "encode predictor (exp)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public List<string> predictorEncodeBinaryExpList_Neural(double[] max, double[] min, int bm_mode)
        {
            return abm2a.predictorEncodeBinaryExpList_Neural(max, min, bm_mode);
        }

        

        /** 
         *  Specific action you take when you click "encode predictor (+)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public List<double[]> predictorEncodeBinaryLinearList_Original()
        {
            // Returns the stored list itself, not a copy, so changes made by the caller change the
            // stored data.
            return abmRecognitionTextList_Original;
        }


        /** 
         *  Specific action you take when you click "encode predictor (+)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public List<double[]> predictorEncodeBinaryLinearList_Original_Reco()
        {
            // Returns the stored list itself, so changes made by the caller change the stored
            // data.
            return abmRecognitionTextList_Reco;
        }

        /** 
         *  Specific action you take when you click "encode predictor (+)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public List<double[]> predictorEncodeBinaryExpList_Original_Reco()
        {
            // Returns the stored list itself, so changes made by the caller change the stored
            // data.
            return abmRecognitionTextListExp_Reco;
        }
        /** 
         *  Specific action you take when you click "encode predictor recognition (+)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public string predictorEncodeBinaryLinearString_Neural(double[] recoData, int mode, int trend, int Ncolumn)
        {
            return abm2a.predictorEncodeBinaryLinearString_Neural(recoData, mode, trend, Ncolumn);
        }

        /** 
         *  Specific action you take when you click "encode predictor recognition (exp)" 
         *  button for "neural network" applet
         *@return - boolean indicating if the action is successful
         */
        public string predictorEncodeBinaryExpString_Neural(double[] recoData, int mode, int trend, int Ncolumn)
        {
            return abm2a.predictorEncodeBinaryExpString_Neural(recoData, mode, trend, Ncolumn);
        }

        /** 
         *  Specific action you take when you click "encode predictor (Exp+)" button
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodeBinaryExpPlus()
        {
            return abm2a.predictorEncodeBinaryExpPlus();
        }


        /** 
         *  Specific action you take when you click "encode predictor (Exp-)" button
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodeBinaryExpMinus()
        {
            return abm2a.predictorEncodeBinaryExpMinus();
        }


        /** 
         *  Specific action you take when you click "encode predictor (Exp0)" button
         *@return - boolean indicating if the action is successful
         */
        public bool predictorEncodeBinaryExpZero()
        {
            return abm2a.predictorEncodeBinaryExpZero();
        }


        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, plus, and "Integer"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearPlusInt()
        {
            return abm2a.decisionMakerDecodeBinaryLinearPlusInt(0);
        }

        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, plus, and "Integer"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearPlusInt_Keywords(String[] imageNames, Dictionary<string, int> d)
        {
            return abm2a.decisionMakerDecodeBinaryLinearPlusInt_Keywords(0, imageNames, d);
        }

        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, plus, and "Real"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearPlusReal()
        {
            return abm2a.decisionMakerDecodeBinaryLinearPlusReal(0);
        }


        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, minus, and "Integer"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearMinusInt()
        {
            return abm2a.decisionMakerDecodeBinaryLinearMinusInt(0);
        }


        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, minus, and "Real"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearMinusReal()
        {
            return abm2a.decisionMakerDecodeBinaryLinearMinusReal(0);
        }


        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, zero, and "Integer"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearZeroInt()
        {
            return abm2a.decisionMakerDecodeBinaryLinearZeroInt(0);
        }


        /** 
         *  Specific action you take when you click "Decode Decision maker" button 
         * This model is for Applet 'Predict (Linear)'
         * 
         * This is for the value binary, linear, zero, and "Real"
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodeBinaryLinearZeroReal()
        {
            return abm2a.decisionMakerDecodeBinaryLinearZeroReal(0);
        }


        /** 
         *  Specific action you take when you click "Decode Decision Maker" button for
         * Applet Similarity Measure, and this is for the "Integer" data type
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodePolyLinearInt()
        {
            return abm2a.decisionMakerDecodePolyLinearInt();
        }


        /** 
         *  Specific action you take when you click "Decode Decision Maker" button for
         * Applet Similarity Measure, and this is for the "Real" data type
         *@return - boolean indicating if the action is successful
         */
        public bool decisionMakerDecodePolyLinearReal()
        {
            return abm2a.decisionMakerDecodePolyLinearReal();
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, linear, plus, and this is for the "Real" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryLinearPlusReal()
        {
            return abm2a.predictorDecodeBinaryLinearPlusReal(0);
        }

        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, linear, plus, and this is for the "Integer" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryLinearPlusInt()
        {
            return abm2a.predictorDecodeBinaryLinearPlusInt(0);
        }


        /** 
         *  Decodes the predictor output, binary, linear, plus, "Integer" data type,
         * by maximum or average
         *@param max0_avg1 - 0 for maximum, 1 for average
         *@return - decoded values
         */
        public double[] predictorDecodeBinaryLinearPlusIntMaxAvg(int max0_avg1)
        {
            return abm2a.predictorDecodeBinaryLinearPlusIntMaxAvg(0, max0_avg1);
        }

        /** 
         *  Decodes the predictor output, binary, linear, minus, "Integer" data type,
         * by maximum or average
         *@param max0_avg1 - 0 for maximum, 1 for average
         *@return - decoded values
         */
        public double[] predictorDecodeBinaryLinearMinusIntMaxAvg(int max0_avg1)
        {
            return abm2a.predictorDecodeBinaryLinearMinusIntMaxAvg(0, max0_avg1);
        }

        /** 
         *  Decodes the predictor output, binary, linear, plus, "Real" data type,
         * by maximum or average
         *@param max0_avg1 - 0 for maximum, 1 for average
         *@return - decoded values
         */
        public double[] predictorDecodeBinaryLinearPlusRealMaxAvg(int max0_avg1)
        {
            return abm2a.predictorDecodeBinaryLinearPlusRealMaxAvg(0, max0_avg1);
        }

        /** 
         *  Decodes the predictor output, binary, linear, minus, "Real" data type,
         * by maximum or average
         *@param max0_avg1 - 0 for maximum, 1 for average
         *@return - decoded values
         */
        public double[] predictorDecodeBinaryLinearMinusRealMaxAvg(int max0_avg1)
        {
            return abm2a.predictorDecodeBinaryLinearMinusRealMaxAvg(0, max0_avg1);
        }

        /** 
         *  Decodes the predictor output, binary, exponential, plus,
         * by maximum or average
         *@param max0_avg1 - 0 for maximum, 1 for average
         *@return - decoded values
         */
        public double[] predictorDecodeBinaryExpPlusMaxAvg(int max0_avg1)
        {
            return abm2a.predictorDecodeBinaryExpPlusMaxAvg(0, max0_avg1);
        }

        /** 
         *  Decodes the predictor output, binary, exponential, minus,
         * by maximum or average
         *@param max0_avg1 - 0 for maximum, 1 for average
         *@return - decoded values
         */
        public double[] predictorDecodeBinaryExpMinusMaxAvg(int max0_avg1)
        {
            return abm2a.predictorDecodeBinaryExpMinusMaxAvg(0, max0_avg1);
        }

        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, linear, minus, and this is for the "Real" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryLinearMinusReal()
        {
            return abm2a.predictorDecodeBinaryLinearMinusReal(0);
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, linear, minus, and this is for the "Int" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryLinearMinusInt()
        {
            return abm2a.predictorDecodeBinaryLinearMinusInt(0);
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, linear, zero, and this is for the "Int" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryLinearZeroInt()
        {
            return abm2a.predictorDecodeBinaryLinearZeroInt(0);
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, linear, zero, and this is for the "Real" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryLinearZeroReal()
        {
            return abm2a.predictorDecodeBinaryLinearZeroReal(0);
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * polynomial, and this is for the "Real" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodePolyLinearReal()
        {
            return abm2a.predictorDecodePolyLinearReal();
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * polynomial, and this is for the "Int" data type
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodePolyLinearInt()
        {
            return abm2a.predictorDecodePolyLinearInt();
        }


        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, exponential, plus
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryExpPlus()
        {
            return abm2a.predictorDecodeBinaryExpPlus(0);
        }

        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, exponential, minus
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryExpMinus()
        {
            return abm2a.predictorDecodeBinaryExpMinus(0);
        }

        /** 
         *  Specific action you take when you click "Decode Predictor" button, 
         * binary, exponential, zero
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryExpZero()
        {
            return abm2a.predictorDecodeBinaryExpZero(0);
        }
      

                
        /** 
         *  Sets the current record used by the exponential predictor decoding
         *@param currentRecord - the current record
         *@return - boolean indicating if the action is successful
         */
        public bool predictorDecodeBinaryExpSetCurrentRecord(double[] currentRecord)
        {
            return abm2a.predictorDecodeBinaryExpSetCurrentRecord(currentRecord);
        }
                
        /** 
         *  Returns the column maxima
         *@return - the .max array
         */
        public double[] getMax()
        {
            // Returns the array itself. Elements changed by the caller change bm_arraymax, which
            // abm2EncoderPreLinearPoly takes from the preprocessed training data.
            return bm_arraymax;
        }


        /** 
         *  Returns the column minima
         *@return - the .min array
         */
        public double[] getMin()
        {
            // Returns the array itself. Elements changed by the caller change bm_arraymin.
            return bm_arraymin;
        }


        /** 
         *  Specific action when you enter your own .max
         *@param a - the new .max
         *@return - boolean indicating if the action is successful
         */
        public bool setMax(double[] a) {
               // Copies into the existing bm_arraymax element by element. A shorter input leaves
               // the remaining columns as they were; a longer one throws IndexOutOfRangeException.
               // Whenever it does not throw, it returns true.
               for (int i = 0; i < a.Length; i++)
               {
                   bm_arraymax[i] = a[i];
               }
           return true;
        }

        /** 
         *  Specific action when you enter your own .min
         *@param a - the new .min
         *@return - boolean indicating if the action is successful
         */
        public bool setMin(double[] a)
        {
            // Same rule as setMax, applied to bm_arraymin.
            for (int i = 0; i < a.Length; i++)
            {
                bm_arraymin[i] = a[i];
            }
            return true;
        }

        
       
    }
}
