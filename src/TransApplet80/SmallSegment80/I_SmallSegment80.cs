/*
 * Declares the contract for a component that holds two grid counts and two window dimensions,
 * takes four filter objects and offers three matching calls. Each matching call compares a key
 * bitmap with a source bitmap and returns a Results_1N; the three calls differ only in the filter
 * named.
 */
using System.Drawing;
namespace Peldador.TransApplet80.SmallSegment80
{
    interface I_SmallSegment80
    {
        /// <summary>
        /// Each setter returns a bool, which implementations can use to report whether the values
        /// were accepted.
        /// </summary>
        bool setData(int NX1, int NY1);
        int getNX();
        int getNY();

        bool setWindow(int x1, int y1);
        int getWindowX();
        int getWindowY();

        /// <summary>
        /// Each filter has its own setter, matching the findmatch11 method with the same filter
        /// name.
        /// </summary>
        bool setImageSignatureFilter(Peldador.TransApplet80.ImageSignatureFilter80.ImageSignatureFilter sigF1);
        bool setUnsupervisedFilter(Peldador.TransApplet80.UnsupervisedFilter80.UnsupervisedFilter usf1);
        bool setBioFilter(Peldador.TransApplet80.BioFilter80.BioFilter biof1);
        bool setNeuralFilter(Peldador.TransApplet80.NeuralFilter80.NeuralFilter nnf1);

        /// <summary>
        /// ID, path and name are passed through alongside the two bitmaps.
        /// </summary>
        Peldador.TransApplet80.Results_1N80.Results_1N findmatch11_Unsupervised(Bitmap bKey, Bitmap bSource, string ID, string path, string name);
        Peldador.TransApplet80.Results_1N80.Results_1N findmatch11_BioFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name);
        Peldador.TransApplet80.Results_1N80.Results_1N findmatch11_NeuralFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name);
    }
}
