using System;
using System.Text;

namespace Peldador.PolyApplet63.abm2
{
    /// <summary>
    /// Decodes the digit lines after ':' in the file named by a.AbmOutputName as bucket midpoints
    /// of each column's min..max range. Each line is weighted by its trailing number. Modes 1 and 2
    /// echo every line into the report, modes 2 and 4 round values to integers, and mode 3 stores
    /// unrounded values without echoing.
    /// </summary>
    class abm2DecoderPreLinearPoly
    {
        bool canPrint;

        internal abm2Main a;

        /* abmOutputName or String text are input files to decoder*/
        // input file
        internal abm2FileRead decoder;
        // Next charactor read from input file directly
        internal Char ch;       
        // number of Numbers on a data set (a row)
        internal int Nuser;

        // number of lines for predication
        internal int predictN;

        // precision level
        internal int predictLevel;

        // N1 - A vector of N, numbers on a data record
        internal double[] bm_N1;

        // Navg - A vector of N, numbers weighted average decoded from the Possibility file
        internal double[] bm_Navg;

        // Nmax - A vector of N, numbers at max Possibility 
        internal double[] bm_Nmax;


        /* One data record in the output decode file (D is the possibility weight):
         *       N1 N2 .... NN D
        */

        // D1 -  weight for a given data record - Predictive Possibility 
        internal long bm_D1;

        // Davg - decoded at Weighted Average - Average Predictive Possibility
        internal long bm_Davg;

        // Dmax - decoded at Max Possibility - Maxumium Predictive Possibility
        internal long bm_Dmax;

        // temp N read from a DM line
        internal int bm_ones;

        // The final numbers computed and saved for Training File or Recognition file
        internal double[,] bm_arrayNAvg = new double[130, 1001];


        public abm2DecoderPreLinearPoly(abm2Main a1)
        {
            a = a1;
            decoder = new abm2FileRead(a.display);
        }



        /// <summary>
        /// Loads the whole input file as text and starts a fresh report, so a second call on the
        /// same instance drops the earlier report text.
        /// </summary>
        internal bool init()
        {
            bool retflag;

            // take input file name
            retflag = decoder.setFile(a.AbmOutputName);
            if (retflag == false)
            {
                return false;
            }

            // transfer the file to string
            if (false == decoder.getText())
            {
                return false;
            }
      
            // get prepared for output string
            a.abm2OutputText = new StringBuilder();
            return true;
        }


        // Message when there are not enough data lines to predict
        void noPredictionMessage()
        {
            a.abm2OutputText.Append('\r' + "\nCan not make a Prediction." + '\r'
                + "\nTo get a prediction, you can:" + '\r' + "\n\t(1) Add more data;" 
                + '\r' + "\nIf you do not have more data; then click 'Data/Link' and: "
                + '\r' + "\n\t(2) Reduce Trend; or/and" + '\r' + "\n\t(3) Reduce Precision level;" + '\r'
                + "\nYou may also consider:" + '\r' + "\n\t(4) Reduce the number of variables in your data set." + '\r'
                + "\nSee the User's Guide" + '\r' + "\n");
            
        }


       /*
        * find ':'
        */
        internal bool findTwoDots(int ri)
        {
            // read first char
            ch = decoder.getChar();
            while (! (ch== ':') && (!decoder.eof()))
            {
                // read next char
                ch = decoder.getChar();

                if (canPrint)
                    a.appendText(ch+"");
            }

            /* it may be ture, if the sample is not enough! */
            if (decoder.eof())
            {
                a.appendText("Unexpected end of file!\n");
                return false;
            }

            // header of mulitple weighted output file
            if (ri==1 || ri==2)
                a.abm2OutputText.Append("Possibility                 Confidence*Probability  " + '\r' + "\n");

            return true;
        }


        /*
         * Initialize dataset parameters
         */
        internal void initNumbers()
        {
            // current Numbers(including Human and ID recoganition) on a row (a line of data)
            Nuser = a.nColumn;

            // Trend
            predictN = a.Trend;

            // precision level
            predictLevel = a.precisionPoly; 


            // columns of data, N1, N2, ... for a line in the output file
            bm_N1 = new double[a.MAXROWS];

            // Weighted Average
            bm_Navg = new double[a.MAXROWS];

            // Max Possibility  
            bm_Nmax = new double[a.MAXROWS];

            bm_D1 = 0;

            // Average Poss
            bm_Davg = 0;

            // Max Poss
            bm_Dmax = 0;

        }



        /* return false: something wrong!
         * read number of the first line in the line, if its 0, then there is no data after ':' in the first line. - D allway 0
         * In this case, don't read and accumulate the rest of N1.  Just print 0* in the output.  No error though!
         */
        // Is now N (N for Possibility) line 1, col 1
        internal bool firtNumberInitial(int bm_mode, int pos)
        {
            if (canPrint)
                a.appendText(" 1. First Line, first number  , first char" + '\r' + "\n");


            // if first char is '0' - no data after ':'
            ch = decoder.getChar09();

            // Read in the first char
            if (ch =='0')
            {
                // No data after ':'
                bm_ones = 0;
            }
            else if (ch >='1' && ch <='9')
            {
                bm_ones = ch-48;
            }
            else
            {
                // Any non-digit after ':' means no record was decoded; the message goes into the
                // report and start stops without saving.
                noPredictionMessage();

                // the file compute bm_arrayNAvg is not there for the index
                for (int b = 0; b <= Nuser; b++)
                {
                    // Clears values 0..Nuser of this pos row, the weight column Nuser included, so
                    // the row reads as zeros after a failed decode.
                    if (pos >= 0)
                    {
                        bm_arrayNAvg[predictN - 1 + pos, b] = 0;
                    }
                }

                return false;
            }


            return true;
        }


        // read in the next line
        internal bool line2FirtNumberInitial(int bm_mode, int pos)
        {
            if (canPrint)
                a.appendText(" 1. Next Line, first number  , first char" + '\r' + "\n");


            // if first char is '0' - no data after ':'
            ch =  decoder.getChar09();

            // Read in the first char
            if (ch =='0')
            {
                // No data after ':'
                bm_ones =  0;
            }
            else if (ch >='1' && ch <='9')
            {
                bm_ones = ch-48;
            }
            else
            {
                // A non-digit ends the record loop in start and DMStart; no message is written
                // here.
                return false;
            }

            return true;
        }


        void getNumber(int ri)
        {
            double flag;

            // Step = (max - min + (max - min) / level) / level. With min 0, max 10, level 5 the
            // step is 2.4, so digits 0..9 map to 0, 2.4, ... 21.6.
            double bm_diff = (a.bm_arraymax[0]-a.bm_arraymin[0]) / predictLevel;
            bm_diff = (a.bm_arraymax[0] - a.bm_arraymin[0] + bm_diff) / predictLevel;

            // A step of 0 or less (max not above min) maps every digit to min.
            if (bm_diff >0)
                flag = bm_ones*bm_diff + a.bm_arraymin[0];
            else
                flag = a.bm_arraymin[0];


            // maximums
            if (ri == 1)
            {
                // Values are bucket midpoints: digit 3 with step 2.4 and min 0 gives 7.2 + 1.2 =
                // 8.4.
                a.abm2OutputText.Append((flag + bm_diff * 0.5) + "  ");
                bm_N1[0] = flag + bm_diff * 0.5;
            }
            else if (ri == 2)
            {
                // Adding 0.5 before the int cast rounds halves up for non-negative values, so 8.4
                // gives 8. A negative value is truncated toward zero after the shift: -2.7 gives
                // -2.
                a.abm2OutputText.Append((int)(flag + bm_diff * 0.5 + 0.5) + "  ");
                bm_N1[0] = (int)(flag + bm_diff * 0.5 + 0.5);
            }
            else if (ri == 3)
            {
                bm_N1[0] = (flag + bm_diff * 0.5);
            }
            else if (ri == 4)
            {
                bm_N1[0] = (int)(flag + bm_diff * 0.5 + 0.5);
            }

        }


        /*
         * convert ones -> N.  N is the numbers of human in a ABM line for decode!
         * This point the program donesn't really have a human (no update, ID recognition yet!)
         */
        bool firstNumberRemaining(int bm_mode, int ri)
        {
            if (canPrint)
                a.appendText("First Line, first number, rest char" + '\r' + "\n");

            getNumber(ri);

            return true;
        }


        /*
          convert ones -> N.  N is the numbers of human (+ variables) inluding drift in a ABM line for decode!  
          Note that this is a weighted number!  No rounding yet!  No update yet!
        */
        bool firstLineRemaining(int bm_mode, int ri)
        {

            // Column 0 is decoded by getNumber; this covers columns 1..Nuser-1 with one digit
            // each, and ch - 48 maps '0'..'9' to 0..9.
            for (int bm_temp2 = 1; bm_temp2 < Nuser; bm_temp2++)
            {
                //read the rest N char;
                bm_ones = 0;

                // if first char is '0' - no data after ':'
                ch = decoder.getChar09();

                // Read in the first char
                bm_ones = ch - 48;

                double tFlag = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2]) / predictLevel;
                tFlag = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2] + tFlag) / predictLevel;
                double flag;
                if (tFlag > 0)
                    flag = bm_ones * tFlag + a.bm_arraymin[bm_temp2];
                else
                    flag = a.bm_arraymin[bm_temp2];


                // maximums
                if (ri == 1)
                {
                    a.abm2OutputText.Append((flag + tFlag * 0.5) + "  ");
                    bm_N1[bm_temp2] = flag + tFlag * 0.5;
                }
                else if (ri == 2)
                {
                    a.abm2OutputText.Append((int)(flag + tFlag * 0.5 + 0.5) + "  ");
                    bm_N1[bm_temp2] = (int)(flag + tFlag * 0.5 + 0.5);
                }
                else if (ri == 3)
                {
                    bm_N1[bm_temp2] = flag + tFlag * 0.5;
                }
                else if (ri == 4)
                {
                    bm_N1[bm_temp2] = (int)(flag + tFlag * 0.5 + 0.5);
                }

            }
            return true;
        }



        

        /*
         *  convert ones -> possibility - to Decimals, then multiple weighted physical observations
         * Accumulate weighted number (bm_Navg) and Dmax
         * if Dmax compared saved, update it and the N.
        */
        void firstLineWeight(int ri)
        {

            int bm_temp2;

            double hexvalue = decoder.readDouble();
        
            // header of mulitple weighted output file
            if (ri==1 || ri == 2)
                a.abm2OutputText.Append("     " + hexvalue + '\r' + "\n");


            // Truncates toward zero: a weight of 3.9 counts as 3.
            bm_D1 = (long)hexvalue;

            // Weight the line(d1*Line) and Accumalate all lines to Avg 
            for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
            {
                // bm_Navg holds weighted sums; avgmax divides them by bm_Davg only after the last
                // line.
                bm_Navg[bm_temp2] += bm_N1[bm_temp2] * bm_D1;
            }

            // Total line count
            bm_Davg += bm_D1;

            // Find if D > save D
            if (bm_D1 > bm_Dmax)
            {
                // Set D to current D
                bm_Dmax = bm_D1;

                // Put this data row to the N (N is Number of human)
                for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
                {
                    // Strict > keeps the first line among equal highest weights; if no weight
                    // exceeds 0, bm_Nmax stays all zeros.
                    bm_Nmax[bm_temp2] = bm_N1[bm_temp2];
                }
            }

        }






        /* two concept are different in predictor and decoder
         * min = 0, max = 0 means infinite, no bound, in decoder
         * in predictor, min = 0 is the bounary, min cann't be 0!  OK! keep it - predictor must has bm_min!=0
        */
        public bool start(int bm_mode, int ri, int pos)
        {
            bool returnFlag = true;


            // initialize
            bool ret = init();
            if (ret == false)
            {
                return false;
            }

            // test and find the dot them after the dot there is binary data
            ret = findTwoDots(ri);
            if (ret == false)
            {
                return false;
            }


            // init workboard
            initNumbers();


            // Assume first number (N) is in the first line behind ";"

            // bm_mode = 0/1- sample/population
            // read in the first N after ";" add zero or rewrite to .....
            returnFlag = firtNumberInitial(bm_mode, pos);
            if (returnFlag == false)
            {
                return false;
            }


            // rest of the number in the first line
            returnFlag = firstNumberRemaining(bm_mode, ri);


            if (returnFlag == true)
            {
                // Each pass finishes the current line's columns, adds its weight, then reads the
                // next line's first digit; a non-digit ends the loop, so at least one line is
                // always accumulated.
                do
                {

                    // variable handling block with rounding - 2 lines
                    firstLineRemaining(bm_mode, ri);



                    // Possibility read and weighted accumulated  - Add all weigted together
                    // multiple weighted physical observations - read D or c*p and add all together
                    firstLineWeight(ri);

                    // Read in next line of output
                    returnFlag = line2FirtNumberInitial(bm_mode, pos);

                    // there is some missing number
                    if (returnFlag == true)
                    {
                        firstNumberRemaining(bm_mode, ri);
                    }

                }  while (returnFlag == true);  
            }
            else  // NO PREDICTION, NO point in going on!
            {
                return false;
            }


            // Averages are taken only after the last line, so bm_Davg holds the full total weight.
            avgmax(ri, pos);

            //  save file and print
            output();

            // Returns true even when output() fails to save; that failure appears only through
            // appendText.
            return true;
        }

    
        /* find the avg and max for one line
        */
        bool avgmax(int ri, int pos)
        {
            // header of mulitple weighted output file
            if (ri == 1 || ri == 2)
                a.abm2OutputText.Append("---------------------------------------------------" + '\r' + "\n");


            int bm_temp2;

            if (ri == 1 ||ri == 3)
            {
             // output weighted avg
            a.abm2OutputText.Append("Weighted Average" + '\r' + "\n");
            for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
            {
                  // bm_Davg is a long but the division is done in double; a total weight of 0
                  // gives NaN or infinity rather than an exception.
                  a.abm2OutputText.Append(bm_Navg[bm_temp2]/ bm_Davg + "  ");

                  if (pos >= 0)
                  {
                      // Row predictN - 1 + pos; trend 5 and pos 2 give row 6. Rows stop at 129 and
                      // columns at 1000.
                      bm_arrayNAvg[predictN - 1 + pos, bm_temp2] = bm_Navg[bm_temp2] / bm_Davg; // important!
                  }
            } 
            
            // Total Missing line weight
            if (pos >= 0)
            {
                // Column Nuser holds the highest single line weight, not the total.
                bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
            }

            a.abm2OutputText.Append('\r' + "\n"); 


            // output max pos/prob
            a.abm2OutputText.Append("Highest Probability" + '\r' + "\n");
            for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
            {
                a.abm2OutputText.Append(bm_Nmax[bm_temp2] + "  ");
            }

            a.abm2OutputText.Append(bm_Dmax.ToString() + '\r' + "\n");


            } else if (ri == 2 || ri ==4)
            {
                // output weighted avg
            a.abm2OutputText.Append("Weighted Average" + '\r' + "\n");
            for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
            {
                    // Rounded by the same +0.5 rule as the decoded values.
                    a.abm2OutputText.Append(((int)(0.5+bm_Navg[bm_temp2] / bm_Davg)) + "  ");

                    if (pos >= 0)
                    {
                        bm_arrayNAvg[predictN - 1 + pos, bm_temp2] = ((int)(0.5+bm_Navg[bm_temp2] / bm_Davg)); // important!
                    }
            }

            // Total Missing line weight
            if (pos >= 0)
            {
                 bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
            }

                a.abm2OutputText.Append('\r' + "\n");


            // output max pos/prob
            a.abm2OutputText.Append("Highest Probability" + '\r' + "\n");
            for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
            {
                    a.abm2OutputText.Append(((int)(0.5+bm_Nmax[bm_temp2])) + "  ");
            }
        
            a.abm2OutputText.Append(bm_Dmax.ToString() + '\r' + "\n");
           
            }


     
                // error of each number
            a.abm2OutputText.Append("Error of each number"  + '\r' + "\n");
            for (bm_temp2 = 0; bm_temp2 < Nuser; bm_temp2++)
            {
                // Half the bucket width, since each decoded value is a bucket midpoint; range
                // 0..10 at level 5 gives 2.4 / 2 = 1.2.
                double bm_diff = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2]) / predictLevel;
                bm_diff = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2] + bm_diff) / predictLevel;
                a.abm2OutputText.Append(bm_diff/2 + "  ");
            }

            a.abm2OutputText.Append('\r' + "\n");

            return true;
        }

        /* Save data to a file
         */

        internal bool output()
        {
            // print result
            if(canPrint)
                a.setText(a.abm2OutputText.ToString());
            
            // save output file
            bool ret = a.save(a.OutputName, a.abm2OutputText.ToString());
            if (ret == false)
            {
                a.appendText("Predictor: save abm2 output file fail!" + '\r' + "\n");
                return false;
            }

            return true;
        }

    }




    /********************** abm2DecoderDMLinearPoly**************************************/

    class abm2DecoderDMLinearPoly : abm2DecoderPreLinearPoly
    {
        // Row of the ABM generated Dark Matter DM file - two rows and 20 (N+1) Colomns OK!
        int bm_Mrow;

        //  1010 ? Human and ID count on the DM file - one row and 10 (N) Colomns OK!
        int Muser;

        // Header - One statement with no Possibility weight - NO PREDICTION!  Very weird, but - yes we do have error check - a new class
        bool noPrediction;


        /// <summary>
        /// The file holds bm_Mrow records, each after its own ':'. Columns below Muser are printed
        /// from a.dmReco, and only columns Muser..Nuser-1 are decoded and averaged.
        /// </summary>
        public abm2DecoderDMLinearPoly(abm2Main a1):base(a1)
        {

        }



        /// <summary>
        /// One record is expected per dmReco row; Muser is how many leading dmReco values of each
        /// row are printed.
        /// </summary>
        internal void initNumbersDM()
        {
            // Number of dark matter lines (DM files) generated by ABM
            bm_Mrow = a.mRows;

            // The first M = 10 columns are human and ID magic - ID numbers separated by ';'
            Muser = a.mColumn;
        }



        // Use this to decode .."1946 114490	2098-11-30 12:00:00AM;5;0:010111001"  //  actual M, N, and D1 record
        internal bool firstLineRemainingDM(int bm_mode, int ri)
        {

            // decode and deal with Dark matter from the M to Nuser - put dark matter to the output associate with data, excecpt first column, 2098, starts at M not N
            for (int bm_temp2 = Muser + 1; bm_temp2 < Nuser; bm_temp2++)  // skip M and 2098, deal lines bigger than M = 10
            {
                //read the rest N char;
                bm_ones = 0;

                // if first char is '0' - no data after ':'
                ch = decoder.getChar09();

                // Read in the first char
                bm_ones = ch - 48;  // mod - Hard coded 0 - 9

                double tFlag = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2]) / predictLevel;
                tFlag = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2] + tFlag) / predictLevel;
                double flag;
                if (tFlag > 0)
                    flag = bm_ones * tFlag + a.bm_arraymin[bm_temp2];
                else
                    flag = a.bm_arraymin[bm_temp2];


                // maximums
                if (ri == 1)
                {
                    a.abm2OutputText.Append((flag + tFlag * 0.5) + "  ");
                    bm_N1[bm_temp2] = flag + tFlag * 0.5;
                }
                else if (ri == 2)
                {
                    a.abm2OutputText.Append((int)(flag + tFlag * 0.5 + 0.5) + "  ");
                    bm_N1[bm_temp2] = (int)(flag + tFlag * 0.5 + 0.5);
                }
                else if (ri == 3)
                {
                    bm_N1[bm_temp2] = flag + tFlag * 0.5;
                }
                else if (ri == 4)
                {
                    bm_N1[bm_temp2] = (int)(flag + tFlag * 0.5 + 0.5);
                }

            }
            return true;
        }



        // Use this to decode .."1946 114490	2098-11-30 12:00:00AM;5;0:010111001"  //  actual M, N, and D1 record
        bool DMfirstNumberRemaining(int bm_mode, int ri)
        {
            // Uses the digit already read by line2FirtNumberInitial as the value of column Muser.
            DMgetNumber(Muser, ri);

            return true;
        }




        /*
         *  this is the first ABM ouput number code generated  - not the deviation!
         */
        internal void DMgetNumber(int temp2, int ri)
        {
            double flag;

            double bm_diff = (a.bm_arraymax[temp2] - a.bm_arraymin[temp2])/predictLevel;
            bm_diff = (a.bm_arraymax[temp2] - a.bm_arraymin[temp2] + bm_diff)/predictLevel;
            if (bm_diff >0)
                flag = bm_ones*bm_diff + a.bm_arraymin[temp2];
            else
                flag = a.bm_arraymin[temp2];


            // maximums
            if (ri == 1)
            {
                a.abm2OutputText.Append((flag + bm_diff * 0.5) + "  ");
                bm_N1[temp2] = flag + bm_diff * 0.5;
            }
            else if (ri == 2)
            {
                a.abm2OutputText.Append((int)(flag + bm_diff * 0.5 + 0.5) + "  ");
                bm_N1[temp2] = (int)(flag + bm_diff * 0.5 + 0.5);
            }
            else if (ri == 3)
            {
                bm_N1[temp2] = flag + bm_diff * 0.5;
            }
            else if (ri == 4)
            {
                bm_N1[temp2] = (int)(flag + bm_diff * 0.5 + 0.5);
            }

        }









        // Use this to decode .."1946 114490	2098-11-30 12:00:00AM;5;0:010111001"  //  actual M, N, and D1 record
        internal void DMfirstLineWeight(int ri)
        {

            int bm_temp2;

            // Weight parsing, truncation and accumulation follow firstLineWeight, restricted to
            // columns Muser..Nuser-1.
            double hexvalue = decoder.readDouble();

            // header of mulitple weighted output file
            if (ri == 1 || ri == 2)
                a.abm2OutputText.Append("     " + hexvalue + '\r' + "\n");



            // hexvalue
            bm_D1 = (long)hexvalue;

            // Weight the line(d1*Line) and Accumalate all lines to Avg 
            //initialize to M = 10 number, not 0
            for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)  // skip M and 2098, deal lines bigger than M = 10
            {
                // Columns below Muser are skipped; they are never decoded in a record.
                bm_Navg[bm_temp2] += bm_N1[bm_temp2] * bm_D1;
            }

            // Total line count
            bm_Davg += bm_D1;

            // Find if D > save D
            if (bm_D1 > bm_Dmax)
            {
                // Set D to current D
                bm_Dmax = bm_D1;

                // Put this data row to the N (N is Number of human)
                for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)  // skip M and 2098, deal lines bigger than M = 10
                {
                    bm_Nmax[bm_temp2] = bm_N1[bm_temp2];
                }
            }

        }



        // start of Dark Matter decoding
        internal bool DMStart(int bm_mode, int ri, int pos)
        {
            bool returnFlag = true;


            // initialize
            bool ret = init();
            if (ret == false)
            {
                return false;
            }


            // init workboard
            initNumbers();


            initNumbersDM();

            // # of "-" lines
            try
            {
                // Each pass handles one record: it prints the record's dmReco values, scans to its
                // ':', and decodes and averages its lines independently of other records.
                for (int rownum = 0; rownum < bm_Mrow; rownum++)  // three little lines M >=1
                {

                    // header of mulitple weighted output file
                    a.abm2OutputText.Append("---------------------------------------------------" + '\r' + "\n");

                    // print M-number on dark matter file as human data associated with decoded record line in output file
                    for (int colm = 0; colm < Muser; colm++)
                        a.abm2OutputText.Append(a.dmReco[rownum, colm] + "   ");


                    a.abm2OutputText.Append('\r' + "\n");


                    // initialize to M = 10 number, not 0
                    for (int bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)  // skip M and 2098, deal lines bigger than M = 10
                    {
                        // Only the decoded columns need clearing; the DM methods never read bm_N1
                        // below Muser.
                        bm_N1[bm_temp2] = 0;
                    }

                    bm_D1 = 0;

                    // noPrediction is also in the loop!
                    noPrediction = returnFlag = true;


                    // from "-" test and find the dot them after the dot there is binary data
                    returnFlag = findTwoDots(ri);
                    // Returning here skips output(), so nothing is saved, not even records already
                    // decoded.
                    if (returnFlag == false)
                    {
                        return false;
                    }




                    // Assume first number (N) is in the first line behind ":"
                    // read in the first N after ":" add zero or rewrite to .....
                    returnFlag = line2FirtNumberInitial(bm_mode, pos);
                    // From here noPrediction is true when a record line was found. DMavgmax runs
                    // only then, so a record with no lines gets "No Prediction!" and no averages.
                    noPrediction = returnFlag;


                    // decode, rest of the number in the first line start from N - A lottle differen design for dark matter decoder
                    if (returnFlag)
                    {
                        returnFlag = DMfirstNumberRemaining(bm_mode, ri);
                    }
                    else
                    {
                        // there is some weired case - no data after ':' in the output!
                        a.abm2OutputText.Append("No Prediction!" + '\r' + "\n");
                    }



                    noPrediction = returnFlag;
                    while (returnFlag)
                    {

                        // variable handling block with rounding - 2 lines - start with variable N
                        firstLineRemainingDM(bm_mode, ri);


                        // Possibility read and weighted accumulated  - Add all weigted together
                        // multiple weighted physical observations - read D or c*p and add all together
                        DMfirstLineWeight(ri);


                        // read next line in case more observations
                        returnFlag = line2FirtNumberInitial(bm_mode, pos);

                        if (returnFlag == true)
                        {
                            DMfirstNumberRemaining(bm_mode, ri);
                        }

                    }  // while over (returnFlag = true); 



                    if (noPrediction)
                    {
                        // find and print the avg and max Weighted overall - but not the line header - overwrite line header, but allow continuous update
                        DMavgmax(ri, pos);
                    }



                    // re-initialize
                    initNumbers();
                    // Together with initNumbers above, this gives the next record fresh arrays and
                    // zero weights so its averages start empty.
                    initNumbersDM();

                }  // end of for bm_Mrow


            }
            catch (Exception e)
            {

                // An exception ends the remaining records; its text goes to the display, and
                // output() below still saves what was built so far.
                a.appendText(e.ToString() + "\n");

            }


            //  save file
            output();

            // Returns true whether or not the save succeeded or an exception occurred.
            return true;

        }






        /*
         *
         * find the avg and max for one line
         */
        internal bool DMavgmax(int ri, int pos)
        {
            // header of mulitple weighted output file
            if (ri == 1 || ri == 2)
                a.abm2OutputText.Append("---------------------------------------------------" + '\r' + "\n");


            int bm_temp2;

            if (ri == 1 || ri == 3)
            {
                // output weighted avg
                a.abm2OutputText.Append("Weighted Average" + '\r' + "\n");
                for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)
                {
                    a.abm2OutputText.Append(bm_Navg[bm_temp2] / bm_Davg + "  ");

                    if (pos >= 0)
                    {
                        // Every record writes the same row predictN - 1 + pos, so after the loop
                        // it holds the last record that had lines.
                        bm_arrayNAvg[predictN - 1 + pos, bm_temp2] = bm_Navg[bm_temp2] / bm_Davg; // important!
                    }
                }

                // Total Missing line weight
                if (pos >= 0)
                {
                    bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
                }


                a.abm2OutputText.Append('\r' + "\n");


                // output max pos/prob
                a.abm2OutputText.Append("Highest Probability" + '\r' + "\n");
                for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)
                {
                    a.abm2OutputText.Append(bm_Nmax[bm_temp2] + "  ");
                }

                a.abm2OutputText.Append(bm_Dmax.ToString() + '\r' + "\n");


            }
            else if (ri == 2 || ri == 4)
            {
                // output weighted avg
                a.abm2OutputText.Append("Weighted Average" + '\r' + "\n");
                // Integer modes round both the averages and the highest-weight values half up,
                // matching the decoded values.
                for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)
                {
                    a.abm2OutputText.Append(((int)(0.5 + bm_Navg[bm_temp2] / bm_Davg)) + "  ");

                    if (pos >= 0)
                    {
                        bm_arrayNAvg[predictN - 1 + pos, bm_temp2] = ((int)(0.5 + bm_Navg[bm_temp2] / bm_Davg)); // important!
                    }
                }

                // Total Missing line weight
                if (pos >= 0)
                {
                    bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
                }


                a.abm2OutputText.Append('\r' + "\n");


                // output max pos/pro fro ABM - current N which was used to make the row with highest Poss
                a.abm2OutputText.Append("Highest Probability" + '\r' + "\n");
                for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)
                {
                    a.abm2OutputText.Append(((int)(0.5 + bm_Nmax[bm_temp2])) + "  ");
                }

                a.abm2OutputText.Append(bm_Dmax.ToString() + '\r' + "\n");

            }



            // error of each number
            a.abm2OutputText.Append("Error of each number" + '\r' + "\n");
            for (bm_temp2 = Muser; bm_temp2 < Nuser; bm_temp2++)
            {
                double bm_diff = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2])/predictLevel;
                bm_diff = (a.bm_arraymax[bm_temp2] - a.bm_arraymin[bm_temp2] + bm_diff)/predictLevel;
                // Half a bucket width for each decoded column, as in avgmax.
                a.abm2OutputText.Append(bm_diff/2 + "  ");
            }

            a.abm2OutputText.Append('\r' + "\n");

            // extra line
            a.abm2OutputText.Append('\r' + "\n");


            return true;
        }

    }

}
