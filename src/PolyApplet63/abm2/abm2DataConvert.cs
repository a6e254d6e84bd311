/*
 * Scans a training file to find the smallest and largest value of every column. The linear pass
 * uses the raw numbers; the exp pass uses the row-to-row relative change. Entries within 0.001 of
 * the emptyField argument are treated as missing. Both passes first validate the file through
 * dataTest, then rewind with reset and read the header before pulling values with readDouble in
 * row order. getAdjustedDouble and getAdjustedDoublePoly then map a value into a bin index using
 * those bounds.
 */
using Peldador.TransApplet80.Helper80;
using System.Windows.Forms;

namespace Peldador.PolyApplet63.abm2
{
	internal class abm2DataCovert : abm2FileTest
	{
		internal double[] bm_arraymax;

		internal double[] bm_arraymin;

		internal double[] bm_arraytemp;

		/// <summary>
		/// All three arrays are allocated at this fixed length, so at most this many columns fit.
		/// </summary>
		private const int BM_ARRAYSIZE = 1000000;

		private bool canPrint = false;

		public abm2DataCovert(RichTextBox display1, long m)
			: base(display1, m)
		{
			bm_arraymax = new double[BM_ARRAYSIZE];
			bm_arraymin = new double[BM_ARRAYSIZE];
			bm_arraytemp = new double[BM_ARRAYSIZE];
		}

		/// <summary>
		/// Reads the text, runs init once if it has not run yet, then checks the train file. A
		/// failure at any step is reported to the display and returns false.
		/// </summary>
		public bool dataTest()
		{
			bool flag = getText();
			if (!flag)
			{
				appendText("abm2DataCovert: get text fails!\n");
				return false;
			}
			if (!initialized)
			{
				flag = init();
				if (!flag)
				{
					appendText("abm2DataCovert: init fails!\n");
					return false;
				}
			}
			flag = testTrain();
			if (!flag)
			{
				appendText("abm2DataCovert: train file fails!\n");
				return false;
			}
			return true;
		}

		public bool dataPreProcessingLinear(double emptyField)
		{
			bool flag = dataTest();
			if (!flag)
			{
				appendText("abm2DataCovert: Testing fails!\n");
				return false;
			}
			reset();
			flag = testTrainHeader();
			if (!flag)
			{
				appendText("abm2DataCovert: header fails!\n");
				return false;
			}
			double x;
			// The first row seeds both bounds. A missing entry seeds 0.0, so that column's range
			// always includes zero.
			for (int i = 0; i < N; i++)
			{
				x = readDouble();
				if (notEqual(x, emptyField))
				{
					bm_arraymax[i] = x;
					bm_arraymin[i] = x;
				}
				else
				{
					bm_arraymax[i] = 0.0;
					bm_arraymin[i] = 0.0;
				}
			}
			for (int j = 1; j < lRow; j++)
			{
				for (int k = 0; k < N; k++)
				{
					x = readDouble();
					if (!notEqual(x, emptyField))
					{
						continue;
					}
					if (x > bm_arraymax[k])
					{
						bm_arraymax[k] = x;
					}
					if (x < bm_arraymin[k])
					{
						bm_arraymin[k] = x;
					}
				}
			}
			if (canPrint)
			{
				printArray(N);
			}
			return true;
		}

		internal double reformatSmall(double d)
		{
			double result = d;
			// Pulls values near zero away from it so they can serve as divisors: 0.05 and 0.0
			// become 0.1, and -0.05 becomes -0.1.
			if (result <= 0.1 && result >= 0.0)
			{
				result = 0.1;
			}
			if (result >= -0.1 && result <= 0.0)
			{
				result = -0.1;
			}
			return result;
		}

		public bool dataPreProcessingExp(double emptyField)
		{
			bool flag = dataTest();
			if (!flag)
			{
				appendText("abm2DataCovert: Testing fails!\n");
				return false;
			}
			reset();
			flag = testTrainHeader();
			if (!flag)
			{
				appendText("abm2DataCovert: train header fails!\n");
				return false;
			}
			double x;
			for (int i = 0; i < N; i++)
			{
				x = readDouble();
				x = reformatSmall(x);
				if (notEqual(x, emptyField))
				{
					bm_arraytemp[i] = x;
				}
				else
				{
					bm_arraytemp[i] = 1.0;
				}
			}
			for (int j = 0; j < N; j++)
			{
				x = readDouble();
				x = reformatSmall(x);
				if (notEqual(x, emptyField))
				{
					// The relative change from row one to row two seeds both bounds; for example,
					// 2.0 then 3.0 gives 0.5. bm_arraytemp then holds the latest value as the next
					// divisor.
					bm_arraymax[j] = (bm_arraymin[j] = (x - bm_arraytemp[j]) / bm_arraytemp[j]);
					bm_arraytemp[j] = x;
				}
				else
				{
					bm_arraymax[j] = 0.0;
					bm_arraymin[j] = 0.0;
				}
			}
			for (int j = 2; j < lRow; j++)
			{
				for (int k = 0; k < N; k++)
				{
					x = readDouble();
					x = reformatSmall(x);
					if (!notEqual(x, emptyField))
					{
						// A missing entry resets the divisor to 1.0, so the next change is
						// measured against 1.0 rather than the last real value.
						bm_arraytemp[k] = 1.0;
						continue;
					}
					double num = (x - bm_arraytemp[k]) / bm_arraytemp[k];
					if (num > bm_arraymax[k])
					{
						bm_arraymax[k] = num;
					}
					if (num < bm_arraymin[k])
					{
						bm_arraymin[k] = num;
					}
					bm_arraytemp[k] = x;
				}
			}
			if (canPrint)
			{
				printArray(N);
			}
			return true;
		}

		internal int getAdjustedDouble(double bm_x, int temp2, int predictLevel)
		{
			double num2 = bm_x - bm_arraymin[temp2];
			double num3 = (bm_arraymax[temp2] - bm_arraymin[temp2]) / predictLevel;
			num3 = (bm_arraymax[temp2] - bm_arraymin[temp2] + num3) / predictLevel;
			// The step is (max-min)(L+1)/L², slightly wider than (max-min)/L, so max lands below
			// L. With min 0, max 10 and L 5 the step is 2.4, and 10 maps to 4. A zero range
			// returns the value truncated.
			return (!(num3 > 0.0)) ? ((int)bm_x) : ((int)(num2 / num3));
		}

		internal int getAdjustedDoublePoly(double bm_x, int temp2, int predictLevelPoly)
		{
			double num2 = bm_x - bm_arraymin[temp2];
			double num3 = (bm_arraymax[temp2] - bm_arraymin[temp2]) / predictLevelPoly;
			num3 = (bm_arraymax[temp2] - bm_arraymin[temp2] + num3) / predictLevelPoly;
			return (!(num3 > 0.0)) ? ((int)bm_x) : ((int)(num2 / num3));
		}

		private void printArray(int Nuser)
		{
			appendText("N = " + Nuser + "\n");
			for (int i = 0; i < Nuser; i++)
			{
				appendText(bm_arraymax[i] + " " + bm_arraymin[i] + "\n");
			}
		}

		internal bool notEqual(double d1, double d2)
		{
			return !(System.Math.Abs(d1 - d2) < 0.001);
		}

		private void gc()
		{
			fileText = null;
			System.GC.Collect();
		}
	}
}
