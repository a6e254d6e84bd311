/*
 * Checks ImageList80's circular cursor over a list of names, and the message it returns in place
 * of a name when no list has been set.
 */
using Peldador.TransApplet80.ImageList80;
using Xunit;

public class ImageList80Tests
{
    [Fact]
    public void WalksTheListBothWaysAndWrapsAround()
    {
        var list = new ImageList80();
        list.setList(new[] { "a.jpg", "b.jpg", "c.jpg" });
        Assert.Equal(3, list.getN());
        Assert.Equal("a.jpg", list.getFirst());
        Assert.Equal("b.jpg", list.getNext());
        Assert.Equal("c.jpg", list.getNext());
        // Moving past the last name wraps to the first, and stepping back from the first wraps to
        // the last.
        Assert.Equal("a.jpg", list.getNext());
        Assert.Equal("c.jpg", list.getPrevious());
        Assert.Equal("b.jpg", list.getPrevious());

        // The clone starts with the cursor at b but moves on its own: its getNext leaves the
        // original where it was, so the original's getNext also returns c.
        ImageList80 copy = list.Clone();
        Assert.Equal("c.jpg", copy.getNext());
        Assert.Equal("c.jpg", list.getNext());
    }

    [Fact]
    public void WithoutAListItAsksForTheSearchDirectory()
    {
        var list = new ImageList80();
        list.setList(null);
        Assert.False(list.getStatus());
        Assert.False(list.Clone().getStatus());
        Assert.Equal("Please Specify The search Directory!", list.getFirst());
        Assert.Equal("Please Specify The search Directory!", list.getNext());
        Assert.Equal("Please Specify The search Directory!", list.getPrevious());
    }
}
