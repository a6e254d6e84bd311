using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.ImageTargetList80
{
    /// <summary>
    /// The windows of a source image: NX x NY windows of the set size, spread
    /// evenly from the left and top edges to the right and bottom edges (one
    /// window on an axis stands at 0), row by row; every window lies inside the source.
    /// </summary>
    public class ImageTargetList80
    {
        private MessageWindow msg;
        /// <summary>
        /// The grid defaults to 1 x 1. The window size is 0 until setWindow(), so
        /// getImageListLarge() fails before it is set.
        /// </summary>
        private int NX = 1, NY = 1, windowX, windowY;
        private Bitmap source;
        private int[] xList, yList, wList, hList;

        public ImageTargetList80(RichTextBox display)
        {
            msg = new MessageWindow(display);
        }

        public bool setData(int NX1, int NY1)
        {
            // Values below 1 are rejected and the old values are kept.
            if (NX1 < 1 || NY1 < 1) return false;
            NX = NX1;
            NY = NY1;
            return true;
        }

        public int getNX() { return NX; }
        public int getNY() { return NY; }

        public bool setWindow(int x1, int y1)
        {
            if (x1 < 1 || y1 < 1) return false;
            windowX = x1;
            windowY = y1;
            return true;
        }

        public int getWindowX() { return windowX; }
        public int getWindowY() { return windowY; }

        public bool setBitmap(Bitmap b)
        {
            // Null is stored but reported as false; getImageListLarge() then fails.
            source = b;
            return b != null;
        }

        public int[] getXList() { return xList; }
        public int[] getYList() { return yList; }
        public int[] getWList() { return wList; }
        public int[] getHList() { return hList; }

        // the rectangles only
        public bool getImageListLarge()
        {
            // The lists are cleared first, so after a failed call every getter returns null.
            xList = yList = wList = hList = null;
            if (source == null || windowX < 1 || windowY < 1 || windowX > source.Width || windowY > source.Height)
            {
                msg.appendText("The window does not fit in the image!\n");
                return false;
            }
            int n = NX * NY;
            xList = new int[n];
            yList = new int[n];
            wList = new int[n];
            hList = new int[n];
            for (int j = 0; j < NY; j++)
                for (int i = 0; i < NX; i++)
                {
                    // k runs row by row: all NX windows of row 0 come first.
                    int k = j * NX + i;
                    // The first window starts at 0 and the last one ends at the right edge. For
                    // example, width 100, window 40 and NX 3 give 0, 30 and 60.
                    xList[k] = NX == 1 ? 0 : i * (source.Width - windowX) / (NX - 1);
                    yList[k] = NY == 1 ? 0 : j * (source.Height - windowY) / (NY - 1);
                    wList[k] = windowX;
                    hList[k] = windowY;
                }
            return true;
        }

        // the windows cut out; null when they do not fit
        public Bitmap[] getImageList()
        {
            if (!getImageListLarge()) return null;
            Bitmap[] b = new Bitmap[xList.Length];
            for (int k = 0; k < b.Length; k++)
                b[k] = source.Clone(new Rectangle(xList[k], yList[k], wList[k], hList[k]), source.PixelFormat);
            return b;
        }

        // the windows saved as dir/name_k.jpg; their paths
        public string[] getImageListLarge(string dir, string name)
        {
            Bitmap[] b = getImageList();
            if (b == null) return null;
            string[] s = new string[b.Length];
            for (int k = 0; k < b.Length; k++)
            {
                s[k] = Path.Combine(dir, name + "_" + k + ".jpg");
                // Files are named name_0.jpg, name_1.jpg, ... in row-by-row order.
                b[k].Save(s[k], System.Drawing.Imaging.ImageFormat.Jpeg);
                // Each bitmap is disposed once saved; only the paths are returned.
                b[k].Dispose();
            }
            return s;
        }
    }
}
