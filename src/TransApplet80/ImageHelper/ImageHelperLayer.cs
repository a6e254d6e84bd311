using System.Drawing;
using System.Drawing.Imaging;

namespace Peldador.TransApplet80.ImageHelper
{
    /// <summary>
    /// 
    /// This class is a part of the Image Layer Data "Model."  Each Image 
    /// Layer is a "Presentation." The Layers while sealed and inaccessible
    /// is passed to the controller who can then choose which presentation 
    /// it wants to go with.  
    /// 
    /// Trans Applet 8.0 Engine
    /// 
    /// </summary>
    internal class ImageHelperLayer : ImageHelperLayerLow
    {

        public Bitmap getCroppedImagePixels(int xStart, int yStart, int xLength, int yLength, Bitmap bKey)
        {
            bool b1;


            // A request as large as the whole key image returns a clone, and xStart and yStart are
            // then not used.
            b1 = xLength != bKey.Width || yLength != bKey.Height;
            if (!b1)
            {
                return (Bitmap)bKey.Clone();
            }
            // Records the requested rectangle in the shared message field.
            this.message = " " + xStart + "   " + yStart + "   " + xLength + "   " + yLength + "\n";
            bCropped = null;
            bCropped = new Bitmap(xLength, yLength);
            g1 = Graphics.FromImage(bCropped);
            b1 = g1 == null;
            if (b1)
            {
                message = "Graphics fails!\n";
                return null;
            }
            Rectangle destRect = new Rectangle(0, 0, xLength, yLength);
            Rectangle srcRect = new Rectangle(xStart, yStart, xLength, yLength);
            // Source and destination rectangles have the same size, so pixels are copied without
            // scaling.
            g1.DrawImage(bKey, destRect, srcRect, GraphicsUnit.Pixel);
            return bCropped;
        }

        private Graphics g1 = null;
        private Bitmap bCropped = null;
       
    }
}
