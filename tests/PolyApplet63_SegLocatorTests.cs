using System.Windows.Forms;
using Peldador.PolyApplet63;
using Xunit;

// The jobs of PolyApplet63Tests through the segment locator, and where it finds a segment
public class PolyApplet63_SegLocatorTests : PolyApplet63Tests
{
    /// <summary>
    /// The base class's tests all run on the object this returns, so they exercise the segment
    /// locator with the same text box.
    /// </summary>
    protected override object Make(RichTextBox rtb) { return new PolyApplet63_SegLocator(rtb); }

    // its output file ends a line with \n only
    protected override string Output() { return base.Output().Replace("\n", "\r\n"); }

    [Fact]
    public void LocatesTheTrainedSegmentWhereItStands()
    {
        // The cast holds only while Make above returns a PolyApplet63_SegLocator.
        var s = (PolyApplet63_SegLocator)p;
        s.setN(16);
        s.setImageType(1); // the best stored copy gives the place
        s.setSensitivity(0);
        // Neurons 0 to 15 form one 4 x 4 block, the 16 neurons set just above.
        Assert.True(s.setSymDimension(0, 15, 4, 4));
        Assert.True(s.setSymmetry(3));
        // an L of three neurons in the top left corner of a 4 x 4 block
        Assert.True(s.train("1000110000000000".ToCharArray()));

        // the same L one right and two down
        Assert.True(s.match("0000000001000110".ToCharArray()) > 0);
        // Read as rows 0000, 0000, 0100, 0110, the L starts at column 1, row 2 and is 2 wide and 2
        // high, unturned.
        Assert.Equal(new[] { 1, 2, 2, 2, 0 }, new[] { s.abm.getXSegStart(), s.abm.getYSegStart(), s.abm.getXSegLength(), s.abm.getYSegLength(), s.abm.getSegAngle() });
        Assert.True(s.match("1000110000000000".ToCharArray()) > 0);
        Assert.Equal(new[] { 0, 0 }, new[] { s.abm.getXSegStart(), s.abm.getYSegStart() });
        // Rows 1001, 0000, 0000, 1001 hold four separate corners and no L, so nothing matches.
        Assert.Equal(0, s.match("1001000000001001".ToCharArray()));

        // retraining appends a square with its copies after the L's
        Assert.True(s.retrain("0000000000110011".ToCharArray()));
        // Rows 0110, 0110 put the square at column 1, row 0, so it is found apart from the L's
        // stored before it.
        Assert.True(s.match("0110011000000000".ToCharArray()) > 0);
        Assert.Equal(new[] { 1, 0, 2, 2 }, new[] { s.abm.getXSegStart(), s.abm.getYSegStart(), s.abm.getXSegLength(), s.abm.getYSegLength() });
        Assert.True(s.match("0000000001000110".ToCharArray()) > 0);
        Assert.Equal(new[] { 1, 2 }, new[] { s.abm.getXSegStart(), s.abm.getYSegStart() });
    }

    [Fact]
    public void ReportsTheTurnOfARotatedCopy()
    {
        var s = (PolyApplet63_SegLocator)p;
        s.setN(16);
        s.setImageType(1);
        s.setSensitivity(0);
        Assert.True(s.setSymDimension(0, 15, 4, 4));
        Assert.True(s.setSymmetry(5));
        Assert.True(s.train("1000110000000000".ToCharArray()));
        // a quarter turn clockwise of the L, kept in the top left corner
        Assert.True(s.match("1100100000000000".ToCharArray()) > 0);
        // The turn comes back in degrees.
        Assert.Equal(90, s.abm.getSegAngle());
    }
}
