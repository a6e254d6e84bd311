/*
 * Runs matches only when two trainings are both in place: the neural filter training m.nf and the
 * BioFilter training bf. The signature, path and bitmap overloads all turn their input into
 * ImageSignature80 values through the ImageSignatureFilter. They then call m.match11 for a 1:1
 * match, or m.engine for 1:N and N:M. A 1:N search sorts the library file into temporary files and
 * loads the result, then points the engine at both trainings and the sorted library. It writes
 * every result row to a tab-separated file that findMatch1NSort can read back in score order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignatureFilter80;
using Peldador.TransApplet80.MatchingEngineSorted80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.SortinEngine80;

namespace Peldador.TransApplet80.NeuralFilter80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    /// <summary>
    /// The NeuralFilter: the matching engine with both trainings (the NeuralFilter's
    /// and the BioFilter's) learnt from one signature file and one pair file.
    /// A results file (b1File of findMatch1N) holds a match a line:
    /// path \t name \t ID \t score \t X \t Y \t W \t H.
    /// </summary>
    public class NeuralFilter : FilterSettings, I_NeuralFilter
    {
        public int TRAINED = 1;
        public int UNTRAINED = 0;
        private RichTextBox display;
        private MessageWindow msg;
        /// <summary>
        /// bf is the BioFilter training shared by every match; the fault-scale setters at the end
        /// of the class act on it.
        /// </summary>
        private MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bf = new MatchingEngineTrainingBF80.MatchingEngineTrainingBF80(null);
        private ImageSignatureFilter signatures;

        public NeuralFilter(RichTextBox display1)
        {
            display = display1;
            msg = new MessageWindow(display1);
            m = new FilterMatch(display1);
            signatures = new ImageSignatureFilter(display1);
        }

        public Boolean training(String a1_txt, String match_txt)
        {
            // The && short-circuits: when m.nf fails to train, bf is not trained at all, and the
            // filter stays untrained because isTrained needs both.
            return m.nf.train(a1_txt, match_txt) && bf.train(a1_txt, match_txt, 0);
        }

        public bool isTrained()
        {
            return m.nf.isTrained() && bf.isTrained();
        }

        public int getNeuralFilterMode()
        {
            return isTrained() ? TRAINED : UNTRAINED;
        }

        private bool refused()
        {
            // Every match entry point calls this first; when it returns true the caller gives back
            // an empty Results_1N (or false for N:M), so an untrained filter never reaches the
            // engine.
            if (isTrained()) return false;
            msg.appendText("NeuralFilter is not trained!\n");
            return true;
        }

        public Results_1N findMatch11(ImageSignature80 sig1, ImageSignature80 sig2)
        {
            if (refused()) return new Results_1N();
            return m.match11(bf, m.nf, sig1, sig2);
        }

        public Results_1N findMatch11(String path1, String path2)
        {
            // Both signatures are taken before the called overload checks the training, so an
            // untrained filter still reads both images.
            return findMatch11(signatures.getSignature(path1), signatures.getSignature(path2));
        }

        public Results_1N findMatch11(Bitmap left, Bitmap right)
        {
            return findMatch11(signatures.getSignature(left), signatures.getSignature(right));
        }

        public Results_1N findMatch1N(ImageSignature80 sig, String a1File, String b1File)
        {
            // The three short forms use a searchLimit of 100 percent, the whole library.
            return findMatch1N(sig, a1File, b1File, 100);
        }

        public Results_1N findMatch1N(String keyuPath, String a1File, String b1File)
        {
            return findMatch1N(signatures.getSignature(keyuPath), a1File, b1File, 100);
        }

        public Results_1N findMatch1N(Bitmap keyImage, String a1File, String b1File)
        {
            return findMatch1N(signatures.getSignature(keyImage), a1File, b1File, 100);
        }

        // searchLimit: the percent of the library around the signature that is searched
        public Results_1N findMatch1N(ImageSignature80 sig, String a1File, string b1File, int searchLimit)
        {
            if (refused()) return new Results_1N();
            // Both temp files are created empty here and removed in finally, whether the method
            // returns a result, takes the early return or throws.
            string index = Path.GetTempFileName(), sorted = Path.GetTempFileName();
            try
            {
                SortingEngine s = new SortingEngine(display);
                ImageLibrary lib = new ImageLibrary(display);
                // The steps run left to right and stop at the first false: the files are set
                // before indexing, and sorting must finish before the library can load the sorted
                // file.
                if (!s.setInputFile(a1File) || !s.setOutputIndexFile(index) || !s.setOutputLibraryFile(sorted)
                    || !s.indexing() || !s.sorting() || !lib.load(sorted))
                {
                    msg.appendText("The library, " + a1File + ", cannot be sorted!\n");
                    return new Results_1N();
                }
                // The engine needs both trainings and the sorted library before findMatch;
                // findMatchNM also sets the trainings on this shared engine, so both paths set
                // them on every call.
                m.engine.setBFTraining(bf);
                m.engine.setNFTraining(m.nf);
                m.engine.setLibrarySorted(lib);
                Results_1N r = m.engine.findMatch(sig, searchLimit);
                // StreamWriter replaces any earlier content of b1File; each row becomes eight
                // tab-separated fields, and a column the row lacks gives an empty field because
                // the Results_1N getters return "" past a column's end.
                using (StreamWriter o = new StreamWriter(b1File))
                    for (int i = 0; i < r.getNumberOfMatches(); i++)
                        o.WriteLine(r.getImagePath(i) + "\t" + r.getImageName(i) + "\t" + r.getImageID(i) + "\t" + r.getScore(i)
                            + "\t" + r.getX(i) + "\t" + r.getY(i) + "\t" + r.getW(i) + "\t" + r.getH(i));
                return r;
            }
            finally
            {
                File.Delete(index);
                File.Delete(sorted);
            }
        }

        // the results file read back, best first
        public Results_1N findMatch1NSort(String b1File)
        {
            Results_1N r = new Results_1N(display);
            // A missing file makes ReadAllLines throw; lines with fewer than eight fields, such as
            // a blank line, are skipped, and extra fields are ignored.
            foreach (string line in File.ReadAllLines(b1File))
            {
                string[] f = line.Split('\t');
                if (f.Length < 8) continue;
                r.addImagePath(f[0]);
                r.addImageName(f[1]);
                r.addImageID(f[2]);
                r.addScore(f[3]);
                r.addX(f[4]);
                r.addY(f[5]);
                r.addW(f[6]);
                r.addH(f[7]);
            }
            // sort returns a new Results_1N ordered by numeric score, highest first, with any
            // non-numeric score last and reported on the display.
            return r.sort();
        }

        // each signature of a1File against the others of it
        public Boolean findMatchNN(String a1File, String b1File)
        {
            return findMatchNM(a1File, a1File, b1File);
        }

        public Boolean findMatchNM(String a1File, String a2File, String b1File)
        {
            if (refused()) return false;
            // Both trainings are set on the shared engine before the N:M run; what b1File holds
            // afterwards is decided by the engine.
            m.engine.setBFTraining(bf);
            m.engine.setNFTraining(m.nf);
            return m.engine.findMatchNM(a1File, a2File, b1File);
        }

        /// <summary>
        /// The fault scale lives on the BioFilter training, while the show settings live on m.
        /// </summary>
        public void setNeuralFilterFaultScale(int x) { bf.setBioFilterFaultScale(x); }
        public int getNeuralFilterFaultScale() { return bf.getBioFilterFaultScale(); }
        public void setNeuralFilterShowFile(int x) { m.showFile = x; }
        public int getNeuralFilterShowFile() { return m.showFile; }
        public void setNeuralFilterShowScore(int x) { m.showScore = x; }
        public int getNeuralFilterShowScore() { return m.showScore; }
    }
}
