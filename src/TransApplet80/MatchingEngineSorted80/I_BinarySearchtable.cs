/*
 * Declares a table filled from an ImageLibrary by setLibrary, giving three long arrays, their
 * bounds and count, and start or end lookups for a sum, optionally by percent.
 */
using Peldador.TransApplet80.ImageLibrary80;


namespace Peldador.TransApplet80.MatchingEngineSorted80
{
    interface I_BinarySearchtable
    {
        bool setLibrary(ImageLibrary lib);
        long getmax();
        long getMin();
        long getN();
        long[] getSum();
        long[] getStart();
        long[] getLength();
        long getTheStart(long theSum);
        long getTheEnd(long theSum);
        long getTheStartXPercent(long theSum, int percent);
        long getTheEndXPercent(long theSum, int percent);
    }
}
