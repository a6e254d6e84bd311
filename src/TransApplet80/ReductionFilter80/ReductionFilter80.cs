using System.Drawing;

namespace Peldador.TransApplet80.ReductionFilter80
{
    /// <summary>
    /// Reduces an image to W x H cells (W = H, 100 unless set), each the
    /// darkness of its cell as a digit 0 (white) .. 9 (black), into an ImagePacket80.
    /// </summary>
    public class ReductionFilter80
    {
        private int wh = 100;

        public void setNeuralNetWAndH(int x)
        {
            // Zero or a negative size keeps the current size.
            if (x > 0) wh = x;
        }

        internal void reduce(Bitmap b, ImagePacket80.ImagePacket80 p)
        {
            // The image is scaled to wh x wh whatever its aspect ratio.
            using (Bitmap small = new Bitmap(b, wh, wh))
            {
                p.normalizationW = p.normalizationH = wh;
                p.normalization = new int[wh * wh];
                p.normalizationX = new int[wh];
                p.normalizationY = new int[wh];
                p.normalizationS = 0;
                for (int y = 0; y < wh; y++)
                    for (int x = 0; x < wh; x++)
                    {
                        Color c = small.GetPixel(x, y);
                        // Inverted mean gray scaled to 0..9: white (255) gives 0, mid gray (128)
                        // gives 127*10/256 = 4, and black (0) gives 2550/256 = 9.
                        int d = (255 - (c.R + c.G + c.B) / 3) * 10 / 256;
                        p.normalization[y * wh + x] = d;
                        // These are column and row sums, and S is the total. At most S is 9 * wh *
                        // wh, which is 90000 for 100.
                        p.normalizationX[x] += d;
                        p.normalizationY[y] += d;
                        p.normalizationS += d;
                    }
            }
        }
    }
}
