/*
 * Passes nearly every setting and search on to a MatchingEngineSortedLayer, which the constructor
 * creates with a reference back to this engine. A search returns an empty Results_1N when the
 * signature status is not positive or the layer finds no match. Otherwise it takes the layer's
 * output and sorts it: by key when the signature type is 1, and with the plain sort for any other
 * type. The two training objects are only checked for null and kept in fields. Text goes through a
 * MessageWindow that wraps the given RichTextBox.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;


namespace Peldador.TransApplet80.MatchingEngineSorted80
{
    public class MatchingEngine : I_MatchingEngine
    {
        /// <summary>
        /// Set by setNFTraining and stays null until a non-null value is given.
        /// </summary>
        internal MatchingEngineTraining80.MatchingEngineTraining80 a;
        internal MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bf63;
        /// <summary>
        /// Text box from the constructor, passed to the message window and to each new Results_1N.
        /// </summary>
        internal RichTextBox display;
        internal MessageWindow msg;
        /// <summary>
        /// Created once in the constructor. Every setting except training, and every search, goes
        /// through it.
        /// </summary>
        internal MatchingEngineSortedLayer meLayer;
        internal bool canPrint = false;
        public MatchingEngine(RichTextBox display1)
        {
            display = display1;
            // appendText, setText and IsWindowsVersion all go through this window on the same text
            // box.
            msg = new MessageWindow(display);
            meLayer = new MatchingEngineSortedLayer(this);
        }
        //------------------------------

        //===config===
        public string[] getNeuralFilterNames()
        {
            return meLayer.NeuralFilterNames;
        }
        public int getLowCut()
        {
            return meLayer.getLowCut();
        }
        public void setLowCut(int x)
        {
            meLayer.setLowCut(x);
        }
        public int getHighCut()
        {
            return meLayer.getLHighCut();
        }
        public void setHighCut(int x)
        {
            meLayer.setHighCut(x);
        }
        public void setNeuralOutputType(int x)
        {
            meLayer.setNeuralOutputType(x);

        }
        public int getNeuralOutputType()
        {
            return meLayer.getNeuralOutputType();

        }
        public void setThreshold(int x)
        {
            meLayer.setThreshold(x);
        }
        public int getThreshold()
        {
            return meLayer.getThreshold();
        }
        public void setSensitivity(int x)
        {
            meLayer.setSensitivity(x);
        }
        public int getSensitivity()
        {
            return meLayer.getSensitivity();
        }
        public void setBlurring(int x)
        {
            meLayer.setBlurring(x);
        }
        public int getBlurring()
        {
            return meLayer.getBlurring();
        }
        public void setUseRelativeScore(int x)
        {
            meLayer.setUseRelativeScore(x );
        }
        public int getUseRelativeScore()
        {
            return meLayer.getUseRelativeScore();
        }
        public bool setLibrarySorted(ImageLibrary80.ImageLibrary lib)
        {
            return meLayer.setLibrarySorted(lib);
        }
        public bool setSignature(ImageSignature80.ImageSignature80 sig)
        {
            return meLayer.setSignature(sig);
        }
        public bool setNFTraining(MatchingEngineTraining80.MatchingEngineTraining80 a)
        {
            // A null argument returns false and keeps any training object stored before.
            if (a == null) return false;
            this.a = a;
            return true;

        }
        public bool setBFTraining(MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bf63)
        {
            if (bf63 == null) return false;
            this.bf63 = bf63;
            return true;

        }
        //===/config===


        //===matching===
        public Results_1N findMatch11(ImageSignature80.ImageSignature80 sig1, ImageSignature80.ImageSignature80 sig2)
        {
            return meLayer.findMatch11(sig1,sig2);
        }

        /// <summary>
        /// sorted match;
        /// </summary>
        public Results_1N findMatch()
        {
            Results_1N results = new Results_1N(this.display);
            // No signature is passed here, unlike the overloads below. setSignature also forwards
            // a signature to the layer.
            bool isMatch = meLayer.findMatch();
            // With no match, the new unfilled Results_1N is returned instead of the layer's
            // output.
            if (!isMatch) return results;
            results = meLayer.getOutput();
            // The type is read from the layer, so setSignatureType decides which sort runs.
            if (this.getSignatureType() == 1)
            {
                return results.sortWithKeys();
            }
            else return results.sort(); // <--------------------------- sort here
        }

        /// <summary>
        /// sorted match;
        /// </summary>
        public Results_1N findMatch(ImageSignature80.ImageSignature80 sig)
        {
            // Uses 100, the largest value of the fixed-percent forms (1, 5, 10, 100).
            return findMatch(sig, 100);
        }

        /// <summary>
        /// sorted match;
        /// </summary>
        public Results_1N findMatch(ImageSignature80.ImageSignature80 sig, int percent)
        {
            Results_1N results = new Results_1N(this.display);
            // A status of zero or below returns an empty result without calling the layer.
            if (sig.getStatus() <= 0) return results;
            bool isMatch = meLayer.findMatch(sig, percent);
            if (!isMatch) return results;
            results = meLayer.getOutput();
            results = meLayer.getOutput();
            if (this.getSignatureType() == 1) 
            {
                return results.sortWithKeys();
            }
            else return results.sort(); // <--------------------------- sort here
        }

        /// <summary>
        /// Returns only the layer's bool. These two overloads produce no Results_1N.
        /// </summary>
        public bool findMatchNM(string a1, string a2, string b1)
        {
            return meLayer.findMatchNM(a1, a2, b1);
        }
        public bool findMatchNM(string a1, ImageLibrary80.ImageLibrary l, string b1)
        {
            return meLayer.findMatchNM(a1, l, b1);
        }

        public Results_1N findMatch5Percent(ImageSignature80.ImageSignature80 sig)
        {
            // Same as findMatch(sig, 5). The 1 and 10 percent versions differ only in the number.
            return findMatch(sig, 5);
        }

        public Results_1N findMatch10Percent(ImageSignature80.ImageSignature80 sig)
        {
            return findMatch(sig, 10);
        }

        public Results_1N findMatch1Percent(ImageSignature80.ImageSignature80 sig)
        {
            return findMatch(sig, 1);
        }

        public BinarySearchtable test1()
        {
            // Returns the layer's bSearchtable field directly, with no checks.
            return meLayer.bSearchtable;
        }
        //===/matching===


        //===etc===
        public bool IsWindowsVersion
        {
            // Reads and writes the flag on the message window, not on the engine.
            get { return this.msg.IsWindowsVersion; }
            set { this.msg.IsWindowsVersion = value; }
        }
        internal void appendText(string s)
        {
            this.msg.appendText(s);
        }
        internal void setText(string s)
        {
            this.msg.setText(s);
        }
        /// <summary>
        /// Chooses between sortWithKeys (type 1) and sort in both findMatch methods that sort
        /// results.
        /// </summary>
        public int getSignatureType()
        {
            return meLayer.getSignatureType();
        }
        public void setSignatureType(int x)
        {
            meLayer.setSignatureType( x);
        }
        //===/etc===

    }
}
