/*
 * Scores records from a recognition file, or single vectors supplied by the caller, against
 * trained data, and writes the results to an output stream held in gd. Most file-driven methods
 * follow one sequence: check the recognition file through UserDataTestSeg, open the recognition
 * and output files through RecognitionEngineSeg, and stop if gd.bm_order holds no training. They
 * then write two line feeds, skip the header comment, and read records one at a time, scoring each
 * with an engine test method and printing it. The engine and the tester are built on the same gd,
 * so stream handles, N and training data set by one are seen by the others. The int-returning file
 * methods report status codes: 0 success, 1 file test or open failure, 2 no training data, 3 I/O
 * error, 4 user distance test failure, 6 empty recognition file.
 */
using System;
using Peldador.TransApplet80.NeuralNetInterface80;
using System.IO;
namespace Peldador.PolyApplet63
{
	/// <summary>
	/// Holds one engine and one tester built on the same parameters object; the file-driven methods
	/// read and write through gd.InstreamR and gd.Outstream rather than through streams of their
	/// own.
	/// </summary>
	internal class RecognitionHandlerSeg
	{
		/// <summary>
		/// Shared parameters: N, the training lists, the input and output streams and the display
		/// all come from here.
		/// </summary>
		private NeuralNetParametersSeg gd;
		private RecognitionEngineSeg MyRecognition;
		private UserDataTestSeg tu;
		public RecognitionHandlerSeg(NeuralNetParametersSeg gd)
		{
			this.gd = gd;
			this.MyRecognition = new RecognitionEngineSeg(gd);
			this.tu = new UserDataTestSeg(gd);
		}
		/// <summary>
		/// Replaces the display text with the message, so each call overwrites the previous one,
		/// including the progress messages in the image loops.
		/// </summary>
		private void error(string errorMsg)
		{
			this.setText(errorMsg);
		}
		/// <summary>
		/// Scores every record of the recognition file: rectype 0 selects VectorTest1EFast and any
		/// other value PolyVectorTest1EFast; each scored record is printed with VectorPrintB and
		/// followed by a line feed.
		/// </summary>
		public int bm_recognition1EFast(int rectype)
		{
			// Scratch buffer for one record; ReadOneVector fills it, so a record must fit in 65000
			// chars.
			char[] vector = new char[65000];
			int ones = 0;
			// The file test runs before any file is opened; a nonzero result stops here with code
			// 1.
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			// An empty training order list means nothing has been trained, so no record could be
			// scored.
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			// Moves InstreamR past the leading comment so the scan below starts in data.
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				// Skips bytes until an ASCII digit (48 to 57), 'x' (120) or end of stream (-1);
				// that first byte is handed to ReadOneVector, which reads the rest of the record.
				for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				// Reaching the end before any record start means the file has no data, giving code
				// 6.
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				while (i != -1)
				{
					this.MyRecognition.ReadOneVector(i, vector);
					// Length is set by ReadOneVector; a record whose segment is empty is not
					// scored but still gets a line feed in the output.
					if (this.MyRecognition.Length > 0)
					{
						// The count returned by VectorGenerate1 is what the test receives as ones.
						ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, vector);
						long weight;
						if (rectype == 0)
						{
							weight = this.MyRecognition.VectorTest1EFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector);
						}
						else
						{
							weight = this.MyRecognition.PolyVectorTest1EFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector);
						}
						this.MyRecognition.VectorPrintB(this.MyRecognition.count, weight, vector);
					}
					this.gd.Outstream.WriteByte(10);
					// Same scan as before the loop, finding the first byte of the next record;
					// when it yields -1 the loop ends.
					for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				// The streams are closed only on normal completion; an IOException returns 3 from
				// the catch.
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		/// <summary>
		/// Same flow as bm_recognition1EFast, but every record is scored with VectorTest1EFast31
		/// whatever rectype is, and a record may begin only with '0', '1' or 'x'.
		/// </summary>
		public int bm_recognition1EFast31(int rectype)
		{
			// These two calls on gd run before the file test, so they take effect even when the
			// method returns early.
			this.gd.abm31a1();
			this.gd.abm31b1();
			char[] vector = new char[65000];
			int ones = 0;
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				// Only bytes 48, 49 ('0', '1') or 120 ('x') count as a record start here; other
				// digits are skipped like separators.
				for (i = this.gd.InstreamR.ReadByte(); i != 48 && i != 49 && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				// Counts scored records only, for the progress message; records with an empty
				// segment do not advance it.
				int imageNumber = 1;
				while (i != -1)
				{
					this.MyRecognition.ReadOneVector(i, vector);
					if (this.MyRecognition.Length > 0)
					{
						ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, vector);
						long value = this.MyRecognition.VectorTest1EFast31(this.MyRecognition.start, this.MyRecognition.Length, ones, vector);
						this.MyRecognition.VectorPrintB(this.MyRecognition.count, value, vector);
						this.error("Processing image # " + imageNumber + "\n");
						imageNumber++;
					}
					this.gd.Outstream.WriteByte(10);
					for (i = this.gd.InstreamR.ReadByte(); i != 48 && i != 49 && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		/// <summary>
		/// Same flow as bm_recognition1EFast, with VectorTest1BFast or PolyVectorTest1BFast chosen
		/// by rectype.
		/// </summary>
		public int bm_recognition1BFast(int rectype)
		{
			char[] vector = new char[65000];
			int ones = 0;
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				while (i != -1)
				{
					this.MyRecognition.ReadOneVector(i, vector);
					if (this.MyRecognition.Length > 0)
					{
						ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, vector);
						long weight;
						if (rectype == 0)
						{
							weight = this.MyRecognition.VectorTest1BFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector);
						}
						else
						{
							weight = this.MyRecognition.PolyVectorTest1BFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector);
						}
						this.MyRecognition.VectorPrintB(this.MyRecognition.count, weight, vector);
					}
					this.gd.Outstream.WriteByte(10);
					for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		/// <summary>
		/// Scores one in-memory vector instead of a file; its segment is the first run of 'x'
		/// characters within the first gd.N entries of possibility. Returns the weight, or -1 when
		/// the output file cannot be opened or no 'x' is found, 2 without training data and 3 when
		/// closing the output fails.
		/// </summary>
		public long bm_recognition1BFast(int rectype, char[] possibility)
		{
			long result = -1L;
			int ones = 0;
			int length;
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2L;
			}
			// length briefly holds the open status, where 1 means failure.
			length = this.MyRecognition.OpenOutputFile();
			if (length == 1)
			{
				return -1L;
			}
			int pos = 0;
			// Example: N = 6 and "01xx10" stop here at pos 2; the loop below advances pos to 4, so
			// start = 2 and length = 2.
			while (pos < this.gd.N && possibility[pos] != 'x')
			{
				pos++;
			}
			if (pos >= this.gd.N)
			{
				return -1L;
			}
			int start = pos;
			for (pos++; pos < this.gd.N && possibility[pos] == 'x'; pos++)
			{
			}
			length = pos - start;
			if (length > 0)
			{
				// The engine's start and Length are set directly because ReadOneVector, which sets
				// them on the file path, is not used.
				this.MyRecognition.start = start;
				this.MyRecognition.Length = length;
				ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, possibility);
				if (rectype == 0)
				{
					result = this.MyRecognition.VectorTest1BFast(this.MyRecognition.start, this.MyRecognition.Length, ones, possibility);
				}
				else
				{
					result = this.MyRecognition.PolyVectorTest1BFast(this.MyRecognition.start, this.MyRecognition.Length, ones, possibility);
				}
				this.MyRecognition.VectorPrintB(this.MyRecognition.count, result, possibility);
			}
			try
			{
				// The output stream opened above is closed on every path that reaches here; a
				// close failure returns 3 instead of the weight.
				this.gd.Outstream.Close();
				return result;
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Recognition Class " + ex + "\n");
			}
			return 3L;
		}
		/// <summary>
		/// Counterpart of the overload above using VectorTest1EFast or PolyVectorTest1EFast, with
		/// the same segment search and return values.
		/// </summary>
		public long bm_recognition1EFast(int rectype, char[] possibility)
		{
			long result = -1L;
			int ones = 0;
			int length;
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2L;
			}
			length = this.MyRecognition.OpenOutputFile();
			if (length == 1)
			{
				return -1L;
			}
			int pos = 0;
			while (pos < this.gd.N && possibility[pos] != 'x')
			{
				pos++;
			}
			if (pos >= this.gd.N)
			{
				return -1L;
			}
			int start = pos;
			for (pos++; pos < this.gd.N && possibility[pos] == 'x'; pos++)
			{
			}
			length = pos - start;
			if (length > 0)
			{
				this.MyRecognition.start = start;
				this.MyRecognition.Length = length;
				ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, possibility);
				if (rectype == 0)
				{
					result = this.MyRecognition.VectorTest1EFast(this.MyRecognition.start, this.MyRecognition.Length, ones, possibility);
				}
				else
				{
					result = this.MyRecognition.PolyVectorTest1EFast(this.MyRecognition.start, this.MyRecognition.Length, ones, possibility);
				}
				this.MyRecognition.VectorPrintB(this.MyRecognition.count, result, possibility);
			}
			try
			{
				this.gd.Outstream.Close();
				return result;
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Recognition Class " + ex + "\n");
			}
			return 3L;
		}
		/// <summary>
		/// Like bm_recognition1EFast, but scores with VectorTestUserEFast or
		/// PolyVectorTestUserEFast and a last argument of 1; bm_userdistDtest must pass (else 4),
		/// checked after the files are open and training data is found.
		/// </summary>
		public int bm_recognitionUser(int rectype)
		{
			long weight = 0L;
			char[] vector = new char[65000];
			int ones = 0;
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			if (this.tu.bm_userdistDtest() != 0)
			{
				return 4;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				while (i != -1)
				{
					this.MyRecognition.ReadOneVector(i, vector);
					if (this.MyRecognition.Length > 0)
					{
						ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, vector);
						if (rectype == 0)
						{
							weight = this.MyRecognition.VectorTestUserEFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector, 1);
						}
						else
						{
							weight = this.MyRecognition.PolyVectorTestUserEFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector, 1);
						}
						this.MyRecognition.VectorPrintB(this.MyRecognition.count, weight, vector);
					}
					this.gd.Outstream.WriteByte(10);
					for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		/// <summary>
		/// Same as bm_recognitionUser with a last argument of 0, but the user distance test runs
		/// first, so its failure returns 4 before any file is opened.
		/// </summary>
		public int bm_recognitionUser1(int rectype)
		{
			long weight = 0L;
			char[] vector = new char[65000];
			int ones = 0;
			if (this.tu.bm_userdistDtest() != 0)
			{
				return 4;
			}
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				while (i != -1)
				{
					this.MyRecognition.ReadOneVector(i, vector);
					if (this.MyRecognition.Length > 0)
					{
						ones = this.MyRecognition.VectorGenerate1(this.MyRecognition.start, vector);
						if (rectype == 0)
						{
							weight = this.MyRecognition.VectorTestUserEFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector, 0);
						}
						else
						{
							weight = this.MyRecognition.PolyVectorTestUserEFast(this.MyRecognition.start, this.MyRecognition.Length, ones, vector, 0);
						}
						this.MyRecognition.VectorPrintB(this.MyRecognition.count, weight, vector);
					}
					this.gd.Outstream.WriteByte(10);
					for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		/// <summary>
		/// Retrieval pass: each record is read with RetrievalRead and prepared by
		/// VectorRetrievalInit; when that returns a positive count it is scored by VectorTest and
		/// printed by RetrievalPrint. No line feed is written between records, unlike the
		/// recognition passes.
		/// </summary>
		public int bm_retrieval1(int rectype)
		{
			char[] vector = new char[65000];
			int ones = 0;
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				for (i = this.gd.InstreamR.ReadByte(); i != 48 && i != 49 && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				while (i != -1)
				{
					this.MyRecognition.RetrievalRead(i, vector);
					// status still holds the result of OpenOutputFile here, which cannot be 1 at
					// this point.
					ones = this.MyRecognition.VectorRetrievalInit(status, vector);
					if (ones > 0)
					{
						this.MyRecognition.RetrievalPrint(0L, this.MyRecognition.VectorTest(ones, vector), vector);
					}
					for (i = this.gd.InstreamR.ReadByte(); i != 48 && i != 49 && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		/// <summary>
		/// Retrieval pass that also reports hits: for each record with a positive VectorTest
		/// weight, its zero-based record index goes to imgPos and the weight to imgWeight, in file
		/// order. A -1 pair ends the list, so both arrays need room for one more entry than the
		/// number of hits.
		/// </summary>
		public int bm_retrieval2(int[] imgPos, long[] imgWeight)
		{
			char[] vector = new char[65000];
			int ones = 0;
			int imageIndex = 0;
			int hits = 0;
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			int status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				// Closes the current output stream and recreates gd.Outputfilename with
				// File.Create, which truncates existing content; a failure is shown but does not
				// stop the method.
				this.gd.Outstream.Close();
				this.gd.Outstream = File.Create(this.gd.Outputfilename);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Open Output File:\n" + ex.ToString());
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Output File" + ex2 + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			int i;
			try
			{
				for (i = this.gd.InstreamR.ReadByte(); i != 48 && i != 49 && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				int imageNumber = 1;
				while (i != -1)
				{
					this.MyRecognition.RetrievalRead(i, vector);
					ones = this.MyRecognition.VectorRetrievalInit(status, vector);
					if (ones > 0)
					{
						long weight = this.MyRecognition.VectorTest(ones, vector);
						this.MyRecognition.RetrievalPrint(0L, weight, vector);
						if (weight > 0L)
						{
							// Example: if records 0 and 2 score 5 and 9 and record 1 scores 0,
							// imgPos becomes 0, 2, -1 and imgWeight 5, 9, -1.
							imgPos[hits] = imageIndex;
							imgWeight[hits] = weight;
							hits++;
						}
						this.error("Processing image # " + imageNumber + "\n");
						imageNumber++;
					}
					for (i = this.gd.InstreamR.ReadByte(); i != 48 && i != 49 && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
					// Counts every record, scored or not, so imgPos values are positions in the
					// file rather than among scored records.
					imageIndex++;
				}
				this.gd.InstreamR.Close();
			}
			catch (IOException ex3)
			{
				this.error("I/O Exception: Recognition Class " + ex3 + "\n");
				return 3;
			}
			imgPos[hits] = -1;
			imgWeight[hits] = -1L;
			return 0;
		}
		/// <summary>
		/// Scores a caller-built vector with VectorTest, with no file access; returns -2 without
		/// training data, 0 when ones is not positive, otherwise the weight narrowed to int.
		/// </summary>
		public int bm_retrieval33(char[] position, int ones)
		{
			long weight = 0L;
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return -2;
			}
			if (ones > 0)
			{
				weight = this.MyRecognition.VectorTest(ones, position);
			}
			return (int)weight;
		}
		/// <summary>
		/// Long-valued counterpart of bm_retrieval33 that scores with PolyVectorTestError,
		/// returning -2 without training data and 0 when ones is not positive.
		/// </summary>
		public long bm_retrieval42(char[] position, int ones)
		{
			long weight = 0L;
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return -2L;
			}
			if (ones > 0)
			{
				weight = this.MyRecognition.PolyVectorTestError(ones, position);
			}
			return weight;
		}
		/// <summary>
		/// For each record, searches for segment bits that raise the VectorTest weight: rectype is
		/// the number of random restarts, each followed by a bit-by-bit climb. Each restart writes
		/// the full vector, a tab and the best weight seen so far for that record.
		/// </summary>
		public int bm_mostlikely(int rectype)
		{
			Random random = new Random();
			int idx;
			int bit;
			int status;
			long weight = 0L;
			long best = 0L;
			long maxWeight = 0L;
			char[] vector = new char[65000];
			// previous holds the last chosen bit per position, used to notice when the climb stops
			// changing anything.
			char[] previous = new char[65000];
			int ones = 0;
			if (this.tu.bm_recognitionDtest() != 0)
			{
				return 1;
			}
			status = this.MyRecognition.OpenRecognitionFile();
			if (status == 1)
			{
				return 1;
			}
			status = this.MyRecognition.OpenOutputFile();
			if (status == 1)
			{
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				this.error("No Training Data\n");
				return 2;
			}
			try
			{
				this.gd.Outstream.WriteByte(10);
				this.gd.Outstream.WriteByte(10);
			}
			catch (IOException ex)
			{
				this.error("I/O Exception: Output File" + ex + "\n");
				return 3;
			}
			this.MyRecognition.SkipComment();
			try
			{
				int i;
				for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
				{
				}
				if (i == -1)
				{
					this.error("Recognition Class: Recognition File:\nNo Data\n");
					return 6;
				}
				while (i != -1)
				{
					// Reset once per record, not per restart, so the printed value is the largest
					// weight over all restarts of this record so far.
					maxWeight = 0L;
					this.MyRecognition.ReadOneVector(i, vector);
					if (this.MyRecognition.Length > 0)
					{
						for (int j = 0; j < rectype; j++)
						{
							// These draws are discarded; they only advance the generator.
							for (idx = 0; idx < 100; idx++)
							{
								status = random.Next();
							}
							do
							{
								// Random.Next never returns a negative value, so this runs once;
								// bit % 2 gives 0 or 1.
								bit = random.Next();
							}
							while (bit < 0);
							// Every segment position gets the same starting bit, so each restart
							// begins from all '0' or all '1'.
							for (idx = this.MyRecognition.start; idx < this.MyRecognition.start + this.MyRecognition.Length; idx++)
							{
								vector[idx] = (char)(bit % 2 + 48);
							}
							// Called on both buffers before the climb starts.
							this.MyRecognition.VectorInit(vector, previous);
							bool running = true;
							int unchanged = 0;
							long[] scores = new long[2];
							// offset walks the segment cyclically; each step decides one position.
							int offset = 0;
							status = 1;
							while (running)
							{
								scores[0] = (scores[1] = 0L);
								for (int k = 0; k <= 1; k++)
								{
									vector[this.MyRecognition.start + offset] = (char)(k + 48);
									ones = 0;
									// ones counts every character from '1' upward across all N
									// entries, not just the segment, and is recomputed for each
									// trial bit.
									for (idx = 0; idx < this.gd.N; idx++)
									{
										if (vector[idx] >= '1')
										{
											ones++;
										}
									}
									weight = this.MyRecognition.VectorTest(ones, vector);
									scores[k] = weight;
								}
								// A tie keeps '1'.
								if (scores[0] > scores[1])
								{
									vector[this.MyRecognition.start + offset] = '0';
									best = scores[0];
								}
								else
								{
									vector[this.MyRecognition.start + offset] = '1';
									best = scores[1];
								}
								if (best > maxWeight)
								{
									maxWeight = best;
								}
								// unchanged counts consecutive positions whose chosen bit matched
								// previous; any change resets it to 0.
								if (vector[this.MyRecognition.start + offset] != previous[this.MyRecognition.start + offset])
								{
									previous[this.MyRecognition.start + offset] = vector[this.MyRecognition.start + offset];
									unchanged = 0;
								}
								else
								{
									unchanged++;
								}
								// Example: with Length 3, three positions in a row that keep their
								// bit end the climb, since a full cycle has changed nothing.
								if (unchanged == this.MyRecognition.Length || status == 1000)
								{
									running = false;
								}
								offset = (offset + 1) % this.MyRecognition.Length;
								status++;
								status++;
							}
							// PrintNewLine1 gets each index after its character is written, so it
							// can break lines within the vector.
							for (idx = 0; idx < this.gd.N; idx++)
							{
								this.gd.Outstream.WriteByte((byte)vector[idx]);
								this.MyRecognition.PrintNewLine1(idx);
							}
							// string.Concat on a long yields its decimal text, written byte by
							// byte after a tab byte.
							string text = string.Concat(maxWeight);
							this.gd.Outstream.WriteByte(9);
							for (int k = 0; k < text.Length; k++)
							{
								this.gd.Outstream.WriteByte((byte)text.ToCharArray()[k]);
							}
							this.gd.Outstream.WriteByte(10);
							// A maximum of 0 means no trial scored above zero; a fixed text line
							// is written after the result.
							if (maxWeight == 0L)
							{
								this.gd.Outstream.WriteByte(99);
								this.gd.Outstream.WriteByte(97);
								this.gd.Outstream.WriteByte(110);
								this.gd.Outstream.WriteByte(110);
								this.gd.Outstream.WriteByte(111);
								this.gd.Outstream.WriteByte(116);
								this.gd.Outstream.WriteByte(32);
								this.gd.Outstream.WriteByte(98);
								this.gd.Outstream.WriteByte(101);
								this.gd.Outstream.WriteByte(32);
								this.gd.Outstream.WriteByte(99);
								this.gd.Outstream.WriteByte(108);
								this.gd.Outstream.WriteByte(97);
								this.gd.Outstream.WriteByte(115);
								this.gd.Outstream.WriteByte(115);
								this.gd.Outstream.WriteByte(105);
								this.gd.Outstream.WriteByte(102);
								this.gd.Outstream.WriteByte(105);
								this.gd.Outstream.WriteByte(101);
								this.gd.Outstream.WriteByte(100);
								this.gd.Outstream.WriteByte(46);
								this.gd.Outstream.WriteByte(10);
							}
						}
					}
					for (i = this.gd.InstreamR.ReadByte(); (i < 48 || i > 57) && i != 120 && i != -1; i = this.gd.InstreamR.ReadByte())
					{
					}
				}
				this.gd.InstreamR.Close();
				this.gd.Outstream.Close();
			}
			catch (IOException ex2)
			{
				this.error("I/O Exception: Recognition Class " + ex2 + "\n");
				return 3;
			}
			return 0;
		}
		public string getAppletInfo()
		{
			return "http://peldador.com: What are you doing?";
		}
		/// <summary>
		/// A plain method named in lower case, so it does not override Object.ToString.
		/// </summary>
		public string toString()
		{
			return "http://peldador.com: What are you doing?";
		}
		private void appendText(string s)
		{
			this.gd.appendText(s);
		}
		/// <summary>
		/// Writes straight to the display control's Text through gd.
		/// </summary>
		private void setText(string s)
		{
			this.gd.display.Text = s;
		}
	}
}
