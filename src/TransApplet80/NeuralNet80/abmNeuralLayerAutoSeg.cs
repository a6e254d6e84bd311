/*
 * Finds a bounding box from column and row sums by trimming from each side the slices whose
 * running share of the total stays under a percentage scale. autoSegment stores the four bounds
 * for the getters; setScale changes the percentage from its default of 7 and must come first.
 */
namespace Peldador.TransApplet80.NeuralNet80
{
	internal class abmNeuralLayerAutoSeg
	{
		private int autoSeg_scale = 7;
		private int autoSeg_x1;   
		private int autoSeg_x2;  
		private int autoSeg_y1;  
		private int autoSeg_y2;

		private bool canPrint;

		public abmNeuralLayerAutoSeg()
		{
		}

		internal void setScale( int i )
		{
			autoSeg_scale = i;
		}

		internal int getX1()
		{
			return autoSeg_x1;
		}

		internal int getX2()
		{
			return autoSeg_x2;
		}

		internal int getY1()
		{
			return autoSeg_y1;
		}

		internal int getY2()
		{
			return autoSeg_y2;
		}

		internal void autoSegment( int[] sx, int[] sy, 
			int new_w, int new_h, int sum  )
		{
			// With no mass at all, the bounds fall back to 0 and 100.
			if ( sum == 0 )
			{
				autoSeg_x1 = 0;
				autoSeg_x2 = 100;
				autoSeg_y1 = 0;
				autoSeg_y2 = 100;
				return;
			}

			int n1, n2;
			n1 = autoSeg_scale;
			n2 = autoSeg_scale;


			int x1 = autoSeg_1_n1 ( sx, new_w, sum, n1  );
			int x2 = autoSeg_2_n2(  sx, new_w, sum, n2  );
			int y1 = autoSeg_1_n1( sy, new_h, sum, n1  );
			int y2 = autoSeg_2_n2(  sy, new_h, sum, n2  );
			autoSeg_x1 = x1;
			autoSeg_x2 = x2;
			autoSeg_y1 = y1;
			autoSeg_y2 = y2;
			return;
		}

		/// <summary>
		/// Adds values from index 0 until the running share of sum reaches n1 percent, then returns
		/// one index before the crossing. Example: values 0,0,5,... with sum 100 and n1 5 cross at
		/// index 2, so the loop leaves i at 3 and 3-2 gives 1. If the share is never reached, N-1
		/// is returned; a result below 0 becomes 0.
		/// </summary>
		private int autoSeg_1_n1( int[] sy, int N, int sum, int n1  )
		{
			int i, k;
			int gsum = 0;
			int gsum_pct = 0;
			bool Cn1 = true;

			for ( i = 0; i < N && Cn1 != false; i++ )
			{
				k = sy[ i ];
				gsum += k;
				gsum_pct = ( gsum * 100 ) / sum;
				if ( gsum_pct >= n1 )
				{
					Cn1 = false;
				}
			}
			if ( gsum_pct >= n1 )
			{
				i -= 2;
			}
			else
			{
				i--;
			}

			if ( i < 0 )
			{
				i = 0;
			}
			return i;
		}

		/// <summary>
		/// Mirror of the left scan: it walks down from N-1 and returns one index past the crossing,
		/// clamped to N-1. If the share is never reached, it returns 0.
		/// </summary>
		private int autoSeg_2_n2( int[] sy, int N, int sum, int n2  )
		{

			int i, k;
			int gsum = 0;
			int gsum_pct = 0;
			bool Cn2 = true;

			for ( i = N - 1; i >= 0 && Cn2 != false; i-- )
			{
				k = sy[ i ];
				gsum += k;
				gsum_pct = ( gsum * 100 ) / sum;
				if ( gsum_pct >= n2 )
				{
					Cn2 = false;
				}
			}
			if ( gsum_pct >= n2 )
			{
				i += 2;
			}
			else
			{
				i++;
			}
			if ( i > N - 1 )
			{
				i = N - 1;
			}
			return i;
		}
	}
}
