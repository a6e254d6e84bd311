/*
 * Loads a list of image signatures from a tab-separated file and tests pairs of signatures against
 * per-attribute tolerances. getSWStart clears the message window and opens the file. It reads a
 * two-line header giving the signature count N and attribute count M, then N rows of M integers
 * plus an image path and name into y, and closes the file. All text is collected in sb and shown
 * in the window only if every step succeeds. The compare helpers accept a pair only when each
 * attribute's absolute and relative differences stay within bound and bound_percent.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.PolyApplet63.abm2;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
    class abmBioLayerBioTemplateTest
    {
        /// <summary>
        /// Window that receives the buffered text at the end of getSWStart.
        /// </summary>
        MessageWindow msg;
        internal abmBioLayerBioFile abmbilFile;
        private char c = '\r';
        private StreamReader input;
        private abmFile abmf;
        private bool canPrint;
        private string sFileName;
        /// <summary>
        /// Collects everything appendText writes. It is created only by getSWStart, so any other
        /// entry point that prints needs getSWStart to have run first.
        /// </summary>
        private StringBuilder sb;
        private int N;
        /// <summary>
        /// Attributes per signature: the header's second number minus 7.
        /// </summary>
        private int M;
        /// <summary>
        /// Per-attribute tolerances used by the compare helpers; readHeader allocates all three
        /// arrays as zeros.
        /// </summary>
        private int[] bound;
        private int[] bound_percent;
        private int[] bound_type;
        /// <summary>
        /// Scratch signature filled by readRecord; the print helpers also reuse it as a cursor.
        /// </summary>
        private ImageSignature80 x;
        private ImageSignatureList y;

        public abmBioLayerBioTemplateTest(MessageWindow msg1)
        {
            this.msg = msg1;
            sFileName = "aout.txt";
            abmf = new abmFile(msg1);
            abmbilFile = new abmBioLayerBioFile(msg1.display3);
        }

        /// <summary>
        /// Opens sFileName for text reading; any failure is reported and gives false.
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
                appendText("Cannot Open File: " + sFileName + "\n");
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
            catch
            {
                appendText("File not closed properly\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Line one gives N. Line two gives a number from which 7 is subtracted to get M, so "20"
        /// gives 13 attributes. A missing second line makes Trim throw; this is caught and
        /// reported, as is a non-numeric value.
        /// </summary>
        public bool readHeader()
        {
            try
            {
                string sTmp = input.ReadLine();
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

                {
                    string s1 = sTmp.Trim();
                    N = int.Parse(s1);

                    sTmp = input.ReadLine();
                    s1 = sTmp.Trim();
                    M = int.Parse(s1) - 7;

                    // All three arrays start at zero, and nothing in this class fills their
                    // elements from the file.
                    bound = new int[M];
                    bound_percent = new int[M];
                    bound_type = new int[M];
                    x = new ImageSignature80(M);
                    y = new ImageSignatureList(M);
                }
            }
            catch
            {
                appendText("Error during read first two lines from file, " + sFileName + "!\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prints the three tolerance rows, each one prefixed with "h&gt;".
        /// </summary>
        void printHeader()
        {
            appendText("h>");
            for (int j = 0; j < M; j++)
            {
                appendText(" " + bound[j]);
            }
            appendText("\nh>");
            for (int j = 0; j < M; j++)
            {
                appendText(" " + bound_percent[j]);
            }
            appendText("\nh>");
            for (int j = 0; j < M; j++)
            {
                appendText(" " + bound_type[j]);
            }
            appendText("\n");
        }

        /// <summary>
        /// Parses one row into x: M integers, then the image path, then the image name, each
        /// followed by a tab. Example with M=2: 5, tab, 9, tab, dir, tab, a.jpg, tab sets
        /// attributes 5 and 9, path "dir" and name "a.jpg". Text after the last tab is ignored. A
        /// missing tab, a non-integer field or a missing line throws inside the try and gives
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
            string s2;
            int j1, k1, index, tmp;
            if (M > 0 && N > 0)
            {
                try
                {
                    j1 = 0;
                    for (index = 0; index < M; index++)
                    {
                        k1 = sTmp.IndexOf("\t");
                        s2 = sTmp.Substring(j1, k1 - j1);
                        sTmp = sTmp.Substring(k1 + 1);
                        tmp = int.Parse(s2);
                        x.setSignature_Element_Index(tmp, index);
                    }
                    k1 = sTmp.IndexOf("\t");
                    x.setImagePath(sTmp.Substring(j1, k1 - j1));
                    sTmp = sTmp.Substring(k1 + 1);
                    k1 = sTmp.IndexOf("\t");
                    x.setImageName(sTmp.Substring(j1, k1 - j1));
                    sTmp = sTmp.Substring(k1 + 1);
                }
                catch
                {
                    appendText("abmTemplateTest: array index out of bound!\n");
                    return false;
                }
            }
            return true;
        }

        void printRecord()
        {
            for (int j1 = 0; j1 < M; j1++)
            {
                appendText(" " + x.getSignatureAttributes(j1));
            }
            appendText(" " + x.getImagePath());
            appendText(" " + x.getImageName());
            appendText("\n");
        }

        void printFileRecord()
        {
            appendText(" " + x.getImagePath());
            appendText(" " + x.getImageName());
            appendText("\n");
        }
        /// <summary>
        /// Reads up to N rows and inserts x into y after each one; a row that fails is still
        /// inserted before the loop stops.
        /// </summary>
        private bool readArray()
        {
            bool ret = true;
            for (int j1 = 0; j1 < N && ret != false; j1++)
            {
                ret = readRecord();
                y.InsertAfter(x);
            }
            return ret;
        }

        internal void printArray()
        {
            int i = 0;
            y.Reset();
            while (!y.EndOfList())
            {
                x = y.CurrentItem();
                appendText("" + i + ">");
                printRecord();

                y.Advance();
                i++;

            }
        }

        void printFileArray()
        {
            int i = 0;
            y.Reset();
            while (!y.EndOfList())
            {
                x = y.CurrentItem();
                appendText("" + i + ">");
                printFileRecord();

                y.Advance();
                i++;

            }
        }

        /// <summary>
        /// Runs the read steps with the header dump, continuing whatever each step returns; sb must
        /// already exist.
        /// </summary>
        public void read()
        {
            setup();
            readHeader();
            appendText("N= " + N + "\nM= " + M + "\n");
            printHeader();
            readArray();
            cleanup();
        }
        /// <summary>
        /// Same steps without the dumps; Compare1_test uses it.
        /// </summary>
        public void read1()
        {
            setup();
            readHeader();
            readArray();
            cleanup();
        }
        /// <summary>
        /// Chooses the test for attribute k from bound_type[k]: 1 and 2 select the x and y forms,
        /// and every other value selects the plain one.
        /// </summary>
        bool compareInt(int i1, int i2, int k)
        {
            int index = bound_type[k];
            if (index == 0)
            {
                return compareInt0(i1, i2, k);
            }
            else
                if (index == 1)
                {
                    return compareInt_x(i1, i2, k);
                }
                else
                    if (index == 2)
                    {
                        return compareInt_y(i1, i2, k);
                    }
                    else
                    {
                        return compareInt0(i1, i2, k);
                    }
        }
        /// <summary>
        /// Passes only when the absolute difference is within bound[k] and dif*200/sum, the
        /// difference as a percentage of the pair's mean, is within bound_percent[k]; a zero sum
        /// passes the relative test. Example with bound 5 and percent 20: 48 and 52 give dif 4 and
        /// 800/100 = 8, so the pair passes, while 40 and 52 give dif 12 and fail.
        /// </summary>
        bool compareInt0(int i1, int i2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            int temp, sum;
            bool abs_error = true;
            bool rel_error = true;
            if (dif <= bound[k])
            {
                abs_error = true;
            }
            else
            {
                abs_error = false;
            }

            sum = i1 + i2;
            if (sum == 0)
            {
                rel_error = true;
            }
            else
            {
                temp = dif * 200 / sum;
                if (temp <= bound_percent[k])
                {
                    rel_error = true;
                }
                else
                {
                    rel_error = false;
                }
            }

            if (abs_error) return rel_error;
            return false;
        }

        /// <summary>
        /// Same test, with the difference taken as the smaller of |i1-i2| and |i1+i2-72| for both
        /// checks. Example: 30 and 40 give min(10, 2) = 2.
        /// </summary>
        bool compareInt_x(int i1, int i2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            int dif1 = Math.Abs(i1 - 72 + i2);
            int mindif = Math.Min(dif, dif1);
            int temp, sum;
            bool abs_error = true;
            bool rel_error = true;
            if (mindif <= bound[k])
            {
                abs_error = true;
            }
            else
            {
                abs_error = false;
            }

            sum = i1 + i2;
            if (sum == 0)
            {
                rel_error = true;
            }
            else
            {
                temp = mindif * 200 / sum;
                if (temp <= bound_percent[k])
                {
                    rel_error = true;
                }
                else
                {
                    rel_error = false;
                }
            }

            if (abs_error) return rel_error;
            return false;
        }

        /// <summary>
        /// Same as compareInt_x, with 93 in place of 72.
        /// </summary>
        bool compareInt_y(int i1, int i2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            int dif1 = Math.Abs(i1 - 93 + i2);
            int mindif = Math.Min(dif, dif1);
            int temp, sum;
            bool abs_error = true;
            bool rel_error = true;
            if (mindif <= bound[k])
            {
                abs_error = true;
            }
            else
            {
                abs_error = false;
            }

            sum = i1 + i2;
            if (sum == 0)
            {
                rel_error = true;
            }
            else
            {
                temp = mindif * 200 / sum;
                if (temp <= bound_percent[k])
                {
                    rel_error = true;
                }
                else
                {
                    rel_error = false;
                }
            }
            if (abs_error) return rel_error;
            return false;
        }

        /// <summary>
        /// Tests attributes k and k+1 as a pair whose values may be stored in either order. Each
        /// absolute check uses the smaller of the direct and swapped differences; the relative
        /// checks use only the direct ones. Returns false at the first failed check. Example with
        /// bounds 2 and percents 50: (10,20,20,10) passes both absolute checks through swapped
        /// differences of 0, but fails the relative check because 10*200/30 = 66 &gt; 50.
        /// </summary>
        bool compareInt(int i1, int i2, int j1, int j2, int k)
        {
            int dif, dif1, mindif, temp, sum;
            bool abs_error = true;
            bool rel_error = true;
            dif = Math.Abs(i1 - i2);
            dif1 = Math.Abs(i1 - j2);
            mindif = Math.Min(dif, dif1);
            if (mindif <= bound[k])
            {
                abs_error = true;
            }
            else
            {
                return false;
            }

            dif = Math.Abs(j1 - j2);
            dif1 = Math.Abs(j1 - i2);
            mindif = Math.Min(dif, dif1);
            if (mindif <= bound[k + 1])
            {
                abs_error = true;
            }
            else
            {
                return false;
            }

            sum = i1 + i2;
            mindif = Math.Abs(i1 - i2);
            if (sum == 0)
            {
                rel_error = true;
            }
            else
            {
                temp = mindif * 200 / sum;
                if (temp <= bound_percent[k])
                {
                    rel_error = true;
                }
                else
                {
                    return false;
                }
            }

            sum = j1 + j2;
            mindif = Math.Abs(j1 - j2);
            if (sum == 0)
            {
                rel_error = true;
            }
            else
            {
                temp = mindif * 200 / sum;
                if (temp <= bound_percent[k + 1])
                {
                    rel_error = true;
                }
                else
                {

                    return false;
                }
            }

            if (abs_error) return rel_error;
            return false;
        }

        /// <summary>
        /// Checks each attribute below M-2 that is not of type 3 on its own, stopping at the first
        /// failure. Then it checks each type-3 attribute together with the next one, and j++ skips
        /// that partner. Attribute M-1 is never checked, and M-2 only as the partner of a type-3
        /// attribute at M-3. A true result means every check passed.
        /// </summary>
        bool compareRecord(ImageSignature80 c1, ImageSignature80 c2)
        {
            int c1Attribute;
            int c2Attribute;
            int index;
            bool ret = true;
            for (int j1 = 0; (j1 < M - 2) && (ret != false); j1++)
            {
                index = bound_type[j1];
                if (index != 3)
                {
                    c1Attribute = c1.getSignatureAttributes(j1);
                    c2Attribute = c2.getSignatureAttributes(j1);
                    ret = ret && (compareInt(c1Attribute, c2Attribute, j1));
                }
            }
            if (!ret)
            {
                return false;
            }

            int d1, d2;
            int j = 0;
            for (; (j < M - 2) && (ret != false); j++)
            {
                index = bound_type[j];
                if (index == 3)
                {
                    c1Attribute = c1.getSignatureAttributes(j);
                    c2Attribute = c2.getSignatureAttributes(j);
                    d1 = c1.getSignatureAttributes(j + 1);
                    d2 = c2.getSignatureAttributes(j + 1);
                    ret = ret && (compareInt(c1Attribute, c2Attribute, d1, d2, j));
                    j++;
                }
            }
            return ret;
        }
        void printCompareRecord(ImageSignature80 c1, ImageSignature80 c2)
        {
            bool n = compareRecord(c1, c2);
            appendText("Compare records:" + n + "\n");
        }
        /// <summary>
        /// Reads with the header dump, then lists each signature's path and name.
        /// </summary>
        public void Compare_test()
        {
            read();
            printFileArray();
        }
        /// <summary>
        /// Reads the file, then compares every signature with every signature, itself included, and
        /// prints each accepted one under the signature it was tested against. The signatures are
        /// first copied into a plain List: y2 is the same list object as y, and the inner scan must
        /// not move y's cursor.
        /// </summary>
        public void Compare1_test()
        {
            int i;
            read1();
            int totalMatch = 0;
            int matchNumber;
            ImageSignature80 findMachle;
            ImageSignatureList y2 = y;
            System.Collections.Generic.List<ImageSignature80> all = new System.Collections.Generic.List<ImageSignature80>();
            y2.Reset();
            while (!y2.EndOfList())
            {
                all.Add(y2.CurrentItem());
                y2.Advance();
            }
            i = 0;
            y.Reset();
            while (!y.EndOfList())
            {
                x = y.CurrentItem();
                matchNumber = 0;

                appendText(x.getImagePath() + x.getImageName() + "\n");

                int j1 = 0;
                while (j1 < all.Count)
                {
                    findMachle = all[j1];
                    if (compareRecord(x, findMachle))
                    {
                        matchNumber++;
                        appendText(findMachle.getImagePath() + findMachle.getImageName() + "\n");
                    }

                    j1++;
                }
                totalMatch = totalMatch + matchNumber;

                appendText("\n");
                y.Advance();
                i++;
            }
        }

        /// <summary>
        /// Releases the loaded data and file state, clearing y through clearRAM first. Afterwards
        /// abmf is null, so appendText1 can no longer be used.
        /// </summary>
        void cleanRAM()
        {
            bound = null;
            bound_percent = null;
            bound_type = null;
            x = null;
            input=null;
            abmf = null;
            sFileName=null;
            y.clearRAM();
            y = null;
            sb = null;
            sb = new StringBuilder();
            sb = null;
        }

        /// <summary>
        /// Produces the same output as printRecord.
        /// </summary>
        void getSWPrintRecord()
        {
            for (int j1 = 0; j1 < M; j1++)
            {
                appendText(" " + x.getSignatureAttributes(j1));
            }
            appendText(" " + x.getImagePath());
            appendText(" " + x.getImageName());
            appendText("\n");
        }

        void getSWPrintArray()
        {
            int i = 0;
            y.Reset();
            while (!y.EndOfList())
            {
                x = y.CurrentItem();
                appendText("" + i + ">");
                getSWPrintRecord();

                y.Reset();
                i++;
            }
        }

        /// <summary>
        /// Runs open, header, rows and close, and any failed step stops the chain. N and M are
        /// always reported, while the header and rows are dumped only when canPrint is set.
        /// </summary>
        public bool getSWRead()
        {
            bool ret = setup();
            if (!ret) return ret;
            ret = readHeader();
            if (!ret) return ret;
            appendText("N= " + N + "\nM= " + M + "\n");
            if (canPrint) printHeader();
            ret = readArray();
            if (!ret) return ret;

            if (canPrint) getSWPrintArray();
            ret = cleanup();
            if (!ret) return ret;
            return true;
        }

        public bool getSWCompare()
        {
            return getSWRead();
        }
        /// <summary>
        /// Clears the window and starts a fresh buffer. The buffered text reaches the window only
        /// on success, so a failed read leaves the window blank and the error text unseen.
        /// </summary>
        public bool getSWStart(string fn)
        {
            this.msg.setText("");
            sb = new StringBuilder();
            sFileName = fn;
            bool ret = getSWCompare();
            if (!ret) return false;
            this.msg.setText(sb.ToString());
            return true;
        }

        /// <summary>
        /// The loaded signatures; null before a header has been read.
        /// </summary>
        public ImageSignatureList getArray()
        {
            return y;
        }

        /// <summary>
        /// Returns the array itself, so any change the caller makes reaches this object's compare
        /// helpers.
        /// </summary>
        internal int[] getBoundType()
        {
            return bound_type;
        }

        /// <summary>
        /// Buffers text in sb instead of writing to the window.
        /// </summary>
        void appendText(string s)
        {
            sb.Append(s);
        }

        /// <summary>
        /// Writes through abmFile instead of the buffer.
        /// </summary>
        void appendText1(string s)
        {
            abmf.print(s);
        }
    }
}
