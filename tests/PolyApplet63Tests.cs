using System.IO;
using System.Windows.Forms;
using Peldador.PolyApplet63;
using Xunit;

public class PolyApplet63Tests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "pa63_" + Path.GetRandomFileName());
    readonly string cwd = Directory.GetCurrentDirectory();
    protected readonly RichTextBox rtb = new RichTextBox();
    // PolyApplet63, or PolyApplet63_SegLocator in the derived class: the same calls
    protected readonly dynamic p;

    // 5 feature neurons and 3 class neurons, one class a vector
    const string Train = "* 5 features + 3 class neurons *\n8\n11000 100\n00110 010\n10101 001\n";
    const string Rec = "* rec *\n11000 xxx\n00111 xxx\n";

    public PolyApplet63Tests()
    {
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir); // the .usd file goes into the working folder
        p = Make(rtb);
        p.setTrainFile(F("train.txt", Train));
        p.setRecognitionFile(F("rec.txt", Rec));
        p.setOutputFile(Path.Combine(dir, "out.txt"));
    }

    protected virtual object Make(RichTextBox rtb) { return new PolyApplet63(rtb); }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(dir, true);
    }

    string F(string name, string text)
    {
        File.WriteAllText(Path.Combine(dir, name), text);
        return Path.Combine(dir, name);
    }

    protected virtual string Output() { return File.ReadAllText(Path.Combine(dir, "out.txt")); }

    [Fact]
    public void TestInputChecksBothFiles()
    {
        Assert.True(p.testInput());
        Assert.Contains("Input Files OK!", rtb.Text);
        p.setTrainFile(F("bad.txt", "* seven digits for N = 8 *\n8\n1100010\n"));
        Assert.False(p.testInput());
        Assert.Contains("Training File Format error!", rtb.Text);
        p.setTrainFile(F("big.txt", "* an N past the int range *\n99999999999\n1100010\n"));
        Assert.False(p.testInput());
        Assert.False(p.train());
        Assert.Contains("Command Training Fails", rtb.Text);
    }

    [Fact]
    public void TrainsFromFilesAndRetrains()
    {
        Assert.True(p.train());
        Assert.True(p.getNeuralNetStatus());
        Assert.Equal(3000, p.match("11000100".ToCharArray()));
        Assert.Equal(0, p.match("00001100".ToCharArray()));
        p.setTrainFile(F("more.txt", "* one more *\n8\n00001 100\n"));
        Assert.True(p.retrain());
        Assert.Equal(2000, p.match("00001100".ToCharArray()));

        // vectors of another N are refused and the net keeps its N
        p.setTrainFile(F("other.txt", "* N = 6 *\n6\n110000\n"));
        Assert.False(p.retrain());
        Assert.Equal(8, p.getN());
        Assert.Equal(3000, p.match("11000100".ToCharArray()));
    }

    [Fact]
    public void TrainsFromAnArrayShorterThanTheDefaultNet()
    {
        p.setN(8);
        Assert.True(p.train("11000100".ToCharArray()));
        Assert.True(p.match("11000100".ToCharArray()) > 0);
        Assert.Equal(0, p.match("00110010".ToCharArray()));
        Assert.True(p.retrain("00110010".ToCharArray()));
        Assert.True(p.match("00110010".ToCharArray()) > 0);
    }

    [Fact]
    public void WeightsFallWithUnexplainedInputWithinTheSensitivity()
    {
        p.setN(8);
        p.train("11000100".ToCharArray());
        // one active neuron that the pattern does not explain: allowed at sensitivity 50 (gap 2 for N = 8)
        long exact = p.match("11000100".ToCharArray()), extra = p.match("11100100".ToCharArray());
        Assert.True(exact > extra && extra > 0);
        Assert.Equal(0, p.match("11111100".ToCharArray()));
        p.setSensitivity(0);
        Assert.Equal(0, p.match("11100100".ToCharArray()));
        p.setSensitivity(100);
        Assert.True(p.match("11111100".ToCharArray()) > 0);
    }

    [Fact]
    public void ClassifiesOneNeuronOneClass()
    {
        Assert.True(p.classification1N1C());
        Assert.Equal("\r\n\r\n11000xxx\r\n11000100\t3000\t1\r\n\r\n\r\n00111xxx\r\n00111010\t2000\t1\r\n\r\n\r\n", Output());

        Assert.True(p.distribution1N1C());
        Assert.Contains("00111010\t2000\t*\r\n-------------------\r\n00111010\t2000\t1\r\n", Output());

        Assert.True(p.Recognition_classification1N1C());
        Assert.Contains("11000100\t3000\t1", Output());
        Assert.True(p.Recognition_distribution1N1C());
        Assert.Contains("11000100\t3000\t*", Output());
        // the x block at the end of a vector of exactly N elements
        Assert.Equal(2000, p.Recognition_classification1N1C("00111xxx".ToCharArray()));
        Assert.Equal(2000, p.Recognition_distribution1N1C("00111xxx".ToCharArray()));
        Assert.Equal(-1, p.Recognition_classification1N1C("00111000".ToCharArray()));
    }

    [Fact]
    public void ARowThatFitsNoClassCannotBeClassified()
    {
        p.setRecognitionFile(F("rec2.txt", "* rec *\n11111 xxx\n"));
        p.setSensitivity(0);
        Assert.True(p.classification1N1C());
        Assert.Contains("cannot be classified.", Output());
    }

    [Fact]
    public void RecognitionBeforeTrainingIsRefused()
    {
        Assert.False(p.Recognition_classification1N1C());
        Assert.False(p.Recognition_distribution());
        Assert.Contains("Please train ABM first", rtb.Text);
    }

    [Fact]
    public void CompletesUserDefinedPatterns()
    {
        Assert.True(p.classification());
        Assert.Contains("00111010\t2000\t1", Output());
        Assert.Equal("*\n*\n3 3\n\r\n100\n010\n001\n", File.ReadAllText(Path.Combine(dir, "example1.usd")));

        Assert.True(p.distribution());
        // the row, the user patterns with their weights between two lines, the filled row
        Assert.Matches("00111xxx\r\n[^\r]+\r\n010\t2000\r\n[^\r]+\r\n00111010\t2000\t1", Output());

        if (p is PolyApplet63) // the split form is PolyApplet63's only
        {
            Assert.True(p.distribution_train());
            Assert.True(p.distribution_recognition());
            Assert.Contains("100\t3000\r\nEnd Of The Distribution", Output());
        }

        Assert.True(p.polyClassification());
        Assert.Contains("11000100\t30000\t1", Output());
        Assert.True(p.polyDistribution());
        Assert.Matches("\r\n010\t20000\r\n[^\r]+\r\n00111010\t20000\t1", Output());
        Assert.True(p.polyClassification1N1C());
        Assert.True(p.polyDistribution1N1C());
        Assert.Contains("00111010", Output());
    }

    [Fact]
    public void UserPatternRowsMustShareTheXBlock()
    {
        p.setRecognitionFile(F("rec3.txt", "* rec *\n11000 xxx\n0011x x00\n"));
        Assert.False(p.classification());
        Assert.Contains("Recognition File Error!", rtb.Text);
    }

    [Fact]
    public void FindsLocalMinima()
    {
        p.train();
        Assert.True(p.Recognition_localMinima(2));
        Assert.Equal("\r\n\r\n11000xxx\r\n11000100\t3000\r\n11000100\t3000\r\n00111xxx\r\n00111010\t2000\r\n00111010\t2000\r\n", Output());
    }

    // N = 10: a 1D block of 8 neurons and two more; N = 17: a 4 x 4 block and one more
    [Theory]
    [InlineData(1, 10, 8, -1, "1100000010", "0001100010")]   // shifted
    [InlineData(2, 10, 8, -1, "1010000010", "1100110010")]   // stretched to twice its length
    [InlineData(3, 17, 4, 4, "10001100000000001", "00000000001000111")] // moved two right and two down
    [InlineData(4, 17, 4, 4, "11001100000000001", "11101110111000001")] // a 2 x 2 square as 3 x 3
    [InlineData(5, 17, 4, 4, "10001100000000001", "11001000000000001")] // a quarter turn
    [InlineData(6, 17, 4, 4, "10001100000000001", "11111111110011001")] // a quarter turn, twice the size
    public void RecognisesTransformedVectorsWithSymmetry(int symmetry, int n, int xDim, int yDim, string trained, string transformed)
    {
        p.setN(n);
        p.setSensitivity(0);
        p.train(trained.ToCharArray());
        Assert.Equal(0, p.match(transformed.ToCharArray()));

        Assert.True(p.setSymDimension(0, xDim * System.Math.Abs(yDim) - 1, xDim, yDim));
        Assert.True(p.setSymmetry(symmetry));
        p.train(trained.ToCharArray());
        Assert.True(p.match(transformed.ToCharArray()) > 0);
        Assert.True(p.match(trained.ToCharArray()) > 0);
    }

    [Fact]
    public void SymmetryTrainingFromAFile()
    {
        p.setTrainFile(F("sym.txt", "* one vector *\n10\n1100000010\n"));
        Assert.True(p.train());
        Assert.Equal(0, p.match("0000001110".ToCharArray()));
        Assert.True(p.setSymDimension(0, 7, 8, -1));
        Assert.True(p.setSymmetry(1));
        Assert.True(p.train());
        Assert.True(p.match("0000001110".ToCharArray()) > 0);
    }

    [Fact]
    public void SymmetryNeedsConsistentDimensions()
    {
        Assert.False(p.setSymmetry(3));
        Assert.Contains("Set symmetry dimension first!", rtb.Text);
        Assert.False(p.setSymDimension(0, 15, 4, 3));
        Assert.Contains("(x-Dim)*(y-Dim ) <> Start Position - End Position + 1", rtb.Text);
        Assert.True(p.setSymDimension(0, 15, 4, 4));
        Assert.False(p.setSymmetry(7));
        Assert.Contains("Invalid symmetry option!", rtb.Text);
        Assert.Equal(0, p.getSymmetry());

        // symmetry 0 turns a set symmetry off; deleted dimensions must be set again
        Assert.True(p.setSymDimension(0, 7, 8, -1));
        Assert.True(p.setSymmetry(1));
        p.setSymmetry(0);
        Assert.Equal(0, p.getSymmetry());
        p.deleteSymDimension();
        Assert.False(p.setSymmetry(1));
    }
}
