using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.ImagePacket80;
using Peldador.TransApplet80.ImageSignatureFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.NeuralNet80;
using Peldador.TransApplet80.ReductionFilter80;
using Peldador.TransApplet80.Results_1N80;
using Xunit;

public class NeuralNet80Tests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "nn80_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();
    readonly NeuralNet80 nn;

    public NeuralNet80Tests()
    {
        Directory.CreateDirectory(dir);
        var packet = new ImagePacket80();
        var reduction = new ReductionFilter80();
        nn = new NeuralNet80(rtb, packet, reduction, new ImageSignatureFilter(rtb, packet, reduction), new BioFilter(rtb, dir), new NeuralFilter(rtb));
        nn.setNeuralNet(5); // 50 x 50
    }

    public void Dispose() { Directory.Delete(dir, true); }

    // a 100 x 100 picture: an L at (x, y), or a ring
    string Picture(string name, int x, int y, bool ring)
    {
        var b = new Bitmap(100, 100);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            if (ring) g.DrawEllipse(new Pen(Color.Black, 6), 20, 20, 60, 60);
            else { g.FillRectangle(Brushes.Black, x, y, 10, 40); g.FillRectangle(Brushes.Black, x, y + 30, 30, 10); }
        }
        string f = Path.Combine(dir, name + ".png");
        b.Save(f, System.Drawing.Imaging.ImageFormat.Png);
        return f;
    }

    static string Box(Results_1N r, int i) { return r.getX(i) + " " + r.getY(i) + " " + r.getW(i) + " " + r.getH(i); }

    [Fact]
    public void FindsTheTrainedImageAndItsShiftedCopy()
    {
        Assert.True(nn.train(Picture("key", 20, 20, false)));
        Results_1N r = nn.findMatch11(Picture("same", 20, 20, false));
        Assert.True(long.Parse(r.getScore(0)) > 0);
        Assert.Equal("20 20 30 40", Box(r, 0)); // the L in image pixels
        Assert.Equal("50 30 30 40", Box(nn.findMatch11(Picture("shift", 50, 30, false)), 0));
        Assert.Equal(0, nn.findMatch11(Picture("ring", 0, 0, true)).getNumberOfMatches());

        // a segment: the L's upright bar only
        Assert.True(nn.train(Path.Combine(dir, "key.png"), 20, 20, 10, 30));
        Assert.True(nn.findMatch11(Path.Combine(dir, "ring.png")).getNumberOfMatches() == 0);
        Assert.True(nn.findMatch11(Path.Combine(dir, "shift.png")).getNumberOfMatches() > 0);
    }

    [Fact]
    public void MatchesListsAndWritesTheNMReports()
    {
        nn.train(Picture("key", 20, 20, false));
        string[] files = { Picture("same", 20, 20, false), Picture("ring", 0, 0, true), Picture("shift", 50, 30, false) };
        Results_1N r = nn.findMatch1N(files);
        Assert.Equal(2, r.getNumberOfMatches());
        Assert.Equal(new[] { dir + Path.DirectorySeparatorChar, "same.png", "same" }, new[] { r.getImagePath(0), r.getImageName(0), r.getImageID(0) });
        Assert.Equal("shift.png", r.getImageName(1));
        Assert.Contains("1. " + files[1], rtb.Text);

        nn.setExternalThreshold(int.MaxValue);
        Assert.Equal(0, nn.findMatch1N(files).getNumberOfMatches());
        nn.setExternalThreshold(0);

        string c1 = Path.Combine(dir, "out.txt");
        Assert.True(nn.findMatchNM(new[] { files[0], files[1] }, files, c1));
        string[] lines = File.ReadAllLines(c1);
        Assert.Equal(files[0], lines[0]);
        Assert.Contains(files[2], lines);
        Assert.Contains("<img  src=\"" + files[2] + "\"", File.ReadAllText(Path.Combine(dir, "out.html")));
        Assert.Contains("<hr>", File.ReadAllText(Path.Combine(dir, "out.htm")));
        Assert.True(nn.findMatchNN(files, Path.Combine(dir, "nn.txt")));
        Assert.Contains(files[1], File.ReadAllLines(Path.Combine(dir, "nn.txt")));
    }

    [Fact]
    public void SettingsReachTheNet()
    {
        nn.setNeuralNet(2);
        Assert.Contains("Neural Net: 80 x 80", rtb.Text);
        Assert.Equal(2, nn.getNeuralNet());
        nn.setSymmetry(0); // no copies: the shifted L no longer matches
        nn.train(Picture("key", 20, 20, false));
        Assert.Equal(0, nn.findMatch11(Picture("shift", 50, 30, false)).getNumberOfMatches());
        Assert.True(nn.findMatch11(Picture("same", 20, 20, false)).getNumberOfMatches() > 0);

        // the L with a thicker bar: more active cells than the key explains
        string thick = Picture("thick", 20, 20, false);
        using (var b = new Bitmap(thick))
        using (var g = Graphics.FromImage(b))
        {
            g.FillRectangle(Brushes.Black, 0, 0, 100, 20);
            b.Save(Path.Combine(dir, "thick2.png"), System.Drawing.Imaging.ImageFormat.Png);
        }
        nn.setSensitivity(0);
        Assert.Equal(0, nn.findMatch11(Path.Combine(dir, "thick2.png")).getNumberOfMatches());
        nn.setSensitivity(100);
        Assert.True(nn.findMatch11(Path.Combine(dir, "thick2.png")).getNumberOfMatches() > 0);
        Assert.Equal(100, nn.getSensitivity());
        nn.setBlurring(20);
        nn.setInternalThreshold(40);
        nn.setScoreType(0);
        nn.setAutoSegment(2);
        Assert.Equal(new[] { 20, 40, 0, 2 }, new[] { nn.getBlurring(), nn.getInternalThreshold(), nn.getScoreType(), nn.getAutoSegment() });
        Assert.True(nn.train(Path.Combine(dir, "key.png")));
        Assert.True(nn.findMatch11(Path.Combine(dir, "same.png")).getNumberOfMatches() > 0);
    }

    [Fact]
    public void RefusesMatchesBeforeTrainingAndFilesThatAreNoImages()
    {
        Assert.Null(nn.findMatch11(Picture("same", 20, 20, false)));
        Assert.Contains("Train first!", rtb.Text);
        Assert.Equal(0, nn.findMatch1N(new[] { Path.Combine(dir, "same.png") }).getNumberOfMatches());
        File.WriteAllText(Path.Combine(dir, "x.png"), "no image");
        Assert.False(nn.train(Path.Combine(dir, "x.png")));
        Assert.Contains("Invalid input image paths!", rtb.Text);
    }
}
