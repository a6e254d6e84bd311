using Peldador.TransApplet80;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace Peldador.TransApplet80.ImageHelper
{
    /// <summary>  
    /// 
    ///  This class is a part of the Image Layer Data "Model."  Each Image 
    /// Layer is a "Presentation." The Layers while sealed and inaccessible
    /// is passed to the controller who can then choose which presentation 
    /// it wants to go with.  
    /// 
    /// Trans Applet 8.0 Engine
    /// 
    /// </summary>
    public class BlackAndWhiteImage
    {

        /// <summary>
        /// Text of the last exception caught by either process overload; a later successful run
        /// does not clear it.
        /// </summary>
        private string message = "";
        private Bitmap b = null;
        private Bitmap b1 = null;

        private System.Text.StringBuilder sb = new System.Text.StringBuilder();

        private long avg = 0;
        /// <summary>
        /// setImage, set input image
        /// </summary>
        /// <param name="bInput">input image</param>
        /// <returns>true, if the image is ok.</returns>
        public bool setImage(Bitmap bInput)
        {
            // A null input is refused and the previously set image stays in use.
            if (bInput == null)
                return false;
            b = null;
            // The caller's bitmap is kept by reference, so process reads its pixels as they are at
            // that call.
            b = bInput;
      
            return true;
        }

        /// <summary>
        /// process
        /// </summary>
        /// <returns>true, if procees is ok.</returns>
        public bool process()
        {
            try
            {
                if (b == null)
                    return false;

                this.b1 = null;
                // A fresh output bitmap per run, so one returned earlier is not overwritten.
                this.b1 = new Bitmap(b.Width, b.Height); 

                sb = null;
                sb = new System.Text.StringBuilder();

                long tTotal = 0;
                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        // Rows outer, columns inner: the pixel string is in row-major order, one
                        // value and a space per pixel.
                        Color c = b.GetPixel(i, j);
                        // Integer mean of the three channels, alpha ignored; e.g. (200, 100, 50)
                        // gives 350 / 3 = 116.
                        int avg = (c.R + c.G + c.B) / 3;
                        sb.Append(avg + " ");
                        tTotal = tTotal + avg;
                        this.b1.SetPixel(i, j, Color.FromArgb(avg, avg, avg));
                    }
                }

                // Writes the field, which the loop's local avg hides; the mean truncates, e.g. a
                // total of 1000 over 3 pixels gives 333.
                this.avg = tTotal / (b.Height * b.Width);



                return true;
            }
            catch (System.Exception E)
            {
                message = E.ToString();
                return false;
            }
        }


        /// <summary>
        /// process
        /// </summary>
        /// <returns>true, if procees is ok.</returns>
        public bool process(double colorCorrection)
        {
            try
            {
                if (b == null)
                    return false;

                this.b1 = null;
                this.b1 = new Bitmap(b.Width, b.Height);
                
        
                sb = null;
                sb = new System.Text.StringBuilder();

                long tTotal = 0;
                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        Color c = b.GetPixel(i, j);
                        int avg = (c.R + c.G + c.B) / 3;

                        // Scales and caps at 255, e.g. 1.5 * 200 = 300 becomes 255. A negative
                        // factor gives values Color.FromArgb rejects, so the run ends in the catch
                        // and returns false.
                        avg = (int)(colorCorrection * avg);
                        if (avg > 255)
                            avg = 255;

                        sb.Append(avg + " ");
                        tTotal = tTotal + avg;
                        this.b1.SetPixel(i, j, Color.FromArgb(avg, avg, avg));
                    }
                }

                this.avg = tTotal / (b.Height * b.Width);


                return true;
            }
            catch (System.Exception E)
            {
                message = E.ToString();
                return false;
            }
        }


        /// <summary>
        /// getBlackAndWhitePixelAvg
        ///  get average of pixels of the black and white image.
        ///  
        /// </summary>
        /// <returns>average number</returns>
        public int getBlackAndWhitePixelAvg()
        {
            // 0 until a process call reaches the average step.
            return (int)avg;
        }

        /// <summary>
        /// getBlackAndWhitePixelString();
        /// 
        /// Get string of pixels of the black and white image.
        /// </summary>
        /// <returns>pixel string</returns>
        public string getBlackAndWhitePixelString()
        {
            return sb.ToString();
        }

        /// <summary>
        /// getBlackAndWhitePixelImage
        /// 
        /// get the  black and white image.
        ///  
        /// </summary>
        /// <returns>black and white image</returns>
        public Bitmap getBlackAndWhitePixelImage()
        {
            return b1;
        }


        /// <summary>
        /// getmessage
        /// 
        /// get message.
        ///  
        /// </summary>
        /// <returns>errormessage</returns>
        public string getmessage()
        {
            return message;
        }
    }

}
