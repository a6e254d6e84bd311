/*
 * Builds small bitmaps in memory and checks the cropping of ImageHelper, the grey conversion of
 * BlackAndWhiteImage, and the channel gains, curves and band statistics of ColorImages. Expected
 * values are worked out by hand from the known pixel colours, with averages truncated to whole
 * numbers.
 */
using System.Drawing;
using Peldador.TransApplet80.ImageHelper;
using Xunit;

public class ImageHelperTests
{
    // a picture of four colour blocks: red top left, green top right, blue bottom left, white bottom right
    static Bitmap Blocks(int w, int h)
    {
        var b = new Bitmap(w, h);
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                b.SetPixel(x, y, y < h / 2 ? (x < w / 2 ? Color.Red : Color.Lime) : (x < w / 2 ? Color.Blue : Color.White));
        return b;
    }

    /// <summary>
    /// Builds a one-row bitmap with pixel x taking row[x], so every average runs over row.Length
    /// pixels.
    /// </summary>
    static Bitmap Pixels(params Color[] row)
    {
        var b = new Bitmap(row.Length, 1);
        for (int x = 0; x < row.Length; x++) b.SetPixel(x, 0, row[x]);
        return b;
    }

    [Fact]
    public void CropsByPixelsAndByPercents()
    {
        var helper = new ImageHelper();
        Bitmap src = Blocks(100, 100);

        // The crop starts at (60, 10) and is 30 by 20, so crop pixel (15, 10) is source pixel (75,
        // 20), which lies in the green top-right block.
        Bitmap c = helper.getCroppedImagePixels(60, 10, 30, 20, src);
        Assert.Equal(new Size(30, 20), c.Size);
        Assert.Equal(Color.Lime.ToArgb(), c.GetPixel(15, 10).ToArgb());

        // On a 100-pixel square, percents equal pixels, so crop pixel (15, 10) is source pixel
        // (25, 70), which lies in the blue bottom-left block.
        c = helper.getCroppedImagePercents(10, 60, 30, 20, src);
        Assert.Equal(new Size(30, 20), c.Size);
        Assert.Equal(Color.Blue.ToArgb(), c.GetPixel(15, 10).ToArgb());

        // the whole size gives a copy
        c = helper.getCroppedImagePixels(0, 0, 100, 100, src);
        // A crop of the full size still returns a new bitmap, with the corner pixel carried over.
        Assert.NotSame(src, c);
        Assert.Equal(Color.White.ToArgb(), c.GetPixel(99, 99).ToArgb());
    }

    [Fact]
    public void PercentsOutsideTheirRangeGiveTheKeyImageBack()
    {
        var helper = new ImageHelper();
        Bitmap src = Blocks(50, 50);
        // Each of these four cases returns the very source object: a start at 98 with width 1, a
        // width of 100, a start and width that add up to 100, and a negative y.
        Assert.Same(src, helper.getCroppedImagePercents(98, 0, 1, 10, src));
        Assert.Same(src, helper.getCroppedImagePercents(0, 0, 100, 10, src));
        Assert.Same(src, helper.getCroppedImagePercents(50, 0, 50, 10, src));
        Assert.Same(src, helper.getCroppedImagePercents(0, -1, 10, 10, src));
    }

    [Fact]
    public void BlackAndWhiteImageGivesGreyPixelsAverageAndString()
    {
        var bw = new BlackAndWhiteImage();
        // Without an image, both setImage(null) and process report failure.
        Assert.False(bw.setImage(null));
        Assert.False(bw.process());
        // Greys are channel means: (30+60+90)/3 = 60 and (255+255+0)/3 = 170. The average of the
        // two is 115, and the string lists each grey followed by a space.
        Assert.True(bw.setImage(Pixels(Color.FromArgb(30, 60, 90), Color.FromArgb(255, 255, 0))));
        Assert.True(bw.process());
        Assert.Equal("60 170 ", bw.getBlackAndWhitePixelString());
        Assert.Equal(115, bw.getBlackAndWhitePixelAvg());
        Assert.Equal(Color.FromArgb(170, 170, 170).ToArgb(), bw.getBlackAndWhitePixelImage().GetPixel(1, 0).ToArgb());

        // a gain, with the grey level held at 255
        Assert.True(bw.process(2.0));
        // A gain of 2 doubles 60 to 120 and 170 to 340, which is held at 255. The average
        // (120+255)/2 = 187.5 is truncated to 187.
        Assert.Equal("120 255 ", bw.getBlackAndWhitePixelString());
        Assert.Equal(187, bw.getBlackAndWhitePixelAvg());
    }

    [Fact]
    public void ColorImagesAppliesChannelGains()
    {
        var ci = new ColorImages();
        Assert.True(ci.setImage(Pixels(Color.FromArgb(100, 50, 200), Color.FromArgb(60, 120, 10))));
        Assert.True(ci.process(2.0, 1.0, 0.5));
        // Gains of 2, 1 and 0.5 turn (100,50,200) into (200,50,100) and (60,120,10) into
        // (120,120,5). The averages are 160, 85 and 52.5 truncated to 52.
        Assert.Equal(new[] { 160, 85, 52 }, new[] { ci.getRedAvg(), ci.getGreenAvg(), ci.getBlueAvg() });
        Assert.Equal(Color.FromArgb(200, 50, 100).ToArgb(), ci.getColorImage().GetPixel(0, 0).ToArgb());

        // a gain that goes past 255 is held there
        Assert.True(ci.process(3.0, 1.0, 1.0));
        // 100 × 3 = 300 is held at 255.
        Assert.Equal(255, ci.getColorImage().GetPixel(0, 0).R);
    }

    [Fact]
    public void ColorImagesBandStatistics()
    {
        var ci = new ColorImages();
        ci.setImage(Pixels(Color.FromArgb(100, 50, 200), Color.FromArgb(60, 120, 10)));
        Assert.True(ci.process2());
        // sums of the values in a band over all the pixels
        Assert.Equal(new[] { 80, 0, 30, 50, 0 }, new[] { ci.getRedAvg_2_1(), ci.getRedAvg_2_2(), ci.getRedAvg_3_1(), ci.getRedAvg_3_2(), ci.getRedAvg_3_3() });
        Assert.Equal(new[] { 85, 0, 25, 60, 0 }, new[] { ci.getGreenAvg_2_1(), ci.getGreenAvg_2_2(), ci.getGreenAvg_3_1(), ci.getGreenAvg_3_2(), ci.getGreenAvg_3_3() });
        Assert.Equal(new[] { 5, 100, 5, 0, 100 }, new[] { ci.getBlueAvg_2_1(), ci.getBlueAvg_2_2(), ci.getBlueAvg_3_1(), ci.getBlueAvg_3_2(), ci.getBlueAvg_3_3() });

        // a0 + a1 c + a2 c^2, and a channel above 200 is left as it is
        ci.setImage(Pixels(Color.FromArgb(100, 50, 250), Color.FromArgb(60, 120, 10)));
        // Coefficients come in threes per channel: red 10 + c, green 2c, blue 0.5c + 0.001c². The
        // first pixel becomes red 110, green 100 and blue 250 kept as is. The second becomes 70,
        // 240 and 5.1, stored as 5.
        Assert.True(ci.process2(10, 1, 0, 0, 2, 0, 0, 0.5, 0.001));
        Assert.Equal(Color.FromArgb(110, 100, 250).ToArgb(), ci.getColorImage().GetPixel(0, 0).ToArgb());
        // Averages use the new values: (110+70)/2 = 90, (100+240)/2 = 170 and (250+5)/2 = 127.5
        // truncated to 127. The bands are rebuilt from them as well: red 70/2 = 35 and 110/2 = 55.
        Assert.Equal(new[] { 90, 170, 127 }, new[] { ci.getRedAvg(), ci.getGreenAvg(), ci.getBlueAvg() });
        Assert.Equal(new[] { 35, 55, 50, 120 }, new[] { ci.getRedAvg_3_1(), ci.getRedAvg_3_2(), ci.getGreenAvg_3_2(), ci.getGreenAvg_3_3() });

        // a curve that falls below 0 is held there
        Assert.True(ci.process2(0, 1, -0.02, 0, 1, 0, 0, 1, 0));
        // Red 100 − 0.02 × 100² = −100 is stored as 0.
        Assert.Equal(0, ci.getColorImage().GetPixel(0, 0).R);
        // The six-value overload also holds a negative result at 0, here for the second pixel's
        // red of 60.
        Assert.True(ci.process2(1, -0.02, 1, 0, 1, 0));
        Assert.Equal(0, ci.getColorImage().GetPixel(1, 0).R);
    }
}
