/*
 * Tests the search for a small key image inside a larger source with sliding windows. The
 * constructor draws the key, places it in the source at (40, 30) beside a grey block, and sets the
 * window grid. Each test then attaches a signature filter and one matching filter before
 * searching. The search returns a Results_1N whose X, Y, W and H give a window and whose score
 * ranks it.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.ImageSignatureFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.SmallSegment80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Xunit;

public class SmallSegmentTests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "seg80_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();
    readonly SmallSegment80 s;
    /// <summary>
    /// The key's left half is black with a grey circle on the right, so no other part of the source
    /// looks like it.
    /// </summary>
    readonly Bitmap key = new Bitmap(20, 20), source = new Bitmap(100, 80);

    public SmallSegmentTests()
    {
        Directory.CreateDirectory(dir);
        using (var g = Graphics.FromImage(key))
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, 0, 0, 10, 20);
            g.FillEllipse(Brushes.Gray, 10, 5, 10, 10);
        }
        using (var g = Graphics.FromImage(source))
        {
            g.Clear(Color.White);
            // A dark grey block in the top right that is not the key.
            g.FillRectangle(Brushes.DarkGray, 70, 0, 30, 15);
            g.DrawImage(key, 40, 30, 20, 20); // the key stands at (40, 30)
        }
        s = new SmallSegment80(rtb);
        s.setData(5, 7); // windows at x 0, 20, .. 80 and y 0, 10, .. 60
    }

    public void Dispose() { Directory.Delete(dir, true); }

    // the X, Y, W, H of the row with the highest score
    static string Best(Results_1N r)
    {
        int best = 0;
        // The comparison is strict, so ties keep the earlier row; scores are parsed as long.
        for (int i = 1; i < r.getNumberOfMatches(); i++)
            if (long.Parse(r.getScore(i)) > long.Parse(r.getScore(best))) best = i;
        return r.getX(best) + " " + r.getY(best) + " " + r.getW(best) + " " + r.getH(best);
    }

    [Fact]
    public void UnsupervisedFindsWhereTheKeyStands()
    {
        s.setImageSignatureFilter(new ImageSignatureFilter(rtb));
        s.setUnsupervisedFilter(new UnsupervisedFilter(rtb));
        Results_1N r = s.findmatch11_Unsupervised(key, source, "k", "/src/", "source.png");
        Assert.Equal("40 30 20 20", Best(r));
        Assert.Equal("source.png", r.getImageName(0));
    }

    [Fact]
    public void TrainedBioAndNeuralFiltersFindTheKey()
    {
        SignatureTests.Signatures(dir, rtb);
        var bf = new BioFilter(rtb, dir);
        Assert.True(bf.train(Path.Combine(dir, "sigs.txt"), Path.Combine(dir, "pairs.txt")));
        var nf = new NeuralFilter(rtb);
        Assert.True(nf.training(Path.Combine(dir, "sigs.txt"), Path.Combine(dir, "pairs.txt")));
        s.setImageSignatureFilter(new ImageSignatureFilter(rtb));
        s.setBioFilter(bf);
        s.setNeuralFilter(nf);
        // For the bio filter the top-scoring row is looked up, while for the neural filter the
        // first row itself must be the key's window.
        Assert.Equal("40 30 20 20", Best(s.findmatch11_BioFilter(key, source, "k", "/src/", "source.png")));
        Results_1N r = s.findmatch11_NeuralFilter(key, source, "k", "/src/", "source.png");
        Assert.Equal("40 30 20 20", r.getX(0) + " " + r.getY(0) + " " + r.getW(0) + " " + r.getH(0));

        // trained on the key and two crops 5 pixels off, on a finer grid the large form
        // also drops the hits that overlap a better one by more than half
        var f = new ImageSignatureFilter(rtb);
        var lib = new Peldador.TransApplet80.ImageLibrary80.ImageLibrary(rtb);
        File.WriteAllText(Path.Combine(dir, "shift.txt"), "0\n26\n");
        lib.load(Path.Combine(dir, "shift.txt"));
        lib.addSignature(f.getSignature(SignatureTests.Save(dir, "key", key)));
        // s1 is the key's window shifted 5 pixels right and s2 is shifted 5 pixels down; both are
        // paired with the key below.
        lib.addSignature(f.getSignature(SignatureTests.Save(dir, "s1", source.Clone(new Rectangle(45, 30, 20, 20), source.PixelFormat))));
        lib.addSignature(f.getSignature(SignatureTests.Save(dir, "s2", source.Clone(new Rectangle(40, 35, 20, 20), source.PixelFormat))));
        lib.backup(Path.Combine(dir, "shift.txt"));
        File.WriteAllText(Path.Combine(dir, "shiftpairs.txt"), "2\n1\tkey\ts1\n2\tkey\ts2\n");
        nf = new NeuralFilter(rtb);
        Assert.True(nf.training(Path.Combine(dir, "shift.txt"), Path.Combine(dir, "shiftpairs.txt")));
        nf.setBlurring(16); // the windows go through JPEG files: a little more than the crops
        nf.setSensitivity(100);
        s.setNeuralFilter(nf);
        // 17 x positions over the 80 free columns (100 - 20) and 13 y positions over the 60 free
        // rows (80 - 20) give the steps of 5.
        s.setData(17, 13); // steps of 5
        int all = s.findmatch11_NeuralFilter(key, source, "k", "/src/", "source.png").getNumberOfMatches();
        // Here the first row must be the key's window, scores must not increase, and there must be
        // fewer rows than the plain search returned on the same grid.
        r = s.findmatch11_NeuralFilter_LargeImage(key, source, "k", "/src/", "source.png", new PictureBox());
        Assert.Equal("40 30", r.getX(0) + " " + r.getY(0));
        Assert.True(r.getNumberOfMatches() < all, r.getNumberOfMatches() + " " + all);
        for (int i = 1; i < r.getNumberOfMatches(); i++)
        {
            Assert.True(long.Parse(r.getScore(i - 1)) >= long.Parse(r.getScore(i)));
            int dx = System.Math.Abs(int.Parse(r.getX(i)) - 40), dy = System.Math.Abs(int.Parse(r.getY(i)) - 30);
            // The overlap of each later 20 by 20 window with the one at (40, 30), as a percent of
            // its 400 pixels. A hit at (45, 30) overlaps 15 × 20 = 300 pixels, which is 75
            // percent, and would fail.
            Assert.True(System.Math.Max(0, 20 - dx) * System.Math.Max(0, 20 - dy) * 100 / 400 <= 50);
        }
    }

    [Fact]
    public void RefusesWithoutSignatureFilterOrTraining()
    {
        s.setUnsupervisedFilter(new UnsupervisedFilter(rtb));
        // Without a signature filter the search returns null and writes a message; a bio filter
        // that was never trained does the same below.
        Assert.Null(s.findmatch11_Unsupervised(key, source, "k", "/src/", "source.png"));
        Assert.Contains("Please set the Signature filter!", rtb.Text);

        s.setImageSignatureFilter(new ImageSignatureFilter(rtb));
        s.setBioFilter(new BioFilter(rtb, dir));
        Assert.Null(s.findmatch11_BioFilter(key, source, "k", "/src/", "source.png"));
        Assert.Contains("BioFilter Not Trained!", rtb.Text);
    }
}
