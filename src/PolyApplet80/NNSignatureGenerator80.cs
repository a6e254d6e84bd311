using System;
using Peldador.TransApplet80.ImageSignatureFilter80;

namespace Peldador.PolyApplet80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    /// <summary>
    /// The signature of a digit vector of a neural net (the codes of '0'..'9'):
    /// the attributes of ImageSignatureFilter over the vector laid out as a
    /// square grid, or as one row when nElement is not a square.
    /// </summary>
    public class NNSignatureGenerator80
    {
        public ImageSignature80 getSignature(int[] data, int nElement, int nNonZero)
        {
            // A square size becomes a square grid and any other size becomes one row: 100 gives
            // 10x10, 120 gives 120x1.
            int W = (int)Math.Sqrt(nElement), H = W;
            if (W * W != nElement)
            {
                W = nElement;
                H = 1;
            }
            int[] v = new int[nElement];
            for (int i = 0; i < nElement; i++)
                v[i] = data[i] > '0' ? Math.Min(data[i] - '0', 9) : 0;
            ImageSignature80 s = new ImageSignature80(0);
            s.setSignature(ImageSignatureFilter.signature(v, W, H));
            return s;
        }
    }
}
