/*
 * Reads the text result file named by a.AbmOutputName and turns each row of 0/1 digit groups plus
 * a trailing weight into one decoded number per column, then reports weighted averages and the
 * highest-weight row. start and startMaxAvg drive the sequence. init loads the file and resets
 * a.abm2OutputText, findTwoDots skips to the first colon, and initNumbers clears the accumulators.
 * Each row is then decoded column by column and weighted until a row no longer begins with 0 or 1.
 * avgmax writes the averages into bm_arrayNAvg and the report, and output saves the report to
 * a.OutputName. All steps share the decoding fields and the reader position, so the calls must run
 * in this order.
 */
using System;
using System.Text;
using System.Windows.Forms;


namespace Peldador.PolyApplet63.abm2 {
    class abm2DecoderPreLinear {
        bool canPrint;
        protected abm2Main a;

        /// <summary>
        /// Created once and reused for every run. Its read position only moves forward within a
        /// run, so each step relies on where the previous one stopped.
        /// </summary>
        internal abm2FileRead decoder;

        /// <summary>
        /// Last character read, shared by the reading steps instead of being passed between them.
        /// </summary>
        internal char ch;
        /// <summary>
        /// Copied from a by initNumbers at every run: Nuser is the number of columns per row,
        /// predictN offsets the bm_arrayNAvg row, and predictLevel is the number of 0/1 digits in
        /// each column group.
        /// </summary>
        internal int Nuser;
        internal int predictN;
        internal int predictLevel;
        /// <summary>
        /// Decoded values of the row being read, one slot per column, overwritten row by row.
        /// </summary>
        internal double[] bm_N1;

        /// <summary>
        /// bm_Navg holds the running sum of value times weight per column; bm_Nmax holds the values
        /// of the highest-weight row seen so far.
        /// </summary>
        internal double[] bm_Navg;
        internal double[] bm_Nmax;
        internal double[] avgOutput;    // 200718 - 2
        /// <summary>
        /// bm_D1 is the current row's weight, bm_Davg the sum of all weights, and bm_Dmax the
        /// largest single weight.
        /// </summary>
        internal long bm_D1;
        internal long bm_D2;
        internal long bm_Davg;
        internal long bm_Dmax;
        /// <summary>
        /// Count or position decoded from the current column's 0/1 group; the column's min and max
        /// later map it to a value.
        /// </summary>
        internal int bm_ones;
        /// <summary>
        /// Row predictN - 1 + pos receives one run's per-column averages in columns 0 to Nuser - 1
        /// and bm_Dmax in column Nuser. Indexes at or beyond 130 rows or 1001 columns throw
        /// IndexOutOfRangeException.
        /// </summary>
        internal double[,] bm_arrayNAvg = new double[130, 1001];   

        // Constructor
        public abm2DecoderPreLinear(abm2Main a1) {
            a = a1;
            // Each run's init calls setFile and getText on this same reader again, so the whole
            // file is reloaded for every run.
            decoder = new abm2FileRead(a.display);
        }

        // Get the intermediate output as input of this processor
        internal bool init() {
            // Both steps must succeed before any decoding starts. A missing or unreadable file
            // ends the run with false and leaves a.abm2OutputText as it was.
            bool b = decoder.setFile(a.AbmOutputName);
            if (!b) {
                return false;
            }
            b = decoder.getText();
            if (!b) {
                return false;
            }

            // 200724 - clear buffer to save new results
            a.abm2OutputText = new System.Text.StringBuilder();    
            return true;
        }

        // 190929
        private void noPredictionMessage() {
            // Only appends advice; the caller decides whether to stop. Each line starts with a
            // carriage return followed by a newline.
            a.abm2OutputText.Append('\r' + "\nCan not make a Prediction."); // 21200312 - 1
            a.abm2OutputText.Append('\r' + "\nTo get a prediction, you can:");
            a.abm2OutputText.Append('\r' + "\n\t(1) Add more data;");
            a.abm2OutputText.Append('\r' + "\nIf you do not have more data; then click 'Data/Link' and: ");
            a.abm2OutputText.Append('\r' + "\n\t(2) Reduce Trend; or/and");
            a.abm2OutputText.Append('\r' + "\n\t(3) Reduce Precision level;");
            a.abm2OutputText.Append('\r' + "\nYou may also consider:");
            a.abm2OutputText.Append('\r' + "\n\t(4) Reduce the number of variables in your data set.");
            a.abm2OutputText.Append('\r' + "\nSee the User's Guide");
            a.abm2OutputText.Append('\r' + "\n");
        }

        // Let the reader to reach to the position of two dots (:)
        internal bool findTwoDots(int ri) {
            // Consumes characters up to and including the first colon, leaving the reader just
            // after it, where the first digit group begins.
            ch = decoder.getChar();
            while (ch != ABM2Finals.ABM2_COLON && !decoder.eof()) {
                ch = decoder.getChar();
                if (canPrint) { a.appendText("" + ch); }
            }
            if (decoder.eof()) {
                a.appendText("Unexpected end of file!\n");
                return false;
            }

            // The column header is written only for the two response ids whose rows are also
            // printed value by value.
            if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD1 || ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD2) {
                a.abm2OutputText.Append("Possibility                 Confidence*Probability  " + '\r' + '\n');   
            }
            return true;
        }
        
        // This version is for keywords data set: we do not need 'Possibility'
        internal bool findTwoDots_keywords(int ri) {
            // Differs from findTwoDots only in never writing the column header.
            ch = decoder.getChar();
            while (ch != ABM2Finals.ABM2_COLON && !decoder.eof()) {
                ch = decoder.getChar();
                if (canPrint) { a.appendText("" + ch); }
            }
            if (decoder.eof()) {
                a.appendText("Unexpected end of file!\n");
                return false;
            }
            return true;
        }

        // 01 AAAA : 00 BBB,  After the Colon (:), A list of strings
        // Calculate the ABM numbers, in the form: 01 XXXXXX, need to decode and get the binary digits = bm_ones
        internal void initNumbers() { // begin calculate
            // The accumulators are reset at the start of every run because this object and its
            // fields are reused; without the reset, an earlier run's sums would mix into this one.
            Nuser = a.nColumn;                      // 3
            predictN = a.Trend;                     // 7
            predictLevel = a.Precision;             // 19
            bm_N1 = new double[a.MAXROWS];
            bm_Navg = new double[Nuser];            // from 0 to 2
            bm_Nmax = new double[Nuser];            // bm_Nmax - answer
            bm_D1 = 0;
            bm_Davg = 0;
            bm_Dmax = 0;
        }

        // We get (first line first number - 1)'th value from the file decoder: bm_ones. e.g., bm_ones=3 = number of '1's.
        internal bool firtNumberInitial(int bm_mode, int pos) {  
            if (canPrint) { a.appendText(" 1. First Line, first number  , first char" + '\r' + '\n'); }

            // getChar01 skips anything that is not 0, 1 or E, so blanks before the digits are
            // passed over. It returns E at an end marker and x when the text runs out.
            ch = decoder.getChar01();    // first chat of the first colomn
            // In Zero mode a leading 1 records position 0, matching how later digits store their
            // index.
            if (ch == '0') { bm_ones = 0; }
            else if (ch == '1') { if (bm_mode == ABM2Finals.ABM_ZERO) { bm_ones = 0; } else { bm_ones = 1; } }
            else {   //21200217 - 2
                // Anything other than 0 or 1 means there are no rows. The advice text is added
                // and, when pos is not negative, this pos's row in bm_arrayNAvg is cleared in
                // columns 0 through Nuser, including the weight column.
                noPredictionMessage();
                for (int i = 0; i <= Nuser; i++) {
                    if (pos >= 0) { bm_arrayNAvg[predictN - 1 + pos, i] = 0; }
                }
                return false;   
            }
            return true;   
        }

        internal bool line2FirtNumberInitial(int bm_mode, int pos) {
            if (canPrint) a.appendText(" 1. Next Line, first number  , first char" + '\r' + '\n');

            // Same digit test as firtNumberInitial but silent: E or the end of text simply ends
            // the row loop, without clearing bm_arrayNAvg.
            ch = decoder.getChar01();
            if (ch == '0') { bm_ones = 0; }
            else if (ch == '1') { if (bm_mode == ABM2Finals.ABM_ZERO) { bm_ones = 0; } else { bm_ones = 1; } }
            else {
                return false;  //21200219  - do not prepared bm_array[][] 
            }
            return true;
        }

        // Recognized and encode into a double
        // (0, 0) -> calculate --> (0, 0.05)
        private void getNumber(int ri) {
            double temp;
            // ix spreads the column range plus one extra step over predictLevel levels. With max
            // 10, min 0 and predictLevel 10, the first line gives 1 and the second gives (10 + 1)
            // / 10 = 1.1.
            double ix = (a.bm_arraymax[0] - a.bm_arraymin[0]) / predictLevel;   // wrong for old data
            ix = ((a.bm_arraymax[0] - a.bm_arraymin[0]) + ix) / predictLevel;   // Level changed 2015

            // A zero range gives ix 0, so every level maps to the minimum itself.
            if (ix > 0) {
                // Levels start at 1, so with bm_ones 3 and the numbers above, temp = 2 * 1.1 + 0 =
                // 2.2.
                temp = (bm_ones - 1) * ix + a.bm_arraymin[0];
            }
            else {
                temp = a.bm_arraymin[0];  // (0, 0)
            }

            // The value kept is the middle of the level, temp + ix / 2, here 2.75. RESPONSEIDD2
            // and RESPONSEIDD4 round it as (int)(2.75 + 0.5) = 3, and the cast truncates toward
            // zero, so -2.75 gives -2. Only RESPONSEIDD1 and RESPONSEIDD2 also append the value to
            // the report, and any other ri leaves bm_N1[0] holding its previous value.
            if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD1) {   
                a.abm2OutputText.Append(temp + ix * 0.5 + "  ");
                bm_N1[0] = temp + ix * 0.5;   
            }
            else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD2) {  
                a.abm2OutputText.Append((int)(temp + ix * 0.5 + 0.5) + "  ");
                bm_N1[0] = (int)(temp + ix * 0.5 + 0.5);    
            }
            else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD3)
            {
                bm_N1[0] = temp + ix * 0.5; // 21200203- 2   
            }
            else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD4) {
                bm_N1[0] = (int)(temp + ix * 0.5 + 0.5);     // 21200203- 1
            }

        }

        private bool firstNumberRemaining(int bm_mode, int ri) {
            if (canPrint) a.appendText("First Line, first number, rest char" + '\r' + '\n');

            // Column 0 has predictLevel digits and its first was already read by firtNumberInitial
            // or line2FirtNumberInitial, so only predictLevel - 1 remain, indexed from 1.
            for (int i = 1; i < predictLevel; i++) {
                ch = decoder.getChar01();
                // Plus and Minus count the 1s; Zero instead keeps the index of the last 1 seen.
                if (ch == '1' && bm_mode != ABM2Finals.ABM_ZERO) bm_ones++;
                if (ch == '1' && bm_mode == ABM2Finals.ABM_ZERO) bm_ones = i;
            }
            // 190928 - 1
            if (bm_mode == ABM2Finals.ABM_PLUS) { }
            else if (bm_mode == ABM2Finals.ABM_MINUS) {   
                // Minus counts from the other end: with predictLevel 5 and two 1s, bm_ones = 1 + 5
                // - 2 = 4.
                bm_ones = 1 + predictLevel - bm_ones;  
            }
            else if (bm_mode == ABM2Finals.ABM_ZERO) {  
                // Zero turns the last 1's index into a 1-based level. Digits 00100 give index 2
                // and level 3, and a group with no 1 gives level 1.
                bm_ones = bm_ones + 1; 
            }
            // 190928 - end

            getNumber(ri);
            return true;
        }

        internal bool firstLineRemaining(int bm_mode, int ri) { // loop
            // previously first number already been read
            for (int i = 1; i < Nuser; i++) {  // Nuser=3, read remaining two (first number)
                bm_ones = 0;
                for (int j = 0; j < predictLevel; j++) {
                    ch = decoder.getChar01();
                    if (ch == '1' && bm_mode != ABM2Finals.ABM_ZERO) bm_ones++;
                    if (ch == '1' && bm_mode == ABM2Finals.ABM_ZERO) bm_ones = j;
                }
                if (bm_mode == ABM2Finals.ABM_PLUS) { }
                else if (bm_mode == ABM2Finals.ABM_MINUS) {
                    bm_ones = 1 + predictLevel - bm_ones;   
                }
                else if (bm_mode == ABM2Finals.ABM_ZERO) {
                    bm_ones = bm_ones + 1; 
                }
                double temp;
                double ix = (a.bm_arraymax[i] - a.bm_arraymin[i]) / predictLevel;   // wrong for old data
                ix = ((a.bm_arraymax[i] - a.bm_arraymin[i]) + ix) / predictLevel;   // Level changed 2015

                if (ix > 0) {
                    temp = (bm_ones - 1) * ix + a.bm_arraymin[i];
                }
                else {
                    temp = a.bm_arraymin[i];
                }
                
                if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD1) {
                    a.abm2OutputText.Append(temp + ix * 0.5 + "  ");
                    bm_N1[i] = temp + ix * 0.5;   
                }
                else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD2) {
                    a.abm2OutputText.Append((int)(temp + ix * 0.5 + 0.5) + "  ");
                    bm_N1[i] = (int)(temp + ix * 0.5 + 0.5);    
                }
                else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD3) {
                    bm_N1[i] = temp + ix * 0.5;    
                }
                else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD4) {
                    bm_N1[i] = (int)(temp + ix * 0.5 + 0.5);     
                }
            }
            return true;       
        }

        internal void firstLineWeight(int ri) {
            double c_n;
            // The weight is the whitespace-delimited token after the last digit group, and the
            // cast to long drops any fraction, so 2.9 counts as 2. A failed read yields the
            // reader's failedDouble, which is then used as the weight.
            c_n = decoder.readDouble();
            if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD1 || ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD2) {
                a.abm2OutputText.Append("     " + c_n + '\r' + '\n');  
            }

            // 190925 - 2 and 1 to find the N with the max
            bm_D1 = (long)c_n;

            for (int i = 0; i < Nuser; i++) { 
                // The sums use the row just decoded into bm_N1; the division into averages waits
                // until avgmax.
                bm_Navg[i] += bm_N1[i] * bm_D1;
            }
            bm_Davg += bm_D1;  // 190925 - 2
            // The strict comparison keeps the first row among equal top weights. Because bm_Dmax
            // starts at 0, rows with weight 0 or less never set bm_Nmax, which then stays all
            // zeros.
            if (bm_D1 > bm_Dmax) {  // 190925 - 1
                bm_Dmax = bm_D1;
                for (int i = 0; i < Nuser; i++) {
                    bm_Nmax[i] = bm_N1[i];    // number = bm_ones + a.bm_arraymin
                }
            }
        }

        // This is the first ABM run for a variable to a certain node
        public bool start(int bm_mode, int ri, int pos) {
            bool b = true;
            bool c = init();
            if (!c) {
                return false;
            }
            // > 01 :
            c = findTwoDots(ri);
            if (!c) {
                return false;
            }
            // > 001 1 c 2 c 3 c 4 : 17
            initNumbers();
            // false : no found predictions, clear all the nodes 
            b = firtNumberInitial(bm_mode, pos);
            if (!b)
            {
                return false;
            }
            // first number remaining
            b = firstNumberRemaining(bm_mode, ri);
            if (!b) return false;

            // Each pass finishes the current row, meaning its remaining columns and its weight,
            // then reads the first digit of the next row. The loop stops when that digit is E or
            // the text is exhausted.
            while (b) {
                // first line
                firstLineRemaining(bm_mode, ri);
                firstLineWeight(ri);
                // first number of the next lines
                b = line2FirtNumberInitial(bm_mode, pos);
                if (b) {
                    firstNumberRemaining(bm_mode, ri);
                }
            }
            // Averages are taken only after every row has been summed; output then saves the full
            // report.
            avgmax(ri, pos);
            output();
            return true;
        
        }

        // start for neural network
        public double[] startMaxAvg(int bm_mode, int ri, int pos, int max0_avg1) {
            // Same sequence as start, but every failure returns null instead of false.
            bool b = true;
            bool c = init();
            if (!c) { return null;           }
            // > 01 :
            c = findTwoDots(ri);
            if (!c) { return null;            }
            // > 001 1 c 2 c 3 c 4 : 17
            initNumbers();

            b = firtNumberInitial(bm_mode, pos);
            if (!b) return null;
            
            // first number remaining
            b = firstNumberRemaining(bm_mode, ri);
            if (!b) return null;

            while (b) {
                // first line
                firstLineRemaining(bm_mode, ri);
                firstLineWeight(ri);

                // first number of the next lines
                b = line2FirtNumberInitial(bm_mode, pos);
                if (b) { firstNumberRemaining(bm_mode, ri); }
            }
            
            avgmax(ri, pos);   // 210123
            output();
            
            // 0 selects the highest-weight row and any other value selects the weighted averages.
            // The field itself is returned, but initNumbers and avgmax allocate new arrays at each
            // run, so a later run does not change an array already returned.
            if (max0_avg1 == 0) {
                return bm_Nmax;
            }
            else {
                return avgOutput; //21200218
            }
        }

        // Avg and Max calculation
        internal bool avgmax(int ri, int pos) {
            if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD1 || ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD2) {   // RESPONSEID
                a.abm2OutputText.Append("---------------------------------------------------" + '\r' + '\n');  
            }

            //190925 - 2, 190924 - 4
            avgOutput = null;  // 200718 - 2 
            // A new array for every run; for an ri other than the four response ids it stays all
            // zeros.
            avgOutput = new Double[bm_Navg.Length];   // 200718 - 2
            if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD1 || ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD3) {
                a.abm2OutputText.Append("Weighted Average" + '\r' + '\n');   
                for (int i = 0; i < Nuser; i++) {  // Nuser = 3, should be node
                    // bm_Davg is a long promoted to double here, so a zero total weight yields NaN
                    // or infinity rather than an exception. Example: values 2.75 with weight 3 and
                    // 5.0 with weight 1 give (8.25 + 5.0) / 4 = 3.3125.
                    a.abm2OutputText.Append((bm_Navg[i] / bm_Davg) + "  ");
                    avgOutput[i] = (bm_Navg[i] / bm_Davg);    // 200718 - 2
                    if (pos >= 0)
                        bm_arrayNAvg[predictN - 1 + pos, i] = bm_Navg[i] / bm_Davg;
                }
                // The weight column of the row receives the highest single weight, not the total.
                if (pos >= 0)
                    bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
                a.abm2OutputText.Append('\r' + "\n");
                a.abm2OutputText.Append("Highest Probability" + '\r' + '\n');  
                for (int i = 0; i < Nuser; i++) {  // should be node
                    a.abm2OutputText.Append(bm_Nmax[i] + "  ");
                }
                a.abm2OutputText.Append(bm_Dmax + "\r\n");
            }
            else if (ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD2 || ri == ABM2Finals.ABM2_DECODERPRELINEAR_RESPONSEIDD4) {
                a.abm2OutputText.Append("Weighted Average" + '\r' + '\n');   
                for (int i = 0; i < Nuser; i++) {  // Nuser = 3, should be node
                    // Integer responses round the average the same way as single values, so 3.3125
                    // becomes 3.
                    a.abm2OutputText.Append((int)(0.5 + (bm_Navg[i] / bm_Davg)) + "  ");
                    avgOutput[i] = (int)(0.5 + (bm_Navg[i] / bm_Davg));   // 200718 - 2
                    if (pos >= 0)
                        bm_arrayNAvg[predictN - 1 + pos, i] = (int)(0.5 + (bm_Navg[i] / bm_Davg));
                }
                if (pos >= 0)
                    bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
                a.abm2OutputText.Append('\r' + "\n");
                a.abm2OutputText.Append("Highest Probability" + '\r' + '\n');   
                for (int i = 0; i < Nuser; i++) {  // should be node
                    a.abm2OutputText.Append((int)(0.5 + bm_Nmax[i]) + "  ");
                }
                a.abm2OutputText.Append(bm_Dmax + "\r\n");
            }

            // Written for every ri. The error per column is half a level, ix / 2, with ix computed
            // as in getNumber, so 1.1 gives 0.55.
            a.abm2OutputText.Append("Error of each number" + '\r' + '\n');   
            for (int i = 0; i < Nuser; i++) {  // should be node
                double ix = (a.bm_arraymax[i] - a.bm_arraymin[i]) / predictLevel;   // wrong for old data
                ix = ((a.bm_arraymax[i] - a.bm_arraymin[i]) + ix) / predictLevel;   // Level changed 2015
                a.abm2OutputText.Append(ix / 2 + "  ");
            }
            a.abm2OutputText.Append('\r' + "\n");
            return true;
        }

        /// <summary>
        /// Saves the whole report to a.OutputName; a failed save adds a notice and returns false.
        /// </summary>
        internal bool output() {
            if (canPrint) {
                a.setText(a.abm2OutputText.ToString());
            }
            bool b =a.save(a.OutputName, a.abm2OutputText.ToString());
            if (!b) {
                a.appendText("Predictor: save abm2 output file fail!" + '\r' + '\n');
                return false;   
            }
            return true;
        
        }

        /// <summary>
        /// Same behaviour as output: the report is shown only when canPrint is set and is saved to
        /// a.OutputName.
        /// </summary>
        internal bool output_keywords() {
            if (canPrint) {
                a.setText(a.abm2OutputText.ToString());  // show on the system
            }
           
            bool b = a.save(a.OutputName, a.abm2OutputText.ToString());  // save to a file
            if (!b) {
                a.appendText("Predictor: save abm2 output file fail!" + '\r' + '\n');
                return false;
            }
            return true;        
        }

    }
}
