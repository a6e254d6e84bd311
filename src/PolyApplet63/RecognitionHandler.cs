/*
 * Runs batch recognition and retrieval over the input and output streams held in the shared
 * NeuralNetParameters, with RecognitionEngine doing the parsing, scoring and printing. Most batch
 * methods keep one order: pre-check with UserDataTest, open the recognition and output files,
 * refuse to run when gd.bm_order is empty, write a blank-line header, call SkipComment, then read,
 * score and print one vector at a time. The overloads taking a char array score a single in-memory
 * vector instead, and bm_retrieval33 and bm_retrieval42 return a score without file I/O. Results
 * come back as small integer codes, and messages replace the display text.
 */
using System;
using System.IO;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.PolyApplet63
{
    /// <summary> Recognition Algorithm</summary>
    class RecognitionHandler
    {
        /// <summary>
        /// Shared state: the streams, the output file name, the training order bm_order, the vector
        /// width N and the display are all read or replaced through it.
        /// </summary>
        private NeuralNetParameters gd;
        /// <summary>
        /// Built from the same gd, so it works on the same streams; its start and length are read
        /// after each ReadOneVector call and are assigned directly by the char-array overloads.
        /// </summary>
        private RecognitionEngine MyRecognition;
        /// <summary>
        /// Runs the pre-checks whose nonzero result aborts a run with code 1 or 4.
        /// </summary>
        private UserDataTest tu;

        public RecognitionHandler(NeuralNetParameters gd)
        {
            this.gd = gd;
            this.MyRecognition = new RecognitionEngine(gd);
            this.tu = new UserDataTest(gd);
        }

        /// <summary>
        /// Replaces the display text rather than appending to it, so only the latest message,
        /// including the latest progress line, stays visible.
        /// </summary>
        private void  error(System.String errorMsg)
        {
            setText(errorMsg);
        }

        /// <summary>
        /// Scores every vector in the recognition file with the E test, where rectype 0 selects
        /// VectorTest1EFast and any other value PolyVectorTest1EFast, and prints each result.
        /// Returns 0 on success, 1 when a pre-check or a file open fails, 2 with no training data,
        /// 3 on an I/O error and 6 when the input holds no vector. The training-data check comes
        /// only after both files are opened.
        /// </summary>
        public int bm_recognition1EFast(int rectype)
        {
            int c1, j;
            long max;
            // One million chars (10000 × 100), reused for every vector: ReadOneVector fills it,
            // and VectorGenerate1, the test and VectorPrintB read it.
            char[] possibility = new char[10000 * 100];
            int ones = 0;

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            // OpenRecognitionFile and OpenOutputFile signal failure with 1, which is passed
            // straight back as the result.
            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                // The run's output starts with two empty CRLF lines; an IOException here ends the
                // method with code 3 before any input is read.
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            // Called before the first ReadByte, so byte reading starts wherever SkipComment leaves
            // InstreamR.
            MyRecognition.SkipComment();
            try
            {
                // read user input
                c1 = gd.InstreamR.ReadByte();
                // An empty stream is reported before the scan, and again after it when only
                // non-data bytes remain; both cases return 6.
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                // Skips bytes until a digit 0-9 or 'x', the bytes accepted as the start of a
                // vector.
                while (c1 != -1 && (c1 < '0' || c1 > '9') && c1 != 'x')
                {
                    c1 = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                //set up a loop
                while (c1 != -1)
                {
                    // c1 has already been consumed from InstreamR, so it is handed in as the
                    // vector's first character rather than lost.
                    MyRecognition.ReadOneVector(c1, possibility);

                    //advance to the first character to be tested for recognition

                    if (MyRecognition.length > 0)
                    {
                        //prepare vector
                        ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                        //conduct recognition on the vector
                        if (rectype == 0)
                            max = MyRecognition.VectorTest1EFast
                                (MyRecognition.start, MyRecognition.length,
                                     ones, possibility);
                        else
                            max = MyRecognition.PolyVectorTest1EFast
                                (MyRecognition.start, MyRecognition.length,
                                    ones, possibility);

                        //append the result to the output file
                        MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
                    }

                    // Written even when length is 0, so every vector read adds at least one line
                    // break to the output.
                    gd.Outstream.WriteByte((Byte) '\r');
                    gd.Outstream.WriteByte((Byte) '\n');

                    // read user input
                    c1 = gd.InstreamR.ReadByte();
                    // Same skip as before the loop; reaching -1 here ends the loop and leads to
                    // closing both streams.
                    while (c1 != -1 && (c1 < '0' || c1 > '9') && c1 != 'x')
                    {
                        c1 = gd.InstreamR.ReadByte();
                    }
                }

                gd.InstreamR.Close();
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Variant that calls gd.abm31a1 and gd.abm31b1 before any check, scores each vector with
        /// VectorTest1EFast31 and shows a progress line per scored vector. Return codes match
        /// bm_recognition1EFast(int).
        /// </summary>
        public int bm_recognition1EFast31(int rectype)
        {
            gd.abm31a1();
            gd.abm31b1();

            int c1, j;
            long max;
            char[] possibility = new char[10000 * 100];
            int ones = 0;

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                c1 = gd.InstreamR.ReadByte();
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                // Unlike the general variant, only '0', '1' or 'x' start a vector here, so digits
                // 2-9 are skipped like separators.
                while (c1 != -1 && (c1 != '0' && c1 != '1' && c1 != 'x'))
                {
                    c1 = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                // Starts at 1 so the first scored vector shows as image # 1.
                int counter = 1;

                //set up a loop
                while (c1 != -1)
                {
                    MyRecognition.ReadOneVector(c1, possibility);

                    //advance to the first character to be tested for recognition

                    if (MyRecognition.length > 0)
                    {
                        //prepare vector
                        ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                        //conduct recognition on the vector
                        max = MyRecognition.VectorTest1EFast31
                            (MyRecognition.start, MyRecognition.length,
                                 ones, possibility);

                        //append the result to the output file
                        MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
                        // Progress counts only vectors with length > 0; since error replaces the
                        // display text, only the latest number shows.
                        error("Processing image # " + counter + "\n");
                        counter++;
                    }

                    gd.Outstream.WriteByte((Byte) '\r');
                    gd.Outstream.WriteByte((Byte) '\n');

                    // read user input
                    c1 = gd.InstreamR.ReadByte();
                    while (c1 != -1 && (c1 != '0' && c1 != '1' && c1 != 'x'))
                    {
                        c1 = gd.InstreamR.ReadByte();
                    }
                }

                gd.InstreamR.Close();
                gd.Outstream.Close();

            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Same flow and return codes as bm_recognition1EFast(int), but scoring with
        /// VectorTest1BFast for rectype 0 and PolyVectorTest1BFast otherwise.
        /// </summary>
        public int bm_recognition1BFast(int rectype)
        {
            int c1, j;
            long max;
            char[] possibility = new char[10000 * 100];
            int ones = 0;

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                c1 = gd.InstreamR.ReadByte();
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                while (c1 != -1 && (c1 < '0' || c1 > '9') && c1 != 'x')
                {
                    c1 = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                //set up a loop
                while (c1 != -1)
                {
                    MyRecognition.ReadOneVector(c1, possibility);

                    //advance to the first character to be tested for recognition

                    if (MyRecognition.length > 0)
                    {
                        //prepare vector
                        ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                        //conduct recognition on the vector
                        if (rectype == 0)
                            max = MyRecognition.VectorTest1BFast
                                (MyRecognition.start, MyRecognition.length,
                                     ones, possibility);
                        else
                            max = MyRecognition.PolyVectorTest1BFast
                                (MyRecognition.start, MyRecognition.length,
                                    ones, possibility);

                        //append the result to the output file
                        MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
                    }

                    gd.Outstream.WriteByte((Byte) '\r');
                    gd.Outstream.WriteByte((Byte) '\n');

                    // read user input
                    c1 = gd.InstreamR.ReadByte();
                    while (c1 != -1 && (c1 < '0' || c1 > '9') && c1 != 'x')
                    {
                        c1 = gd.InstreamR.ReadByte();
                    }
                }
                gd.InstreamR.Close();
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Scores one in-memory vector: the first run of 'x' within the first gd.N chars is the
        /// region to recognize, and its score is returned. Returns 2 with no training data, -1 when
        /// the output file fails to open or no 'x' exists, and 3 when closing the output fails. No
        /// recognition file is opened.
        /// </summary>
        public long bm_recognition1BFast(int rectype, char[] possibility)
        {
            int i, j;
            long max = -1;
            int ones = 0;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return -1;

            //find the interest portion
            for (i = 0; i < gd.N && possibility[i] != 'x'; i++)
            {
            }

            // Example: with N = 6 and "01xx10" the first scan stops at i = 2, so start is 2; the
            // second loop stops at i = 4, so length is 2. Because possibility[start] is 'x',
            // length is at least 1 on this path.
            if (i < gd.N)
            {
                MyRecognition.start = i;
                while (++i < gd.N && possibility[i] == 'x')
                {
                }
                MyRecognition.length = i - MyRecognition.start;
            }
            else
                return -1;

            if (MyRecognition.length > 0)
            {
                //prepare vector
                ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                //conduct recognition on the vector
                if (rectype == 0)
                    max = MyRecognition.VectorTest1BFast
                        (MyRecognition.start, MyRecognition.length,
                             ones, possibility);
                else
                    max = MyRecognition.PolyVectorTest1BFast
                        (MyRecognition.start, MyRecognition.length,
                            ones, possibility);

                //append the result to the output file
                MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
            }

            // No CRLF is written after the result, unlike the file-driven methods, and only the
            // output stream is touched.
            try
            {
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return max;
        }

        /// <summary>
        /// Same as the BFast overload above, but scoring with VectorTest1EFast for rectype 0 and
        /// PolyVectorTest1EFast otherwise.
        /// </summary>
        public long bm_recognition1EFast(int rectype, char[] possibility)
        {
            int i, j;
            long max = -1;
            int ones = 0;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return -1;

            //find the interest portion
            for (i = 0; i < gd.N && possibility[i] != 'x'; i++)
            {
            }

            // The region ends at the first non-'x' after start or at gd.N, whichever comes first.
            if (i < gd.N)
            {
                MyRecognition.start = i;
                while (++i < gd.N && possibility[i] == 'x')
                {
                }
                MyRecognition.length = i - MyRecognition.start;
            }
            else
                return -1;

            if (MyRecognition.length > 0)
            {
                //prepare vector
                ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                //conduct recognition on the vector
                if (rectype == 0)
                    max = MyRecognition.VectorTest1EFast
                        (MyRecognition.start, MyRecognition.length,
                             ones, possibility);
                else
                    max = MyRecognition.PolyVectorTest1EFast
                        (MyRecognition.start, MyRecognition.length,
                            ones, possibility);

                //append the result to the output file
                MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
            }

            try
            {
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return max;
        }

        /// <summary>
        /// User-scored variant: besides the common checks it needs tu.bm_userdistDtest to pass,
        /// else it returns 4, and it scores each vector with VectorTestUserEFast or
        /// PolyVectorTestUserEFast, passing 1 as the last argument.
        /// </summary>
        public int bm_recognitionUser(int rectype)
        {
            int command, ones, j;
            long max = 0;
            char[] possibility = new char[10000 * 100];

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            // Runs after both files are opened and the training check, unlike bm_recognitionUser1,
            // which runs it first.
            if (tu.bm_userdistDtest() != 0)
                return 4;

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                command = gd.InstreamR.ReadByte();
                if (command == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                while (command != -1 && (command < '0' || command > '9') && command != 'x')
                {
                    command = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (command == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                //set up a loop
                while (command != -1)
                {
                    MyRecognition.ReadOneVector(command, possibility);

                    //advance to the first character to be tested for recognition

                    if (MyRecognition.length > 0)
                    {
                        //prepare vector
                        ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                        //conduct recognition on the vector
                        if (rectype == 0)
                            max = MyRecognition.VectorTestUserEFast
                                (MyRecognition.start, MyRecognition.length,
                                     ones, possibility, 1);
                        else
                            max = MyRecognition.PolyVectorTestUserEFast
                                (MyRecognition.start, MyRecognition.length,
                                    ones, possibility, 1);

                        //append the result to the output file
                        MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
                    }

                    gd.Outstream.WriteByte((Byte) '\r');
                    gd.Outstream.WriteByte((Byte) '\n');

                    // read user input
                    command = gd.InstreamR.ReadByte();
                    while (command != -1 && (command < '0' || command > '9') && command != 'x')
                    {
                        command = gd.InstreamR.ReadByte();
                    }
                }

                gd.InstreamR.Close();
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// Same as bm_recognitionUser but passes 0 as the final argument to the user tests and
        /// writes two CRLF pairs after each vector instead of one.
        /// </summary>
        public int bm_recognitionUser1(int rectype)
        {
            int command, ones, j;
            long max = 0;
            char[] possibility = new char[10000 * 100];

            // Checked before the recognition test, so a failure here returns 4 even when the
            // recognition pre-check would also fail.
            if (tu.bm_userdistDtest() != 0)
                return 4;

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                command = gd.InstreamR.ReadByte();
                if (command == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                while (command != -1 && (command < '0' || command > '9') && command != 'x')
                {
                    command = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (command == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                //set up a loop
                while (command != -1)
                {
                    MyRecognition.ReadOneVector(command, possibility);

                    //advance to the first character to be tested for recognition

                    if (MyRecognition.length > 0)
                    {
                        //prepare vector
                        ones = MyRecognition.VectorGenerate1(MyRecognition.start, possibility);

                        //conduct recognition on the vector
                        if (rectype == 0)
                            max = MyRecognition.VectorTestUserEFast
                                (MyRecognition.start, MyRecognition.length,
                                     ones, possibility, 0);
                        else
                            max = MyRecognition.PolyVectorTestUserEFast
                                (MyRecognition.start, MyRecognition.length,
                                    ones, possibility, 0);

                        //append the result to the output file
                        MyRecognition.VectorPrintB(MyRecognition.count, max, possibility);
                    }

                    gd.Outstream.WriteByte((Byte) '\r');
                    gd.Outstream.WriteByte((Byte) '\n');
                    gd.Outstream.WriteByte((Byte) '\r');
                    gd.Outstream.WriteByte((Byte) '\n');

                    // read user input
                    command = gd.InstreamR.ReadByte();
                    while (command != -1 && (command < '0' || command > '9') && command != 'x')
                    {
                        command = gd.InstreamR.ReadByte();
                    }
                }

                gd.InstreamR.Close();
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Retrieval pass: RetrievalRead parses each vector, VectorRetrievalInit prepares it and
        /// returns its count of ones, and only vectors with a positive count are scored with
        /// VectorTest and printed with RetrievalPrint. Return codes match the recognition methods:
        /// 1, 2, 3, 6, else 0.
        /// </summary>
        public int bm_retrieval1(int rectype)
        {
            int c1, j;
            long max;
            char[] possibility = new char[10000 * 100];
            int ones = 0;

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                c1 = gd.InstreamR.ReadByte();
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                // Only '0', '1' or 'x' start a vector in retrieval input.
                while (c1 != -1 && c1 != '0' && c1 != '1' && c1 != 'x')
                {
                    c1 = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                //set up a loop
                while (c1 != -1)
                {
                    MyRecognition.RetrievalRead(c1, possibility);

                    // j still holds OpenOutputFile's result here, which cannot be 1 because that
                    // case returned earlier.
                    ones = MyRecognition.VectorRetrievalInit(j, possibility);
                    if (ones > 0)
                    {
                        // This method writes no CRLF between vectors; the printed layout depends
                        // on RetrievalPrint alone.
                        max = MyRecognition.VectorTest(ones, possibility);
                        MyRecognition.RetrievalPrint(0, max, possibility);
                    }

                    // read user input
                    c1 = gd.InstreamR.ReadByte();
                    while (c1 != -1 && c1 != '0' && c1 != '1' && c1 != 'x')
                    {
                        c1 = gd.InstreamR.ReadByte();
                    }
                }
                gd.InstreamR.Close();
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Retrieval that also collects hits: for the vector at input position i, counted from 0
        /// and including unscored ones, a positive score stores i in imgPos[n] and the score in
        /// imgWeight[n]. Both arrays then get a -1 sentinel at index n, only on the path that
        /// returns 0, so they need room for hits + 1 entries. Other codes: 1, 2, 3, 6.
        /// </summary>
        public int bm_retrieval2(int[] imgPos, long[] imgWeight)
        {
            int c1, j;
            long max;
            char[] possibility = new char[10000 * 100];
            int ones = 0;

            int i = 0, n = 0;

            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                // Instead of OpenOutputFile, the current output stream is closed and
                // gd.Outputfilename is recreated empty with File.Create; a failure here is only
                // reported and the method carries on.
                gd.Outstream.Close();
                gd.Outstream = System.IO.File.Create(gd.Outputfilename);
            }
            catch (IOException ex)
            {
                error("I/O Exception: Open Output File:\n" + ex.ToString());
            }

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                c1 = gd.InstreamR.ReadByte();
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                while (c1 != -1 && c1 != '0' && c1 != '1' && c1 != 'x')
                {
                    c1 = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (c1 == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                int counter = 1;
                //set up a loop
                while (c1 != -1)
                {
                    MyRecognition.RetrievalRead(c1, possibility);

                    // j here is OpenRecognitionFile's result, which cannot be 1 at this point.
                    ones = MyRecognition.VectorRetrievalInit(j, possibility);
                    if (ones > 0)
                    {
                        max = MyRecognition.VectorTest(ones, possibility);
                        MyRecognition.RetrievalPrint(0, max, possibility);
                        // Example: scores 0 and 5, then a vector with no ones, then a score of 7
                        // give imgPos {1, 3, -1} and imgWeight {5, 7, -1}; the unscored vector at
                        // position 2 is still counted.
                        if (max > 0)
                        {
                            imgPos[n] = i;
                            imgWeight[n++] = max;
                        }
                        // Progress counts only vectors with ones > 0, and each message replaces
                        // the previous one.
                        error("Processing image # " + counter + "\n");
                        counter++;
                    }

                    // read user input
                    c1 = gd.InstreamR.ReadByte();
                    while (c1 != -1 && c1 != '0' && c1 != '1' && c1 != 'x')
                    {
                        c1 = gd.InstreamR.ReadByte();
                    }

                    // Incremented for every vector read, scored or not, so imgPos holds positions
                    // in input order.
                    i++;
                }
                gd.InstreamR.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            imgPos[n] = -1;
            imgWeight[n] = -1;
            return 0;
        }

        /// <summary>
        /// Scores an already prepared vector with VectorTest and no file I/O; returns -2 with no
        /// training data, 0 when ones is not positive, else the long score narrowed to int.
        /// </summary>
        public int bm_retrieval33(char[] position, int ones)
        {
            long max = 0;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return -2;
            }

            if (ones > 0)
            {
                max = MyRecognition.VectorTest(ones, position);
            }
            return (int) max;
        }

        /// <summary>
        /// Same as bm_retrieval33 but scores with PolyVectorTestError and keeps the full long
        /// result.
        /// </summary>
        public long bm_retrieval42(char[] position, int ones)
        {
            long max = 0;
            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return -2;
            }

            if (ones > 0)
            {
                max = MyRecognition.PolyVectorTestError(ones, position);
            }
            return max;
        }

        /// <summary>
        /// Searches each input region for the 0/1 bits that VectorTest scores highest. For each
        /// vector it makes rectype restarts: the region is filled with one random bit, then
        /// positions are visited in turn, each set to whichever of '0' or '1' scores higher, until
        /// a full pass changes nothing or the step limit is hit. After each restart it prints the
        /// whole vector with the best score seen, plus a "cannot be classified." line when that
        /// score is 0.
        /// </summary>
        public int bm_mostlikely(int rectype)
        {
            Random myRandom = new Random();
            int rando, command, j, max1, i, k;
            long max2 = 0, max3 = 0, max = 0;
            char[] possibility = new char[10000 * 100];
            // prev holds the last committed bit per position, set by VectorInit and compared after
            // each step to detect steps that change nothing.
            char[] prev = new char[10000 * 100];
            int ones = 0;

            // Same pre-checks and return codes as the recognition methods: 1, 2, 3, 6, else 0.
            if (tu.bm_recognitionDtest() != 0)
                return 1;

            j = MyRecognition.OpenRecognitionFile();
            if (j == 1)
                return 1;

            j = MyRecognition.OpenOutputFile();
            if (j == 1)
                return 1;

            if (gd.bm_order.IsEmpty())
            {
                error("No Training Data\n");
                return 2;
            }

            try
            {
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
                gd.Outstream.WriteByte((Byte) '\r');
                gd.Outstream.WriteByte((Byte) '\n');
            }
            catch (IOException e)
            {
                error("I/O Exception: Output File" + e + "\n");
                return 3;
            }

            MyRecognition.SkipComment();
            try
            {
                // read user input
                command = gd.InstreamR.ReadByte();
                if (command == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }
                while (command != -1 && (command < '0' || command > '9') && command != 'x')
                {
                    command = gd.InstreamR.ReadByte();
                }
                // go to the first user provided value
                if (command == -1)
                {
                    error("Recognition Class: Recognition File:\nNo Data\n");
                    return 6;
                }

                //set up a loop
                while (command != -1)
                {
                    // Reset per vector, not per restart, so each restart's printed score is the
                    // best over all restarts of this vector so far.
                    max3 = 0;
                    MyRecognition.ReadOneVector(command, possibility);

                    //advance to the first character to be tested for recognition

                    if (MyRecognition.length > 0)
                    {
                        // rectype is the restart count here; with 0 or less the vector is read but
                        // nothing is printed for it, not even a line break.
                        for (i = 0; i < rectype; i++)
                        {
                            // Draws and discards 100 values before the one that is used.
                            for (j = 0; j < 100; j++)
                            {
                                rando = myRandom.Next();
                            }
                            // Random.Next never returns a negative value, so this loop body runs
                            // once.
                            do
                            {
                                rando = myRandom.Next();
                                // command doubles as scratch storage; ReadByte reassigns it before
                                // the outer loop tests it again.
                                command = rando;
                            }
                            while (rando < 0);
                            for (j = MyRecognition.start;
                                 j < MyRecognition.start + MyRecognition.length; j++)
                            {
                                // Every position in the region gets the same bit, the parity of
                                // the random value, e.g. 7 fills the region with '1'.
                                possibility[j] = (char) (command % 2 + '0');
                            }

                            MyRecognition.VectorInit(possibility, prev);

                            // flag ends the search, same counts consecutive steps with no change,
                            // maxArray holds the scores for '0' and '1', and index is the offset
                            // within the region being tuned.
                            bool flag = true;
                            int same = 0;
                            long[] maxArray;
                            maxArray = new long[2];

                            int index = 0;
                            // k starts at 1 and rises by 2 per step, so the k >= 1000 test first
                            // holds at k = 1001, during the 501st step, which then ends the
                            // search.
                            for (k = 1; flag;)
                            {
                                maxArray[0] = 0;
                                maxArray[1] = 0;
                                for (j = 0; j <= 1; j++)
                                {

                                    // Tries '0' and then '1' at the current position, scoring the
                                    // whole vector each time.
                                    possibility[MyRecognition.start + index] = (char) (j + '0');

                                    //prepare vector
                                    ones = 0;
                                    // Counts every char at or above '1' across all gd.N positions,
                                    // such as '1', '9' or 'x', not only the region.
                                    for (max1 = 0; max1 < gd.N; max1++)
                                    {
                                        if (possibility[max1] >= '1')
                                            ones++;
                                    }

                                    max = MyRecognition.VectorTest(ones, possibility);
                                    maxArray[j] = max;
                                }

                                // A tie picks '1', since '0' is kept only when its score is
                                // strictly higher.
                                if (maxArray[0] > maxArray[1])
                                {
                                    possibility[MyRecognition.start + index] = '0';
                                    max2 = maxArray[0];
                                }
                                else
                                {
                                    possibility[MyRecognition.start + index] = '1';
                                    max2 = maxArray[1];
                                }
                                // max3 keeps the highest chosen score over all steps, not the
                                // final step's score.
                                if (max2 > max3)
                                    max3 = max2;


                                // A changed bit updates prev and resets same; an unchanged one
                                // extends the run.
                                if (possibility[MyRecognition.start + index] !=
                                    prev[MyRecognition.start + index])
                                {
                                    prev[MyRecognition.start + index] = possibility[MyRecognition.start + index];
                                    same = 0;
                                }
                                else
                                    same++;

                                // Example: with length 3, three steps in a row that keep their
                                // bit, a full cycle with no change, end the search; index runs 0,
                                // 1, 2, 0 and onward.
                                if (same == MyRecognition.length || k >= 1000)
                                    flag = false;

                                index = (index + 1) % MyRecognition.length;
                                k++;
                                k++;
                            }

                            //append the result to the output file
                            for (j = 0; j < gd.N; j++)
                            {
                                // Writes all gd.N chars, not just the region, calling
                                // PrintNewLine1 with each index after its char.
                                gd.Outstream.WriteByte((Byte) possibility[j]);
                                MyRecognition.PrintNewLine1(j);
                            }
                            // The score goes out as its decimal text after a tab, one byte per
                            // char.
                            String record = "" + max3;
                            gd.Outstream.WriteByte((Byte) '\t');
                            for (j = 0; j < record.Length; j++)
                            {
                                gd.Outstream.WriteByte((Byte) record.ToCharArray()[j]);

                            }
                            gd.Outstream.WriteByte((Byte) '\r');
                            gd.Outstream.WriteByte((Byte) '\n');
                            if (max3 == 0)
                            {
                                gd.Outstream.WriteByte((Byte) 'c');
                                gd.Outstream.WriteByte((Byte) 'a');
                                gd.Outstream.WriteByte((Byte) 'n');
                                gd.Outstream.WriteByte((Byte) 'n');
                                gd.Outstream.WriteByte((Byte) 'o');
                                gd.Outstream.WriteByte((Byte) 't');
                                gd.Outstream.WriteByte((Byte) ' ');
                                gd.Outstream.WriteByte((Byte) 'b');
                                gd.Outstream.WriteByte((Byte) 'e');
                                gd.Outstream.WriteByte((Byte) ' ');
                                gd.Outstream.WriteByte((Byte) 'c');
                                gd.Outstream.WriteByte((Byte) 'l');
                                gd.Outstream.WriteByte((Byte) 'a');
                                gd.Outstream.WriteByte((Byte) 's');
                                gd.Outstream.WriteByte((Byte) 's');
                                gd.Outstream.WriteByte((Byte) 'i');
                                gd.Outstream.WriteByte((Byte) 'f');
                                gd.Outstream.WriteByte((Byte) 'i');
                                gd.Outstream.WriteByte((Byte) 'e');
                                gd.Outstream.WriteByte((Byte) 'd');
                                gd.Outstream.WriteByte((Byte) '.');
                                gd.Outstream.WriteByte((Byte) '\r');
                                gd.Outstream.WriteByte((Byte) '\n');
                            }
                        }
                    }
                    // read user input
                    command = gd.InstreamR.ReadByte();
                    while (command != -1 && (command < '0' || command > '9') && command != 'x')
                    {
                        command = gd.InstreamR.ReadByte();
                    }
                }

                gd.InstreamR.Close();
                gd.Outstream.Close();
            }
            catch (IOException e)
            {
                error("I/O Exception: Recognition Class " + e + "\n");
                return 3;
            }

            return 0;
        }

        //***** Service Functions ****** Service Functions ****** Service Functions ****** Service Functions ******
        // *****************************************************************************************************
        // *****************************************************************************************************
        public String getAppletInfo()
        {
            return "http://peldador.example: What are you doing?";
        }

        /// <summary>
        /// Lowercase toString does not override Object.ToString, so normal string conversion of
        /// this object does not call it.
        /// </summary>
        public String toString()
        {
            return "http://peldador.example: What are you doing?";
        }

        private void appendText(String s)
        {
            // Goes through gd.appendText, whereas setText assigns gd.display.Text directly and
            // drops earlier text.
            gd.appendText(s);
        }

        private void setText(String s)
        {
            gd.display.Text=s;
        }
    } // class
} // namespace
