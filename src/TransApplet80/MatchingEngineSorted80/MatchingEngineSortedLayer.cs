/*
 * Wraps the low-level sorted matching engine with the checks and setup needed before 1:1, 1:N and
 * N:M matching. Public setters clamp tuning values, and setSignature and setLibrarySorted store
 * the inputs. Each match_ method rescales the second filter, checks that both trained filters
 * report success, then loads the trained data, scaled radius settings, cut values and output type
 * into the shared matching object before handing off to it. Failures are reported as text through
 * the engine's output instead of being thrown. The findMatch 1:N entry points also need a loaded,
 * non-empty, sorted library that the binary search table accepts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.SortinEngine80;
using Peldador.PolyApplet63.abm2;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
	public class MatchingEngineSortedLayer : MatchingEngineSortedLow
	{
		internal abmBioLayerNeuralScore abmbilnsc;
		private MatchingEngineSortedObject meo;
		internal abmBioLayerBioFile abmbilFile;
		internal BinarySearchtable bSearchtable;
		internal string[] NeuralFilterNames = new string[]{"Neural Filter","NeuralFilter 200 Neurons (Very Small)","NeuralFilter 100 Neurons (Small)","NeuralFilter 50 Neurons (Medium)","NeuralFilter 25 Neurons (Large)","NeuralFilter 10 Neurons (Very Large)"};

		public MatchingEngineSortedLayer(MatchingEngine abmbln1):base(abmbln1)
		{
			// Built before the bio file and score helpers; the score helper receives this layer so
			// it can read the relative-score setting.
			meo = new MatchingEngineSortedObject(abmbln1);
			abmbilFile = new abmBioLayerBioFile(abmbln.msg.display3);
			abmbilnsc = new abmBioLayerNeuralScore(this);
			bSearchtable = new BinarySearchtable();
		}

		internal int getLowCut()
		{
			return lowCut;
		}
		internal void setLowCut(int x)
		{
			lowCut = x;
		}
		internal int getLHighCut()
		{
			return highCut;
		}
		internal void setHighCut(int x)
		{
			highCut = x;
		}

		/// <summary>
		/// Only 0 (text), 1 (HTML without images) and 2 (HTML with images) are kept; any other
		/// value falls back to 0, and the chosen mode is echoed to the output.
		/// </summary>
		public void setNeuralOutputType(int x)
		{
			if(x == 0 || x == 1 || x == 2)
				iOutputType = x;
			else
				iOutputType = 0;
			if(iOutputType == 0)
				appendText("NeuralFilter Output Type: Text Output\n");
			else if(iOutputType == 1)
				appendText("NeuralFilter Output Type: Html Output without Images!\n");
			else if(iOutputType == 2)
				appendText("NeuralFilter Output Type: Html Output with Images!\n");
			else
				appendText("NeuralFilter Output Type: Text Output\n");
		}
		public int getNeuralOutputType()
		{
			return iOutputType;
		}

		/// <summary>
		/// Negative thresholds are floored at 0; there is no upper bound.
		/// </summary>
		public void setThreshold(int x)
		{
			if(x < 0)
				iCutOff = 0;
			else
				iCutOff = x;
		}
		public int getThreshold()
		{
			return iCutOff;
		}

		/// <summary>
		/// Clamped to 0..100, so 130 becomes 100 and -5 becomes 0.
		/// </summary>
		public void setSensitivity(int x)
		{
			if(x < 0)
				sensitivity = 0;
			else if(x > 100)
				sensitivity = 100;
			else
				sensitivity = x;
		}
		public int getSensitivity()
		{
			return sensitivity;
		}

		/// <summary>
		/// Clamped to 0..50.
		/// </summary>
		public void setBlurring(int x)
		{
			if(x < 0)
				blurring = 0;
			else if(x > 50)
				blurring = 50;
			else
				blurring = x;
		}
		public int getBlurring()
		{
			return blurring;
		}

		/// <summary>
		/// Only 1 turns on relative scoring in the score helper; a value outside 0..1, such as 2,
		/// becomes 0 rather than 1.
		/// </summary>
		public void setUseRelativeScore(int x)
		{
			if(x < 0)
				useRelativeScore = 0;
			else if(x > 1)
				useRelativeScore = 0;
			else
				useRelativeScore = x;
		}
		public int getUseRelativeScore()
		{
			return useRelativeScore;
		}

		public bool openFile(string s)
		{
			return abmbilFile.openFile(s);
		}

		/// <summary>
		/// Returns false instead of throwing when the engine or its filter is missing, or when the
		/// filter's own check throws, in which case the exception text is printed.
		/// </summary>
		public bool isTrained()
		{
			try
			{
				if(abmbln == null) return false;
				if(abmbln.a == null) return false;

				bool bb = abmbln.a.isTrained();
				return bb;
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
		}

		/// <summary>
		/// A null signature clears HasSignature but leaves the previously stored signature in the
		/// field.
		/// </summary>
		public bool setSignature(ImageSignature80 imgSig1)
		{
			if(imgSig1 == null)
			{
				HasSignature = false;
				return false;
			}
			imgSig = imgSig1;
			HasSignature = true;
			return HasSignature;
		}
		/// <summary>
		/// A null library is rejected without touching HasLibrary, so an earlier library stays in
		/// use.
		/// </summary>
		public bool setLibrarySorted(ImageLibrary imgLib1)
		{
			if(imgLib1 == null)
			{
				setText("Set Library fails!\n");
				return false;
			}
			imgLib = imgLib1;
			HasLibrary = true;
			return true;
		}

		/// <summary>
		/// Gate for the 1:N path: the filter must be trained and the stored library loaded,
		/// non-empty, sorted and indexable by the binary search table. Each failure prints a
		/// numbered message except the empty-library case, and any exception returns false with no
		/// message.
		/// </summary>
		private bool check_Train_Lib()
		{
			try
			{
				if(abmbln == null)
				{
					abmbln.appendText("1. Null object\n");
					return false;
				}
				if(abmbln.a == null)
				{
					abmbln.appendText("2. Null object\n");
					return false;
				}
				if(isTrained() == false)
				{
					abmbln.appendText("3. Neural Filter is not Trained!\n");
					return false;
				}
				if(HasLibrary == false)
				{
					abmbln.appendText("4. No Master Image Library!\n");
					return false;
				}
				int n1 = 0;
				if(imgLib.getList() == null)
				{
					abmbln.appendText("5. Master Image Library not Loaded!\n");
					return false;
				}
				n1 = imgLib.getList().getNUsed();
				if(n1 == 0)
				{
					abmbln.appendText("Master Image Library is empty!\n");
					return false;
				}

				// Sorting is checked on every call, and the index table is rebuilt from the
				// library before matching.
				SortingEngine a = new SortingEngine(abmbln.display);
				if(a.isSorted(imgLib) == false)
				{
					setText("6. No Library or Library Not Sorted!\n");
					return false;
				}
				bool bb1 = bSearchtable.setLibrary(imgLib);
				if(bb1 == false)
				{
					setText("7. Index table fails!\n");
					return false;
				}
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Same training and library checks, without the sort and index steps and without exception
		/// handling.
		/// </summary>
		private bool check_Train()
		{
			if(isTrained() == false)
			{
				abmbln.appendText("Neural Filter is not Trained!\n");
				return false;
			}
			if(HasLibrary == false)
			{
				abmbln.appendText("No Master Image Library!\n");
				return false;
			}
			int n1 = 0;
			n1 = imgLib.getList().getNUsed();
			if(n1 == 0)
			{
				abmbln.appendText("Master Image Library is empty!\n");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Uses the signature stored earlier by setSignature, with a percent value of 100.
		/// </summary>
		public bool findMatch()
		{
			bool bb = check_Train_Lib();
			if(bb == false) return false;
			return match_1ToN(imgSig,100);
		}
		/// <summary>
		/// Null signatures or an untrained filter return null here, while setup failures inside
		/// match_1To1 return an empty Results_1N, so callers must handle both.
		/// </summary>
		public Results_1N findMatch11(ImageSignature80 sig, ImageSignature80 sig1)
		{
			if(canPrint)
				abmbln.appendText("Step 1. Check signature.\n");
			if(sig == null)
			{
				abmbln.appendText("Invalid Image Signature!\n");
				return null;
			}
			if(sig1 == null)
			{
				abmbln.appendText("Invalid Image Signature!\n");
				return null;
			}

			if(canPrint)
				abmbln.appendText("Step 2. Check trained.\n");
			if(isTrained() == false)
			{
				abmbln.appendText("Neural Filter is not Trained!\n");
				return null;
			}

			return match_1To1(sig,sig1);
		}
		/// <summary>
		/// Skips the signature and training checks of findMatch11; match_1To1_Diagnosis still
		/// checks both filters.
		/// </summary>
		public long findMatch11_Diagnosis(ImageSignature80 sig, ImageSignature80 sig1, int iLevel)
		{
			return match_1To1_Diagnosis(sig,sig1,iLevel);
		}

		public bool findMatch(ImageSignature80 sig)
		{
			return findMatch(sig,100);
		}
		/// <summary>
		/// The signature is stored before the library checks, so it stays set even when matching is
		/// refused afterwards.
		/// </summary>
		public bool findMatch(ImageSignature80 sig, int percent)
		{
			if(canPrint)
				abmbln.appendText("Step 1. Check signature.\n");
			bool bb = setSignature(sig);
			if(bb == false)
			{
				abmbln.appendText("Invalid Image Signature!\n");
				return false;
			}
			if(canPrint)
				abmbln.appendText("Step 2. Check library.\n");
			bb = check_Train_Lib();
			if(bb == false) return false;
			if(canPrint)
				abmbln.appendText("Step 3. matching.\n");
			return match_1ToN(sig,percent);
		}

		public Results_1N getOutput()
		{
			return meo.getOutput();
		}

		/// <summary>
		/// Returns the first negative code, from the neural filter first and then from the second
		/// filter; 0 means both passed. For example, 0 from the first and -2 from the second gives
		/// -2.
		/// </summary>
		private int check()
		{
			int n = abmbln.a.check();
			if(n < 0) return n;
			n = abmbln.bf63.check();
			if(n < 0) return n;
			return 0;
		}

		public bool match_1ToN(ImageSignature80 sig, int percent)
		{
			// Scaling must run before check and before the scaled radius values are read for
			// setTrainingInput.
			abmbln.bf63.setScale();

			bool bb;
			int n = check();
			if(n < 0)
			{
				appendText("1:N Checking: Filters are not trained! " + n + "!\n");
				return false;
			}
			// Each match path repeats this load, so changes to the cuts or the output type take
			// effect on the next match.
			bb = meo.setTrainingInput(
				abmbln.a.getAbmtga(),
				abmbln.a.getAbmtga1(),
				abmbln.bf63.getAbmbilsw_Scaled().radius,
				abmbln.bf63.getAbmbilsw_Scaled().relativeRadius,
				abmbln.bf63.getAbmbilsw_Scaled().type,
				lowCut,
				highCut,
				getNeuralOutputType());
			if(bb == false)
			{
				appendText("1:N, Please train the NeuralFilter!\n");
				return false;
			}
			try
			{
				// Exceptions from the matcher are printed and turned into false.
				bb = meo.match_1ToN(sig,percent);
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}

			return bb;
		}
		/// <summary>
		/// Setup failures and matcher exceptions return a new empty Results_1N instead of null.
		/// </summary>
		public Results_1N match_1To1(ImageSignature80 sig, ImageSignature80 sig1)
		{
			bool bb;
			Results_1N r = null;
			abmbln.bf63.setScale();

			int n = check();
			if(n < 0)
			{
				appendText("1:1 Checking: Filters are not trained! " + n + "!\n");
				return new Results_1N();
			}
			bb = meo.setTrainingInput(
				abmbln.a.getAbmtga(),
				abmbln.a.getAbmtga1(),
				abmbln.bf63.getAbmbilsw_Scaled().radius,
				abmbln.bf63.getAbmbilsw_Scaled().relativeRadius,
				abmbln.bf63.getAbmbilsw_Scaled().type,
				lowCut,
				highCut,
				getNeuralOutputType());
			if(bb == false)
			{
				appendText("1:1, Please train the NeuralFilter!\n");
				return new Results_1N();
			}
			try
			{
				r = meo.match_1To1(sig,sig1);
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return new Results_1N();
			}

			return r;
		}
		/// <summary>
		/// Returns -1 on any failure, which MatchingEngineSortedDiagonosis turns into 0; otherwise
		/// returns the matcher's score for the given level.
		/// </summary>
		public long match_1To1_Diagnosis(ImageSignature80 sig, ImageSignature80 sig1, int iLevel)
		{
			bool bb;
			long score = 0;
			abmbln.bf63.setScale();

			int n = check();
			if(n < 0)
			{
				appendText("1:1 Checking: Filters are not trained! " + n + "!\n");
				return -1;
			}
			bb = meo.setTrainingInput(
				abmbln.a.getAbmtga(),
				abmbln.a.getAbmtga1(),
				abmbln.bf63.getAbmbilsw_Scaled().radius,
				abmbln.bf63.getAbmbilsw_Scaled().relativeRadius,
				abmbln.bf63.getAbmbilsw_Scaled().type,
				lowCut,
				highCut,
				getNeuralOutputType());
			if(bb == false)
			{
				appendText("1:1D, Please train the NeuralFilter!\n");
				return -1;
			}
			try
			{
				score = meo.match_1To1_Diagnosis(sig,sig1,iLevel);
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return -1;
			}

			return score;
		}

		public bool match_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string outputFile)
		{
			abmbln.bf63.setScale();

			bool bb;
			int n = check();
			if(n < 0)
			{
				appendText("N:M Checking: Filters are not trained! " + n + "!\n");
				return false;
			}
			bb = meo.setTrainingInput(
				abmbln.a.getAbmtga(),
				abmbln.a.getAbmtga1(),
				abmbln.bf63.getAbmbilsw_Scaled().radius,
				abmbln.bf63.getAbmbilsw_Scaled().relativeRadius,
				abmbln.bf63.getAbmbilsw_Scaled().type,
				lowCut,
				highCut,
				getNeuralOutputType());
			if(bb == false)
			{
				appendText("N:M, Please train the NeuralFilter!\n");
				return false;
			}

			try
			{
				bb = meo.match_NToM(a1_lib,a2_lib,outputFile);
			}
			catch(Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}

			if(bb == false) return false;
			// The output file is opened only after a successful match; the result of the open is
			// ignored.
			openFile(outputFile);
			return true;
		}

		/// <summary>
		/// Loads both text files into fresh libraries and requires each to hold at least one entry.
		/// After matching, the references are dropped and a full collection is forced; the
		/// early-return paths skip that collection.
		/// </summary>
		public bool findMatchNM(string a1_txt, string a2_txt, string outputFile)
		{
			//Load files first!
			ImageLibrary a1lib, a2lib;
			a1lib = new ImageLibrary(abmbln.display);
			a2lib = new ImageLibrary(abmbln.display);

			bool bb;
			bb = a1lib.load(a1_txt);
			if(bb == false)
			{
				appendText("Input file, " + a1_txt + " fails!\n");
				return false;
			}
			bb = a2lib.load(a2_txt);
			if(bb == false)
			{
				appendText("Input file, " + a2_txt + " fails!\n");
				return false;
			}
			int n = 0;
			n = a1lib.getList().getNUsed();
			if(n == 0)
			{
				appendText("Input file, " + a1_txt + " has no data!\n");
				return false;
			}
			n = 0;
			n = a2lib.getList().getNUsed();
			if(n == 0)
			{
				appendText("Input file, " + a2_txt + " has no data!\n");
				return false;
			}
			bb = match_NToM(a1lib,a2lib,outputFile);
			a1lib = null;
			a2lib = null;
			System.GC.Collect();
			return bb;
		}

		/// <summary>
		/// Variant that takes an already built second library; that library is checked for null
		/// only after the first file has loaded.
		/// </summary>
		public bool findMatchNM(string a1_txt, ImageLibrary l2, string outputFile)
		{
			//Load files first!
			ImageLibrary a1lib, a2lib;
			a1lib = new ImageLibrary(abmbln.display);
			a2lib = l2;

			bool bb;
			bb = a1lib.load(a1_txt);
			if(bb == false)
			{
				appendText("Input file, " + a1_txt + " fails!\n");
				return false;
			}
			if(a2lib == null)
			{
				appendText("Input library fails!\n");
				return false;
			}
			int n = 0;
			n = a1lib.getList().getNUsed();
			if(n == 0)
			{
				appendText("Input file, " + a1_txt + " has no data!\n");
				return false;
			}
			n = a2lib.getList().getNUsed();
			if(n == 0)
			{
				appendText("Input library has no data!\n");
				return false;
			}

			bb = match_NToM(a1lib,a2lib,outputFile);
			
			a1lib = null;
			a2lib = null;
			System.GC.Collect();
			return bb;
		}
		
		internal void appendText(String s)
		{
			abmbln.appendText(s);
		}
		internal void setText(String s)
		{
			abmbln.setText(s);
		}
	}
}
