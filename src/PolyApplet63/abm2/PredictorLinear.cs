/*
 * Turns a numeric predictor data file into the text inputs of the abm2 predictor. Each value is
 * bucketed into one of Precision levels for its column and encoded through the owning abm2Main's
 * string generator, and empty fields get the empty string. predictorAbmLinear reads the file
 * through setFile, preprocessing, reset and testTrainHeader, then builds several texts and saves
 * them through output. The training text holds sliding windows of Trend consecutive rows, the
 * retraining text the first Trend rows, and the user distribution text every row. The recognition
 * text holds the last Trend-1 rows plus N X marks. predictorEncodeBinaryLinearList_Neural builds
 * the same texts with caller-supplied bounds but does not save them, putting one recognition
 * string per window into abmRecognitionTextList_neural; predictorEncodeBinaryLinearString_Neural
 * encodes a single later window against the Trend and column count stored on the shared abm2Main
 * by a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Peldador.PolyApplet63.abm2
{
    internal class abm2EncoderPreLinear
    {
        /// <summary>
        /// When true, both encode runs echo the generated texts to the display through printText;
        /// it starts false.
        /// </summary>
        private bool canPrint = false;
        /// <summary>
        /// Owning abm2Main: supplies file names, Trend, Precision, Emptyfield and the string
        /// generator, and holds every output buffer, list and bound that this class fills.
        /// </summary>
        abm2Main a;
      

        /// <summary>
        /// Reader for the predictor training file, created once with the owner's display and row
        /// limit and reused by each run after setFile, preprocessing and reset.
        /// </summary>
        private abm2DataCovert decisionMakerAbmTrain;

        /// <summary>
        /// Holds the row being read; a new array is made for each row because the recognition lists
        /// keep the reference, so reusing one array would make every list entry show the last row.
        /// </summary>
        private double[] originalDataArray;

        public abm2EncoderPreLinear(abm2Main a1)
        {
            this.a = a1;
            decisionMakerAbmTrain = new abm2DataCovert(a.display,a.MAXROWS);
        }

        internal bool setFile()
        {
            // Loads PredictorTrainName into the reader; on failure a message is shown and the
            // callers stop before preprocessing.
            bool a1 = decisionMakerAbmTrain.setFile(a.PredictorTrainName);
            if (!a1)
            {
                a.appendText("Predictor training file fail!\n");
                return false;
            }
            return true;
        }

        internal bool preprocessing(int bm_mode)
        {
            // Runs the linear preprocessing with Emptyfield as the marker for missing cells, which
            // notEqual later tells apart from real values; its result gates the rest of the run.
            bool a1 = decisionMakerAbmTrain.dataPreProcessingLinear( a.Emptyfield);
            if (!a1)
            {
                a.appendText("Predictor train file preprocessing fail!\n");
                return false;
            }
            return true;
        }

        private void init()
        {
            //create text files
            for (int i = 0; i < a.abmTrainText.Length; i++)
            {
                // Every training slot is cleared, but only slot 0 gets the header lines, so the
                // slots can be written back to back as one file.
                a.abmTrainText[i] = new StringBuilder();
            }
            a.abmRetrainText = new StringBuilder();
            a.abmRecognitionText = new StringBuilder();
            a.abmUserDistributionText = new StringBuilder();

            // Replaced on each init, so neural rows from an earlier run are dropped.
            a.abmRecognitionTextList_neural = new List<string>();

            //build text files.
            a.abmTrainText[0].Append("*" + '\r' + "\n" + "*" + '\r' + "\n");
            // The retraining, recognition and user distribution texts start with the same two
            // asterisk lines as training slot 0.
            a.abmRetrainText.Append("*" + '\r' + "\n" + "*" + '\r' + "\n");
            a.abmRecognitionText.Append("*" + '\r' + "\n" + "*" + '\r' + "\n");
            a.abmUserDistributionText.Append("*" + '\r' + "\n" + "*" + '\r' + "\n");
        }

        //separate big train file into 10
        private bool addTrainString(int temp1, int Nrow, string addString)
        {
            // Files under one million rows keep every window in slot 0; larger ones are spread
            // over ten slots by window end row, and save writes the slots back in slot order, so
            // row order is kept.
            if (Nrow < 1000000)
            {
                a.abmTrainText[0].Append(addString);
            }
            else
            {
                // The slot is the row's tenth of the file: with Nrow = 2,000,005, nn = 200,000,
                // row 450,000 goes to slot 2, and rows at or past 1,800,000, including the five
                // left over by the integer division, go to slot 9.
                int nn = Nrow / 10;
                int index = 0;
                if (temp1 < nn)
                {
                    index = 0;
                }
                else if (temp1 < nn * 2)
                {
                    index = 1;
                }
                else if (temp1 < nn * 3)
                {
                    index = 2;
                }
                else if (temp1 < nn * 4)
                {
                    index = 3;
                }
                else if (temp1 < nn * 5)
                {
                    index = 4;
                }
                else if (temp1 < nn * 6)
                {
                    index = 5;
                }
                else if (temp1 < nn * 7)
                {
                    index = 6;
                }
                else if (temp1 < nn * 8)
                {
                    index = 7;
                }
                else if (temp1 < nn * 9)
                {
                    index = 8;
                }
                else
                {
                    index = 9;
                }
                a.abmTrainText[index].Append(addString);
            }
            return true;
        }

        internal bool predictorAbmLinear(int bm_mode)
        {
            //setFile
            bool flag = setFile();
            if (!flag)
            {
                return false;
            }

            flag = preprocessing(bm_mode);

            //init data with predictor file not train file
            if (!flag)
            {
                return false;
            }

            //create output text files
            init();

            //begin
            decisionMakerAbmTrain.reset();
            // The reader is rewound after preprocessing and its header checked before any
            // readDouble call; a failed check ends the run before anything is saved.
            flag = decisionMakerAbmTrain.testTrainHeader();
            if (!flag)
            {
                return false;
            }

            //start object code
            double bm_x;
            int adj;
            int Precision = a.Precision;
            int Trend = a.Trend;
            int temp2;
            int N = decisionMakerAbmTrain.N;
            // At least Trend rows are needed so that one full training window exists.
            int Nrow = (int)decisionMakerAbmTrain.lRow;//number of rows
            if (Nrow < Trend)
            {
                a.appendText("Data file error: fewer rows than Trend = " + Trend + "!\n");
                return false;
            }

            //save option info

            a.nRows = Nrow;
            a.nColumn = N;
            //these is a precondition of savepredictorOption
            a.bm_arraymax = decisionMakerAbmTrain.bm_arraymax;
            a.bm_arraymin = decisionMakerAbmTrain.bm_arraymin;

            //create
            int count0 = 0;
            int count1 = 0;

            // Header count for training and retraining is values per window times levels, e.g. N =
            // 3, Precision = 10, Trend = 4 gives 120.
            count0 = N * Precision * Trend;
            a.abmTrainText[0].Append(count0.ToString() + '\r' + "\n");
            a.abmRetrainText.Append(count0.ToString() + '\r' + "\n");

            count0 = N * Precision;
            count1 = Nrow;
            // The user distribution header is levels per row and row count, e.g. "30 50" for N =
            // 3, Precision = 10 and 50 rows.
            a.abmUserDistributionText.Append(count0 + " " + count1 + '\r' + "\n");

            //initialize
            int temp3 = Trend * N;//column
            // Counts every value read, row by row, across the whole file; it indexes both record
            // arrays.
            int i = 0;


            // Used as a ring of the last Trend rows: value i goes to i % temp3, so row r, column k
            // sits at (r*N + k) % temp3.
            double[] arrayRecord = new double[N * Nrow];
            // Keeps every value at its read index i, so any past window can be read straight back
            // for the neural rows.
            double[] arrayRecord2 = new double[N * Nrow * Trend];

            //create original-recognition-text-List.
            a.abmRecognitionTextList_Original = null;
            // Both lists are replaced each run; Original gets each row that ends a window and Reco
            // gets the last Trend-1 rows.
            a.abmRecognitionTextList_Original = new List<double[]>();

            a.abmRecognitionTextList_Reco = null;
            a.abmRecognitionTextList_Reco = new List<double[]>();

            //N == column
            for (int j = 0; j < Nrow; j++)
            {
                originalDataArray = null;
                originalDataArray = new double[N];

                for (int k = 0; k < N; k++)
                {
                    bm_x = decisionMakerAbmTrain.readDouble();
                    arrayRecord2[i] = bm_x;
                    arrayRecord[i++ % temp3] = bm_x;
                    originalDataArray[k] = bm_x;

                    // Only the first Trend rows go into the retraining text, all on one line,
                    // since its line break is added only after the loop.
                    if (j < Trend)
                    {
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            // The reader buckets the value with column k's range, then the level
                            // becomes a string for the chosen mode.
                            adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, k, Precision);
                            a.abmRetrainText.Append(a.getString(bm_mode, adj));
                        }
                        else
                        {
                            a.abmRetrainText.Append(a.getEmptyString());
                        }
                    }
                    // Every row is also written to the user distribution text, one line per row.
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, k, Precision);
                        a.abmUserDistributionText.Append(a.getString(bm_mode, adj));
                    }
                    else
                    {
                        a.abmUserDistributionText.Append(a.getEmptyString());
                    }
                }
                a.abmUserDistributionText.Append('\r' + "\n");

                // Example with Nrow = 50, Trend = 4: Original gets rows 3 to 49 and Reco gets rows
                // 47 to 49.
                if (j >= Trend - 1)
                {
                    a.abmRecognitionTextList_Original.Add(originalDataArray);
                }

                if (j >= Nrow - Trend + 1)
                {
                    a.abmRecognitionTextList_Reco.Add(originalDataArray);
                }

                if (j >= Trend - 1)
                {
                    for (int l = 0; l < temp3; l++)
                    {
                        // Reading from offset (j - Trend + 1) * N starts at the oldest row of the
                        // window, so the line lists rows j-Trend+1 to j in order; with N = 3,
                        // Trend = 4, j = 5 it reads ring positions 6 to 11 then 0 to 5, holding
                        // rows 2, 3, 4, 5. l % N recovers the column because temp3 is a multiple
                        // of N.
                        bm_x = arrayRecord[(l + (j - Trend + 1) * (N)) % temp3];
                        temp2 = l % N;
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, temp2, Precision);
                            addTrainString(j, Nrow, a.getString(bm_mode, adj));
                        }
                        else
                        {
                            addTrainString(j, Nrow, a.getEmptyString());
                        }
                    }
                    // One training line per window; the window's end row j picks the slot.
                    addTrainString(j, Nrow, '\r' + "\n");
                }
                // At the last row the recognition line takes the latest Trend-1 rows, skipping the
                // oldest row of the final window by adding N to the offset; the N X marks for the
                // row to predict are appended after the loop.
                if (j == Nrow - 1)
                {
                    for (int l = 0; l < temp3 - N; l++)
                    {
                        bm_x = arrayRecord[(l + (j - Trend + 1) * (N) + N) % temp3];
                        temp2 = l % N;
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, temp2, Precision);
                            a.abmRecognitionText.Append(a.getString(bm_mode, adj));
                        }
                        else
                        {
                            a.abmRecognitionText.Append(a.getEmptyString());
                        }
                    }
                }
            }
            //build the recognition rows for neural net
            for (int j = Trend - 1-1; j <= Nrow - 1; j++)
            {
                // Each neural row holds rows j-Trend+2 to j from arrayRecord2 followed by N X
                // marks; j starts at Trend-2 so the first uses rows 0 to Trend-2, and the last
                // matches the recognition text. With Nrow = 50 and Trend = 4 that makes 48 rows.
                StringBuilder s1 = new StringBuilder();
                for (int l = 0; l < temp3 - N; l++)
                {
                    bm_x = arrayRecord2[l + (j - Trend + 1) * (N) + N];
                    temp2 = l % N;
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, temp2, Precision);
                        s1.Append(a.getString(bm_mode, adj));
                    }
                    else
                    {
                        s1.Append(a.getEmptyString());
                    }
                }
                for (int d = 0; d < N; d++)
                {
                    s1.Append(a.getXString());
                }
                a.abmRecognitionTextList_neural.Add(s1.ToString());

            }

            //mark the values to predict
            for (int j = 0; j < N; j++)
            {
                a.abmRecognitionText.Append(a.getXString());
            }

            //blank ending
            a.abmRetrainText.Append('\r' + "\n");
            // The retraining and recognition texts each end with one line break, closing their
            // single data line.
            a.abmRecognitionText.Append('\r' + "\n");

            //save all files
            flag = output();
            // Only this run saves; printing happens only after every file was written.
            if (!flag)
            {
                return false;
            }

            if (this.canPrint)
            {
                printText();
            }

            return true;
        }

        //save all data into file.
        private bool output()
        {
            //save the enire buffer to file
            try
            {
                // The training file goes first through the one-argument save, which writes slot 0
                // and the following slots up to the first empty one, setting each written slot to
                // null; any failure stops before the later files are written.
                bool flag = a.save(a.AbmTrainName);
                if (!flag)
                {
                    a.appendText("Predictor: save neural training file fail!\n");
                    return false;
                }

                flag = a.save(a.AbmRetrainName, a.abmRetrainText.ToString());
                if (!flag)
                {
                    a.appendText("Predictor: save neural retraining file fail!\n");
                    return false;
                }

                flag = a.save(a.AbmRecognitionName, a.abmRecognitionText.ToString());
                if (!flag)
                {
                    a.appendText("Predictor: save neural recognition file fail!\n");
                    return false;
                }

                flag = a.save(a.AbmUserDistributionName, a.abmUserDistributionText.ToString());
                if (!flag)
                {
                    a.appendText("Predictor: save neural recognition file fail!\n");
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Exceptions from any save are shown on the display and reported as failure.
                a.appendText(e.ToString() + "\n");
                return false;
            }
        }

        private void printText()
        {
            a.appendText("Training file:\n");
            a.appendText(a.abmTrainText.ToString());

            a.appendText("Retraining file:\n");
            a.appendText(a.abmRetrainText.ToString());

            a.appendText("Recognition file file:\n");
            a.appendText(a.abmRecognitionText.ToString());

            a.appendText("User Distribution file file:\n");
            a.appendText(a.abmUserDistributionText.ToString());
        }



        public string predictorEncodeBinaryLinearString_Neural(double[] recoData, int bm_mode, int trend, int Ncolumn)
        {
            int temp2;
            // The window must match the stored run: trend and column count must equal Trend and
            // nColumn, and recoData must hold exactly Trend-1 rows, e.g. 9 values for trend 4 and
            // 3 columns; otherwise a message goes to h80 and null is returned.
            if (trend != a.Trend)
            {
                a.h80.appendLine(" Two different trend: " + trend + "  "+a.Trend);

                return null;
            }
            if (Ncolumn != a.nColumn)
            {
                a.h80.appendLine(" Two different columns: " + Ncolumn + "  " + a.nColumn);
                return null;
            }

            if (recoData.Length != (Ncolumn * (trend - 1)))
            {
                a.h80.appendLine(" Two different array size: " + recoData.Length + "  " + (Ncolumn * (trend - 1)));
                return null;
            }
            double bm_x;
            StringBuilder s1 = new StringBuilder();
            int adj;
            // The result is a complete one-line recognition text: two asterisk lines, the encoded
            // window, Ncolumn X marks and a line break.
            s1.Append("*"+'\r' + "\n" + "*" + '\r' + "\n");
            for (int j = 0; j < recoData.Length; j++)
            {
                bm_x = recoData[j];
                // Values are row-major, so j % Ncolumn is the column whose stored bm_arraymax and
                // bm_arraymin bucket the value through this class's getAdjustedDouble.
                temp2 = j % Ncolumn;
                if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                {
                    adj = getAdjustedDouble(bm_x, temp2, a.Precision);
                    s1.Append(a.getString(bm_mode, adj));
                }
                else
                {
                    s1.Append(a.getEmptyString());
                }
            }
            for (int d = 0; d < Ncolumn; d++)
            {
                s1.Append(a.getXString());
            }
            s1.Append('\r' + "\n");
            return s1.ToString();
        }

        /// <summary>
        /// Same pass as predictorAbmLinear except that nothing is saved; the caller's max and min
        /// end up as the stored bounds used for the neural rows, and the texts stay in the abm2Main
        /// buffers.
        /// </summary>
        public bool predictorEncodeBinaryLinearList_Neural(double[] max, double[] min, int bm_mode)
        {
            //setFile
            bool flag = setFile();
            if (!flag)
            {
                return false;
            }

            flag = preprocessing(bm_mode);

            //init data with predictor file not train file
            if (!flag)
            {
                return false;
            }

            //create output text files
            init();

            //begin
            decisionMakerAbmTrain.reset();
            flag = decisionMakerAbmTrain.testTrainHeader();
            if (!flag)
            {
                return false;
            }

            // These bounds are overwritten by the reader's just below and set again before the
            // read loop, so the caller's arrays are what stay stored.
            a.bm_arraymax = max;
            a.bm_arraymin = min;
            //start object code
            double bm_x;
            int adj;
            int Precision = a.Precision;
            int Trend = a.Trend;
            int temp2;
            int N = decisionMakerAbmTrain.N;
            int Nrow = (int)decisionMakerAbmTrain.lRow;//number of rows
            // One row fewer than predictorAbmLinear is accepted: with exactly Trend-1 rows no
            // training window is built, and the single neural row and the recognition line both
            // hold all rows.
            if (Nrow < Trend - 1)
            {
                a.appendText("Data file error: fewer rows than Trend - 1 = " + (Trend - 1) + "!\n");
                return false;
            }

            //save option info

            a.nRows = Nrow;
            a.nColumn = N;
            //these is a precondition of savepredictorOption
            a.bm_arraymax = decisionMakerAbmTrain.bm_arraymax;
            a.bm_arraymin = decisionMakerAbmTrain.bm_arraymin;

            //create
            int count0 = 0;
            int count1 = 0;

            count0 = N * Precision * Trend;
            a.abmTrainText[0].Append(count0.ToString() + '\r' + "\n");
            a.abmRetrainText.Append(count0.ToString() + '\r' + "\n");

            count0 = N * Precision;
            count1 = Nrow;
            a.abmUserDistributionText.Append(count0 + " " + count1 + '\r' + "\n");

            //initialize
            int temp3 = Trend * N;//column
            int i = 0;


            double[] arrayRecord = new double[N * Nrow];
            double[] arrayRecord2 = new double[N * Nrow * Trend];

            //create original-recognition-text-List.
            a.abmRecognitionTextList_Original = null;
            a.abmRecognitionTextList_Original = new List<double[]>();

            a.abmRecognitionTextList_Reco = null;
            a.abmRecognitionTextList_Reco = new List<double[]>();

            // Set again after the reader's bounds were stored above, so the neural rows below use
            // the caller's max and min.
            a.bm_arraymax = max;
            a.bm_arraymin = min;

            //N == column
            for (int j = 0; j < Nrow; j++)
            {
                originalDataArray = null;
                originalDataArray = new double[N];

                for (int k = 0; k < N; k++)
                {
                    bm_x = decisionMakerAbmTrain.readDouble();
                    arrayRecord2[i] = bm_x;
                    arrayRecord[i++ % temp3] = bm_x;
                    originalDataArray[k] = bm_x;

                    if (j < Trend)
                    {
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, k, Precision);
                            a.abmRetrainText.Append(a.getString(bm_mode, adj));
                        }
                        else
                        {
                            a.abmRetrainText.Append(a.getEmptyString());
                        }
                    }
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, k, Precision);
                        a.abmUserDistributionText.Append(a.getString(bm_mode, adj));
                    }
                    else
                    {
                        a.abmUserDistributionText.Append(a.getEmptyString());
                    }
                }
                a.abmUserDistributionText.Append('\r' + "\n");

                if (j >= Trend - 1)
                {
                    a.abmRecognitionTextList_Original.Add(originalDataArray);
                }

                if (j >= Nrow - Trend + 1)
                {
                    a.abmRecognitionTextList_Reco.Add(originalDataArray);
                }

                if (j >= Trend - 1)
                {
                    for (int l = 0; l < temp3; l++)
                    {
                        bm_x = arrayRecord[(l + (j - Trend + 1) * (N)) % temp3];
                        temp2 = l % N;
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, temp2, Precision);
                            addTrainString(j, Nrow, a.getString(bm_mode, adj));
                        }
                        else
                        {
                            addTrainString(j, Nrow, a.getEmptyString());
                        }
                    }
                    addTrainString(j, Nrow, '\r' + "\n");
                }
                if (j == Nrow - 1)
                {
                    for (int l = 0; l < temp3 - N; l++)
                    {
                        bm_x = arrayRecord[(l + (j - Trend + 1) * (N) + N) % temp3];
                        temp2 = l % N;
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            adj = decisionMakerAbmTrain.getAdjustedDouble(bm_x, temp2, Precision);
                            a.abmRecognitionText.Append(a.getString(bm_mode, adj));
                        }
                        else
                        {
                            a.abmRecognitionText.Append(a.getEmptyString());
                        }
                    }
                }
            }
            //build the recognition rows for neural net
            for (int j = Trend - 1 - 1; j <= Nrow - 1; j++)
            {
                StringBuilder s1 = new StringBuilder();
                for (int l = 0; l < temp3 - N; l++)
                {
                    bm_x = arrayRecord2[l + (j - Trend + 1) * (N) + N];
                    temp2 = l % N;
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        // Unlike the other texts, this uses this class's getAdjustedDouble, so the
                        // caller's bounds apply here.
                        adj = getAdjustedDouble(bm_x, temp2, Precision);
                        s1.Append(a.getString(bm_mode, adj));
                    }
                    else
                    {
                        s1.Append(a.getEmptyString());
                    }
                }
                for (int d = 0; d < N; d++)
                {
                    s1.Append(a.getXString());
                }
                a.abmRecognitionTextList_neural.Add(s1.ToString());

            }

            //mark the values to predict
            for (int j = 0; j < N; j++)
            {
                a.abmRecognitionText.Append(a.getXString());
            }

            //blank ending
            a.abmRetrainText.Append('\r' + "\n");
            a.abmRecognitionText.Append('\r' + "\n");

            if (this.canPrint)
            {
                printText();
            }

            return true;
        }


        /// <summary>
        /// Maps a value to a level within its column's range, from 0 to predictLevel-1 for values
        /// between min and max; e.g. min 0, max 100, P 10 gives a step of 11, so 100 maps to 9 and
        /// 54 to 4. Values outside the range can fall outside those levels.
        /// </summary>
        internal int getAdjustedDouble(double bm_x, int temp2, int predictLevel)
        {

            int a0 = 0;

            double a1 = (bm_x - a.bm_arraymin[temp2]);

            double a2 = (a.bm_arraymax[temp2] - a.bm_arraymin[temp2]) / predictLevel;

            // The extra range/P widens the step so max lands in level P-1 instead of P: range /
            // step = P²/(P+1), which is below P.
            a2 = (a.bm_arraymax[temp2] - a.bm_arraymin[temp2] + a2) / predictLevel;

            if (a2 > 0)
            {
                a0 = (int)(a1 / a2);
            }
            else
            {
                // When the step is not positive, for example max equal to min, the value itself is
                // truncated to int.
                a0 = (int)bm_x;
            }
            return a0;
        }

    }
}
