using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class PredictorTests : System.IDisposable
{
    /// <summary>
    /// Every test gets its own folder, so files from one test never reach another.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "pr63_" + Path.GetRandomFileName());
    readonly string cwd = Directory.GetCurrentDirectory();
    readonly RichTextBox rtb = new RichTextBox();
    readonly Peldador.PolyApplet63.Predictor63.Predictor63 p;

    // no blank after the last value: the tokenizer must still read it
    const string Linear = "* a cycle of three rows *\r\n2\r\n1 10\r\n2 20\r\n3 30\r\n1 10\r\n2 20\r\n3 30\r\n1 10\r\n2 20";
    // the relative change alternates +100% and +50%
    const string Exp = "* growth *\r\n2\r\n1 10\r\n2 20\r\n3 30\r\n6 60\r\n9 90\r\n18 180\r\n27 270\r\n54 540\r\n81 810\r\n162 1620\r\n";

    public PredictorTests()
    {
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir); // the intermediate files go into the working folder
        p = new Peldador.PolyApplet63.Predictor63.Predictor63(rtb);
        p.PredictorTrainName = F("data.txt", Linear);
        p.OutputName = Path.Combine(dir, "out.txt");
    }

    public void Dispose()
    {
        // The working directory is restored before the delete, since Windows cannot delete a
        // folder that is still the current directory.
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(dir, true);
    }

    string F(string name, string text)
    {
        File.WriteAllText(Path.Combine(dir, name), text);
        return Path.Combine(dir, name);
    }

    string Out() { return File.ReadAllText(p.OutputName); }

    // the values on the line after a heading of the output file
    string After(string heading)
    {
        // This split relies on the output ending each line with \r\n.
        string[] lines = Out().Split(new[] { "\r\n" }, System.StringSplitOptions.None);
        return lines[System.Array.IndexOf(lines, heading) + 1].Trim();
    }

    [Fact]
    public void LinearPredictionOneShotAndSplitAgree()
    {
        Assert.True(p.predictorBinaryLinearPlusReal());
        // 2, 3, 1, 2 was followed by 3, the top bin of [1, 3]: bins of 0.22, the middle of the top one
        Assert.StartsWith("3.09  30.9  ", After("Highest Probability"));
        string avg = After("Weighted Average");
        Assert.Contains("Possibility", Out());

        // A fresh predictor on the same files checks that separate training and prediction print
        // what the one-shot run printed.
        var q = new Peldador.PolyApplet63.Predictor63.Predictor63(rtb);
        q.PredictorTrainName = p.PredictorTrainName;
        q.OutputName = p.OutputName;
        Assert.True(q.predictorBinaryLinearPlusReal_Train());
        double[] a = q.predictorBinaryLinearPlusReal_PredictMaxAvg(false, 1);
        // The doubles' default string form must match the printed line, two blanks between the
        // values.
        Assert.Equal(avg, a[0] + "  " + a[1]);
        double[] m = q.predictorBinaryLinearPlusReal_PredictMaxAvg(false, 0);
        // Mode 0 gives the highest-probability value; mode 1, asserted above, gives the weighted
        // average.
        Assert.Equal(3.09, m[0], 6);

        Assert.True(p.predictorBinaryLinearMinusInt());
        // The Int variants print the second value as a whole number, so 30.9 appears as 31.
        Assert.StartsWith("3  31  ", After("Highest Probability"));
        Assert.True(p.predictorBinaryLinearZeroInt());
        Assert.StartsWith("3  31  ", After("Highest Probability"));
    }

    [Fact]
    public void ExpPredictionAppliesTheLearnedChange()
    {
        p.PredictorTrainName = F("exp.txt", Exp);
        Assert.True(p.predictorBinaryExpPlus());
        // after +100% comes +50% (the middle of its bin, 52.75%), and the weight is printed as it is
        string max = After("Highest Probability");
        // 162 grown by 52.75% is 162 * 1.5275 = 247.455, and 1620 * 1.5275 = 2474.55.
        Assert.StartsWith("247.455  2474.55  ", max);
        // The last field of the line must appear again, after seven blanks and at the end of a
        // line.
        Assert.Contains("       " + max.Substring(max.LastIndexOf(' ') + 1) + "\r\n", Out());

        Assert.True(p.predictorBinaryExpMinus_Train());
        double[] m = p.predictorBinaryExpMinus_PredictMaxAvg(false, 0);
        // Training and prediction of the minus variant, run apart, give the same top value as the
        // plus run.
        Assert.Equal(247.455, m[0], 6);
    }

    [Fact]
    public void DecisionMakerPredictsTheMissingColumns()
    {
        p.y.DecisionMakerTrainName = F("dm.txt", "* three columns *\r\n3\r\n1 10 100\r\n2 20 200\r\n3 30 300\r\n4 40 400\r\n");
        p.y.DecisionMakerRecoName = F("dmr.txt", "* the first column *\r\n1\r\n1\r\n4\r\n");
        Assert.True(p.y.decisionMakerEncodeBinaryLinearPlus());
        Assert.True(p.x.distribution());
        Assert.True(p.y.decisionMakerDecodeBinaryLinearPlusReal());
        // one block a recognition row; 40 and 400 lie in the top bins of [10, 40] and [100, 400]
        Assert.Equal(2, Out().Split(new[] { "Highest Probability" }, System.StringSplitOptions.None).Length - 1);
        Assert.Contains("Highest Probability\r\n41.35  413.5  ", Out());

        // keyword columns: the names of the columns predicted as 1 are the score
        p.y.DecisionMakerTrainName = F("dk.txt", "* one input, two keywords *\r\n3\r\n1 1 0\r\n2 0 1\r\n3 1 0\r\n4 0 1\r\n");
        p.y.DecisionMakerRecoName = F("dkr.txt", "* *\r\n1\r\n1\r\n");
        Assert.True(p.y.decisionMakerEncodeBinaryLinearPlus());
        Assert.True(p.x.distribution());
        var keys = new Dictionary<string, int> { { "red", 1 }, { "blue", 2 } };
        // The image file is empty; only its name goes into the results.
        Assert.True(p.y.decisionMakerDecodeBinaryLinearPlusInt_Keywords(new[] { F("a_7.png", "") }, keys));
        Assert.Equal(1, p.y.results.getNumberOfMatches());
        Assert.Equal("a_7.png", p.y.results.getImageName(0));
        // The score is padded, so it is trimmed before the compare.
        Assert.Equal("red", p.y.results.getScore(0).Trim());
    }

    [Fact]
    public void EmptyValueKeepsTheDecisionMakerFilesAligned()
    {
        // -9999 marks an empty value.
        p.y.DecisionMakerTrainName = F("dm.txt", "* an empty input *\r\n2\r\n-9999 10\r\n2 20\r\n3 30\r\n");
        p.y.DecisionMakerRecoName = F("dmr.txt", "* *\r\n1\r\n3\r\n");
        Assert.True(p.y.decisionMakerEncodeBinaryLinearPlus());
        // the user distribution holds the output column only, one group a row
        string[] usd = File.ReadAllText(p.y.AbmUserDistributionName).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        // The codes grow over the range [10, 30]: 10 sets one bit, 20 five, 30 all ten.
        Assert.Equal(new[] { "*", "*", "10 3", "0000000001 ", "0000011111 ", "1111111111 " }, usd);
        // the retraining file holds the first row only
        Assert.EndsWith("\r\n20\r\n0000000000 0000000001 \r\n", File.ReadAllText(p.y.AbmRetrainName));
    }

    [Fact]
    public void EmptyValuesAfterTheFirstRowStayOutOfTheRangesAndTheCodes()
    {
        // Replace changes both places where 3 30 is followed by 1 10, so the first row holds the
        // only remaining 1. A minimum of 1.0 shows -9999 was not counted.
        p.PredictorTrainName = F("gap.txt", Linear.Replace("3 30\r\n1 10", "3 30\r\n-9999 10"));
        Assert.True(p.predictorBinaryLinearPlusReal_Train());
        Assert.Equal(1.0, p.y.getMin()[0]);

        // exp: the change after an empty value is taken from 1; the neural list codes the empty value as empty
        p.PredictorTrainName = F("gapexp.txt", Exp.Replace("\r\n6 60", "\r\n-9999 60"));
        Assert.True(p.predictorBinaryExpPlus_Train());
        Assert.Equal(new[] { 0.5, 8 }, new[] { p.y.getMin()[0], p.y.getMax()[0] });
        // The second argument's minimum and maximum come from the training just run.
        Assert.Contains(p.y.predictorEncodeBinaryExpList_Neural(p.y.getMax(), p.y.getMin(), 1), s => s.StartsWith("0000000000 "));
    }

    [Fact]
    public void PolyCodesDecodeToTheBinOfTheValue()
    {
        Assert.True(p.y.predictorEncodePolyLinear());
        Assert.Contains("\r\n0044990044\r\n", File.ReadAllText(p.y.AbmTrainName));
        Assert.True(p.x.polyDistribution());
        Assert.True(p.y.predictorDecodePolyLinearReal());
        // digit 9 is the top bin of [1, 3]: its middle is 3.09
        Assert.StartsWith("3.09  30.9  ", After("Highest Probability"));

        p.y.DecisionMakerTrainName = F("dm.txt", "* six columns: the net needs six neurons *\r\n6\r\n1 10 1 1 1 1\r\n2 20 2 2 2 2\r\n3 30 3 3 3 3\r\n4 40 4 4 4 4\r\n");
        p.y.DecisionMakerRecoName = F("dmr.txt", "* *\r\n1\r\n4\r\n");
        Assert.True(p.y.decisionMakerEncodePolyLinear());
        Assert.True(p.x.polyDistribution());
        Assert.True(p.y.decisionMakerDecodePolyLinearReal());
        Assert.Contains("Highest Probability\r\n41.35  ", Out());
    }

    [Fact]
    public void NeuralListEncodingLetsTheDecoderRun()
    {
        Assert.True(p.predictorBinaryLinearPlusReal_Train());
        List<string> l = p.y.predictorEncodeBinaryLinearList_Neural(p.y.getMax(), p.y.getMin(), 1);
        Assert.NotEmpty(l);
        Assert.True(p.x.distribution());
        Assert.True(p.y.predictorDecodeBinaryLinearPlusReal());
        Assert.DoesNotContain("Please encode first", rtb.Text);
    }

    [Fact]
    public void FileNamesSetLaterAreTheOnesTheNetUses()
    {
        // Names set after construction must still be the ones written.
        p.y.AbmOutputName = Path.Combine(dir, "net.txt");
        p.y.AbmUserDistributionName = Path.Combine(dir, "mine.usd");
        Assert.True(p.predictorBinaryLinearPlusReal());
        Assert.Contains("User Defined Output Neural patterns", File.ReadAllText(Path.Combine(dir, "net.txt")));
        Assert.True(File.Exists(Path.Combine(dir, "mine.usd")));
        // No file under the name example1.usd is written once another name is given.
        Assert.False(File.Exists(Path.Combine(dir, "example1.usd")));
        Assert.StartsWith("3.09  30.9  ", After("Highest Probability"));
    }

    [Fact]
    public void RefusesIncompleteOrShortData()
    {
        // The last row holds one value where two columns are declared.
        p.PredictorTrainName = F("bad.txt", "* the last row lacks a value *\r\n2\r\n1 10\r\n2 20\r\n3 30\r\n4 40\r\n5 50\r\n6\r\n");
        Assert.False(p.predictorBinaryLinearPlusReal());
        Assert.Contains("last row is not complete", rtb.Text);
        // A refused run leaves no output file.
        Assert.False(File.Exists(p.OutputName));

        // linear and poly need Trend (5) rows, exp Trend + 1
        p.PredictorTrainName = F("short.txt", "* fewer rows than Trend *\r\n2\r\n1 10\r\n2 20\r\n3 30\r\n");
        // The text box is cleared so the next Contains sees only the new messages.
        rtb.Clear();
        Assert.False(p.predictorBinaryLinearPlusReal());
        Assert.False(p.y.predictorEncodePolyLinear());
        Assert.Contains("fewer rows than Trend = 5", rtb.Text);
        // Five rows are exactly Trend: enough for linear, one short for exp.
        p.PredictorTrainName = F("short.txt", "* Trend rows *\r\n2\r\n1 10\r\n2 20\r\n3 30\r\n4 40\r\n5 50\r\n");
        Assert.False(p.predictorBinaryExpPlus());
        Assert.Contains("fewer rows than Trend + 1 = 6", rtb.Text);
        Assert.False(File.Exists(p.OutputName));
    }
}
