/*
 * Holds two parallel long arrays, keys in Element and companion values in ElementPath, for a
 * subclass to sort together; swap exchanges one position in both arrays so each pair stays
 * aligned.
 */
namespace Peldador.TransApplet80.SortinEngine80
{
	internal class AbstractSort2
	{
		internal long[] Element;
		internal long[] ElementPath; 
		internal long ArraySize;

		internal  AbstractSort2(long  arraysize, long[]Element1, long[]ElementPath1)
		{
			ArraySize=arraysize;
			Element=Element1; 
			ElementPath=ElementPath1;
		}
		private void swap(long  marker1, long  marker2)
		{
			long u1=Element[marker1];
			Element[marker1]=Element[marker2];
			Element[marker2]=u1;

			long u2=ElementPath[marker1];
			ElementPath[marker1]=ElementPath[marker2];
			ElementPath[marker2]=u2;
		}
	}
}
