/*
 * Decodes the encoder output in a.AbmOutputName, where each column of a data line is a single
 * decimal digit, into growth estimates, and writes a weighted summary to a.OutputName. Each digit
 * picks a band of the column's range. The band's midpoint growth factor scales the column's stored
 * value in a.bm_arraymin[Nuser + i], and avgmax then replaces those stored values with the new
 * weighted averages. start runs init, findTwoDots, initNumbers, the per-line loop, then avgmax and
 * output; fields such as ch and bm_ones carry state between these calls, so the order matters.
 */
using System;
using System.Text;

namespace Peldador.PolyApplet63.abm2
{
    class abm2DecoderPreExpPoly
    {
        bool canPrint;
        abm2Main a;
        abm2FileRead decoder;
        char ch; // current char
        int Nuser;
        int predictN;
        int predictLevel;
        double[] bm_N1; // all bits for Line 1 or Line 3
        double[] bm_Navg; // weighted sum of all bits for Line 1 or Line 3
        double[] bm_Nmax; // Highest weight of all bits for Line 1 or Line 3
        /// <summary>
        /// Rows predictN - 1 + pos and 110 + pos must stay below 130, and column Nuser must stay
        /// below 1001.
        /// </summary>
        double[,] bm_arrayNAvg = new Double[130, 1001];
        long bm_D1; // weight for Line 1 or Line 3
        long bm_Davg; // weighted sum of all weights for Line 1 or Line 3
        long bm_Dmax; // Highest weight of all weights for Line 1 or Line 3
        int bm_ones;
        double[] error_array;
        double[] error_temp;

        public abm2DecoderPreExpPoly(abm2Main a1)
        {
            a = a1;
            decoder = new abm2FileRead(a.display);
        }

        internal bool init()
        {
            bool b = decoder.setFile(a.AbmOutputName);
            if (!b)
            {
                return false;
            }
            b = decoder.getText();
            if (!b)
            {
                return false;
            }
            // 输出的内容
            a.abm2OutputText = new StringBuilder();
            return true;
        }

        private void noPredictionMessage()
        {
            a.abm2OutputText.Append(
                '\r'+ "\nCan not make a Prediction."
				+ '\r' + "\nTo get a prediction, you can:"
				+ '\r' + "\n\t(1) Add more data;"
				+ '\r' + "\nIf you do not have more data; then click 'Data/Link' and: "
				+ '\r' + "\n\t(2) Reduce Trend; or/and"
				+ '\r' + "\n\t(3) Reduce Precision level;"
				+ '\r' + "\nYou may also consider:"
				+ '\r' + "\n\t(4) Reduce the number of variables in your data set."
				+ '\r' + "\nSee the User's Guide"
				+ '\r' + "\n");
        }


        // 从一行的前面的数字
        private bool findTwoDots(int ri)
        {
            // 找从前面开始 ：
            ch = decoder.getChar();
            while (ch != ':' && !decoder.eof())
            {
                ch = decoder.getChar();
                if (canPrint)
                {
                    a.appendText(ch + "");
                }
            }
            // end of file
            if (decoder.eof())
            {
                a.appendText("Unexpected end of file!\n");
                return false;
            }

            if (ri == 1 || ri == 2)
            {
                a.abm2OutputText.Append(
                    "Possibility" + "                 " +
                    "Confidence*Probability  " + '\r' + "\n");
            }

            return true;
        }

        private void initNumbers()
        {
            Nuser = a.nColumn;
            predictN = a.Trend;
            // The band count comes from a.precisionPoly. It sets the band width only: each column
            // is still read as one character.
            predictLevel = a.precisionPoly;
            // All arrays are sized a.MAXROWS, so Nuser must not exceed it; only the first Nuser
            // entries are used.
            bm_N1 = new double[a.MAXROWS]; // all bits for Line 1 or Line 3
            bm_Navg = new double[a.MAXROWS]; // weighted sum of all bits for Line 1 or Line 3
            bm_Nmax = new double[a.MAXROWS];
                                             // Highest weight of all bits for Line 1 or Line 3

            error_array = new Double[a.MAXROWS];


            bm_D1 = 0; // weight for Line 1 or Line 3
            bm_Davg = 0; // weighted sum of all weights for Line 1 or Line 3
            bm_Dmax = 0; // Highest weight of all weights for Line 1 or Line 3
        }

        /// <summary>
        /// Reads the first digit of the first data line into bm_ones. End of file gives a plain
        /// error and leaves bm_arrayNAvg alone. Any other non-digit gives the no-prediction
        /// guidance and, for pos &gt;= 0, zeroes row predictN - 1 + pos across columns 0 to Nuser.
        /// </summary>
        private bool firtNumberInitial(int bm_mode, int pos)
        {
            if (canPrint)
            {
                a.appendText(" 1. First Line, first number  , first char\n");
            }
            ch = decoder.getChar09();
            // end of file
            if (decoder.eof())
            {
                a.appendText("Unexpected end of file\n");
                return false;
            }

            // 如果是0到9
            if (ch >= '0' && ch <= '9')
            {
                bm_ones = ch - '0';
            }
            else
            {
                noPredictionMessage();
                for (int i = 0; i <= Nuser; i++) // many columns
                {
                    if (pos >= 0)   // for future
                    {
                        bm_arrayNAvg[predictN - 1 + pos, i] = 0;
                    }
                }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same digit read for every later line; any other character ends the loop in start without
        /// a message.
        /// </summary>
        private bool line2FirtNumberInitial(int bm_mode, int pos)
        {
            if (canPrint)
            {
                a.appendText(" 1. Next Line, first number  , first char" +
                        '\r' + "\n");
            }
            ch = decoder.getChar09();

            if (ch >= '0' && ch <= '9')
            {
                bm_ones = ch - '0';
            }
            else // no more
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes column 0. With digit d the quotient is d * rung + min, so digit 0 is the lowest
        /// band. start passes Nuser as temp4, so the base is the stored previous value of column 0.
        /// With min 0, max 0.1, precisionPoly 4 and digit 2, the rung is 0.03125 and the quotient
        /// 0.0625, and a stored 100 gives 107.8125.
        /// </summary>
        private void getNumber(int ri, int temp4)
        {
            double bm_quotient, bm_rung;
            // The width is widened by one band before splitting: (range + range / L) / L.
            bm_rung = (a.bm_arraymax[0] - a.bm_arraymin[0]) / predictLevel;
            bm_rung = (a.bm_arraymax[0] - a.bm_arraymin[0] + bm_rung) / predictLevel;

            if (bm_rung > 0.0)
            {
                bm_quotient =
                  bm_ones * bm_rung + a.bm_arraymin[0];
            }
            else
            {
                bm_quotient = a.bm_arraymin[0];
            }

            if (ri == 1)
            {
                bm_N1[0
                ] = (a.bm_arraymin[temp4] * (1.0 + bm_quotient) +
                  a.bm_arraymin[temp4] * (1.0 + bm_quotient + bm_rung)) / 2.0;

                a.abm2OutputText.Append(bm_N1[0] + "  ");
            }
            else if (ri == 3)
            {
                bm_N1[0
                ] = (a.bm_arraymin[temp4] * (1.0 + bm_quotient) +
                  a.bm_arraymin[temp4] * (1.0 + bm_quotient + bm_rung)) / 2.0;
            }
            // Half a band of the stored value, bm_arraymin[temp4] * rung / 2. avgmax prints
            // error_array as the last decoded line left it.
            error_array[0
                ] = (-a.bm_arraymin[temp4] * (1.0 + bm_quotient) +
                  a.bm_arraymin[temp4] * (1.0 + bm_quotient + bm_rung)) / 2.0;
        }

        /// <summary>
        /// Column 0 has no more characters to read, so this only converts bm_ones through
        /// getNumber; bm_mode plays no part.
        /// </summary>
        private bool firstNumberRemaining(int bm_mode, int ri, int temp4)
        {
            if (canPrint)
            {
                a.appendText("First Line, first number, rest char" +
                                 '\r' + "\n");
            }

            getNumber(ri, temp4);

            return true;
        }
        /// <summary>
        /// Decodes columns 1 to Nuser - 1 from one digit each. temp4 comes in as Nuser + 1 and
        /// rises by one per column, so column i scales a.bm_arraymin[Nuser + i]. A non-digit
        /// character leaves bm_ones at the previous column's digit.
        /// </summary>
        private bool firstLineRemaining(int bm_mode, int ri, int temp4)
        {
          double bm_quotient, bm_rung;
            for (int i = 1; i < Nuser; i++)
            {
                ch = decoder.getChar09();

                if (ch >= '0' && ch <= '9')
                {
                    bm_ones = ch - '0';
                }
                    bm_rung = (a.bm_arraymax[i] - a.bm_arraymin[i]) / predictLevel;
                    bm_rung = (a.bm_arraymax[i] - a.bm_arraymin[i] + bm_rung) / predictLevel;
                    
                    
                    if (bm_rung > 0.0)
                    {
                        bm_quotient =
                          bm_ones * bm_rung + a.bm_arraymin[i];
                    }
                    else
                    {
                        bm_quotient = a.bm_arraymin[i];
                    }

                    if (ri == 1)
                    {
                        bm_N1[i
                        ] = (a.bm_arraymin[temp4] * (1.0 + bm_quotient) +
                          a.bm_arraymin[temp4] * (1.0 + bm_quotient + bm_rung)) / 2.0;
                        
                        a.abm2OutputText.Append(bm_N1[i] + "  ");
                    }
                    else if (ri == 3)
                    {
                        bm_N1[i
                        ] = (a.bm_arraymin[temp4] * (1.0 + bm_quotient) +
                          a.bm_arraymin[temp4] * (1.0 + bm_quotient + bm_rung)) / 2.0;
                    }
                    error_array[i
                    ] = (-a.bm_arraymin[temp4] * (1.0 + bm_quotient) +
                      a.bm_arraymin[temp4] * (1.0 + bm_quotient + bm_rung)) / 2.0;
                
                temp4++;
            }
            
            return true;
        }

        /// <summary>
        /// Reads the line's weight after its digits, truncates it to a long and adds the line into
        /// the weighted sums. Only a strictly larger weight replaces bm_Nmax, so ties keep the
        /// earlier line.
        /// </summary>
        private void firstLineWeight(int ri)
        {
            int i;
            double bm_num1;

            bm_num1 = decoder.readDouble();
            if (ri == 1 || ri == 2)
            {
                a.abm2OutputText.Append(
                "     " +
                bm_num1 + '\r' + "\n");
            }

            bm_D1 = (long)bm_num1;
            for (i = 0; i < Nuser; i++)
            {
                bm_Navg[i] += bm_N1[i] * bm_D1;
            }

            bm_Davg += bm_D1;
            if (bm_D1 > bm_Dmax)
            {
                bm_Dmax = bm_D1;
                for (i = 0; i < Nuser; i++)
                {
                    bm_Nmax[i] = bm_N1[i];
                }
            }
        }

        
        /// <summary>
        /// Runs one decode and saves the report. It returns false only when the file can't be
        /// loaded, lacks a ':' or has no readable first digit, and returns true even when saving
        /// fails.
        /// </summary>
        public bool start(int bm_mode, int ri, int pos)
        {
            bool result = true;
            bool b = init();
            if (!b)
            {
                return false;
            }

            b = findTwoDots(ri);
            if (!b)
            {
                return false;
            }

            initNumbers();

            result = firtNumberInitial(bm_mode, pos);
            if (!result)
            {
                return false;
            }

            int temp4 = Nuser;
            result = firstNumberRemaining(bm_mode, ri, temp4);
            if (!result)
            {
                return false;
            }
            temp4++;
            // 后面行数
            while (result)
            {
                // Each pass completes a line and its weight, then tries the next line's first
                // digit. temp4 is reset to Nuser and then advanced, so the next line's columns
                // line up with a.bm_arraymin[Nuser + i] again.
                firstLineRemaining(bm_mode, ri, temp4);
                firstLineWeight(ri);

                temp4 = Nuser;

                // 下一行
                result = line2FirtNumberInitial(bm_mode, pos);
                if (result)
                {
                    firstNumberRemaining(bm_mode, ri, temp4);
                }
                temp4++;
            }

            avgmax(ri, pos);
            output();
            return true;
        }

        /// <summary>
        /// For ri 1 or 3, prints each column's weighted average and stores it in
        /// a.bm_arraymin[Nuser + i] for the next run's estimates. It also records the relative
        /// change from the replaced value in bm_arrayNAvg, for example 50 then 55 gives 0.1. The
        /// highest-weight line and its weight follow, and error_array is printed for every ri.
        /// </summary>
        private bool avgmax(int ri, int pos)
        {
            if (ri == 1 || ri == 2)
            {
                a.abm2OutputText.Append(
                "---------------------------------------------------" +
                        '\r' + "\n");
            }
            if (ri == 1 || ri == 3)
            {
                // 最后都是放上去
                a.abm2OutputText.Append(
                         "Weighted Average" +
                         '\r' + "\n");
                for (int i = 0; i < Nuser; i++)
                {
                    a.abm2OutputText.Append(
                         (bm_Navg[i] / (float)bm_Davg) + "  ");
                    double plast;
                    // bm_Davg is cast to float, so the divisor is single precision; a total weight
                    // of zero gives NaN or infinity.
                    double pnow = bm_Navg[i] / (float)bm_Davg;
                    plast = a.bm_arraymin[i + Nuser];
                    a.bm_arraymin[i + Nuser] = pnow;
                    double p = (pnow - plast) / plast;

                    bm_arrayNAvg[110 + pos, i] = plast;
                    if (pos >= 0)
                    {
                        bm_arrayNAvg[predictN - 1 + pos, i] = p;
                    }
                }
                if (pos >= 0)
                {
                    // The extra column Nuser holds the largest line weight.
                    bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
                }

                a.abm2OutputText.Append(
                 '\r' + "\n");
                a.abm2OutputText.Append(
                 "Highest Probability" + '\r' + "\n");
                for (int i = 0; i < Nuser; i++)
                {
                    a.abm2OutputText.Append(
                         bm_Nmax[i] + "  ");
                }
                a.abm2OutputText.Append(
                 bm_Dmax + "\r\n");
            }
            a.abm2OutputText.Append(
                "Error of each number" + '\r' + "\n");
            for (int i = 0; i < Nuser; i++)
            {
                a.abm2OutputText.Append(
                     error_array[i] + "  ");
            }
            a.abm2OutputText.Append(
                 '\r' + "\n");
            return true;
        }
        

        /// <summary>
        /// Shows the report only when canPrint is set, then saves it to a.OutputName and notes a
        /// failed save on the display.
        /// </summary>
        private bool output()
        {
            if (canPrint)
            {
                a.setText(a.abm2OutputText.ToString());
            }
            bool b = a.save(a.OutputName, a.abm2OutputText.ToString());
            if (!b)
            {
                a.appendText("Predictor: save abm2 output file fail!" +
                '\r' + "\n");
                return false;
            }
            return true;
        }
    }
}
