/*
 * Tests the three filters through their public methods. Each test writes its files into a fresh
 * temporary directory that Dispose removes with all its contents, and reads messages from one
 * shared RichTextBox.
 */
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Xunit;

public class FilterTests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "flt80_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();

    public FilterTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// Builds a signature whose attribute count is the number of values given.
    /// </summary>
    static ImageSignature80 Sig(params int[] a)
    {
        var s = new ImageSignature80(a.Length);
        s.setSignature(a);
        return s;
    }

    [Fact]
    public void UnsupervisedMatchesWithinTheFaultScale()
    {
        var u = new UnsupervisedFilter(rtb);
        // near differs from a by 10, 4, 4, 5, 0 and 0, all within the default fault scale of 20,
        // while other differs by 200 in the first attribute.
        ImageSignature80 a = Sig(500, 40, 60, 20, 9, 9), near = Sig(510, 44, 56, 25, 9, 9), other = Sig(700, 90, 5, 70, 9, 9);
        Assert.Equal(1, u.findMatch11(a, near).getNumberOfMatches());
        Assert.True(long.Parse(u.findMatch11(a, near).getScore(0)) > 0);
        Assert.Equal(0, u.findMatch11(a, other).getNumberOfMatches());

        u.setUnsupervisedFilterFaultScale(6); // 510 - 500 is too far now
        Assert.Equal(0, u.findMatch11(a, near).getNumberOfMatches());
        u.setBlurring(1);                    // but one attribute may fail
        u.setSensitivity(20);
        Assert.Equal(1, u.findMatch11(a, near).getNumberOfMatches());

        // Turning both show settings on makes the next match write to rtb, which the two asserts
        // then search.
        u.setUnsupervisedFilterShowScore(1);
        u.setUnsupervisedFilterShowFile(1);
        u.findMatch11(a, near);
        Assert.Contains("Score: ", rtb.Text);
        Assert.Contains(" ~ ", rtb.Text);
    }

    [Fact]
    public void BioFilterMatchesThroughItsRadii()
    {
        var b = new BioFilter(rtb, dir);
        Assert.False(b.isTrained());
        Assert.Equal(0, b.findMatch11(Sig(10, 20, 5, 5), Sig(12, 26, 5, 5)).getNumberOfMatches());
        Assert.Contains("BioFilter is not trained!", rtb.Text);

        // The signature file holds four images, a to d, and the pair file pairs a with b and c
        // with d. After training, signatures like a and b match, while a and c do not.
        File.WriteAllText(Path.Combine(dir, "t.txt"), "4\n11\n10\t20\t5\t5\t/i/\ta.png\t1\t0\t0\t9\t9\n12\t26\t5\t5\t/i/\tb.png\t2\t0\t0\t9\t9\n"
            + "50\t80\t5\t5\t/i/\tc.png\t3\t0\t0\t9\t9\n53\t70\t5\t5\t/i/\td.png\t4\t0\t0\t9\t9\n");
        File.WriteAllText(Path.Combine(dir, "m.txt"), "2\n1\ta\tb\n2\tc\td\n");
        Assert.True(b.train(Path.Combine(dir, "t.txt"), Path.Combine(dir, "m.txt")));
        Assert.Equal(1, b.findMatch11(Sig(10, 20, 5, 5), Sig(12, 26, 5, 5)).getNumberOfMatches());
        Assert.Equal(0, b.findMatch11(Sig(10, 20, 5, 5), Sig(50, 80, 5, 5)).getNumberOfMatches());
    }

    [Fact]
    public void NeuralFilterTrainsAndMatchesSignaturesImagesAndFiles()
    {
        var n = new NeuralFilter(rtb);
        Assert.Equal(0, n.findMatch11(Sig(1, 2, 3), Sig(1, 2, 3)).getNumberOfMatches());
        Assert.Contains("NeuralFilter is not trained!", rtb.Text);
        Assert.Equal(n.UNTRAINED, n.getNeuralFilterMode());

        // The helper leaves sigs.txt, pairs.txt and the images o2.png and c2.png in dir for the
        // steps that follow.
        SignatureTests.Signatures(dir, rtb);
        string sigs = Path.Combine(dir, "sigs.txt");
        Assert.True(n.training(sigs, Path.Combine(dir, "pairs.txt")));
        Assert.Equal(n.TRAINED, n.getNeuralFilterMode());

        Assert.Equal(1, n.findMatch11(Path.Combine(dir, "o2.png"), Path.Combine(dir, "c2.png")).getNumberOfMatches());
        Assert.Equal(0, n.findMatch11(SignatureTests.Draw(0, 255, 0), SignatureTests.Draw(3, 255, 0)).getNumberOfMatches());

        // The best 1:N match for q must be one of the two images, and b1.txt must hold one line
        // per match. Reading the file back sorted must give the same top name and score.
        string q = SignatureTests.Save(dir, "q", SignatureTests.Draw(2, 245, 3)), b1 = Path.Combine(dir, "b1.txt");
        var r = n.findMatch1N(q, sigs, b1);
        Assert.Contains(r.getImageName(0), new[] { "o2.png", "c2.png" });
        Assert.Equal(r.getNumberOfMatches(), File.ReadAllLines(b1).Length);
        var back = n.findMatch1NSort(b1);
        Assert.Equal(r.getImageName(0), back.getImageName(0));
        Assert.Equal(r.getScore(0), back.getScore(0));

        // findMatchNN writes a text report that includes a total count, and findMatchNM also
        // leaves an HTML file beside its text output.
        Assert.True(n.findMatchNN(sigs, Path.Combine(dir, "nn.txt")));
        Assert.Contains("Total Number of Matches = ", File.ReadAllText(Path.Combine(dir, "nn.txt")));
        Assert.True(n.findMatchNM(sigs, sigs, Path.Combine(dir, "nm.txt")));
        Assert.True(File.Exists(Path.Combine(dir, "nm.html")));
    }
}
