/*
 * Gives each test a temp folder tree of images and other files, and checks how InputModule fills
 * its InputList from a folder, a folder tree, list files with or without segments and keys, and an
 * Access source. Messages go to the RichTextBox. The parallel arrays of InputList are indexed
 * alike, one entry per accepted image. Tests that use relative names switch the process's current
 * folder and restore it in finally, since that setting is shared by the whole process.
 */
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.InputList80;
using Peldador.TransApplet80.InputModule80;
using Xunit;

public class InputModuleTests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "input_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();

    public InputModuleTests()
    {
        // The tree holds two images and a text file at the top, one image each at one and two
        // levels down (one with an upper-case GIF extension), and a folder holding only a text
        // file.
        foreach (string f in new[] { "a.jpg", "b.png", "notes.txt", Path.Combine("sub", "c.jpg"), Path.Combine("sub", "deeper", "d.GIF"), Path.Combine("empty", "e.txt") })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f)));
            File.WriteAllText(Path.Combine(dir, f), "");
        }
    }

    /// <summary>
    /// xUnit builds a new instance, and so a new tree, for every test and disposes of it after, so
    /// each test starts from the same files.
    /// </summary>
    public void Dispose() { Directory.Delete(dir, true); }

    string P(params string[] parts) { return Path.Combine(dir, Path.Combine(parts)); }

    string ListFile(params string[] lines)
    {
        string file = P("list.txt");
        File.WriteAllText(file, string.Join("\n", lines) + "\n");
        return file;
    }

    [Fact]
    public void ListsTheImagesOfAFolder()
    {
        var m = new InputModule(rtb);
        Assert.True(m.setDirList(dir));
        InputList l = m.getList();
        // Only the top folder's images are taken: notes.txt and the sub folders are left out. IDs
        // drop the extension and paths keep a trailing separator. Fields with no source get
        // defaults, such as "0" for W and the key's own name for key3.
        Assert.Equal(new[] { P("a.jpg"), P("b.png") }, l.imageAbsoultePath);
        Assert.Equal(new[] { "a", "b" }, l.imageID);
        Assert.Equal(new[] { "a.jpg", "b.png" }, l.imageName);
        Assert.Equal(dir + Path.DirectorySeparatorChar, l.imagePath[0]);
        Assert.Equal(new[] { "0", "0" }, l.imageW);
        Assert.Equal(new[] { "key3", "key3" }, l.key3);
        // Each accepted image is logged as its index, counted from 0, followed by its path.
        Assert.Contains("1 " + P("b.png") + "\n", rtb.Text);
    }

    [Fact]
    public void ListsTheImagesOfAFolderTree()
    {
        var m = new InputModule(rtb);
        Assert.True(m.setSubDirList(dir));
        // Images of a sub folder follow those of the folder above, and the upper-case GIF is still
        // taken.
        Assert.Equal(new[] { P("a.jpg"), P("b.png"), P("sub", "c.jpg"), P("sub", "deeper", "d.GIF") }, m.getList().imageAbsoultePath);
        Assert.Equal("d", m.getList().imageID[3]);
    }

    [Fact]
    public void AFolderWithoutImagesIsReported()
    {
        var m = new InputModule(rtb);
        // A folder without images fails with two messages. A tree without images and a folder that
        // does not exist fail as well.
        Assert.False(m.setDirList(P("empty")));
        Assert.Contains("has no image files!", rtb.Text);
        Assert.Contains("Data Source fails!", rtb.Text);
        Assert.False(m.setSubDirList(P("empty")));
        Assert.False(m.setDirList(P("none")));
    }

    [Fact]
    public void ListsTheImagesNamedInAListFile()
    {
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            var m = new InputModule(rtb);
            // two blocks, a relative name, a missing file and a file that is not an image
            Assert.True(m.setFileList(ListFile(P("a.jpg"), "b.png", "", "", P("sub", "c.jpg"), P("missing.jpg"), P("notes.txt"))));
            Assert.Equal(new[] { P("a.jpg"), P("b.png"), P("sub", "c.jpg") }, m.getList().imageAbsoultePath);
            Assert.Equal("c.jpg", m.getList().imageName[2]);
            Assert.Contains("2 entries of " + P("list.txt") + " skipped", rtb.Text);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
    }

    [Fact]
    public void AListWithoutAnyImageFails()
    {
        var m = new InputModule(rtb);
        // A list whose every entry is dropped fails, and so does a list file that does not exist.
        Assert.False(m.setFileList(ListFile(P("missing.jpg"))));
        Assert.Contains("no valid data", rtb.Text);
        Assert.False(m.setFileList(P("nolist.txt")));
        Assert.Contains("does not exist!", rtb.Text);
    }

    [Fact]
    public void CarriesTheSegmentsOfASegmentList()
    {
        var m = new InputModule(rtb);
        // Fields are tab separated: path, ID, X, Y, W, H. A trailing tab is accepted, the blank
        // line is not counted, and the missing image is the one entry skipped.
        Assert.True(m.setFileSegmentList(ListFile(P("a.jpg") + "\tA1\t1\t2\t3\t4", P("missing.jpg") + "\tM\t1\t1\t1\t1", "", P("sub", "c.jpg") + "\tC1\t5\t6\t7\t8\t")));
        InputList l = m.getList();
        Assert.Equal(new[] { P("a.jpg"), P("sub", "c.jpg") }, l.imageAbsoultePath);
        Assert.Equal(new[] { "A1", "C1" }, l.imageID);
        Assert.Equal(new[] { "1", "5" }, l.imageX);
        Assert.Equal(new[] { "2", "6" }, l.imageY);
        Assert.Equal(new[] { "3", "7" }, l.imageW);
        Assert.Equal(new[] { "4", "8" }, l.imageH);
        // The path part comes from each image's own folder, and keys with no source hold their own
        // names.
        Assert.Equal(P("sub") + Path.DirectorySeparatorChar, l.imagePath[1]);
        Assert.Equal("key0", l.key0[1]);
        Assert.Contains("1 entries of", rtb.Text);
    }

    [Fact]
    public void CarriesTheKeysOfAKeyList()
    {
        var m = new InputModule(rtb);
        string keys = "\tk0\tk1\tk2\tk3\tk4\tk5\tk6\tk7\tk8\tk9";
        // A line holds path, ID, X, Y, W, H and then key0 to key9. A line with only one key field
        // still loads, with x0 as its key0.
        Assert.True(m.setFileSegmentKeyList(ListFile(P("b.png") + "\tB1\t1\t2\t3\t4" + keys, P("missing.jpg") + "\tM\t1\t1\t1\t1" + keys, P("a.jpg") + "\tA1\t9\t8\t7\t6\tx0")));
        InputList l = m.getList();
        Assert.Equal(new[] { P("b.png"), P("a.jpg") }, l.imageAbsoultePath);
        Assert.Equal(new[] { "B1", "A1" }, l.imageID);
        Assert.Equal(new[] { "b.png", "a.jpg" }, l.imageName);
        Assert.Equal(new[] { "1", "9" }, l.imageX);
        Assert.Equal(new[] { "4", "6" }, l.imageH);
        Assert.Equal(new[] { "k0", "x0" }, l.key0);
        Assert.Equal(new[] { "k9", "9" }, l.key9);
        Assert.Contains("Skipped, no image file: " + P("missing.jpg"), rtb.Text);
        // Dropped images are logged by path, and the log also holds the list file's name followed
        // by " 0:" and a newline.
        Assert.Contains(P("list.txt") + " 0:\n", rtb.Text);

        // a path relative to the working folder comes back absolute
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            // The relative b.png comes back as an absolute path, with its folder as the path part.
            Assert.True(m.setFileSegmentKeyList(ListFile("b.png\tB1\t1\t2\t3\t4" + keys)));
            Assert.Equal(new[] { P("b.png") }, m.getList().imageAbsoultePath);
            Assert.Equal(dir + Path.DirectorySeparatorChar, m.getList().imagePath[0]);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
    }

    [Fact]
    public void AnAccessListThatCannotBeReadFails()
    {
        var m = new InputModule(rtb);
        // A database file that is not there cannot be read, so both Access calls return false and
        // the message names the file.
        Assert.False(m.setAccessList(P("images.mdb"), "SELECT path FROM images"));
        Assert.Contains("Access database, " + P("images.mdb") + ", cannot be read", rtb.Text);
        Assert.False(m.setAccessSegmentList(P("images.mdb"), "SELECT * FROM images"));
    }
}
