/*
 * Groups an image library's signatures, which must be sorted by attribute 0, into runs of equal
 * values so that a matcher can scan only part of the list. setLibrary stores the library and calls
 * fillSum, which fills the run arrays and the bounds min, max, NArray and NLibrary. Every lookup
 * reads that state, so fillSum has to succeed first. getTheStart and getTheEnd turn a value into
 * list positions, and the XPercent methods widen that slice by a share of the library size.
 */
using System.Text;
using Peldador.TransApplet80.ImageLibrary80;


namespace Peldador.TransApplet80.MatchingEngineSorted80
{
	public class BinarySearchtable : I_BinarySearchtable
	{
		public BinarySearchtable()
		{
		}
    // all symbols used in binary search
		//
    private long[] sum = new long[10000];
    private long[] start = new long[10000];
    private long[] length = new long[10000];
    /// <summary>
    /// NLibrary is the number of signatures, and NArray is the number of distinct runs.
    /// </summary>
    private long NLibrary;
    private long NArray;
    private long max;
    private long min;
    
    private bool status;

    ImageLibrary lib;

    public bool setLibrary(ImageLibrary lib1)
    {
        this.lib = lib1;
        
        status = fillSum(lib);

        return status;
    }

    /// <summary>
    /// Walks the list once. An equal value extends the current run, and a larger value opens a new
    /// run at position j. Values 3,3,5,7,7,7 give sum {3,5,7}, start {0,2,3} and length {2,1,3}. An
    /// empty library, a decreasing value, an exception (including more than 10000 runs) or a count
    /// that differs from NLibrary returns false.
    /// </summary>
    public bool fillSum(ImageLibrary testLib)
    {
        long i, j, xSum;

        i = 0;
        j = 0;

        try
        {
            NLibrary = testLib.getNumberOfSigutures();

            if (NLibrary == 0L)
                return false;

            testLib.getList().Reset();
            
            xSum = testLib.getList().CurrentItem().getSignatureAttributes(0);

            sum[i] = xSum;
            start[i] = i;
            length[i] = 1;

            testLib.getList().Advance();

            while (!testLib.getList().EndOfList())
            {
                j++;
                xSum = testLib.getList().CurrentItem().getSignatureAttributes(0);

                if (xSum < sum[i])
                    return false;

                if (xSum == sum[i])
                {
                    length[i]++;
                }
                else
                {
                    i++;

                    sum[i] = xSum;

                    if (j != start[i - 1] + length[i - 1])
                        return false;

                    start[i] = j;
                    length[i] = 1;
                }
                testLib.getList().Advance();
            }
        }
        catch
        {
            status = false;
            return false;
        }

        min = sum[0];
        max = sum[i];
        NArray = i + 1;

        // j + 1 is the number of items read.
        if (j + 1 != NLibrary)
            return false;
        else
            return true;
    }

    public string toString()
		{   
            long i;

            if(NArray == 0)
               return "";

            if (sum == null)
                return "";

            if (start == null)
                return "";

            if (length == null)
                return "";

            StringBuilder sb = new StringBuilder();
            for (i = 0; i < NArray; i++)
            {
                sb.Append("" + sum[i] + "\t" + start[i] + "\t" + length[i] + "\n");
            }

            return sb.ToString();
		}

    public long getmax()
    {
        return max;
    }

    public long getMin()
    {
        return min;
    }

    public long getN()
    {
        return NArray;
    }

    public long[] getSum()
    {
        return sum;
    }

    public long[] getStart()
    {
        return start;
    }

    public long[] getLength()
    {
        return length;
    }

    /// <summary>
    /// Scans linearly for the first run at or above theSum and keeps it if it is exact, or else
    /// steps to the run below. Values at or past either end clamp to the first or last run. With
    /// sums {3,5,7}, theSum 4 stops at run 1, which is not exact, so the method returns run 0.
    /// </summary>
    private long getIndexStart(long theSum)
    {
        long i = 0, index = 0;

        if (theSum <= min)
            return 0;

        if (theSum >= max)
            return NArray - 1;

        while (sum[i] < theSum)
            i++;

        if(i == NArray)
            return NArray - 1;

        if (i == NArray - 1)
            return NArray - 1;

        if (sum[i] == theSum)
            index = i;      //exact
        else
            index = i - 1;  //not exact

        if (index < 0)
            return 0;
        if (index >= NArray - 1)
            return NArray - 1;

        return index;
    }

    /// <summary>
    /// Returns the first run at or above theSum, so an inexact value rounds up. With sums {3,5,7},
    /// theSum 6 returns run 2.
    /// </summary>
    private long getIndexEnd(long theSum)
    {
        long i = 0, index = 0;

        if (theSum <= min)
            return 0;

        if (theSum >= max)
            return NArray - 1;

        while (sum[i] < theSum)
            i++;

        if (i == NArray)
            return NArray - 1;

        if (i == NArray - 1)
            return NArray - 1;

        index = i;

        if (index < 0)
            return 0;
        if (index >= NArray - 1)
            return NArray - 1;

        return index;
    }

    public long getTheStart(long theSum)
    {
        long theStart = start[getIndexStart(theSum)];

        return theStart;
    }

    /// <summary>
    /// With start {0,2,3} and length {2,1,3}, theSum 4 picks run 1, so the end is 2+1-1 = 2. The
    /// result is capped at NLibrary - 1.
    /// </summary>
    public long getTheEnd(long theSum)
    {
        long theEnd = start[getIndexEnd(theSum)] + length[getIndexEnd(theSum)] - 1;

        if (theEnd > NLibrary - 1L)
            theEnd = NLibrary - 1L;

        return theEnd;
    }

    #region XPercentage

    /// <summary>
    /// Moves the slice start down by half of percent of NLibrary, rounded up, and stops at 0. For
    /// NLibrary 1000 and percent 10, (100+1)/2 = 50, so 400 becomes 350.
    /// </summary>
    public long getTheStartXPercent(long theSum, int percent)
    {
        long theStart, theEnd, delta, theStart1, theEnd1;

        if (percent >= 100)
            return 0;

        theStart = getTheStart(theSum);
        theEnd = getTheEnd(theSum);

        delta = (NLibrary * percent / 100 + 1) / 2;

        theStart1 = theStart - delta;
        if (theStart1 < 0)
           theStart1 = 0;

        theEnd1 = theEnd + delta;
        if (theEnd1 > NLibrary - 1)
            theEnd1 = NLibrary - 1;

        return theStart1;
    }

    /// <summary>
    /// Adds the same delta to the slice end and caps it at NLibrary - 1.
    /// </summary>
    public long getTheEndXPercent(long theSum, int percent)
    {
        long theStart, theEnd, delta, theStart1, theEnd1;

        if (percent >= 100)
            return NLibrary - 1;

        theStart = getTheStart(theSum);
        theEnd = getTheEnd(theSum);

        delta = (NLibrary * percent / 100 + 1) / 2;

        theStart1 = theStart - delta;
        if (theStart1 < 0)
            theStart1 = 0;

        theEnd1 = theEnd + delta;
        if (theEnd1 > NLibrary - 1)
            theEnd1 = NLibrary - 1;

        return theEnd1;
    }

    #endregion XPercentage
	}
}
