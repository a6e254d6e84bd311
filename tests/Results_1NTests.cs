/*
 * Tests the result table: each row is built by appending one value to every column in turn. sort
 * returns a new table ordered by numeric score, with all columns moved together. Columns shorter
 * than the score column read back as empty strings.
 */
using Peldador.TransApplet80.Results_1N80;
using Xunit;

public class Results_1NTests
{
    /// <summary>
    /// Fills every column for one row, so the sort test can tell whether any column fell out of
    /// step; only the score and key1 come from the caller.
    /// </summary>
    static void Row(Results_1N r, string id, string score, string key1)
    {
        r.addImageID(id); r.addImageName(id + ".jpg"); r.addImagePath("/lib/");
        r.addScore(score); r.addX("1"); r.addY("2"); r.addW("3"); r.addH("4");
        r.addR("r" + id); r.addKey0("k0" + id); r.addKey1(key1); r.addKey9("k9" + id);
    }

    [Fact]
    public void SortOrdersRowsByNumericScoreAndKeepsEachRowTogether()
    {
        var r = new Results_1N();
        Row(r, "a", "5", "10"); Row(r, "b", "20", "11"); Row(r, "c", "-3", "12"); Row(r, "d", "100", "13");
        Results_1N s = r.sort();
        Assert.NotSame(r, s);
        Assert.Equal(4, s.getNumberOfMatches());
        // Descending numeric order; compared as text, "5" would rank above "20" and "100".
        Assert.Equal(new[] { "100", "20", "5", "-3" }, new[] { s.getScore(0), s.getScore(1), s.getScore(2), s.getScore(3) });
        Assert.Equal(new[] { "d", "b", "a", "c" }, new[] { s.getImageID(0), s.getImageID(1), s.getImageID(2), s.getImageID(3) });
        Assert.Equal("b.jpg", s.getImageName(1));
        Assert.Equal("rd", s.getR(0));
        Assert.Equal("k0c", s.getKey0(3));
        Assert.Equal("11", s.getKey1(1));
        Assert.Equal("k9a", s.getKey9(2));
        // the input stays as it was
        Assert.Equal("a", r.getImageID(0));
        Assert.Equal("d", r.sortWithKeys().getImageID(0));
    }

    [Fact]
    public void ShortColumnsReadAsEmptyAndClearEmptiesAll()
    {
        var r = new Results_1N();
        Assert.False(r.getStatus());
        Assert.Equal(0, r.getN());
        Assert.Equal("", r.sort().toString());
        r.addScore("7"); r.addScore("9");
        r.addX("12");
        Assert.True(r.getStatus());
        Assert.Equal(2, r.getNumberOfMatches());
        Assert.Equal("", r.getX(1));
        Assert.Equal("", r.getKey5(0));
        // Score 9 beats 7, so the second row moves to the top and takes its missing X with it,
        // leaving "12" at index 1.
        Assert.Equal("12", r.sort().getX(1));
        Assert.Equal(2, r.toString().Split('\n').Length - 1);
        r.clear();
        Assert.Equal(0, r.getNumberOfMatches());
        Assert.Equal("", r.getScore(0));
    }
}
