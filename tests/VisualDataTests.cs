/*
 * Tests how frame hits are grouped into clusters and how two such groupings locate a clip.
 * VisualDataOutput takes the rows of a Results_1N, splits the frame numbers into clusters at gaps,
 * and keeps per-frame weights and reels from the lowest frame to the highest.
 * VisualData_Locating_1st_Last reads frame numbers from the key names and pairs clusters of a
 * first-frame search and a last-frame search whose distance fits the clip.
 */
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.VisualDataOutout;
using Xunit;

public class VisualDataTests
{
    // one row a frame hit: Key1 the frame number, Score the weight, Key0 the reel
    static Results_1N Hits(string reel, params int[] frameAndScore)
    {
        var r = new Results_1N();
        for (int i = 0; i < frameAndScore.Length; i += 2)
        {
            r.addKey1("" + frameAndScore[i]);
            r.addScore("" + frameAndScore[i + 1]);
            r.addKey0(reel);
        }
        return r;
    }

    [Fact]
    public void ClustersFrameHits()
    {
        var rtb = new RichTextBox();
        var v = new VisualDataOutput(new Helper80(rtb));
        // Frames 100 to 103 and 150 to 152 arrive out of order and still form two clusters.
        Assert.True(v.setInput(Hits("R7", 150, 40, 100, 60, 101, 80, 151, 90, 102, 70, 103, 50, 152, 30)));
        Assert.True(v.process());
        Assert.Equal(2, v.getNumberOfClusters());
        Assert.Equal(new[] { 100, 150 }, v.getList_Min());
        Assert.Equal(new[] { 103, 152 }, v.getList_Max());
        Assert.Equal(100, v.getMin());
        Assert.Equal(152, v.getMax());
        // The arrays cover frames 100 to 152, which is 152 - 100 + 1 = 53 entries, indexed by
        // frame minus the lowest frame. Entry 1 is frame 101 with weight 80, entry 10 is frame 110
        // with no hit, and entry 51 is frame 151.
        Assert.Equal(53, v.getArrayWeight().Length);
        Assert.Equal(80, v.getArrayWeight()[1]);
        Assert.Equal(0, v.getArrayWeight()[10]);
        Assert.Equal("R7", v.getArrayReelNumber()[51]);

        Assert.True(v.print());
        // Each cluster is printed with its lowest frame and then its highest.
        Assert.Contains("Cluster 1: \n150\n152", rtb.Text);

        // no hits: no cluster, and none left from the run before
        v.setInput(new Results_1N());
        Assert.False(v.process());
        Assert.Equal(0, v.getNumberOfClusters());
    }

    [Fact]
    public void HitsCloserThanTheThresholdStayOneCluster()
    {
        var v = new VisualDataOutput(new Helper80(new RichTextBox()));
        v.setInput(Hits("R1", 10, 5, 33, 5, 58, 5));
        v.process();
        // 22 empty frames between 10 and 33 keep them together, 24 between 33 and 58 split them
        Assert.Equal(2, v.getNumberOfClusters());
        Assert.Equal(new[] { 10, 58 }, v.getList_Min());
        Assert.Equal(new[] { 33, 58 }, v.getList_Max());
    }

    [Fact]
    public void LocatesTheClipStartFromFirstAndLastFrameSearches()
    {
        var rtb = new RichTextBox();
        var h80 = new Helper80(rtb);
        var first = new VisualDataOutput(h80);
        first.setInput(Hits("R7", 100, 60, 101, 80, 102, 70, 103, 50, 300, 90));
        first.process();
        var last = new VisualDataOutput(h80);
        last.setInput(Hits("R7", 150, 40, 151, 90, 152, 30));
        last.process();

        var L = new VisualData_Locating_1st_Last();
        I_VisualData_Locating_1st_Last keys = L;
        Assert.True(keys.setKeyFirst(Path.Combine("clips", "clip00000101.jpg")));
        Assert.True(keys.setKeyLast(Path.Combine("clips", "clip00000151.jpg")));
        // Frames 101 and 151 give 151 - 101 + 1 = 51, counting both ends.
        Assert.Equal(51, L.getDistance_1st_to_last());

        L.List_1st_Min = first.getList_Min(); L.List_1st_Max = first.getList_Max();
        L.List_last_Min = last.getList_Min(); L.List_last_Max = last.getList_Max();
        L.int_1st_Min = first.getMin(); L.int_last_Min = last.getMin();
        L.arrayWeight_1st = first.getArrayWeight(); L.arrayWeight_last = last.getArrayWeight();
        L.arrayReelNumber_1st = first.getArrayReelNumber();
        // The best single first-frame hit is set by hand to frame 300, the hit that forms a
        // cluster of its own.
        L.int_bestMatch_1st = 300; L.int_bestMatchScore_1st = 90;

        Assert.True(L.process(h80));
        // the cluster at 300 has no last-frame cluster at the clip's distance
        Assert.Equal(new[] { 101 }, L.finalResults);
        // Frame 101 keeps the weight 80 that the first search gave it.
        Assert.Equal(new[] { 80 }, L.finalResultScores);
        Assert.Equal(new[] { 51 }, L.finalDuration);
        Assert.Equal(new[] { "R7" }, L.finalReelNumber);
        Assert.Contains("OK", rtb.Text);
    }

    [Fact]
    public void WithoutAPlausiblePairTheBestFirstFrameMatchIsTaken()
    {
        var h80 = new Helper80(new RichTextBox());
        var L = new VisualData_Locating_1st_Last();
        L.setKeyFirst("clip00000101.jpg");
        L.setKeyLast("clip00000151.jpg");
        L.List_1st_Min = new System.Collections.Generic.List<int> { 100 };
        L.List_1st_Max = new System.Collections.Generic.List<int> { 103 };
        L.List_last_Min = new System.Collections.Generic.List<int> { 400 };
        L.List_last_Max = new System.Collections.Generic.List<int> { 402 };
        L.int_1st_Min = 100;
        // Reels are indexed by frame minus int_1st_Min, so the fallback frame 102 reads entry 2,
        // "R2".
        L.arrayReelNumber_1st = new[] { "R1", "R1", "R2", "R1" };
        L.int_bestMatch_1st = 102; L.int_bestMatchScore_1st = 70;
        // The only last-frame cluster, 400 to 402, lies far beyond 51 frames from the first
        // clusters. process therefore reports false but still fills the results with the best
        // first-frame match.
        Assert.False(L.process(h80));
        Assert.Equal(new[] { 102 }, L.finalResults);
        Assert.Equal(new[] { "R2" }, L.finalReelNumber);
    }

    [Fact]
    public void FrameNumbersComeFromTheLastEightCharactersOfTheName()
    {
        var L = new VisualData_Locating_1st_Last();
        Assert.True(L.setKeyFirst("reel_00000200.png"));
        // Names without a frame number are refused, and the distance stays -1.
        Assert.False(L.setKeyLast("short.jpg"));
        Assert.False(L.setKeyLast("clip_abcdefgh.jpg"));
        Assert.Equal(-1, L.getDistance_1st_to_last());
        Assert.True(L.setKeyLast("reel_00000100.png"));
        // the last frame before the first one
        Assert.Equal(-1, L.getDistance_1st_to_last());
        Assert.False(L.process(new Helper80(new RichTextBox())));
    }
}
