/*
 * Computes per-channel color statistics for one bitmap and, in some overloads, writes a
 * color-corrected copy. setImage stores the input; then one process or process2 overload walks
 * every pixel row by row with GetPixel. It sums each channel and divides by the total pixel count
 * into the long average fields, which the getters later return as ints. The overloads that take
 * correction factors remap each channel before summing and draw the result into a new bitmap,
 * while the parameterless ones use the input itself as the output image. Failures are caught, the
 * exception text goes into message, and the method returns false.
 */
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
    public class ColorImages
    {
        /// <summary>
        /// Holds the text of the last caught exception; no method clears it, so it survives later
        /// successful runs.
        /// </summary>
        private string message = "";
        /// <summary>
        /// Input image set by setImage; every process overload returns false while it is null.
        /// </summary>
        private Bitmap b = null;
        /// <summary>
        /// Output image read by getColorImage: a fresh bitmap after a corrected run, or the input
        /// bitmap itself after process() or process2().
        /// </summary>
        private Bitmap b1 = null;

        private System.Text.StringBuilder sb = new System.Text.StringBuilder();

        /// <summary>
        /// Mean of each channel over all pixels, truncated by integer division; written only after
        /// a process overload finishes its pixel loop.
        /// </summary>
        private long avgR = 0;
        private long avgG = 0;
        private long avgB = 0;

        /// <summary>
        /// Sum of channel values below 128 divided by the whole pixel count, not by the number of
        /// dark pixels, so it is a share rather than a band mean. Example: red values 100, 100,
        /// 200, 200 give 200 / 4 = 50 here and 400 / 4 = 100 in the _2_2 field, adding up to the
        /// overall 150.
        /// </summary>
        private long avgR_2_1 = 0;
        private long avgG_2_1 = 0;
        private long avgB_2_1 = 0;

        /// <summary>
        /// Same share for values of 128 and above; together with the lower share it adds up to the
        /// overall average, give or take truncation.
        /// </summary>
        private long avgR_2_2 = 0;
        private long avgG_2_2 = 0;
        private long avgB_2_2 = 0;

        /// <summary>
        /// Three-band shares split at 80 and 160, again divided by the full pixel count; only the
        /// nine-factor process2 and the parameterless process2 write them.
        /// </summary>
        private long avgR_3_1 = 0;
        private long avgG_3_1 = 0;
        private long avgB_3_1 = 0;

        private long avgR_3_2 = 0;
        private long avgG_3_2 = 0;
        private long avgB_3_2 = 0;

        private long avgR_3_3 = 0;
        private long avgG_3_3 = 0;
        private long avgB_3_3 = 0;


        /// <summary>
        /// setImage, set input image
        /// </summary>
        /// <param name="bInput">input image</param>
        /// <returns>true, if the image is ok.</returns>
        public bool setImage(Bitmap bInput)
        {
            // A null input is rejected and leaves the earlier image and results in place.
            if (bInput == null)
                return false;
            b = null;
            // Only the reference is stored, so the caller's bitmap is read directly, and after
            // process() or process2() it is also handed out as the output.
            b = bInput;


            return true;
        }

    
        /// <summary>
        /// Scales each channel by its own factor, e.g. R = 230 with factor 1.2 gives 276, clamped
        /// to 255, and R = 100 gives 120. Values are clamped only from above, so a negative factor
        /// yields a negative channel, which Color.FromArgb rejects; the exception is caught and the
        /// call returns false. The banded fields are not touched here, so the _2_x and _3_x getters
        /// keep values from an earlier run.
        /// </summary>
        public bool process(double colorCorrectionR, double colorCorrectionG, double colorCorrectionB)
        {
            try
            {
                // Checked before any state changes, so a missing image leaves the previous output
                // and averages untouched.
                if (b == null)
                    return false;

                this.b1 = null;
                // A new bitmap of the same size receives the corrected pixels; Color.FromArgb with
                // three components makes each output pixel fully opaque, so input alpha is not
                // carried over.
                this.b1 = new Bitmap(b.Width, b.Height);

                sb = null;
                sb = new System.Text.StringBuilder();

                // Long totals hold sums of up to 255 times the pixel count, which exceeds the int
                // range once an image passes about 8.4 million pixels.
                long tTotalR = 0;
                long tTotalG = 0;
                long tTotalB = 0;
                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        Color c = b.GetPixel(i, j);
                        // The double product is truncated toward zero by the int cast before
                        // clamping, so 1.1 * 101 = 111.1 becomes 111.
                        int avgR = (int)(colorCorrectionR * c.R);
                        if (avgR > 255)
                            avgR = 255;

                        // The clamped, corrected value is summed, so the averages describe the
                        // output image rather than the input.
                        tTotalR = tTotalR + avgR;

                        int avgG = (int)(colorCorrectionG * c.G);
                        if (avgG > 255)
                            avgG = 255;

                        tTotalG = tTotalG + avgG;

                        int avgB = (int)(colorCorrectionB * c.B);
                        if (avgB > 255)
                            avgB = 255;

                        tTotalB = tTotalB + avgB;

                        this.b1.SetPixel(i, j, Color.FromArgb(avgR, avgG, avgB));
                    }
                }

                // Integer division truncates: a red total of 1001 over 4 pixels stores 250.
                this.avgR = tTotalR / (b.Height * b.Width);
                this.avgG = tTotalG / (b.Height * b.Width);
                this.avgB = tTotalB / (b.Height * b.Width);



                return true;
            }
            catch (System.Exception E)
            {
                // b1 was already replaced before the loop, so after a failure it can hold a
                // partially drawn bitmap while the averages still belong to the previous
                // successful run.
                message = E.ToString();
                return false;
            }
        }


        /// <summary>
        /// Applies a quadratic with no constant term to each channel, value = f1 * x + f2 * x * x,
        /// clamped to 0..255. With f1 = 1.1, f2 = -0.001 and R = 150 this gives 165 - 22.5 = 142.5,
        /// stored as 142. Factors are passed as the R pair, then the G pair, then the B pair. The
        /// two-band shares are computed; the three-band fields are left as they were.
        /// </summary>
        public bool process2(double colorCorrectionR_2_1, double colorCorrectionR_2_2, 
            double colorCorrectionG_2_1, double colorCorrectionG_2_2, 
            double colorCorrectionB_2_1, double colorCorrectionB_2_2)
        {
            try
            {
                if (b == null)
                    return false;

                this.b1 = null;
                this.b1 = new Bitmap(b.Width, b.Height);

                sb = null;
                sb = new System.Text.StringBuilder();

                long tTotalR = 0;
                long tTotalG = 0;
                long tTotalB = 0;

                long tTotalR_2_1 = 0;
                long tTotalG_2_1 = 0;
                long tTotalB_2_1 = 0;

                long tTotalR_2_2 = 0;
                long tTotalG_2_2 = 0;
                long tTotalB_2_2 = 0;

                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        Color cC = b.GetPixel(i, j);
                        int avgR = (int)(colorCorrectionR_2_1 * cC.R + colorCorrectionR_2_2 * cC.R * cC.R);
                        // Clamping comes before the test against 200, so for bright inputs the raw
                        // value wins whatever the formula produced.
                        if (avgR < 0)
                            avgR = 0;
                        if (avgR > 255)
                            avgR = 255;

                        // do not adjust if reflected light is too strong (200)
                        if (cC.R > 200)
                            avgR = cC.R;
                     
                        tTotalR = tTotalR + avgR;

                        int avgG = (int)(colorCorrectionG_2_1 * cC.G + colorCorrectionG_2_2 * cC.G * cC.G);
                        if (avgG < 0)
                            avgG = 0;
                        if (avgG > 255)
                            avgG = 255;


                        if (cC.G > 200)
                            avgG = cC.G;

                        tTotalG = tTotalG + avgG;

                        int avgB = (int)(colorCorrectionB_2_1 * cC.B + colorCorrectionB_2_2 * cC.B * cC.B);
                        if (avgB < 0)
                            avgB = 0;
                        if (avgB > 255)
                            avgB = 255;

                        if (cC.B > 200)
                            avgB = cC.B;

                        tTotalB = tTotalB + avgB;

                        // The pixel is drawn from the final per-channel values, after the
                        // bright-input override.
                        this.b1.SetPixel(i, j, Color.FromArgb(avgR, avgG, avgB));
                        // black / white?

                        if (avgR < 128)
                            tTotalR_2_1 = tTotalR_2_1 + avgR;
                        else
                            tTotalR_2_2 = tTotalR_2_2 + avgR;

                        // The split uses the corrected value, so a correction can move a pixel
                        // between bands; an input of 120 raised to 132 is counted in the upper
                        // band.
                        if (avgG < 128)
                            tTotalG_2_1 = tTotalG_2_1 + avgG;
                        else
                            tTotalG_2_2 = tTotalG_2_2 + avgG;

                        if (avgB < 128)
                            tTotalB_2_1 = tTotalB_2_1 + avgB;
                        else
                            tTotalB_2_2 = tTotalB_2_2 + avgB;

               

                    }
                }

                // All sums share one divisor, the total pixel count.
                this.avgR = tTotalR / (b.Height * b.Width);
                this.avgG = tTotalG / (b.Height * b.Width);
                this.avgB = tTotalB / (b.Height * b.Width);

                this.avgR_2_1 = tTotalR_2_1 / (b.Height * b.Width);
                this.avgG_2_1 = tTotalG_2_1 / (b.Height * b.Width);
                this.avgB_2_1 = tTotalB_2_1 / (b.Height * b.Width);

                this.avgR_2_2 = tTotalR_2_2 / (b.Height * b.Width);
                this.avgG_2_2 = tTotalG_2_2 / (b.Height * b.Width);
                this.avgB_2_2 = tTotalB_2_2 / (b.Height * b.Width);



                return true;
            }
            catch (System.Exception E)
            {
                message = E.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same as the six-factor process2 but with a constant term: value = f0 + f1 * x + f2 * x *
        /// x, clamped to 0..255, with the raw value kept above 200. Parameters go as the R triple,
        /// then the G triple, then the B triple. With f0 = 10, f1 = 1, f2 = 0 and B = 50, the
        /// output is 60. This overload fills both the two-band and the three-band shares.
        /// </summary>
        public bool process2(double colorCorrectionR_3_0, double colorCorrectionR_3_1, double colorCorrectionR_3_2,
            double colorCorrectionG_3_0, double colorCorrectionG_3_1, double colorCorrectionG_3_2,
            double colorCorrectionB_3_0, double colorCorrectionB_3_1, double colorCorrectionB_3_2)
        {
            try
            {
                if (b == null)
                    return false;

                this.b1 = null;
                this.b1 = new Bitmap(b.Width, b.Height);

                sb = null;
                sb = new System.Text.StringBuilder();

                long tTotalR = 0;
                long tTotalG = 0;
                long tTotalB = 0;

                long tTotalR_2_1 = 0;
                long tTotalG_2_1 = 0;
                long tTotalB_2_1 = 0;

                long tTotalR_2_2 = 0;
                long tTotalG_2_2 = 0;
                long tTotalB_2_2 = 0;

                long tTotalR_3_1 = 0;
                long tTotalG_3_1 = 0;
                long tTotalB_3_1 = 0;

                long tTotalR_3_2 = 0;
                long tTotalG_3_2 = 0;
                long tTotalB_3_2 = 0;

                long tTotalR_3_3 = 0;
                long tTotalG_3_3 = 0;
                long tTotalB_3_3 = 0;

                // Row-major walk with one GetPixel call and one SetPixel call per pixel.
                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        Color cC = b.GetPixel(i, j);
                        // Evaluated in double and truncated by the cast; f0 = -20, f1 = 1, f2 = 0
                        // on x = 10 gives -10, which is clamped to 0.
                        int avgR = (int)(colorCorrectionR_3_0 +
                            colorCorrectionR_3_1 * cC.R + colorCorrectionR_3_2 * cC.R * cC.R);
                        if (avgR < 0)
                            avgR = 0;
                        if (avgR > 255)
                            avgR = 255;

                        if (cC.R > 200)
                            avgR = cC.R;

                        tTotalR = tTotalR + avgR;

                        int avgG = (int)(colorCorrectionG_3_0 +
                            colorCorrectionG_3_1 * cC.G + colorCorrectionG_3_2 * cC.G * cC.G);
                        if (avgG < 0)
                            avgG = 0;
                        if (avgG > 255)
                            avgG = 255;

                        if (cC.G > 200)
                            avgG = cC.G;
                        tTotalG = tTotalG + avgG;

                        int avgB = (int)(colorCorrectionB_3_0 +
                            colorCorrectionB_3_1 * cC.B + colorCorrectionB_3_2 * cC.B * cC.B);
                        if (avgB < 0)
                            avgB = 0;
                        if (avgB > 255)
                            avgB = 255;


                        if (cC.B > 200)
                            avgB = cC.B;
                        
                        tTotalB = tTotalB + avgB;

                        this.b1.SetPixel(i, j, Color.FromArgb(avgR, avgG, avgB));

                        if (avgR < 128)
                            tTotalR_2_1 = tTotalR_2_1 + avgR;
                        else
                            tTotalR_2_2 = tTotalR_2_2 + avgR;

                        if (avgG < 128)
                            tTotalG_2_1 = tTotalG_2_1 + avgG;
                        else
                            tTotalG_2_2 = tTotalG_2_2 + avgG;

                        if (avgB < 128)
                            tTotalB_2_1 = tTotalB_2_1 + avgB;
                        else
                            tTotalB_2_2 = tTotalB_2_2 + avgB;

                        // The bands are below 80, 80 to 159, and 160 and above: 79 goes to _3_1,
                        // 80 to _3_2 and 160 to _3_3. Each value lands in exactly one band.
                        if (avgR < 80)
                            tTotalR_3_1 = tTotalR_3_1 + avgR;
                        else
                            if (avgR < 160)
                                tTotalR_3_2 = tTotalR_3_2 + avgR;
                            else
                                tTotalR_3_3 = tTotalR_3_3 + avgR;

                        if (avgG < 80)
                            tTotalG_3_1 = tTotalG_3_1 + avgG;
                        else
                            if (avgG < 160)
                                tTotalG_3_2 = tTotalG_3_2 + avgG;
                            else
                                tTotalG_3_3 = tTotalG_3_3 + avgG;


                        if (avgB < 80)
                            tTotalB_3_1 = tTotalB_3_1 + avgB;
                        else
                            if (avgB < 160)
                                tTotalB_3_2 = tTotalB_3_2 + avgB;
                            else
                                tTotalB_3_3 = tTotalB_3_3 + avgB;



                    }
                }

                // The divisor is the full pixel count for all fifteen averages, so the three bands
                // of a channel add up to its overall average, up to truncation.
                this.avgR = tTotalR / (b.Height * b.Width);
                this.avgG = tTotalG / (b.Height * b.Width);
                this.avgB = tTotalB / (b.Height * b.Width);

                this.avgR_2_1 = tTotalR_2_1 / (b.Height * b.Width);
                this.avgG_2_1 = tTotalG_2_1 / (b.Height * b.Width);
                this.avgB_2_1 = tTotalB_2_1 / (b.Height * b.Width);

                this.avgR_2_2 = tTotalR_2_2 / (b.Height * b.Width);
                this.avgG_2_2 = tTotalG_2_2 / (b.Height * b.Width);
                this.avgB_2_2 = tTotalB_2_2 / (b.Height * b.Width);

                this.avgR_3_1 = tTotalR_3_1 / (b.Height * b.Width);
                this.avgG_3_1 = tTotalG_3_1 / (b.Height * b.Width);
                this.avgB_3_1 = tTotalB_3_1 / (b.Height * b.Width);

                this.avgR_3_2 = tTotalR_3_2 / (b.Height * b.Width);
                this.avgG_3_2 = tTotalG_3_2 / (b.Height * b.Width);
                this.avgB_3_2 = tTotalB_3_2 / (b.Height * b.Width);

                this.avgR_3_3 = tTotalR_3_3 / (b.Height * b.Width);
                this.avgG_3_3 = tTotalG_3_3 / (b.Height * b.Width);
                this.avgB_3_3 = tTotalB_3_3 / (b.Height * b.Width);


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
        public bool process()
        {
            // Computes only the overall averages from the raw channels, with no remapping; the
            // banded fields keep their earlier values.
            try
            {
                if (b == null)
                    return false;

                this.b1 = null;
                // The output image becomes the input bitmap itself, not a copy, so changes made
                // through getColorImage affect the stored input.
                this.b1 = b;

                sb = null;
                sb = new System.Text.StringBuilder();

                long tTotalR = 0;
                long tTotalG = 0;
                long tTotalB = 0;
                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        Color c = b.GetPixel(i, j);
                        int avgR = c.R;
                        tTotalR = tTotalR + avgR;

                        int avgG = c.G;
                        tTotalG = tTotalG + avgG;

                        int avgB = c.B;
                        tTotalB = tTotalB + avgB;
                    }
                }

                this.avgR = tTotalR / (b.Height * b.Width);
                this.avgG = tTotalG / (b.Height * b.Width);
                this.avgB = tTotalB / (b.Height * b.Width);



                return true;
            }
            catch (System.Exception E)
            {
                message = E.ToString();
                return false;
            }
        }




        /// <summary>
        /// Gathers the overall, two-band and three-band statistics from the raw channel values with
        /// no correction and without writing any pixels; the bands use the same thresholds as the
        /// corrected overloads.
        /// </summary>
        public bool process2()
        {
            try
            {
                if (b == null)
                    return false;

                this.b1 = null;
                // As in process(), the output refers to the input bitmap.
                this.b1 = b;

                sb = null;
                sb = new System.Text.StringBuilder();

                long tTotalR = 0;
                long tTotalG = 0;
                long tTotalB = 0;

                long tTotalR_2_1 = 0;
                long tTotalG_2_1 = 0;
                long tTotalB_2_1 = 0;

                long tTotalR_2_2 = 0;
                long tTotalG_2_2 = 0;
                long tTotalB_2_2 = 0;

                long tTotalR_3_1 = 0;
                long tTotalG_3_1 = 0;
                long tTotalB_3_1 = 0;

                long tTotalR_3_2 = 0;
                long tTotalG_3_2 = 0;
                long tTotalB_3_2 = 0;

                long tTotalR_3_3 = 0;
                long tTotalG_3_3 = 0;
                long tTotalB_3_3 = 0;

                for (int j = 0; j < b.Height; j++)
                {
                    for (int i = 0; i < b.Width; i++)
                    {
                        Color cC = b.GetPixel(i, j);
                        // Raw channel values are used directly, so neither clamping nor the
                        // bright-input override applies here.
                        int avgR = cC.R;
              
                        tTotalR = tTotalR + avgR;

                        int avgG = cC.G;
                       
                        tTotalG = tTotalG + avgG;

                        int avgB = cC.B;
                       
                        tTotalB = tTotalB + avgB;

                        // black / white?

                        if (avgR < 128)
                            tTotalR_2_1 = tTotalR_2_1 + avgR;
                        else
                            tTotalR_2_2 = tTotalR_2_2 + avgR;

                        if (avgG < 128)
                            tTotalG_2_1 = tTotalG_2_1 + avgG;
                        else
                            tTotalG_2_2 = tTotalG_2_2 + avgG;

                        if (avgB < 128)
                            tTotalB_2_1 = tTotalB_2_1 + avgB;
                        else
                            tTotalB_2_2 = tTotalB_2_2 + avgB;

                

                        if (avgR < 80)
                            tTotalR_3_1 = tTotalR_3_1 + avgR;
                        else
                            if (avgR < 160)
                                tTotalR_3_2 = tTotalR_3_2 + avgR;
                            else
                                tTotalR_3_3 = tTotalR_3_3 + avgR;

                        if (avgG < 80)
                            tTotalG_3_1 = tTotalG_3_1 + avgG;
                        else
                            if (avgG < 160)
                                tTotalG_3_2 = tTotalG_3_2 + avgG;
                            else
                                tTotalG_3_3 = tTotalG_3_3 + avgG;


                        if (avgB < 80)
                            tTotalB_3_1 = tTotalB_3_1 + avgB;
                        else
                            if (avgB < 160)
                                tTotalB_3_2 = tTotalB_3_2 + avgB;
                            else
                                tTotalB_3_3 = tTotalB_3_3 + avgB;



                    }
                }

                this.avgR = tTotalR / (b.Height * b.Width);
                this.avgG = tTotalG / (b.Height * b.Width);
                this.avgB = tTotalB / (b.Height * b.Width);

                this.avgR_2_1 = tTotalR_2_1 / (b.Height * b.Width);
                this.avgG_2_1 = tTotalG_2_1 / (b.Height * b.Width);
                this.avgB_2_1 = tTotalB_2_1 / (b.Height * b.Width);

                this.avgR_2_2 = tTotalR_2_2 / (b.Height * b.Width);
                this.avgG_2_2 = tTotalG_2_2 / (b.Height * b.Width);
                this.avgB_2_2 = tTotalB_2_2 / (b.Height * b.Width);

                this.avgR_3_1 = tTotalR_3_1 / (b.Height * b.Width);
                this.avgG_3_1 = tTotalG_3_1 / (b.Height * b.Width);
                this.avgB_3_1 = tTotalB_3_1 / (b.Height * b.Width);

                this.avgR_3_2 = tTotalR_3_2 / (b.Height * b.Width);
                this.avgG_3_2 = tTotalG_3_2 / (b.Height * b.Width);
                this.avgB_3_2 = tTotalB_3_2 / (b.Height * b.Width);

                this.avgR_3_3 = tTotalR_3_3 / (b.Height * b.Width);
                this.avgG_3_3 = tTotalG_3_3 / (b.Height * b.Width);
                this.avgB_3_3 = tTotalB_3_3 / (b.Height * b.Width);


                return true;
            }
            catch (System.Exception E)
            {
                // Any exception during the loop ends up here; the averages keep their previous
                // values because they are assigned only after the loop.
                message = E.ToString();
                return false;
            }
        }


        /// <summary>
        /// getRedAvg
        /// 
        /// Represents the red average of the image by pixel.
        /// </summary>
        public int getRedAvg()
        {
            // Cast from the long field. Each summand is in 0..255, so the result is too, and it is
            // 0 before any successful run.
            return (int)avgR;
        }

        /// <summary>
        /// getGreenAvg
        /// 
        /// Represents the green average of the image by pixel.
        /// </summary>
        public int getGreenAvg()
        {
            return (int)avgG;
        }


        /// <summary>
        /// getBlueAvg
        /// 
        /// Represents the blue average of the image by pixel.
        /// </summary>
        public int getBlueAvg()
        {
            return (int)avgB;
        }


        /// <summary>
        /// set2: getRedAvg
        /// 
        /// Represents the red share of pixels below 128, averaged over all pixels.
        /// </summary>
        public int getRedAvg_2_1()
        {
            // Reflects the last process2 run; process() and the three-factor process do not update
            // this field.
            return (int)avgR_2_1;
        }

        /// <summary>
        /// set2: getGreenAvg
        /// 
        /// Represents the green share of pixels below 128, averaged over all pixels.
        /// </summary>
        public int getGreenAvg_2_1()
        {
            return (int)avgG_2_1;
        }


        /// <summary>
        /// set2: getBlueAvg
        /// 
        /// Represents the blue share of pixels below 128, averaged over all pixels.
        /// </summary>
        public int getBlueAvg_2_1()
        {
            return (int)avgB_2_1;
        }


        /// <summary>
        /// set2: getRedAvg
        /// 
        /// Represents the red share of pixels of 128 and above, averaged over all pixels.
        /// </summary>
        public int getRedAvg_2_2()
        {
            return (int)avgR_2_2;
        }

        /// <summary>
        /// set2: getGreenAvg
        /// 
        /// Represents the green share of pixels of 128 and above, averaged over all pixels.
        /// </summary>
        public int getGreenAvg_2_2()
        {
            return (int)avgG_2_2;
        }


        /// <summary>
        /// set2: getBlueAvg
        /// 
        /// Represents the blue share of pixels of 128 and above, averaged over all pixels.
        /// </summary>
        public int getBlueAvg_2_2()
        {
            return (int)avgB_2_2;
        }


        #region more

        /// <summary>
        /// set3: getRedAvg
        /// 
        /// Represents the red share of pixels below 80, averaged over all pixels.
        /// </summary>
        public int getRedAvg_3_1()
        {
            // Written only by the nine-factor process2 and by the parameterless process2; zero
            // until one of them succeeds.
            return (int)avgR_3_1;
        }

        /// <summary>
        /// set3: getGreenAvg
        /// 
        /// Represents the green share of pixels below 80, averaged over all pixels.
        /// </summary>
        public int getGreenAvg_3_1()
        {
            return (int)avgG_3_1;
        }


        /// <summary>
        /// set3: getBlueAvg
        /// 
        /// Represents the blue share of pixels below 80, averaged over all pixels.
        /// </summary>
        public int getBlueAvg_3_1()
        {
            return (int)avgB_3_1;
        }


        /// <summary>
        /// set3: getRedAvg
        /// 
        /// Represents the red share of pixels from 80 to below 160, averaged over all pixels.
        /// </summary>
        public int getRedAvg_3_2()
        {
            return (int)avgR_3_2;
        }

        /// <summary>
        /// set3: getGreenAvg
        /// 
        /// Represents the green share of pixels from 80 to below 160, averaged over all pixels.
        /// </summary>
        public int getGreenAvg_3_2()
        {
            return (int)avgG_3_2;
        }


        /// <summary>
        /// set3: getBlueAvg
        /// 
        /// Represents the blue share of pixels from 80 to below 160, averaged over all pixels.
        /// </summary>
        public int getBlueAvg_3_2()
        {
            return (int)avgB_3_2;
        }


        /// <summary>
        /// set3: getRedAvg
        /// 
        /// Represents the red share of pixels of 160 and above, averaged over all pixels.
        /// </summary>
        public int getRedAvg_3_3()
        {
            return (int)avgR_3_3;
        }

        /// <summary>
        /// set3: getGreenAvg
        /// 
        /// Represents the green share of pixels of 160 and above, averaged over all pixels.
        /// </summary>
        public int getGreenAvg_3_3()
        {
            return (int)avgG_3_3;
        }


        /// <summary>
        /// set3: getBlueAvg
        /// 
        /// Represents the blue share of pixels of 160 and above, averaged over all pixels.
        /// </summary>
        public int getBlueAvg_3_3()
        {
            return (int)avgB_3_3;
        }


        #endregion

        /// <summary>
        /// getColorImage
        /// 
        /// Representd the color image of the image by pixel.
        /// </summary>
        /// <returns>color image</returns>
        public Bitmap getColorImage()
        {
            // Null until a process overload has run; after that, either a new corrected bitmap or
            // the input itself, depending on the overload last called.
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
            // Empty until an exception is caught, then the full exception text, which is kept even
            // after later successful runs.
            return message;
        }
    }
}
