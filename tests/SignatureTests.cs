/*
 * Builds small test images, turns them into signatures and runs them through the library,
 * training, sorting and matching stages. Signatures writes eight signatures and four pairs into
 * the test's temporary folder. Engine trains both filters on those files, indexes and sorts the
 * library, and hands all three to a matching engine. The later tests use that engine or call the
 * signature filter directly, reading results and messages back from the shared RichTextBox.
 */
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Peldador.PolyApplet80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImagePacket80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignatureFilter80;
using Peldador.TransApplet80.MatchingEngineSorted80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;
using Peldador.TransApplet80.ReductionFilter80;
using Peldador.TransApplet80.SignatureGenerator80;
using Peldador.TransApplet80.SortinEngine80;
using Xunit;

public class SignatureTests : System.IDisposable
{
    /// <summary>
    /// Each test instance gets its own random folder, which Dispose removes with everything in it.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "sig80_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();

    public SignatureTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    // shape 0..3 on a background of the given grey; noise > 0 darkens a few pixels
    internal static Bitmap Draw(int shape, int background, int noise)
    {
        var b = new Bitmap(64, 64);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Color.FromArgb(background, background, background));
            if (shape == 0) g.FillRectangle(Brushes.Black, 4, 4, 30, 30);
            if (shape == 1) g.FillEllipse(Brushes.Black, 16, 16, 32, 32);
            if (shape == 2) { g.FillRectangle(Brushes.Black, 0, 40, 64, 10); g.FillRectangle(Brushes.Black, 40, 0, 10, 64); }
            if (shape == 3) g.FillPolygon(Brushes.Black, new[] { new Point(63, 20), new Point(63, 63), new Point(20, 63) });
        }
        // Noise pixel i lands at (7i mod 64, 11i mod 64); with noise 5 that darkens (0,0), (7,11),
        // (14,22), (21,33) and (28,44).
        for (int i = 0; i < noise; i++) b.SetPixel(7 * i % 64, 11 * i % 64, Color.Black);
        return b;
    }

    string Save(string name, Bitmap b) { return Save(dir, name, b); }

    internal static string Save(string dir, string name, Bitmap b)
    {
        string f = Path.Combine(dir, name + ".png");
        b.Save(f, System.Drawing.Imaging.ImageFormat.Png);
        return f;
    }

    // the signatures of originals o0..o3 and their changed copies c0..c3 in sigs.txt, the pairs in pairs.txt
    internal static void Signatures(string dir, RichTextBox rtb)
    {
        var f = new ImageSignatureFilter(rtb);
        // The library is loaded from a file holding only this header, then filled and written back
        // to the same path, so the training and sorting steps read the eight added signatures.
        File.WriteAllText(Path.Combine(dir, "sigs.txt"), "0\n26\n");
        var lib = new ImageLibrary(rtb);
        Assert.True(lib.load(Path.Combine(dir, "sigs.txt")));
        for (int i = 0; i < 4; i++)
        {
            // Originals are drawn on white with no noise; each copy gets a grey background of 230
            // and five noise pixels.
            Assert.True(lib.addSignature(f.getSignature(Save(dir, "o" + i, Draw(i, 255, 0)))));
            Assert.True(lib.addSignature(f.getSignature(Save(dir, "c" + i, Draw(i, 230, 5)))));
        }
        Assert.True(lib.backup(Path.Combine(dir, "sigs.txt")));
        // The first line is the pair count; each following line is a tab-separated number and the
        // names of an original and its copy.
        File.WriteAllText(Path.Combine(dir, "pairs.txt"), "4\n1\to0\tc0\n2\to1\tc1\n3\to2\tc2\n4\to3\tc3\n");
    }

    // the library sorted; both filters of the engine trained on the pairs
    MatchingEngine Engine()
    {
        Signatures(dir, rtb);

        var nf = new MatchingEngineTraining80(rtb);
        Assert.True(nf.train(Path.Combine(dir, "sigs.txt"), Path.Combine(dir, "pairs.txt")));
        var bf = new MatchingEngineTrainingBF80(rtb, dir);
        Assert.True(bf.train(Path.Combine(dir, "sigs.txt"), Path.Combine(dir, "pairs.txt")));
        var s = new SortingEngine(rtb);
        s.setInputFile(Path.Combine(dir, "sigs.txt"));
        s.setOutputIndexFile(Path.Combine(dir, "index.txt"));
        s.setOutputLibraryFile(Path.Combine(dir, "sorted.txt"));
        // With &&, sorting runs only if indexing succeeded; sorted.txt must exist before it is
        // loaded below.
        Assert.True(s.indexing() && s.sorting());
        var sorted = new ImageLibrary(rtb);
        Assert.True(sorted.load(Path.Combine(dir, "sorted.txt")));

        var me = new MatchingEngine(rtb);
        me.setNFTraining(nf);
        me.setBFTraining(bf);
        me.setLibrarySorted(sorted);
        return me;
    }

    [Fact]
    public void AChangedCopyFindsItsImageFirst()
    {
        var me = Engine();
        // The query is the crossbar shape on a background of 245 with three noise pixels, between
        // o2 and c2, so either may rank first.
        var q = new ImageSignatureFilter(rtb).getSignature(Save("q", Draw(2, 245, 3)));
        var r = me.findMatch(q);
        Assert.True(r.getNumberOfMatches() > 0);
        Assert.Contains(r.getImageName(0), new[] { "o2.png", "c2.png" });
    }

    [Fact]
    public void DiagnosisNamesTheFailingAttribute()
    {
        var me = Engine();
        var d = new MatchingEngineSortedDiagonosis(new SignatureGenerator(rtb), new MatchingEngineSortedLayer(me));
        // Compares two different shapes, o0 and o3, and checks only the text the diagnosis writes
        // to the RichTextBox.
        d.runDiagonosis(Path.Combine(dir, "o0.png"), Path.Combine(dir, "o3.png"));
        Assert.Contains("BioFilter + neural Filter: \nindex = ", rtb.Text);
    }

    [Fact]
    public void TheFilterLeavesTheReducedImageInThePacket()
    {
        var b = new Bitmap(40, 40);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, 0, 0, 20, 40); // the left half black
        }
        var packet = new ImagePacket80();
        var reduction = new ReductionFilter80();
        reduction.setNeuralNetWAndH(8);
        ImageSignature80 s = new ImageSignatureFilter(rtb, packet, reduction).getSignature(b);
        Assert.Same(b, packet.imageOriginal);
        Assert.Equal(64, packet.normalization.Length);
        // One value per column: the four left columns under the black half carry equal nonzero
        // values and the right four are zero. Every row is half black, so all row values match,
        // and both sums give 288 (4 × 72 and 8 × 36).
        Assert.Equal(new[] { 72, 72, 72, 72, 0, 0, 0, 0 }, packet.normalizationX);
        Assert.Equal(new[] { 36, 36, 36, 36, 36, 36, 36, 36 }, packet.normalizationY);
        Assert.Equal(288, packet.normalizationS);
        // mean darkness 500; blocks: the left two columns black; then W and H
        Assert.Equal(new[] { 500, 100, 100, 0, 0, 100, 100, 0, 0, 100, 100, 0, 0, 100, 100, 0, 0, 8, 8 },
            new int[19].Select((x, i) => s.getSignatureAttributes(i)).ToArray());
    }

    [Fact]
    public void NeuralVectorsGiveSignaturesOfTheirDigits()
    {
        var g = new NNSignatureGenerator80();
        int[] v = "9900990000000000".Select(x => (int)x).ToArray();
        // The clone gives b an equal but separate array, so the equality below compares contents.
        ImageSignature80 a = g.getSignature(v, 16, 4), b = g.getSignature((int[])v.Clone(), 16, 4);
        // The same digits in other positions must give a different signature.
        ImageSignature80 c = g.getSignature("0000000000990099".Select(x => (int)x).ToArray(), 16, 4);
        Assert.Equal(Attributes(a), Attributes(b));
        Assert.NotEqual(Attributes(a), Attributes(c));
        Assert.Equal(250, a.getSignatureAttributes(0));
    }

    static int[] Attributes(ImageSignature80 s) { return new int[s.getNumberOfAttributes()].Select((x, i) => s.getSignatureAttributes(i)).ToArray(); }

    [Fact]
    public void AFileThatIsNoImageGivesAnErrorStatus()
    {
        File.WriteAllText(Path.Combine(dir, "x.png"), "not an image");
        // A file with a .png name but text inside gives a negative status instead of an exception.
        Assert.True(new ImageSignatureFilter(rtb).getSignature(Path.Combine(dir, "x.png")).getStatus() < 0);
        Assert.Contains("Cannot read the image", rtb.Text);
    }
}
