/*
 * Keeps the shared settings and buffers of the abm2 components: file paths, precision and trend
 * values, per-column min/max arrays, text builders for training, recognition and output, and
 * result lists. The constructor binds a RichTextBox through Helper80 and rebuilds each default
 * file name as an absolute path under the current working directory. appendText and setText
 * forward to that helper. Four of the file-name setters raise netFileNamesSet after storing, so
 * listeners learn of the change; the rest store silently.
 */
using Peldador.TransApplet80.Helper80;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Peldador.PolyApplet63.abm2
{
	public class abm2Data
	{
		public RichTextBox display;

		public Helper80 h80;

		// Called when a file that the neural net reads or writes is renamed
		internal System.Action netFileNamesSet;

		internal int nRows;

		internal int nColumn;

		/// <summary>
		/// The decision maker reads mRows as the number of rows to decode and mColumn as the count
		/// of leading input columns printed from dmReco.
		/// </summary>
		internal int mRows;

		internal int mColumn;

		internal long MAXROWS = 1000000L;

		/// <summary>
		/// Per-column maximum and minimum. The decoders derive each column's bin width from their
		/// difference, so both arrays need an entry for every decoded column.
		/// </summary>
		internal double[] bm_arraymax;

		internal double[] bm_arraymin;

		/// <summary>
		/// Rows of input values indexed [row, column]; DMStart prints columns 0 to mColumn-1 of
		/// each row before decoding it.
		/// </summary>
		internal double[,] dmReco;

		internal double[] bm_arrayLastExp;

		internal StringBuilder[] abmTrainText = new StringBuilder[10];

		internal StringBuilder abmRetrainText;

		internal StringBuilder abmRecognitionText;

		internal List<string> abmRecognitionTextList_neural = new List<string>();

		internal List<double[]> abmRecognitionTextList_Original = new List<double[]>();

		internal List<double[]> abmRecognitionTextList_Reco = new List<double[]>();

		internal List<double[]> abmRecognitionTextListExp_Reco = new List<double[]>();

		internal StringBuilder abmUserDistributionText;

		internal StringBuilder abm2OutputText;

		protected string abm2SoftwareDir = "";

		protected string abmTrainName = "example1a.txt";

		protected string abmRetrainName = "example1b.txt";

		protected string abmRecognitionName = "example1c.txt";

		protected string abmOutputName = "example1d.txt";

		protected string abmUserDistributionName = "example1.usd";

		/// <summary>
		/// Unlike the other names, this one is not rebuilt in the constructor and stays relative.
		/// </summary>
		protected string abmRecognitionSequenceName = "example1cc.txt";

		protected string predictorTrainName = "example2a.txt";

		protected string decisionMakerTrainName = "example2a.txt";

		protected string decisionMakerRecoName = "example2b.txt";

		protected string outputName = "example2c.txt";

		protected int precision = 10;

		internal int precisionPoly = 10;

		protected int trend = 5;

		private double emptyfield = -9999.0;

		public string Abm2SoftwareDir
		{
			get
			{
				return abm2SoftwareDir;
			}
			set
			{
				abm2SoftwareDir = value;
			}
		}

		public string AbmTrainName
		{
			get
			{
				return abmTrainName;
			}
			set
			{
				abmTrainName = value;
				// Only this setter and those of the recognition, output and user-distribution
				// names raise netFileNamesSet. The callback fires after the field is updated, so
				// handlers read the new name.
				if (netFileNamesSet != null) netFileNamesSet();
			}
		}

		public string AbmRetrainName
		{
			get
			{
				return abmRetrainName;
			}
			set
			{
				abmRetrainName = value;
			}
		}

		public string AbmRecognitionName
		{
			get
			{
				return abmRecognitionName;
			}
			set
			{
				abmRecognitionName = value;
				if (netFileNamesSet != null) netFileNamesSet();
			}
		}

		public string AbmOutputName
		{
			get
			{
				return abmOutputName;
			}
			set
			{
				abmOutputName = value;
				if (netFileNamesSet != null) netFileNamesSet();
			}
		}

		public string AbmUserDistributionName
		{
			get
			{
				return abmUserDistributionName;
			}
			set
			{
				abmUserDistributionName = value;
				if (netFileNamesSet != null) netFileNamesSet();
			}
		}

		public string PredictorTrainName
		{
			get
			{
				return predictorTrainName;
			}
			set
			{
				predictorTrainName = value;
			}
		}

		public string DecisionMakerTrainName
		{
			get
			{
				return decisionMakerTrainName;
			}
			set
			{
				decisionMakerTrainName = value;
			}
		}

		public string DecisionMakerRecoName
		{
			get
			{
				return decisionMakerRecoName;
			}
			set
			{
				decisionMakerRecoName = value;
			}
		}

		public string OutputName
		{
			get
			{
				return outputName;
			}
			set
			{
				outputName = value;
			}
		}

		public int Precision
		{
			get
			{
				return precision;
			}
			set
			{
				precision = value;
			}
		}

		public int Trend
		{
			get
			{
				return trend;
			}
			set
			{
				trend = value;
			}
		}

		public double Emptyfield
		{
			get
			{
				return emptyfield;
			}
			set
			{
				emptyfield = value;
			}
		}

		public abm2Data(RichTextBox display1)
		{
			display = display1;
			h80 = new Helper80(display1);
			// The separator is appended here so each name below is a plain concatenation.
			// Assigning fields rather than properties keeps netFileNamesSet from firing during
			// construction.
			abm2SoftwareDir = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
			abmTrainName = abm2SoftwareDir + "example1a.txt";
			abmRetrainName = abm2SoftwareDir + "example1b.txt";
			abmRecognitionName = abm2SoftwareDir + "example1c.txt";
			abmOutputName = abm2SoftwareDir + "example1d.txt";
			abmUserDistributionName = abm2SoftwareDir + "example1.usd";
			predictorTrainName = abm2SoftwareDir + "example2a.txt";
			decisionMakerTrainName = abm2SoftwareDir + "example2a.txt";
			decisionMakerRecoName = abm2SoftwareDir + "example2b.txt";
			outputName = abm2SoftwareDir + "example2c.txt";
		}

		internal void appendText(string s)
		{
			h80.appendText(s);
		}

		internal void setText(string s)
		{
			h80.setText(s);
		}
	}
}
