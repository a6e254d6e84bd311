/*
 * Builds the same four neural text files as abm2EncoderDMLinear from the decision-maker training
 * and recognition files, but with the polynomial encoding on the shared abm2Main. That means
 * precisionPoly for scaling, getAdjustedDoublePoly for the integers and the getStringPoly family
 * for the fields. Headers count columns rather than characters, so N and N - M are written without
 * multiplying by a precision. decisionMakerPolyLinear opens both files, scans them, clears the
 * buffers, resets the readers and checks the headers. It then reads the training values row by row
 * before the recognition values, returning false at the first failure and ending by saving the
 * four buffers.
 */
using System.Text;
namespace Peldador.PolyApplet63.abm2
{
	internal class abm2EncoderDMLinearPoly
	{
		private bool canPrint;
		private abm2Main a;
        /// <summary>
        /// Training reader. Preprocessing copies its ranges onto the recognition reader, so they
        /// also scale the recognition data.
        /// </summary>
        private abm2DataCovert decisionMakerAbmTrain;
        private abm2DataCovert decisionMakerAbmReco;
		public abm2EncoderDMLinearPoly(abm2Main a1)
		{
			a = a1;
            decisionMakerAbmTrain = new abm2DataCovert(a.display, a.MAXROWS);
            decisionMakerAbmReco = new abm2DataCovert(a.display, a.MAXROWS);
		}
		internal bool setFile()
		{
			bool b = this.decisionMakerAbmTrain.setFile(a.DecisionMakerTrainName);
			if (!b)
			{
				this.a.appendText("DecisionMaker training file fail!\n");
				return false;
			}
			b = this.decisionMakerAbmReco.setFile(a.DecisionMakerRecoName);
			if (!b)
			{
				this.a.appendText("DecisionMaker recognition file fail!\n");
				return false;
			}
			return true;
		}
		internal bool preprocessing(int bm_mode)
		{
			bool b = this.decisionMakerAbmTrain.dataPreProcessingLinear(a.Emptyfield);
			if (!b)
			{
				this.a.appendText("DecisionMaker train file preprocessing fail!\n");
				return false;
			}
			b = this.decisionMakerAbmReco.dataTest();
			if (!b)
			{
				this.a.appendText("DecisionMaker reco file preprocessing fail!\n");
				return false;
			}
			// dataTest only checks the recognition file, so the training file's max and min ranges
			// are copied onto it and both files are scaled alike.
			this.decisionMakerAbmReco.bm_arraymax = this.decisionMakerAbmTrain.bm_arraymax;
			this.decisionMakerAbmReco.bm_arraymin = this.decisionMakerAbmTrain.bm_arraymin;
			return true;
		}
		/// <summary>
		/// Starts each buffer with two "*" lines, each ended by CR LF, before any header number.
		/// </summary>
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
		internal bool decisionMakerPolyLinear(int bm_mode)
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
			// Both readers are reset before their headers are checked, so the values are read in
			// the file order that the loops below expect.
			this.decisionMakerAbmTrain.reset();
			this.decisionMakerAbmReco.reset();
			b = this.decisionMakerAbmTrain.testTrainHeader();
			if (!b)
			{
				return false;
			}
			b = this.decisionMakerAbmReco.testTrainHeader();
			if (!b)
			{
				return false;
			}
			int N;
			int lRow;
			int M;
			int mRow;
			N = this.decisionMakerAbmTrain.N;
			lRow = (int)this.decisionMakerAbmTrain.lRow;
			M = this.decisionMakerAbmReco.N;
			mRow = (int)this.decisionMakerAbmReco.lRow;
			// These sizes and ranges are stored on a for later stages. dmReco is sized mRow by M
			// to hold the raw recognition values.
			this.a.nRows = lRow;
			this.a.nColumn = N;
			this.a.mRows = mRow;
			this.a.mColumn = M;
			this.a.bm_arraymax = this.decisionMakerAbmTrain.bm_arraymax;
			this.a.bm_arraymin = this.decisionMakerAbmTrain.bm_arraymin;
			this.a.dmReco = new double[mRow, M];
			int precisionp = this.a.precisionPoly;
			int nNumber;
			//output
			nNumber = N;
            this.a.abmTrainText[0].Append(nNumber + "" + (char)13 + "\n");
			this.a.abmRetrainText.Append(nNumber + "" + (char)13 + "\n");
			nNumber = N - M;
			int mNumber;
			mNumber = lRow;
            this.a.abmUserDistributionText.Append(nNumber + " " + mNumber + "" + (char)13 + "\n");
			// Every training row goes to the training text, only row 0 goes to retraining, and
			// columns j >= M go to user distribution. Values equal to Emptyfield become
			// getEmptyStringPoly fields.
			for (int i = 0; i < lRow; i++)
			{
				for (int j = 0; j < N; j++) //for input
				{
					double Xorg = this.decisionMakerAbmTrain.readDouble();
					if (this.decisionMakerAbmTrain.notEqual(Xorg, this.a.Emptyfield))
					{
						int Xout = this.decisionMakerAbmTrain.getAdjustedDoublePoly(Xorg, j,precisionp);
                        this.a.abmTrainText[0].Append(this.a.getStringPoly(bm_mode, Xout) );
						if (i < 1)
						{
                            this.a.abmRetrainText.Append(this.a.getStringPoly(bm_mode, Xout));
						}
						if (j >= M)
						{
                            this.a.abmUserDistributionText.Append(this.a.getStringPoly(bm_mode, Xout));
						}
					}
					else
					{
                        this.a.abmTrainText[0].Append(this.a.getEmptyStringPoly());
						if (i < 1) this.a.abmRetrainText.Append(this.a.getEmptyStringPoly());
						if (j >= M) this.a.abmUserDistributionText.Append(this.a.getEmptyStringPoly());
					}
				}
                this.a.abmTrainText[0].Append("" + (char)13 + "\n");
                this.a.abmUserDistributionText.Append("" + (char)13 + "\n");
			}
            // Retraining holds a single row, so its one line break is added after the loop.
            this.a.abmRetrainText.Append("" + (char)13 + "\n");

			// Raw values fill a.dmReco. Columns M to N - 1 are padded with getXStringPoly so each
			// recognition line is as wide as a training line.
			for (int i = 0; i < mRow; i++)
			{
				for (int j = 0; j < M; j++) //for input
				{
					double Xorg = this.decisionMakerAbmReco.readDouble();
					this.a.dmReco[i, j] = Xorg;
					if (this.decisionMakerAbmReco.notEqual(Xorg, this.a.Emptyfield))
					{
						int Xout = this.decisionMakerAbmReco.getAdjustedDoublePoly(Xorg, j,precisionp);
                        this.a.abmRecognitionText.Append(this.a.getStringPoly(bm_mode, Xout));
					}
					else
					{
                        this.a.abmRecognitionText.Append(this.a.getEmptyStringPoly());
					}
				}
				for (int j = M; j < N; j++)
				{
                    this.a.abmRecognitionText.Append(this.a.getXStringPoly());
				}
                this.a.abmRecognitionText.Append("" + (char)13 + "\n");
			}
			b = this.output();
			if (!b)
			{
				return false;
			}
			if (canPrint) printText();
			return true;
		}
		/// <summary>
		/// Saves the four buffers in order and stops at the first failed save, so the files after
		/// it are not written.
		/// </summary>
		private bool output()
		{
			bool b = this.a.save(a.AbmTrainName, this.a.abmTrainText[0].ToString());
			if (!b)
			{
				this.a.appendText("DecisionMaker: save neural training file fail!\n");
				return false;
			}
			b = this.a.save(a.AbmRetrainName, this.a.abmRetrainText.ToString());
			if (!b)
			{
				this.a.appendText("DecisionMaker: save neural retraining file fail!\n");
				return false;
			}
			b = this.a.save(a.AbmRecognitionName, this.a.abmRecognitionText.ToString());
			if (!b)
			{
				this.a.appendText("DecisionMaker: save neural recognition file fail!\n");
				return false;
			}
			b = this.a.save(a.AbmUserDistributionName, this.a.abmUserDistributionText.ToString());
			if (!b)
			{
				this.a.appendText("DecisionMaker: save neural recognition file fail!\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Echoes all four buffers to the display; this is only reached when canPrint is true.
		/// </summary>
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
