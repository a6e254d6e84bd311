/*
 * Checks user data files before use, each method opening, scanning byte by byte and closing its
 * own stream. Each file must start with a "* ... *" comment section; after it every digit byte is
 * one value. Each check returns 0 on success or a code: 1 file not opened, 2 or 3 comment section,
 * 4 missing count, 5 count out of range or misplaced x run, 6 no data, 8 or 9 malformed or
 * incomplete data. The training checks set gd.N, which the recognition checks then need. Messages
 * are appended to gd's text.
 */
using System;
using System.IO;
using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.PolyApplet63
{
	class UserDataTest
	{
		private NeuralNetParameters gd;

		public UserDataTest(NeuralNetParameters gd)
		{
			this.gd = gd;
		}

		/// <summary>
		/// Returns 0 when the digit count is a whole multiple of the file's neuron count: with N=6,
		/// 18 digits pass, while 20 leave 2 over and give 8.
		/// </summary>
		public int bm_trainDtest()
		{
			int ch;
			System.IO.Stream instream;
			long variables = 0;
			try
				{
				instream = new System.IO.FileStream(gd.Trainfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException e)
				{ error("Test User Data: Cannot Open Training File\n " + e); return 1; }

			try
				{
				ch = instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Missing comment section :* ... *\n");
					return 2;
					}

				// The byte after the first '*' is where the search for the second begins, so "**"
				// is an empty comment.
				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Comment Section: Missing second *\n");
					return 3;
					}
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/ Comment Section: Missing second *\n");
					return 3;
					}

				string nt = "";
				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Neuron Number Section\n");
					return 4;
					}
				while (!char.IsDigit((char)ch) && ch != -1)
					{
					ch = instream.ReadByte();
					if (ch == -1)
						{
						error("Test User Data: Training File/Neuron Number Section\n");
						return 4;
						}
					}
				while (char.IsDigit((char)ch))
					{
					nt = nt + (char)ch;
					ch = instream.ReadByte();
					}
				// A digit run too long for int fails TryParse and becomes -1, which the range
				// check reports as code 5.
				if (!int.TryParse(nt, out gd.N)) gd.N = -1;
				if (gd.N < 6 || gd.N > 1000000)
					{
					error("Test User Data: Training File/Neuron Number Out of Range\n");
					return 5;
					}
				// ch now holds the byte after the count; end of file here means a count with no
				// vectors.
				if (ch == -1)
					{
					error("Test User Data: Training File/No Data\n");
					return 6;
					}

				variables = 0;
				// Every digit byte counts as one value, so "10" counts as two; spaces, line breaks
				// and other bytes are skipped.
				while (ch != -1)
					{
					if (char.IsDigit((char)ch))
						variables++;
					ch = instream.ReadByte();
					}
				instream.Close();
				}
			catch (System.IO.IOException e)
				{
				error("I/O Exception: Training File" + e + "\n");
				}

			if (variables == 0)
				{
				error("Test User Data: Training File/No Data\n");
				return 6;
				}

			long leftover = variables % gd.N;
			if (leftover != 0)
				{
				error("Test User Data: Training File:\n The last training vector (1) is not complete\n");
				return 8;
				}

			return 0;
		}

		/// <summary>
		/// The recognition file has no count of its own and is cut into vectors of gd.N symbols,
		/// each a digit or 'x'.
		/// </summary>
		public int bm_recognitionDtest()
		{
			int ch;
			System.IO.Stream instream;
			long numbers = 0;
			try
				{
				instream = new System.IO.FileStream(gd.recognition1, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException e)
				{ error("Test User Data: Cannot Open Recognition File\n " + e); return 1; }

			try
				{
				ch = instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\n Missing comment section :* ... *\n");
					return 2;
					}

				ch = instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\n Comment Section: Missing second *\n");
					return 3;
					}

				// gd.N comes from an earlier training check; any value outside 6..1000000,
				// including the -1 left by a failed parse, gives 5.
				if (gd.N < 6 || gd.N > 1000000)
					{
					error("Test User Data: Training File/Neuron Number Out of Range\n");
					return 5;
					}

				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\nNo Data\n");
					return 6;
					}
				// Leading bytes are skipped up to the first digit or 'x', where the first vector
				// starts.
				while (!char.IsDigit((char)ch) && ch != 'x' && ch != -1)
					{
					ch = instream.ReadByte();
					}
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\nNo Data\n");
					return 6;
					}

				numbers = 0;

				while (ch != -1)
					{

					// Per-vector state: 0 before any 'x', 1 inside an x run, 2 after it. Other
					// bytes are skipped without changing state. An 'x' in state 2 would be a
					// second run in one vector and gives 8. With N=6, "01xx20" passes through
					// states 0,0,1,1,2,2, while "0x1x00" fails on its second 'x'.
					int start = 0;
					long count = 0;
					// The loop stops after N symbols with ch on the next byte, which begins the
					// next vector with the state reset.
					while (count < gd.N && ch != -1)
						{
						switch (start)
							{
							case 0:
								if (char.IsDigit((char)ch))
									{
									start = 0;
									numbers++;
									count++;
									}
								else if (ch == 'x')
									{
									start = 1;
									numbers++;
									count++;
									}
								else
									start = 0;
								break;
							case 1:
								if (ch == 'x')
									{
									start = 1;
									numbers++;
									count++;
									}
								else if (char.IsDigit((char)ch))
									{
									start = 2;
									numbers++;
									count++;
									}
								else
									start = 1;
								break;
							case 2:
								if (char.IsDigit((char)ch))
									{
									start = 2;
									numbers++;
									count++;
									}
								else if (ch == 'x')
									{
									error("Test User Data: Recognition File:\n xxx...xx must be together\n");
									return 8;
									}
								else
									start = 2;
								break;
							}
						ch = instream.ReadByte();
						}
					}
				instream.Close();
				}
			catch (System.IO.IOException e)
				{
				error("I/O Exception: Recognition File" + e + "\n");
				}

			// An incomplete last vector leaves a remainder: 14 symbols with N=6 leave 2 and give
			// 9.
			long leftover = numbers % gd.N;
			if (leftover != 0)
				{
				error("numbers = " + numbers + "\n");
				error("columns = " + gd.N + "\n");
				error("Test User Data: Recognition File:\n The last recognition vector(1) is not complete\n");
				return 9;
				}

			return 0;
		}

		/// <summary>
		/// Reads two counts, n1 (output neurons) and m1 (output patterns), each required to be
		/// 1..1000000, then needs at least n1*m1 digits; more are accepted. With n1=3 and m1=4, 12
		/// or more digits pass.
		/// </summary>
		internal int bm_userdistDtest()
		{
			int ch;
			System.IO.Stream instream;
			long variables = 0;
			try
				{
				instream = new System.IO.FileStream(gd.UserDistfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException)
				{ error("Test User Data: Cannot Open User Distribution File\n"); return 1; }

			try
				{
				ch = instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: User Distribution File/Missing comment section :* ... *\n");
					return 2;
					}

				ch = instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: User Distribution File\n Comment Section: Missing second *\n");
					return 3;
					}

				string nt = "";
				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons \n");
					return 4;
					}
				while (!char.IsDigit((char)ch) && ch != -1)
					{
					ch = instream.ReadByte();
					if (ch == -1)
						{
						error("Test User Data: User Distribution File\n Specify the Number of Ouput Neurons\n");
						return 4;
						}
					}
				while (char.IsDigit((char)ch))
					{
					nt = nt + (char)ch;
					ch = instream.ReadByte();
					}
				if (!int.TryParse(nt, out gd.n1)) gd.n1 = -1;
				if (gd.n1 < 1 || gd.n1 > 1000000)
					{
					error("Test User Data: User Distribution File\n The number of ouput neurons, " + gd.n1 + ", is out of range\n");
					return 5;
					}

				// ch still holds the non-digit that ended n1, so reading on from the next byte
				// loses no digit.
				nt = "";
				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns \n");
					return 4;
					}
				while (!char.IsDigit((char)ch) && ch != -1)
					{
					ch = instream.ReadByte();
					if (ch == -1)
						{
						error("Test User Data: User Distribution File\n Specify the Number of Ouput Patterns\n");
						return 4;
						}
					}
				while (char.IsDigit((char)ch))
					{
					nt = nt + (char)ch;
					ch = instream.ReadByte();
					}
				if (!int.TryParse(nt, out gd.m1)) gd.m1 = -1;
				if (gd.m1 < 1 || gd.m1 > 1000000)
					{
					error("Test User Data: User Distribution File\n The number of ouput patterns, " + gd.m1 + ", is out of range\n");
					return 5;
					}

				if (ch == -1)
					{
					error("Test User Data: User Distribution File\n No Data\n");
					return 6;
					}

				variables = 0;
				while (ch != -1)
					{
					if (char.IsDigit((char)ch))
						variables++;
					ch = instream.ReadByte();
					}
				instream.Close();
				}
			catch (System.IO.IOException e)
				{
				error("I/O Exception: User Distribution File" + e + "\n");
				}

			if (variables < gd.n1 * gd.m1)
				{
				error("Test User Data: User Distribution File\n The last pattern is not complete\n");
				return 8;
				}

			return 0;
		}

		/// <summary>
		/// Same checks as bm_trainDtest; on success it also stores the number of vectors in
		/// rows.x1, so 18 digits with N=6 give 3.
		/// </summary>
		internal int bm_trainDtestUser1(abmParameter rows)
		{
			int ch;
			System.IO.Stream instream;
			long variables = 0;
			try
				{
				instream = new System.IO.FileStream(gd.Trainfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException)
				{ error("Test User Data: Cannot Open Training File\n"); return 1; }

			try
				{
				ch = instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Missing comment section :* ... *\n");
					return 2;
					}

				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Comment Section: Missing second *\n");
					return 3;
					}
				while (ch != '*' && ch != -1)
					ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/ Comment Section: Missing second *\n");
					return 3;
					}

				string nt = "";
				ch = instream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Neuron Number Section\n");
					return 4;
					}
				while (!char.IsDigit((char)ch) && ch != -1)
					{
					ch = instream.ReadByte();
					if (ch == -1)
						{
						error("Test User Data: Training File/Neuron Number Section\n");
						return 4;
						}
					}
				while (char.IsDigit((char)ch))
					{
					nt = nt + (char)ch;
					ch = instream.ReadByte();
					}
				if (!int.TryParse(nt, out gd.N)) gd.N = -1;
				if (gd.N < 6 || gd.N > 1000000)
					{
					error("Test User Data: Training File/Neuron Number Out of Range\n");
					return 5;
					}
				if (ch == -1)
					{
					error("Test User Data: Training File/No Data\n");
					return 6;
					}

				variables = 0;
				while (ch != -1)
					{
					if (char.IsDigit((char)ch))
						variables++;
					ch = instream.ReadByte();
					}
				instream.Close();
				}

			catch (System.IO.IOException e)
				{
				error("I/O Exception: Training File" + e + "\n");
				}

			if (variables == 0)
				{
				error("Test User Data: Training File/No Data\n");
				return 6;
				}

			long leftover = variables % gd.N;
			if (leftover != 0)
				{
				error("Test User Data: Training File:\n The last user vector(1) is not complete\n");
				return 8;
				}

			rows.x1 = (int)(variables / gd.N);
			return 0;
		}

		/// <summary>
		/// Runs the training-file checks while copying columns p.x1 through p.x1+p.x2-1 of each
		/// N-value vector into the user distribution file, one vector per line.
		/// </summary>
		internal int bm_trainDtestUser2(abmParameter p)
		{
			int ch;
			System.IO.Stream instream1, outstream;
			long variables = 0;
			try
				{
				instream1 = new System.IO.FileStream(gd.Trainfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException)
				{ error("Test User Data: Cannot Open Training File\n"); return 1; }
			try
				{
				// FileMode.Create replaces any existing file, and this happens before any input is
				// checked.
				outstream = new System.IO.FileStream(gd.UserDistfilename, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
				}
			catch (System.IO.IOException)
				{ error("Test User Data: Cannot Open Output Files.\n"); return 1; }

			try
				{
				ch = instream1.ReadByte();
				while (ch != '*' && ch != -1)
					ch = instream1.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Missing comment section :* ... *\n");
					return 2;
					}

				ch = instream1.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Comment Section: Missing second *\n");
					return 3;
					}
				while (ch != '*' && ch != -1)
					ch = instream1.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/ Comment Section: Missing second *\n");
					return 3;
					}

				string nt = "";
				ch = instream1.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Training File/Neuron Number Section\n");
					return 4;
					}
				while (!char.IsDigit((char)ch) && ch != -1)
					{
					ch = instream1.ReadByte();
					if (ch == -1)
						{
						error("Test User Data: Training File/Neuron Number Section\n");
						return 4;
						}
					}
				while (char.IsDigit((char)ch))
					{
					nt = nt + (char)ch;
					ch = instream1.ReadByte();
					}
				if (!int.TryParse(nt, out gd.N)) gd.N = -1;
				if (gd.N < 6 || gd.N > 1000000)
					{
					error("Test User Data: Training File/Neuron Number Out of Range\n");
					return 5;
					}
				if (ch == -1)
					{
					error("Test User Data: Training File/No Data\n");
					return 6;
					}

				// The header has the layout bm_userdistDtest reads: an empty "*\n*" comment
				// section, then p.x2 in the place of n1 and p.x3 in the place of m1.
				outstream.WriteByte((byte)'*');
				outstream.WriteByte(10);
				outstream.WriteByte((byte)'*');
				outstream.WriteByte(10);
				nt = "" + p.x2;
				for (int i = 0; i < nt.Length; i++)
					outstream.WriteByte((byte)nt.ToCharArray()[i]);
				outstream.WriteByte((byte)' ');
				nt = "" + p.x3;
				for (int i = 0; i < nt.Length; i++)
					outstream.WriteByte((byte)nt.ToCharArray()[i]);
				outstream.WriteByte(10);
				outstream.WriteByte(13);
				outstream.WriteByte(10);

				variables = 0;

				while (ch != -1)
					{
					if (char.IsDigit((char)ch))
						{
						// Column index within the current vector: with N=6, p.x1=2 and p.x2=3, the
						// row "012345" writes "234" and a line break after column 4.
						long position = variables % gd.N;
						if (position >= p.x1 && position < p.x1 + p.x2)
							outstream.WriteByte((byte)ch);
						if (position == p.x1 + p.x2 - 1)
							outstream.WriteByte(10);
						variables++;
						}
					ch = instream1.ReadByte();
					}
				instream1.Close();
				outstream.Close();
				}
			catch (System.IO.IOException e)
				{
				error("I/O Exception: Training File" + e + "\n");
				}

			if (variables == 0)
				{
				error("Test User Data: Training File/No Data\n");
				return 6;
				}

			long leftover = variables % gd.N;
			if (leftover != 0)
				{
				error("Test User Data: Training File:\n The last user vector(2) is not complete\n");
				return 8;
				}

			return 0;
		}

		/// <summary>
		/// Works like bm_recognitionDtest, but also requires the x run to start at the same column
		/// and have the same length in every vector that has one. It reports the run through p.x1
		/// (start column) and p.x2 (length), taken from the first vector; these are the fields
		/// bm_trainDtestUser2 uses to pick columns.
		/// </summary>
		internal int bm_recognitionDtestUser(abmParameter p)
		{
			int ch, i;
			System.IO.Stream inputStream;
			int numbers = 0;
			long count, positionx = -1, positionx2 = -2, x;
			x = 0;
			int numberx = -1;
			try
				{
				inputStream = new System.IO.FileStream(gd.recognition1, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException e)
				{ error("Test User Data: Cannot Open Recognition File\n" + e); return 1; }

			try
				{
				ch = inputStream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = inputStream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\n Missing comment section :* ... *\n");
					return 2;
					}

				ch = inputStream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = inputStream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\n Comment Section: Missing second *\n");
					return 3;
					}

				if (gd.N < 6 || gd.N > 1000000)
					{
					error("Test User Data: Training File/Neuron Number Out of Range\n");
					return 5;
					}

				ch = inputStream.ReadByte();
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\nNo Data\n");
					return 6;
					}
				while (!char.IsDigit((char)ch) && ch != 'x' && ch != -1)
					{
					ch = inputStream.ReadByte();
					}
				if (ch == -1)
					{
					error("Test User Data: Recognition File:\nNo Data\n");
					return 6;
					}

				numbers = 0;

				i = 1;
				while (ch != -1)
					{

					int start1 = 0;
					count = 0;
					positionx = -1;
					numberx = 0;
					while (count < gd.N && ch != -1)
						{
						switch (start1)
							{
							case 0:
								if (char.IsDigit((char)ch))
									{
									start1 = 0;
									numbers++;
									count++;
									}
								else if (ch == 'x')
									{
									start1 = 1;
									positionx = count;
									numberx++;
									numbers++;
									count++;
									}
								else
									start1 = 0;
								break;
							case 1:
								if (ch == 'x')
									{
									start1 = 1;
									numberx++;
									numbers++;
									count++;
									}
								else if (char.IsDigit((char)ch))
									{
									start1 = 2;
									numbers++;
									count++;
									}
								else
									start1 = 1;
								break;
							case 2:
								if ((char.IsDigit((char)ch)))
									{
									start1 = 2;
									numbers++;
									count++;
									}
								else if (ch == 'x')
									{
									error("Test User Data: Recognition File:\n xxx...xx must be together\n");
									return 8;
									}
								else
									start1 = 2;
								break;
							}
						ch = inputStream.ReadByte();
						}
					// The first vector sets the reference. If it has no 'x', p.x1 becomes -1 and
					// p.x2 0, and any later vector with an x run then fails.
					if (i == 1)
						{
						i = 0;
						positionx2 = positionx;
						x = numberx;
						p.x1 = (int)positionx;
						p.x2 = numberx;
						}
					else if (numberx != 0 || positionx != -1)
						{
						if (x != numberx || positionx2 != positionx)
							{
							error("Recognition File: xxx... must be in the same position for all rows. \n" + x + " " + numberx + "  " + positionx2 + "  " + positionx);
							p.x1 = -1;
							p.x2 = 0;
							return 5;
							}
						}
					}
				inputStream.Close();
				}
			catch (System.IO.IOException e)
				{
				error("I/O Exception: Recognition File" + e + "\n");
				}

			long leftover = numbers % gd.N;
			if (leftover != 0)
				{
				error("numbers = " + numbers + "\n");
				error("columnss = " + gd.N + "\n");

				error("Test User Data: Recognition File:\n The last recognition vector(2) is not complete\n");
				return 9;
				}

			return 0;
		}

		/// <summary>
		/// Appends rather than replaces, so several messages from one check, such as the remainder
		/// details, stay visible together.
		/// </summary>
		private void error(string errorMsg)
		{
			gd.appendText(errorMsg);
		}

		public string getAppletInfo()
		{
			return "http://vendor.example: What are you doing?";
		}

		public string toString()
		{
			return "http://vendor.example: What are you doing?";
		}
	}
}
