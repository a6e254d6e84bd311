/*
 * Holds integer codes only, and no code in this class reads them. Each group numbers its own
 * values, so equal numbers across groups mean different things: NPD_SYMMETRY and
 * NPD_SCALING_SYMMETRY are both 4.
 */
namespace Peldador.TransApplet80.NeuralNet80
{
    // The codes of NeuralNet80's settings: the variable codes of abmNeuralLayerAbmHelperSeg,
    // the symmetries of PolyApplet80, the auto segments (times 5) and the defaults
    internal static class NeuralNetData
    {
        /// <summary>
        /// The setting codes have gaps in their numbering, so a code must be taken from this list
        /// rather than counted.
        /// </summary>
        internal const int NPD_SYMMETRY = 4;
        internal const int NPD_TRANSLATION_TYPE = 6;
        internal const int NPD_SCALING_TYPE = 7;
        internal const int NPD_ROTATION_TYPE = 8;
        internal const int NPD_BLURRING = 9;
        internal const int NPD_SENSITIVITY = 10;
        internal const int NPD_INTERNAL_WEIGHT_CUT = 11;
        internal const int NPD_SEGMENT_SIZE = 13;
        internal const int NPD_IMAGE_TYPE = 14;

        internal const int NPD_NO_SYMMETRY = 0;
        internal const int NPD_TRANSLATION_SYMMETRY = 3;
        internal const int NPD_SCALING_SYMMETRY = 4;
        internal const int NPD_ROTATION_SYMMETRY = 5;
        internal const int NPD_ROTATION_SCALING_SYMMETRY = 6;

        /// <summary>
        /// Each of these lines lists one setting's choices, numbered from 0 upward.
        /// </summary>
        internal const int NT_NORMAL = 0, NT_TRIM_1N = 1;
        internal const int NS_NORMAL = 0, NS_SMALL_CONVEX = 1;
        internal const int NR_ROTATION_360 = 0, NR_ROTATION_NEGATIVE_10_10 = 1, NR_ROTATION_NEGATIVE_20_20 = 2,
            NR_ROTATION_360_ACCURATE = 3, NR_ROTATION_360_MORE_ACCURATE = 4, NR_ROTATION_360_MOST_ACCURATE = 5;
        internal const int SEG_NORMAL = 0, SEG_LARGE = 1;
        internal const int FILE_COOKED = 0, FILE_INDIVIDUAL = 1;
        internal const int NODOUBLE = 0, DOUBLE = 1;
        internal const int AS_NO = 0, AS_5 = 1, AS_10 = 2, AS_15 = 3, AS_20 = 4, AS_25 = 5, AS_30 = 6;

        /// <summary>
        /// NeuralNetInterface80 sets IMG_HUMAN_CONTOUR and both defaults below on each new net.
        /// GlobalData starts internalweightCut at 100 and imagetype at 1 from its own literals, not
        /// from these constants.
        /// </summary>
        internal const int IMG_HUMAN_CONTOUR = 1;
        internal const int IMG_BACKGROUND = 6;
        internal const int PD_BLURRING_DEFAULT = 10;
        internal const int PD_SENSITIVITY_DEFAULT = 50;
        internal const int PD_INTERNAL_WEIGHT_CUT_DEFAULT = 100;
    }
}
