using System.Windows.Forms;
using Peldador.PolyApplet80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Xunit;

public class PolyApplet80Tests
{
    readonly RichTextBox rtb = new RichTextBox();
    readonly PolyApplet80 p;

    public PolyApplet80Tests()
    {
        p = new PolyApplet80(rtb);
        // Grid below assumes this 50 x 50 layout of 2500 cells, 50 to a row.
        p.setRepresentation(5); // 50 x 50 neurons
    }

    // a 50 x 50 grid with the cells of rows (strings of digits) from (x, y) on
    static char[] Grid(int x, int y, params string[] rows)
    {
        char[] c = new string('0', 2500).ToCharArray();
        for (int j = 0; j < rows.Length; j++)
            for (int i = 0; i < rows[j].Length; i++)
                c[(y + j) * 50 + x + i] = rows[j][i];
        return c;
    }

    static string Segment(Results_1N r) { return r.getX(0) + " " + r.getY(0) + " " + r.getW(0) + " " + r.getH(0); }

    [Fact]
    public void MatchesTheTrainedPatternAndWhereItStands()
    {
        // Matching before any training gives null and writes the message instead of throwing.
        Assert.Null(p.match11(Grid(0, 0, "1")));
        Assert.Contains("Please train ABM first", rtb.Text);

        Assert.True(p.train(Grid(10, 20, "950", "077")));
        Results_1N r = p.match11(Grid(10, 20, "950", "077"));
        Assert.True(long.Parse(r.getScore(0)) > 0);
        // The segment is x, y, then width 3 from the row length and height 2 from the row count.
        Assert.Equal("10 20 3 2", Segment(r));
        // Without symmetry, the same pattern elsewhere is not matched.
        Assert.Equal(0, p.match11(Grid(30, 5, "950", "077")).getNumberOfMatches());

        int[] v = new int[2500];
        // Cells 5, 6 and 55 are (5, 0), (6, 0) and (5, 1): a 2 x 2 segment at (5, 0).
        v[5] = v[6] = v[55] = 8;
        Assert.True(p.retrain(v));
        Assert.Equal("5 0 2 2", Segment(p.match11(v)));
        Assert.Equal("10 20 3 2", Segment(p.match11(Grid(10, 20, "950", "077"))));

        // both patterns in one input: score type 0 adds their weights, 1 takes the larger, 2 the mean of the two
        char[] both = Grid(10, 20, "950", "077");
        both[5] = both[6] = both[55] = '8';
        long[] t = new long[3];
        for (int type = 0; type < 3; type++)
        {
            p.setImageType(type);
            t[type] = long.Parse(p.match11(both).getScore(0));
        }
        Assert.InRange(t[0] - (2 * t[2] - t[1]), -1, 1);
    }

    [Fact]
    public void SymmetryFindsShiftedAndTurnedCopies()
    {
        // The whole 2500-cell grid is one 50 x 50 block.
        Assert.True(p.setSymDimension(0, 2499, 50, 50));
        Assert.True(p.setSymmetry(3));
        Assert.True(p.train(Grid(0, 0, "99", "90")));
        Assert.Equal("31 7 2 2", Segment(p.match11(Grid(31, 7, "99", "90"))));

        Assert.True(p.setSymmetry(5));
        Assert.True(p.train(Grid(0, 0, "99", "90")));
        Results_1N r = p.match11(Grid(0, 0, "99", "09")); // a quarter turn clockwise
        // Rows 99, 90 turned a quarter clockwise give 99, 09.
        Assert.Equal("90", r.getR(0));

        // symmetry 0 turns it off; deleted dimensions must be set again
        Assert.True(p.setSymmetry(0));
        Assert.Equal(0, p.getSymmetry());
        p.deleteSymDimension();
        // With its dimensions deleted, a nonzero symmetry is refused.
        Assert.False(p.setSymmetry(1));
    }

    [Fact]
    public void TheSecondLayerScoresThroughTheFilters()
    {
        Assert.True(p.train(Grid(10, 20, "950", "077")));
        char[] q = Grid(10, 20, "950", "077");
        Assert.Equal(0, p.match11_US(q).getNumberOfMatches());
        Assert.Contains("No Signature Filter assigned!", rtb.Text);
        Assert.True(p.setSignatureFilter2(new NNSignatureGenerator80()));
        Assert.Equal(0, p.match11_NF(q).getNumberOfMatches());
        Assert.Contains("Layer 2 has No Neural Filter!", rtb.Text);

        Assert.True(p.setUnsupervisedFilter2(new UnsupervisedFilter(rtb)));
        Results_1N us = p.match11_US(q);
        Assert.True(long.Parse(us.getScore(0)) > 0);
        // Layer index 1 scores through the unsupervised filter, the same as match11_US.
        Assert.Equal(us.getScore(0), p.match11(q, 1).getScore(0));
        Assert.NotEqual(us.getScore(0), p.match11(q).getScore(0)); // the first layer's score

        var bf = new BioFilter(rtb, System.IO.Path.GetTempPath());
        bf.setParameterM(19);
        // Each parameter array has 19 entries, matching M.
        bf.setParameterRadius(new int[19]);
        bf.setParameterRelativeRadius(new int[19]);
        bf.setParameterType(new int[19]);
        bf.setIsTrained(true);
        Assert.True(p.setBioFilter2(bf));
        Assert.True(long.Parse(p.match11(q, 2).getScore(0)) > 0); // the same cells: no radius needed
    }
}
