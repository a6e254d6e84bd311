/*
 * Holds the shared state one network layer works from: the image packet, the reduction and
 * signature filters, the bio and neural filters, the helpers built from the owning net, and the
 * current match stored as strings. The constructor stores the filters passed in and builds the
 * text helper and the auto-segmentation object. initNN must run afterwards to create the
 * interface, train and search helpers, which are built from the owner's state. Text output goes
 * through the helper built from the owner's display.
 */
using System;
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;

using Peldador.TransApplet80.ImagePacket80;
using Peldador.TransApplet80.ReductionFilter80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignatureFilter80;
using Peldador.TransApplet80.NeuralNetInterface80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;

namespace Peldador.TransApplet80.NeuralNet80
{
    public class NeuralNetLayerData
    {
        internal bool canPrint = false;
        internal ImagePacket80.ImagePacket80 imagePacket = null;
        internal ReductionFilter80.ReductionFilter80 reductionFilter = null;
        internal ImageSignatureFilter signatureFilter = null;
        internal BioFilter bf70 = null;
        internal NeuralFilter nf70 = null;


        internal abmNeuralLayerAbmHelperSeg abmHelperSeg = null;
        internal abmNeuralLayerAutoSeg abmAutoSeg = null;
        internal NeuralNetInterface80.NeuralNetInterface80 abmInterface = null;
        internal abmNeuralLayerTrain abmnlt = null;
        internal abmNeuralLayerSearch abmnls = null;

        public int adviseSum = 0;
        public int adviseCount = 0;
        public string currentName = "";
        public string currentPath = "";
        public string currentID = "";
        /// <summary>
        /// Position, size, rotation and score of the current match start as "0" rather than empty,
        /// so code that parses them as numbers gets zero before any match is written.
        /// </summary>
        public string currentX = "0";
        public string currentY = "0";
        public string currentW = "0";
        public string currentH = "0";
        public string currentR = "0";
        public string currentScore = "0";
        public string currentIndex = "";
        public abmNeuralLayerAbmData abmnlabmdata = new abmNeuralLayerAbmData();

        internal NeuralNet80 a = null;
        internal abmNeuralLayerAbmData defaultData = new abmNeuralLayerAbmData();
        internal Helper80.Helper80 f = null;
        
        public NeuralNetLayerData(NeuralNet80 a1, 
            ImagePacket80.ImagePacket80 imagePacket1, 
            ReductionFilter80.ReductionFilter80 reductionFilter1,
            ImageSignatureFilter signatureFilter1,
            BioFilter bf701, NeuralFilter nf701
            )
        {
            a = a1;
            this.imagePacket = imagePacket1;
            this.reductionFilter = reductionFilter1;
            this.signatureFilter = signatureFilter1;
            this.bf70 = bf701;
            this.nf70 = nf701;
             
            // a1 must not be null, because its display is read here to build the helper; with a
            // null owner the constructor throws.
            this.f = new Helper80.Helper80(a.display);

            this.abmAutoSeg = new abmNeuralLayerAutoSeg();
        }
 
        /// <summary>
        /// Creates the interface, the train helper and the search helper in that order, then takes
        /// the helper segmentation object from the new interface. Any exception becomes false, and
        /// fields assigned before the failure keep their new values.
        /// </summary>
        internal bool initNN()
        {
            try
            {
                this.abmInterface = new NeuralNetInterface80.NeuralNetInterface80(this.a);

                this.abmnlt = new abmNeuralLayerTrain(a.nnLayer);

                this.abmnls = new abmNeuralLayerSearch(a.nnLayer);

                this.abmHelperSeg = abmInterface.abmHelperSeg;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void appendText(String s)
        {
            f.appendText(s);
        }
        public void setText(String s)
        {
            f.setText(s);
        }

    }
}
