using Peldador.TransApplet80;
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
    public class ImageHelper
    {
        /// <summary>
        /// getCroppedImagePixels  =>  Crop the image
        ///  The method is to get a cropped image.  
        ///  
        /// Define:
        /// 
        ///    xStart: upperLeft starting point of x-coordinate.
        ///    yStart: upperLeft starting point of y-coordindate.
        ///    xLength: length of x from starting point x
        ///    yLength: length of y from starting point y
        ///    key:  the key input image (as a GDI+ bitmap)
        /// </summary>
        /// <remarks>
        /// 
        ///  If xLength and yLength equal the size of the key image,
        ///  a copy of the key image will be returned.
        /// 
        /// </remarks>
        /// <param name="xStart">int</param>
        /// <param name="yStart">int</param>
        /// <param name="xLength">int</param>
        /// <param name="yLength">int</param>
        /// <param name="bKey">Bitmap</param>
        /// <returns>cropped image</returns>
        /// 
        public Bitmap getCroppedImagePixels(int xStart, int yStart, int xLength, int yLength, Bitmap bKey)
        {
            // Coordinates go to the layer unchanged; only the percent overload checks ranges.
            return mylayer.getCroppedImagePixels(xStart, yStart, xLength, yLength, bKey);
        }

        /// <summary>
        /// getCroppedImagePercents
        /// 
        /// This method gets the cropped images with given percent parameters.
        /// 
        /// xxxStart should have range [0,98), xxxLength range (0,100),
        /// and xxxStart + xxxLength must stay below 100; otherwise the
        /// key image is returned.
        /// 
        /// </summary>
        /// 
        /// <param name="xStart">int [0,98)</param>
        /// <param name="yStart">int [0,98)</param>
        /// <param name="xLength">int (0,100)</param>
        /// <param name="yLength">int (0,100)</param>
        /// <param name="bKey">Bitmap image</param>
        /// <returns>cropped image</returns>
        public Bitmap getCroppedImagePercents(int xStart, int yStart, int xLength, int yLength, Bitmap bKey)
        {
            // Any failed check returns the key image itself, not a copy.
            bool b1;
            b1 = xStart >= 0 && xStart < 98;
            if (!b1)
                return bKey;
            b1 = yStart >= 0 && yStart < 98;
            if (!b1)
                return bKey;

            b1 = xLength > 0 && xLength < 100;
            if (!b1)
                return bKey;
            b1 = yLength > 0 && yLength < 100;
            if (!b1)
                return bKey;
            // Start plus length must stay below 100 on each axis, so the crop stops short of the
            // right and bottom edges.
            b1 = xStart + xLength < 100;
            if (!b1)
                return bKey;
            b1 = yStart + yLength < 100;
            if (!b1)
                return bKey;

            // Percents become pixels by truncating integer division; e.g. a 640-pixel width with
            // xStart 10 and xLength 50 gives a start of 64 and a length of 320.
            int xStartInPixel = xStart * bKey.Width / 100;
            int yStartInPixel = yStart * bKey.Height / 100;
            int xLengthInPixel = xLength * bKey.Width / 100;
            int yLengthInPixel = yLength * bKey.Height / 100;
            // Multiplying before dividing keeps small percents from truncating to zero, as 10 /
            // 100 * 640 would.
            return mylayer.getCroppedImagePixels(xStartInPixel, yStartInPixel, xLengthInPixel, yLengthInPixel, bKey);
        }



        /// <summary>
        /// 
        /// ImageHelperLayer is the main functional layer for this class.
        /// </summary>
        private ImageHelperLayer mylayer = new ImageHelperLayer();
    }
}
