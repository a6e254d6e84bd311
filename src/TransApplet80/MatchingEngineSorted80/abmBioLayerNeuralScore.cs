/*
 * Scores how closely two image signatures agree, attribute by attribute, using per-attribute
 * bounds and the trained data's limits. getScore adds up weighted compareInt values, and with
 * relative scoring off it returns that raw sum. Otherwise the sum becomes a 0..100 percentage,
 * measured either against a fixed maximum and then reshaped by the piecewise-linear TNS curve, or
 * against the self-match maximum from getMaxScore.
 */
using System;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.MatchingEngineTraining80;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
	internal class abmBioLayerNeuralScore
	{
		private MatchingEngineSortedLayer abmbiln;
		private int M = 0;
		/// <summary>
		/// Fixed divisor for the TNS path; the non-TNS path overwrites it with getMaxScore, and
		/// that value then persists for later calls.
		/// </summary>
		private int MaxScore = 760057;
		internal bool isTNS = true;
		/// <summary>
		/// TNS curve points: percentages below 14 map linearly to 0..50, 14 up to 35 map to 50..80,
		/// and 35..100 map to 80..100.
		/// </summary>
		private int Threshold_upper_Required = 80;
		private int Threshold_lower_required = 50;
		private int Threshold_upper_Actual = 35;
		private int Threshold_lower_Actual = 14;

		public abmBioLayerNeuralScore(MatchingEngineSortedLayer abmbiln1)
		{
			abmbiln = abmbiln1;
		}

		internal int getScore(ImageSignature80 c1, ImageSignature80 c2, int[] bound, DataStructureNF abmtga)
		{
			int n1 = c1.getNumberOfAttributes();
			int n2 = c2.getNumberOfAttributes();
			M = Math.Min(n1,n2);

			int k1,k2;
			int x = 0;
			int n = 0;
			// The last two common attributes are skipped. Weights by index: 0 counts 6 times, 3
			// and 5 count four times, 1, 2, 4 and 6 count three times, and the rest count once.
			for(int k = 0; k<M-2; k++)
			{
				k1 = c1.getSignatureAttributes(k);
				k2 = c2.getSignatureAttributes(k);
				n = compareInt(k1,k2,k,bound,abmtga);
				x += n;
				if(k == 0)
					x += 5 * n;
				else if(k == 3 || k == 5)
					x += 3 * n;
				else if(k == 1 || k == 2 || k == 4 || k == 6)
					x += 2 * n;
			}

			if(abmbiln.getUseRelativeScore() != 1)
				return x;
			// has relative scores!
			if(isTNS == true)
			{
				// The long cast keeps x*100 from overflowing. Example: a raw 152012 gives
				// 152012*100/760057 = 20, which TNSScore maps to 50 + 30/21*6 = 58.57, truncated
				// to 58.
				if(MaxScore > 0)
					x = (int)((long)x * 100 / MaxScore);
				if(x > 100)
					x = 100;
				return TNSScore(x);
			}

			// Divides by the score the first signature would get against itself, so identical
			// signatures reach 100.
			MaxScore = getMaxScore(M,c1,bound,abmtga);
			if(MaxScore > 0)
				x = (int)((long)x * 100 / MaxScore);
			if(x > 100)
				x = 100;
			return x;
		}

		private int TNSScore(int x)
		{
			if(x < 0) x = 0;
			if(x > 100) x = 100;
			if(x < Threshold_lower_Actual)
				return TNSScore_low(x);
			if(x < Threshold_upper_Actual)
				return TNSScore_middle(x);
			return TNSScore_high(x);
		}
		private int TNSScore_low(int x)
		{
			double d = 0.0 + ((double)Threshold_lower_required)/Threshold_lower_Actual * x;
			return (int)d;
		}
		private int TNSScore_middle(int x)
		{
			double d = Threshold_lower_required + ((double)(Threshold_upper_Required - Threshold_lower_required))/(Threshold_upper_Actual - Threshold_lower_Actual) * (x - Threshold_lower_Actual);
			return (int)d;
		}
		private int TNSScore_high(int x)
		{
			double d = Threshold_upper_Required + ((double)(100 - Threshold_upper_Required))/(100 - Threshold_upper_Actual) * (x - Threshold_upper_Actual);
			return (int)d;
		}

		private int getMaxScore(int M, ImageSignature80 c1, int[] bound, DataStructureNF abmtga)
		{
			int k1,k2;
			int x = 0;
			int n = 0;
			for(int k = 0; k<M-2; k++)
			{
				k1 = c1.getSignatureAttributes(k);
				k2 = k1;
				n = compareInt(k1,k2,k,bound,abmtga);
				x += n;

				if(k == 0)
					x += 5 * n;
				else if(k == 3 || k == 5)
					x += 3 * n;
				else if(k == 1 || k == 2 || k == 4 || k == 6)
					x += 2 * n;
			}
			return x;
		}

		/// <summary>
		/// Returns the sum unchanged.
		/// </summary>
		private int modify(int sum, int k)
		{
			return sum;
		}

		private int modify_old1(int sum, int k)
		{
			// The halving is integer division before the power: sum 10 gives 2^5 = 32, then 32/10
			// = 3.
			return (int)(Math.Pow(2.0,sum/2))/10;
		}

		private int modify_old(int sum, int k)
		{
			if(k == 0) return sum * 10;
			if(k == 1) return sum * 9;
			if(k == 2) return sum * 8;
			if(k == 3) return sum * 7;
			if(k == 4) return sum * 6;
			if(k == 5) return sum;
			if(k == 6) return sum;
			if(k == 7) return sum;
			if(k == 8) return sum;
			if(k == 9) return sum;
			if(k == 10) return sum / 2;
			return 0;
		}

		/// <summary>
		/// n is the absolute difference. Each of the 11 thresholds bound[k]*k3/10 (k3 from 10 down
		/// to 0) that n does not exceed adds 2 to k0, which starts at 1. Each trained-limit
		/// threshold getYMax(k,avg)*k3/10 that n meets doubles k00. Identical values with positive
		/// limits give 23 + 2048 = 2071, while a difference above both limits gives 1 + 1 = 2.
		/// </summary>
		private int compareInt(int i1, int i2, int k, int[] bound, DataStructureNF abmtga)
		{
			int n = Math.Abs(i1 - i2);
			int avg = (i1 + i2)/2;
			int k0 = 1;
			int k2 = 2;
			int k1 = 2;
			for(int k3 = 10; k3 >= 0; --k3)
			{
				if(n <= (bound[k]*k3/10))
					k0 += k1;
			}

			int k00 = 1;
			for(int k3 = 10; k3 >= 0; --k3)
			{
				if(n <= (abmtga.getYMax(k,avg)*k3/10))
					k00 *= k2;
			}

			return k0 + k00;
		}

		/// <summary>
		/// Linear variant: each met bound threshold adds 1 and each met trained-limit threshold
		/// adds 2, so the maximum is 11 + 22 = 33 before modify.
		/// </summary>
		private int compareInt_old(int i1, int i2, int k, int[] bound, DataStructureNF abmtga)
		{
			int n = Math.Abs(i1 - i2);
			int avg = (i1 + i2)/2;
			int k0 = 0;
			int k2 = 2;
			int k1 = 1;
			for(int k3 = 10; k3 >= 0; --k3)
			{
				if(n <= (bound[k]*k3/10))
					k0 += k1;
			}

			int k00 = 0;
			for(int k3 = 10; k3 >= 0; --k3)
			{
				if(n <= (abmtga.getYMax(k,avg)*k3/10))
					k00 += k2;
			}

			return modify(k0 + k00,k);
		}

		private void appendText(String s)
		{
			abmbiln.appendText(s);
		}
		private void setText(String s)
		{
			abmbiln.setText(s);
		}
	}
}
