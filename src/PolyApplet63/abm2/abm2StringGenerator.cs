/*
 * Builds the space-terminated text fields, each a.Precision characters wide, that the encoders
 * write for values, empty values and placeholders.
 */
using System.Text;
namespace Peldador.PolyApplet63.abm2
{
	internal class abm2StringGenerator
	{
		private abm2Main a;
		public abm2StringGenerator(abm2Main a1)
		{
			this.a = a1;
		}
		public string getXString()
		{
			int p = a.Precision;
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < p; i++)
			{
				s.Append("x");
			}
			s.Append(" ");
			return s.ToString();
		}
		public string getEmptyString()
		{
			int p = a.Precision;
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < p; i++)
			{
				s.Append("0");
			}
			s.Append(" ");
			return s.ToString();
		}
		/// <summary>
		/// With Precision = 5 and bm_xout = 2, mode 1 gives "00111 ", mode 2 gives "11100 " and
		/// mode 3 gives "00100 ". Any other mode yields just the space.
		/// </summary>
		public string getString(int bm_mode, int bm_xout)
		{
			int precision = a.Precision;
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < precision; i++)
			{
				if (bm_mode == 1) //Start from left
				{
					if (i >= precision - 1 - bm_xout)
					{
						s.Append("1");
					}
					else
					{
						s.Append("0");
					}
				}
				if (bm_mode == 2) //Start from right
				{
					if (i > precision - 1 - bm_xout)
					{
						s.Append("0");
					}
					else
					{
						s.Append("1");
					}
				}
				if (bm_mode == 3)
				{
					if (i == bm_xout)
					{
						s.Append("1");
					}
					else
					{
						s.Append("0");
					}
				}
			}
			s.Append(" ");
			return s.ToString();
		}
	}
}
