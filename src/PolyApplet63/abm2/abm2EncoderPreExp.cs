/*
 * Turns a table of numeric rows, read through an abm2DataCovert reader, into text for a neural
 * predictor. Each value is replaced by its relative change from the column's previous valid value,
 * and that change is quantized into Precision levels encoded by a.getString. predictorAbmExp runs
 * the whole path in a fixed order: bind the file, preprocess it, reset the buffers, rewind the
 * reader, check the header, then read row by row. It fills the StringBuilders and lists held on
 * the shared abm2Main instance and then saves them. predictorEncodeBinaryExpList_Neural repeats
 * the path with caller-supplied bounds and no saving, and predictorEncodeBinaryExpString_Neural
 * encodes one in-memory window in the recognition layout.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Peldador.PolyApplet63.abm2
{
    class abm2EncoderPreExp
    {
        /// <summary>
        /// When true, predictorAbmExp writes the finished buffers to the display after a successful
        /// save; it starts false.
        /// </summary>
        bool canPrint = false;
        /// <summary>
        /// Shared abm2Main instance: it supplies Trend, Precision, Emptyfield and the file names,
        /// and it receives every buffer, list and bound built here.
        /// </summary>
        abm2Main a;

        /// <summary>
        /// Reader bound to the predictor training file; it supplies N, lRow, the bounds, and the
        /// cell values one at a time in row-major order through readDouble.
        /// </summary>
        abm2DataCovert decisionMakerAbmTrain;

        /// <summary>
        /// Raw values of the row currently being read.
        /// </summary>
        double[] originalDataArray;

        public abm2EncoderPreExp(abm2Main a1)
        {
            a = a1;

            // The reader takes its display and MAXROWS limit from the shared instance.
            decisionMakerAbmTrain = new abm2DataCovert(a.display, a.MAXROWS);
        }

        internal bool setFile()
        {
            // The reader is bound to PredictorTrainName; on failure a message goes to the display
            // and the caller stops.
            bool b = decisionMakerAbmTrain.setFile(a.PredictorTrainName);
            if (!b)
            {
                a.appendText("Predictor training file fail!\n");
                return false;
            }
            return true;
        }

        internal bool preprocessing(int bm_mode)
        {
            // Emptyfield is handed to the reader's Exp preprocessing as the marker for missing
            // cells.
            bool b = decisionMakerAbmTrain.dataPreProcessingExp(a.Emptyfield);
            if (!b)
            {
                a.appendText("Predictor train file preprocessing fail!\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces every output buffer and the neural list with new empty ones, so a run never
        /// appends to an earlier run's text. Only abmTrainText[0] gets the header, since
        /// addTrainString uses the other training buffers only as later bands of a large file.
        /// </summary>
        void init()
        {
            for (int i = 0; i < a.abmTrainText.Length; i++)
            {
                a.abmTrainText[i] = new StringBuilder();
            }

            // header
            a.abmRetrainText = new StringBuilder();
            a.abmRecognitionText = new StringBuilder();
            a.abmUserDistributionText = new StringBuilder();
            a.abmRecognitionTextList_neural = new List<string>();

            // A char plus a string concatenates as text, so each header is the two lines
            // "*\r\n*\r\n".
            a.abmTrainText[0].Append('*' + "\r" + "\n" + '*' + "\r" + "\n");
            a.abmRetrainText.Append('*' + "\r" + "\n" + '*' + "\r" + "\n");
            a.abmRecognitionText.Append('*' + "\r" + "\n" + '*' + "\r" + "\n");
            a.abmUserDistributionText.Append('*' + "\r" + "\n" + '*' + "\r" + "\n");
        }

        /// <summary>
        /// Sends one piece of training text to a buffer; temp1 is the current row and Nrow the
        /// total row count. Below 1,000,000 rows everything goes to buffer 0. Otherwise the rows
        /// are split into ten bands of Nrow / 10 rows, and rows past the ninth band, including the
        /// remainder of the division, go to buffer 9. Example: Nrow 2,000,000 gives perSize
        /// 200,000, so row 450,000 first passes temp1 &lt; 600,000 and goes to buffer 2.
        /// </summary>
        private bool addTrainString(int temp1, int Nrow, string addString)
        {
            if (Nrow < 1000000)
            {
                a.abmTrainText[0].Append(addString);
                return true;
            }

            int perSize = Nrow / 10;
            int string_index = 0;
            if (temp1 < perSize)
            {
                string_index = 0;
            }

            else if (temp1 < perSize * 2)
            {
                string_index = 1;
            }
            else if (temp1 < perSize * 3)
            {
                string_index = 2;
            }
            else if (temp1 < perSize * 4)
            {
                string_index = 3;
            }

            else if (temp1 < perSize * 5)
            {
                string_index = 4;
            }
            else if (temp1 < perSize * 6)
            {
                string_index = 5;
            }
            else if (temp1 < perSize * 7)
            {
                string_index = 6;
            }
            else if (temp1 < perSize * 8)
            {
                string_index = 7;
            }

            else if (temp1 < perSize * 9)
            {
                string_index = 8;
            }

            else
            {
                string_index = 9;
            }
            // Every call for one window line passes the same row, so a whole line always lands in
            // one buffer; large files need abmTrainText to hold at least ten builders.
            a.abmTrainText[string_index].Append(addString);

            return true;
        }

        //Create predictor train, retrain and recognition files.
        internal bool predictorAbmExp(int bm_mode)
        {
            // The steps must keep this order: the header check and every readDouble rely on a
            // bound, preprocessed and rewound reader. Any failure ends the run with false.
            bool b = setFile();
            if (!b) return false;

            b = preprocessing(bm_mode);
            if (!b) return false;

            init();

            decisionMakerAbmTrain.reset();
            b = decisionMakerAbmTrain.testTrainHeader();
            if (!b) return false;

            double bm_x;
            int temp1;
            double delta;
            int temp2;
            int Nrow;

            int N = decisionMakerAbmTrain.N;
            int lRow = (int)decisionMakerAbmTrain.lRow;
            // At least Trend + 1 rows are needed: one row to seed the baselines plus Trend change
            // rows for the first window. Example: Trend 3 needs 4 rows.
            if (lRow < a.Trend + 1)
            {
                a.appendText("Data file error: fewer rows than Trend + 1 = " + (a.Trend + 1) + "!\n");
                return false;
            }

            // Publishes the table shape and the reader's bounds on the shared instance;
            // predictorEncodeBinaryExpString_Neural later checks its input against nColumn, and
            // the local getAdjustedDouble reads these bounds.
            a.nRows = lRow;
            a.nColumn = N;
            a.bm_arraymax = decisionMakerAbmTrain.bm_arraymax;
            a.bm_arraymin = decisionMakerAbmTrain.bm_arraymin;

            int predictLevel = a.Precision;
            int rolling = a.Trend;
            int N_Train = 0;
            int num = 0;

            //for training

            N_Train = N * (predictLevel) * rolling;
            // The first line after the header in the train and retrain text is N * Precision *
            // Trend, e.g. 2 * 5 * 3 = 30.
            a.abmTrainText[0].Append(N_Train + "\r" + "\n");
            a.abmRetrainText.Append(N_Train + "\r" + "\n");

            N_Train = N * predictLevel;

            num = lRow - 1;
            // The user distribution header holds N * Precision and lRow - 1, the number of change
            // rows, because the first row only seeds the baselines.
            a.abmUserDistributionText.Append(N_Train + " " + num + "\r" + "\n");

            // M_Train is the number of values in one window of rolling change rows.
            int M_Train = rolling * N;

            // Counts the change values stored so far; after change row r it equals r * N.
            int num1 = 0;

            // bm_arrayLast is indexed num1 % M_Train, so its first M_Train slots act as a ring
            // holding the latest rolling change rows. deltaArray keeps every change in order at
            // index (row - 1) * N + column.
            double[] bm_arrayLast = new double[N * lRow];
            double[] deltaOld = new double[N];
            double[] deltaArray = new double[N * lRow * rolling];
            // Each run replaces the last-row values and all three recognition lists with new ones.
            a.bm_arrayLastExp = null;
            a.bm_arrayLastExp = new double[N];

            a.abmRecognitionTextList_Original = null;
            a.abmRecognitionTextList_Original = new List<double[]>();

            a.abmRecognitionTextList_neural = null;
            a.abmRecognitionTextList_neural = new List<string>();

            a.abmRecognitionTextListExp_Reco = null;
            a.abmRecognitionTextListExp_Reco = new List<double[]>();
            // read first row
            for (temp2 = 0; temp2 < N; temp2++)
            {
                // The first row writes no output; it only seeds each column's baseline, and an
                // empty cell gets the baseline 1.0.
                bm_x = decisionMakerAbmTrain.readDouble();
                bm_x = decisionMakerAbmTrain.reformatSmall(bm_x);

                if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                {
                    deltaOld[temp2] = bm_x;
                }
                else
                {
                    deltaOld[temp2] = 1.0;// last valid data
                }
            }

            // read second row to last row
            for (Nrow = 1; Nrow < lRow; Nrow++)
            {
                // A fresh array per row is required because the same array object is added to the
                // recognition lists; reusing one array would make every entry show the last row.
                originalDataArray = null;
                originalDataArray = new double[N];

                for (temp2 = 0; temp2 < N; temp2++)
                {
                    // get next data
                    bm_x = decisionMakerAbmTrain.readDouble();

                    // convert to 1.23456E-78 format
                    bm_x = decisionMakerAbmTrain.reformatSmall(bm_x);

                    // get the last data
                    double tempOld = deltaOld[temp2];

                    originalDataArray[temp2] = bm_x;

                    // The raw values of the final row are kept on the shared instance.
                    if (Nrow == lRow - 1)
                    {
                        a.bm_arrayLastExp[temp2] = bm_x;
                    }

                    // get delta
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        // Relative change against the column's previous valid value: old 100 and
                        // new 105 give 0.05. The baseline then moves to the new value.
                        delta = (bm_x - tempOld) / tempOld;
                        deltaArray[num1] = delta;
                        bm_arrayLast[num1++ % M_Train] = delta;

                        deltaOld[temp2] = bm_x;
                    }
                    else
                    {
                        // For an empty cell, the empty marker itself is stored in both arrays so
                        // later loops still see it as empty, and the baseline resets to 1.0. A
                        // next valid value v then gives (v - 1.0) / 1.0.
                        delta = (double)1.0;
                        // Invalid data
						deltaArray[num1] = bm_x;
						bm_arrayLast[num1++ % M_Train] = bm_x;
                        deltaOld[temp2] = 1.0;
                    }

                    // The retrain text takes change rows 1 through rolling, all on one line that
                    // is ended after the row loop.
                    if (Nrow <= rolling)
                    {
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            temp1 = decisionMakerAbmTrain.getAdjustedDouble(delta, temp2, predictLevel);
                            a.abmRetrainText.Append(a.getString(bm_mode, temp1));
                        }
                        else
                        {
                            a.abmRetrainText.Append(a.getEmptyString());
                        }
                    }

                    // Every change row is also encoded into the user distribution text, one line
                    // per row.
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        temp1 = decisionMakerAbmTrain.getAdjustedDouble(delta, temp2, predictLevel);
                        a.abmUserDistributionText.Append(a.getString(bm_mode, temp1));
                    }
                    else
                    {
                        a.abmUserDistributionText.Append(a.getEmptyString());
                    }

                    // Record bm_arrayMin in Last for recognition.
                    if (Nrow == lRow - 1)
                    {
                        // The final row's raw values go into the reader's bm_arraymin starting at
                        // index N, so that array must hold at least 2N entries.
                        decisionMakerAbmTrain.bm_arraymin[temp2 + N] = bm_x;
                    }

                }
                a.abmUserDistributionText.Append('\r' + "\n");


                // Raw rows from index rolling onward go to the _Original list. Only the last
                // rolling rows go to the _Reco list: for lRow 10 and rolling 3, rows 7, 8 and 9.
                if (Nrow >= rolling)
                {
                    a.abmRecognitionTextList_Original.Add(originalDataArray);
                }

                if (Nrow >= lRow - rolling)
                {
                    a.abmRecognitionTextListExp_Reco.Add(originalDataArray);
                }

                // From row rolling on, each row completes a window. Starting the ring at (Nrow -
                // rolling) * N reads it oldest row first. Example: rolling 3, N 2 and Nrow 4 start
                // at slot 2, and slots 2 to 5 then 0 and 1 hold change rows 2, 3 and 4. This gives
                // lRow - rolling window lines in all.
                if (Nrow > rolling - 1)
                {
                    for (int t = 0; t < M_Train; t++)
                    {
                        double temp = bm_arrayLast[(t + (Nrow - rolling) * N) % M_Train];
                        int temp3 = t % N;
                        // if data is valid, convert data to predictor format, else write empty
                        if (decisionMakerAbmTrain.notEqual(temp, a.Emptyfield))
                        {
                            temp1 = decisionMakerAbmTrain.getAdjustedDouble(temp, temp3, predictLevel);
                            addTrainString(Nrow, lRow, a.getString(bm_mode, temp1));
                        }
                        else
                            addTrainString(Nrow, lRow, a.getEmptyString());
                    }

                    addTrainString(Nrow, lRow, '\r' + "\n");
                }

                // Recognition file
                if (Nrow == lRow - 1)
                {
                    // The + N offset skips the window's oldest row, so the recognition text holds
                    // the last rolling - 1 change rows. The N X strings appended after the row
                    // loop take the place of the row to be predicted.
                    for (int temp4 = 0; temp4 < M_Train - N; temp4++)
                    {
                        double temp = bm_arrayLast[(temp4 + (Nrow - rolling) * N + N) % M_Train];
                        int temp3 = temp4 % N;
                        // if data is valid convert data to predictor format, else write empty
                        if (decisionMakerAbmTrain.notEqual(temp, a.Emptyfield))
                        {
                            temp1 = decisionMakerAbmTrain.getAdjustedDouble(temp, temp3, predictLevel);
                            a.abmRecognitionText.Append(a.getString(bm_mode, temp1));
                        }
                        else
                            a.abmRecognitionText.Append(a.getEmptyString());
                    }
                }
            }

            // Builds one unheaded recognition string per window from deltaArray. The start index
            // simplifies to (Nrow - rolling + 2) * N, so the first Nrow, rolling - 2, starts at
            // change row 1, and the last, lRow - 2, covers the final rolling - 1 change rows,
            // matching the recognition text. Example: rolling 3 and lRow 10 run Nrow from 1 to 8,
            // giving eight strings (lRow - rolling + 1).
            for (Nrow = rolling - 1 - 1; Nrow <= lRow - 1 - 1; Nrow++)
            {
                StringBuilder sTotal = new StringBuilder();

                for (int temp4 = 0; temp4 < M_Train - N; temp4++)
                {
                    double temp = deltaArray[(temp4 + (Nrow - rolling + 1) * N + N)];
                    int temp3 = temp4 % N;
                    // if data is valid convert data to predictor format, else write empty
                    if (decisionMakerAbmTrain.notEqual(temp, a.Emptyfield))
                    {
                        temp1 = decisionMakerAbmTrain.getAdjustedDouble(temp, temp3, predictLevel);
                        sTotal.Append(a.getString(bm_mode, temp1));
                    }
                    else
                        sTotal.Append(a.getEmptyString());
                }

                // As in the recognition text, N X strings close the string in place of the row to
                // predict.
                for (int temp4 = 0; temp4 < N; temp4++)
                {
                    sTotal.Append(a.getXString());
                }

                a.abmRecognitionTextList_neural.Add(sTotal.ToString());
            }

            for (int temp4 = 0; temp4 < N; temp4++)
            {
                a.abmRecognitionText.Append(a.getXString());
            }

            // These line breaks end the single retrain line and the single recognition line.
            a.abmRetrainText.Append('\r' + "\n");
            a.abmRecognitionText.Append('\r' + "\n");

            // Saving happens only after every buffer is complete; a failed save makes the whole
            // run return false.
            b = output();
            if (!b) return false;

            if (canPrint) printText();

            return true;
        }

        /// <summary>
        /// The training text is saved by file name alone, while the other three files are saved
        /// with their built text. The first failed save stops the rest, and an exception is written
        /// to the display and returned as false.
        /// </summary>
        private bool output()
        {
            try
            {
                bool b = a.save(a.AbmTrainName);

                if (!b)
                {
                    a.appendText("Predictor: save neural training file fail!\n");
                    return false;
                }

                b = a.save(a.AbmRetrainName, a.abmRetrainText.ToString());

                if (!b)
                {
                    a.appendText("Predictor: save neural retraining file fail!\n");
                    return false;
                }

                b = a.save(a.AbmRecognitionName, a.abmRecognitionText.ToString());

                if (!b)
                {
                    a.appendText("Predictor: save neural recognition file fail!\n");
                    return false;
                }

                b = a.save(a.AbmUserDistributionName, a.abmUserDistributionText.ToString());

                if (!b)
                {
                    a.appendText("Predictor: save neural recognition file fail!\n");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                a.appendText(ex.ToString() + "\n");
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

        /// <summary>
        /// Maps a value to a level using a's bounds for the column. The range is widened by one
        /// level width before division, so the maximum falls in level Precision - 1 instead of
        /// Precision. Example: min 0, max 10 and level count 5 give a width of 2, then a step of 12
        /// / 5 = 2.4. A value of 9 maps to level 3 and 10 maps to 4. The cast truncates toward
        /// zero.
        /// </summary>
        internal int getAdjustedDouble(double bm_x, int temp2, int predictLevel)
        {
            int temp = 0;
            double delta1 = bm_x - a.bm_arraymin[temp2];
            double delta2 = (a.bm_arraymax[temp2] - a.bm_arraymin[temp2]) / predictLevel;

            delta2 = (a.bm_arraymax[temp2] - a.bm_arraymin[temp2] + delta2) / predictLevel;

            // With a zero or negative range there is no step, so the value itself is truncated to
            // an int.
            if (delta2 > 0)
                temp = (int)(delta1 / delta2);
            else
                temp = (int)bm_x;

            return temp;
        }

        /// <summary>
        /// Encodes one window passed in recoData into the recognition layout: header, trend - 1
        /// encoded change rows, Ncolumn X strings, and a line break. recoData is row-major, with
        /// row r and column c at r * Ncolumn + c. If trend, the column count or the array length
        /// differs from the stored values, it logs to a.h80 and returns null. Example: trend 3 and
        /// Ncolumn 2 take six values and give four encoded changes plus two X strings.
        /// </summary>
        public string predictorEncodeBinaryExpString_Neural(double[] recoData, int bm_mode, int trend, int Ncolumn)
        {
            int temp1;

            if (trend != a.Trend)
            {
                a.h80.appendLine(" Two different trend: " + trend + "  " + a.Trend);
                return null;
            }

            if (Ncolumn != a.nColumn)
            {
                a.h80.appendLine(" Two different columns: " + Ncolumn + "  " + a.nColumn);
                return null;
            }

            if (recoData.Length != Ncolumn * trend)
            {
                a.h80.appendLine(" Two different array size: " + recoData.Length + "  " + Ncolumn * trend);
                return null;
            }
 
            decisionMakerAbmTrain.reset();

            double[] deltaOld = new double[Ncolumn];

            // Row 0 only seeds the baselines, with 1.0 for an empty cell, matching the file path.
            for (int column = 0; column < Ncolumn; column++)
            {
                double bm_x = recoData[column];
                bm_x = decisionMakerAbmTrain.reformatSmall(bm_x);

                if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                {
                    deltaOld[column] = bm_x;
                }
                else
                {
                    deltaOld[column] = 1.0;// last valid data
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("*" + '\r' + "\n" );
            sb.Append("*" + '\r' + "\n" );

            for (int Nrow = 0; Nrow < trend - 1; Nrow++)
            {
                // The + Ncolumn offset in the read skips the seed row, so loop index Nrow reads
                // data row Nrow + 1.
                for (int temp2 = 0; temp2 < Ncolumn; temp2++)
                {
                    // get next data
                    double bm_x = recoData[Nrow*Ncolumn + temp2 + Ncolumn];

                    // convert to 1.23456E-78 format
                    bm_x = decisionMakerAbmTrain.reformatSmall(bm_x);

                    // get the last data
                    double tempOld = deltaOld[temp2];

                    // get delta
                    double delta;
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        delta = (bm_x - tempOld) / tempOld;

                        deltaOld[temp2] = bm_x;
                    }
                    else
                    {
                        delta = (double)1.0;
                        deltaOld[temp2] = 1.0;
                    }
                        // The local getAdjustedDouble quantizes against a.bm_arraymax,
                        // a.bm_arraymin and a.Precision.
                        int N = temp2;
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            temp1 = getAdjustedDouble(delta,N,a.Precision);
                            sb.Append(a.getString(bm_mode, temp1));
                        }
                        else
                        {
                            sb.Append(a.getEmptyString());
                        }
                }
            }

            for (int temp4 = 0; temp4 < Ncolumn; temp4++)
            {
                sb.Append(a.getXString());
            }

            sb.Append('\r' + "\n");

            return sb.ToString();
       }


        /// <summary>
        /// Runs predictorAbmExp's steps on the predictor training file but swaps in the caller's
        /// max and min as the shared bounds, and it does not save.
        /// </summary>
        public bool predictorEncodeBinaryExpList_Neural(double[] max, double[] min, int bm_mode)
        {
            bool b = setFile();
            if (!b) return false;

            b = preprocessing(bm_mode);
            if (!b) return false;

            init();

            decisionMakerAbmTrain.reset();
            b = decisionMakerAbmTrain.testTrainHeader();
            if (!b) return false;

            double bm_x;
            int temp1;
            double delta;
            int temp2;
            int Nrow;

            int N = decisionMakerAbmTrain.N;
            int lRow = (int)decisionMakerAbmTrain.lRow;

            a.nRows = lRow;
            a.nColumn = N;
            a.bm_arraymax = decisionMakerAbmTrain.bm_arraymax;
            a.bm_arraymin = decisionMakerAbmTrain.bm_arraymin;

            int predictLevel = a.Precision;
            int rolling = a.Trend;
            int N_Train = 0;
            int num = 0;

            //for training

            N_Train = N * (predictLevel) * rolling;
            a.abmTrainText[0].Append(N_Train + "\r" + "\n");
            a.abmRetrainText.Append(N_Train + "\r" + "\n");

            N_Train = N * predictLevel;

            num = lRow - 1;
            a.abmUserDistributionText.Append(N_Train + " " + num + "\r" + "\n");

            int M_Train = rolling * N;

            int num1 = 0;

            double[] bm_arrayLast = new double[N * lRow];
            double[] deltaOld = new double[N];
            double[] deltaArray = new double[N * lRow * rolling];
            a.bm_arrayLastExp = null;
            a.bm_arrayLastExp = new double[N];

            a.abmRecognitionTextList_Original = null;
            a.abmRecognitionTextList_Original = new List<double[]>();

            a.abmRecognitionTextList_neural = null;
            a.abmRecognitionTextList_neural = new List<string>();

            a.abmRecognitionTextListExp_Reco = null;
            a.abmRecognitionTextListExp_Reco = new List<double[]>();

            // From here on, the local getAdjustedDouble used in the recognition and neural parts
            // quantizes against the caller's bounds. The train, retrain and user distribution text
            // go through the reader's getAdjustedDouble instead.
            a.bm_arraymax = max;
            a.bm_arraymin = min;
            // read first row
            for (temp2 = 0; temp2 < N; temp2++)
            {
                bm_x = decisionMakerAbmTrain.readDouble();
                bm_x = decisionMakerAbmTrain.reformatSmall(bm_x);

                if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                {
                    deltaOld[temp2] = bm_x;
                }
                else
                {
                    deltaOld[temp2] = 1.0;// last valid data
                }
            }

            // read second row to last row
            for (Nrow = 1; Nrow < lRow; Nrow++)
            {
                originalDataArray = null;
                originalDataArray = new double[N];

                for (temp2 = 0; temp2 < N; temp2++)
                {
                    // get next data
                    bm_x = decisionMakerAbmTrain.readDouble();

                    // convert to 1.23456E-78 format
                    bm_x = decisionMakerAbmTrain.reformatSmall(bm_x);

                    // get the last data
                    double tempOld = deltaOld[temp2];

                    originalDataArray[temp2] = bm_x;

                    if (Nrow == lRow - 1)
                    {
                        a.bm_arrayLastExp[temp2] = bm_x;
                    }

                    // get delta
                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        delta = (bm_x - tempOld) / tempOld;
                        deltaArray[num1] = delta;
                        bm_arrayLast[num1++ % M_Train] = delta;

                        deltaOld[temp2] = bm_x;
                    }
                    else
                    {
                        delta = (double)1.0;
                        // Invalid data
                        deltaArray[num1] = bm_x;
                        bm_arrayLast[num1++ % M_Train] = bm_x;
                        deltaOld[temp2] = 1.0;
                    }

                    if (Nrow <= rolling)
                    {
                        if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                        {
                            temp1 = decisionMakerAbmTrain.getAdjustedDouble(delta, temp2, predictLevel);
                            a.abmRetrainText.Append(a.getString(bm_mode, temp1));
                        }
                        else
                        {
                            a.abmRetrainText.Append(a.getEmptyString());
                        }
                    }

                    if (decisionMakerAbmTrain.notEqual(bm_x, a.Emptyfield))
                    {
                        temp1 = decisionMakerAbmTrain.getAdjustedDouble(delta, temp2, predictLevel);
                        a.abmUserDistributionText.Append(a.getString(bm_mode, temp1));
                    }
                    else
                    {
                        a.abmUserDistributionText.Append(a.getEmptyString());
                    }

                    // Record bm_arrayMin in Last for recognition.
                    if (Nrow == lRow - 1)
                    {
                        decisionMakerAbmTrain.bm_arraymin[temp2 + N] = bm_x;
                    }

                }
                a.abmUserDistributionText.Append('\r' + "\n");


                if (Nrow >= rolling)
                {
                    a.abmRecognitionTextList_Original.Add(originalDataArray);
                }

                if (Nrow >= lRow - rolling)
                {
                    a.abmRecognitionTextListExp_Reco.Add(originalDataArray);
                }

                if (Nrow > rolling - 1)
                {
                    for (int t = 0; t < M_Train; t++)
                    {
                        double temp = bm_arrayLast[(t + (Nrow - rolling) * N) % M_Train];
                        int temp3 = t % N;
                        // if data is valid, convert data to predictor format, else write empty
                        if (decisionMakerAbmTrain.notEqual(temp, a.Emptyfield))
                        {
                            temp1 = decisionMakerAbmTrain.getAdjustedDouble(temp, temp3, predictLevel);
                            addTrainString(Nrow, lRow, a.getString(bm_mode, temp1));
                        }
                        else
                            addTrainString(Nrow, lRow, a.getEmptyString());
                    }

                    addTrainString(Nrow, lRow, '\r' + "\n");
                }

                // Recognition file
                if (Nrow == lRow - 1)
                {
                    for (int temp4 = 0; temp4 < M_Train - N; temp4++)
                    {
                        double temp = bm_arrayLast[(temp4 + (Nrow - rolling) * N + N) % M_Train];
                        int temp3 = temp4 % N;
                        // if data is valid convert data to predictor format, else write empty
                        if (decisionMakerAbmTrain.notEqual(temp, a.Emptyfield))
                        {
                            temp1 = getAdjustedDouble(temp, temp3, predictLevel);
                            a.abmRecognitionText.Append(a.getString(bm_mode, temp1));
                        }
                        else
                            a.abmRecognitionText.Append(a.getEmptyString());
                    }
                }
            }

            for (Nrow = rolling - 1 - 1; Nrow <= lRow - 1 - 1; Nrow++)
            {
                StringBuilder sTotal = new StringBuilder();

                for (int temp4 = 0; temp4 < M_Train - N; temp4++)
                {
                    double temp = deltaArray[(temp4 + (Nrow - rolling + 1) * N + N)];
                    int temp3 = temp4 % N;
                    // if data is valid convert data to predictor format, else write empty
                    if (decisionMakerAbmTrain.notEqual(temp, a.Emptyfield))
                    {
                        temp1 = getAdjustedDouble(temp, temp3, predictLevel);
                        sTotal.Append(a.getString(bm_mode, temp1));
                    }
                    else
                        sTotal.Append(a.getEmptyString());
                }

                for (int temp4 = 0; temp4 < N; temp4++)
                {
                    sTotal.Append(a.getXString());
                }

                a.abmRecognitionTextList_neural.Add(sTotal.ToString());
            }

            for (int temp4 = 0; temp4 < N; temp4++)
            {
                a.abmRecognitionText.Append(a.getXString());
            }

            a.abmRetrainText.Append('\r' + "\n");
            a.abmRecognitionText.Append('\r' + "\n");

            // Nothing is written to disk; the results stay in the shared instance's buffers and
            // lists.
            if (canPrint) printText();

            return true;
        }


    }
}
