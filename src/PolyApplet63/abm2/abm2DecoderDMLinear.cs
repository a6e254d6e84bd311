/*
 * Decodes the recognition result for each decision-maker row. It prints the row's input columns,
 * then reads candidate lines from a 0/1 decoder stream and turns each group of predictLevel bits
 * into a value inside the column's min/max range. Every candidate is weighted by a number read
 * after its bits. Per row it builds a weighted average and keeps the candidate with the largest
 * weight, printing both with each column's error. The keyword variant maps output columns to
 * dictionary keys and records an image entry in a Results_1N list. Shared counters are cleared
 * with initNumbers and initNumbersDM after every row.
 */
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.Results_1N80;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Peldador.PolyApplet63.abm2
{
	internal class abm2DecoderDMLinear : abm2DecoderPreLinear
	{
		/// <summary>
		/// Copied from abm2Data by initNumbersDM: the row count to decode and the number of leading
		/// input columns. Columns Muser to Nuser-1 are the decoded outputs.
		/// </summary>
		private int bm_Mrow;

		private int Muser;

		/// <summary>
		/// Set from the first line2FirtNumberInitial result of a row; DMavgmax runs only when it is
		/// true.
		/// </summary>
		private bool noPrediction;

		public abm2DecoderDMLinear(abm2Main a1)
			: base(a1)
		{
		}

		internal void initNumbersDM()
		{
			bm_Mrow = a.mRows;
			Muser = a.mColumn;
		}

		/// <summary>
		/// Decodes columns 1+Muser to Nuser-1 of one candidate line, while column Muser is handled
		/// by DMfirstNumberRemaining. Each column consumes exactly predictLevel bits in order.
		/// </summary>
		internal bool firstLineRemainingDM(int bm_mode, int ri)
		{
			double num = default(double);
			double num2 = default(double);
			for (int i = 1 + Muser; i < Nuser; i++)
			{
				bm_ones = 0;
				// Mode 1 counts ones. Mode 2 counts ones and then reverses the count with
				// 1+L-count. Mode 3 keeps the 0-based index of the last '1' and adds one. With L 5
				// and bits 01100 these give 2, 4 and 3.
				for (int j = 0; j < predictLevel; j++)
				{
					ch = decoder.getChar01();
					if (ch == '1' && bm_mode != 3)
					{
						bm_ones++;
					}
					if (ch == '1' && bm_mode == 3)
					{
						bm_ones = j;
					}
				}
				if (bm_mode != 1)
				{
					if (bm_mode == 2)
					{
						bm_ones = 1 + predictLevel - bm_ones;
					}
					else if (bm_mode == 3)
					{
						bm_ones++;
					}
				}
				// The bin width is the same as in getAdjustedDouble. The value is the bin's lower
				// edge, (count-1)*width+min, plus half a width. With min 0, max 10 and L 5 the
				// width is 2.4, so a count of 3 gives 4.8+1.2 = 6.0 and a count of 0 gives -1.2.
				num = (a.bm_arraymax[i] - a.bm_arraymin[i]) / predictLevel;
				num = (a.bm_arraymax[i] - a.bm_arraymin[i] + num) / predictLevel;
				num2 = ((!(num > 0.0)) ? a.bm_arraymin[i] : ((bm_ones - 1.0) * num + a.bm_arraymin[i]));
				// ri 1 and 2 print and store the value, while 3 and 4 only store it. ri 2 and 4
				// round by adding 0.5 and truncating to int.
				if (ri == 1)
				{
					a.abm2OutputText.Append(num2 + num * 0.5 + "  ");
					bm_N1[i] = num2 + num * 0.5;
				}
				else if (ri == 2)
				{
					a.abm2OutputText.Append((int)(num2 + num * 0.5 + 0.5) + "  ");
					bm_N1[i] = (int)(num2 + num * 0.5 + 0.5);
				}
				else if (ri == 3)
				{
					bm_N1[i] = num2 + num * 0.5;
				}
				else if (ri == 4)
				{
					bm_N1[i] = (int)(num2 + num * 0.5 + 0.5);
				}
			}
			return true;
		}

		internal bool firstLineRemainingDM_keywords(int bm_mode, int ri, string[] sKey)
		{
			double num = default(double);
			double num2 = default(double);
			for (int i = 1 + Muser; i < Nuser; i++)
			{
				bm_ones = 0;
				for (int j = 0; j < predictLevel; j++)
				{
					ch = decoder.getChar01();
					if (ch == '1' && bm_mode != 3)
					{
						bm_ones++;
					}
					if (ch == '1' && bm_mode == 3)
					{
						bm_ones = j;
					}
				}
				if (bm_mode != 1)
				{
					if (bm_mode == 2)
					{
						bm_ones = 1 + predictLevel - bm_ones;
					}
					else if (bm_mode == 3)
					{
						bm_ones++;
					}
				}
				num = (a.bm_arraymax[i] - a.bm_arraymin[i]) / predictLevel;
				num = (a.bm_arraymax[i] - a.bm_arraymin[i] + num) / predictLevel;
				num2 = ((!(num > 0.0)) ? a.bm_arraymin[i] : ((bm_ones - 1.0) * num + a.bm_arraymin[i]));
				if (ri == 1)
				{
					// A keyword is reported when its decoded value reaches 1. Column i maps to
					// sKey[i-Muser], and columns past the key array are skipped.
					if (num2 + num * 0.5 >= 1.0 && i - Muser < sKey.Length)
					{
						a.abm2OutputText.AppendLine(sKey[i - Muser]);
						a.sResults = a.sResults + sKey[i - Muser] + "   ";
					}
					bm_N1[i] = num2 + num * 0.5;
				}
				else if (ri == 2)
				{
					if ((int)(num2 + num * 0.5 + 0.5) >= 1 && i - Muser < sKey.Length)
					{
						a.abm2OutputText.AppendLine(sKey[i - Muser]);
						a.sResults = a.sResults + sKey[i - Muser] + "   ";
					}
					bm_N1[i] = (int)(num2 + num * 0.5 + 0.5);
				}
				else if (ri == 3)
				{
					bm_N1[i] = num2 + num * 0.5;
				}
				else if (ri == 4)
				{
					bm_N1[i] = (int)(num2 + num * 0.5 + 0.5);
				}
			}
			return true;
		}

		/// <summary>
		/// Starts at bit 1 and keeps the current bm_ones, continuing a count begun by the previous
		/// line2FirtNumberInitial call. It then decodes column Muser through DMgetNumber.
		/// </summary>
		private bool DMfirstNumberRemaining(int bm_mode, int ri)
		{
			for (int i = 1; i < predictLevel; i++)
			{
				ch = decoder.getChar01();
				if (ch == '1' && bm_mode != 3)
				{
					bm_ones++;
				}
				if (ch == '1' && bm_mode == 3)
				{
					bm_ones = i;
				}
			}
			if (bm_mode != 1)
			{
				if (bm_mode == 2)
				{
					bm_ones = 1 + predictLevel - bm_ones;
				}
				else if (bm_mode == 3)
				{
					bm_ones++;
				}
			}
			DMgetNumber(Muser, ri);
			return true;
		}

		private bool DMfirstNumberRemaining_keyword(int bm_mode, int ri, string[] sKeyword)
		{
			for (int i = 1; i < predictLevel; i++)
			{
				ch = decoder.getChar01();
				if (ch == '1' && bm_mode != 3)
				{
					bm_ones++;
				}
				if (ch == '1' && bm_mode == 3)
				{
					bm_ones = i;
				}
			}
			if (bm_mode != 1)
			{
				if (bm_mode == 2)
				{
					bm_ones = 1 + predictLevel - bm_ones;
				}
				else if (bm_mode == 3)
				{
					bm_ones++;
				}
			}
			DMgetNumber_keyword(Muser, ri, sKeyword);
			return true;
		}

		internal void DMgetNumber(int temp2, int ri)
		{
			// Uses the same bin-width and midpoint formula as firstLineRemainingDM, applied to the
			// single column temp2.
			double num = a.bm_arraymax[temp2] - a.bm_arraymin[temp2];
			double num2 = num / predictLevel;
			num2 = (num + num2) / predictLevel;
			double num3 = (!(num2 > 0.0)) ? a.bm_arraymin[temp2] : ((bm_ones - 1.0) * num2 + a.bm_arraymin[temp2]);
			if (ri == 1)
			{
				a.abm2OutputText.Append(num3 + num2 * 0.5 + "  ");
				bm_N1[temp2] = num3 + num2 * 0.5;
			}
			else if (ri == 2)
			{
				a.abm2OutputText.Append((int)(num3 + num2 * 0.5 + 0.5) + "  ");
				bm_N1[temp2] = (int)(num3 + num2 * 0.5 + 0.5);
			}
			else if (ri == 3)
			{
				bm_N1[temp2] = num3 + num2 * 0.5;
			}
			else if (ri == 4)
			{
				bm_N1[temp2] = (int)(num3 + num2 * 0.5 + 0.5);
			}
		}

		internal void DMgetNumber_keyword(int temp2, int ri, string[] sKey)
		{
			double num = a.bm_arraymax[temp2] - a.bm_arraymin[temp2];
			double num2 = num / predictLevel;
			num2 = (num + num2) / predictLevel;
			double num3 = (!(num2 > 0.0)) ? a.bm_arraymin[temp2] : ((bm_ones - 1.0) * num2 + a.bm_arraymin[temp2]);
			if (ri == 1)
			{
				// The first decoded column always reports sKey[0] when its value reaches 1.
				if (num3 + num2 * 0.5 >= 1.0)
				{
					a.abm2OutputText.AppendLine(sKey[0]);
					a.sResults = a.sResults + sKey[0] + "   ";
				}
				bm_N1[temp2] = num3 + num2 * 0.5;
			}
			else if (ri == 2)
			{
				if ((int)(num3 + num2 * 0.5 + 0.5) >= 1)
				{
					a.abm2OutputText.AppendLine(sKey[0]);
					a.sResults = a.sResults + sKey[0] + "   ";
				}
				bm_N1[temp2] = (int)(num3 + num2 * 0.5 + 0.5);
			}
			else if (ri == 3)
			{
				bm_N1[temp2] = num3 + num2 * 0.5;
			}
			else if (ri == 4)
			{
				bm_N1[temp2] = (int)(num3 + num2 * 0.5 + 0.5);
			}
		}

		internal void DMfirstLineWeight(int ri)
		{
			// Each candidate line ends with its weight, which is truncated to long before use; for
			// example, 37.9 weighs 37.
			double num = decoder.readDouble();
			if (ri == 1 || ri == 2)
			{
				a.abm2OutputText.Append("     " + num + '\r' + "\n");
			}
			bm_D1 = (long)num;
			for (int i = Muser; i < Nuser; i++)
			{
				// Keeps a running weighted sum per column and a total weight, and DMavgmax divides
				// one by the other. The strict comparison keeps the earliest candidate when
				// weights tie.
				bm_Navg[i] += bm_N1[i] * bm_D1;
			}
			bm_Davg += bm_D1;
			if (bm_D1 > bm_Dmax)
			{
				bm_Dmax = bm_D1;
				for (int i = Muser; i < Nuser; i++)
				{
					bm_Nmax[i] = bm_N1[i];
				}
			}
		}

		internal void DMfirstLineWeight_keywords(int ri)
		{
			double num = decoder.readDouble();
			if (ri == 1 || ri == 2)
			{
				a.abm2OutputText.Append("@" + num + '\r' + "\n");
			}
			bm_D1 = (long)num;
			for (int i = Muser; i < Nuser; i++)
			{
				bm_Navg[i] += bm_N1[i] * bm_D1;
			}
			bm_Davg += bm_D1;
			if (bm_D1 > bm_Dmax)
			{
				bm_Dmax = bm_D1;
				for (int i = Muser; i < Nuser; i++)
				{
					bm_Nmax[i] = bm_N1[i];
				}
			}
		}

		/// <summary>
		/// When pos is zero or more, it picks the bm_arrayNAvg row predictN-1+pos that DMavgmax
		/// fills; a negative pos only prints.
		/// </summary>
		internal bool DMStart(int bm_mode, int ri, int pos)
		{
			bool flag = true;
			flag = init();
			if (!flag)
			{
				return false;
			}
			initNumbers();
			initNumbersDM();
			try
			{
				for (int i = 0; i < bm_Mrow; i++)
				{
					a.abm2OutputText.Append("---------------------------------------------------" + '\r' + "\n");
					for (int j = 0; j < Muser; j++)
					{
						a.abm2OutputText.Append(string.Concat(a.dmReco[i, j], "   "));
					}
					a.abm2OutputText.Append('\r' + "\n");
					for (int k = Muser; k < Nuser; k++)
					{
						bm_N1[k] = 0.0;
					}
					bm_D1 = (bm_D2 = 0L);
					flag = (noPrediction = true);
					// If findTwoDots fails, the whole run ends with false before output is
					// written.
					flag = findTwoDots(ri);
					if (!flag)
					{
						return false;
					}
					flag = line2FirtNumberInitial(bm_mode, pos);
					noPrediction = flag;
					if (flag)
					{
						flag = DMfirstNumberRemaining(bm_mode, ri);
					}
					else
					{
						a.abm2OutputText.Append("No Prediction!" + '\r' + "\n");
					}
					noPrediction = flag;
					// Reads candidate lines until line2FirtNumberInitial reports no further line.
					// Each pass decodes columns Muser+1 onward, then the weight, then begins the
					// next line's first column.
					while (flag)
					{
						firstLineRemainingDM(bm_mode, ri);
						DMfirstLineWeight(ri);
						flag = line2FirtNumberInitial(bm_mode, pos);
						if (flag)
						{
							DMfirstNumberRemaining(bm_mode, ri);
						}
					}
					if (noPrediction)
					{
						DMavgmax(ri, pos);
					}
					initNumbers();
					initNumbersDM();
				}
			}
			catch (Exception)
			{
				// An exception ends the remaining rows; the display gets a.ToString(), and output
				// still runs.
				a.appendText(a.ToString() + "\n");
			}
			output();
			return true;
		}

		internal bool DMStart_keywords(int bm_mode, int ri, int pos, string[] imageNames, Dictionary<string, int> d)
		{
			// Keys are taken in dictionary enumeration order, so the keyword index of a column
			// follows that order.
			string[] sKeyword = new string[d.Count];
			int num = 0;
			foreach (string s in d.Keys)
			{
				sKeyword[num++] = s;
			}
			a.results = null;
			a.results = new Results_1N(a.display);
			bool flag = true;
			flag = init();
			if (!flag)
			{
				return false;
			}
			initNumbers();
			initNumbersDM();
			try
			{
				for (int i = 0; i < bm_Mrow; i++)
				{
					a.abm2OutputText.Append("---------------------------------------------------" + '\r' + "\n");
					a.abm2OutputText.Append(imageNames[i]);
					a.abm2OutputText.Append('\r' + "\n");
					string fullPath = imageNames[i];
					string fileName = a.h80.getFileName(fullPath);
					string iDFromFileName = a.h80.getIDFromFileName(fileName);
					string directory = a.h80.getDirectory(fullPath);
					a.results.addImageID(iDFromFileName);
					a.results.addImageName(fileName);
					a.results.addImagePath(directory);
					// Position and key fields are filled with "0". Only the score, set from
					// sResults at the end of the row, carries the found keywords.
					a.results.addS("0");
					a.results.addX("0");
					a.results.addY("0");
					a.results.addW("0");
					a.results.addH("0");
					a.results.addKey0("0");
					a.results.addKey1("0");
					a.results.addKey2("0");
					a.results.addKey3("0");
					a.results.addKey4("0");
					a.results.addKey5("0");
					a.results.addKey6("0");
					a.results.addKey7("0");
					a.results.addKey8("0");
					a.results.addKey9("0");
					a.sResults = "";
					for (int j = Muser; j < Nuser; j++)
					{
						bm_N1[j] = 0.0;
					}
					bm_D1 = (bm_D2 = 0L);
					flag = (noPrediction = true);
					flag = findTwoDots_keywords(ri);
					if (!flag)
					{
						return false;
					}
					flag = line2FirtNumberInitial(bm_mode, pos);
					noPrediction = flag;
					if (flag)
					{
						flag = DMfirstNumberRemaining_keyword(bm_mode, ri, sKeyword);
					}
					else
					{
						a.abm2OutputText.Append("No Match!" + '\r' + "\n");
					}
					noPrediction = flag;
					while (flag)
					{
						firstLineRemainingDM_keywords(bm_mode, ri, sKeyword);
						DMfirstLineWeight_keywords(ri);
						flag = line2FirtNumberInitial(bm_mode, pos);
						if (flag)
						{
							DMfirstNumberRemaining_keyword(bm_mode, ri, sKeyword);
						}
					}
					if (noPrediction)
					{
						DMavgmax_keywords(ri, pos);
					}
					initNumbers();
					initNumbersDM();
					a.results.addScore(a.sResults);
				}
			}
			catch (Exception)
			{
				a.appendText(a.ToString() + "\n");
			}
			output_keywords();
			return true;
		}

		internal bool DMavgmax(int ri, int pos)
		{
			if (ri == 1 || ri == 2)
			{
				a.abm2OutputText.Append("---------------------------------------------------" + '\r' + "\n");
			}
			if (ri == 1 || ri == 3)
			{
				a.abm2OutputText.Append("Weighted Average" + '\r' + "\n");
				for (int i = Muser; i < Nuser; i++)
				{
					// Weighted average = sum(value*weight)/sum(weight); for example, values 4 and
					// 6 with weights 1 and 3 give (4+18)/4 = 5.5.
					a.abm2OutputText.Append(bm_Navg[i] / bm_Davg + "  ");
					if (pos >= 0)
					{
						// Row predictN-1+pos keeps the averages in columns Muser to Nuser-1 and
						// the top weight in column Nuser.
						bm_arrayNAvg[predictN - 1 + pos, i] = bm_Navg[i] / bm_Davg;
					}
				}
				if (pos >= 0)
				{
					bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
				}
				a.abm2OutputText.Append('\r' + "\n");
				a.abm2OutputText.Append("Highest Probability" + '\r' + "\n");
				for (int i = Muser; i < Nuser; i++)
				{
					a.abm2OutputText.Append(bm_Nmax[i] + "  ");
				}
				a.abm2OutputText.Append(bm_Dmax.ToString() + '\r' + "\n");
			}
			else if (ri == 2 || ri == 4)
			{
				a.abm2OutputText.Append("Weighted Average" + '\r' + "\n");
				for (int i = Muser; i < Nuser; i++)
				{
					a.abm2OutputText.Append((int)(0.5 + bm_Navg[i] / bm_Davg) + "  ");
					if (pos >= 0)
					{
						bm_arrayNAvg[predictN - 1 + pos, i] = (int)(0.5 + bm_Navg[i] / bm_Davg);
					}
				}
				if (pos >= 0)
				{
					bm_arrayNAvg[predictN - 1 + pos, Nuser] = bm_Dmax;
				}
				a.abm2OutputText.Append('\r' + "\n");
				a.abm2OutputText.Append("Highest Probability" + '\r' + "\n");
				for (int i = Muser; i < Nuser; i++)
				{
					a.abm2OutputText.Append((int)(0.5 + bm_Nmax[i]) + "  ");
				}
				a.abm2OutputText.Append(bm_Dmax.ToString() + '\r' + "\n");
			}
			// Half the bin width is printed as each column's error, for example 1.2 for width 2.4.
			// This section prints for every ri.
			a.abm2OutputText.Append("Error of each number" + '\r' + "\n");
			for (int i = Muser; i < Nuser; i++)
			{
				double num3 = (a.bm_arraymax[i] - a.bm_arraymin[i]) / predictLevel;
				num3 = (a.bm_arraymax[i] - a.bm_arraymin[i] + num3) / predictLevel;
				a.abm2OutputText.Append(num3 / 2.0 + "  ");
			}
			a.abm2OutputText.Append('\r' + "\n");
			a.abm2OutputText.Append('\r' + "\n");
			return true;
		}

		internal bool DMavgmax_keywords(int ri, int pos)
		{
			// In the keyword path, averages are not printed; only a line break is added for ri 1
			// and 2.
			if (ri == 1 || ri == 2)
			{
				a.abm2OutputText.Append('\r' + "\n");
			}
			return true;
		}
	}
}
