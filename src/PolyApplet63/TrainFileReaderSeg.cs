/*
 * Turns a training or retraining file into lists on the shared object gd. An Open method sets
 * gd.Instream, SkipComment passes the "* ... *" header and ReadN parses the neuron count into
 * gd.N. For each vector, ReadOneVector fills a digit buffer that InstallVector appends to
 * gd.bm_index, gd.bm_order and gd.bm_aux. Closing adds an EOL marker to bm_order, and Clear
 * empties all three lists. IOExceptions are caught and shown on gd.display rather than passed on.
 */
using System;
using Peldador.TransApplet80.NeuralNetInterface80;
using System.IO;
using System.Windows.Forms;

namespace Peldador.PolyApplet63
{
	class TrainFileReaderSeg
	{
		public TrainFileReaderSeg(NeuralNetParametersSeg gd)
		{
            
			this.gd = gd;
		}

		public void OpenTrainFile()
		{
			try
				{
				gd.Instream = new System.IO.FileStream(gd.Trainfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
			catch (System.IO.IOException)
				{ error("I/O Exception: Open Training File"); }

		}

		public void OpenRetrainFile()
		{
			try
				{
				gd.Instream = new System.IO.FileStream(gd.Retrainfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}

			catch (System.IO.IOException)
				{ error("I/O Exception: Open Retraining File"); }
		}

		/// <summary>
		/// Consumes bytes through the first '*' and then through the next one, leaving the stream
		/// just past the header; at end of file both loops stop at -1 without a message.
		/// </summary>
		public void SkipComment()
		{
			try
				{
				int ch;
				ch = gd.Instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = gd.Instream.ReadByte();
				ch = gd.Instream.ReadByte();
				while (ch != '*' && ch != -1)
					ch = gd.Instream.ReadByte();
				}
			catch (System.IO.IOException)
				{ error("I/O Exception: Read Train/Retraining File"); }

		}
		/// <summary>
		/// Only r == 1 reads anything. It skips to the first digit and takes the digit run, so "
		/// 64\n" sets gd.N to 64; with no digits before end of file gd.N keeps its old value.
		/// </summary>
		public void ReadN(int r)
		{
			string nt = "";

			if (r == 1)
				{
				try
					{
					char ch;
					ch = (char)gd.Instream.ReadByte();
					while (!char.IsDigit(ch) && ch != '\uffff')
						ch = (char)gd.Instream.ReadByte();
					while ((char.IsDigit(ch)))
						{
						nt = nt + ch;
						ch = (char)gd.Instream.ReadByte();
						}
					if (nt.Length == 0)
						{
						error("I/O Exception: Read Train/Retraining File");
						return;
						}
					gd.N = int.Parse(nt);
					}
				catch (System.IO.IOException)
					{ error("I/O Exception: Open Training/Retraining File"); }
				}

		}

		/// <summary>
		/// ch is the first symbol, already read by the caller; the other N-1 come from the stream
		/// with non-digit bytes skipped. '0' is inactive and 1-9 are counted: with N=6, ch='0' and
		/// "1 0 2 0 0" following, position becomes "010200" and 2 is returned.
		/// </summary>
		public int ReadOneVector(char ch, int sum1, char[] position)
		{
			int sum = 0;
			try
				{
				position[0] = '0';
				if (ch >= '1' && ch <= '9')
					{
					sum = sum + 1;
					position[0] = ch;
					}

				for (int i = 1; i < gd.N; i++)
					{
					int chI;
					chI = gd.Instream.ReadByte();
					while (((chI < '0') || (chI > '9')) && (chI != -1))
						chI = gd.Instream.ReadByte();
					if (chI == -1)
						setText("TrainClass: Vector incomplete!\n");
					else
						{
						position[i] = (char)chI;
						if (chI >= '1' && chI <= '9')
							sum++;
						}
					}
				sum1 = sum;
				}

			catch (System.IO.IOException)
				{ error("I/O Exception: Open Training/Retraining File"); }

			return sum;
		}

		public void InstallVector(int sum, char[] position)
		{
			// Records the vector with angle 0.
			InstallVector(sum, position, 0);
		}

		// gd.bm_aux gets the place of the vector, read back by RecognitionEngineSeg:
		// x start, y start, x length and y length of its active neurons (in the
		// symmetry block when one is set, else on the neuralW grid), and the angle
		public void InstallVector(int sum, char[] position, int angle)
		{
			// Each active neuron adds an (index, digit value) pair to bm_index and bm_order gets
			// the count, so "010200" adds 1,1,3,2 and then 2.
			for (int i = 0; i < gd.N; ++i)
				if (position[i] >= '1')
					{
					gd.bm_index.InsertAfter(i);
					gd.bm_index.InsertAfter(position[i] - '0');
					}
			gd.bm_order.InsertAfter(sum);

			bool block = gd.bm_SymxDim > 0;
			int start = block ? gd.bm_SymStart : 0, end = block ? gd.bm_SymEnd : gd.N - 1;
			int w = block ? gd.bm_SymxDim : gd.neuralW;
			int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
			// Bounding box with columns (i - start) % w and rows (i - start) / w: with no block,
			// neuralW=3 and "010200", neurons 1 and 3 give x 1 and 0, y 0 and 1, so aux gets
			// 0,0,2,2.
			for (int i = start; i <= end; i++)
				if (position[i] >= '1')
					{
					x0 = Math.Min(x0, (i - start) % w); x1 = Math.Max(x1, (i - start) % w);
					y0 = Math.Min(y0, (i - start) / w); y1 = Math.Max(y1, (i - start) / w);
					}
			// With no active neuron x1 and y1 stay -1; resetting the starts records 0,0,0,0
			// instead of int.MaxValue starts.
			if (x1 < 0) x0 = y0 = 0;
			gd.bm_aux.InsertAfter(x0);
			gd.bm_aux.InsertAfter(y0);
			gd.bm_aux.InsertAfter(x1 - x0 + 1);
			gd.bm_aux.InsertAfter(y1 - y0 + 1);
			gd.bm_aux.InsertAfter(angle);
		}

		public void CloseTrainFile()
		{
			try
				{
				gd.Instream.Close();
				}
			catch (System.IO.IOException)
				{ error("I/O Exception: Close Training File"); }
			// The EOL entry ends bm_order's list of per-vector counts.
			gd.bm_order.InsertAfter(NeuralNetParametersSeg.EOL);

		}

		public void CloseRetrainFile()
		{
			try
				{
				gd.Instream.Close();
				}

			catch (System.IO.IOException)
				{ error("I/O Exception: Close Retraining File"); }
			gd.bm_order.InsertAfter(NeuralNetParametersSeg.EOL);
		}

		public void Clear()
		{
			gd.bm_order.Clear();
			gd.bm_index.Clear();
			gd.bm_aux.Clear();

		}

        private NeuralNetParametersSeg gd;

		private void error(string errorMsg)
		{
			setText(errorMsg);

		}

		public string getAppletInfo()
		{
			return "http://vendor.example: What are you doing?";
		}

		public string toString()
		{
			return "http://vendor.example: What are you doing?";
		}
		private void appendText(string s)
		{
			gd.appendText(s);
		}
		/// <summary>
		/// Replaces the display text, so each message hides the one before.
		/// </summary>
		private void setText(string s)
		{
			gd.display.Text = s;
		}
	}
}
