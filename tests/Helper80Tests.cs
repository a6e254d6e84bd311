/*
 * Drives Helper80 through its message box, its file and path helpers and its segment clamping,
 * each test building its own RichTextBox. Messages are checked against the box's Text, file
 * helpers against a throwaway temp folder, and clamping against the values the getters return
 * after setSegementData.
 */
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Xunit;

public class Helper80Tests
{
    [Fact]
    public void MessagesGoIntoTheRichTextBox()
    {
        var rtb = new RichTextBox();
        var h80 = new Helper80(rtb);
        // setText replaces the box's text, appendText adds its text as is and appendLine adds its
        // text plus a newline, so these three calls build one two-line text.
        h80.setText("first\n");
        h80.appendText("second ");
        h80.appendLine("line");
        Assert.Equal("first\nsecond line\n", rtb.Text);
        Assert.Equal(rtb.Text, h80.getText());
        // setLine replaces everything in the box with the line plus a newline.
        h80.setLine("again");
        Assert.Equal("again\n", h80.getText());
    }

    [Fact]
    public void SavesAndReadsAFile_AndSplitsItsPath()
    {
        var h80 = new Helper80(new RichTextBox());
        string dir = Path.Combine(Path.GetTempPath(), "h80_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "frame00000101.jpg");
        Assert.True(h80.saveFile(file, "a\tb\n"));
        Assert.Equal("a\tb\n", h80.getFile(file));
        Assert.Equal("frame00000101.jpg", h80.getFileName(file));
        // getDirectory keeps the trailing separator, so joining it with the file name gives the
        // full path back.
        Assert.Equal(file, h80.getDirectory(file) + h80.getFileName(file));
        Assert.Equal("frame00000101", h80.getIDFromFileName("frame00000101.jpg"));
        Assert.Equal("noextension", h80.getIDFromFileName("noextension"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void AMissingFileIsReportedInTheRichTextBox()
    {
        var rtb = new RichTextBox();
        var h80 = new Helper80(rtb);
        string missing = Path.Combine(Path.GetTempPath(), "no_such_dir_h80", "x.txt");
        // A path whose folder does not exist gives null and writes the file name into the box. The
        // same path cannot be saved to, and it yields empty directory and name parts.
        Assert.Null(h80.getFile(missing));
        Assert.Contains("x.txt", rtb.Text);
        Assert.False(h80.saveFile(missing, "x"));
        Assert.Equal("", h80.getDirectory(missing));
        Assert.Equal("", h80.getFileName(missing));
    }

    [Fact]
    public void ClampsASegmentIntoTheImage()
    {
        var h80 = new Helper80(new RichTextBox());
        // x below 0, w wider than the image, h empty
        Assert.True(h80.setSegementData(-5, 10, 500, 0, 100, 80));
        // In a 100 by 80 image the expected numbers fit x clamped to 0, w cut to 99 − 0 = 99 and
        // the empty h made 79 − 10 = 69.
        Assert.Equal(new[] { 0, 10, 99, 69 }, new[] { h80.getX(), h80.getY(), h80.getW(), h80.getH() });
        // a segment that runs past the right and bottom edges is cut there
        h80.setSegementData(150, 70, 20, 30, 100, 80);
        // x = 150 is pulled back to 98, which leaves w = 99 − 98 = 1, and h = 30 from y = 70 is
        // cut to 79 − 70 = 9.
        Assert.Equal(new[] { 98, 70, 1, 9 }, new[] { h80.getX(), h80.getY(), h80.getW(), h80.getH() });
        // all zero means the whole image and is left as it is
        h80.setSegementData(0, 0, 0, 0, 100, 80);
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { h80.getX(), h80.getY(), h80.getW(), h80.getH() });
    }
}
