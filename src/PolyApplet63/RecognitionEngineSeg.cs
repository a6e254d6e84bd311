/*
 * Scores digit vectors against learned groups of positions. gd.bm_order yields each group's size
 * until EOL, and gd.bm_index yields that many (position, stored value) pairs. A group scores when
 * the vector is on ('1' or higher) at its positions, with the Error variants tolerating a few
 * misses; it then adds a WeightRuleSeg weight, which the Poly variants reshape through
 * PolyContribution. The Fast methods fill an unknown span [start, start+Length), marked with 'x'
 * by ReadOneVector or RetrievalRead, total the weights per candidate and keep the best, leaving
 * the tie count in count. Reading uses gd.InstreamR and reports use gd.Outstream, which
 * OpenRecognitionFile and OpenOutputFile set up.
 */
using System;
using Peldador.TransApplet80.NeuralNetInterface80;
using System.IO;

namespace Peldador.PolyApplet63
{
    class RecognitionEngineSeg
    {
        /// <summary>
        /// Shared parameter block. It supplies the group lists, sensitivity, N, the streams, file
        /// names and tuning values. It also receives the values this class writes back: n1, m1,
        /// segment geometry for type 1 and the advisor totals.
        /// </summary>
        private NeuralNetParametersSeg gd;
        /// <summary>
        /// Source of every base weight, and in PolyVectorTestError also of the sensitivity figures.
        /// It is created once per engine in the constructor.
        /// </summary>
        private WeightRuleSeg wt;
        /// <summary>
        /// start and Length describe the 'x' span found by ReadOneVector and RetrievalRead; they
        /// are start -1 and Length 0 when the vector has no 'x'. The VectorGenerate methods read
        /// these fields, while the scoring methods take parameters of the same names that hide the
        /// fields inside them. count receives how many candidates tied for the best total in the
        /// last Fast call.
        /// </summary>
        public int start, Length, count;

        /// <summary>
        /// Row length and row count of the user distribution table, copied from gd.n1 and gd.m1 by
        /// UserDistData or PolyUserDistData. matchtwovector and the User scoring methods index the
        /// table as row * NumVar + column, so these values mean something only after one of those
        /// loads has passed its count checks.
        /// </summary>
        private int NumVar, Numlines;

        /// <summary>
        /// Stores the parameter object and creates the weight rule; nothing is read from gd until a
        /// method runs.
        /// </summary>
        public RecognitionEngineSeg(NeuralNetParametersSeg gd)
        {
            this.gd = gd;
            wt = new WeightRuleSeg();
        }
        /// <summary>
        /// Routes the message through appendText to gd; nothing is thrown, so callers learn of a
        /// failure from return codes or a zero sum.
        /// </summary>
        private void error(String errorMsg)
        {
            appendText(errorMsg);
        }
        /// <summary>
        /// Loads the user distribution table and reduces each digit to '0' or '1'. It returns 0 on
        /// success and 1 if the file cannot be opened. It returns 2 or 3 when the opening or
        /// closing '*' of the comment section is missing, 4 when a count is missing, 5 when a count
        /// lies outside 1..1000000, and 6 when the data is absent or ends early. The caller sizes
        /// UserDistPtr before this call, so it must hold at least n1*m1 chars for the counts found
        /// in the file.
        /// </summary>
        public int UserDistData(char[] UserDistPtr)
        {
            int i, ch;
            Stream fl;
            try
            {
                // An IOException while opening returns 1 at once, before any byte is read.
                fl = File.OpenRead(gd.UserDistfilename);
            }
            catch (IOException)
            {
                error("Recognition Class: Cannot Open User Distribution File\n");
                return 1;
            }
            String s1 = "";
            int k;
            try
            {
                // Skips everything up to the first '*' (byte 42), which opens the comment section.
                ch = fl.ReadByte();
                while (ch != 42 && ch != -1)
                    ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return 2;
                }
                // Reading resumes after the opening '*', so the next '*' closes the section; the
                // comment text itself is never examined.
                ch = fl.ReadByte();
                while (ch != 42 && ch != -1)
                    ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return 3;
                }

                s1 = "";
                // The first number, n1, is the row length. Non-digit bytes before it are skipped
                // and the digit run that follows is parsed, so text such as ' rows= 12' yields 12.
                ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons \n");
                    return 4;
                }

                while (!Char.IsDigit((char)ch))
                {
                    ch = fl.ReadByte();
                    if (ch == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons\n");
                        return 4;
                    }
                }
                // The digit run ends at the first non-digit byte, which is consumed and not
                // stored; that byte is the separator before the second number.
                while (Char.IsDigit((char)ch))
                {
                    s1 += (char)ch;
                    ch = fl.ReadByte();
                }

                gd.n1 = Int32.Parse(s1);
                // Both counts must lie in 1..1000000; the bound check runs after parsing and after
                // the value has been stored in gd.
                if (gd.n1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput neurons, " + gd.n1 + ", is out of range\n");
                    return 5;
                }
                s1 = "";
                ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns \n");
                    return 4;
                }

                // The same skip-then-collect scan reads the second number, so any text may sit
                // between the two counts.
                while (!Char.IsDigit((char)ch))
                {
                    ch = fl.ReadByte();
                    if (ch == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns\n");
                        return 4;
                    }
                }
                while (Char.IsDigit((char)ch))
                {
                    s1 += (char)ch;
                    ch = fl.ReadByte();
                }

                // The second number, m1, is the row count. With n1 = 3 and m1 = 2 the data section
                // must supply six digits.
                gd.m1 = Int32.Parse(s1);
                if (gd.m1 < 1 || gd.m1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput patterns, " + gd.m1 + ", is out of range\n");
                    return 5;
                }
                NumVar = gd.n1;
                Numlines = gd.m1;

                // k is the number of table cells. ch still holds the byte that ended the second
                // number, so -1 here means the file stopped right after the counts.
                k = NumVar * Numlines;
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n No Data\n");
                    return 6;
                }
                else
                {
                    // Cells are filled row by row, and only bytes '0'..'9' advance i, so spaces,
                    // newlines or other separators between digits are ignored. '0' stays '0' and
                    // every other digit becomes '1': a body '1 0 3 / 0 2 0' with n1 3 and m1 2
                    // gives '101010'.
                    for (i = 0; i < k; )
                    {
                        ch = fl.ReadByte();
                        if (ch >= 48 && ch <= 57)
                        {
                            if (ch == 48)
                                UserDistPtr[i] = '0';
                            else
                                UserDistPtr[i] = '1';
                            i++;
                        }
                        // End of file before k digits have arrived returns 6; data after the last
                        // needed digit is not read.
                        if (ch == -1)
                        {
                            error("Recognition Class: Unexpected End for User Distribution File\n");
                            return 6;
                        }
                    }
                }
                fl.Close();
            }
            catch (IOException e)
            {
                // An IOException during reading is reported here, and the method still reaches the
                // final return.
                error("I/O Exception: User Distribution File" + e + "\n");
            }
            return 0;
        }
        /// <summary>
        /// Uses the same file format and return codes as UserDistData, but each digit is stored as
        /// read. The table therefore keeps graded values 0..9, which PolyVectorTestUserEFast
        /// compares digit for digit with a filled span.
        /// </summary>
        public int PolyUserDistData(char[] UserDistPtr)
        {
            int i, ch;
            Stream fl;
            try
            {
                fl = File.OpenRead(gd.UserDistfilename);
            }
            catch (IOException)
            {
                error("Recognition Class: Cannot Open User Distribution File\n");
                return 1;
            }
            String s1 = "";
            int k;
            try
            {
                ch = fl.ReadByte();
                while (ch != 42 && ch != -1)
                    ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return 2;
                }
                ch = fl.ReadByte();
                while (ch != 42 && ch != -1)
                    ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return 3;
                }

                s1 = "";
                ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons \n");
                    return 4;
                }

                while (!Char.IsDigit((char)ch))
                {
                    ch = fl.ReadByte();
                    if (ch == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons\n");
                        return 4;
                    }
                }
                while (Char.IsDigit((char)ch))
                {
                    s1 += (char)ch;
                    ch = fl.ReadByte();
                }

                gd.n1 = Int32.Parse(s1);
                if (gd.n1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput neurons, " + gd.n1 + ", is out of range\n");
                    return 5;
                }
                s1 = "";
                ch = fl.ReadByte();
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns \n");
                    return 4;
                }

                while (!Char.IsDigit((char)ch))
                {
                    ch = fl.ReadByte();
                    if (ch == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns\n");
                        return 4;
                    }
                }
                while (Char.IsDigit((char)ch))
                {
                    s1 += (char)ch;
                    ch = fl.ReadByte();
                }

                gd.m1 = Int32.Parse(s1);
                if (gd.m1 < 1 || gd.m1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput patterns, " + gd.m1 + ", is out of range\n");
                    return 5;
                }
                NumVar = gd.n1;
                Numlines = gd.m1;

                k = NumVar * Numlines;
                if (ch == -1)
                {
                    error("Test User Data: User Distribution File\n No Data\n");
                    return 6;
                }
                else
                {
                    for (i = 0; i < k; )
                    {
                        ch = fl.ReadByte();
                        if (ch >= 48 && ch <= 57)
                        {
                            // The digit is kept unchanged: with body '1 0 3' the row is '103',
                            // where UserDistData would produce '101'.
                            UserDistPtr[i] = (char)ch;
                            i++;
                        }
                        if (ch == -1)
                        {
                            error("Recognition Class: Unexpected End for User Distribution File\n");
                            return 6;
                        }
                    }
                }
                fl.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: User Distribution File" + e + "\n");
            }
            return 0;
        }
        /// <summary>
        /// Turns a base weight into a score that falls as the stored digits A and the candidate's
        /// digits B differ more. Both arrays are changed in place by the level shift below, so
        /// callers refill them for each group. NElement must be at least 1, since the sums and the
        /// difference total are divided by it.
        /// </summary>
        private long PolyContribution(char[] A, char[] B, int NElement, long BWeight)
        {
            int i;
            int normA = 0, normB = 0, offset, diffB, W1, W2;
            long ans = 0;

            W1 = W2 = 0;
            // The sums use character codes, so each element carries an extra 48. The two totals
            // are used only through their difference, where that extra cancels.
            for (i = 0; i < NElement; i++)
            {
                normA += A[i];
            }
            for (i = 0; i < NElement; i++)
            {
                normB += B[i];
            }

            // offset is the average per-element gap in whole steps: sums differing by 5 over 2
            // elements give offset 2, and a gap smaller than NElement gives 0, so no shift
            // happens.
            diffB = Math.Abs(normA - normB);
            offset = diffB / NElement;
            if (offset > 0)
            {
                // The array with the smaller sum is raised by offset and capped at '9', which
                // removes an overall level difference before the shapes are compared. Example: A
                // '35' and B '13' have sums 104 and 100, so offset is 2 and B becomes '35'.
                if (normA > normB)
                {
                    for (i = 0; i < NElement; i++)
                    {
                        B[i] = (char)(B[i] + offset);
                        if (B[i] > '9') B[i] = '9';
                    }
                }
                else
                {
                    // When the sums are equal or B's is larger, A is the one raised, with the same
                    // cap.
                    for (i = 0; i < NElement; i++)
                    {
                        A[i] = (char)(A[i] + offset);
                        if (A[i] > '9') A[i] = '9';
                    }
                }
            }

            // W1 and W2 track the largest and smallest signed difference over all elements. ans
            // sums the absolute differences from element 1 on, so element 0 enters only W1 and W2.
            ans = 0;
            W2 = W1 = A[0] - B[0];
            for (i = 1; i < NElement; i++)
            {
                if (W1 < A[i] - B[i])
                    W1 = A[i] - B[i];
                if (W2 > A[i] - B[i])
                    W2 = A[i] - B[i];
                ans += Math.Abs(A[i] - B[i]);
            }
            // W1 becomes the spread between the extremes and ans the mean absolute difference.
            // Example: A '24' and B '42' have differences -2 and 2, giving spread 4 and ans = 2/2
            // = 1.
            W1 = Math.Abs(W1 - W2);
            ans = ans / NElement;

            // An exact match with no shift returns ten times the base weight, held at 2100000000
            // once BWeight passes 210000000 so the result stays within the callers' cap. Otherwise
            // the result is 10 + 3*BWeight/(1+spread+ans+offset). For A '24', B '42' and BWeight
            // 100 that is 10 + 300/6 = 60; for '35' against '13' it is 10 + 300/3 = 110.
            if (W1 + ans + offset == 0)
            {
                if (BWeight <= 210000000L)
                    return BWeight * 10;
                else return 2100000000L;
            }
            else
                return 10 + BWeight * 3 / (1 + W1 + ans + offset);
        }
        /// <summary>
        /// Returns the index of the first table row equal to lookfor[start .. start+NumVar), or -1
        /// when none matches or Length differs from NumVar. It reads NumVar and Numlines, so a
        /// table must have been loaded. Example: rows '101' and '011' with span '011' give 1.
        /// </summary>
        public int matchtwovector(int start, int Length, char[] lookfor, char[] UserPt)
        {
            int j, i;
            bool matched, notmatch;
            int row = -1;
            if (Length != NumVar) return -1;
            matched = true;
            // matched turns false on the first full match, which ends the row loop. The
            // for-increment has already run by then, so j is one past the matching row.
            for (j = 0; j < Numlines && matched != false; j++)
            {
                i = 0;
                notmatch = true;
                // notmatch stays true only while every compared character agrees; the first
                // difference clears it and the scan moves to the next row.
                while (i < NumVar && notmatch != false)
                {
                    if (lookfor[start + i] == UserPt[j * NumVar + i])
                        i++;
                    else
                        notmatch = false;
                }
                if (notmatch)
                {
                    matched = false;
                    row = j;
                }
            }
            // When no row matched, the scan reaches Numlines with row still -1, and the result
            // stays -1. A match in any row, the last included, keeps its index.
            if (j == Numlines && row != Numlines - 1) row = -1;
            return row;
        }
        /// <summary>
        /// Chooses the table row that best fills the unknown span. For each group, span positions
        /// in the group are switched on, every outside member must already be on, and the group's
        /// weight is credited to the table row equal to the filled span. It returns the best row's
        /// total and writes that row into the span. ones is the vector's on count taken before the
        /// call, and BorE 1 also prints the per-row totals.
        /// </summary>
        public long VectorTestUserEFast(int start, int Length, int ones, char[] possibility, int BorE)
        {
            int j, i, tmp;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj;
            // Per-row totals indexed by table row, so the loaded table may have at most 65000
            // rows.
            long[] sum1 = new long[65000];
            for (jj = 0; jj < 65000; jj++) sum1[jj] = 0;
            // The first span cell is cleared before scoring, and all span cells are reset to '0'
            // after each group, so each group starts from an empty span.
            possibility[start] = '0';

            // Sized from gd.n1 and gd.m1 as they stand before the reload below, which overwrites
            // them with the file's counts.
            char[] UserDistPtr = new char[gd.n1 * gd.m1];

            try
            {
                // On a load failure an error line is written to the output and 0 is returned, with
                // the span cells other than start left as they were.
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
                    gd.Outstream.WriteByte((byte)'\n');
                    return 0;
                }
                else if (NumVar != Length)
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
                    gd.Outstream.WriteByte((byte)'\n');
                    sum = 0;
                    return 0;
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }

            // Both group lists are rewound so the walk starts at the first group. Each group takes
            // one bm_order item and, however it ends, Advance and AdvanceN steps adding up to 2*j
            // on bm_index, which keeps the two lists aligned.
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            int k, t;

            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                t = 0;
                // A group larger than ones - 1 + Length cannot be satisfied even with the whole
                // span on, so its 2*j index items are skipped unread.
                if (ones - 1 + Length < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    // The first item of each pair is a position; the second is stepped over. Span
                    // positions are set to '1', outside positions must already be on, and the
                    // first outside position that is off stops the loop. The for-increment runs
                    // after that failing pair too, so t counts the pairs consumed and (j - t)*2
                    // skips exactly the rest.
                    for (t = 0; t < j && check == 1; t++)
                    {
                        i = gd.bm_index.CurrentItem();
                        if (i >= start && i < start + Length)
                            possibility[i] = '1';
                        else if (possibility[i] >= '1') check = 1;
                        else check = 0;
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    } /* for i */
                    gd.bm_index.AdvanceN((j - t) * 2);
                }

                if (check == 1)
                {
                    // The on count given to the weight is ones - 1 plus the span cells this group
                    // switched on; with ones 12 and two span cells set it is 13.
                    tmp = ones - 1;
                    for (k = start; k < start + Length; k++)
                    {
                        tmp = tmp + possibility[k] - '0';
                    }
                    // sum holds only this group's weight here. It is credited to the table row
                    // equal to the filled span, and a span that matches no row adds nothing.
                    sum = wt.weight(tmp, j, sense, gd.N);
                    i = matchtwovector(start, Length, possibility, UserDistPtr);
                    if (i >= 0) sum1[i] += sum;
                } /*  if check */
                // Clearing the span after each group, whether or not it scored, keeps one group's
                // span cells from leaking into the next group's test.
                for (k = start; k < start + Length; k++)
                    possibility[k] = '0';
            } /* while */

            try
            {
                // With BorE 1, the rows that gained weight are listed between two dashed rules as
                // the row's digits, a tab and the row's total.
                if (BorE == 1)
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
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'\n');
                    for (j = 0; j < Numlines; j++)
                    {
                        if (sum1[j] > 0)
                        {
                            for (k = 0; k < NumVar; k++)
                            {
                                gd.Outstream.WriteByte((byte)UserDistPtr[j * NumVar + k]);
                            }
                            gd.Outstream.WriteByte((byte)'\t');
                            // The total is written as its decimal digits, one byte at a time.
                            String s = "" + sum1[j];
                            for (t = 0; t < s.Length; t++)
                            {
                                gd.Outstream.WriteByte((byte)s.ToCharArray()[t]);
                            }
                            gd.Outstream.WriteByte((byte)'\n');
                        }
                    }/* j*/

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
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // Picks the highest total. The strict comparison keeps the earliest row on a tie, and
            // count rises for each later row equal to the current best, but only while that best
            // is above 0. Example: totals 5, 0, 7, 7 give row 2, count 2 and result 7.
            count = 0;
            long max = 0;
            int winning = -1;
            for (k = 0; k < Numlines; k++)
            {
                if (max < sum1[k])
                {
                    count = 1;
                    winning = k;
                    max = sum1[k];
                }
                else if (max == sum1[k] && max > 0)
                {
                    count++;
                }
            } /* k those with maximum weight */
            // If some row scored, its digits are copied into the span; otherwise the result is 0
            // and the span stays cleared.
            if (winning >= 0 && winning < Numlines)
            {
                sum = max;
                for (k = 0; k < NumVar; k++)
                    possibility[start + k] = UserDistPtr[winning * NumVar + k];
            }
            else sum = 0;
            return sum;
        }
        /// <summary>
        /// Scores a complete vector with no unknown span. Each group whose members are all on
        /// contributes PolyContribution of its weight, which compares the group's stored digits
        /// with the vector's digits at those positions. The running total is capped at 2100000000.
        /// </summary>
        public long PolyVectorTest(int ones, char[] possibility)
        {
            long sum = 0;
            int j, i, k;
            int sense = gd.sensitivity;
            int check = 1;
            // Scratch arrays for one group: tempPtr receives the stored digits and postPtr the
            // vector's digits. The first j cells are reset to '0' at the start of each group, so a
            // group may have at most 65000 members.
            char[] tempPtr = new char[65000];
            char[] postPtr = new char[65000];
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (i = 0; i < j; i++) { tempPtr[i] = postPtr[i] = '0'; }
                i = 0;
                k = 0;
                // A group with more members than ones cannot be fully on, so its 2*j items are
                // skipped unread.
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    // The first item of a pair is a position and the second a stored value, turned
                    // into a digit character by adding 48 (value 3 becomes '3'). k counts the
                    // pairs consumed, including the one that fails, so (j - k)*2 skips the
                    // remainder.
                    while (k < j && check == 1)
                    {
                        i = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (possibility[i] >= '1')
                        {
                            tempPtr[k] = (char)(gd.bm_index.CurrentItem() + 48);
                            postPtr[k] = possibility[i];
                            check = 1;
                        }
                        else check = 0;
                        gd.bm_index.Advance();
                        k++;
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                long latestSum = 0;
                // A total above the cap is pulled back to 1500000000 before the next group is
                // added; after an addition the total is clamped to 2100000000.
                if (sum > 2100000000L) sum = 1500000000L;
                if (check == 1)
                {
                    // A group whose base weight is zero or negative adds nothing and skips
                    // PolyContribution.
                    latestSum = wt.weight(ones, j, sense, gd.N);
                    if (latestSum > 0)
                    {
                        sum += PolyContribution(tempPtr, postPtr, j, latestSum);
                    }
                    if (sum > 2100000000L) sum = 2100000000L;
                }
            }
            return sum;
        }
        /// <summary>
        /// Works like PolyVectorTest but tolerates missing positions: a group may meet up to
        /// maxNoise off positions and still count, at a reduced effective size. gd.type selects how
        /// group scores combine. The method also feeds the advisor totals in gd and, for type 1,
        /// records the winning group's segment geometry.
        /// </summary>
        public long PolyVectorTestError(int ones, char[] possibility)
        {
            long sum = 0;
            int j, i, k;
            int sense = gd.sensitivity;
            int check = 1;
            // min and minW start at 10000 and maxSense at 100 as not-yet-seen markers; the advisor
            // receives only values that fall below them.
            int min = 10000, minW = 10000, maxSense = 100;
            int segXs = 0, segYs = 0, segXl = 0, segYl = 0, segAngle = 0;
            char[] tempPtr = new char[65000];
            char[] postPtr = new char[65000];
            // The allowed misses per group are a percentage of the on count: ones 40 with blurring
            // 10 allows 4.
            int maxNoise = (ones * gd.blurring) / 100;
            int noise = 0;
            // Smallest position matched in the current group; 65000 means none has matched yet.
            int tranSegmentStart = 65000;
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            gd.bm_aux.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                // bm_aux holds five items per group: segment start x and y, lengths x and y, and
                // angle. They are read for every group, skipped ones included, so bm_aux stays
                // aligned with bm_order.
                segXs = gd.bm_aux.CurrentItem();
                gd.bm_aux.Advance();
                segYs = gd.bm_aux.CurrentItem();
                gd.bm_aux.Advance();
                segXl = gd.bm_aux.CurrentItem();
                gd.bm_aux.Advance();
                segYl = gd.bm_aux.CurrentItem();
                gd.bm_aux.Advance();
                segAngle = gd.bm_aux.CurrentItem();
                gd.bm_aux.Advance();
                for (i = 0; i < j; i++) { tempPtr[i] = postPtr[i] = '0'; }
                i = 0;
                k = 0;
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    k = 0;
                    noise = 0;
                    tranSegmentStart = 65000;
                    // An off position is tolerated while noise is below maxNoise, and the next one
                    // fails the group. Misses leave the '0' placeholders in tempPtr and postPtr.
                    while (k < j && check == 1)
                    {
                        i = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (possibility[i] >= '1')
                        {
                            tempPtr[k] = (char)(gd.bm_index.CurrentItem() + 48);
                            postPtr[k] = possibility[i];
                            check = 1;
                            if (tranSegmentStart > i) tranSegmentStart = i;
                        }
                        else if (noise < maxNoise)
                        {
                            noise++;
                        }
                        else check = 0;
                        gd.bm_index.Advance();
                        k++;
                    } /* for i */
                    // As in PolyVectorTest, k includes the failing pair, so the skip covers the
                    // rest of the group.
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                long latestSumA = 0, latestSumB = 0, latestSumC = 0;
                if (sum > 2100000000L) sum = 1500000000L;
                if (check == 1)
                {
                    {
                        // min tracks the fewest misses among the groups that passed, before their
                        // weight is known.
                        if (min > noise) min = noise;
                        // Each miss costs two from the effective size, so j 10 with 2 misses gives
                        // j2 6. With weightCut below 100, more misses than
                        // weightCut*neuralH*neuralW/800 set j2 to zero; with weightCut 50 on a 40
                        // by 40 grid that limit is 100.
                        int j2 = j - noise * 2;
                        int minLinear = gd.weightCut * gd.neuralH * gd.neuralW / 800;
                        if ((gd.weightCut < 100) && (noise > minLinear))
                        {
                            j2 = 0;
                        }
                        if (j2 < 0) j2 = 0;
                        // With segmentSize 0 the weight is taken over the whole vector. latestSumA
                        // uses the reduced size and latestSumB the full size.
                        if (gd.segmentSize == 0)
                        {
                            latestSumA = wt.weight(ones, j2, sense, gd.N);
                            latestSumB = wt.weight(ones, j, sense, gd.N);
                            if (latestSumA > 0)
                            {
                                // maxSense keeps the lowest sensitivity reported for any group
                                // with a positive reduced weight.
                                int tmpSense = wt.getSensitivity(ones, j2, sense, gd.N);
                                if ((maxSense > tmpSense)) maxSense = tmpSense;
                            }
                        }
                        else
                        {
                            int x1, y1, x2, y2;
                            int x3, y3;
                            int noOfSegment;
                            int tmp;
                            // Otherwise the weight is taken over a window on a grid of width
                            // neuralW. The window's top left is the first matched position moved
                            // left by smallTranSegmentXstart, its size is that of the small
                            // segment, and its far corner is held within 99. Example: width 20,
                            // first match 45, shift 3 and a 5 by 4 segment give x1 2, y1 2, x2 6,
                            // y2 5 and area k 20.
                            x1 = tranSegmentStart % gd.neuralW;
                            y1 = tranSegmentStart / gd.neuralW;

                            x1 -= gd.smallTranSegmentXstart;

                            x2 = x1 + (gd.smallTranSegmentx1 - gd.smallTranSegmentx0);
                            y2 = y1 + (gd.smallTranSegmenty1 - gd.smallTranSegmenty0);
                            if (x2 > 99) x2 = 99;
                            if (y2 > 99) y2 = 99;
                            k = (x2 - x1 + 1) * (y2 - y1 + 1);
                            noOfSegment = 0;
                            tmp = gd.neuralW * y2 + x2;
                            // Counts the on positions inside the window, scanning only up to the
                            // far-corner index neuralW*y2 + x2 (106 in the example); positions
                            // past it lie below or to the right of the window.
                            for (i = 0; i <= tmp; i++)
                            {
                                if (possibility[i] >= '1')
                                {
                                    x3 = i % gd.neuralW;
                                    y3 = i / gd.neuralW;
                                    if (x3 >= x1 && x3 <= x2)
                                    {
                                        if (y3 >= y1 && y3 <= y2)
                                            noOfSegment++;
                                    }
                                }
                            }
                            // The window weights are doubled, and three times the window area
                            // replaces gd.N as the size argument.
                            latestSumA = 2 * wt.weight(noOfSegment, j2, sense, k * 3);
                            latestSumB = 2 * wt.weight(noOfSegment, j, sense, k * 3);
                            if (latestSumA > 0)
                            {
                                int tmpSense = wt.getSensitivity(noOfSegment, j2, sense, k * 3);
                                if ((maxSense > tmpSense)) maxSense = tmpSense;
                            }
                        }
                        // gd.type chooses the combination. Type 0 adds the reduced weight, 1 keeps
                        // the largest and copies that group's segment values into gd, and 2 keeps
                        // the largest triple. Type 3 adds PolyContribution, 4 keeps the largest,
                        // and 5 keeps the largest triple, tested on the full-size weight but
                        // computed from the reduced one. Other values add nothing.
                        int type = gd.type;
                        if (latestSumA > 0)
                        {
                            if (type == 0)
                            {
                                sum += latestSumA;
                            }
                            else if (type == 1 && latestSumA > sum)
                            {
                                sum = latestSumA;
                                gd.xSegStart = segXs;
                                gd.ySegStart = segYs;
                                gd.xSegLength = segXl;
                                gd.ySegLength = segYl;
                                gd.segAngle = segAngle;
                            }
                            if (type == 2)
                            {
                                if (latestSumA * 3 > sum) sum = latestSumA * 3;
                            }
                            else if (type == 3)
                            {
                                sum += PolyContribution(tempPtr, postPtr, j, latestSumA);
                            }
                            else if (type == 4)
                            {
                                latestSumC = PolyContribution(tempPtr, postPtr, j, latestSumA);
                                if (latestSumC > sum) sum = latestSumC;
                            }
                        }
                        if (latestSumB > 0 && type == 5)
                        {
                            latestSumC = PolyContribution(tempPtr, postPtr, j, latestSumA);
                            if ((latestSumC * 3) > sum) sum = latestSumC * 3;
                        }
                        // The per-group clamp keeps the total within 2100000000 whichever type
                        // added to it.
                        if (sum > 2100000000L) sum = 2100000000L;
                    }
                }
                // minW tracks the fewest misses among the groups that earned a positive reduced
                // weight.
                if (latestSumA > 0 && minW > noise)
                {
                    minW = noise;
                }
            }
            // After all groups, the smallest miss count is reported as a percentage of ones when
            // it is below ones: min 2 with ones 40 adds 5 to advisorBlurringSum.
            int tmp2 = -1;
            if (min < ones)
            {
                tmp2 = (int)((min * 100L) / ones);
                gd.advisorBlurringCount++;
                gd.advisorBlurringSum += tmp2;
            }
            // minW is divided by neuralH*neuralW/800, which must be at least 1 here; on a 40 by 40
            // grid len is 2, so minW 3 becomes 1.
            if (minW < 10000)
            {
                int len = gd.neuralH * gd.neuralW / 800;
                minW /= len;
                gd.advisorIntWeightCount++;
                gd.advisorIntWeightSum += minW;
            }
            // The lowest sensitivity seen is added to the sensitivity advice only when some group
            // brought it below 100.
            if (maxSense < 100)
            {
                gd.advisorSensitivityCount++;
                gd.advisorSensitivitySum += maxSense;
            }
            return sum;
        }
        /// <summary>
        /// Scores with the same miss tolerance as PolyVectorTestError, but without bm_aux, segment
        /// windows or advisor totals. A group with no misses doubles its reduced weight.
        /// </summary>
        public long PolyVectorTestErrorOld(int ones, char[] possibility)
        {
            long sum = 0;
            int j, i, k;
            int sense = gd.sensitivity;
            int check = 1;
            char[] tempPtr = new char[65000];
            char[] postPtr = new char[65000];
            int maxNoise = (ones * gd.blurring) / 100;
            int noise = 0;
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (i = 0; i < j; i++) { tempPtr[i] = postPtr[i] = '0'; }
                i = 0;
                k = 0;
                // The same guard, pair walk and skip as PolyVectorTestError, with noise reset for
                // each examined group.
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    k = 0;
                    noise = 0;
                    while (k < j && check == 1)
                    {
                        i = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (possibility[i] >= '1')
                        {
                            tempPtr[k] = (char)(gd.bm_index.CurrentItem() + 48);
                            postPtr[k] = possibility[i];
                            check = 1;
                        }
                        else if (noise < maxNoise)
                        {
                            noise++;
                        }
                        else check = 0;
                        gd.bm_index.Advance();
                        k++;
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                long latestSumA = 0, latestSumB = 0, latestSumC = 0;
                if (sum > 2100000000L) sum = 1500000000L;
                if (check == 1)
                {
                    {
                        // j2 drops by two per miss and stops at 0. When noise is 0, j2 equals j
                        // and the weight is doubled.
                        int j2 = j - noise * 2;
                        if (j2 < 0) j2 = 0;
                        latestSumA = wt.weight(ones, j2, sense, gd.N);
                        latestSumB = wt.weight(ones, j, sense, gd.N);
                        if (noise == 0) latestSumA *= 2;
                        // Types 0, 1, 3 and 4 use the reduced weight as in PolyVectorTestError,
                        // but type 1 records no geometry. Type 2 keeps the largest full-size
                        // weight and type 5 the largest PolyContribution of it, neither tripled.
                        int type = gd.type;
                        if (latestSumA > 0)
                        {
                            if (type == 0)
                            {
                                sum += latestSumA;
                            }
                            else if (type == 1)
                            {
                                if (latestSumA > sum)
                                {
                                    sum = latestSumA;
                                }
                            }
                            else if (type == 3)
                            {
                                sum += PolyContribution(tempPtr, postPtr, j, latestSumA);
                            }
                            else if (type == 4)
                            {
                                latestSumC = PolyContribution(tempPtr, postPtr, j, latestSumA);
                                if (latestSumC > sum) sum = latestSumC;
                            }
                        }
                        if (latestSumB > 0)
                        {
                            if (type == 2)
                            {
                                if (latestSumB > sum) sum = latestSumB;
                            }
                            else if (type == 5)
                            {
                                latestSumC = PolyContribution(tempPtr, postPtr, j, latestSumB);
                                if (latestSumC > sum) sum = latestSumC;
                            }
                        }
                        if (sum > 2100000000L) sum = 2100000000L;
                    }
                }
            }
            return sum;
        }
        /// <summary>
        /// Graded version of VectorTestUserEFast. The table keeps its digits, each span cell in a
        /// group receives that group's stored digit, and outside positions feed PolyContribution.
        /// The filled span must equal a table row exactly for the group's score to count.
        /// </summary>
        public long PolyVectorTestUserEFast(int start, int Length, int ones, char[] possibility, int BorE)
        {
            int j, i;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj;
            long[] sum1 = new long[65000];
            for (jj = 0; jj < 65000; jj++) sum1[jj] = 0;
            char[] tempPtr = new char[65000];
            char[] postPtr = new char[65000];
            possibility[start] = '0';

            char[] UserDistPtr = new char[gd.n1 * gd.m1];

            try
            {
                // Loads the graded table; failure or a length mismatch writes the same error lines
                // as VectorTestUserEFast and returns 0.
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
                    gd.Outstream.WriteByte((byte)'\n');
                    return 0;
                }
                else if (NumVar != Length)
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
                    gd.Outstream.WriteByte((byte)'\n');
                    sum = 0;
                    return 0;
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }

            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            int k, t;
            long tmp;
            int tmp2;

            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();

                // Span members leave their tempPtr and postPtr cells at '0' because k advances for
                // them too, so those cells hold equal '0's on both sides.
                for (k = 0; k < j; k++)
                {
                    tempPtr[k] = postPtr[k] = '0';
                }
                k = 0;
                t = 0;
                // The same size guard as VectorTestUserEFast: the whole span switched on must
                // still be able to cover the group.
                if (ones - 1 + Length < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    for (t = 0; t < j && check == 1; t++)
                    {
                        i = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        // A span cell is set to the pair's stored digit, so two groups that need
                        // different levels at the same cell produce different spans.
                        if (i >= start && i < start + Length)
                            possibility[i] = (char)(gd.bm_index.CurrentItem() + 48);
                        else if (possibility[i] >= '1')
                        {
                            check = 1;
                            tempPtr[k] = (char)(gd.bm_index.CurrentItem() + 48);
                            postPtr[k] = possibility[i];
                        }
                        else check = 0;
                        gd.bm_index.Advance();
                        k++;
                    } /* for i */
                    // t includes the failing pair, so the skip covers exactly the unread pairs.
                    gd.bm_index.AdvanceN((j - t) * 2);
                }

                if (check == 1)
                {
                    // Span cells count as on when their digit is '1' or higher, so a stored 0
                    // leaves the cell off.
                    tmp2 = ones - 1;
                    for (k = start; k < start + Length; k++)
                    {
                        if (possibility[k] >= '1') tmp2 += 1;
                    }
                    tmp = wt.weight(tmp2, j, sense, gd.N);
                    if (tmp > 0)
                    {
                        // The contribution covers all j cells, including the placeholder cells for
                        // span members.
                        sum = PolyContribution(tempPtr, postPtr, j, tmp);
                    }
                    else sum = 0;
                    // Only a positive score is matched against the table; a span equal to no row
                    // is dropped.
                    if (sum > 0)
                    {
                        i = matchtwovector(start, Length, possibility, UserDistPtr);
                        if (i >= 0) sum1[i] += sum;
                    }
                } /*  if check == 1*/
                // The span is cleared after each group so the next group writes its own digits
                // from zero.
                for (k = start; k < start + Length; k++)
                    possibility[k] = '0';
            }/* while */

            try
            {
                if (BorE == 1)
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
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'\n');
                    for (j = 0; j < Numlines; j++)
                    {
                        if (sum1[j] > 0)
                        {
                            for (k = 0; k < NumVar; k++)
                            {
                                gd.Outstream.WriteByte((byte)UserDistPtr[j * NumVar + k]);
                            }
                            gd.Outstream.WriteByte((byte)'\t');
                            String s = "" + sum1[j];
                            for (t = 0; t < s.Length; t++)
                            {
                                gd.Outstream.WriteByte((byte)s.ToCharArray()[t]);
                            }
                            gd.Outstream.WriteByte((byte)'\n');
                        }
                    }/* j*/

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
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'-');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // Same winner rule as VectorTestUserEFast: ties count only above 0, and the winning
            // row's digits are copied into the span.
            count = 0;
            long max = 0;
            int winning = -1;
            for (k = 0; k < Numlines; k++)
            {
                if (max < sum1[k])
                {
                    count = 1;
                    winning = k;
                    max = sum1[k];
                }
                else if (max == sum1[k] && max > 0)
                {
                    count++;
                }
            } /* k those with maximum weight */
            if (winning >= 0 && winning < Numlines)
            {
                sum = max;
                for (k = 0; k < NumVar; k++)
                    possibility[start + k] = UserDistPtr[winning * NumVar + k];
            }
            else sum = 0;
            return sum;
        }
        /// <summary>
        /// Prints the chosen vector and its total with the tie count, or a single 'cannot be
        /// classified.' line when oldsum is not positive. When more than one candidate shared the
        /// best total, an extra note reports the tie and suggests more training.
        /// </summary>
        public void VectorPrintB(int count, long oldsum, char[] oldpossibility)
        {
            try
            {
                if (oldsum > 0)
                {
                    // The first gd.N cells are written with line breaks from PrintNewLine1,
                    // followed by a tab, the total, a tab and the count, then a blank line.
                    for (int i = 0; i < gd.N; i++)
                    {
                        gd.Outstream.WriteByte((byte)oldpossibility[i]);
                        PrintNewLine1(i);
                    }
                    gd.Outstream.WriteByte((byte)'\t');
                    String s = "" + oldsum;
                    for (int i = 0; i < s.Length; i++)
                    {
                        gd.Outstream.WriteByte((byte)s.ToCharArray()[i]);
                    }
                    gd.Outstream.WriteByte((byte)'\t');
                    s = "" + count;
                    for (int i = 0; i < s.Length; i++)
                    {
                        gd.Outstream.WriteByte((byte)s.ToCharArray()[i]);
                    }
                    gd.Outstream.WriteByte((byte)'\n');
                    gd.Outstream.WriteByte((byte)'\n');
                    // The tie note repeats the count before its text, so three tied candidates
                    // print '3 equal weights'.
                    if (count > 1)
                    {
                        s = "" + count;
                        for (int i = 0; i < s.Length; i++)
                        {
                            gd.Outstream.WriteByte((byte)s.ToCharArray()[i]);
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
                        gd.Outstream.WriteByte((byte)'\n');
                    }
                }
                else
                {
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
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Writes one candidate line unless sum is 0. A trailing tab and '*' mark a total at least
        /// as large as oldsum, which the 1EFast methods pass as the best seen so far.
        /// </summary>
        public void VectorPrint(long oldsum, long sum, char[] possibility)
        {
            try
            {
                if (sum == 0) return;
                for (int i = 0; i < gd.N; i++)
                {
                    gd.Outstream.WriteByte((byte)possibility[i]);
                    PrintNewLine1(i);
                }
                gd.Outstream.WriteByte((byte)'\t');
                String s = "" + sum;
                for (int i = 0; i < s.Length; i++)
                {
                    gd.Outstream.WriteByte((byte)s.ToCharArray()[i]);
                }
                // The comparison is not strict, so a candidate equal to the best so far is also
                // starred.
                if (sum >= oldsum)
                {
                    gd.Outstream.WriteByte((byte)'\t');
                    gd.Outstream.WriteByte((byte)'*');
                }
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Writes the vector and its total followed by a blank line when sum is positive; nothing
        /// is printed otherwise.
        /// </summary>
        public void RetrievalPrint(long oldsum, long sum, char[] possibility)
        {
            try
            {
                if (sum > 0)
                {
                    for (int i = 0; i < gd.N; i++)
                    {
                        gd.Outstream.WriteByte((byte)possibility[i]);
                        PrintNewLine1(i);
                    }
                    gd.Outstream.WriteByte((byte)'\t');
                    String s = "" + sum;
                    for (int i = 0; i < s.Length; i++)
                    {
                        gd.Outstream.WriteByte((byte)s.ToCharArray()[i]);
                    }
                    gd.Outstream.WriteByte((byte)'\n');
                    gd.Outstream.WriteByte((byte)'\n');
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Plain score of a complete vector: the sum of the weights of the groups whose members are
        /// all on, ignoring stored digits. Example: groups with weights 4, 6 and 9, where the
        /// second has an off member, give 13.
        /// </summary>
        public long VectorTest(int ones, char[] possibility)
        {
            long sum = 0;
            int j, i, k;
            int sense = gd.sensitivity;
            int check = 1;
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                // Groups with more members than ones are skipped unchecked, with their 2*j items
                // stepped over.
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    // Two items are consumed per member, the position and its stored value. k
                    // increments after the failing member too, so the skip covers exactly the
                    // unread pairs.
                    for (k = 0; k < j && check == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        if (possibility[i] >= '1') check = 1;
                        else check = 0;
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                }
                if (check == 1)
                {
                    sum += wt.weight(ones, j, sense, gd.N);
                }
            }
            return sum;
        }
        /// <summary>
        /// Picks the single span position whose switching on earns the most weight. A group counts
        /// for a position only if that position is the group's sole span member and all its other
        /// members are on; its weight is then added to that position's total. Each position is
        /// printed as a candidate line, then the best is set to '1' and its total returned.
        /// </summary>
        public long VectorTest1EFast(int start, int Length, int ones, char[] possibility)
        {
            int j, i;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj, k, k1 = 0, check1 = 0;
            // Totals are indexed by absolute position, so start + Length must not exceed 65000;
            // only the span cells are cleared.
            long[] sum1 = new long[65000];
            for (jj = start; jj < start + Length; jj++) sum1[jj] = 0;
            possibility[start] = '0';
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    k = 0;
                    k1 = 0;
                    for (k = 0; k < j && check == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        // check1 records the first span position met in the group, and k1 counts
                        // the group's span positions. k1 is reset only when a group is examined,
                        // so a group with no span position leaves k1 at 0 and earns nothing.
                        if (i >= start && i < start + Length)
                        {
                            if (k1 == 0)
                            {
                                check1 = i;
                                k1 = 1;
                            }
                            else
                                k1++;
                        }
                        else if (possibility[i] >= '1') check = 1;
                        else check = 0;
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                }

                if (check == 1)
                {
                    sum = wt.weight(ones, j, sense, gd.N);
                    // A group touching two or more span positions is ignored, since it cannot be
                    // credited to one choice.
                    if (check1 >= start && check1 < start + Length && k1 == 1)
                        sum1[check1] += sum;
                } /* if check */
            } /* while */
            // Each position is shown alone in the span. answer1 carries the best total so far, so
            // VectorPrint stars a line that equals or beats every earlier one, and zero totals
            // print nothing.
            long answer1 = sum1[start];
            for (jj = start; jj < start + Length; jj++)
            {
                for (k = start; k < start + Length; k++)
                    possibility[k] = '0';
                possibility[jj] = '1';
                sum = sum1[jj];
                VectorPrint(answer1, sum, possibility);
                if (sum > answer1) answer1 = sum;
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
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            // The span is cleared before the winner is marked, so at most one span cell is '1' on
            // return.
            for (jj = start; jj < start + Length; jj++)
                possibility[jj] = '0';
            // Unlike the User methods, ties are counted even when the best is 0: with all totals
            // 0, count ends as Length and the result is 0. Example: totals 0, 8, 8 from start give
            // count 2, the middle position and result 8.
            count = 0;
            long max = 0;
            int winning = -1;
            for (jj = start; jj < start + Length; jj++)
            {
                if (max < sum1[jj])
                {
                    count = 1;
                    winning = jj;
                    max = sum1[jj];
                }
                else if (max == sum1[jj]) count++;
            } /* k those with maximum weight */
            if (winning >= start && winning < start + Length)
            {
                sum = max;
                possibility[winning] = '1';
            }
            else sum = 0;
            return sum;
        }
        /// <summary>
        /// Same search as VectorTest1EFast, but each qualifying group adds PolyContribution of its
        /// weight, comparing stored and actual digits at the group's positions outside the span.
        /// </summary>
        public long PolyVectorTest1EFast(int start, int Length, int ones, char[] possibility)
        {
            int j, i;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj, k, k1 = 0, check1 = 0;
            long[] sum1 = new long[65000];
            for (jj = start; jj < start + Length; jj++) sum1[jj] = 0;
            possibility[start] = '0';
            char[] tempPtr = new char[65000];
            char[] postPtr = new char[65000];
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (k = 0; k < j; k++)
                {
                    tempPtr[k] = postPtr[k] = '0';
                }
                k = 0;
                // The size guard uses ones alone, as in VectorTest1EFast, not ones plus the span
                // length.
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    k1 = 0;
                    for (k = 0; k < j && check == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (i >= start && i < start + Length)
                        {
                            if (k1 == 0)
                            {
                                check1 = i;
                                k1 = 1;
                            }
                            else
                                k1++;
                        }
                        else if (possibility[i] >= '1')
                        {
                            // Span members leave their scratch cells at '0', since they hold no
                            // digit yet.
                            tempPtr[k] = (char)(gd.bm_index.CurrentItem() + 48);
                            postPtr[k] = possibility[i];
                            check = 1;
                        }
                        else check = 0;
                        gd.bm_index.Advance();
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                }

                // A group with a non-positive weight still passes the check and adds a 0
                // contribution.
                if (check == 1)
                {
                    long latest = wt.weight(ones, j, sense, gd.N);
                    if (latest > 0)
                    {
                        sum = PolyContribution(tempPtr, postPtr, j, latest);
                    }
                    else sum = 0;
                    if (check1 >= start && check1 < start + Length && k1 == 1)
                    {
                        sum1[check1] += sum;
                    }
                } /* if check */
            } /* while */
            // Printing and winner selection follow VectorTest1EFast, including tie counting at 0.
            long answer1 = sum1[start];
            for (jj = start; jj < start + Length; jj++)
            {
                for (k = start; k < start + Length; k++)
                    possibility[k] = '0';
                possibility[jj] = '1';
                sum = sum1[jj];
                VectorPrint(answer1, sum, possibility);
                if (sum > answer1) answer1 = sum;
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
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            for (jj = start; jj < start + Length; jj++)
                possibility[jj] = '0';
            count = 0;
            long max = 0;
            int winning = -1;
            for (jj = start; jj < start + Length; jj++)
            {
                if (max < sum1[jj])
                {
                    count = 1;
                    winning = jj;
                    max = sum1[jj];
                }
                else if (max == sum1[jj]) count++;
            } /* k those with maximum weight */
            if (winning >= start && winning < start + Length)
            {
                sum = max;
                possibility[winning] = '1';
            }
            else sum = 0;
            return sum;
        }
        /// <summary>
        /// Same search as VectorTest1EFast for group lists holding one bm_index item per member, so
        /// members are read and skipped one item at a time. Besides printing, each position with a
        /// positive total is passed to gd through abm31a, abm31a2, abm31b and abm31b2 as its offset
        /// within the span and its total. After the last position, -1 is passed through abm31a2.
        /// </summary>
        public long VectorTest1EFast31(int start, int Length, int ones, char[] possibility)
        {
            int j, i;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj, k, k1 = 0, check1 = 0;
            long[] sum1 = new long[65000];
            for (jj = start; jj < start + Length; jj++) sum1[jj] = 0;
            possibility[start] = '0';
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                // A skipped group advances j items here, not 2*j.
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j); }
                else
                {
                    check = 1;
                    k = 0;
                    k1 = 0;
                    for (k = 0; k < j && check == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        if (i >= start && i < start + Length)
                        {
                            if (k1 == 0)
                            {
                                check1 = i;
                                k1 = 1;
                            }
                            else
                                k1++;
                        }
                        else if (possibility[i] >= '1') check = 1;
                        else check = 0;
                        gd.bm_index.Advance();
                    } /* for i */
                    // k includes the failing member, so j - k items remain to skip.
                    gd.bm_index.AdvanceN(j - k);
                }

                if (check == 1)
                {
                    sum = wt.weight(ones, j, sense, gd.N);
                    if (check1 >= start && check1 < start + Length && k1 == 1)
                        sum1[check1] += sum;
                } /* if check */
            } /* while */
            long answer1 = sum1[start];
            for (jj = start; jj < start + Length; jj++)
            {
                for (k = start; k < start + Length; k++)
                    possibility[k] = '0';
                possibility[jj] = '1';
                sum = sum1[jj];
                VectorPrint(answer1, sum, possibility);
                if (sum > answer1) answer1 = sum;
                // Offsets are relative to start, so the first span cell is reported as 0.
                if (sum1[jj] > 0)
                {
                    gd.abm31a();
                    gd.abm31a2(jj - start);
                    gd.abm31b();
                    gd.abm31b2(sum1[jj]);
                }
                if (jj == start + Length - 1)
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
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
            for (jj = start; jj < start + Length; jj++)
                possibility[jj] = '0';
            count = 0;
            long max = 0;
            int winning = -1;
            for (jj = start; jj < start + Length; jj++)
            {
                if (max < sum1[jj])
                {
                    count = 1;
                    winning = jj;
                    max = sum1[jj];
                }
                else if (max == sum1[jj]) count++;
            } /* k those with maximum weight */
            if (winning >= start && winning < start + Length)
            {
                sum = max;
                possibility[winning] = '1';
            }
            // When no position scored, the returned value is the one left by the printing loop:
            // the total of the last span position.
            return sum;
        }
        /// <summary>
        /// Makes the same choice as VectorTest1EFast without printing. It fills the per-position
        /// totals, sets the best to '1' and returns its total; other span cells keep their content,
        /// apart from start, which is cleared.
        /// </summary>
        public long VectorTest1BFast(int start, int Length, int ones, char[] possibility)
        {
            int j, i;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj, k, k1 = 0, check1 = 0;
            long[] sum1 = new long[65000];
            for (jj = start; jj < start + Length; jj++) sum1[jj] = 0;
            possibility[start] = '0';
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                k = 0;
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    k = 0;
                    k1 = 0;
                    for (k = 0; k < j && check == 1; k++)
                    {
                        i = gd.bm_index.CurrentItem();
                        if (i >= start && i < start + Length)
                        {
                            if (k1 == 0)
                            {
                                check1 = i;
                                k1 = 1;
                            }
                            else
                                k1++;
                        }
                        else if (possibility[i] >= '1') check = 1;
                        else check = 0;
                        gd.bm_index.Advance();
                        gd.bm_index.Advance();
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                }

                if (check == 1)
                {
                    sum = wt.weight(ones, j, sense, gd.N);
                    if (check1 >= start && check1 < start + Length && k1 == 1)
                        sum1[check1] += sum;
                } /* if check */
            } /* while */
            // Ties are counted at 0 here as well, so an all-zero span leaves count at Length.
            count = 0;
            long max = 0;
            int winning = -1;
            for (jj = start; jj < start + Length; jj++)
            {
                if (max < sum1[jj])
                {
                    count = 1;
                    winning = jj;
                    max = sum1[jj];
                }
                else if (max == sum1[jj]) count++;
            } /* k those with maximum weight */
            if (winning >= start && winning < start + Length)
            {
                sum = max;
                possibility[winning] = '1';
            }
            else sum = 0;
            return sum;
        }
        /// <summary>
        /// Graded form of VectorTest1BFast: each qualifying group adds PolyContribution of its
        /// weight, and nothing is printed.
        /// </summary>
        public long PolyVectorTest1BFast(int start, int Length, int ones, char[] possibility)
        {
            int j, i;
            int sense = gd.sensitivity;
            int check = 1;
            long sum = 0;
            int jj, k, k1 = 0, check1 = 0;
            long[] sum1 = new long[65000];
            for (jj = start; jj < start + Length; jj++) sum1[jj] = 0;
            possibility[start] = '0';
            char[] tempPtr = new char[65000];
            char[] postPtr = new char[65000];
            gd.bm_order.Reset();
            gd.bm_index.Reset();
            sum = 0;
            while (gd.bm_order.CurrentItem() != NeuralNetParametersSeg.EOL)
            {
                check = 1;
                j = gd.bm_order.CurrentItem();
                gd.bm_order.Advance();
                for (k = 0; k < j; k++)
                {
                    tempPtr[k] = postPtr[k] = '0';
                }
                k = 0;
                if (ones < j) { check = 0; gd.bm_index.AdvanceN(j * 2); }
                else
                {
                    check = 1;
                    k1 = 0;
                    // k counts the pairs consumed, span members included, so (j - k)*2 skips the
                    // rest.
                    while (k < j && check == 1)
                    {
                        i = gd.bm_index.CurrentItem();
                        gd.bm_index.Advance();
                        if (i >= start && i < start + Length)
                        {
                            if (k1 == 0)
                            {
                                check1 = i;
                                k1 = 1;
                            }
                            else
                            {
                                k1++;
                            }
                        }
                        else if (possibility[i] >= '1')
                        {
                            check = 1;
                            tempPtr[k] = (char)(gd.bm_index.CurrentItem() + 48);
                            postPtr[k] = possibility[i];
                        }
                        else check = 0;
                        gd.bm_index.Advance();
                        k++;
                    } /* for i */
                    gd.bm_index.AdvanceN((j - k) * 2);
                } /* if else */

                if (check == 1)
                {
                    long latest = wt.weight(ones, j, sense, gd.N);
                    if (latest > 0)
                    {
                        sum = PolyContribution(tempPtr, postPtr, j, latest);
                    }
                    else sum = 0;
                    if (check1 >= start && check1 < start + Length && k1 == 1)
                        sum1[check1] += sum;
                } /* if check */
            } /* while */
            count = 0;
            long max = 0;
            int winning = -1;
            for (jj = start; jj < start + Length; jj++)
            {
                if (max < sum1[jj])
                {
                    count = 1;
                    winning = jj;
                    max = sum1[jj];
                }
                else if (max == sum1[jj]) count++;
            } /* k those with maximum weight */
            if (winning >= start && winning < start + Length)
            {
                sum = max;
                possibility[winning] = '1';
            }
            else sum = 0;
            return sum;
        }
        /// <summary>
        /// Writes the binary form of i into the span held in the fields start and Length, lowest
        /// bit at start, and returns the count of on cells in the whole vector. Example: i 6 with
        /// Length 3 gives '0', '1', '1'. Bits of i beyond Length are dropped.
        /// </summary>
        public int VectorGenerate(int i, char[] possibility)
        {
            int k = i;
            int j;
            int count = 0;
            for (j = start; j < start + Length; j++)
            {
                possibility[j] = (char)(k % 2 + '0');
                k = k / 2;
            }
            // The count covers all gd.N cells, so on positions outside the span are included.
            for (j = 0; j < gd.N; j++)
                if (possibility[j] >= '1') count++;
            return count;
        }
        /// <summary>
        /// Clears the span and switches on position i, then returns the vector's on count, or 0
        /// when there is no span. i is an absolute index, not an offset into the span.
        /// </summary>
        public int VectorGenerate1(int i, char[] possibility)
        {
            if (Length < 1) return 0;
            int k;
            int count = 0;
            for (k = start; k < start + Length; k++)
            {
                possibility[k] = '0';
            }
            possibility[i] = '1';
            for (k = 0; k < gd.N; k++)
                if (possibility[k] >= '1') count++;
            return count;
        }
        /// <summary>
        /// Returns -1 when the span has more than one cell; otherwise it returns the on count of
        /// the whole vector, which is left unchanged.
        /// </summary>
        public int VectorRetrievalInit(int i, char[] possibility)
        {
            if (Length > 1) return (-1);
            int k;
            int count = 0;
            for (k = 0; k < gd.N; k++)
                if (possibility[k] >= '1') count++;
            return count;
        }  /* computes the count value */
        /// <summary>
        /// Clears the span and switches on the absolute positions i and j; equal positions are
        /// counted once.
        /// </summary>
        public int VectorGenerate2(int i, int j, char[] possibility)
        {
            if (Length < 1) return 0;
            int k;
            int count = 0;
            for (k = start; k < start + Length; k++)
                possibility[k] = '0';
            possibility[i] = possibility[j] = '1';
            for (k = 0; k < gd.N; k++)
                if (possibility[k] >= '1') count++;
            return count;
        }
        /// <summary>
        /// Three-position form of VectorGenerate2; coinciding positions are counted once.
        /// </summary>
        public int VectorGenerate3(int i1, int i2, int i3, char[] possibility)
        {
            if (Length < 1) return 0;
            int k;
            int count = 0;
            for (k = start; k < start + Length; k++)
                possibility[k] = '0';
            possibility[i1] = possibility[i2] = possibility[i3] = '1';
            for (k = 0; k < gd.N; k++)
                if (possibility[k] >= '1') count++;
            return count;
        }
        /// <summary>
        /// Four-position form of VectorGenerate2, with the same counting over all gd.N cells.
        /// </summary>
        public int VectorGenerate4(int i1, int i2, int i3, int i4, char[] possibility)
        {
            if (Length < 1) return 0;
            int k;
            int count = 0;
            for (k = start; k < start + Length; k++)
                possibility[k] = '0';
            possibility[i1] = possibility[i2] = possibility[i3] = possibility[i4] = '1';
            for (k = 0; k < gd.N; k++)
                if (possibility[k] >= '1') count++;
            return count;
        }
        /// <summary>
        /// Copies the first gd.N cells, so later changes to possibility leave oldpossibility as it
        /// was.
        /// </summary>
        internal void VectorInit(char[] possibility, char[] oldpossibility)
        {
            int i;

            for (i = 0; i < gd.N; i++)
                oldpossibility[i] = possibility[i];
        }
        /// <summary>
        /// Reads one vector of gd.N cells from gd.InstreamR, echoes it to the output, and records
        /// the span of 'x' cells in start and Length. ch is the first cell, already read by the
        /// caller, and bytes other than digits and 'x' between cells are skipped. Length counts
        /// every 'x', so only a contiguous run gives a covering span: 'x' at 3 and 5 give start 3
        /// and Length 2, the span 3..4.
        /// </summary>
        public void ReadOneVector(int ch, char[] possibility)
        {
            int i;
            start = -1;
            Length = 0;
            try
            {
                if (ch == 'x')
                {
                    start = 0;
                    Length = 1;
                }
                possibility[0] = (char)ch;
                // Each cell is written before the next is read, with PrintNewLine(i) between them,
                // so a break it emits lands just before cell i.
                for (i = 1; i < gd.N; i++)
                {
                    gd.Outstream.WriteByte((byte)ch);
                    PrintNewLine(i);
                    ch = gd.InstreamR.ReadByte();
                    while (!Char.IsDigit((char)ch) && ch != 'x' && ch != -1)
                    {
                        ch = gd.InstreamR.ReadByte();
                    }
                    // At end of input a message is shown and the cell keeps its previous content;
                    // later reads also return -1.
                    if (ch == -1)
                    {
                        appendText("RecognitionClass: Vector incomplete!\n");
                    }
                    else
                    {
                        if (ch == 'x')
                        {
                            if (start == -1)
                            {
                                start = i;
                                Length = 1;
                            }
                            else
                            {
                                Length++;
                            }
                        }
                        possibility[i] = (char)ch;
                    } /* else */
                } /* for */
                // The last cell is written after the loop, and a newline ends the echoed vector.
                gd.Outstream.WriteByte((byte)ch);
                gd.Outstream.WriteByte((byte)'\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Same parsing and span tracking as ReadOneVector, without the echo or the end-of-input
        /// message.
        /// </summary>
        public void RetrievalRead(int ch, char[] possibility)
        {
            int i;
            start = -1;
            Length = 0;
            try
            {
                if (ch == 'x')
                {
                    start = 0;
                    Length = 1;
                }
                possibility[0] = (char)ch;
                for (i = 1; i < gd.N; i++)
                {
                    ch = gd.InstreamR.ReadByte();
                    while (!Char.IsDigit((char)ch) && ch != 'x' && ch != -1)
                        ch = gd.InstreamR.ReadByte();
                    if (ch == 'x')
                    {
                        if (start == -1)
                        {
                            start = i;
                            Length = 1;
                        }
                        else
                        {
                            Length++;
                        }
                    }
                    possibility[i] = (char)ch;
                } /* for */
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Decides where an echoed vector wraps, for a call made before cell i is written. With
        /// bm_line positive, breaks come at bm_line2 and every bm_line cells after it: bm_line2 8
        /// and bm_line 8 break before cells 8, 16 and 24. Otherwise the breaks come at up to four
        /// fixed positions, bm_line2 to bm_line5. Each break is a newline and a tab.
        /// </summary>
        private void PrintNewLine(int i)
        {
            try
            {
                if (gd.bm_line > 0)
                {
                    if (i == gd.bm_line2)
                    {
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                    else if (i > gd.bm_line2 && (i - gd.bm_line2) % gd.bm_line == 0)
                    {
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                }
                else
                {
                    if (i == gd.bm_line2 || i == gd.bm_line3 || i == gd.bm_line4 || i == gd.bm_line5)
                    {
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Same layout for a call made after cell j is written, hence the shift by one. With
        /// bm_line2 8 and bm_line 8 the breaks follow cells 7, 15 and 23, matching PrintNewLine.
        /// </summary>
        internal void PrintNewLine1(int j)
        {
            try
            {
                if (gd.bm_line > 0)
                {
                    if (j == gd.bm_line2 - 1)
                    {
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                    else if (j > gd.bm_line2 - 1 && (j - gd.bm_line2 + 1) % gd.bm_line == 0)
                    {
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                }
                else
                {
                    if (j == gd.bm_line2 - 1 || j == gd.bm_line3 - 1 || j == gd.bm_line4 - 1 || j == gd.bm_line5 - 1)
                    {
                        gd.Outstream.WriteByte((byte)'\n');
                        gd.Outstream.WriteByte((byte)'\t');
                    }
                }
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File:\n" + e.ToString());
            }
        }
        /// <summary>
        /// Consumes the recognition file up to and including the second '*', leaving gd.InstreamR
        /// at the first byte after the comment section; it must follow OpenRecognitionFile. A
        /// missing star just runs to end of input.
        /// </summary>
        public void SkipComment()
        {
            try
            {
                int ch = gd.InstreamR.ReadByte(); /* * */
                while (ch != '*' && ch != -1) ch = gd.InstreamR.ReadByte();
                ch = gd.InstreamR.ReadByte();
                while (ch != '*' && ch != -1) ch = gd.InstreamR.ReadByte();
            }
            catch (IOException)
            {
                error("I/O Exception: Read Recognition File");
            }
        }
        /// <summary>
        /// Opens gd.recognition1 into gd.InstreamR; returns 0 on success and 1 after reporting an
        /// IOException.
        /// </summary>
        public int OpenRecognitionFile()
        {
            try
            {
                gd.InstreamR = File.OpenRead(gd.recognition1);
            }
            catch (IOException)
            {
                error("I/O Exception: Recognition File");
                return (1);
            }
            return (0);
        }
        /// <summary>
        /// Creates gd.Outputfilename, replacing any existing contents, and stores the stream in
        /// gd.Outstream; returns 1 after reporting an IOException.
        /// </summary>
        public int OpenOutputFile()
        {
            try
            {
                gd.Outstream = File.Create(gd.Outputfilename);
            }
            catch (IOException)
            {
                error("I/O Exception: Output File");
                return (1);
            }
            return (0);
        }
        /// <summary>
        /// Returns a fixed information string.
        /// </summary>
        public string getAppletInfo()
        {
            return ("http://peldador.example: What are you doing?");
        }
        /// <summary>
        /// This lower-case toString is an ordinary method and does not override Object.ToString, so
        /// string conversions of the engine do not use it.
        /// </summary>
        public string toString()
        {
            return ("http://peldador.example: What are you doing?");
        }
        /// <summary>
        /// Forwards text to gd's appendText, the single sink for this class's messages.
        /// </summary>
        void appendText(String s)
        {
            gd.appendText(s);
        }
    }
}
