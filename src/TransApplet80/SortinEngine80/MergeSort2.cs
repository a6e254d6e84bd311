/*
 * Top-down merge sort of Element into ascending order, with each ElementPath entry moving
 * alongside its key. sort copies both arrays into Temparray and TemparrayPath, and RecursiveSort
 * splits each range into halves, for example 5 into 2 and 3. Merge reads the two halves from the
 * temp arrays and writes into Element, then copies the merged range back into the temps so that
 * the next merge up reads sorted halves. Because the comparison is strict <, a tie takes the right
 * half's item first, so equal keys do not keep their input order.
 */
namespace Peldador.TransApplet80.SortinEngine80
{
	internal class MergeSort2:AbstractSort2
	{
		private long[] Temparray;
		private long[] TemparrayPath; 
		private System.Windows.Forms.RichTextBox display;

		internal   MergeSort2(long  arraysize, long[]Element1, long[]ElementPath1 , System.Windows.Forms.RichTextBox d1):base(arraysize, Element1, ElementPath1)
		{
			ArraySize=arraysize;
			Temparray = new long [ArraySize];
			TemparrayPath = new long[ArraySize];
			display=d1;
		}

		public   void   sort()
		{
			for (long  i=0; i<ArraySize; i++)
			{
				Temparray[i]=Element[i];
				TemparrayPath[i]=ElementPath[i];
			}
			RecursiveSort(0, ArraySize);
		}
  
		private   void   RecursiveSort(long  list1, long  size)
		{
			if (size>1)
			{
				long  list2= list1+size/2;
				long  size1=list2-list1;
				long  size2=size-size1;
				RecursiveSort(list1, size1);
				RecursiveSort(list2, size2);
				Merge(list1, size1, list2, size2);
			}
		}

		private void Merge(long list1, long size1, long list2, long size2)
		{	

			long m1=list1;
			long m2=list2;
			long m=list1;

			while(m1<list1+size1&&m2<list2+size2)
			{

				if(Temparray[m1]<Temparray[m2])
				{
					Element[m]=Temparray[m1];
					ElementPath[m]=TemparrayPath[m1];
					m++;
					m1++;
				}
				else
				{
					Element[m]=Temparray[m2];
					ElementPath[m]=TemparrayPath[m2];
					m++;
					m2++;
				}
			}
			while(m1<list1+size1)
			{
				Element[m]=Temparray[m1];
				ElementPath[m]=TemparrayPath[m1];
				m++;
				m1++;
			}
			while(m2<list2+size2)
			{
				Element[m]=Temparray[m2];
				ElementPath[m]=TemparrayPath[m2];
				m++;
				m2++;
			}
			m1=list1;

			while(m1<list1+size1+size2)
			{
				Temparray[m1]=Element[m1]; 
				TemparrayPath[m1]=ElementPath[m1];
				m1++;
			}
		}

		public long[] getWeight()
		{
			return Element;

		}
		public long[] getPath()
		{
			return  ElementPath;

		}
	}
}
