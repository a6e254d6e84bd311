/*
 * Checks that a loaded data file is well formed before use: a comment block, a column count N,
 * then numbers that fill whole rows. testTrainHeader reads the header once the text is
 * initialized. testTrain continues from that position, counting values to the end and reporting
 * the row and column of the first bad one.
 */
using System;
using System.Windows.Forms;


namespace Peldador.PolyApplet63.abm2 {
    class abm2FileTest : abm2FileRead {

        /// <summary>
        /// Row and column derived from the value count and N, used in the error reports.
        /// </summary>
        internal long lRow;
        internal long lColumn;
        long lPosition;
        internal int N;
        bool canPrint;

        long MAXROWS = 1000000L;

        // Constructor 
        public abm2FileTest(System.Windows.Forms.RichTextBox display1, long m): base(display1) {
            MAXROWS = m;           
        }

        // Only test the header
        // This function is called for predict and decision maker 
        public bool testTrainHeader() {
            // init runs only on the first call, so a later call continues from the current
            // position instead of starting again at the header.
            if (!initialized) {
                bool b = init();
                if (!b) return false;
            }

            bool c = readComments();
            if (!c) {
                return false;
            }

            N = readN();
            if ( N == -1) {
                return false;
            }
            if (canPrint) { appendText("N = " + N + "\n"); }
            return true;
        }

        // This function is called for predict and decision maker 
        public bool testTrain() {

            bool b = testTrainHeader();
            if (!b) {
                appendText("Head Testing File\n");
                return false;
            }
            lPosition = 0;
            // The first value is read before the loop so that each pass checks the value already
            // in d; d1 keeps the last good value for the error report.
            double d = readDouble();
            double d1 = 0;
            // At the end, the last token is followed by the CR LF added on load, so after it is
            // read textPoint sits on the LF and eof is still false. That value is counted; the
            // next readDouble consumes the LF and fails, and eof then ends the loop without
            // counting the failed read.
            while (!eof()) {
                d1 = d;
                // A value within 0.001 of failedDouble is treated as a failed read, so data really
                // equal to it is rejected too. With N 3 and the bad value at position 7, the
                // report gives row 2, column 1.
                if (Math.Abs(d - failedDouble) < 0.001) {
                    lRow = lPosition / N;
                    lColumn = lPosition % N;
                    appendText("current" + d + "\t" + failedDouble + "\n");
                    appendText("Data file error: Read! row = " + lRow + " column = " + lColumn + "\n");
                    return false;
                }

                lPosition++;
                
                d = readDouble();
            }
            lRow = lPosition / N;
            lColumn = lPosition % N;


            // Values must fill whole rows: 7 values with N 3 give 2 rows and 1 left over and fail,
            // while 6 values give 2 rows and pass.
            if (lColumn != 0) {
                appendText("Data file error: last row is not complete!\n");
                appendText("# values = " + lPosition + ".\n");
                appendText("# rows = " + lRow + ".\n");
                appendText("# columns = " + N + ".\n");
                appendText("# last columns = " + lColumn + ".\n");
                appendText("# last value = " + d1 + ".\n");
                return false;
            }

            // A file with a header but no values gives lRow 0 and fails here.
            if (lRow <= 0) {
                appendText("Data file error: not enough data!\n");
                return false;
            }
            return true;
        }
    }
}
