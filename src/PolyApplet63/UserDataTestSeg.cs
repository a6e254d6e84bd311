/*
 * Checks the text data files a neural net is trained and run on, reading each one byte by byte
 * through a shared NeuralNetParametersSeg object. That object supplies the file names, receives
 * the parsed sizes (N, n1, m1) and collects every error message. Each input must hold a comment
 * section between two '*' characters, and any bytes before the first '*' are skipped. The training
 * and distribution checks then parse a leading count, while the recognition checks rely on gd.N
 * already holding the row width, as the training checks set it. Only digit bytes, and 'x' cells in
 * recognition rows, count as values; bm_recognitionDtestUser records where the 'x' run sits into
 * p.x1 and p.x2, and bm_trainDtestUser2 copies those columns of each training row into a new user
 * distribution file in the layout bm_userdistDtest accepts.
 */
using Peldador.TransApplet80.NeuralNetInterface80;
using System;
using System.IO;

namespace Peldador.PolyApplet63
{
    class UserDataTestSeg
    {
        /// <summary>
        /// Shared parameter object: supplies the input and output file names, receives the parsed
        /// row width N and the distribution counts n1 and m1, and takes every error message through
        /// appendText.
        /// </summary>
        private NeuralNetParametersSeg gd;

        public UserDataTestSeg(NeuralNetParametersSeg gd)
        {
            // Keeps the caller's object rather than a copy of its values, so widths and counts
            // parsed here are seen by every other holder of the same object.
            this.gd = gd;
        }
        // check the format of the Training Input File
        public int bm_trainDtest()
        {
            // Returns 0 when the training file has a comment section, a width N from 6 to
            // 1,000,000 and a digit count that is a nonzero multiple of N; codes 1 to 8 name the
            // step that failed. gd.N is written as soon as it is parsed, even if a later check
            // fails.
            int char1;
            Stream f1;
            // totalc counts the digit bytes after the width, and errorc takes the remainder of
            // that count divided by N.
            long totalc = 0, errorc;
            try
            {
                f1 = File.OpenRead(gd.Trainfilename);
            }
            catch (IOException e)
            {
                error("Test User Data: Cannot Open Training File\n " + e);
                return 1;
            }

            String temp;
            try
            {
                // Skips everything up to the first '*'. ReadByte returns -1 at end of stream,
                // which the loop tests alongside the '*'.
                char1 = f1.ReadByte();
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Training File/Missing comment section :* ... *\n");
                    return 2;
                }
                // Steps past the opening '*' so the next loop cannot stop on it; if the byte right
                // after it is already '*', as in "**", that loop ends at once and the comment is
                // empty.
                char1 = f1.ReadByte();
                if (char1 == -1)
                {
                    error("Test User Data: Training File/Comment Section: Missing second *\n");
                    return 3;
                }

                // Finds the closing '*'; everything between the two stars, newlines included, is
                // ignored.
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }

                if (char1 == -1)
                {
                    error("Test User Data: Training File/ Comment Section: Missing second *\n");
                    return 3;
                }

                // randomly skip any character until next field

                // read the number of neurons:
                temp = "";
                // Skips any non-digit bytes after the comment to reach the width. (char)-1 is not
                // a digit, so the end-of-stream test has to sit inside the loop or it would never
                // stop.
                char1 = f1.ReadByte();
                while (char.IsDigit((char)char1) == false)
                {
                    if (char1 == -1)
                    {
                        error("Test User Data: Training File/Neuron Number Section\n");
                        return 4;
                    }
                    char1 = f1.ReadByte();
                }
                // Collects consecutive digits; for "*c* 12 ..." temp becomes "12" and char1 is
                // left on the space after it, which is where digit counting starts.
                while (char.IsDigit((char)char1) == true)
                {
                    temp = temp + (char)char1;
                    char1 = f1.ReadByte();
                }
                // TryParse fails on values too large for an int, and the -1 fallback then falls
                // into the range check below and returns 5.
                if (!Int32.TryParse(temp, out gd.N)) gd.N = -1;

                if (gd.N < 6 || gd.N > 1000000)
                {
                    error("Test User Data: Training File/Neuron Number Out of Range\n");
                    return 5;
                }
                // char1 is the byte that ended the width digits; end of stream there means nothing
                // follows the width.
                if (char1 == -1)
                {
                    error("Test User Data: Training File/No Data\n");
                    return 6;
                }

                // done with reading , right now, data does not have to  number

                totalc = 0;
                // Counts each digit byte as one value; spaces, newlines, signs and any other bytes
                // are skipped, so "1 0" and "10" both count as two values.
                while (char1 != -1)
                {
                    if (char.IsDigit((char)char1))
                    {
                        totalc++;
                    }
                    char1 = f1.ReadByte();
                }
                f1.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Training File" + e + "\n");
            }
            // Zero here means the rest of the file held bytes but no digits.
            if (totalc == 0)
            {
                error("Test User Data: Training File/No Data\n");
                return 6;
            }
            // Rows must be complete: with N = 6, 12 digits give remainder 0 and pass, while 13
            // give remainder 1 and return 8 after both counts are reported.
            errorc = totalc % gd.N;
            if (errorc != 0)
            {
                error("variable = " + totalc + "\n");
                error("columns = " + gd.N + "\n");
                error("Test User Data: Training File:\n The last training vector(2) is not complete\n");
                return 8;
            }

            return 0;
        }

        public int bm_recognitionDtest()
        {
            // Checks the recognition file against the width already in gd.N without reading a
            // width from the file. After the comment section it reads rows of N cells, each a
            // digit or 'x', and within a row the 'x' cells must form one unbroken run. Returns 0,
            // or 1, 2, 3, 5, 6, 8 or 9 for the step that failed.
            int char1, state;
            Stream f1;
            long totalc = 0, errorc;
            try
            {
                f1 = File.OpenRead(gd.recognition1);
            }
            catch (IOException e)
            {
                error("Test User Data: Cannot Open Recognition File\n " + e);
                return 1;
            }
            try
            {
                char1 = f1.ReadByte();
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Recognition File:\n Missing comment section :* ... *\n");
                    return 2;
                }
                // Unlike the training check, end of stream right after the first '*' is not tested
                // here; the loop below stops on -1 and the result is reported as a missing second
                // star with code 3.
                char1 = f1.ReadByte();

                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }

                if (char1 == -1)
                {
                    error("Test User Data: Recognition File:\n Comment Section: Missing second *\n");
                    return 3;
                }

                // gd.N must already have been set by a training check; an unset or out-of-range
                // width stops here with code 5.
                if (gd.N < 6 || gd.N > 1000000)
                {
                    error("Test User Data: Training File/Neuron Number Out of Range\n");
                    return 5;
                }

                // done with reading , right now, data does not have to  number
                char1 = f1.ReadByte();
                // Skips to the first data cell, which is a digit or 'x' (byte 120); reaching end
                // of stream first means there is no data.
                while (!char.IsDigit((char)char1) && (char1 != 120 && char1 != -1))
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Recognition File:\nNo Data\n");
                    return 6;
                }
                totalc = 0;
                // Each pass of the outer loop reads one row: errorc counts the cells of the
                // current row and state restarts at 0, so the single-run rule applies within a
                // row, not across rows.
                while (char1 != -1)
                {

                    errorc = 0;
                    state = 0;

                    // read one row

                    while (errorc < gd.N && char1 != -1)
                    {
                        // State 0 means no 'x' yet in this row, 1 means inside the 'x' run and 2
                        // means the run has ended. Each digit or 'x' counts as one cell; other
                        // bytes are skipped without a change of state.
                        switch (state)
                        {
                            case 0:
                                if (char.IsDigit((char)char1))
                                {
                                    state = 0;
                                    totalc++;
                                    errorc++;
                                }
                                else if (char1 == 'x')
                                {
                                    state = 1;
                                    totalc++;
                                    errorc++;
                                }
                                else
                                {
                                    state = 0;
                                }
                                break;
                            // A digit after the run moves to state 2, and from then on any 'x' in
                            // the same row breaks the run.
                            case 1:
                                if (char1 == 'x')
                                {
                                    state = 1;
                                    totalc++;
                                    errorc++;
                                }
                                else if (char.IsDigit((char)char1))
                                {
                                    state = 2;
                                    totalc++;
                                    errorc++;
                                }
                                else
                                {
                                    state = 1;
                                }
                                break;
                            // Example with N = 6: "12xx34" passes through states 0,0,1,1,2,2,
                            // while "1x2x34" reaches state 2 at the '2' and fails with code 8 at
                            // the second 'x'.
                            case 2:
                                if (char.IsDigit((char)char1))
                                {
                                    state = 2;
                                    totalc++;
                                    errorc++;
                                }
                                else
                                {
                                    if (char1 == 'x')
                                    {
                                        error("Test User Data: Recognition File:\n xxx...xx must be together\n");
                                        return 8;
                                    }
                                    state = 2;
                                }
                                break;
                            default:
                                break;
                        }
                        char1 = f1.ReadByte();
                    }

                }
                f1.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition File" + e + "\n");
            }
            // totalc counts every cell, digits and 'x' alike, so a short last row leaves a
            // remainder and returns 9.
            errorc = totalc % gd.N;
            if (errorc != 0)
            {
                error("variable = " + totalc + "\n");
                error("columns = " + gd.N + "\n");
                error("Test User Data: Recognition File:\n The last recognition vector(3) is not complete\n");
                return 9;
            }
            return 0;
        }

        // check the format of the User Distribution File 
        internal int bm_userdistDtest()
        {
            // Checks the user distribution file: a comment section, then two counts read into
            // gd.n1 and gd.m1, then at least n1 * m1 digits. Digits beyond that product are
            // accepted. The layout matches what bm_trainDtestUser2 writes.
            int char1;
            Stream f1;
            long totalc = 0;
            try
            {
                f1 = File.OpenRead(gd.UserDistfilename);
            }
            catch (IOException)
            {
                error("Test User Data: Cannot Open User Distribution File\n");
                return 1;
            }


            String temp;

            try
            {
                char1 = f1.ReadByte();
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
                    return 2;
                }
                char1 = f1.ReadByte();

                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }

                if (char1 == -1)
                {
                    error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
                    return 3;
                }

                // randomly skip any character until next field

                // read the number of neurons:
                temp = "";
                // Reads the byte after the closing '*'; if the stream ends there, code 4 is
                // returned before the digit search.
                char1 = f1.ReadByte();
                if (char1 == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons \n");
                    return 4;
                }
                while (char.IsDigit((char)char1) == false)
                {
                    if (char1 == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons\n");
                        return 4;
                    }
                    char1 = f1.ReadByte();
                }
                while (char.IsDigit((char)char1) == true)
                {
                    temp = temp + (char)char1;
                    char1 = f1.ReadByte();
                }
                // A value that does not parse becomes -1, and gd.n1 must lie between 1 and
                // 1,000,000.
                if (!Int32.TryParse(temp, out gd.n1)) gd.n1 = -1;
                if (gd.n1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput neurons, " + gd.n1 + ", is out of range\n");
                    return 5;
                }

                // read the different Output patterns:
                temp = "";
                // Consumes the byte that ended the first count before searching for the second;
                // with a single separator, as in "4 3", this byte is already the first digit of
                // the second count.
                char1 = f1.ReadByte();
                if (char1 == -1)
                {
                    error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns \n");
                    return 4;
                }
                while (char.IsDigit((char)char1) == false)
                {
                    if (char1 == -1)
                    {
                        error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns\n");
                        return 4;
                    }
                    char1 = f1.ReadByte();
                }
                while (char.IsDigit((char)char1) == true)
                {
                    temp = temp + (char)char1;
                    char1 = f1.ReadByte();
                }
                // The second count is parsed into gd.m1 the same way, with -1 when parsing fails.
                if (!Int32.TryParse(temp, out gd.m1)) gd.m1 = -1;
                if (gd.m1 < 1 || gd.n1 > 1000000)
                {
                    error("Test User Data: User Distribution File\n The number of ouput patterns, " + gd.m1 + ", is out of range\n");
                    return 5;
                }

                // done with reading , right now, data does not have to  number

                if (char1 == -1)
                {
                    error("Test User Data: User Distribution File\n No Data\n");
                    return 6;
                }
                totalc = 0;
                // Counts digit bytes only, as the training check does; other bytes are skipped.
                while (char1 != -1)
                {
                    if (char.IsDigit((char)char1))
                    {
                        totalc++;
                    }
                    char1 = f1.ReadByte();
                }
                f1.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: User Distribution File" + e + "\n");
            }

            // Example: n1 = 2 and m1 = 3 need at least 6 digits; 5 digits return 8, while 6 or
            // more pass.
            if (totalc < gd.n1 * gd.m1)
            {
                error("Test User Data: User Distribution File\n The last pattern is not complete\n");
                return 8;
            }
            return 0;
        }

        internal int bm_trainDtestUser1(abmParameter rows)
        {
            // Runs the same checks and codes as bm_trainDtest, and only when they all pass stores
            // the number of training rows in rows.x1.
            int char1;
            Stream f1;
            long totalc = 0, errorc;
            try
            {
                f1 = File.OpenRead(gd.Trainfilename);
            }
            catch (IOException)
            {
                error("Test User Data: Cannot Open Training File\n");
                return 1;
            }

            String temp;
            try
            {
                char1 = f1.ReadByte();
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Training File/Missing comment section :* ... *\n");
                    return 2;
                }
                char1 = f1.ReadByte();
                if (char1 == -1)
                {
                    error("Test User Data: Training File/Comment Section: Missing second *\n");
                    return 3;
                }

                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }

                if (char1 == -1)
                {
                    error("Test User Data: Training File/ Comment Section: Missing second *\n");
                    return 3;
                }

                // randomly skip any character until next field

                // read the number of neurons:
                temp = "";
                char1 = f1.ReadByte();
                while (char.IsDigit((char)char1) == false)
                {
                    if (char1 == -1)
                    {
                        error("Test User Data: Training File/Neuron Number Section\n");
                        return 4;
                    }
                    char1 = f1.ReadByte();
                }
                while (char.IsDigit((char)char1) == true)
                {
                    temp = temp + (char)char1;
                    char1 = f1.ReadByte();
                }
                if (!Int32.TryParse(temp, out gd.N)) gd.N = -1;

                if (gd.N < 6 || gd.N > 1000000)
                {
                    error("Test User Data: Training File/Neuron Number Out of Range\n");
                    return 5;
                }
                if (char1 == -1)
                {
                    error("Test User Data: Training File/No Data\n");
                    return 6;
                }

                // done with reading , right now, data does not have to  number

                totalc = 0;
                while (char1 != -1)
                {
                    if (char.IsDigit((char)char1))
                    {
                        totalc++;
                    }
                    char1 = f1.ReadByte();
                }
                f1.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Training File" + e + "\n");
            }
            if (totalc == 0)
            {
                error("Test User Data: Training File/No Data\n");
                return 6;
            }
            errorc = totalc % gd.N;
            if (errorc != 0)
            {
                error("variable = " + totalc + "\n");
                error("columns = " + gd.N + "\n");
                error("Test User Data: Training File:\n The last training vector(4) is not complete\n");
                return 8;
            }
            // Rows are digits divided by width: 18 digits with N = 6 give rows.x1 = 3. The
            // division is exact because the remainder check above has passed.
            rows.x1 = (int)(totalc / gd.N);

            return 0;
        }

        internal int bm_trainDtestUser2(abmParameter p)
        {
            // Validates the training file as bm_trainDtest does while writing a new user
            // distribution file to gd.UserDistfilename. The output holds an empty comment section,
            // the numbers p.x2 and p.x3, then from each training row the p.x2 digits starting at
            // column p.x1, one row per line. p.x1 and p.x2 are the fields bm_recognitionDtestUser
            // fills with the start and length of the 'x' run.
            int char1;
            Stream f1;
            Stream of2;
            long totalc = 0, errorc;
            long total;
            int i;
            try
            {
                f1 = File.OpenRead(gd.Trainfilename);
            }
            catch (IOException)
            {
                error("Test User Data: Cannot Open Training File\n");
                return 1;
            }
            try
            {
                // Creating the output replaces any existing file at that path, and this happens
                // before the training file is parsed.
                of2 = File.Create(gd.UserDistfilename);
            }
            catch (IOException)
            {
                error("Test User Data: Cannot Open Output Files.\n");
                return 1;
            }
            String temp;
            try
            {
                char1 = f1.ReadByte();
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Training File/Missing comment section :* ... *\n");
                    return 2;
                }
                char1 = f1.ReadByte();
                if (char1 == -1)
                {
                    error("Test User Data: Training File/Comment Section: Missing second *\n");
                    return 3;
                }

                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }

                if (char1 == -1)
                {
                    error("Test User Data: Training File/ Comment Section: Missing second *\n");
                    return 3;
                }

                // randomly skip any character until next field

                // read the number of neurons:
                temp = "";
                char1 = f1.ReadByte();
                while (char.IsDigit((char)char1) == false)
                {
                    if (char1 == -1)
                    {
                        error("Test User Data: Training File/Neuron Number Section\n");
                        return 4;
                    }
                    char1 = f1.ReadByte();
                }
                while (char.IsDigit((char)char1) == true)
                {
                    temp = temp + (char)char1;
                    char1 = f1.ReadByte();
                }
                if (!Int32.TryParse(temp, out gd.N)) gd.N = -1;

                if (gd.N < 6 || gd.N > 1000000)
                {
                    error("Test User Data: Training File/Neuron Number Out of Range\n");
                    return 5;
                }
                if (char1 == -1)
                {
                    error("Test User Data: Training File/No Data\n");
                    return 6;
                }


                // write out the comment section

                of2.WriteByte((byte)'*');
                // Together with the '*' before it, this writes the comment section "*\n*\n" that
                // bm_userdistDtest looks for.
                of2.WriteByte((byte)'\n');
                of2.WriteByte((byte)'*');
                of2.WriteByte((byte)'\n');

                // Writes p.x2 and then p.x3 as decimal text separated by a space; bm_userdistDtest
                // reads them back as gd.n1 and gd.m1.
                temp = p.x2 + "";
                for (i = 0; i < temp.Length; i++)
                {
                    of2.WriteByte((byte)temp.ToCharArray()[i]);
                }

                of2.WriteByte((byte)' ');

                temp = p.x3 + "";
                for (i = 0; i < temp.Length; i++)
                {
                    of2.WriteByte((byte)temp.ToCharArray()[i]);
                }

                // Ends the header line before the data rows begin.
                of2.WriteByte((byte)'\n');
                of2.WriteByte((byte)'\r');
                of2.WriteByte((byte)'\n');

                // done with reading , right now, data does not have to  number

                totalc = 0;
                // totalc counts the digits read so far, so totalc % N is the column of the current
                // digit within its training row.
                while (char1 != -1)
                {
                    if (char.IsDigit((char)char1))
                    {
                        // Example with N = 6, p.x1 = 2 and p.x2 = 2: the row "123456" has columns
                        // 0 to 5, so '3' and '4' are written and a newline follows column 3,
                        // giving the line "34".
                        total = totalc % gd.N;
                        if (total >= p.x1 && total < p.x1 + p.x2)
                        {
                            of2.WriteByte((byte)char1);
                        }

                        // Writes one newline per training row, right after its last copied column.
                        if (total == p.x1 + p.x2 - 1)
                        {
                            of2.WriteByte((byte)'\n');
                        }

                        totalc++;
                    }
                    char1 = f1.ReadByte();
                }
                f1.Close();
                of2.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Training File" + e + "\n");
            }
            if (totalc == 0)
            {
                error("Test User Data: Training File/No Data\n");
                return 6;
            }
            // The same whole-row check as bm_trainDtest, run after the copy is finished.
            errorc = totalc % gd.N;
            if (errorc != 0)
            {
                error("variable = " + totalc + "\n");
                error("columns = " + gd.N + "\n");
                error("Test User Data: Training File:\n The last training vector(5) is not complete\n");
                return 8;
            }
            return 0;

        }

        internal int bm_recognitionDtestUser(abmParameter p)
        {
            // Runs the checks of bm_recognitionDtest and also records the 'x' run: p.x1 gets the
            // column of its first cell and p.x2 its length, both taken from the first row. Each
            // later row that contains an 'x' must have the same start and length, while rows with
            // no 'x' are accepted. A mismatch sets p.x1 to -1 and p.x2 to 0 and returns 5.
            int char1, errorc, state;
            Stream f1;
            // pos is the column of the first 'x' in the current row (-1 when there is none) and h
            // is the run length; pos1 and overlap keep the first row's values for comparison.
            int totalc = 0, pos = -1, pos1 = -2;
            int h = 0, overlap = -1;
            // first stays 1 until the first row has been read, so that row's run becomes the
            // reference.
            int first = 0;

            // determine the position and length of xxx ... xx

            try
            {
                f1 = File.OpenRead(gd.recognition1);
            }
            catch (IOException e)
            {
                error("Test User Data: Cannot Open Recognition File\n" + e);
                return 1;
            }
            try
            {
                char1 = f1.ReadByte();
                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Recognition File:\n Missing comment section :* ... *\n");
                    return 2;
                }
                char1 = f1.ReadByte();

                while ((char)char1 != '*' && char1 != -1)
                {
                    char1 = f1.ReadByte();
                }

                if (char1 == -1)
                {
                    error("Test User Data: Recognition File:\n Comment Section: Missing second *\n");
                    return 3;
                }

                if (gd.N < 6 || gd.N > 1000000)
                {
                    error("Test User Data: Training File/Neuron Number Out of Range\n");
                    return 5;
                }

                // done with reading , right now, data does not have to  number
                char1 = f1.ReadByte();
                while (!char.IsDigit((char)char1) && (char1 != 120 && char1 != -1))
                {
                    char1 = f1.ReadByte();
                }
                if (char1 == -1)
                {
                    error("Test User Data: Recognition File:\nNo Data\n");
                    return 6;
                }
                totalc = 0;
                first = 1;
                while (char1 != -1)
                {

                    errorc = 0;
                    state = 0;
                    // Per-row values are reset so that a row with no 'x' reports pos -1 and h 0
                    // rather than the previous row's run.
                    pos = -1;
                    h = 0;

                    // read one row

                    while (errorc < gd.N && char1 != -1)
                    {
                        switch (state)
                        {
                            case 0:
                                if (char.IsDigit((char)char1))
                                {
                                    state = 0;
                                    totalc++;
                                    errorc++;
                                }
                                else if (char1 == 'x')
                                {
                                    state = 1;
                                    // errorc still holds the number of cells before this one, so
                                    // it is the zero-based column: in "12xx34" the first 'x' gets
                                    // pos 2.
                                    pos = errorc;
                                    h++;
                                    totalc++;
                                    errorc++;
                                }
                                else
                                {
                                    state = 0;
                                }
                                break;
                            case 1:
                                if (char1 == 'x')
                                {
                                    state = 1;
                                    h++;
                                    totalc++;
                                    errorc++;
                                }
                                else if (char.IsDigit((char)char1))
                                {
                                    state = 2;
                                    totalc++;
                                    errorc++;
                                }
                                else
                                {
                                    state = 1;
                                }
                                break;
                            case 2:
                                if (char.IsDigit((char)char1))
                                {
                                    state = 2;
                                    totalc++;
                                    errorc++;
                                }
                                else
                                {
                                    if (char1 == 'x')
                                    {
                                        error("Test User Data: Recognition File:\n xxx...xx must be together\n");
                                        return 8;
                                    }
                                    state = 2;
                                }
                                break;
                            default:
                                break;
                        }
                        char1 = f1.ReadByte();
                    }
                    // If the first row has no 'x', p.x1 becomes -1 and p.x2 becomes 0, and any
                    // later row that contains an 'x' then fails the comparison below.
                    if (first == 1)
                    {
                        first = 0;
                        pos1 = pos;
                        overlap = h;
                        p.x1 = pos;
                        p.x2 = h;
                    }
                    else
                    {
                        // Example with N = 6: after "12xx34" sets start 2 and length 2, "56xx78"
                        // passes, "5xx678" starts at 1 and returns 5, and "567890" has no 'x' and
                        // is skipped.
                        if (pos != -1 || h != 0)
                        {
                            if (overlap != h || pos1 != pos)
                            {
                                error("Recognition File: xxx... must be in the same position for all rows. \n"
                                        + overlap + " " + h + "  " + pos1 + "  " + pos);
                                p.x1 = -1;
                                p.x2 = 0;
                                return 5;
                            }
                        }
                    }
                }
                f1.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition File" + e + "\n");
            }
            // The cell count must be a whole number of rows, as in bm_recognitionDtest.
            errorc = totalc % gd.N;
            if (errorc != 0)
            {
                error("variable = " + totalc + "\n");
                error("columns = " + gd.N + "\n");
                error("Test User Data: Recognition File:\n The last recognition vector (3) is not complete\n");
                return 9;
            }
            return 0;
        }

        /// <summary>
        /// Sends every message from this class to the parameter object's text output; failures
        /// reach the caller only as return codes.
        /// </summary>
        private void error(String errorMsg)
        {
            gd.appendText(errorMsg);
        }

        
        /// <summary>
        /// Returns the same fixed text as toString.
        /// </summary>
        public String getAppletInfo()
        {
            return ("http://appletvendor.example: What are you doing?");
        }

        /// <summary>
        /// The lowercase name means this does not override object.ToString; it is an ordinary
        /// method that returns the same fixed text as getAppletInfo.
        /// </summary>
        public String toString()
        {
            return ("http://appletvendor.example: What are you doing?");
        }

        /// <summary>
        /// Appends s to the parameter object's text output, the same way error does.
        /// </summary>
        private void appendText(String s)
        {
            gd.appendText(s);
        }
        /// <summary>
        /// Replaces the whole text of gd.display instead of appending to it.
        /// </summary>
        private void setText(String s)
        {
            gd.display.Text = s;
        }


    }
}
