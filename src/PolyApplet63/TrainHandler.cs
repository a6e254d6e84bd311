/*
 * Trains from a training or retraining file, or from a single caller-supplied vector, and after
 * each vector is installed applies one symmetry routine chosen by a code from 1 to 6.
 * TrainFileReader reads and installs records into gd's lists, SymmetryTrainer applies the chosen
 * symmetry, and UserDataTest checks a file before it is read; all three share the same gd.
 * Retraining and hretrain33 first move the gd.bm_order and gd.bm_index cursors past the existing
 * entries before installing more.
 */
using System;
using System.IO;
using Peldador.TransApplet80.NeuralNetInterface80;
namespace Peldador.PolyApplet63
{
	internal class TrainHandler
	{
		/// <summary>
		/// Codes accepted by SymmetryTrain; any other value applies no symmetry.
		/// </summary>
		public const int SymxTranslation1D = 1;
		public const int SymxScaling1D = 2;
		public const int SymxyTranslation2D = 3;
		public const int SymxyScaling2D = 4;
		public const int SymzRotate2D = 5;
		public const int SymzRotatexyScaling2D = 6;
		private NeuralNetParameters gd;
		private TrainFileReader trn;
		private SymmetryTrainer sh;
		private UserDataTest tu;
		public TrainHandler(NeuralNetParameters gd)
		{
			this.gd = gd;
			this.trn = new TrainFileReader(gd);
			this.tu = new UserDataTest(gd);
			this.sh = new SymmetryTrainer(gd);
		}
		/// <summary>
		/// Dispatches one installed vector to the SymmetryTrainer method for iSym; values outside 1
		/// to 6 do nothing.
		/// </summary>
		public void SymmetryTrain(int iSym, int sum, char[] position)
		{
			switch (iSym)
			{
			case 1:
				this.sh.bm_SymxTranslation1D(sum, position);
				break;
			case 2:
				this.sh.bm_SymxScaling1D(sum, position);
				break;
			case 3:
				this.sh.bm_Symxytranslation2D(sum, position);
				break;
			case 4:
				this.sh.bm_SymxyScaling2D(sum, position);
				break;
			case 5:
				this.sh.bm_SymzRotate2D(sum, position);
				break;
			case 6:
				this.sh.bm_SymzRotatexyScaling2D(sum, position);
				break;
			}
		}
		/// <summary>
		/// Returns 1 if the file test fails, 2 if N exceeds the 1000000-entry buffer, otherwise 0,
		/// including after an I/O error, which is only reported.
		/// </summary>
		public int bm_trainSym(int iSym)
		{
			char[] position = new char[1000000];
			if (this.tu.bm_trainDtest() != 0)
			{
				this.error("Training Class: Please Test Training File");
				return 1;
			}
			this.trn.OpenTrainFile();
			// Clear runs here but not in bm_retrain, which keeps the existing training.
			this.trn.Clear();
			this.trn.SkipComment();
			this.trn.ReadN(1);
			if (this.gd.N > 1000000)
			{
				this.trn.CloseTrainFile();
				return 2;
			}
			try
			{
				int i;
				// Records start only at a digit here; unlike recognition files, 'x' is not a
				// record start.
				for (i = this.gd.Instream.ReadByte(); (i < 48 || i > 57) && i != -1; i = this.gd.Instream.ReadByte())
				{
				}
				while (i != -1)
				{
					int sum = this.trn.ReadOneVector((char)i, 0, position);
					this.trn.InstallVector(sum, position);
					// The next record's first byte is found before SymmetryTrain runs, but sum and
					// position still belong to the record just installed.
					for (i = this.gd.Instream.ReadByte(); (i < 48 || i > 57) && i != -1; i = this.gd.Instream.ReadByte())
					{
					}
					this.SymmetryTrain(iSym, sum, position);
				}
			}
			catch (IOException)
			{
				this.error("I/O Exception: Open Training/Retraining File");
			}
			this.trn.CloseTrainFile();
			return 0;
		}
		/// <summary>
		/// Returns 1 on a failed file test, 2 without existing training, 3 if the file's N differs
		/// from the trained N (gd.N is restored first), else 0.
		/// </summary>
		public int bm_retrain(int iSym)
		{
			char[] position = new char[1000000];
			int previousN = this.gd.N; // the trained N: the file test sets gd.N from the new file
			if (this.tu.bm_trainDtest() != 0)
			{
				this.error("Training Class: Please Test Retraining File");
				return 1;
			}
			if (this.gd.bm_order.IsEmpty())
			{
				return 2;
			}
			this.trn.OpenRetrainFile();
			this.gd.bm_order.Reset();
			this.gd.bm_index.Reset();
			int count;
			// Each bm_order entry is a count, and bm_index moves twice that many places for it;
			// example: entries 3 and 2 move bm_index by 6 and then 4.
			while ((count = this.gd.bm_order.CurrentItem()) != NeuralNetParameters.EOL)
			{
				this.gd.bm_order.Advance();
				this.gd.bm_index.AdvanceN(count * 2);
			}
			this.gd.bm_order.backN(1);
			this.gd.bm_index.backN(1);
			this.trn.SkipComment();
			this.trn.ReadN(1);
			if (this.gd.N != previousN)
			{
				this.gd.N = previousN;
				this.trn.CloseRetrainFile();
				return 3;
			}
			try
			{
				int i;
				for (i = this.gd.Instream.ReadByte(); (i < 48 || i > 57) && i != -1; i = this.gd.Instream.ReadByte())
				{
				}
				while (i != -1)
				{
					int sum = this.trn.ReadOneVector((char)i, 0, position);
					this.trn.InstallVector(sum, position);
					for (i = this.gd.Instream.ReadByte(); (i < 48 || i > 57) && i != -1; i = this.gd.Instream.ReadByte())
					{
					}
					this.SymmetryTrain(iSym, sum, position);
				}
			}
			catch (IOException)
			{
				this.error("I/O Exception: Open Training/Retraining File");
			}
			this.trn.CloseRetrainFile();
			return 0;
		}
		/// <summary>
		/// Trains on one in-memory vector: clears, installs, applies symmetry, then appends EOL to
		/// bm_order; always returns true.
		/// </summary>
		public bool htrain33(int iSym, int sum, char[] position)
		{
			this.trn.Clear();
			this.trn.InstallVector(sum, position);
			this.SymmetryTrain(iSym, sum, position);
			this.gd.bm_order.InsertAfter(NeuralNetParameters.EOL);
			return true;
		}
		/// <summary>
		/// Adds one vector to existing training, placing the cursors as bm_retrain does, then
		/// installs, applies symmetry and appends EOL; always returns true.
		/// </summary>
		public bool hretrain33(int iSym, int sum, char[] position)
		{
			this.gd.bm_order.Reset();
			this.gd.bm_index.Reset();
			int cur;
			while ((cur = this.gd.bm_order.CurrentItem()) != NeuralNetParameters.EOL)
			{
				this.gd.bm_order.Advance();
				this.gd.bm_index.AdvanceN(cur * 2);
			}
			this.gd.bm_order.backN(1);
			this.gd.bm_index.backN(1);
			this.trn.InstallVector(sum, position);
			this.SymmetryTrain(iSym, sum, position);
			this.gd.bm_order.InsertAfter(NeuralNetParameters.EOL);
			return true;
		}
		/// <summary>
		/// Appends to the display, unlike RecognitionHandlerSeg.error, which replaces its text.
		/// </summary>
		private void error(string errorMsg)
		{
			this.gd.appendText(errorMsg);
		}
		public string getAppletInfo()
		{
			return "http://peldador.com: What are you doing?";
		}
		public string toString()
		{
			return "http://peldador.com: What are you doing?";
		}
	}
}
