using System.Windows.Forms;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.TransApplet80.PolyAppletBus80
{
    // The global data of PolyApplet80: the Seg net's (NeuralNetParametersSeg) and the
    // settings of the two-layer matcher; N 10000 on 100 x 100 neurons, sensitivity 50
    public class GlobalData : NeuralNetParametersSeg
    {
        public int blurringType;
        public int blurring2;
        public int blurring2Type;
        public int internalweightCut = 100;
        public int imagetype = 1;
        public int bm_SymROI_X, bm_SymROI_Y, bm_SymROI_W, bm_SymROI_H;

        /// <summary>
        /// The base gets its own RichTextBox, so its messages reach no shown window.
        /// </summary>
        public GlobalData()
            : base(new RichTextBox())
        {
            // One digit per neuron, so N is the vector length the net takes; 100 x 100 neurons
            // give N = 10000.
            N = neuralW * neuralH;
        }
    }
}
