/*
 * Writes small tab-separated library files into a temp folder and checks ImageLibrary's loading,
 * printing, editing, backup and merging, and SortingEngine's indexing, sorting, sort checks and
 * merging. A library file starts with the record count and the field count, then holds one record
 * a line. The helpers below build such files so that expected rows can be written from the same
 * pieces. Failures are checked both by return value and by the message left in the shared
 * RichTextBox.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.SortinEngine80;
using Xunit;
using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

public class LibraryTests : System.IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "lib_" + Path.GetRandomFileName());
    readonly RichTextBox rtb = new RichTextBox();

    public LibraryTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    // a library file: N, M+7, then one record a row (M attributes, path, name, ID, X, Y, W, H[, ten keywords])
    string Library(string name, int M, params string[] rows)
    {
        string file = Path.Combine(dir, name);
        // The second header line counts the fields of a record: M attributes plus the seven for
        // path, name, ID, X, Y, W and H, so 9 for two attributes.
        File.WriteAllText(file, rows.Length + "\n" + (M + 7) + "\n" + string.Join("\n", rows) + "\n");
        return file;
    }

    static string Row(int a0, int a1, string id)
    {
        // Path /img/, name and ID taken from id, X and Y 0, W 10 and H 20.
        return a0 + "\t" + a1 + "\t/img/\t" + id + ".jpg\t" + id + "\t0\t0\t10\t20";
    }

    static string[] Ids(ImageSignatureList list)
    {
        var ids = new System.Collections.Generic.List<string>();
        // Walks the list with its own cursor, which leaves the list at its end.
        for (list.Reset(); !list.EndOfList(); list.Advance()) ids.Add(list.CurrentItem().getID());
        return ids.ToArray();
    }

    [Fact]
    public void LoadsPrintsEditsAndBacksUpALibrary()
    {
        var lib = new ImageLibrary(rtb);
        // Records are kept in file order, c then a, and print numbers them from 0, so the a row
        // comes out as 1.
        Assert.True(lib.load(Library("a.txt", 2, Row(30, 1, "c"), Row(10, 2, "a"))));
        Assert.Equal(2, lib.getNumberOfSigutures());
        Assert.Equal(2, lib.getList().getM());
        Assert.True(lib.print());
        Assert.Contains("1\t10\t2\t/img/\ta.jpg\ta\t0\t0\t10\t20", rtb.Text);

        var sig = new ImageSignature80();
        sig.setSignature(new[] { 20, 5 });
        sig.setID("b"); sig.setImagePath("/img/"); sig.setImageName("b.jpg");
        // An added signature goes at the end, not in attribute order.
        Assert.True(lib.addSignature(sig));
        Assert.Equal(new[] { "c", "a", "b" }, Ids(lib.getList()));

        var changed = new ImageSignature80();
        changed.setSignature(new[] { 40, 6 });
        changed.setID("a");
        // Replacing by ID removes a and appends the new signature at the end, carrying only the
        // fields the new signature has.
        Assert.True(lib.replaceSignature(changed));
        Assert.Equal(new[] { "c", "b", "a" }, Ids(lib.getList()));
        Assert.True(lib.deleteSignature("c"));
        Assert.False(lib.deleteSignature("zz"));
        Assert.Equal(2, lib.getNumberOfSigutures());

        string bk = Path.Combine(dir, "bk.txt");
        Assert.True(lib.backup(bk));
        // The backup writes the header 2 and 9. Unset X, Y, W and H come out as 0, and the
        // replaced a has empty path and name, since its new signature set neither.
        Assert.Equal(new[] { "2", "9", "20\t5\t/img/\tb.jpg\tb\t0\t0\t0\t0", "40\t6\t\t\ta\t0\t0\t0\t0" }, File.ReadAllLines(bk));
        var again = new ImageLibrary(rtb);
        Assert.True(again.load(bk));
        Assert.Equal(new[] { "b", "a" }, Ids(again.getList()));
        Assert.Equal(40, LastA0(again.getList()));
    }

    static int LastA0(ImageSignatureList list)
    {
        // Reset and then AdvanceN(n − 1) put the cursor on the last record.
        list.Reset(); list.AdvanceN(list.getN() - 1);
        return list.CurrentItem().getSignatureAttributes(0);
    }

    [Fact]
    public void ASignatureThatDoesNotFitTheLibraryIsRefused()
    {
        var lib = new ImageLibrary(rtb);
        var sig = new ImageSignature80();
        sig.setSignature(new[] { 1, 2, 3 });
        // Before any load, nothing can be added.
        Assert.False(lib.addSignature(sig));
        Assert.Contains("Please load library first!", rtb.Text);

        lib.load(Library("a.txt", 2, Row(1, 1, "a")));
        // Once a library with two attributes is loaded, a three-attribute signature is refused. A
        // two-attribute signature that never got setSignature is refused for lacking a valid
        // status.
        Assert.False(lib.addSignature(sig));
        Assert.Contains("Library Attributes: 2 !", rtb.Text);
        Assert.False(lib.addSignature(new ImageSignature80(2)));
        Assert.Contains("Only signature with valid status can be added!", rtb.Text);

        var other = new ImageSignature80();
        other.setSignature(new[] { 5, 5 });
        other.setID("nobody");
        // An ID that is not in the library fails, and the count stays at 1.
        Assert.False(lib.replaceSignature(other));
        Assert.Contains("Replace Fail", rtb.Text);
        Assert.Equal(1, lib.getNumberOfSigutures());
    }

    [Fact]
    public void MergesTwoLibraryFilesIntoAThird()
    {
        var lib = new ImageLibrary(rtb);
        string outFile = Path.Combine(dir, "m.txt");
        // Merging writes the two inputs, one and two records, to the third file with the header 3
        // and 9, five lines in all. A missing input fails.
        Assert.True(lib.mergeLibrary(Library("a.txt", 2, Row(1, 1, "a")), Library("b.txt", 2, Row(2, 2, "b"), Row(3, 3, "c")), outFile));
        Assert.Equal(3, lib.getNumberOfSigutures());
        Assert.Equal(new[] { "3", "9" }, File.ReadAllLines(outFile).Take(2));
        Assert.Equal(5, File.ReadAllLines(outFile).Length);
        Assert.False(lib.mergeLibrary(Path.Combine(dir, "none.txt"), outFile, outFile));

        // a file that fails part-way adds none of its records
        lib.load(Library("a.txt", 2, Row(1, 1, "a")));
        File.WriteAllText(Path.Combine(dir, "broken.txt"), "3\n9\n" + Row(2, 2, "b") + "\n" + Row(3, 3, "c") + "\n");
        // broken.txt's header promises three records but holds two, so loading it fails and none
        // of its records are added: the count stays at 1.
        Assert.False(lib.loadAdditionalLibrary(Path.Combine(dir, "broken.txt")));
        Assert.Equal(1, lib.getNumberOfSigutures());
        Assert.True(lib.loadAdditionalLibrary(Library("b.txt", 2, Row(2, 2, "b"))));
        Assert.Equal(2, lib.getNumberOfSigutures());
        Assert.Contains("Library Loading Fails!", rtb.Text);
    }

    [Fact]
    public void LoadsAndWritesKeywordsWithSignatureType1()
    {
        string keys = "\tk0\tk1\tk2\tk3\tk4\tk5\tk6\tk7\tk8\tk9";
        string file = Library("k.txt", 2, Row(7, 1, "a") + keys);
        var plain = new ImageLibrary(rtb);
        // The file has ten keyword fields beyond the nine its header counts. The default signature
        // type does not load it; type 1 does.
        Assert.False(plain.load(file));
        Assert.Contains("Records do not have enough fields", rtb.Text);

        var lib = new ImageLibrary(rtb);
        lib.setSignatureType(1);
        Assert.Equal(1, lib.getSignatureType());
        Assert.True(lib.load(file));
        lib.getList().Reset();
        Assert.Equal("k9", lib.getList().CurrentItem().getKeyWords(9));
        // toString gives back the record line together with its ten keywords.
        Assert.Equal(Row(7, 1, "a") + keys, lib.getList().CurrentItem().toString());

        // an added signature has no keywords: its record gets ten empty ones, so the backup loads again
        var sig = new ImageSignature80();
        sig.setSignature(new[] { 8, 2 });
        sig.setID("n");
        Assert.True(lib.addSignature(sig));
        string bk = Path.Combine(dir, "kbk.txt");
        Assert.True(lib.backup(bk));
        var again = new ImageLibrary(rtb);
        again.setSignatureType(1);
        Assert.True(again.load(bk));
        Assert.Equal(2, again.getNumberOfSigutures());
    }

    [Fact]
    public void AMissingFileOrAShortRecordFailsWithAMessage()
    {
        var lib = new ImageLibrary(rtb);
        Assert.False(lib.load(Path.Combine(dir, "none.txt")));
        Assert.Contains("does not exists!", rtb.Text);
        // A failed load of a missing file leaves no list.
        Assert.Null(lib.getList());

        Assert.False(lib.load(Library("short.txt", 2, "1\t2\t/img/\ta.jpg\ta")));
        Assert.Contains("Records do not have enough fields", rtb.Text);

        // the header names more records than the file has
        string file = Path.Combine(dir, "few.txt");
        // The header says 3, but only one record follows.
        File.WriteAllText(file, "3\n9\n" + Row(1, 1, "a") + "\n");
        Assert.False(lib.load(file));
        Assert.Contains("File does not have enough records", rtb.Text);

        // An attribute that is not a number makes the load fail.
        Assert.False(lib.load(Library("bad.txt", 2, "x\t2\t/img/\ta.jpg\ta\t0\t0\t0\t0")));
        Assert.Contains("attributes are not numbers", rtb.Text);
    }

    [Fact]
    public void IndexesSortsChecksAndMergesALibrary()
    {
        string input = Library("lib.txt", 2, Row(30, 1, "c"), Row(10, 2, "a"), Row(20, 3, "b"));
        string index = Path.Combine(dir, "index.txt"), sorted = Path.Combine(dir, "sorted.txt"), merged = Path.Combine(dir, "merge.txt");
        var e = new SortingEngine(rtb);
        Assert.True(e.setInputFile(input));
        e.setOutputIndexFile(index);
        e.setOutputLibraryFile(sorted);

        Assert.True(e.indexing());
        // The index file keeps the header and gives each record's attribute 0 with its position in
        // the input, in ascending order: 10 from record 1, 20 from record 2, 30 from record 0.
        Assert.Equal(new[] { "3", "9", "10\t1", "20\t2", "30\t0" }, File.ReadAllLines(index));

        Assert.True(e.sorting());
        // Sorting writes the whole records in that same order.
        Assert.Equal(new[] { "3", "9", Row(10, 2, "a"), Row(20, 3, "b"), Row(30, 1, "c") }, File.ReadAllLines(sorted));

        Assert.True(e.isSorted(sorted));
        Assert.False(e.isSorted(input));
        // After checking the unsorted input, isSortedToString ends with code -3. A missing file
        // leaves -2.
        Assert.EndsWith("Current code is -3", e.isSortedToString());

        string other = Library("other.txt", 2, Row(15, 9, "d"), Row(40, 9, "e"));
        Assert.True(e.merging(sorted, other, merged));
        Assert.Equal(new[] { "5", "9" }, File.ReadAllLines(merged).Take(2));
        // Merging two sorted files interleaves their records by attribute 0 and writes the header
        // 5 and 9.
        Assert.Equal(new[] { "10", "15", "20", "30", "40" }, File.ReadAllLines(merged).Skip(2).Select(l => l.Split('\t')[0]));
        // An unsorted input makes merging fail with a message.
        Assert.False(e.merging(input, other, merged));
        Assert.Contains("is not sorted!", rtb.Text);
    }

    [Fact]
    public void IndexingAShortRecordFails()
    {
        var e = new SortingEngine(rtb);
        // The second record has only three fields, so indexing fails.
        e.setInputFile(Library("lib.txt", 2, Row(30, 1, "c"), "10\t2\t/img/"));
        e.setOutputIndexFile(Path.Combine(dir, "index.txt"));
        Assert.False(e.indexing());
        Assert.Contains("Records do not have enough fields!", rtb.Text);
        Assert.False(e.setInputFile(Path.Combine(dir, "none.txt")));
        Assert.False(e.isSorted(Path.Combine(dir, "none.txt")));
        Assert.EndsWith("Current code is -2", e.isSortedToString());
    }
}
