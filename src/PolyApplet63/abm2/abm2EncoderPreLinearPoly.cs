/*
 * Turns one predictor data file into the four neural text files by sliding a window of Trend
 * consecutive rows over it. Each training line joins Trend rows, oldest first, taken from a ring
 * of Trend * N values, so lRow rows give lRow - Trend + 1 training lines. The first Trend rows
 * form the single retraining line, and every row is copied to the user distribution text. The
 * recognition line holds the last Trend - 1 rows followed by N placeholder fields for the row to
 * be predicted. Values are scaled with precisionPoly and written through the getStringPoly family
 * on the shared abm2Main.
 */
using System.Text;
namespace Peldador.PolyApplet63.abm2
{
	internal class abm2EncoderPreLinearPoly
	{
		private bool canPrint;
		private abm2Main a;
        private abm2DataCovert decisionMakerAbmTrain;
		public abm2EncoderPreLinearPoly(abm2Main a1)
		{
			a = a1;
   			decisionMakerAbmTrain = new abm2DataCovert(a.display, a.MAXROWS);
		}
		internal bool setFile()
		{
			bool b = this.decisionMakerAbmTrain.setFile(a.PredictorTrainName);
			if (!b)
			{
				this.a.appendText("Predictor training file fail!\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Only the training file is scanned, since the predictor reads no separate recognition
		/// file.
		/// </summary>
		internal bool preprocessing(int bm_mode)
		{
			bool b = this.decisionMakerAbmTrain.dataPreProcessingLinear(a.Emptyfield);
			if (!b)
			{
				this.a.appendText("Predictor train file preprocessing fail!\n");
				return false;
			}
			return true;
		}
		private void init()
		{
			this.a.abmTrainText[0] = new StringBuilder();
			this.a.abmRetrainText = new StringBuilder();
			this.a.abmRecognitionText = new StringBuilder();
			this.a.abmUserDistributionText = new StringBuilder();  
            this.a.abmTrainText[0].Append("*" + (char)13 + "\n*" + (char)13 + "\n");
			this.a.abmRetrainText.Append("*" + (char)13 + "\n*" + (char)13 + "\n");
			this.a.abmRecognitionText.Append("*" + (char)13 + "\n*" + (char)13 + "\n");
			this.a.abmUserDistributionText.Append("*" + (char)13 + "\n*" + (char)13 + "\n");
		}
		internal bool predictorPolyLinear(int bm_mode)
		{
			bool b = this.setFile();
			if (!b)
			{
				return false;
			}
			b = this.preprocessing(bm_mode);
			if (!b)
			{
				return false;
			}
			this.init();
			this.decisionMakerAbmTrain.reset();
			b = this.decisionMakerAbmTrain.testTrainHeader();
			if (!b)
			{
				return false;
			}
			int N;
			int lRow;

			N = this.decisionMakerAbmTrain.N;
			lRow = (int)this.decisionMakerAbmTrain.lRow;
			// At least Trend rows are needed to fill one window; with fewer, no training line
			// could be built.
			if (lRow < this.a.Trend)
			{
				this.a.appendText("Data file error: fewer rows than Trend = " + this.a.Trend + "!\n");
				return false;
			}

			this.a.nRows = lRow;
			this.a.nColumn = N;
			this.a.bm_arraymax = this.decisionMakerAbmTrain.bm_arraymax;
			this.a.bm_arraymin = this.decisionMakerAbmTrain.bm_arraymin;
			int precisionp = this.a.precisionPoly;//precision * polynomial order
			int trend = this.a.Trend;
			int nNumber;
			//output
			nNumber = N * trend;
			this.a.abmTrainText[0].Append(nNumber + "" + (char)13 + "\n");
			this.a.abmRetrainText.Append(nNumber + "" + (char)13 + "\n");
			nNumber = (N);
			int mNumber;
			mNumber = lRow;
			this.a.abmUserDistributionText.Append(nNumber + " " + mNumber + "" + (char)13 + "\n");

			// buf is indexed modulo maxBufLen, so only its first Trend * N slots are used. They
			// form a ring in which row i occupies the N slots starting at (i * N) % maxBufLen.
			int maxBufLen = trend * N;
			int bufpos = 0;
			double[] buf = new double[N * lRow];
			for (int i = 0; i < lRow; i++)
			{
				for (int j = 0; j < N; j++) //for input
				{
					double Xorg = this.decisionMakerAbmTrain.readDouble();
					buf[(bufpos++ )% maxBufLen] = Xorg;
					// Rows before Trend are appended to the retraining text as one long line,
					// which is ended after the loop.
					if (i < trend)
					{
						if (this.decisionMakerAbmTrain.notEqual(Xorg, this.a.Emptyfield))
						{
							int Xout = this.decisionMakerAbmTrain.getAdjustedDoublePoly(Xorg, j, precisionp);
							this.a.abmRetrainText.Append(this.a.getStringPoly(bm_mode, Xout));

						}
						else
						{
							this.a.abmRetrainText.Append(this.a.getEmptyStringPoly());
						}
					}
					if (this.decisionMakerAbmTrain.notEqual(Xorg, this.a.Emptyfield))
					{
						int Xout = this.decisionMakerAbmTrain.getAdjustedDoublePoly(Xorg, j, precisionp);
						this.a.abmUserDistributionText.Append(this.a.getStringPoly(bm_mode, Xout));

					}
					else
					{
						this.a.abmUserDistributionText.Append(this.a.getEmptyStringPoly());

					}
				}
				this.a.abmUserDistributionText.Append("" + (char)13 + "\n");
				// Once Trend rows have been read, the window starting at row i - Trend + 1 is
				// written out. With N = 2 and Trend = 3, at i = 3 the start index is 2, so slots
				// 2, 3, 4, 5, 0, 1 give rows 1, 2 and 3 in order. k = m % N recovers each value's
				// column for scaling.
				if (i >= trend - 1)
				{
					for (int m = 0; m < maxBufLen; m++)
					{
						double X = buf[(m + (i - trend + 1) * N) % maxBufLen];
						int k = m % N;	//column No
						if (this.decisionMakerAbmTrain.notEqual(X, this.a.Emptyfield))
						{
							int Xout = this.decisionMakerAbmTrain.getAdjustedDoublePoly(X, k, precisionp);
							this.a.abmTrainText[0].Append(this.a.getStringPoly(bm_mode, Xout));
						}
						else
						{
							this.a.abmTrainText[0].Append(this.a.getEmptyStringPoly());
						}
					}
					this.a.abmTrainText[0].Append("" + (char)13 + "\n");
				}
				// On the last row, the window starts one row later and is shortened by N, which
				// gives the newest Trend - 1 rows. With N = 2, Trend = 3 and lRow = 4, slots 4, 5,
				// 0, 1 give rows 2 and 3. With Trend = 1, nothing is written here.
				if (i == lRow - 1)
				{
					for (int m = 0; m < maxBufLen - N; m++)
					{
						double X = buf[(m + (i - trend + 1) * N + N) % maxBufLen];
						int k = m % N;
						if (this.decisionMakerAbmTrain.notEqual(X, this.a.Emptyfield))
						{
							int Xout = this.decisionMakerAbmTrain.getAdjustedDoublePoly(X, k, precisionp);
							this.a.abmRecognitionText.Append(this.a.getStringPoly(bm_mode, Xout));
						}
						else
						{
							this.a.abmRecognitionText.Append(this.a.getEmptyStringPoly());
						}
					}
				}
			}
			// N placeholder fields stand for the row after the recognition window, so the
			// recognition line has Trend * N fields like a training line.
			for (int j = 0; j < N; j++)
			{
				this.a.abmRecognitionText.Append(this.a.getXStringPoly());
			}
			this.a.abmRetrainText.Append("" + (char)13 + "\n");
			this.a.abmRecognitionText.Append("" + (char)13 + "\n");
			b = this.output();
			if (!b)
			{
				return false;
			}
			if (canPrint) printText();
			return true;
		}
		/// <summary>
		/// Saves the buffers in order and stops at the first failure, so the files after it are not
		/// written.
		/// </summary>
		private bool output()
		{
			bool b = this.a.save(a.AbmTrainName, this.a.abmTrainText[0].ToString());
			if (!b)
			{
				this.a.appendText("Predictor: save neural training file fail!\n");
				return false;
			}
			b = this.a.save(a.AbmRetrainName, this.a.abmRetrainText.ToString());
			if (!b)
			{
				this.a.appendText("Predictor: save neural retraining file fail!\n");
				return false;
			}
			b = this.a.save(a.AbmRecognitionName, this.a.abmRecognitionText.ToString());
			if (!b)
			{
				this.a.appendText("Predictor: save neural recognition file fail!\n");
				return false;
			}
			b = this.a.save(a.AbmUserDistributionName, this.a.abmUserDistributionText.ToString());
			if (!b)
			{
				this.a.appendText("Predictor: save neural recognition file fail!\n");
				return false;
			}
			return true;
		}
		private void printText()
		{
			this.a.appendText("Training file:\n");
            this.a.appendText(this.a.abmTrainText[0].ToString());
			this.a.appendText("Retraining file:\n");
			this.a.appendText(this.a.abmRetrainText.ToString());

			this.a.appendText("Recognition file file:\n");
			this.a.appendText(this.a.abmRecognitionText.ToString());

			this.a.appendText("User Distribution file file:\n");
			this.a.appendText(this.a.abmUserDistributionText.ToString());
		}
	}
}
