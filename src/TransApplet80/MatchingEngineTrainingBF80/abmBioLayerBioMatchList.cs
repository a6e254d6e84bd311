/*
 * Reads a tab-separated ground-truth file into a fixed array of three-column text rows. getSWStart
 * sets the file name and then runs open, header, rows and close in that order; any step that
 * returns false stops the chain. The first line holds the row count N. Each later line is parsed
 * into the single scratch record x and then copied into slot j of y, which lets x be reused.
 * getArray hands the filled array to the caller.
 */
using System.IO;
using Peldador.TransApplet80.Helper80;
using System;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    class abmBioLayerBioMatchList
    {
        MessageWindow msg;
        char c = '\r';
        StreamReader input;
        bool canPrint;
        private abmFile abmf;
        private string sFileName;
        /// <summary>
        /// Columns per row; fixed at three.
        /// </summary>
        private int M = 3;
        /// <summary>
        /// Row count from the header line.
        /// </summary>
        private int N;
        /// <summary>
        /// Scratch row reused for every line; y.set copies its values out.
        /// </summary>
        abmBioLayerBioMatchRecord x;
        abmBioLayerBioMatchRecordArray y;

        public abmBioLayerBioMatchList(MessageWindow msg1)
        {
            this.msg = msg1;
            // Default file name, replaced by getSWStart before any read.
            sFileName = "aout.txt";
            abmf = new abmFile(msg1);
        }

        /// <summary>
        /// Opens sFileName for text reading, resolving a relative name against the current
        /// directory. Any failure is reported and gives false.
        /// </summary>
        public bool setup()
        {
            try
            {
                FileInfo fi1 = new FileInfo(sFileName);
                input = fi1.OpenText();
            }
            catch
            {
                appendText("Cannot open file: " + sFileName + "\n");
                return false;
            }
            return true;
        }

        public bool cleanup()
        {
            try
            {
                input.Close();
            }
            catch (IOException)
            {
                appendText("File not closed properly\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// The first line must be a non-empty integer, with surrounding spaces allowed; it sizes y
        /// to N rows of M columns. A missing, empty or non-numeric line reports an error and gives
        /// false.
        /// </summary>
        public bool readHeader()
        {
            string sTmp = "";
            string s1 = "";

            try
            {
                sTmp = input.ReadLine();

                if (sTmp == null)
                {
                    appendText("Empty file!\n");
                    return false;
                }
                if (sTmp == "")
                {
                    appendText("Empty file!\n");
                    return false;
                }

                s1 = sTmp.Trim();
                N = int.Parse(s1);
                x = new abmBioLayerBioMatchRecord(M);
                y = new abmBioLayerBioMatchRecordArray(N, M);
            }
            catch
            {
                appendText("Error during read from file\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits one line at tabs. The first M-1 fields are cut from the front in turn; column 0
        /// is kept as written and later columns get ".jpg". The trimmed rest of the line becomes
        /// the last column, also with ".jpg". Example: "p", tab, "q", tab, "r " gives "p", "q.jpg",
        /// "r.jpg". A line with too few tabs, or a missing line, throws inside the try and gives
        /// false.
        /// </summary>
        public bool readRecord()
        {
            string sTmp = "";
            try
            {
                sTmp = input.ReadLine();
            }
            catch
            {
                appendText("Error during read from file\n");
                return false;
            }
            string s1;
            int j1, k1, index;
            string iTmp;
            if (M > 0 && N > 0)
            {
                try
                {
                    // j1 stays 0 because each field is cut from the front of the remaining text.
                    j1 = 0;

                    for (index = 0; index < M - 1; index++)
                    {
                        k1 = sTmp.IndexOf("\t");
                        s1 = sTmp.Substring(j1, k1 - j1);
                        sTmp = sTmp.Substring(k1 + 1);
                        if (index > 0)
                        {
                            iTmp = s1 + ".jpg";
                        }
                        else
                        {
                            iTmp = s1;
                        }
                        x.set(iTmp, index);
                    }

                    s1 = sTmp;
                    if (canPrint)
                    {
                        appendText("s1 = " + s1 + "\n");
                    }
                    s1 = checkString(s1);
                    iTmp = s1 + ".jpg";
                    x.set(iTmp, index);
                }
                catch
                {
                    appendText("abmTemplateTest:  array index out of bound!\n");
                    return false;
                }
            }
            return true;
        }

        private string checkString(string sTmp)
        {
            return sTmp.Trim();
        }

        /// <summary>
        /// Reads up to N lines and copies each one into y. A line that fails is still copied into
        /// its slot before the loop stops, and the later slots keep their null strings.
        /// </summary>
        private bool readArray()
        {
            bool ret = true;
            for (int j1 = 0; j1 < N && ret != false; j1++)
            {
                ret = readRecord();
                y.set(x, j1);
            }
            return ret;
        }
        void printRecord()
        {
            for (int j1 = 0; j1 < M; j1++)
            {
                appendText("\t" + x.get(j1));
            }
            appendText("\n");
        }
        internal void printArray()
        {
            for (int i = 0; i < N; i++)
            {
                x = y.get(i);
                appendText("" + i + ">");
                printRecord();
            }
        }

        /// <summary>
        /// Each failed step returns at once; cleanup runs only after every row has been read.
        /// </summary>
        public bool getSWRead()
        {
            bool ret = (setup());
            if (canPrint)
            {
                appendText("File opend.\n");
            }
            if (!ret)
            {
                return ret;
            }
            ret = (readHeader());
            if (canPrint)
            {
                appendText("\nN= " + N + "\n");
            }
            if (!ret)
            {
                return ret;
            }

            ret = readArray();
            if (!ret)
            {
                return ret;
            }

            if (canPrint)
            {
                printArray();
            }
            ret = (cleanup() );
            if (!ret)
            {
                return ret;
            }
            if (canPrint)
            {
                appendText("File closed.\n");
            }
            return true;
        }

        public bool getSWCompare()
        {
            return getSWRead();
        }
        /// <summary>
        /// Sets the file to read and runs the whole read; the output ends with a newline even when
        /// the read fails.
        /// </summary>
        public bool getSWStart(string fn)
        {
            bool r = false;
            if (canPrint)
            {
                appendText("abmMatchList \n");
            }
            sFileName = fn;
            r = getSWCompare();

            appendText("\n");
           return r;
        }

        /// <summary>
        /// Null until a header has been read.
        /// </summary>
        public abmBioLayerBioMatchRecordArray getArray()
        {

            return y;
        }
        /// <summary>
        /// Text goes straight to the shared message window.
        /// </summary>
        internal void appendText(string s)
        {
           msg.appendText(s);
        }

        internal void setText(string s)
        {
            msg.setText(s);
        }
    }
}
