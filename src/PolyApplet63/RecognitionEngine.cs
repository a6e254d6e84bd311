/*
 * Scores vectors of cell characters against stored patterns and reports the best classification on
 * gd.Outstream. The patterns come from two shared cursors. gd.bm_order yields each pattern's cell
 * count until NeuralNetParameters.EOL. gd.bm_index yields that pattern's cells, as index/value
 * pairs in most methods and as bare indices in VectorTest1EFast31. ReadOneVector or RetrievalRead
 * fill the vector from gd.InstreamR and set start and length to the run of 'x' cells, which the
 * VectorGenerate methods and the search methods then fill in. Each test method resets both
 * cursors, walks every pattern and weighs the ones the vector satisfies through WeightRule; it
 * then sums those weights or credits them to a candidate cell or to a row loaded by UserDistData
 * or PolyUserDistData. The candidate searches leave the winner in the window, return its score and
 * set count to the number of tied winners, which VectorPrintB reports.
 */
using Peldador.TransApplet80.NeuralNetInterface80;
namespace Peldador.PolyApplet63
{
    internal class RecognitionEngine
    {
        /// <summary>
        /// Shared parameter object supplied by the caller. Every file name, stream, pattern cursor,
        /// grid size and tuning value used here is read from it, and the two loaders write the row
        /// width and row count back into its n1 and m1.
        /// </summary>
        private NeuralNetParameters gd;
        /// <summary>
        /// Weight rule consulted for each satisfied pattern. Its weight method takes a hit count,
        /// the pattern size, gd.sensitivity and gd.N (or a rectangle area), and its result is
        /// either added up or passed to PolyContribution as the base weight.
        /// </summary>
        private WeightRule wt;
        /// <summary>
        /// start and length describe the window of unknown cells, possibility[start] through
        /// possibility[start + length - 1]. ReadOneVector and RetrievalRead set them, leaving start
        /// -1 and length 0 when the vector has no 'x', and the VectorGenerate methods fill that
        /// range. The search methods take start and length as parameters, which hide these fields
        /// inside them. count is written by the selection loops with the number of candidates
        /// sharing the best total.
        /// </summary>
        public int start, length, count;
        /// <summary>
        /// Row width (gd.n1) and row count (gd.m1) of the last user distribution loaded. Rows are
        /// stored back to back, so row r, column c sits at r * NumVar + c. matchtwovector and the
        /// user-output methods read these fields, so one of the two loaders must run before them.
        /// </summary>
        private int NumVar, Numlines;
        /// <summary>
        /// Keeps the shared parameter object and creates the WeightRule once. No file or stream is
        /// opened here, so OpenRecognitionFile and OpenOutputFile must succeed before any method
        /// that reads gd.InstreamR or writes gd.Outstream.
        /// </summary>
        public RecognitionEngine(NeuralNetParameters gd)
        {
            this.gd = gd;
            wt = new WeightRule();
        }
        /// <summary>
        /// Sends a message to the shared text sink gd.appendText. appendText at the end of the
        /// class does the same, and both names are used.
        /// </summary>
        private void error(string errorMsg)
        {
            gd.appendText(errorMsg);
        }
        /// <summary>
        /// Loads the user distribution file into UserDistPtr, turning every digit into '0' or '1'.
        /// The file holds a comment between two '*' characters, then the row width, then the row
        /// count, then width times count digits. It returns 0 on success, 1 if the file cannot be
        /// opened, 2 or 3 for a missing comment mark and 4 for a missing count. It returns 5 for a
        /// width outside 1 to 1000000 or a row count below 1, and 6 when the data ends early.
        /// UserDistPtr must already hold at least width times count elements.
        /// </summary>
        public int UserDistData(char[] UserDistPtr)
        {
            int i;
            int ch1;
            System.IO.Stream ins;
            /* input stream */
            try
            {
                // A missing file or folder raises FileNotFoundException or
                // DirectoryNotFoundException, both IOExceptions, and becomes return code 1. Other
                // exceptions, such as UnauthorizedAccessException, are not caught here.
                ins = System.IO.File.OpenRead(gd.UserDistfilename);
            }
            catch (System.IO.IOException)
            {
                error("Recognition Class: Cannot Open User Distribution File\n");
                return (1);
            }
            try
            {
                // An empty file stops at once with code 2, before the search for the opening '*'.
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return (2);
                }
                // Everything before the first '*' is skipped, so any text may precede the comment.
                while ((ch1 != '*') && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                }
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return (2);
                }
                // The search for the closing '*' starts one byte after the opening one. "**" is
                // therefore accepted as an empty comment, while a lone '*' at the end of the file
                // gives code 3.
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return (3);
                }
                while ((ch1 != '*') && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                }
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return (3);
                }
                // buf collects the decimal digits of the row width. Both counts are scanned the
                // same way: skip non-digits, then gather the longest run of digits.
                string buf = "";
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons \n");
                    return (4);
                }
                // Any non-digit bytes, including signs and spaces, are skipped, so "-5" reads as
                // 5. Reaching the end of the file before a digit gives code 4.
                while (!System.Char.IsDigit((char)ch1) && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                    if (ch1 == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons\n");
                        return (4);
                    }
                }
                // (char)-1 is U+FFFF, which is not a digit, so the end of the file also ends the
                // digit run. ch1 is left on the first byte after the number.
                while (System.Char.IsDigit((char)ch1))
                {
                    buf = buf + (char)ch1;
                    ch1 = ins.ReadByte();
                }
                // A digit run too large for Int32 makes Int32.Parse throw OverflowException. That
                // is not an IOException, so it leaves this method uncaught.
                gd.n1 = System.Int32.Parse(buf);
                // Example: a width of 0 or 2000000 gives code 5, and the message names the value
                // read.
                if (gd.n1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput neurons, " + gd.n1 + ", is out of range\n");
                    return (5);
                }
                buf = "";
                // ch1 already holds the non-digit that ended the width, so this read moves past
                // it. The count may begin right after a single separator, as in "12 3", which
                // reads width 12 and count 3.
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns \n");
                    return (4);
                }
                while (!System.Char.IsDigit((char)ch1) && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                    if (ch1 == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns\n");
                        return (4);
                    }
                }
                while (System.Char.IsDigit((char)ch1))
                {
                    buf = buf + (char)ch1;
                    ch1 = ins.ReadByte();
                }
                gd.m1 = System.Int32.Parse(buf);
                // A row count below 1 is rejected with code 5.
                if (gd.m1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput patterns, " + gd.m1 + ", is out of range\n");
                    return (5);
                }
                // From here on, matchtwovector and the user-output methods see this file's shape.
                NumVar = gd.n1;
                Numlines = gd.m1;
                int TotalVar;
                // Number of data digits to read; width 4 with 3 rows needs 12.
                TotalVar = NumVar * Numlines;
                // The byte that ended the row count was the end of the file, so no data follows:
                // code 6.
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n No Data\n");
                    return (6);
                }
                // i advances only when a digit is stored, so spaces, line breaks and other
                // separators between digits are ignored. The loop ends after exactly TotalVar
                // digits, and any bytes after them are not read.
                for (i = 0; i < TotalVar; )
                {
                    ch1 = ins.ReadByte();
                    if (ch1 >= '0' && ch1 <= '9')
                    {
                        // '0' stays '0' and '1' to '9' all become '1', so a row "0302" is stored
                        // as "0101".
                        if (ch1 == '0')
                        {
                            UserDistPtr[i] = '0';
                        }
                        else
                        {
                            UserDistPtr[i] = '1';
                        }
                        i++;
                    }
                    if (ch1 == -1)
                    {
                        error("Recognition Class: Unexpected End for User Distribution File\n");
                        return (6);
                    }
                }
                ins.Close();
            }
            /* close stream */
            catch (System.IO.IOException e)
            {
                // An I/O error while reading is logged and the method still returns 0, with
                // UserDistPtr filled only up to the point of failure.
                error("I/O Exception: User Distribution File" + e + "\n");
            }
            return 0;
        }
        /// <summary>
        /// Same file format, checks and return codes as UserDistData. Each data digit, however, is
        /// stored as the character read, so rows keep values 0 to 9 for the digit comparisons in
        /// PolyVectorTestUserEFast.
        /// </summary>
        public int PolyUserDistData(char[] UserDistPtr)
        {
            int i;
            int ch1;
            System.IO.Stream ins;
            /* input stream */
            try
            {
                ins = System.IO.File.OpenRead(gd.UserDistfilename);
            }
            catch (System.IO.IOException)
            {
                error("Recognition Class: Cannot Open User Distribution File\n");
                return (1);
            }
            try
            {
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return (2);
                }
                while ((ch1 != '*') && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                }
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return (2);
                }
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return (3);
                }
                while ((ch1 != '*') && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                }
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return (3);
                }
                string buf = "";
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons \n");
                    return (4);
                }
                while (!System.Char.IsDigit((char)ch1) && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                    if (ch1 == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons\n");
                        return (4);
                    }
                }
                while (System.Char.IsDigit((char)ch1))
                {
                    buf = buf + (char)ch1;
                    ch1 = ins.ReadByte();
                }
                gd.n1 = System.Int32.Parse(buf);
                if (gd.n1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput neurons, " + gd.n1 + ", is out of range\n");
                    return (5);
                }
                buf = "";
                ch1 = ins.ReadByte();
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns \n");
                    return (4);
                }
                while (!System.Char.IsDigit((char)ch1) && (ch1 != -1))
                {
                    ch1 = ins.ReadByte();
                    if (ch1 == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns\n");
                        return (4);
                    }
                }
                while (System.Char.IsDigit((char)ch1))
                {
                    buf = buf + (char)ch1;
                    ch1 = ins.ReadByte();
                }
                gd.m1 = System.Int32.Parse(buf);
                if (gd.m1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput patterns, " + gd.m1 + ", is out of range\n");
                    return (5);
                }
                NumVar = gd.n1;
                Numlines = gd.m1;
                int TotalVar;
                TotalVar = NumVar * Numlines;
                if (ch1 == -1)
                {
                    error("Test User Data: User Distribution File\n No Data\n");
                    return (6);
                }
                for (i = 0; i < TotalVar; )
                {
                    ch1 = ins.ReadByte();
                    if (ch1 >= '0' && ch1 <= '9')
                    {
                        // The digit is stored unchanged, so "0302" stays "0302".
                        UserDistPtr[i] = (char)ch1;
                        i++;
                    }
                    if (ch1 == -1)
                    {
                        error("Recognition Class: Unexpected End for User Distribution File\n");
                        return (6);
                    }
                }
                ins.Close();
            }
            /* close stream */
            catch (System.IO.IOException e)
            {
                error("I/O Exception: User Distribution File" + e + "\n");
            }
            return 0;
        }
        /// <summary>
        /// Scores how closely two digit strings agree and scales BWeight by that agreement. First
        /// it compares the sums of A and B. If they differ by at least NElement, the smaller side
        /// is raised by the average difference, capped at '9', which changes the caller's arrays.
        /// It then measures the spread between the largest and smallest per-element difference and
        /// the mean absolute difference. NElement must be at least 1, because the method divides by
        /// it and reads element 0.
        /// </summary>
        private long PolyContribution(char[] A, char[] B, int NElement, long BWeight)
        {
            int i, sumA, sumB, sumError, averageError, maxError, minError;
            int ErrorSum;
            long DenominatorSum;
            maxError = 0;
            minError = 0;
            sumA = 0;
            // The sums are of character codes, but both arrays have NElement entries, so the '0'
            // offsets cancel in sumA - sumB.
            for (i = 0; i < NElement; i++)
            {
                sumA = sumA + A[i];
            }
            sumB = 0;
            for (i = 0; i < NElement; i++)
            {
                sumB = sumB + B[i];
            }
            sumError = System.Math.Abs(sumA - sumB);
            // Integer division: a total difference smaller than NElement gives averageError 0 and
            // no shift. With NElement 4, a difference of 7 gives 1.
            averageError = sumError / NElement;
            // Only the side with the smaller sum is raised, each element by averageError and
            // clipped at '9', which lines up two strings that differ by a constant offset.
            // Example: A "35" and B "13" have sums differing by 4, giving an average of 2, so B
            // becomes "35".
            if (averageError > 0)
            {
                if (sumA > sumB)
                {
                    for (i = 0; i < NElement; i++)
                    {
                        B[i] = (char)(B[i] + averageError);
                        if (B[i] > '9')
                        {
                            B[i] = '9';
                        }
                    }
                }
                else
                {
                    for (i = 0; i < NElement; i++)
                    {
                        A[i] = (char)(A[i] + averageError);
                        if (A[i] > '9')
                        {
                            A[i] = '9';
                        }
                    }
                }
            }
            ErrorSum = 0;
            // max and min start from element 0, but the absolute-error total below starts at
            // element 1, so element 0 affects only the spread.
            maxError = minError = A[0] - B[0];
            for (i = 1; i < NElement; i++)
            {
                if (maxError < A[i] - B[i])
                {
                    maxError = A[i] - B[i];
                }
                if (minError > A[i] - B[i])
                {
                    minError = A[i] - B[i];
                }
                ErrorSum = ErrorSum + (System.Math.Abs(A[i] - B[i]));
            }
            // Spread between the largest and smallest signed difference. A constant offset left
            // after the shift gives a spread of 0.
            DenominatorSum = System.Math.Abs(maxError - minError);
            // Integer mean, so a total error below NElement rounds to 0.
            ErrorSum = ErrorSum / NElement;
            // All three terms are zero only when the sums matched exactly and every element
            // agrees, and then the weight is multiplied by ten.
            if ((DenominatorSum + ErrorSum + averageError) == 0)
            {
                // 210000000 * 10 = 2100000000, so the ten-fold result never exceeds the ceiling
                // the callers apply to their totals.
                if (BWeight <= 210000000)
                {
                    return BWeight * 10;
                }
                else
                {
                    return (2100000000);
                }
            }
            else
            {
                // Otherwise the weight is divided by one plus the disagreement. Continuing A "35"
                // and B "13": after the shift both read "35", with spread 0, error 0 and
                // averageError 2. With BWeight 300 the result is 10 + 900 / 3 = 310. The added 10
                // makes the result at least 10 whenever BWeight is not negative.
                return 10 + BWeight * 3 / (1 + DenominatorSum + ErrorSum + averageError);
            }
        }
        /// <summary>
        /// Finds the first user row equal to lookfor[start .. start + NumVar) and returns its
        /// index, or -1 if none matches. It reads NumVar and Numlines as set by the last loader
        /// call.
        /// </summary>
        public int matchtwovector(int start, int length, char[] lookfor, char[] UserPt)
        {
            int i;
            bool UserLoop, Comparison;
            int ResultIndex = -1;
            // A window whose width differs from the row width can never match, so it returns -1
            // without comparing.
            if (length != NumVar)
            {
                return -1;
            }
            UserLoop = true;
            // UserLoop turns false on the first match, so later equal rows are never reported. The
            // for loop still increments i once after that match.
            for (i = 0; (i < Numlines) && (UserLoop != false); i++)
            {
                Comparison = true;
                for (int j = 0; j < NumVar && Comparison != false; j++)
                {
                    // This is character equality, so '1' does not match '2'. Binarized rows from
                    // UserDistData compare against a window of '0' and '1'.
                    if (lookfor[start + j] == UserPt[i * NumVar + j])
                    {
                    }
                    else
                    {
                        Comparison = false;
                    }
                }
                if (Comparison)
                {
                    UserLoop = false;
                    ResultIndex = i;
                }
            }
            // Example with Numlines 3: a match on row 2 leaves i at 3 and ResultIndex at 2, which
            // this test keeps. With no match, ResultIndex is already -1, and a match on row 0 or 1
            // leaves i below 3. The returned value is therefore always the first matching row or
            // -1.
            if (i == Numlines && ResultIndex != Numlines - 1)
            {
                ResultIndex = -1;
            }
            return ResultIndex;
        }
        /// <summary>
        /// Searches for the user-defined output row that best completes the window. It loads the
        /// binarized rows, then, for each pattern, marks the window cells the pattern names with
        /// '1' and checks that all its other cells are already set. It weighs each passing pattern
        /// and credits the weight to the row equal to the filled window. With BorE 1 it lists every
        /// credited row. It then copies the best row into the window, sets count to the number of
        /// tied rows and returns that row's total, or 0.
        /// </summary>
        public long VectorTestUserEFast(int start, int length, int ones, char[] possibility, int BorE)
        {
            int i, j, k;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            // Totals indexed by row number, so Numlines must not exceed 65000.
            long[] resultsB = new long[65000];
            for (i1 = 0; i1 < 65000; i1++)
            {
                resultsB[i1] = 0;
            }
            // Only the first window cell is cleared here. The rest of the window keeps what the
            // caller left until the reset after the first pattern.
            possibility[start] = '0';
            // The buffer is sized from gd.n1 and gd.m1 before UserDistData reads the file's own
            // values into them. Those fields must therefore already be at least as large as the
            // file's width and row count.
            char[] UserDistPtr = new char[gd.n1 * gd.m1];
            try
            {
                // A load failure writes an error line to gd.Outstream and returns 0, with the
                // window untouched apart from its first cell.
                if (UserDistData(UserDistPtr) != 0)
                {
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)':');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    return 0;
                }
                // A window whose width differs from the user rows would never match. This writes
                // an error line and returns 0 before any scoring.
                if (NumVar != length)
                {
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)':');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'m');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'h');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'g');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'v');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    sum = 0;
                    return 0;
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // Both cursors restart, so every pattern is visited once in stored order and bm_index
            // stays aligned with bm_order. Other methods move the same cursors.
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            // Each pass handles one pattern: its size j from bm_order, then exactly 2 * j items
            // from bm_index, whichever branch runs.
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                // A pattern with more than ones - 1 + length cells cannot be satisfied, so its 2 *
                // j items are skipped unread. Example: with ones 10 and length 3, j 13 is tried
                // and j 14 is skipped.
                if ((ones - 1 + length) < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    // k counts the pairs read, including the one that failed, so j - k is the
                    // number still to skip.
                    for (; k < j && Comparison == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        // Cells inside the window are always accepted and marked, so each pattern
                        // proposes its own window contents.
                        if (i >= start && i < start + length)
                        {
                            possibility[i] = '1';
                        }
                        else if (possibility[i] >= '1')
                        {
                            // Outside the window, a cell counts as set when it holds '1' or any
                            // character above it.
                            Comparison = 1;
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        // The second item of each pair is a value that this binary method does not
                        // use.
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    }
                    // Skips the unread pairs of a failed pattern so the next pattern starts at its
                    // own first pair. When all pairs were read, this is AdvanceN(0).
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                if (Comparison == 1)
                {
                    // Hits starts from ones - 1 and adds each window cell's digit value. With
                    // window cells at '0' or '1', that adds the number of cells this pattern set;
                    // for example, ones 10 with two window cells set gives Hits 11.
                    int Hits = ones - 1;
                    for (int sumi = start; sumi < start + length; sumi++)
                    {
                        Hits += possibility[sumi] - '0';
                    }
                    // sum holds only this pattern's weight, not a running total.
                    sum = wt.weight(Hits, j, sensitivity, gd.N);
                    // Credits the weight to the first user row identical to the window as this
                    // pattern filled it. A fill that matches no row is dropped.
                    i = matchtwovector(start, length, possibility, UserDistPtr);
                    if (i >= 0)
                    {
                        resultsB[i] = resultsB[i] + sum;
                    }
                }
                // Clearing the window after every pattern, matched or not, keeps one pattern's
                // marks from leaking into the next.
                for (i = start; i < start + length; i++)
                {
                    possibility[i] = '0';
                }
            }
            try
            {
                // BorE 1 writes a block to gd.Outstream with one line per row that received a
                // positive total: the row's characters, a tab and the total.
                if (BorE == 1)
                {
                    gd.Outstream.WriteByte((byte)'U');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'D');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'f');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'O');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'p');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'N');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'l');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'p');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)':');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    for (i = 0; i < Numlines; i++)
                    {
                        if (resultsB[i] > 0)
                        {
                            for (k = 0; k < NumVar; k++)
                            {
                                gd.Outstream.WriteByte((byte)UserDistPtr[i * NumVar + k]);
                            }
                            gd.Outstream.WriteByte((byte)'\t');
                            // The total is written as its decimal digits, one byte per character.
                            string sresult = "" + resultsB[i];

                            for (j = 0; j < sresult.Length; j++)
                            {
                                gd.Outstream.WriteByte((byte)sresult.ToCharArray()[j]);
                            }
                            gd.Outstream.WriteByte((byte)'\r');
                            gd.Outstream.WriteByte((byte)'\n');
                        }
                    }
                    gd.Outstream.WriteByte((byte)'E');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'O');
                    gd.Outstream.WriteByte((byte)'f');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'T');
                    gd.Outstream.WriteByte((byte)'h');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'D');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // Picks the first row with the largest positive total. count restarts at 1 on each new
            // maximum and grows for each later row with an equal positive total. Example: totals
            // 0, 5, 7, 7 give best row 2, total 7 and count 2. All-zero totals give MaxIndex -1
            // and count 0.
            count = 0;
            long sum1 = 0;
            int MaxIndex = -1;
            for (i = 0; i < Numlines; i++)
            {
                if (sum1 < resultsB[i])
                {
                    count = 1;
                    MaxIndex = i;
                    sum1 = resultsB[i];
                }
                else if (sum1 == resultsB[i] && sum1 > 0)
                {
                    count++;
                }
            }
            // The winning row is copied into the window, so the caller's vector leaves holding
            // that row. Without a winner, 0 is returned and the window stays as the last
            // per-pattern reset left it.
            if (MaxIndex >= 0 && MaxIndex < Numlines)
            {
                sum = sum1;
                for (j = 0; j < NumVar; j++)
                {
                    possibility[start + j] = UserDistPtr[MaxIndex * NumVar + j];
                }
            }
            else
            {
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Sums digit-weighted scores for a fully known vector. For every pattern whose cells are
        /// all set, it pairs the pattern's stored digit for each cell (Pos) with the vector's digit
        /// there (LkPos). It then adds PolyContribution of the pattern weight, so closer digit
        /// agreement earns more. The total is held at 2100000000.
        /// </summary>
        public long PolyVectorTest(int ones, char[] possibility)
        {
            long sum = 0;
            int k, j, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            // Scratch buffers for one pattern at a time, so pattern sizes must not exceed 65000.
            char[] Pos = new char[65000];
            char[] LkPos = new char[65000];
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                // Only the first j entries are cleared, which is all PolyContribution reads for
                // this pattern.
                for (i = 0; i < j; i++)
                {
                    Pos[i] = LkPos[i] = '0';
                }
                i = 0;
                k = 0;
                // The vector needs at least j set cells; otherwise the pattern's 2 * j items are
                // skipped.
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    while (k < j && Comparison == 1)
                    {
                        // Each pair is read as a cell index, then a value. This Advance moves onto
                        // the value, and the one below moves onto the next pair.
                        int num = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (possibility[num] >= '1')
                        {
                            // The stored value becomes a digit character, so value 3 is written as
                            // '3' and compares directly with the vector's digit.
                            Pos[i] = (char)(gd.bm_index.CurrentItem() + '0');
                            // The vector's own character at that cell: '1' to '9' or any higher
                            // character.
                            LkPos[i] = possibility[num];
                            Comparison = 1;
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        k++;
                        i++;
                    }
                    // Skips the rest of a failed pattern so bm_index stays aligned with bm_order.
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                long sumTmp = 0;
                if (sum > 2100000000)
                {
                    sum = 1500000000;
                }
                if (Comparison == 1)
                {
                    // A pattern whose weight is zero or negative adds nothing and skips
                    // PolyContribution.
                    if ((sumTmp = wt.weight(ones, j, sensitivity, gd.N)) > 0)
                    {
                        sum = sum + PolyContribution(Pos, LkPos, j, sumTmp);
                    }
                    // Clamps the running total at 2100000000.
                    if (sum > 2100000000)
                    {
                        sum = 2100000000;
                    }
                }
            }
            return sum;
        }
        /// <summary>
        /// Like PolyVectorTest, but tolerates missing cells. Up to gd.blurring percent of ones
        /// unset cells are allowed per pattern, and each miss lowers the size passed to the weight
        /// rule by two. gd.type chooses how pattern scores combine, and a nonzero gd.segmentSize
        /// switches to weighing hits inside a rectangle near the pattern's first hit. After the
        /// loop, the fewest misses, the smallest scaled miss count and the lowest sensitivity seen
        /// are added to the advisor totals in gd.
        /// </summary>
        public long PolyVectorTestError(int ones, char[] possibility)
        {
            long sum = 0;
            int k, j, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            // Sentinels meaning nothing was recorded: minErrors and minWeight stay 10000 and
            // minSensitivity stays 100 unless a pattern lowers them. The advisor updates at the
            // end test against these values.
            int minErrors = 10000;
            int minWeight = 10000;
            int minSensitivity = 100;
            char[] Pos = new char[65000];
            char[] LkPos = new char[65000];
            int TotalErrorAmount, ErrorAmountSofar;
            // Miss allowance per pattern, in whole cells. Example: ones 40 with blurring 10 allows
            // 4 misses, while blurring 2 allows none, because 80 / 100 is 0.
            TotalErrorAmount = (ones * gd.blurring) / 100; //percentage
            ErrorAmountSofar = 0;
            // Smallest cell index among the pattern's hits, reset per pattern and used as the
            // corner of the segment rectangle.
            int FirstHit_Minimum = 65000;
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (i = 0; i < j; i++)
                {
                    Pos[i] = LkPos[i] = '0';
                }
                i = 0;
                k = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    k = 0;
                    ErrorAmountSofar = 0;
                    // The miss count and first hit are kept per pattern.
                    FirstHit_Minimum = 65000;
                    while (k < j && Comparison == 1)
                    {
                        int num = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        // A hit records the stored digit and the vector's digit for
                        // PolyContribution.
                        if (possibility[num] >= '1')
                        {
                            Pos[i] = (char)(gd.bm_index.CurrentItem() + '0');
                            LkPos[i] = possibility[num];
                            Comparison = 1;
                            if (FirstHit_Minimum > num)
                            {
                                FirstHit_Minimum = num;
                            }
                        }
                        else
                        {
                            // A miss uses up one unit of the allowance, and the next miss after it
                            // is spent fails the pattern. Pos and LkPos keep '0' at missed
                            // positions because i still advances.
                            if (ErrorAmountSofar < TotalErrorAmount)
                            {
                                ErrorAmountSofar++;
                            }
                            else
                            {
                                Comparison = 0;
                            }
                        }
                        gd.bm_index.Advance();
                        k++;
                        i++;
                    }
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                long tmpSum = 0;
                long Wee = 0;
                long sumTmp = 0;
                if (sum > 2100000000)
                {
                    sum = 1500000000;
                }
                if (Comparison == 1)
                {
                    // Fewest misses among patterns that passed, whatever their weight.
                    if (minErrors > ErrorAmountSofar)
                    {
                        minErrors = ErrorAmountSofar;
                    }
                    // Each miss costs two cells of effective size. j 20 with 3 misses gives 14,
                    // while 11 misses would give -2, which is raised to 0 below.
                    int ones1 = j - ErrorAmountSofar * 2;
                    // Miss limit derived from the grid. Example: weightCut 50 on a 32 by 32 grid
                    // gives 50 * 1024 / 800 = 64, so with weightCut below 100, more than 64 misses
                    // set the effective size to zero.
                    int cutUpperLimit = gd.weightCut * gd.neuralH * gd.neuralW / 800;
                    if (gd.weightCut < 100 && ErrorAmountSofar > cutUpperLimit)
                    {
                        ones1 = 0;
                    }
                    if (ones1 < 0)
                    {
                        ones1 = 0;
                    }
                    // segmentSize 0 weighs the pattern against the whole vector using ones and
                    // gd.N; any other value weighs it against a rectangle.
                    if (gd.segmentSize == 0)
                    {
                        // tmpSum uses the reduced size, while Wee uses the full pattern size and
                        // matters only for type 5.
                        tmpSum = wt.weight(ones, ones1, sensitivity, gd.N);
                        Wee = wt.weight(ones, j, sensitivity, gd.N);
                        if (tmpSum > 0)
                        {
                            // Sensitivity reported by the weight rule for this pattern, kept as
                            // the minimum over patterns with positive weight.
                            int SensitivityTmp = wt.getSensitivity(ones, ones1, sensitivity, gd.N);
                            if (minSensitivity > SensitivityTmp)
                            {
                                minSensitivity = SensitivityTmp;
                            }
                        }
                    }
                    else
                    {
                        // The grid is row-major and neuralW cells wide, so index 23 on width 10 is
                        // column 3, row 2.
                        int x = FirstHit_Minimum % gd.neuralW;
                        int y = FirstHit_Minimum / gd.neuralW;
                        // The rectangle starts at the first hit's row and at its column shifted
                        // left by smallTranSegmentXstart, and it spans the segment's width and
                        // height. Example: column 3 shifted by 1 gives x 2; with segment width 3
                        // and height 2, x1 is 5 and y1 is 4.
                        x = x - gd.smallTranSegmentXstart;
                        int x1 = x + (gd.smallTranSegmentx1 - gd.smallTranSegmentx0);
                        int y1 = y + (gd.smallTranSegmenty1 - gd.smallTranSegmenty0);
                        // Both far edges are clamped to neuralW - 1.
                        if (x1 > gd.neuralW - 1)
                        {
                            x1 = gd.neuralW - 1;
                        }
                        if (y1 > gd.neuralW - 1)
                        {
                            y1 = gd.neuralW - 1;
                        }
                        // Rectangle area; in the example, (5 - 2 + 1) * (4 - 2 + 1) = 12.
                        int wat = (x1 - x + 1) * (y1 - y + 1);
                        int hit = 0;
                        // Counts set cells inside the rectangle, scanning every index up to its
                        // bottom-right corner (45 in the example) and testing each by column and
                        // row.
                        for (int i1 = 0; i1 <= gd.neuralW * y1 + x1; i1++)
                        {
                            if (possibility[i1] >= '1')
                            {
                                int x2 = i1 % gd.neuralW;
                                int y2 = i1 / gd.neuralW;
                                if (x2 >= x && x2 <= x1 && y2 >= y && y2 <= y1)
                                {
                                    hit++;
                                }
                            }
                        }
                        // Weighs the rectangle hits against three times its area (36 in the
                        // example) and doubles the result.
                        tmpSum = 2 * wt.weight(hit, ones1, sensitivity, wat * 3);
                        Wee = 2 * wt.weight(hit, j, sensitivity, wat * 3);
                        if (tmpSum > 0)
                        {
                            int SensitivityTmp = wt.getSensitivity(hit, ones1, sensitivity, wat * 3);
                            if (minSensitivity > SensitivityTmp)
                            {
                                minSensitivity = SensitivityTmp;
                            }
                        }
                    }
                    // gd.type selects how scores combine: 0 adds tmpSum, 1 keeps the largest
                    // tmpSum and 2 keeps the largest tmpSum * 3. Type 3 adds PolyContribution, and
                    // 4 keeps the largest PolyContribution. Types 0 to 4 need a positive tmpSum;
                    // type 5 is handled below.
                    int comp = gd.type;
                    if (tmpSum > 0)
                    {
                        if (comp == 0)
                        {
                            sum = sum + tmpSum;
                        }
                        else if (comp == 1)
                        {
                            if (tmpSum > sum)
                            {
                                sum = tmpSum;
                            }
                        }
                        if (comp == 2)
                        {
                            if (tmpSum * 3 > sum)
                            {
                                sum = tmpSum * 3;
                            }
                        }
                        else if (comp == 3)
                        {
                            sum = sum + PolyContribution(Pos, LkPos, j, tmpSum);
                        }
                        else if (comp == 4)
                        {
                            sumTmp = PolyContribution(Pos, LkPos, j, tmpSum);
                            if (sumTmp > sum)
                            {
                                sum = sumTmp;
                            }
                        }
                    }
                    // Type 5 is gated on the full-size weight Wee but passes the reduced tmpSum to
                    // PolyContribution, keeping the largest result times three.
                    if (Wee > 0 && comp == 5)
                    {
                        sumTmp = PolyContribution(Pos, LkPos, j, tmpSum);
                        if (sumTmp * 3 > sum)
                        {
                            sum = sumTmp * 3;
                        }
                    }
                    // Clamps the running total at 2100000000.
                    if (sum > 2100000000)
                    {
                        sum = 2100000000;
                    }
                }
                // Smallest miss count among patterns with a positive reduced weight; tmpSum is set
                // only for patterns that passed.
                if (tmpSum > 0)
                {
                    if (ErrorAmountSofar < minWeight)
                    {
                        minWeight = ErrorAmountSofar;
                    }
                }
            }
            int tmpx = -1;
            // Records the fewest misses as a percentage of ones; 2 misses with ones 40 adds 5.
            // With ones 0 the test fails, so no division by zero occurs.
            if (minErrors < ones)
            {
                tmpx = (int)((minErrors * 100L) / ones);
                gd.advisorBlurringCount++;
                gd.advisorBlurringSum = gd.advisorBlurringSum + tmpx;
            }
            if (minWeight < 10000)
            {
                // Scales minWeight to units of neuralH * neuralW / 800 cells; a 40 by 40 grid
                // gives 2, turning 6 misses into 3. Grids under 800 cells make this 0, and the
                // division throws.
                int picUnits = gd.neuralH * gd.neuralW / (100 * 8);
                minWeight = minWeight / picUnits;
                gd.advisorIntWeightCount++;
                gd.advisorIntWeightSum = gd.advisorIntWeightSum + minWeight;
            }
            // Adds the lowest sensitivity reported, only if some pattern had a positive reduced
            // weight.
            if (minSensitivity < 100)
            {
                gd.advisorSensitivityCount++;
                gd.advisorSensitivitySum = gd.advisorSensitivitySum + minSensitivity;
            }
            return sum;
        }
        /// <summary>
        /// Tolerant matching like PolyVectorTestError, but without the segment rectangle, the
        /// weight cut or the advisor statistics. A pattern passed with no misses has its reduced
        /// weight doubled. Types 2 and 5 use the full-size weight Wee directly.
        /// </summary>
        public long PolyVectorTestErrorOld(int ones, char[] possibility)
        {
            long sum = 0;
            int k, j, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            char[] Pos = new char[65000];
            char[] LkPos = new char[65000];
            int TotalErrorAmount, ErrorAmountSofar;
            // Same per-pattern miss allowance: ones * blurring / 100 cells.
            TotalErrorAmount = (ones * gd.blurring) / 100; //percentage
            ErrorAmountSofar = 0;
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (i = 0; i < j; i++)
                {
                    Pos[i] = LkPos[i] = '0';
                }
                i = 0;
                k = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    k = 0;
                    ErrorAmountSofar = 0;
                    while (k < j && Comparison == 1)
                    {
                        int num = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (possibility[num] >= '1')
                        {
                            Pos[i] = (char)(gd.bm_index.CurrentItem() + '0');
                            LkPos[i] = possibility[num];
                            Comparison = 1;
                        }
                        else
                        {
                            if (ErrorAmountSofar < TotalErrorAmount)
                            {
                                ErrorAmountSofar++;
                            }
                            else
                            {
                                Comparison = 0;
                            }
                        }
                        gd.bm_index.Advance();
                        k++;
                        i++;
                    }
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                long tmpSum = 0;
                long Wee = 0;
                long sumTmp = 0;
                if (sum > 2100000000)
                {
                    sum = 1500000000;
                }
                if (Comparison == 1)
                {
                    // Two cells off the effective size per miss, floored at 0.
                    int ones1 = j - ErrorAmountSofar * 2;
                    if (ones1 < 0)
                    {
                        ones1 = 0;
                    }
                    tmpSum = wt.weight(ones, ones1, sensitivity, gd.N);
                    Wee = wt.weight(ones, j, sensitivity, gd.N);
                    // A pattern met with no misses counts double in types 0, 1, 3 and 4.
                    if (ErrorAmountSofar == 0)
                    {
                        tmpSum = tmpSum * 2;
                    }
                    int comp = gd.type;
                    // Types 0, 1, 3 and 4 combine as in PolyVectorTestError, using the reduced
                    // weight.
                    if (tmpSum > 0)
                    {
                        if (comp == 0)
                        {
                            sum = sum + tmpSum;
                        }
                        else if (comp == 1)
                        {
                            if (tmpSum > sum)
                            {
                                sum = tmpSum;
                            }
                        }
                        else if (comp == 3)
                        {
                            sum = sum + PolyContribution(Pos, LkPos, j, tmpSum);
                        }
                        else if (comp == 4)
                        {
                            sumTmp = PolyContribution(Pos, LkPos, j, tmpSum);
                            if (sumTmp > sum)
                            {
                                sum = sumTmp;
                            }
                        }
                    }
                    // Type 2 keeps the largest Wee, and type 5 keeps the largest PolyContribution
                    // of Wee. For these types, misses do not lower the weight itself; type 5 only
                    // sees them as '0' pairs in the digit comparison.
                    if (Wee > 0)
                    {
                        if (comp == 2)
                        {
                            if (Wee > sum)
                            {
                                sum = Wee;
                            }
                        }
                        else if (comp == 5)
                        {
                            sumTmp = PolyContribution(Pos, LkPos, j, Wee);
                            if (sumTmp > sum)
                            {
                                sum = sumTmp;
                            }
                        }
                    }
                    if (sum > 2100000000)
                    {
                        sum = 2100000000;
                    }
                }
            }
            return sum;
        }
        /// <summary>
        /// Digit-valued counterpart of VectorTestUserEFast. Rows are loaded by PolyUserDistData
        /// with their digits kept. Each pattern writes its stored digits into the window cells it
        /// names, and its cells outside the window must be set. The outside digit pairs are scored
        /// with PolyContribution, and a positive score is credited to the row equal to the filled
        /// window, digit for digit. The best row is copied into the window, count is set to the
        /// ties and its total is returned.
        /// </summary>
        public long PolyVectorTestUserEFast(int start, int length, int ones, char[] possibility, int BorE)
        {
            int i, j, k;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            long[] resultsB = new long[65000];
            for (i1 = 0; i1 < 65000; i1++)
            {
                resultsB[i1] = 0;
            }
            char[] Pos = new char[65000];
            char[] LkPos = new char[65000];
            possibility[start] = '0';
            // Sized from gd.n1 and gd.m1 before PolyUserDistData replaces them, as in
            // VectorTestUserEFast.
            char[] UserDistPtr = new char[gd.n1 * gd.m1];
            try
            {
                if (PolyUserDistData(UserDistPtr) != 0)
                {
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)':');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    return 0;
                }
                if (NumVar != length)
                {
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)':');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'m');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'h');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'g');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'v');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    sum = 0;
                    return 0;
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (k = 0; k < j; k++)
                {
                    Pos[k] = LkPos[k] = '0';
                }
                k = 0;
                i = 0;
                // Same size test as the binary version: more than ones - 1 + length cells skips
                // the pattern.
                if ((ones - 1 + length) < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    // i counts the pairs read and k indexes Pos and LkPos; both step once per
                    // pair.
                    for (; i < j && Comparison == 1; i++)
                    {
                        int num = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        // A window cell takes the pattern's stored value as a digit, and an index
                        // that appears twice keeps the later value.
                        if (num >= start && num < start + length)
                        {
                            possibility[num] = (char)(gd.bm_index.CurrentItem() + '0');
                        }
                        else if (possibility[num] >= '1')
                        {
                            Comparison = 1;
                            // Outside cells give the pairs PolyContribution compares, while window
                            // cells leave '0' at their positions in both arrays.
                            Pos[k] = (char)(gd.bm_index.CurrentItem() + '0');
                            LkPos[k] = possibility[num];
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        k++;
                    }
                    // Skips the rest of a failed pattern so the next pattern starts on its own
                    // first pair.
                    gd.bm_index.AdvanceN((j - i) * 2);
                }
                if (Comparison == 1)
                {
                    // Hits adds one per window cell now holding '1' or above, whatever its digit.
                    // Example: ones 10 with window "0300" gives 10.
                    int Hits = ones - 1;
                    for (int sumi = start; sumi < start + length; sumi++)
                    {
                        if (possibility[sumi] >= '1')
                        {
                            Hits++;
                        }
                    }
                    // Weight uses the hit count that includes the pattern's own window digits.
                    long tmpSum = wt.weight(Hits, j, sensitivity, gd.N);
                    if (tmpSum > 0)
                    {
                        // PolyContribution runs over all j positions, including the '0'
                        // placeholders for window cells.
                        sum = PolyContribution(Pos, LkPos, j, tmpSum);
                    }
                    else
                    {
                        sum = 0;
                    }
                    // Only a positive score is credited, and the match compares the window digits
                    // with the row digits exactly.
                    if (sum > 0)
                    {
                        i = matchtwovector(start, length, possibility, UserDistPtr);
                        if (i >= 0)
                        {
                            resultsB[i] = resultsB[i] + sum;
                        }
                    }
                }
                // The window is cleared after every pattern so the next pattern starts from zeros.
                for (i = start; i < start + length; i++)
                {
                    possibility[i] = '0';
                }
            }
            try
            {
                if (BorE == 1)
                {
                    gd.Outstream.WriteByte((byte)'U');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'D');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'f');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'O');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'p');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'N');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'l');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'p');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)':');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    for (i = 0; i < Numlines; i++)
                    {
                        if (resultsB[i] > 0)
                        {
                            for (int n2 = 0; n2 < NumVar; n2++)
                            {
                                gd.Outstream.WriteByte((byte)UserDistPtr[i * NumVar + n2]);
                            }
                            gd.Outstream.WriteByte((byte)'\t');
                            string sresult = "" + resultsB[i];

                            for (j = 0; j < sresult.Length; j++)
                            {
                                gd.Outstream.WriteByte((byte)sresult.ToCharArray()[j]);
                            }
                            gd.Outstream.WriteByte((byte)'\r');
                            gd.Outstream.WriteByte((byte)'\n');
                        }
                    }
                    gd.Outstream.WriteByte((byte)'E');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'O');
                    gd.Outstream.WriteByte((byte)'f');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'T');
                    gd.Outstream.WriteByte((byte)'h');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'D');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'r');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'u');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // Same tie-counting selection as the binary version, but the winning row's digits are
            // copied into the window.
            count = 0;
            long sum1 = 0;
            int MaxIndex = -1;
            for (i = 0; i < Numlines; i++)
            {
                if (sum1 < resultsB[i])
                {
                    count = 1;
                    MaxIndex = i;
                    sum1 = resultsB[i];
                }
                else if (sum1 == resultsB[i] && sum1 > 0)
                {
                    count++;
                }
            }
            if (MaxIndex >= 0 && MaxIndex < Numlines)
            {
                sum = sum1;
                for (j = 0; j < NumVar; j++)
                {
                    possibility[start + j] = UserDistPtr[MaxIndex * NumVar + j];
                }
            }
            else
            {
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Writes the final classification. With a positive oldsum it writes the vector, its score
        /// and the count, plus a note when count exceeds 1. Otherwise it writes a line saying the
        /// vector cannot be classified.
        /// </summary>
        public void VectorPrintB(int count, long oldsum, char[] oldpossibility)
        {
            try
            {
                if (oldsum > 0)
                {
                    int i;
                    // Writes the first gd.N cells, with PrintNewLine1 adding line breaks after the
                    // cells the layout calls for.
                    for (i = 0; i < gd.N; i++)
                    {
                        gd.Outstream.WriteByte((byte)oldpossibility[i]);
                        PrintNewLine1(i);
                    }
                    // Line format: cells, tab, score, tab, count, then a blank line.
                    gd.Outstream.WriteByte((byte)'\t');
                    string sresult = "" + oldsum;

                    for (i = 0; i < sresult.Length; i++)
                    {
                        gd.Outstream.WriteByte((byte)sresult.ToCharArray()[i]);
                    }
                    gd.Outstream.WriteByte((byte)'\t');
                    sresult = "" + count;

                    for (i = 0; i < sresult.Length; i++)
                    {
                        gd.Outstream.WriteByte((byte)sresult.ToCharArray()[i]);
                    }
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    // A tie among several best candidates adds the tie count and a line suggesting
                    // more training.
                    if (count > 1)
                    {
                        sresult = "" + count;
                        for (i = 0; i < sresult.Length; i++)
                        {
                            gd.Outstream.WriteByte((byte)sresult.ToCharArray()[i]);
                        }
                        gd.Outstream.WriteByte((byte)' ');
                        gd.Outstream.WriteByte((byte)'e');
                        gd.Outstream.WriteByte((byte)'q');
                        gd.Outstream.WriteByte((byte)'u');
                        gd.Outstream.WriteByte((byte)'a');
                        gd.Outstream.WriteByte((byte)'l');
                        gd.Outstream.WriteByte((byte)' ');
                        gd.Outstream.WriteByte((byte)'w');
                        gd.Outstream.WriteByte((byte)'e');
                        gd.Outstream.WriteByte((byte)'i');
                        gd.Outstream.WriteByte((byte)'g');
                        gd.Outstream.WriteByte((byte)'h');
                        gd.Outstream.WriteByte((byte)'t');
                        gd.Outstream.WriteByte((byte)'s');
                        gd.Outstream.WriteByte((byte)'\r');
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'M');
                        gd.Outstream.WriteByte((byte)'o');
                        gd.Outstream.WriteByte((byte)'r');
                        gd.Outstream.WriteByte((byte)'e');
                        gd.Outstream.WriteByte((byte)' ');
                        gd.Outstream.WriteByte((byte)'t');
                        gd.Outstream.WriteByte((byte)'r');
                        gd.Outstream.WriteByte((byte)'a');
                        gd.Outstream.WriteByte((byte)'i');
                        gd.Outstream.WriteByte((byte)'n');
                        gd.Outstream.WriteByte((byte)'i');
                        gd.Outstream.WriteByte((byte)'n');
                        gd.Outstream.WriteByte((byte)'g');
                        gd.Outstream.WriteByte((byte)' ');
                        gd.Outstream.WriteByte((byte)'s');
                        gd.Outstream.WriteByte((byte)'e');
                        gd.Outstream.WriteByte((byte)'g');
                        gd.Outstream.WriteByte((byte)'g');
                        gd.Outstream.WriteByte((byte)'e');
                        gd.Outstream.WriteByte((byte)'s');
                        gd.Outstream.WriteByte((byte)'t');
                        gd.Outstream.WriteByte((byte)'e');
                        gd.Outstream.WriteByte((byte)'d');
                        gd.Outstream.WriteByte((byte)'.');
                        gd.Outstream.WriteByte((byte)'\r');
                        gd.Outstream.WriteByte((byte)'\n');
                    }
                }
                else
                {
                    // Reached when oldsum is 0 or below.
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'n');
                    gd.Outstream.WriteByte((byte)'o');
                    gd.Outstream.WriteByte((byte)'t');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'b');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)' ');
                    gd.Outstream.WriteByte((byte)'c');
                    gd.Outstream.WriteByte((byte)'l');
                    gd.Outstream.WriteByte((byte)'a');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'s');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'f');
                    gd.Outstream.WriteByte((byte)'i');
                    gd.Outstream.WriteByte((byte)'e');
                    gd.Outstream.WriteByte((byte)'d');
                    gd.Outstream.WriteByte((byte)'.');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Writes one candidate line: cells, a tab and sum, plus a tab and '*' when sum is at least
        /// oldsum. In the 1EFast methods, oldsum is the best total seen before this candidate, so
        /// the star marks each candidate that equals or beats it.
        /// </summary>
        public void VectorPrint(long oldsum, long sum, char[] possibility)
        {
            try
            {
                // Zero-score candidates are not written at all.
                if (sum == 0)
                    return;
                int i;
                for (i = 0; i < gd.N; i++)
                {
                    gd.Outstream.WriteByte((byte)possibility[i]);
                    PrintNewLine1(i);
                }
                gd.Outstream.WriteByte((byte)'\t');
                string sresult = "" + sum;

                for (i = 0; i < sresult.Length; i++)
                {
                    gd.Outstream.WriteByte((byte)sresult.ToCharArray()[i]);
                }
                if (sum >= oldsum)
                {
                    gd.Outstream.WriteByte((byte)'\t');
                    gd.Outstream.WriteByte((byte)'*');
                }
                gd.Outstream.WriteByte((byte)'\r');
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Writes the vector and a positive sum, followed by a blank line; a sum of 0 or below
        /// writes nothing.
        /// </summary>
        public void RetrievalPrint(long oldsum, long sum, char[] possibility)
        {
            try
            {
                if (sum > 0)
                {
                    int i;
                    for (i = 0; i < gd.N; i++)
                    {
                        gd.Outstream.WriteByte((byte)possibility[i]);
                        PrintNewLine1(i);
                    }
                    gd.Outstream.WriteByte((byte)'\t');
                    string sresult = "" + sum;

                    for (i = 0; i < sresult.Length; i++)
                    {
                        gd.Outstream.WriteByte((byte)sresult.ToCharArray()[i]);
                    }
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                    gd.Outstream.WriteByte((byte)'\r');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Adds the weight of every pattern whose cells are all set in a fully known vector.
        /// Patterns larger than ones are skipped without reading their cells. Returns 0 when no
        /// pattern fits.
        /// </summary>
        public long VectorTest(int ones, char[] possibility)
        {
            long sum = 0;
            int k, j, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    for (; k < j && Comparison == 1; k++)
                    {
                        // Index item of the pair; its value is passed over by the second Advance.
                        i = gd.bm_index.CurrentItem();
                        if (possibility[i] >= '1')
                        {
                            Comparison = 1;
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    }
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                if (Comparison == 1)
                {
                    // Running total, with no cap.
                    sum = sum + wt.weight(ones, j, sensitivity, gd.N);
                }
            }
            return sum;
        }
        /// <summary>
        /// Finds the single window cell that best completes the vector. A pattern counts toward a
        /// cell only when all its cells outside the window are set and exactly one of its cells
        /// lies in the window; its weight is then added to that cell. Every candidate with a
        /// positive total is printed, followed by a separator. The best cell is then set to '1' in
        /// a cleared window, count is set to the ties and its total is returned.
        /// </summary>
        public long VectorTest1EFast(int start, int length, int ones, char[] possibility)
        {
            int j, k, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            // Totals indexed by absolute cell number, so start + length must not exceed 65000;
            // only the window entries are used.
            long[] results = new long[65000];
            long oldsum;
            int nc = 0, counter = 0;
            for (i1 = start; i1 < start + length; i1++)
            {
                results[i1] = 0;
            }
            // Window contents do not affect scoring, since every cell inside the window is
            // accepted. This line and the resets below only shape what is printed and returned.
            possibility[start] = '0';
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    // counter restarts per pattern, so a pattern with no window cell leaves
                    // counter at 0 and is not credited.
                    counter = 0;
                    for (; k < j && Comparison == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        // nc keeps the first window cell and counter counts all of them, so a
                        // pattern touching two window cells is weighed but credited to no cell.
                        if (i >= start && i < start + length)
                        {
                            if (counter == 0)
                            {
                                nc = i;
                                counter = 1;
                            }
                            else
                            {
                                counter++;
                            }
                        }
                        else if (possibility[i] >= '1')
                        {
                            Comparison = 1;
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    }
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                if (Comparison == 1)
                {
                    sum = wt.weight(ones, j, sensitivity, gd.N);
                    // Example: with a window of 5 to 7 and pattern cells 2, 6 and 9, where 2 and 9
                    // are set, counter is 1 and nc is 6, so the weight is added to results[6].
                    if (nc >= start && nc < start + length && counter == 1)
                    {
                        results[nc] = results[nc] + sum;
                    }
                }
            }
            int l;
            // oldsum starts at the first candidate's total, so the first printed candidate always
            // gets the star.
            oldsum = results[start];
            for (i1 = start; i1 < start + length; i1++)
            {
                // Each candidate is printed as the vector with only that window cell set.
                for (l = start; l < start + length; l++)
                {
                    possibility[l] = '0';
                }
                possibility[i1] = '1';
                sum = results[i1];
                VectorPrint(oldsum, sum, possibility);
                if (sum > oldsum)
                {
                    oldsum = sum;
                }
            }
            // A line of dashes closes the candidate list.
            try
            {
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'\r');
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // Clears the window before placing the winner.
            for (l = start; l < start + length; l++)
            {
                possibility[l] = '0';
            }
            // Ties here also count zero totals. Totals 0, 0, 5 bring count to 2 before 5 resets it
            // to 1. All-zero totals leave MaxIndex -1 and count equal to length, and 0 is
            // returned.
            count = 0;
            oldsum = 0;
            int MaxIndex = -1;
            for (i1 = start; i1 < start + length; i1++)
            {
                if (oldsum < results[i1])
                {
                    count = 1;
                    MaxIndex = i1;
                    oldsum = results[i1];
                }
                else if (oldsum == results[i1])
                {
                    count++;
                }
            }
            // Only the winning cell is set; the other window cells stay '0'.
            if (MaxIndex >= start && MaxIndex < start + length)
            {
                sum = oldsum;
                possibility[MaxIndex] = '1';
            }
            else
            {
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Digit-valued form of VectorTest1EFast with the same single-window-cell crediting. Each
        /// credited pattern contributes PolyContribution of its weight over its outside digit
        /// pairs, so a pattern whose stored digits agree with the vector's adds more.
        /// </summary>
        public long PolyVectorTest1EFast(int start, int length, int ones, char[] possibility)
        {
            int j, k, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            long[] results = new long[65000];
            long oldsum;
            int nc = 0, counter = 0;
            for (i1 = start; i1 < start + length; i1++)
            {
                results[i1] = 0;
            }
            possibility[start] = '0';
            char[] Pos = new char[65000];
            char[] LkPos = new char[65000];
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (k = 0; k < j; k++)
                {
                    Pos[k] = LkPos[k] = '0';
                }
                k = 0; i = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    counter = 0;
                    for (; i < j && Comparison == 1; i++)
                    {
                        int num = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (num >= start && num < start + length)
                        {
                            if (counter == 0)
                            {
                                nc = num;
                                counter = 1;
                            }
                            else
                            {
                                counter++;
                            }
                        }
                        else if (possibility[num] >= '1')
                        {
                            Comparison = 1;
                            // Outside hit pairs; window cells leave '0' placeholders because k
                            // still advances.
                            Pos[k] = (char)(gd.bm_index.CurrentItem() + '0');
                            LkPos[k] = possibility[num];
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        k++;
                    }
                    gd.bm_index.AdvanceN((j - i) * 2);
                }
                if (Comparison == 1)
                {
                    // A zero weight credits nothing, and sum is this pattern's contribution, not a
                    // running total.
                    long tmpSum = wt.weight(ones, j, sensitivity, gd.N);
                    if (tmpSum > 0)
                    {
                        sum = PolyContribution(Pos, LkPos, j, tmpSum);
                    }
                    else
                    {
                        sum = 0;
                    }
                    if (nc >= start && nc < start + length && counter == 1)
                    {
                        results[nc] = results[nc] + sum;
                    }
                }
            }
            int l;
            oldsum = results[start];
            for (i1 = start; i1 < start + length; i1++)
            {
                for (l = start; l < start + length; l++)
                {
                    possibility[l] = '0';
                }
                possibility[i1] = '1';
                sum = results[i1];
                VectorPrint(oldsum, sum, possibility);
                if (sum > oldsum)
                {
                    oldsum = sum;
                }
            }
            try
            {
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'\r');
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            for (l = start; l < start + length; l++)
            {
                possibility[l] = '0';
            }
            count = 0;
            oldsum = 0;
            int MaxIndex = -1;
            for (i1 = start; i1 < start + length; i1++)
            {
                if (oldsum < results[i1])
                {
                    count = 1;
                    MaxIndex = i1;
                    oldsum = results[i1];
                }
                else if (oldsum == results[i1])
                {
                    count++;
                }
            }
            if (MaxIndex >= start && MaxIndex < start + length)
            {
                sum = oldsum;
                possibility[MaxIndex] = '1';
            }
            else
            {
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Variant of VectorTest1EFast for a bm_index that holds one bare index per cell instead of
        /// index/value pairs. It also passes each positive candidate's offset in the window and its
        /// total to gd through abm31a, abm31a2, abm31b and abm31b2. After the last window cell it
        /// calls abm31a and then abm31a2(-1). gd.bm_index must hold this layout, since reading the
        /// pair layout here would misalign every pattern after the first.
        /// </summary>
        public long VectorTest1EFast31(int start, int length, int ones, char[] possibility)
        {
            int j, k, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            long[] results = new long[65000];
            long oldsum;
            int nc = 0, counter = 0;
            for (i1 = start; i1 < start + length; i1++)
            {
                results[i1] = 0;
            }
            possibility[start] = '0';
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    // j items per pattern, not 2 * j.
                    gd.bm_index.AdvanceN(j);
                }
                else
                {
                    Comparison = 1;
                    counter = 0;
                    for (; k < j && Comparison == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        if (i >= start && i < start + length)
                        {
                            if (counter == 0)
                            {
                                nc = i;
                                counter = 1;
                            }
                            else
                            {
                                counter++;
                            }
                        }
                        else if (possibility[i] >= '1')
                        {
                            Comparison = 1;
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                    }
                    gd.bm_index.AdvanceN((j - k));
                }
                if (Comparison == 1)
                {
                    sum = wt.weight(ones, j, sensitivity, gd.N);
                    if (nc >= start && nc < start + length && counter == 1)
                    {
                        results[nc] = results[nc] + sum;
                    }
                }
            }
            int l;
            oldsum = results[start];
            for (i1 = start; i1 < start + length; i1++)
            {
                for (l = start; l < start + length; l++)
                {
                    possibility[l] = '0';
                }
                possibility[i1] = '1';
                sum = results[i1];
                VectorPrint(oldsum, sum, possibility);
                if (sum > oldsum)
                {
                    oldsum = sum;
                }
                // Offsets are relative to start, so the first window cell is offset 0.
                if (results[i1] > 0)
                {
                    gd.abm31a();
                    gd.abm31a2(i1 - start);
                    gd.abm31b();
                    gd.abm31b2(results[i1]);
                }
                // After the last window cell, whether or not it scored, the sequence ends with
                // abm31a and abm31a2(-1).
                if (i1 == start + length - 1)
                {
                    gd.abm31a();
                    gd.abm31a2(-1);
                }
            }
            try
            {
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'-');
                gd.Outstream.WriteByte((byte)'\r');
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            for (l = start; l < start + length; l++)
            {
                possibility[l] = '0';
            }
            count = 0;
            oldsum = 0;
            int MaxIndex = -1;
            for (i1 = start; i1 < start + length; i1++)
            {
                if (oldsum < results[i1])
                {
                    count = 1;
                    MaxIndex = i1;
                    oldsum = results[i1];
                }
                else if (oldsum == results[i1])
                {
                    count++;
                }
            }
            // Sets the winning cell; when no cell scored, no cell is set.
            if (MaxIndex >= start && MaxIndex < start + length)
            {
                sum = oldsum;
                possibility[MaxIndex] = '1';
            }
            return sum;
        }
        /// <summary>
        /// Silent form of VectorTest1EFast, with the same crediting and tie-counting selection.
        /// Nothing is printed and the window is not cleared first, so cells other than the winner
        /// keep what the caller left, except possibility[start], which is cleared at entry.
        /// </summary>
        public long VectorTest1BFast(int start, int length, int ones, char[] possibility)
        {
            int j, k, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            long[] results = new long[65000];
            long oldsum;
            int nc = 0, counter = 0;
            for (i1 = start; i1 < start + length; i1++)
            {
                results[i1] = 0;
            }
            possibility[start] = '0';
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    counter = 0;
                    for (; k < j && Comparison == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        if (i >= start && i < start + length)
                        {
                            if (counter == 0)
                            {
                                nc = i;
                                counter = 1;
                            }
                            else
                            {
                                counter++;
                            }
                        }
                        else if (possibility[i] >= '1')
                        {
                            Comparison = 1;
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    }
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                if (Comparison == 1)
                {
                    sum = wt.weight(ones, j, sensitivity, gd.N);
                    if (nc >= start && nc < start + length && counter == 1)
                    {
                        results[nc] = results[nc] + sum;
                    }
                }
            }
            // Same tie count as VectorTest1EFast, zero totals included.
            count = 0;
            oldsum = 0;
            int MaxIndex = -1;
            for (i1 = start; i1 < start + length; i1++)
            {
                if (oldsum < results[i1])
                {
                    count = 1;
                    MaxIndex = i1;
                    oldsum = results[i1];
                }
                else if (oldsum == results[i1])
                {
                    count++;
                }
            }
            if (MaxIndex >= start && MaxIndex < start + length)
            {
                sum = oldsum;
                possibility[MaxIndex] = '1';
            }
            else
            {
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Silent form of PolyVectorTest1EFast, with the same window behaviour as VectorTest1BFast.
        /// </summary>
        public long PolyVectorTest1BFast(int start, int length, int ones, char[] possibility)
        {
            int j, k, i;
            int sensitivity = gd.sensitivity;
            int Comparison = 1;
            long sum = 0;
            int i1;
            long[] results = new long[65000];
            long oldsum;
            int nc = 0, counter = 0;
            for (i1 = start; i1 < start + length; i1++)
            {
                results[i1] = 0;
            }
            possibility[start] = '0';
            char[] Pos = new char[65000];
            char[] LkPos = new char[65000];
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParameters.EOL)
            {
                Comparison = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (k = 0; k < j; k++)
                {
                    Pos[k] = LkPos[k] = '0';
                }
                k = 0; i = 0;
                if (ones < j)
                {
                    Comparison = 0;
                    gd.bm_index.AdvanceN(j * 2);
                }
                else
                {
                    Comparison = 1;
                    counter = 0;
                    while (i < j && Comparison == 1)
                    {
                        int num = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (num >= start && num < start + length)
                        {
                            if (counter == 0)
                            {
                                nc = num;
                                counter = 1;
                            }
                            else
                            {
                                counter++;
                            }
                        }
                        else if (possibility[num] >= '1')
                        {
                            Comparison = 1;
                            Pos[k] = (char)(gd.bm_index.CurrentItem() + '0');
                            LkPos[k] = possibility[num];
                        }
                        else
                        {
                            Comparison = 0;
                        }
                        gd.bm_index.Advance();
                        i++;
                        k++;
                    }
                    gd.bm_index.AdvanceN((j - i) * 2);
                }
                if (Comparison == 1)
                {
                    long tmpSum = wt.weight(ones, j, sensitivity, gd.N);
                    if (tmpSum > 0)
                    {
                        sum = PolyContribution(Pos, LkPos, j, tmpSum);
                    }
                    else
                    {
                        sum = 0;
                    }
                    if (nc >= start && nc < start + length && counter == 1)
                    {
                        results[nc] = results[nc] + sum;
                    }
                }
            }
            count = 0;
            oldsum = 0;
            int MaxIndex = -1;
            for (i1 = start; i1 < start + length; i1++)
            {
                if (oldsum < results[i1])
                {
                    count = 1;
                    MaxIndex = i1;
                    oldsum = results[i1];
                }
                else if (oldsum == results[i1])
                {
                    count++;
                }
            }
            if (MaxIndex >= start && MaxIndex < start + length)
            {
                sum = oldsum;
                possibility[MaxIndex] = '1';
            }
            else
            {
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Writes i into the window in binary, least significant bit at start, and returns how many
        /// of the first gd.N cells are set. Example: with length 3, i 6 gives cells '0', '1', '1'.
        /// Bits beyond length are dropped, so i 8 clears the window. Running i from 0 to 2^length -
        /// 1 produces every fill once.
        /// </summary>
        public int VectorGenerate(int i, char[] possibility)
        {
            int j = i;
            int k;
            int n = 0;
            for (k = start; k < start + length; k++)
            {
                possibility[k] = (char)(j % 2 + '0');
                j = j / 2;
            }
            for (k = 0; k < gd.N; k++)
            {
                if (possibility[k] >= '1')
                {
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// Clears the window and sets cell i alone, where i is an absolute index, then returns the
        /// count of set cells among the first gd.N. With length below 1, nothing is written and 0
        /// is returned. i is not checked against the window, so a cell outside it is set and left
        /// set.
        /// </summary>
        public int VectorGenerate1(int i, char[] possibility)
        {
            if (length < 1)
            {
                return 0;
            }
            int k;
            int n = 0;
            for (k = start; k < start + length; k++)
            {
                possibility[k] = '0';
            }
            possibility[i] = '1';
            for (k = 0; k < gd.N; k++)
            {
                if (possibility[k] >= '1')
                {
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// Returns the number of set cells when the window has at most one cell, and -1 for a wider
        /// window; the vector is not changed.
        /// </summary>
        public int VectorRetrievalInit(int i, char[] possibility)
        {
            if (length > 1)
            {
                return -1;
            }
            int k;
            int n = 0;
            for (k = 0; k < gd.N; k++)
            {
                if (possibility[k] >= '1')
                {
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// Two-cell form of VectorGenerate1; i equal to j sets only one cell, and the returned
        /// count reflects that.
        /// </summary>
        public int VectorGenerate2(int i, int j, char[] possibility)
        {
            if (length < 1)
            {
                return 0;
            }
            int k;
            int n = 0;
            for (k = start; k < start + length; k++)
            {
                possibility[k] = '0';
            }
            possibility[i] = possibility[j] = '1';
            for (k = 0; k < gd.N; k++)
            {
                if (possibility[k] >= '1')
                {
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// Three-cell form of VectorGenerate1; repeated indices set fewer cells, as the count
        /// shows.
        /// </summary>
        public int VectorGenerate3(int i1, int i2, int i3, char[] possibility)
        {
            if (length < 1)
            {
                return 0;
            }
            int k;
            int n = 0;
            for (k = start; k < start + length; k++)
            {
                possibility[k] = '0';
            }
            possibility[i1] = possibility[i2] = possibility[i3] = '1';
            for (k = 0; k < gd.N; k++)
            {
                if (possibility[k] >= '1')
                {
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// Four-cell form of VectorGenerate1, with the same window clearing and counting.
        /// </summary>
        public int VectorGenerate4(int i1, int i2, int i3, int i4, char[] possibility)
        {
            if (length < 1)
            {
                return 0;
            }
            int k;
            int n = 0;
            for (k = start; k < start + length; k++)
            {
                possibility[k] = '0';
            }
            possibility[i1] = possibility[i2] = possibility[i3] = possibility[i4] = '1';
            for (k = 0; k < gd.N; k++)
            {
                if (possibility[k] >= '1')
                {
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// Copies the first gd.N cells into oldpossibility, which needs at least gd.N entries.
        /// </summary>
        internal void VectorInit(char[] possibility, char[] oldpossibility)
        {
            for (int i = 0; i < gd.N; i++)
            {
                oldpossibility[i] = possibility[i];
            }
        }
        /// <summary>
        /// Reads one vector of gd.N cells from gd.InstreamR and echoes it to gd.Outstream. ch is
        /// the first cell, already read by the caller. Later cells are the next bytes that are
        /// digits or 'x', and everything else is skipped. start becomes the first 'x' cell and
        /// length the number of 'x' cells, so the window matches the 'x' cells only when they are
        /// contiguous.
        /// </summary>
        public void ReadOneVector(int ch, char[] possibility)
        {
            // -1 and 0 mean no unknown cells until an 'x' is seen.
            start = -1;
            length = 0;
            try
            {
                if (ch == 'x')
                {
                    start = 0;
                    length = 1;
                }
                // The first character is stored as given, without the digit check.
                possibility[0] = (char)ch;
                for (int i = 1; i < gd.N; i++)
                {
                    // Writes the previous cell before reading the next one; PrintNewLine(i) then
                    // breaks the line before cell i. The last cell is written after the loop.
                    gd.Outstream.WriteByte((byte)ch);
                    PrintNewLine(i);
                    ch = gd.InstreamR.ReadByte();
                    // Spaces, line breaks and any other separators between cells are skipped.
                    while (!(char.IsDigit((char)ch)) && ch != 'x' && ch != -1)
                    {
                        ch = gd.InstreamR.ReadByte();
                    }
                    // At the end of the stream, the message is logged for each remaining cell and
                    // those cells keep their previous contents; the loop does not stop early.
                    if (ch == -1)
                    {
                        appendText("RecognitionClass: Vector incomplete!\n");
                    }
                    else
                    {
                        // Every 'x' after the first increments length, so "1x0x" gives start 1 and
                        // length 2.
                        if (ch == 'x')
                        {
                            if (start == -1)
                            {
                                start = i;
                                length = 1;
                            }
                            else
                            {
                                length++;
                            }
                        }
                        possibility[i] = (char)ch;
                    }
                }
                // Echo of the final cell, then the line end.
                gd.Outstream.WriteByte((byte)ch);
                gd.Outstream.WriteByte((byte)'\r');
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Silent form of ReadOneVector with the same parsing and window rules. Nothing is echoed,
        /// and reading stops at the end of the stream, leaving later cells unchanged.
        /// </summary>
        public void RetrievalRead(int ch, char[] possibility)
        {
            start = -1;
            length = 0;
            try
            {
                if (ch == 'x')
                {
                    start = 0;
                    length = 1;
                }
                possibility[0] = (char)ch;
                for (int i = 1; i < gd.N; i++)
                {
                    ch = gd.InstreamR.ReadByte();
                    while (!(char.IsDigit((char)ch)) && ch != 'x' && ch != -1)
                    {
                        ch = gd.InstreamR.ReadByte();
                    }
                    if (ch == -1)
                    {
                        appendText("RecognitionClass: Vector incomplete!\n");
                        break;
                    }
                    if (ch == 'x')
                    {
                        if (start == -1)
                        {
                            start = i;
                            length = 1;
                        }
                        else
                        {
                            length++;
                        }
                    }
                    possibility[i] = (char)ch;
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Writes a line break and tab before cell i when the layout in gd calls for one. With
        /// bm_line positive, the first break comes before cell bm_line2 and later ones every
        /// bm_line cells. Otherwise, breaks fall only before cells bm_line2, bm_line3, bm_line4 and
        /// bm_line5. ReadOneVector calls it before writing cell i.
        /// </summary>
        internal void PrintNewLine(int i)
        {
            try
            {
                if (gd.bm_line > 0)
                {
                    if (i == gd.bm_line2)
                    {
                        gd.Outstream.WriteByte((byte)'\r');
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                    else
                    {
                        if (i > gd.bm_line2)
                        {
                            // Example: with bm_line2 8 and bm_line 8, breaks fall before cells 8,
                            // 16 and 24.
                            if ((i - gd.bm_line2) % gd.bm_line == 0)
                            {
                                gd.Outstream.WriteByte((byte)'\r');
                                gd.Outstream.WriteByte((byte)'\n');
                                gd.Outstream.WriteByte((byte)'\t');
                            }
                        }
                    }
                }
                else
                {
                    // Fixed break positions for layouts that are not evenly spaced.
                    if (i == gd.bm_line2 || i == gd.bm_line3 || i == gd.bm_line4 || i == gd.bm_line5)
                    {
                        gd.Outstream.WriteByte((byte)'\r');
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Same layout as PrintNewLine, but called after cell i is written, so every position is
        /// one less. With bm_line2 8 and bm_line 8 it breaks after cells 7, 15 and 23, which puts
        /// the breaks before the same cells as PrintNewLine.
        /// </summary>
        internal void PrintNewLine1(int i)
        {
            try
            {
                if (gd.bm_line > 0)
                {
                    if (i == (gd.bm_line2 - 1))
                    {
                        gd.Outstream.WriteByte((byte)'\r');
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                    else
                    {
                        if (i > (gd.bm_line2 - 1))
                        {
                            if ((i - gd.bm_line2 + 1) % gd.bm_line == 0)
                            {
                                gd.Outstream.WriteByte((byte)'\r');
                                gd.Outstream.WriteByte((byte)'\n');
                                gd.Outstream.WriteByte((byte)'\t');
                            }
                        }
                    }
                }
                else
                {
                    if (i == (gd.bm_line2 - 1) || i == (gd.bm_line3 - 1) || i == (gd.bm_line4 - 1) || i == (gd.bm_line5 - 1))
                    {
                        gd.Outstream.WriteByte((byte)'\r');
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Skips the "* ... *" comment at the current position of gd.InstreamR, leaving the stream
        /// just after the closing '*'. The closing search starts one byte after the opening one, so
        /// "**" is an empty comment. Reaching the end of the stream ends both searches without a
        /// message.
        /// </summary>
        public void SkipComment()
        {
            try
            {
                int ch = gd.InstreamR.ReadByte();
                while (ch != '*' && ch != -1)
                {
                    ch = gd.InstreamR.ReadByte();
                }
                ch = gd.InstreamR.ReadByte();
                while (ch != '*' && ch != -1)
                {
                    ch = gd.InstreamR.ReadByte();
                }
            }
            catch (System.IO.IOException)
            {
                error("I/O Exception: Read Recognition File");
            }
        }
        /* Opening Recognition Binary File */
        public int OpenRecognitionFile()
        {
            // Opens gd.recognition1 for reading into gd.InstreamR, which ReadOneVector,
            // RetrievalRead and SkipComment read from. Returns 0, or 1 after logging an
            // IOException.
            try
            {
                gd.InstreamR = System.IO.File.OpenRead(gd.recognition1);
            }
            catch (System.IO.IOException)
            {
                error("I/O Exception: Recognition File");
                return (1);
            }
            return 0;
        }
        /* Opening Output File */
        public int OpenOutputFile()
        {
            // Creates gd.Outputfilename as gd.Outstream, which every print and error line here is
            // written to; File.Create replaces any existing file. Returns 0, or 1 after logging an
            // IOException.
            try
            {
                gd.Outstream = System.IO.File.Create(gd.Outputfilename);
            }
            catch (System.IO.IOException)
            {
                error("I/O Exception: Output File");
                return (1);
            }
            return 0;
        }
        /// <summary>
        /// Returns a fixed information string.
        /// </summary>
        public string getAppletInfo()
        {
            return "http://vendor.example: What are you doing?";
        }

        /// <summary>
        /// Returns the same string as getAppletInfo. Because the name is lower-case, it does not
        /// override Object.ToString, so string conversion of this object does not use it.
        /// </summary>
        public string toString()
        {
            return ("http://vendor.example: What are you doing?");
        }
        /// <summary>
        /// Sends text to gd.appendText, as error does.
        /// </summary>
        private void appendText(string s)
        {
            gd.appendText(s);
        }
    }
}
