using Peldador.PolyApplet80;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.TransApplet80.NeuralNetInterface80
{
    /// <summary>
    /// Peldador ABM helper segment. This helper models the way that biology neuroscience system would work.
    /// It also greatly simplifies the ABM/NNABM interfacing.
    /// </summary>
    public class abmNeuralLayerAbmHelperSeg 
    {
        /// <summary>
        /// Peldador abm. It is responsible for the main ABM computations.
        /// </summary>
        Peldador.PolyApplet80.PolyApplet80 abm;

        /// <summary>
        /// Constructor for Peldador neural network ABM helper.
        /// </summary>
        /// <param name="abm1">The Peldador ABM applet it is helping. </param>
        public abmNeuralLayerAbmHelperSeg(Peldador.PolyApplet80.PolyApplet80 abm1)
        {
            // Every method here calls through this applet.
            abm = abm1;
        }

        /// <summary>
        /// Update the abm parameters based on the pass variable code and variable arguments.
        /// </summary>
        /// <param name="iVariableCode"></param>
        /// <param name="iSetting"></param>
        public void updateABM(int iVariableCode, int iSetting)
        {
            // Codes not listed here, such as 5 or 12, are ignored without any error. Code 4 maps
            // its setting to a symmetry group. Every other code passes its setting to the applet
            // unchanged.
            switch (iVariableCode)
            {
                case 4:
                    Com4_symmetry(iSetting);
                    break;
                case 6:
                    abm.setTranslationType(iSetting);
                    break;
                case 7:
                    abm.setScalingType(iSetting);
                    break;
                case 8:
                    abm.setRotationType(iSetting);
                    break;
                case 9:
                    abm.setBlurring(iSetting);
                    break;
                case 10:
                    abm.setSensitivity(iSetting);
                    break;
                case 11:
                    abm.setInternalThreshold(iSetting);
                    break;
                case 13:
                    abm.setSegmentSize(iSetting);
                    break;
                case 14:
                    abm.setImageType(iSetting);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Symmetry switches to the right setting.
        /// </summary>
        /// <param name="iSetting"></param>
        void Com4_symmetry(int iSetting)
        {
            // Only 0, 3, 4, 5 and 6 are recognised. Any other value, including negatives, falls
            // back to the translation group, the same as 3.
            if (iSetting == 3)
                setSymmetryT();
            else if (iSetting == 4)
                setSymmetryS();
            else if (iSetting == 5)
                setSymmetryR();
            else if (iSetting == 6)
                setSymmetrySR();
            else if (iSetting == 0)
                deleteSymmetry();
            else
                setSymmetryT();
        }

        /// <summary>
        /// To set the symmetry to translation group.
        /// </summary>
        public void setSymmetryT()
        {
            // Passes the whole neuron grid as the symmetry range, from index 0 to W*H-1. For
            // example, W=10 and H=8 gives 0..79. The range is set before the symmetry code, and
            // the other symmetry setters do the same.
            abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            abm.setSymmetry(3);
        }

        /// <summary>
        /// To set the symmetry to scaling group.
        /// </summary>
        public void setSymmetryS()
        {
            abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            abm.setSymmetry(4);
        }

        /// <summary>
        /// To set the symmetry to rotation group.
        /// </summary>
        public void setSymmetryR()
        {
            abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            abm.setSymmetry(5);
        }

        /// <summary>
        /// To set the symmetry to shift rotation group.
        /// </summary>
        public void setSymmetrySR()
        {
            abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            abm.setSymmetry(6);
        }

        /// <summary>
        /// To set the symmetry to none.
        /// </summary>
        public void deleteSymmetry()
        {
            // This only removes the symmetry and does not call setSymDimension.
            abm.deleteSymmetry();
        }
    }
}
