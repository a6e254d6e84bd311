/*
 * Learns per-attribute tolerances for signature matching from a labelled sample. run loads a
 * template list through abmBioLayerBioTemplateTest and a ground-truth list through
 * abmBioLayerBioMatchList, then sizes the tolerance arrays. For each template it finds the image
 * names the truth file pairs with it, and compares the template with every signature carrying one
 * of those names. Each comparison only widens bound (the largest absolute difference seen per
 * attribute) and bound_percent (the largest difference as a percentage of the pair's mean). The
 * final arrays go to p.trainData and to p.quickLoad; getData, init and getSWCompare must run in
 * that order because each reads what the previous one set.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignaturList80;
namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
    class abmBioLayerBioGetSliddingWindow
    {
        /// <summary>
        /// Owning layer; it receives all text output and the trained tolerances.
        /// </summary>
        private MatchingEngineBFTraingLayer p;
        /// <summary>
        /// Gates the verbose dumps of lists, candidates and bounds.
        /// </summary>
        private bool canPrint;
        private abmBioLayerBioMatchList abmml;
        private abmBioLayerBioTemplateTest abmtt;
        /// <summary>
        /// Current template signature; printTemplateRecord prints whatever this was last set to by
        /// its caller.
        /// </summary>
        private ImageSignature80 x;
        internal ImageSignatureList y;
        /// <summary>
        /// Current truth row, shared in the same way by printMatchRecord, printMatchArray and
        /// getCandidateList.
        /// </summary>
        private abmBioLayerBioMatchRecord x1;
        internal abmBioLayerBioMatchRecordArray y1;
        /// <summary>
        /// Template count (N) and truth-row count (N1), both set by init.
        /// </summary>
        public long N, N1;
        /// <summary>
        /// Attributes per signature, set by init from the template list; it sizes every bound
        /// array.
        /// </summary>
        internal int M;
        /// <summary>
        /// Scratch buffer for candidate names, sized N1 because one template can be paired with at
        /// most every truth row.
        /// </summary>
        internal string[] tempList;
        /// <summary>
        /// Comparison mode per attribute, taken from the template reader: 1 and 2 select the x and
        /// y rules, 3 marks an attribute compared together with the next one, and 0 or any other
        /// value uses the plain rule.
        /// </summary>
        internal int[] bound_type;
        /// <summary>
        /// Largest absolute attribute difference seen so far, per attribute; values only ever grow.
        /// </summary>
        internal int[] bound;
        /// <summary>
        /// Largest relative difference seen so far (dif*200/sum), per attribute; values only ever
        /// grow.
        /// </summary>
        internal int[] bound_percent;
        int[] maxBoundPosition;
        int[] maxBound_percentPosition;
        int currentPosition;
        string sSample;
        string sSampleTruth;
        StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Number of attributes printBound shows; init raises it to M.
        /// </summary>
        int printM = 5;

        public abmBioLayerBioGetSliddingWindow(MatchingEngineBFTraingLayer p1)
        {
            p = p1;

            // Both readers report through the same message window as the layer.
            abmml = new abmBioLayerBioMatchList(p1.a.msg);
            abmtt = new abmBioLayerBioTemplateTest(p1.a.msg);
        }

        /// <summary>
        /// Loads the template file named by sSample, then the truth file named by sSampleTruth, and
        /// returns false at the first one that fails. On success y, bound_type and y1 are ready for
        /// init.
        /// </summary>
        public bool getData()
        {
            if (canPrint)
            {
                appendText("abmGetSliddingWindow \n");
            }

            appendText(sSample + "... \n");
            bool p1 = abmtt.getSWStart(sSample);
            if (!p1)
            {
                return p1;
            }
            y = abmtt.getArray();
            bound_type = abmtt.getBoundType();
            if (canPrint)
            {
                printTemplateArray();
            }

            appendText(sSampleTruth + "... \n");
            p1 = abmml.getSWStart(sSampleTruth);
            if (!p1)
            {
                return p1;
            }
            y1 = abmml.getArray();
            if (canPrint)
            {
                printMatchArray();
            }
            return true;
        }

        /// <summary>
        /// Prints the first M attributes of x, then its path and name; the caller must set x first.
        /// </summary>
        void printTemplateRecord(int M)
        {
            for (int j1 = 0; j1 < M; j1++)
            {
                appendText(" " + x.getSignatureAttributes(j1));
            }
            appendText(" " + x.getImagePath());
            appendText(" " + x.getImageName());
            appendText("\n");
        }
        /// <summary>
        /// Resets y before walking it, so the cursor ends past the last item, and any later walk
        /// has to Reset again.
        /// </summary>
        void printTemplateArray()
        {
            int N = y.getN();
            int M;
            {
                int j1 = 0;
                y.Reset();
                while (!y.EndOfList())
                {
                    x = y.CurrentItem();
                    M = x.getNumberOfAttributes();
                    appendText("" + j1 + ">");
                    printTemplateRecord(M);

                    y.Advance();
                    j1++;
                }
            }
        }

        /// <summary>
        /// Prints the first M columns of x1, which the caller must set first.
        /// </summary>
        void printMatchRecord(int M)
        {
            int j1;
            for (j1 = 0; j1 < M; j1++)
            {
                appendText("\t" + x1.get(j1));
            }
            appendText("\n");
        }

        /// <summary>
        /// Indexes y1 directly from 0 to N-1 instead of using a cursor.
        /// </summary>
        void printMatchArray()
        {
            int N = y1.getN();
            int M;
            {
                int j1 = 0;
                for (; j1 < N; j1++)
                {
                    x1 = y1.get(j1);
                    M = x1.getM();
                    appendText("" + j1 + ">");
                    printMatchRecord(M);
                }
            }
        }

        /// <summary>
        /// Must run after getData, since every size comes from the loaded lists. Example: 100
        /// templates of 12 attributes and 80 truth rows give N=100, M=12, N1=80 and four arrays of
        /// 12 zeros.
        /// </summary>
        void init()
        {
            N = y.getN();
            M = y.getM();
            N1 = y1.getN();
            tempList = new string[N1];

            bound = new int[M];
            bound_percent = new int[M];
            maxBoundPosition = new int[M];
            maxBound_percentPosition = new int[M];
            printM = M;
            int j1;
            for (j1 = 0; j1 < M; j1++)
            {
                bound[j1] = bound_percent[j1] = 0;
            }
        }
        /// <summary>
        /// Compares two file names without their last extension and ignoring case, so "a.b.JPG" and
        /// "A.B.png" match. Each name must contain a '.'; otherwise LastIndexOf gives -1 and
        /// Substring throws ArgumentOutOfRangeException.
        /// </summary>
        internal static bool match(string currentName, string nextName)
        {
            string k, p11;
            int j1 = currentName.LastIndexOf('.');
            k = currentName.Substring(0, j1);
            k = k.ToUpper();
            j1 = nextName.LastIndexOf('.');
            p11 = nextName.Substring(0, j1);
            p11 = p11.ToUpper();

            return k.CompareTo(p11) == 0;
        }
        /// <summary>
        /// Collects column 2 of every truth row whose column 1 matches currentName, in file order,
        /// into tempList, then copies the k1 hits into an array of exact length. Duplicated rows
        /// give duplicated candidates, and tempList is overwritten on every call.
        /// </summary>
        string[] getCandidateList(string currentName)
        {
            int j1 = 0;
            int k1 = 0;
            for (; j1 < N1; j1++)
            {
                x1 = y1.get(j1);
                string p11 = x1.get(1);
                if (match(currentName, p11))
                {
                    tempList[k1++] = x1.get(2);
                }
            }
            string[] kArray = new string[k1];
            for (j1 = 0; j1 < k1; j1++)
            {
                kArray[j1] = tempList[j1];
                if (canPrint)
                {
                    appendText("\t" + kArray[j1] + "\n");
                }
            }
            return kArray;
        }

        /// <summary>
        /// Raises the stored radii for attribute i to the given values when these are larger.
        /// Returns false, changing nothing, when i is outside 0..N-1.
        /// </summary>
        bool update(int i, int radius, int relativeRadius)
        {
            if (i >= N || i < 0)
            {
                return false;
            }
            if (bound[i] < radius)
            {
                bound[i] = radius;
            }
            if (bound_percent[i] < relativeRadius)
            {
                bound_percent[i] = relativeRadius;
            }
            return true;
        }
        /// <summary>
        /// Picks the widening rule from bound_type[k]: 1 and 2 select the x and y variants, and 0
        /// or any other value, including 3, selects the plain rule.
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
        /// Widens attribute k's radii to cover this pair and always returns true. Example: 10 and
        /// 30 give dif 20 and a relative value of 20*200/40 = 100, which is the difference as a
        /// percentage of the pair's mean. A sum that is not positive skips the relative update,
        /// which also avoids dividing by zero.
        /// </summary>
        bool compareInt0(int i1, int i2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            if (dif > bound[k])
            {
                bound[k] = dif;
            }
            int sum = i1 + i2;
            if (sum > 0)
            {
                int temp = (dif * 200) / sum;
                if (temp > bound_percent[k])
                {
                    bound_percent[k] = temp;
                }
            }
            return true;
        }
        /// <summary>
        /// Works like compareInt0, but the difference is the smaller of |i1-i2| and |i1+i2-72|, and
        /// the relative value uses that same smaller difference. Example: 10 and 60 give min(50, 2)
        /// = 2.
        /// </summary>
        bool compareInt_x(int i1, int i2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            int dif1 = Math.Abs(i1 - 72 + i2);
            int mindif = Math.Min(dif, dif1);
            if (mindif > bound[k])
            {
                bound[k] = mindif;
            }
            int sum = i1 + i2;
            if (sum > 0)
            {
                int temp = (mindif * 200) / sum;
                if (temp > bound_percent[k])
                {
                    bound_percent[k] = temp;
                }
            }
            return true;
        }
        /// <summary>
        /// Same as compareInt_x, with 93 in place of 72.
        /// </summary>
        bool compareInt_y(int i1, int i2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            int dif1 = Math.Abs(i1 - 93 + i2);
            int mindif = Math.Min(dif, dif1);
            if (mindif > bound[k])
            {
                bound[k] = mindif;
            }
            int sum = i1 + i2;
            if (sum > 0)
            {
                int temp = (mindif * 200) / sum;
                if (temp > bound_percent[k])
                {
                    bound_percent[k] = temp;
                }
            }
            return true;
        }

        /// <summary>
        /// Widens the radii of attributes k and k+1 as a pair whose two values may be stored in
        /// either order. Each absolute difference is the smaller of the direct and the swapped one,
        /// while the relative values use only the direct differences. Requires k+1 &lt; M.
        /// </summary>
        bool compareInt(int i1, int i2, int j1, int j2, int k)
        {
            int dif = Math.Abs(i1 - i2);
            int dif1 = Math.Abs(i1 - j2);
            int mindif = Math.Min(dif, dif1);
            if (mindif > bound[k])
            {
                bound[k] = mindif;
            }

            dif = Math.Abs(j1 - j2);
            dif1 = Math.Abs(j1 - i2);
            mindif = Math.Min(dif, dif1);
            if (mindif > bound[k + 1])
            {
                bound[k + 1] = mindif;
            }

            // Diagnostic line for one attribute pair; the printed index is k+1, and the printed
            // difference is the one for the second attribute.
            if (k == 50 && mindif > 5500)
            {
                this.appendText(" k = " + (k + 1) + " i1= " + i1 +"i2= " + i2 + "dif= " + mindif + "\n");

            }
            // The relative radii use the direct differences i1-i2 and j1-j2 and ignore the swapped
            // ones.
            int sum;
            {
                sum = i1 + i2;
                mindif = Math.Abs(i1 - i2);
                if (sum > 0)
                {
                    int temp = (mindif * 200) / sum;
                    if (temp > bound_percent[k])
                    {
                        bound_percent[k] = temp;
                    }
                }
            }
            {
                sum = j1 + j2;
                mindif = Math.Abs(j1 - j2);
                if (sum > 0)
                {
                    int temp = (mindif * 200) / sum;
                    if (temp > bound_percent[k + 1])
                    {
                        bound_percent[k + 1] = temp;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Exercises the pair rule on attributes 2 and 3 and changes the live radii, so it needs
        /// init first and M of at least 4. Starting from zero, (1,10,2,11) sets
        /// bound[2]=min(9,10)=9, bound[3]=min(9,8)=8, bound_percent[2]=1800/11=163 and
        /// bound_percent[3]=1800/13=138. Then (1,75,4,9) keeps both absolute radii, because
        /// min(74,8)=8 and min(5,71)=5 are smaller, and raises only bound_percent[2], to
        /// 14800/76=194.
        /// </summary>
        void test()
        {
            appendText("Test --------\n");
            compareInt(1, 10, 2, 11, 2);
            printBound(5);
            compareInt(1, 75, 4, 9, 2);
            printBound(5);
        }

        /// <summary>
        /// Hands the layer the same array objects rather than copies, so later changes to bound or
        /// bound_percent are visible through p.trainData.
        /// </summary>
        void updateBound()
        {
            p.trainData.M = M;
            p.trainData.radius = bound;
            p.trainData.relativeRadius = bound_percent;
            p.trainData.type = bound_type;
        }

        /// <summary>
        /// Also publishes the arrays to p.trainData, as updateBound does. It then formats the first
        /// min(M, B) radii on one line and the relative radii on the next; the text is shown only
        /// when canPrint is set.
        /// </summary>
        internal void printBound(int B)
        {
            StringBuilder sb = new StringBuilder();

            p.trainData.M = M;
            p.trainData.radius = bound;
            p.trainData.relativeRadius = bound_percent;
            p.trainData.type = bound_type;
            int j1;
            int m = Math.Min(M, B);
            int offset = 0;

            for (j1 = offset; j1 < m; j1++)
            {
                sb = sb.Append("\t" + p.trainData.radius[j1]);
            }
            sb = sb.Append("\n");

            for (j1 = offset; j1 < m; j1++)
            {
                sb = sb.Append("\t" + p.trainData.relativeRadius[j1]);
            }
            sb = sb.Append("\n");

            if (canPrint)
            {    
                appendText(sb.ToString());
            }
            sb = null;
        }

        /// <summary>
        /// Training form of the comparison. First, each attribute below M-2 that is not of type 3
        /// is widened on its own; then each type-3 attribute is widened together with the next one,
        /// and j++ skips that partner. Attribute M-1 is never compared, and M-2 only as the partner
        /// of a type-3 attribute at M-3. Every widening rule here returns true, so this method
        /// returns true.
        /// </summary>
        internal virtual bool compareRecord(ImageSignature80 c1, ImageSignature80 c2)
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
        /// <summary>
        /// Main training pass over every template in y; it counts matched signatures and reports
        /// the templates that have none.
        /// </summary>
        public bool getSWCompare()
        {
            if (canPrint)
            {
                appendText("getSWCompare!\n");
            }

            int i;
            int totalMatch = 0;
            int macthNumber;
            ImageSignature80 findMachle;
            // y2 holds the same signatures with its own cursor, so the inner scan for named
            // matches does not move the outer walk over y.
            ImageSignatureList y2 = new ImageSignatureList(y.getM());
            y.Reset();
            while (!y.EndOfList())
            {
                y2.InsertAfter(y.CurrentItem());
                y.Advance();
            }
            bool missOneImage = false;
            string[] currentCandidateList;
            string currentName;
            string nextName;
            string nextTruth;
            int lengthOfCandidateList = 0;
            int NoMatchNumber = 0;
            i = 0;
            y.Reset();
            while (!y.EndOfList())
            {
                x = y.CurrentItem();
                macthNumber = 0;
                // At templates 0, 10, 20 and so on, the display is cleared before the next
                // progress line.
                if (i % 10 == 0)
                {
                    this.setText("");
                }
                appendText("" + i + ": " + x.getImageName() + "\n");
                currentName = x.getImageName();
                currentCandidateList = getCandidateList(currentName);
                lengthOfCandidateList = currentCandidateList.Length;

                if (canPrint)
                {
                    appendText(" K = " + lengthOfCandidateList + "\n");
                }
                // For each candidate name, every signature whose name matches it is compared with
                // the template. A name present several times in y2 is compared and counted several
                // times.
                for (int j1 = 0; j1 < lengthOfCandidateList; j1++)
                {
                    nextTruth = currentCandidateList[j1];
                    int j2 = 0;
                    y2.Reset();
                    while (!y2.EndOfList())
                    {
                        findMachle = y2.CurrentItem();
                        nextName = findMachle.getImageName();
                        if (match(nextTruth, nextName))
                        {
                            appendText("\t" + nextTruth + "");
                            macthNumber++;
                            appendText(" " + macthNumber + "\n");

                            // Called for its effect of widening the radii; the result is always
                            // true here.
                            compareRecord(x, findMachle);
                            if (canPrint)
                            {
                                printBound(printM);
                            }
                        }
                        y2.Advance();
                        j2++;
                    }
                }
                totalMatch = totalMatch + macthNumber;
                // A template with no matched signature is counted but adds nothing to the radii.
                if (macthNumber == 0)
                {
                    if (canPrint)
                    {
                        appendText("No Match\n");
                    }
                    NoMatchNumber++;
                    missOneImage = true;
                }

                y.Advance();
                i++;
            }
            appendText("Total Number of Matches = " + totalMatch + "\n");

            if (missOneImage)
            {
                appendText("Number of Images that has No Match = " + NoMatchNumber + "\n");
            }
            // Publishes the learned arrays to p.trainData before returning.
            updateBound();
            y2 = null;
            System.GC.Collect();
            return true;
        }
        /// <summary>
        /// Entry point: s1 names the template file and s2 the truth file. Returns false if either
        /// file fails to load. Otherwise it prints the final radii, saves bound, bound_percent and
        /// bound_type through p.quickLoad and returns true.
        /// </summary>
        public bool run(string s1, string s2)
        {
            sSample = s1; sSampleTruth = s2;
            sb = new StringBuilder();
            bool ret = getData();
            if (!ret)
            {
                return false;
            }
            init();
            ret = getSWCompare();
            if (!ret)
            {
                return false;
            }

            printBound(printM);
            print();

            p.quickLoad.saveDataStructure(bound, bound_percent, bound_type);
            return true;
        }
        /// <summary>
        /// All output goes to the layer's window.
        /// </summary>
        void appendText(string s)
        {
            p.appendText(s);
        }
        void setText(string s)
        {
            p.setText(s);
        }
        void print()
        {
            appendText(sb.ToString());
        }
    }
}
