using System.Windows.Forms;
using Peldador.TransApplet80.OutputTracking80;
using Xunit;

public class OutputTracking80Tests
{
    [Fact]
    public void KeepsRowsAndWalksThem()
    {
        var t = new OutputTracking80(new RichTextBox());
        Assert.False(t.getStatus());
        t.add("1", "2", "3", "4", "5", "6", "7", "8");
        t.addName("a.jpg"); t.addPath("/p/"); t.addWeight("90"); t.addWNormalized("0.5");
        t.add("11", "12", "13", "14", "15", "16", "17", "18");
        t.addName("b.jpg"); t.addPath("/q/"); t.addWeight("80"); t.addWNormalized("0.7");
        Assert.Equal(2, t.getN());
        Assert.True(t.getStatus());

        Assert.Equal("1", t.getFirstLeft());
        Assert.Equal("11", t.getNextLeft());
        Assert.Equal("1", t.getNextLeft());
        Assert.Equal("11", t.getPreviousLeft());
        Assert.Equal("8", t.getFirstLength());
        Assert.Equal("18", t.getNextlength());
        Assert.Equal("a.jpg", t.getFirstName());
        Assert.Equal("b.jpg", t.getPreviousName());
        Assert.Equal("0.5", t.getFirstWNormalized());
        Assert.Equal("90", t.getFirstWeight());
        Assert.Equal("5", t.getFirstCenter_x());

        Assert.True(t.clear());
        Assert.Equal(0, t.getN());
        Assert.Equal("", t.getFirstLeft());
        Assert.Equal("", t.getFirstWNormalized());
        Assert.Equal("", t.getFirstHNormalized());
    }
}
