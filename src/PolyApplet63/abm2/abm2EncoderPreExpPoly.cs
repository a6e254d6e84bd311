using System.Text;

namespace Peldador.PolyApplet63.abm2
{
	class abm2EncoderPreExpPoly
	{
		bool canPrint;
		//abm2Main
		private abm2Main a;
		
		
		abm2DataCovert decisionMakerAbmTrain;

		
		public abm2EncoderPreExpPoly(abm2Main a1)
		{
			a = a1;
			decisionMakerAbmTrain = new abm2DataCovert(a.display, a.MAXROWS);
		}




		internal bool setFile()
		{

			// set intput data File
			bool ret = decisionMakerAbmTrain.setFile(a.PredictorTrainName);
			if(ret == false)
			{
				// msg fail
                a.appendText("Predictor training file fail!\n");
				return false;
			}

			return true;
		}


		// Read file and preprocess it
		internal bool preprocessing(int bm_mode)
		{
			// pass the emptyfield to read
			bool ret = decisionMakerAbmTrain.dataPreProcessingExp(a.Emptyfield);

			if (ret == false)
			{
				a.appendText("Predictor train file preprocessing fail!\n");
				return false;
			}


			return true;
		}




		/* Create the output texts and their headers
		 */
		private
			void init()
		{
			// training file for Forecast
			a.abmTrainText[0] = new StringBuilder();
		  
			// re-training file for Diagnostic
			a.abmRetrainText = new StringBuilder();

			// recog file for Diagnostic
			a.abmRecognitionText = new StringBuilder();

		  
			a.abmTrainText[0].Append("*" + '\r' + "\n" + "*" + '\r' + "\n");  // no time label

		  
			a.abmRetrainText.Append("*" + '\r' + "\n" + "*" + '\r' + "\n");
		  
			a.abmRecognitionText.Append("*" + '\r' + "\n" + "*" + '\r' + "\n");
		  

			// user distribution file
			a.abmUserDistributionText = new StringBuilder();
			a.abmUserDistributionText.Append("*" + '\r' + "\n" + "*" + '\r' + "\n");

		}


		// API
		// put data into 2-d adujust the bias, symetric prediction, prediction numbers but not in sequential - how to get the vector of possibitliites
		internal bool predictorPolyExp(int bm_mode)
		{

			// file
			bool ret = setFile();
			if(ret == false)
			{
				return false;
			}

			// binary & symetric
			ret = preprocessing(bm_mode);
			if(ret == false)
			{
				return false;
			}

		  
			// init workboard - store all Ms, - know last data at N-1
		 	init();

			// re-set test data stream
			decisionMakerAbmTrain.reset();
		  
			// test 1 - check .....
			ret = decisionMakerAbmTrain.testTrainHeader();
			if (ret == false)
			{
				return false;
			}

	
			int bm_temp2;
		  

			int N = decisionMakerAbmTrain.N;
			int nRows = (int)decisionMakerAbmTrain.lRow;
			
			a.nRows = nRows;
			a.nColumn = N;
			a.bm_arraymax = decisionMakerAbmTrain.bm_arraymax;
			a.bm_arraymin = decisionMakerAbmTrain.bm_arraymin;

			double bm_temp;
			
			int precisionflag = a.precisionPoly;
			int Trend = a.Trend;
			int bm_totol = 0;
			int bm_help = 0;
			
			bm_totol = N * Trend;

			// Header field count: each training line holds Trend rows of N values.
			a.abmTrainText[0].Append(bm_totol.ToString() + '\r' + "\n");
			a.abmRetrainText.Append(bm_totol.ToString() + '\r' + "\n");
			//datasize = [Row - drop one at end] [first Colomn - lable]  
			bm_totol = N;
			// Row 0 only serves as the base for the changes, so the user distribution file has
			// nRows-1 data lines.
			bm_help = nRows - 1;
			
			a.abmUserDistributionText.Append(bm_totol + " " + bm_help + '\r' + '\n');

			// N numbers for each of the Trend lines
            int numN = N * Trend;
		  
			int countedN = 0;
			double[] bm_ary = new double[N*nRows];

			// last value of each column
			double[] bm_arrayTemp = new double[N];

			// first line - first row.  The array format arry[0] = p1, arry[1] = p2, ....
			for (bm_temp2 = 0; bm_temp2 < N; bm_temp2++)
			{
				// read the first row, get every column, x
				bm_temp = decisionMakerAbmTrain.readDouble();
			  
				// adust bias
				bm_temp = decisionMakerAbmTrain.reformatSmall(bm_temp);
				// END
				if (decisionMakerAbmTrain.notEqual(bm_temp, a.Emptyfield))
				{
					bm_arrayTemp[bm_temp2] = bm_temp;
				}
				// xxxx
				else
				{
					// An empty value in the first row becomes a base of 1.0, so the first change
					// in that column is (v - 1) / 1.
					bm_arrayTemp[bm_temp2] = 1.0;
				}
			} // end of first column beginning from first line  
		  


		  // Encoding - Trend*count lines of ABM data records, 
		  for (int bm_temp0 = 1; bm_temp0 < nRows; bm_temp0++)
		  {

			  for (int bm_temp1 = 0; bm_temp1 < N; bm_temp1++)
			  {
				  //read the next number in the row
				  bm_temp = decisionMakerAbmTrain.readDouble();  

				  // adust bias
				  bm_temp = decisionMakerAbmTrain.reformatSmall(bm_temp);

				  double bm_last = bm_arrayTemp[bm_temp1];

				  double bm_dou2;

				  if (decisionMakerAbmTrain.notEqual(bm_temp, a.Emptyfield))
				  {
					  // relative change against the last value
					  bm_dou2 = (bm_temp - bm_last) / bm_last;

					  // bm_ary is used as a ring of numN slots, so only the last Trend rows of
					  // changes are kept; older rows are overwritten.
					  bm_ary[countedN++ % numN] = bm_dou2;

					  // remember this value as the last one
					  bm_arrayTemp[bm_temp1] = bm_temp;
				  }
				  else // NA
				  {
					  bm_dou2 = 1.0;

					  // The empty marker itself is stored, so the later notEqual checks on bm_ary
					  // write an empty field for this slot.
					  bm_ary[countedN++ % numN] = bm_temp;

					  // After an empty field the next change is measured against 1.0, the same as
					  // for an empty first row.
					  bm_arrayTemp[bm_temp1] = 1.0;
				  }

				  // The first Trend lines - retraining file
				  if (bm_temp0 <= Trend)  
				  {
					  if (decisionMakerAbmTrain.notEqual(bm_temp, a.Emptyfield))
					  {
						  // correction of POSS with precision level for retraning
						  bm_help = decisionMakerAbmTrain.getAdjustedDouble(bm_dou2, bm_temp1, precisionflag);

						  a.abmRetrainText.Append(a.getStringPoly(bm_mode, bm_help));
					  }
					  else
					  {
						  a.abmRetrainText.Append(a.getEmptyStringPoly());
					  }
				  }

				  // User Distribution File
				  if (decisionMakerAbmTrain.notEqual(bm_temp, a.Emptyfield))
				  {
					  // correction of POSS with precision level
					  bm_help = decisionMakerAbmTrain.getAdjustedDouble(bm_dou2, bm_temp1, precisionflag);

					  a.abmUserDistributionText.Append(a.getStringPoly(bm_mode, bm_help));
				  }
				  else // NA
				  {
					  a.abmUserDistributionText.Append(a.getEmptyStringPoly());
				  }

				  // last line
				  if (bm_temp0 == nRows-1)
				  {
					  // The last row's values go in the upper half of bm_arraymin, at N..2N-1, so
					  // it must hold at least 2N entries.
					  decisionMakerAbmTrain.bm_arraymin[bm_temp1+N] = bm_temp;  // bm_temp is the last number
				  }


			  }  // end of N - End of the line

			  a.abmUserDistributionText.Append('\r' + "\n");

		   
			  // A training line is written only once Trend rows of changes exist. Row 0 is the
			  // base, so the first line comes at bm_temp0 == Trend.
			  if (bm_temp0 > Trend - 1)  // Num of lines in the Training Files
			  {


				  for (bm_temp2 = 0; bm_temp2 < numN; bm_temp2++) 
				  {
					  // Reads the Trend rows ending at this row, oldest first: this row's first
					  // slot is (bm_temp0-1)*N mod numN, so the window starts at
					  // (bm_temp0-Trend)*N. With N=2, Trend=3 and bm_temp0=4 it reads slots 2..5,
					  // which hold the changes of rows 2, 3 and 4.
					  bm_temp = bm_ary[(bm_temp2+(bm_temp0-Trend)*N) % numN];  // mod
					  int bm_tempN = bm_temp2 % N;  // mod = N

					  // answer after correction of POSS with precision level
					  if(decisionMakerAbmTrain.notEqual(bm_temp, a.Emptyfield))  
					  {
						  bm_help = decisionMakerAbmTrain.getAdjustedDouble(bm_temp, bm_tempN, precisionflag);

						  // Training File
						  a.abmTrainText[0].Append(a.getStringPoly(bm_mode, bm_help));  // 
					  }
					  else
					  {
						  a.abmTrainText[0].Append(a.getEmptyStringPoly()); 
					  }
				  }  // end of Trend

				  a.abmTrainText[0].Append('\r' + "\n");

			  }  // end of Training File

		  
			  // Recognition File
			  if (bm_temp0 == nRows - 1) 
			  {
				  // i<n*Trend, missY
				  for (bm_temp2 = 0; bm_temp2 < numN-N; bm_temp2++) 
				  {
					  // Skips the oldest row of the window and takes the last Trend-1 rows. The N
					  // X fields appended after the loop stand for the row to predict, so a
					  // recognition line has the same numN fields as a training line.
					  bm_temp = bm_ary[(bm_temp2+(bm_temp0-Trend)*N+N) % numN];   // mod

					  int bm_tempN = bm_temp2 % N;  // mod	
				  
					  if(decisionMakerAbmTrain.notEqual(bm_temp, a.Emptyfield))  
					  {
						  bm_help = decisionMakerAbmTrain.getAdjustedDouble(bm_temp, bm_tempN, precisionflag);
						  // Put POSS into the Recognition file
						  a.abmRecognitionText.Append(a.getStringPoly(bm_mode, bm_help));  // 
					  }
					  else
					  {
						  a.abmRecognitionText.Append(a.getEmptyStringPoly()); 

					  }

				  }

			  } // end of Recognition File


		  }// end of the loopp for rows of data

	  
	  
		  // X - blanck - for the Recognition File
		  for (bm_temp2 = 0; bm_temp2 < N; bm_temp2++) 
		  {
			  a.abmRecognitionText.Append(a.getXStringPoly());
		  }

		  // end of file
		  a.abmRetrainText.Append('\r' + "\n");

		  // extra line
		  a.abmRecognitionText.Append('\r' + "\n");
	  


		  // save to files and print data
		  ret = output();
		  if (ret == false)
		  {
			  return false;
		  }

		  // OK
		  if (canPrint)
		  {
			  printText();
		  }

		  
		return true;
		}
		
		
		/*
		 * Save the files
		 */
		private
			bool output()
		{
			// Save to a file
		    bool ret = a.save(a.AbmTrainName, a.abmTrainText[0].ToString());
			if(ret == false)
			{
				// msg fail
                a.appendText("Predictor: save neural training file fail!\n");
				return false;
			}

			ret = a.save(a.AbmRetrainName, a.abmRetrainText.ToString());
			if(ret == false)
			{
				// msg fail
                a.appendText("Predictor: save neural retraining file fail!\n");
				return false;
			}

			ret = a.save(a.AbmRecognitionName, a.abmRecognitionText.ToString());
			if(ret == false)
			{
				// msg fail
                a.appendText("Predictor: save neural recognition file fail!\n");
				return false;
			}

			// user distribution file
			ret = a.save(a.AbmUserDistributionName, a.abmUserDistributionText.ToString());
			if(ret == false)
			{
				// msg fail
                a.appendText("Predictor: save neural recognition file fail!\n");
				return false;
			}

			return true;
		}
		
		
		// print
		private
			void printText()
		{
            a.appendText("Training file:\n");
			a.appendText(a.abmTrainText[0].ToString());

            a.appendText("Retraining file:\n");
			a.appendText(a.abmRetrainText.ToString());

            a.appendText("Recognition file file:\n");
			a.appendText(a.abmRecognitionText.ToString());

			a.appendText("User Distribution file file:\n");
			a.appendText(a.abmUserDistributionText.ToString());
		}

		
	}
	
}
