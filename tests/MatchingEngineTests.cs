/*
 * Before each test, writes a five-image training file and a pairs file naming the images that show
 * one object. It runs BF training on them and builds a sorted library from the same file. All of
 * these, plus an untrained neural filter, are handed to one MatchingEngine. Tests train the neural
 * filter first when they need it, then query with four-attribute signatures and check match
 * counts, order, scores, output files and the messages in the RichTextBox.
 */
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.MatchingEngineSorted80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;
using Peldador.TransApplet80.SortinEngine80;
using Xunit;

public class MatchingEngineTests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "me80_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();
    readonly MatchingEngineTraining80 nf;
    readonly MatchingEngine me;
    readonly ImageLibrary lib;

    /// <summary>
    /// Four attributes (a0, a1, 5, 5), then path /img/, name.png, ID, X and Y 0, and W and H 9.
    /// That makes eleven fields, the count that Sigs writes into the header.
    /// </summary>
    static string Row(int a0, int a1, string name) { return a0 + "\t" + a1 + "\t5\t5\t/img/\t" + name + ".png\t" + name + "\t0\t0\t9\t9"; }
    static string Sigs(params string[] rows) { return rows.Length + "\n11\n" + string.Join("\n", rows) + "\n"; }
    // a and b, c and d are two images of one object each; e is another object
    static readonly string Train = Sigs(Row(10, 20, "a"), Row(12, 26, "b"), Row(50, 80, "c"), Row(53, 70, "d"), Row(11, 31, "e"));
    /// <summary>
    /// A count of 2, then one pair a line: its number and the two IDs.
    /// </summary>
    const string Pairs = "2\n1\ta\tb\n2\tc\td\n";

    public MatchingEngineTests()
    {
        Directory.CreateDirectory(dir);
        string t = F("t.txt", Train), m = F("m.txt", Pairs);
        nf = new MatchingEngineTraining80(rtb);
        var bf = new MatchingEngineTrainingBF80(rtb, dir);
        Assert.True(bf.train(t, m));
        me = new MatchingEngine(rtb);
        me.setBFTraining(bf);
        me.setNFTraining(nf);

        var s = new SortingEngine(rtb);
        s.setInputFile(t);
        s.setOutputLibraryFile(Path.Combine(dir, "lib.txt"));
        s.setOutputIndexFile(Path.Combine(dir, "index.txt"));
        // The engine needs a sorted library, so the training file is indexed and sorted into
        // lib.txt before it is loaded.
        Assert.True(s.indexing() && s.sorting());
        lib = new ImageLibrary(rtb);
        Assert.True(lib.load(Path.Combine(dir, "lib.txt")));
        me.setLibrarySorted(lib);
    }

    public void Dispose() { Directory.Delete(dir, true); }

    string F(string name, string text)
    {
        File.WriteAllText(Path.Combine(dir, name), text);
        return Path.Combine(dir, name);
    }

    static ImageSignature80 Sig(int a0, int a1, string name)
    {
        // A query signature with four attributes and its path and name set, but no ID.
        var s = new ImageSignature80(4);
        s.setSignature(new[] { a0, a1, 5, 5 });
        s.setImagePath("/q/");
        s.setImageName(name + ".png");
        return s;
    }

    void TrainNF() { Assert.True(nf.train(Path.Combine(dir, "t.txt"), Path.Combine(dir, "m.txt"))); }

    [Fact]
    public void NeuralFilterLearnsTheDifferencesOfThePairsByLevel()
    {
        Assert.False(nf.isTrained());
        Assert.True(nf.check() < 0);
        TrainNF();
        Assert.True(nf.isTrained());
        // check is negative before training and 0 after.
        Assert.Equal(0, nf.check());
        // a-b at level 11: 2 and 6, relative 18 and 26; c-d at level 51: 3 and 10
        Assert.Equal(6, nf.getAbmtga().getYMax(1, 11));
        // Levels 40 and 60 both return the c-d pair's values: 10 for attribute 1 and 3 for
        // attribute 0.
        Assert.Equal(10, nf.getAbmtga().getYMax(1, 40));
        Assert.Equal(26, nf.getAbmtga1().getYMax(1, 0));
        Assert.Equal(3, nf.getAbmtga().getYMax(0, 60));

        // A pair whose IDs are missing from the signature file makes training fail with a message.
        Assert.False(nf.train(Path.Combine(dir, "t.txt"), F("none.txt", "1\n1\tx\ty\n")));
        Assert.Contains("No signature for the pair 1", rtb.Text);
    }

    [Fact]
    public void FindsTheLibraryImagesOfTheSameObject()
    {
        TrainNF();
        var r = me.findMatch(Sig(10, 21, "q"));
        Assert.Equal(2, r.getNumberOfMatches());
        Assert.Equal("a.png", r.getImageName(0));
        Assert.Equal("b.png", r.getImageName(1));
        // a is closer to the query than b and scores higher, so it comes first.
        Assert.True(long.Parse(r.getScore(0)) > long.Parse(r.getScore(1)));
        Assert.Contains("Total Number of Matches = 2", rtb.Text);

        // 1% of five images: only those with the same attribute 0 (e), not b (12) that the radius lets match
        Assert.Equal(1, me.findMatch1Percent(Sig(11, 28, "q")).getNumberOfMatches());
        Assert.Equal(2, me.findMatch(Sig(11, 28, "q")).getNumberOfMatches());
    }

    [Fact]
    public void ComparesTwoSignatures()
    {
        TrainNF();
        // A close pair gives one match with a positive score, and a far pair gives none.
        var r = me.findMatch11(Sig(10, 20, "x"), Sig(12, 25, "y"));
        Assert.Equal(1, r.getNumberOfMatches());
        Assert.True(long.Parse(r.getScore(0)) > 0);
        Assert.Equal(0, me.findMatch11(Sig(10, 20, "x"), Sig(50, 80, "z")).getNumberOfMatches());
    }

    [Fact]
    public void MatchesTwoFilesIntoTextAndHtml()
    {
        TrainNF();
        string q = F("q.txt", Sigs(Row(11, 22, "p"), Row(51, 75, "r")));
        Assert.True(me.findMatchNM(q, Path.Combine(dir, "lib.txt"), Path.Combine(dir, "out.txt")));
        string txt = File.ReadAllText(Path.Combine(dir, "out.txt"));
        // The text output starts with the first query's path and then its best match. Line endings
        // are normalized so the check holds with either kind.
        Assert.StartsWith("/img/p.png\r\n/img/a.png\r\n", txt.Replace("\r\n", "\n").Replace("\n", "\r\n"));
        Assert.Contains("/img/c.png", txt);
        Assert.Contains("Total Number of Matches = 4", txt);
        // An htm and an html file are written beside the text output.
        Assert.Contains("<A HREF= \"/img/d.png\">", File.ReadAllText(Path.Combine(dir, "out.htm")));
        Assert.EndsWith("</body>\n</html>\n", File.ReadAllText(Path.Combine(dir, "out.html")).Replace("\r", ""));
    }

    [Fact]
    public void SettingsDecideWhatMatches()
    {
        TrainNF();
        var q = Sig(10, 40, "q"); // attribute 1 too far from every image
        Assert.Equal(0, me.findMatch(q).getNumberOfMatches());
        me.setBlurring(1);      // one attribute may fail ...
        me.setSensitivity(100); // ... by this much
        var r = me.findMatch(q);
        // With one attribute allowed to miss, by up to 100, three images match and the top score
        // is above 100. With relative scores turned on, the top score falls between 1 and 100.
        Assert.Equal(3, r.getNumberOfMatches());
        Assert.True(long.Parse(r.getScore(0)) > 100);
        me.setUseRelativeScore(1);
        Assert.InRange(long.Parse(me.findMatch(q).getScore(0)), 1, 100);

        me.setThreshold(101);
        // Relative scores here are at most 100, so a threshold of 101 lets no match through.
        Assert.Equal(0, me.findMatch(q).getNumberOfMatches());
        me.setThreshold(0);

        // a library with keywords: the results carry them
        var keyed = new ImageLibrary(rtb);
        keyed.setSignatureType(1);
        Assert.True(keyed.load(F("keys.txt", Sigs(Row(10, 20, "a") + "\tred\t\t\t\t\t\t\t\t\tx", Row(12, 26, "b") + "\tblue\t\t\t\t\t\t\t\t\ty"))));
        me.setLibrarySorted(keyed);
        me.setSignatureType(1);
        r = me.findMatch(Sig(10, 21, "q"));
        // The keyed library's a record carries red as key0 and x as key9, and the result returns
        // them.
        Assert.Equal(new[] { "red", "x" }, new[] { r.getKey0(0), r.getKey9(0) });
    }

    [Fact]
    public void RefusesAnUntrainedFilterOrAnUnsortedLibrary()
    {
        Assert.Equal(0, me.findMatch(Sig(10, 21, "q")).getNumberOfMatches());
        Assert.Contains("Neural Filter is not Trained!", rtb.Text);
        // With the neural filter untrained, findMatch gives an empty result and findMatch11 gives
        // null.
        Assert.Null(me.findMatch11(Sig(10, 20, "x"), Sig(12, 25, "y")));

        TrainNF();
        Assert.Equal(2, me.findMatch(Sig(10, 21, "q")).getNumberOfMatches());
        // a signature of other length: no results, not those of the last query
        var three = new ImageSignature80(3);
        three.setSignature(new[] { 10, 21, 5 });
        Assert.Equal(0, me.findMatch(three).getNumberOfMatches());
        Assert.Contains("Image Template MisMatch", rtb.Text);

        var unsorted = new ImageLibrary(rtb);
        unsorted.load(Path.Combine(dir, "t.txt"));
        me.setLibrarySorted(unsorted);
        // t.txt in file order has attribute 0 values 10, 12, 50, 53 and 11, which are not
        // ascending, so the engine refuses it.
        Assert.Equal(0, me.findMatch(Sig(10, 21, "q")).getNumberOfMatches());
        Assert.Contains("Library Not Sorted", rtb.Text);
    }
}
