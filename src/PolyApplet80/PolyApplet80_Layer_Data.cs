/*
 * Holds the state behind PolyApplet80: one GlobalData that both the trainer and the matcher
 * receive, the owner reference used for messages and the helper, and the symStatus flag for
 * symmetry setup. The constructor builds gd before the trainer and matcher because each takes it
 * as an argument.
 */
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.PolyAppletTrain80;
using Peldador.TransApplet80.PolyAppletMatching80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Peldador.TransApplet80.PolyAppletBus80;


namespace Peldador.PolyApplet80
{
    class PolyApplet80_Layer_Data
    {

        /// <summary>
        /// These have the same values as PolyApplet80's public constants; setSymmetry in the
        /// derived layer compares against these copies.
        /// </summary>
        public const int SymxTranslation1D = 1;
        public const int SymyTranslation1D = 1;

        public const int SymxScaling1D = 2;
        public const int SymyScaling1D = 2;

        public const int SymxTranslation2D = 3;
        public const int SymyTranslation2D = 3;
        public const int SymxyTranslation2D = 3;
        public const int SymxyScaling2D = 4;
        public const int SymzRotate2D = 5;
        public const int SymzRotatexyScaling2D = 6;


        private const int SecurityTrain = 1276494311;
        private const int SecurityRetrain = 1389652323;
        private const int Security1N1CAll = 1998290543;
        private const int Security1N1CONE = 1857954332;
        private const int SecurityUserOne = 1986073161;
        private const int SecurityUserAll = 1226086423;

        private const int SecurityRetrieval = 1347428097;
        private const int SecurityLocal = 1579864443;

   

        internal PolyApplet80 a;

        internal GlobalData gd;

        internal polyAppletTrain80 trnh;

        internal PolyAppletMatching80 matchingHigh;

        /// <summary>
        /// Raised only by a successful setSymDimension and lowered by a failed one or by
        /// deleteSymDimension; setSymmetry refuses while it is false.
        /// </summary>
        internal bool symStatus = false;
        internal PolyApplet80_Layer_Data(PolyApplet80 a1)
        {
            a = a1;
           

            gd = new GlobalData();

            trnh = new polyAppletTrain80(a.h70,  gd);
           


            matchingHigh = new PolyAppletMatching80(a.h70, gd);
           
        }//end of Constructor

    }//end of PolyApplet80_Layer_Data
}//end of namespace
