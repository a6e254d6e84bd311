using System;
using System.Drawing;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.ImageSignatureFilter80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
    using ImagePacket80 = Peldador.TransApplet80.ImagePacket80.ImagePacket80;
    using ReductionFilter80 = Peldador.TransApplet80.ReductionFilter80.ReductionFilter80;

    /// <summary>
    /// The signature of an image. The image is reduced (ReductionFilter80) to a
    /// W x H grid of darkness digits 0..9, left in the ImagePacket80; the
    /// signature has 19 attributes:
    ///   a0        the mean darkness of the grid, 0..1000 (the sort key of a library);
    ///   a1..a16   the mean darkness of each of 4 x 4 blocks, row by row, 0..100;
    ///   a17, a18  W and H of the grid (the engine does not compare the last two).
    /// Status 1 is a signature; -1 an image that cannot be read, -2 no image.
    /// </summary>
    public class ImageSignatureFilter
    {
        /// <summary>
        /// 4 x 4 blocks give 16 block attributes, so the vector has Blocks * Blocks + 3 = 19
        /// attributes.
        /// </summary>
        internal const int Blocks = 4;
        private Helper80.Helper80 h80;
        private ImagePacket80 packet;
        private ReductionFilter80 reduction;

        public ImageSignatureFilter(RichTextBox display)
            : this(display, new ImagePacket80(), new ReductionFilter80())
        {
        }

        public ImageSignatureFilter(RichTextBox display, ImagePacket80 packet1, ReductionFilter80 reduction1)
        {
            h80 = new Helper80.Helper80(display);
            packet = packet1;
            reduction = reduction1;
        }

        public ImageSignature80 getSignature(string path)
        {
            Bitmap b;
            try
            {
                // Any exception here (no file, or not an image) gives a record with 0 attributes
                // and status -1.
                b = new Bitmap(path);
            }
            catch (Exception)
            {
                h80.appendText("Cannot read the image, " + path + "!\n");
                ImageSignature80 e = new ImageSignature80(0);
                e.setStatus(-1);
                return e;
            }
            packet.absolutePath = path;
            string name = h80.getFileName(path);
            // The whole image is the segment: X and Y are 0, and W and H are the bitmap's size.
            return getSignature(b, h80.getDirectory(path), name, h80.getIDFromFileName(name), 0, 0, b.Width, b.Height);
        }

        public ImageSignature80 getSignature(Bitmap b)
        {
            // A null bitmap is reported by the overload below; W and H are then 0.
            return getSignature(b, "", "", "", 0, 0, b == null ? 0 : b.Width, b == null ? 0 : b.Height);
        }

        public ImageSignature80 getSignature(Bitmap b, string path, string name, string ID, int x, int y, int w, int h)
        {
            ImageSignature80 s;
            if (b == null)
            {
                h80.appendText("No image!\n");
                s = new ImageSignature80(0);
                s.setStatus(-2);
                return s;
            }
            // The original must be in the packet before reduce(); reduce() leaves the grid in
            // packet.normalization, normalizationW and normalizationH, which are read next.
            packet.imageOriginal = b;
            reduction.reduce(b, packet);
            s = new ImageSignature80(0);
            s.setSignature(signature(packet.normalization, packet.normalizationW, packet.normalizationH));
            s.setImagePath(path);
            s.setImageName(name);
            s.setID(ID);
            s.setImageX("" + x);
            s.setImageY("" + y);
            s.setImageW("" + w);
            s.setImageH("" + h);
            return s;
        }

        // the attributes of a grid of digits 0..9, W x H, row by row
        internal static int[] signature(int[] v, int W, int H)
        {
            int[] a = new int[Blocks * Blocks + 3];
            long total = 0;
            foreach (int d in v) total += d;
            // 9 is the darkest digit, so an all-9 grid gives 1000. For example, a 2 x 2 grid
            // 9,9,0,0 gives 18 * 1000 / 36 = 500. Max(1, ...) keeps an empty grid from dividing by
            // zero.
            a[0] = (int)(total * 1000 / (9L * Math.Max(1, W * H)));
            for (int by = 0; by < Blocks; by++)
                for (int bx = 0; bx < Blocks; bx++)
                {
                    long sum = 0, n = 0;
                    // Block edges come from integer division, so the blocks cover the grid with no
                    // gap or overlap. For example, W = 10 gives columns 0-1, 2-4, 5-6 and 7-9.
                    // When W or H is below 4, some blocks hold no cells.
                    for (int y = by * H / Blocks; y < (by + 1) * H / Blocks; y++)
                        for (int x = bx * W / Blocks; x < (bx + 1) * W / Blocks; x++, n++)
                            sum += v[y * W + x];
                    // A block with no cells gets 0 instead of dividing by zero. Otherwise an all-9
                    // block gives 100.
                    a[1 + by * Blocks + bx] = n == 0 ? 0 : (int)(sum * 100 / (9 * n));
                }
            a[Blocks * Blocks + 1] = W;
            a[Blocks * Blocks + 2] = H;
            return a;
        }
    }
}
