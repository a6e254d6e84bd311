/*
 * Wraps one shared parameter object (gd) and three helpers that all hold that same object: a
 * training handler, an input-file tester and a recognition handler. Setters write settings into
 * gd, and some of them check or clamp the values first. Each operation checks a guard constant,
 * then the trained flag, calls a handler and turns its integer result into a bool or long, writing
 * messages to a RichTextBox. Symmetry dimensions must be set before a symmetry. Retraining,
 * recognition and retrieval all need a prior successful train, because only the train methods set
 * the trained flag.
 */
namespace Peldador.PolyApplet63
{
	//--------------------------
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.Runtime.CompilerServices;
	using Peldador.TransApplet80.NeuralNetInterface80;

	/// <summary>
	/// Kernel facade. Its public methods are thin entry points, and the real work happens in the
	/// handlers, which read the settings stored in gd.
	/// </summary>
	public class PolyApplet63KernelSeg
	{
		/// <summary>
		/// Symmetry option codes for setSymmetry, where 0 means no symmetry. Several names share a
		/// value: both 1D translations are 1, and the x, y and xy 2D translations are all 3. So
		/// those names match each other in every comparison, and the codes in use run from 0 to 6.
		/// </summary>
		public const int SymxTranslation1D = 1;
		public const int SymyTranslation1D = 1;
		public const int SymxScaling1D = 2;
		public const int SymyScaling1D = 2;
		public const int SymxTranslation2D = 3;
		public const int SymyTranslation2D = 3;
		public const int SymxyTranslation2D = 3;
		public const int SymxyScaling2D = 4;
		public const int SymzRotate2D = 5;
		public const int SymzRotatexyScaling2D = 6;
		/// <summary>
		/// Guard values. Each public wrapper passes the constant that matches its operation into
		/// the int-taking overload. That overload rejects any other value with a message, false or
		/// -1, before touching the handlers.
		/// </summary>
		private const int SecurityTrain = 1276494311;
		private const int SecurityRetrain = 1389652323;
		private const int Security1N1CAll = 1998290543;
		private const int Security1N1CONE = 1857954332;
		private const int SecurityUserOne = 1986073161;
		private const int SecurityUserAll = 1226086423;
		private const int SecurityRetrieval = 1347428097;
		private const int SecurityLocal = 1579864443;

		/// <summary>
		/// Output box. set() assigns it to gd as well, because messages are appended through gd.
		/// </summary>
		public RichTextBox display;
		/// <summary>
		/// Shared settings store. trnh, tu and rh are each built with this same instance, so a
		/// setter here affects training, file testing and recognition alike.
		/// </summary>
		public NeuralNetParametersSeg gd;
		private TrainHandlerSeg trnh;
		private UserDataTestSeg tu;
		private RecognitionHandlerSeg rh;
		private string abmMessage = "";
		/**
		 * trainning status: true, train was successful
		 *		     false, train was unsuccessful
		 **/
		private bool status;
		/// <summary>
		/// True only after setSymDimension accepts its parameters. setSymmetry refuses while it is
		/// false. A successful 2D setSymmetry clears it again, so the dimensions must be set again
		/// before the next setSymmetry call.
		/// </summary>
		private bool symStatus;
		public abmExample example = new abmExample();

		/// <summary>
		/// Builds gd on the given box and hands it to all three handlers. N is then recomputed as
		/// neuralH * neuralW, so it matches the grid size gd starts with.
		/// </summary>
		public PolyApplet63KernelSeg(RichTextBox d)
		{
			this.display = d;
			gd = new NeuralNetParametersSeg(this.display);
			trnh = new TrainHandlerSeg(gd);
			tu = new UserDataTestSeg(gd);
			rh = new RecognitionHandlerSeg(gd);
			gd.N = gd.neuralH * gd.neuralW;
		}

		/// <summary>
		/// Creates a RichTextBox that no form shows, so message calls always have a target. Call
		/// set() to send output to a visible control.
		/// </summary>
		public PolyApplet63KernelSeg()
		{
			this.display = new RichTextBox();
			gd = new NeuralNetParametersSeg(this.display);
			trnh = new TrainHandlerSeg(gd);
			tu = new UserDataTestSeg(gd);
			rh = new RecognitionHandlerSeg(gd);
			gd.N = gd.neuralH * gd.neuralW;
		}

		/**
		 * set -- sets the <code>RichTextBox</code> you want to output
		 * 	  messages to.
		 *	
		 **/
		public void set(RichTextBox d)
		{
			this.display = d;
			// gd.display must change too, because appendText writes through gd.
			gd.display = d;
		}

		/// <summary>
		/// Overrides N without touching neuralW or neuralH. A later setRepresentation call replaces
		/// it.
		/// </summary>
		public void setN(int n)
		{
			gd.N = n;
		}

		public int getN()
		{
			return gd.N;
		}

		public void setStatus(bool b)
		{
		}

		public bool getStatus()
		{
			return true;
		}

		/// <summary>
		/// Training and retraining read the same file after this call, because both names are set
		/// to the same path.
		/// </summary>
		public void setTrainFile(String aFile)
		{
			gd.Trainfilename = aFile;
			gd.Retrainfilename = aFile;
		} //setTrainFile


		public void setRecognitionFile(String aFile)
		{
			gd.recognition1 = aFile;
		} //setRecognitionFile

		public void setOutputFile(String aFile)
		{
			gd.Outputfilename = aFile;
		} //setOutputFile

		public void setHelpFile(String aFile)
		{
			gd.Helpfilename = aFile;
		}

		public String getHelpFile()
		{
			return gd.Helpfilename;
		}

		public String getOutputFile()
		{
			return gd.Outputfilename;
		} //getOutputFile

		public String getTrainFile()
		{
			return gd.Trainfilename;
		} //getTrainFile

		public String getRecognitionFile()
		{
			return gd.recognition1;
		}	//getRecognitionFile


		public bool openTrainFile()
		{
			// The open methods all hand a stored path to openFile, so the shell decides which
			// program opens it.
			return openFile(getTrainFile());
		}	//openTrainFile()


		public bool openRecognitionFile()
		{
			return openFile(getRecognitionFile());
		}	//openRecognitionFile()

		public bool openOutputFile()
		{
			return openFile(getOutputFile());
		}	//openOutputFile()

		public bool openHelpFile()
		{
			return openFile(getHelpFile());
		}

		public bool GoToHome(String s)
		{
			// Passes the string straight to openFile without any checks.
			return openFile(s);
		}

		/// <summary>
		/// Process.Start opens the path through the operating system shell. Any exception is
		/// reported as a message and gives false instead of being thrown to the caller.
		/// </summary>
		public bool openFile(String s)
		{
			try
			{
				System.Diagnostics.Process.Start(s);
			}
			catch
			{
				appendText("Open file fails!\n ");
				return false;
			}
			return true;
		}

		/*
		 *********************************************
		 *	set line breakers
		 *	inputs
		 *		line breakers
		 *	return value
		 *		true
		 *		false: no breaker
		 *********************************************
		 */

		public bool setLineBreaker(int line2, int line3, int line4, int line5)
		{
			int option;
			int LineBreakerFirst;
			int LineBreakerSecond;
			int LineBreakerThird;
			int LineBreakerForth;
			// bm_line is cleared first. It gets a value only when two neighbouring breaker gaps
			// below turn out equal, and otherwise stays -1.
			gd.bm_line = -1;
			// Picks how many breakers to keep. A first value at or below 0 means none. A second
			// value not above the first keeps one. A third value below the second keeps two, a
			// fourth below the third keeps three, and otherwise all four are kept. The first test
			// uses <= and the later ones use <, so an equal third or fourth value still counts as
			// increasing.
			if (line2 <= 0)
			{
				option = 1;
			}
			else
			{
				if (line3 <= line2)
				{
					option = 2;
				}
				else
				{
					if (line4 < line3)
					{
						option = 3;
					}
					else
					{
						if (line5 < line4)
						{
							option = 4;
						}
						else
						{
							option = 5;
						}
					}
				}
			}

			if (option == 1)
			{
				// With no breakers, every breaker field is reset and false tells the caller
				// nothing was set.
				deleteLineBreaker();
				return false;
			}
			if (option == 2)
			{
				// Unused positions are stored as -1, the same "none" marker that deleteLineBreaker
				// uses.
				gd.bm_line2 = line2;
				gd.bm_line3 = -1;
				gd.bm_line4 = -1;
				gd.bm_line5 = -1;
			}
			if (option == 3)
			{
				gd.bm_line2 = line2;
				gd.bm_line3 = line3;
				gd.bm_line4 = -1;
				gd.bm_line5 = -1;
				// With two breakers, the first value counts as the first gap, measured from zero.
				// Example: 10 and 20 give gaps of 10 and 10, so bm_line becomes 10.
				LineBreakerFirst = gd.bm_line2;
				LineBreakerSecond = gd.bm_line3 - gd.bm_line2;
				if (LineBreakerFirst == LineBreakerSecond)
				{
					gd.bm_line = LineBreakerFirst;
				}
			}
			if (option == 4)
			{
				gd.bm_line2 = line2;
				gd.bm_line3 = line3;
				gd.bm_line4 = line4;
				gd.bm_line5 = -1;
				// With three breakers, only the second and third gaps are compared. Example: 10,
				// 20, 30 gives gaps of 10 and 10, so bm_line = 10.
				LineBreakerSecond = gd.bm_line3 - gd.bm_line2;
				LineBreakerThird = gd.bm_line4 - gd.bm_line3;
				if (LineBreakerSecond == LineBreakerThird)
				{
					gd.bm_line = LineBreakerThird;
				}
			}
			if (option == 5)
			{
				gd.bm_line2 = line2;
				gd.bm_line3 = line3;
				gd.bm_line4 = line4;
				gd.bm_line5 = line5;
				// With four breakers, only the last two gaps decide bm_line. Example: 5, 20, 30,
				// 40 gives 10 and 10, so bm_line = 10 even though the first gap is 15.
				LineBreakerThird = gd.bm_line4 - gd.bm_line3;
				LineBreakerForth = gd.bm_line5 - gd.bm_line4;
				if (LineBreakerThird == LineBreakerForth)
				{
					gd.bm_line = LineBreakerThird;
				}
			}
			return true;
		}

		/*
		 ******************************************
		 *	delete line breakers
		 ******************************************
		 */

		public void deleteLineBreaker()
		{
			// Sets every breaker field and bm_line to -1, which setLineBreaker also uses to mean
			// "none".
			gd.bm_line2 = -1;
			gd.bm_line3 = -1;
			gd.bm_line4 = -1;
			gd.bm_line5 = -1;
			gd.bm_line = -1;
			appendMessage(" No line breaker");
		}

		/// <summary>
		/// These getters are numbered from 1 but read bm_line2 through bm_line5.
		/// </summary>
		public int getLineBreaker1()
		{
			return gd.bm_line2;
		}

		public int getLineBreaker2()
		{
			return gd.bm_line3;
		}

		public int getLineBreaker3()
		{
			return gd.bm_line4;
		}

		public int getLineBreaker4()
		{
			return gd.bm_line5;
		}

		/*
		 *********************************************
		 *	delete Symmetry
		 *********************************************
		 */

		public void deleteSymmetry()
		{
			// Resets only the symmetry choice. The dimensions and symStatus stay, so setSymmetry
			// can be called again without calling setSymDimension first.
			gd.SetOfSymmetryIndex = 0;
			appendMessage("No symmetry!  ");
		}

		public void setSensitivity(int a)
		{
			// Clamped to 0..100. For example, 150 is stored as 100 and -5 as 0.
			gd.sensitivity = a;
			if (gd.sensitivity < 0)
				gd.sensitivity = 0;
			if (gd.sensitivity > 100)
				gd.sensitivity = 100;
		}

		public int getSensitivity()
		{
			return gd.sensitivity;
		}

		public void setBlurring(int a)
		{
			// Stored without a range check. min/maxRequirement treat it as a percentage of the
			// pixel count.
			gd.blurring = a;
		}

		public int getBlurring()
		{
			return gd.blurring;
		}

		public void setWeightCut(int a)
		{
			gd.weightCut = a;
		}

		public int getWeightCut()
		{
			return gd.weightCut;
		}

		public void setRotationType(int a)
		{
			gd.rotationType = a;
		}

		public int getRotationType()
		{
			return gd.rotationType;
		}

		public void setTranslationType(int a)
		{
			gd.translationType = a;
		}

		public int getTranslationType()
		{
			return gd.translationType;
		}

		public void setScalingType(int a)
		{
			gd.scalingType = a;
		}

		public int getScalingType()
		{
			return gd.scalingType;
		}

		public void setRepresentation(int a)
		{
			// Maps codes 1 to 5 to square grids of 90 down to 50 cells per side, and N is set to
			// the side squared. Any other code, 0 included, falls through to 100x100.
			if (a == 1)
			{
				gd.neuralW = 90;
				gd.neuralH = 90;
				gd.N = 8100;
				appendMessage("90x90 Representation\n");
			}
			else if (a == 2)
			{
				gd.neuralW = 80;
				gd.neuralH = 80;
				gd.N = 6400;
				appendMessage("80x80 Representation\n");
			}
			else if (a == 3)
			{
				gd.neuralW = 70;
				gd.neuralH = 70;
				gd.N = 4900;
				appendMessage("70x70 Representation\n");
			}
			else if (a == 4)
			{
				gd.neuralW = 60;
				gd.neuralH = 60;
				gd.N = 3600;
				appendMessage("60x60 Representation\n");
			}
			else if (a == 5)
			{
				gd.neuralW = 50;
				gd.neuralH = 50;
				gd.N = 2500;
				appendMessage("50x50 Representation\n");
			}
			else
			{
				gd.neuralW = 100;
				gd.neuralH = 100;
				gd.N = 10000;
				appendMessage("100x100 Representation\n");
			}

		}

		public int getRepresentation()
		{
			// Inverts setRepresentation using neuralW alone. A width outside the six known sizes
			// returns 0, the same as 100x100.
			if (gd.neuralW == 100)
				return 0;
			else if (gd.neuralW == 90)
				return 1;
			else if (gd.neuralW == 80)
				return 2;
			else if (gd.neuralW == 70)
				return 3;
			else if (gd.neuralW == 60)
				return 4;
			else if (gd.neuralW == 50)
				return 5;
			return 0;
		}

		public void setMinimumPixels()
		{
			gd.setMinimum();
		}

		public int getMinimumPixels()
		{
			return gd.minimumPixels;
		}

		public bool minRequirement(int a)
		{
			double o1;
			// Scales the count up by the blurring percentage and truncates. Example: a = 50 with
			// blurring 20 gives 50 * 1.2 = 60, and the test passes if minimumPixels is 60 or less.
			o1 = a * (1.0 + gd.blurring / 100.0);
			if ((int)o1 >= gd.minimumPixels)
				return true;
			else
				return false;
		}

		public void setMaximumPixels()
		{
			gd.setMaximum();
		}

		public int getMaximumPixels()
		{
			return gd.maximumPixels;
		}

		public bool maxRequirement(int a)
		{
			double o1;
			long o2;

			// Adds a margin to the maximum. gd.weightGap computes it from the sensitivity and the
			// number of grid cells.
			o2 = gd.weightGap(gd.sensitivity, gd.neuralH * gd.neuralW);

			// Scales the count down by the blurring percentage and truncates. Example: a = 100
			// with blurring 20 gives 80, compared against maximumPixels plus the margin.
			o1 = a * (1.0 - gd.blurring / 100.0);
			if ((int)o1 <= gd.maximumPixels + o2)
				return true;
			else
				return false;
		}

		public void setSegmentSize(int a)
		{
			gd.segmentSize = a;
		}

		/*****************************************
		 *	x0,y0 \ x1,y1 
		 * 	set transition parameters for small segments
		 *
		 * *****************************************
		 */

		public void setTranSmallSegment(int a1, int a2, int a3, int a4, int a5)
		{
			// Argument order is x0, y0, x1, y1, then the x start value, each copied straight into
			// gd.
			gd.smallTranSegmentx0 = a1;
			gd.smallTranSegmenty0 = a2;
			gd.smallTranSegmentx1 = a3;
			gd.smallTranSegmenty1 = a4;
			gd.smallTranSegmentXstart = a5;
		}

		public int getSegmentSize()
		{
			return gd.segmentSize;
		}

		public void setType(int a)
		{
			gd.type = a;
		}

		public int getType()
		{
			return gd.type;
		}

		/*
		 ***********************************************
		 *	set symmetry
		 *	output
		 *		true
		 *		false: invalid symmetry
		 ***********************************************
		 */

		public bool setSymmetry(int aSym)
		{
			// Works only after a successful setSymDimension. Every failure path here also resets
			// the symmetry choice to 0.
			if (!symStatus)
			{
				appendMessage("Set symmetry dimension first!  ");
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			// Because the named constants cover 1 to 6, this test accepts exactly the values 0
			// through 6.
			bool a = aSym == 0 || aSym == 1 || aSym == SymxTranslation1D || aSym == SymxScaling1D || 
				aSym == SymxTranslation2D || aSym == SymyTranslation2D || aSym == SymxyTranslation2D || 
				aSym == SymxyScaling2D || aSym == SymzRotate2D || aSym == SymzRotatexyScaling2D;
			if (!a)
			{
				appendMessage("Invalid symmetry option!  ");
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			if (aSym == 0)
			{
				// Choosing 0 does not return here. It reaches the final return true at the end of
				// the method.
				gd.SetOfSymmetryIndex = 0;
				appendMessage("No symmetry! \n  ");
			}
			else if (aSym == SymxTranslation1D)
			{
				// "1D x-translation."
				if (gd.bm_SymyDim > 0)
				{
					// This check runs only when a positive y dimension is stored, and it then
					// requires the x dimension to equal the span. Example: start 0, end 9 needs x
					// = 10.
					if (gd.bm_SymxDim != gd.bm_SymEnd - gd.bm_SymStart + 1)
					{
						appendMessage("Symmetry parameters are inconsistent with 1D x-translation!  ");
						gd.SetOfSymmetryIndex = 0;
						return false;
					}
				}
				gd.SetOfSymmetryIndex = aSym;
				appendMessage("1D x-translation symmetry!  ");
				return true;
			}
			else if (aSym == SymxScaling1D)
			{
				// "1D x-scaling."
				if (gd.bm_SymyDim < 0)
				{
					// This check runs only when the y dimension is negative, which marks a
					// one-dimensional setup.
					if (gd.bm_SymxDim != gd.bm_SymEnd - gd.bm_SymStart + 1)
					{
						appendMessage("Symmetry parameters are inconsistent with 1D x-scaling!  ");
						gd.SetOfSymmetryIndex = 0;
						return false;
					}
				}
				gd.SetOfSymmetryIndex = aSym;
				appendMessage("1D x-scale symmetry!  ");
				return true;
			}
			else if (aSym == SymxTranslation2D || aSym == SymyTranslation2D || aSym == SymxyTranslation2D || 
				aSym == SymxyScaling2D || aSym == SymzRotate2D || aSym == SymzRotatexyScaling2D)
			{
				// Rejects a negative x dimension. It also rejects the case where y is negative and
				// x*y differs from the span. A positive y with any product passes here, because
				// setSymDimension already checked that product.
				if (gd.bm_SymxDim < 0 || (gd.bm_SymyDim < 0 && gd.bm_SymxDim * gd.bm_SymyDim != gd.bm_SymEnd - gd.bm_SymStart + 1))
				{
					appendMessage("Parameters are inconsistent with 2D symmetry!  ");
					gd.SetOfSymmetryIndex = 0;
					return false;
				}
				gd.SetOfSymmetryIndex = aSym;
				// Value 3 is matched by SymxTranslation2D, so the y and xy translation names
				// produce the same message.
				if (aSym == SymxTranslation2D)
				{	// "2D x- and y-translation"
					appendMessage("2D x- and y-translation symmetry! \n ");
				}
				else if (aSym == SymxyScaling2D)
				{          	// "2D scale."
					appendMessage("2D scale symmetry!\n  ");
				}
				else if (aSym == SymzRotate2D)
				{	// "2D rotation."
					appendMessage("2D rotation symmetry!\n  ");
				}
				else if (aSym == SymzRotatexyScaling2D)
				{	// "2D rotation and scale."
					appendMessage("2D scale and rotation symmetry!\n  ");
				}
				// Clearing symStatus forces setSymDimension to run again before the next
				// setSymmetry call.
				symStatus = false;
				return true;
			}

			// The code-0 case ends here and reports success.
			return true;
		}	//setSymmetry()		

		/***********************************************
		 *	
		 * 	set symmetry dimension
		 * 	input
		 * 		startpoint of symmetry
		 * 		endpoint of symmetry
		 * 		x-dimension
		 * 		y-dimension
		 *	output
		 * 		true
		 * 		false
		 * *************************************************
		 */

		public bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension)
		{
			// Each rejection below resets all four dimension fields to -1 and clears both
			// symStatus and the symmetry choice. So a failed call leaves no earlier settings in
			// place.
			if (symStart < 0)
			{
				gd.bm_SymStart = -1;
				gd.bm_SymEnd = -1;
				gd.bm_SymxDim = -1;
				gd.bm_SymyDim = -1;
				appendMessage("No Symmetry!  ");
				symStatus = false;
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			// The span is symEnd - symStart + 1, so start 0 and end 11 cover 12 positions.
			if (symStart >= symEnd)
			{
				gd.bm_SymStart = -1;
				gd.bm_SymEnd = -1;
				gd.bm_SymxDim = -1;
				gd.bm_SymyDim = -1;
				appendMessage(" Invalid Parameters: Start Position >= End Position  ");
				symStatus = false;
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			if (xDimension < 0 && yDimension < 0)
			{
				gd.bm_SymStart = -1;
				gd.bm_SymEnd = -1;
				gd.bm_SymxDim = -1;
				gd.bm_SymyDim = -1;
				appendMessage(" Please Enter x-Dimension  ");
				gd.SetOfSymmetryIndex = 0;
				symStatus = false;
				return false;
			}
			// A negative y marks one dimension along x, and x must then equal the span.
			if (yDimension < 0 && xDimension != symEnd - symStart + 1)
			{
				gd.bm_SymStart = -1;
				gd.bm_SymEnd = -1;
				gd.bm_SymxDim = -1;
				gd.bm_SymyDim = -1;
				appendMessage(" Parameters are inconsistent ");
				appendMessage(" x-Dimension <> Start Position - End Position + 1  ");
				symStatus = false;
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			// A negative x marks one dimension along y, and y must then equal the span.
			if (xDimension < 0 && yDimension != symEnd - symStart + 1)
			{
				gd.bm_SymStart = -1;
				gd.bm_SymEnd = -1;
				gd.bm_SymxDim = -1;
				gd.bm_SymyDim = -1;
				appendMessage(" Parameters are inconsistent ");
				appendMessage(" y-Dimension <> Start Position - End Position + 1  ");
				symStatus = false;
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			// With both dimensions positive, their product must equal the span. Example: start 0,
			// end 11, x 4, y 3 gives 12 = 12 and is accepted. A zero dimension skips this check
			// and every earlier one, so it is accepted.
			if (xDimension > 0 && yDimension > 0 && xDimension * yDimension != symEnd - symStart + 1)
			{
				gd.bm_SymStart = -1;
				gd.bm_SymEnd = -1;
				gd.bm_SymxDim = -1;
				gd.bm_SymyDim = -1;
				appendMessage(" Parameters are inconsistent ");
				appendMessage(" (x-Dim)*(y-Dim ) <> Start Position - End Position + 1  ");
				symStatus = false;
				gd.SetOfSymmetryIndex = 0;
				return false;
			}
			gd.bm_SymStart = symStart;
			gd.bm_SymEnd = symEnd;
			gd.bm_SymxDim = xDimension;
			gd.bm_SymyDim = yDimension;
			appendMessage("Symmetry Parameters: ");
			appendMessage(" \nSymmetry starts at: " + gd.bm_SymStart);
			appendMessage(" \nSymmetry ends at: " + gd.bm_SymEnd);
			appendMessage(" \nx-Dimension is: " + gd.bm_SymxDim);
			appendMessage(" \ny-Dimension is: " + gd.bm_SymyDim + "\n");
			// Only this path enables setSymmetry.
			symStatus = true;
			return true;
		}

		/*
		 ***********************************************
		 *	delete symmetry dimension
		 ***********************************************
		 */

		public void deleteSymDimension()
		{
			// Clears the dimensions and symStatus but keeps SetOfSymmetryIndex. deleteSymmetry
			// does the opposite.
			gd.bm_SymStart = -1;
			gd.bm_SymEnd = -1;
			gd.bm_SymxDim = -1;
			gd.bm_SymyDim = -1;
			symStatus = false;
		}

		public int getSymmetry()
		{
			return gd.SetOfSymmetryIndex;
		}

		public int getSymmetryStart()
		{
			return gd.bm_SymStart;
		}

		public int getSymmetryEnd()
		{
			return gd.bm_SymEnd;
		}

		public int getSymmetryXDimension()
		{
			return gd.bm_SymxDim;
		}

		public int getSymmetryYDimension()
		{
			return gd.bm_SymyDim;
		}


		/*******************************************************
		 *	test input
		 *	output
		 *		true
		 *		false
		 *******************************************************
		 */
		public bool testInput()
		{
			// Tests the training file first and stops at the first nonzero result, so a bad
			// training file hides any recognition file error.
			if (tu.bm_trainDtest() != 0)
			{
				appendMessage("Training File Format error!");
				return false;
			}
			if (tu.bm_recognitionDtest() != 0)
			{
				appendMessage("Recognition File Format error!");
				return false;
			}
			appendMessage("Input Files OK!");
			return true;
		}

		public bool classification()
		{
			// && skips recognition when training fails. train() clears the display first, so only
			// this run's messages remain.
			return train(SecurityTrain) && recUserOne(SecurityUserOne);
		}

		public bool distribution()
		{
			return train(SecurityTrain) && recUserAll(SecurityUserAll);
		}

		public bool classification1N1C()
		{
			return train(SecurityTrain) && rec1N1COne(Security1N1CONE);
		}

		public bool distribution1N1C()
		{
			return train(SecurityTrain) && rec1N1CAll(Security1N1CAll);
		}


		/*******************************************************
		 *	operation train
		 *******************************************************
		 */

		public bool train()
		{
			return train(SecurityTrain);
		}


		/***************************
		 *	train(50 positions)
		 **************************
		 */

		public bool train50(int[] position2)
		{
			int a, j, i1;
			// Each int becomes the char with that code. The count below only includes codes above
			// 48, the code of '0'. So 49 ('1') counts, but an int 1 becomes code 1 and does not.
			// The array needs at least N entries.
			char[] position = new char [position2.Length];
			for (a = 0; a < position2.Length; a++)
			{
				position[a] = (char)position2[a];
			}

			i1 = 0;
			for (j = 0; j < gd.N; j++)
			{
				if (position[j] > '0')
					i1++;
			}

			// The counted total goes to the handler along with the converted positions.
			return train33(SecurityTrain, position, i1);
		}	//train50

		/***************************
		 *	retrieval
		 **************************
		 */

		public long retrieval50(int[] position2)
		{
			int a, j, i1;
			char[] position = new char [position2.Length];
			for (a = 0; a < position2.Length; a++)
			{
				position[a] = (char)position2[a];
			}

			i1 = 0;
			for (j = 0; j < gd.N; j++)
			{
				if (position[j] > '0')
					i1++;
			}

			// Uses the same conversion and count as train50 and returns retrieval42's result
			// unchanged.
			return retrieval42(SecurityRetrieval, position, i1);
		}	//retrieval50

		public bool retrain()
		{
			return retrain(SecurityRetrain);
		}

		public bool retrain50(int[] position2)
		{
			int a, j, i1;
			char[] position = new char [position2.Length];
			for (a = 0; a < position2.Length; a++)
			{
				position[a] = (char)position2[a];
			}

			i1 = 0;
			for (j = 0; j < gd.N; j++)
			{
				if (position[j] > '0')
					i1++;
			}

			return retrain33(SecurityRetrain, position, i1);
		}	//retrain50

		public bool retrain(char[] position1)
		{
			int j, i1;
			// Uses the caller's array as it is, with no conversion. Entries are counted only up to
			// N.
			char[] position = position1;

			i1 = 0;
			for (j = 0; j < gd.N; j++)
			{
				if (position[j] > '0')
					i1++;
			}
			return retrain33(SecurityRetrain, position, i1);
		}

		public bool Recognition_classification()
		{
			return recUserOne(SecurityUserOne);
		}

		public bool Recognition_classification1N1C()
		{
			return rec1N1COne(Security1N1CONE);
		}

		public long Recognition_classification1N1C(char[] possibility)
		{
			return rec1N1COne(Security1N1CONE, possibility);
		}

		public bool Recognition_distribution()
		{
			return recUserAll(SecurityUserAll);
		}

		public bool Recognition_distribution1N1C()
		{
			return rec1N1CAll(Security1N1CAll);
		}

		public long Recognition_distribution1N1C(char[] possibility)
		{
			return rec1N1CAll(Security1N1CAll, possibility);
		}

		/// <summary>
		/// The repeat value is passed as the mode for bm_mostlikely.
		/// </summary>
		public bool localMinima(int repeat)
		{
			return train(SecurityTrain) && recLocalMinima(repeat, SecurityLocal);
		}


		public bool polyClassification()
		{
			// The poly variants match the plain ones but pass 1 to the recognition handler where
			// the plain ones pass 0.
			if (train(SecurityTrain))
			{
				if (recUserOnePoly(SecurityUserOne))
				{
					return true;
				}
				return false;
			}
			else
			{
				return false;
			}

		}    // polyClassification()

		public bool polyDistribution()
		{
			if (train(SecurityTrain))
			{
				if (recUserAllPoly(SecurityUserAll))
				{
					return true;
				}
				return false;
			}
			return false;
		}    // polyDistribution()

		public bool polyClassification1N1C()
		{
			if (train(SecurityTrain))
			{
				if (rec1N1COnePoly(Security1N1CONE))
				{
					return true;
				}
				return false;
			}
			else
			{
				return false;
			}
		}	// polyClassification1N1C

		public bool polyDistribution1N1C()
		{
			if (train(SecurityTrain))
			{
				if (rec1N1CAllPoly(Security1N1CAll))
				{
					return true;
				}
				return false;
			}
			return false;
		}  // polyDistribution1N1C

		public bool polyTrain()
		{
			return train(SecurityTrain);
		}

		public bool polyRetrain()
		{
			return retrain(SecurityRetrain);
		}

		public bool polyRecognition_classification()
		{
			return recUserOnePoly(SecurityUserOne);
		}

		public bool polyRecognition_distribution()
		{
			return recUserAllPoly(SecurityUserAll);
		}

		public bool polyRecognition_classification1N1C()
		{
			return rec1N1COnePoly(Security1N1CONE);
		}

		public bool polyRecognition_distribution1N1C()
		{
			return rec1N1CAllPoly(Security1N1CAll);
		}

		public long polyRecognition_classification1N1C(char[] possibility)
		{
			return rec1N1COnePoly(Security1N1CONE, possibility);
		}

		public long polyRecognition_distribution1N1C(char[] possibility)
		{
			return rec1N1CAllPoly(Security1N1CAll, possibility);
		}


		/*******************************************************
		 * operation train
		 * @param x
		 * @return
		 *******************************************************
		 */

		public bool train(int x)
		{
			// Clears the display before training. status takes the outcome, so a failed train
			// blocks all later retraining and recognition until a train succeeds.
			clearMessage();
			if (x != SecurityTrain)
			{
				appendMessage("Train initialization fails!");
				return false;
			}
			// The current symmetry choice is read at call time, so setSymmetry must come before
			// training to take effect.
			status = trnh.bm_trainSym(gd.SetOfSymmetryIndex) == 0;
			if (!status)
			{
				appendMessage("Command Training Fails");
			}
			return status;
		}

		/*******************************************************
		 * operation retrain
		 * @param x
		 * @return
		 *******************************************************
		 */

		public bool retrain(int x)
		{
			if (x != SecurityRetrain)
			{
				appendMessage("Retrain initialization fails!");
				return false;
			}
			// Retraining needs an earlier successful train. It does not change status, whether it
			// succeeds or fails.
			if (status)
			{
				bool flag = trnh.bm_retrain(gd.SetOfSymmetryIndex) == 0;
				if (!flag)
				{
					appendMessage("Command Retraining Fails");
				}
				else
				{
					appendMessage("Retraining End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		} //retrain(int x)


		public bool train33(int x, char[] position1, int sum)
		{
			if (x != SecurityTrain)
			{
				appendMessage("Train initialization fails!");
				return false;
			}
			// htrain33 returns nothing to check, so once the guard passes status becomes true.
			trnh.htrain33(gd.SetOfSymmetryIndex, sum, position1);
			status = true;
			return status;
		}

		public bool retrain33(int x, char[] position, int sum)
		{
			if (x != SecurityRetrain)
			{
				appendMessage("Retrain initialization fails!");
				return false;
			}
			if (status)
			{
				// Returns true after the handler call without reading any result from it.
				trnh.hretrain33(gd.SetOfSymmetryIndex, sum, position);
				return true;
			}
			appendMessage("Please train ABM first");
			return false;
		}

		public int retrieval33(int x, char[] position, int sum)
		{
			int y1;

			// Silent variant: both the guard and the untrained case give -1 with no message.
			if (x != SecurityRetrieval)
				return -1;

			if (!status)
				return -1;

			y1 = rh.bm_retrieval33(position, sum);

			return y1;
		}

		public long retrieval42(int x, char[] position, int sum)
		{
			long y1;

			if (x != SecurityRetrieval)
			{
				appendMessage("Recognition initialization fails!");
				return -1L;
			}

			if (!status)
			{
				appendMessage("Please train ABM first");
				return -1L;
			}

			// Result sign sets the message: negative means failure, positive is printed as a
			// number, and zero reports no match. The value itself goes back to the caller.
			y1 = rh.bm_retrieval42(position, sum);

			if (y1 < 0)
			{
				appendMessage("Retrieval Fail!");
			}
			else if (y1 > 0)
			{
				appendMessage(y1 + "\n");
			}
			else
			{
				appendMessage("No Match\n");
			}

			return y1;
		}

		/*******************************************************
		 *	operation recognition for all users
		 *	@param x
		 *	@return
		 *******************************************************
		 */

		public bool rec1N1CAll(int x)
		{
			if (x != Security1N1CAll)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}
			if (status)
			{
				// 1E is the handler used for distribution and 1B for classification. Mode 0 is the
				// plain variant, and a 0 result means success.
				bool flag = rh.bm_recognition1EFast(0) == 0;
				if (!flag)
				{
					appendMessage("Command Recognition/1N1C Distribution Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Distribution End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		}

		public bool rec1N1COne(int x)
		{
			if (x != Security1N1CONE)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}
			if (status)
			{
				bool flag = rh.bm_recognition1BFast(0) == 0;
				if (!flag)
				{
					appendMessage("Command Recognition/1N1C Classification Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Classification End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		}

		public long rec1N1CAll(int x, char[] possibility)
		{
			if (x != Security1N1CAll)
			{
				appendMessage("Recognition initialization fails!");
				return -1L;
			}
			if (status)
			{
				// The long overloads pass the possibility array and return the handler value
				// unchanged. Only a negative value is treated as failure.
				long flag = rh.bm_recognition1EFast(0, possibility);
				if (flag < 0)
				{
					appendMessage("Command Recognition/1N1C Distribution Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Distribution End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return -1L;
		}

		public long rec1N1COne(int x, char[] possibility)
		{
			if (x != Security1N1CONE)
			{
				appendMessage("Recognition initialization fails!");
				return -1L;
			}
			if (status)
			{
				long flag = rh.bm_recognition1BFast(0, possibility);
				if (flag < 0)
				{
					appendMessage("Command Recognition/1N1C Distribution Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Distribution End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return -1L;
		}

		public bool rec1N1CAllPoly(int x)
		{
			if (x != Security1N1CAll)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}
			if (status)
			{
				// Same as rec1N1CAll but with mode 1.
				bool flag = rh.bm_recognition1EFast(1) == 0;
				if (!flag)
				{
					appendMessage("Command Recognition/1N1C Distribution Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Distribution End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		}

		public bool rec1N1COnePoly(int x)
		{
			if (x != Security1N1CONE)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}
			if (status)
			{
				bool flag = rh.bm_recognition1BFast(1) == 0;
				if (!flag)
				{
					appendMessage("Command Recognition/1N1C Classification Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Classification End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		}

		public long rec1N1CAllPoly(int x, char[] possibility)
		{
			if (x != Security1N1CAll)
			{
				appendMessage("Recognition initialization fails!");
				return -1L;
			}
			if (status)
			{
				long flag = rh.bm_recognition1EFast(1, possibility);
				if (flag < 0)
				{
					appendMessage("Command Recognition/1N1C Distribution Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Distribution End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return -1L;
		}

		public long rec1N1COnePoly(int x, char[] possibility)
		{
			if (x != Security1N1CONE)
			{
				appendMessage("Recognition initialization fails!");
				return -1L;
			}
			if (status)
			{
				long flag = rh.bm_recognition1BFast(1, possibility);
				if (flag < 0)
				{
					appendMessage("Command Recognition/1N1C Classification Fails");
				}
				else
				{
					appendMessage("Recognition/1N1C Classification End!");
				}
				return flag;
			}
			appendMessage("Please train ABM first");
			return -1L;
		}

		/*******************************************************
		 * operation most likely
		 * @param x
		 * @return
		 *******************************************************
		 */

		public bool recLocalMinima(int rectype, int x)
		{
			if (x != SecurityLocal)
			{
				appendMessage("Command Recognition/Local Minima Initialization Fails");
				return false;
			}
			if (status)
			{
				// When not trained, this returns false without writing a message, unlike the other
				// recognition methods.
				bool flag = rh.bm_mostlikely(rectype) == 0;
				if (!flag)
				{
					appendMessage("Command Recognition/Local Minima Fails");
				}
				else
				{
					appendMessage("Command Recognition/Local Minima End!");
				}
				return flag;
			}
			return false;
		}

		public bool retrieval(int x)
		{
			// Silent: a wrong guard or a missing train both return false with no message. It calls
			// bm_retrieval1 with 1.
			if (x != SecurityRetrieval)
				return false;
			if (status == true)
			{
				return rh.bm_retrieval1(1) == 0;
			}
			else
			{
				return false;
			}
		}

		public bool retrieval30(int[] imgPos, long[] imgWeight, int x)
		{
			if (x != SecurityRetrieval)
				return false;
			if (status == true)
			{
				// Passes both caller arrays to bm_retrieval2 and reports success as a 0 result.
				return rh.bm_retrieval2(imgPos, imgWeight) == 0;
			}
			else
			{
				return false;
			}
		}

		public bool rec1N1CAll31(int x)
		{
			if (x != Security1N1CAll)
				return false;
			if (status == true)
			{
				// Silent variant using mode 1 of the 31 handler method.
				return rh.bm_recognition1EFast31(1) == 0;
			}
			else
			{
				return false;
			}
		}

		/*******************************************************
		 * operation recognition for all users
		 * @param x
		 * @return
		 ******************************************************/
		public bool recUserAll(int x)
		{
			int sum_user1;

			if (x != SecurityUserAll)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}
			// The three file checks share one parameter object, and each one stops the operation
			// on a nonzero result. They run before the trained check, so an untrained kernel still
			// reads the files before it refuses.
			abmParameter s0 = new abmParameter();
			int i = 0;
			i = tu.bm_trainDtestUser1(s0);
			if (i != 0)
			{
				appendMessage("Training File Error!\n");
				return false;
			}
			// Saves x1 from the first training-file pass and writes it into x3 after the
			// recognition test, so the second training-file pass gets that count.
			sum_user1 = s0.x1;
			i = tu.bm_recognitionDtestUser(s0);
			if (i != 0)
			{
				appendMessage("Recognition File Error!\n");
				return false;
			}
			s0.x3 = sum_user1;
			i = tu.bm_trainDtestUser2(s0);
			if (i != 0)
			{
				appendMessage("Cannot Open files!\n");
				return false;
			}
			if (status)
			{
				// The all-users variant calls bm_recognitionUser, while the one-user variant calls
				// bm_recognitionUser1. Mode 0 is the plain form.
				bool flag = rh.bm_recognitionUser(0) == 0;
				if (!flag)
					appendMessage("Command Recognition/Distribution Fails");
				else
					appendMessage("Recognition/Distribution End!\n");
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		}       //recUserAll()

		public bool recUserOne(int x)
		{
			int sum_user1;
			if (x != SecurityUserOne)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}

			abmParameter s0 = new abmParameter();
			int i = 0;
			i = tu.bm_trainDtestUser1(s0);
			if (i != 0)
			{
				appendMessage("Training File Error!\n");
				return false;
			}
			sum_user1 = s0.x1;
			i = tu.bm_recognitionDtestUser(s0);
			if (i != 0)
			{
				appendMessage("Recognition File Error!\n");
				return false;
			}
			s0.x3 = sum_user1;
			i = tu.bm_trainDtestUser2(s0);
			if (i != 0)
			{
				appendMessage("Cannot Open files!\n");
				return false;
			}
			if (status)
			{
				bool flag = rh.bm_recognitionUser1(0) == 0;
				if (!flag)
					appendMessage("Command Recognition/Classification Fails");
				else
					appendMessage("Recognition/Classification End!");
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		} //recUserOne()

		public bool recUserAllPoly(int x)
		{
			int sum_user1;

			if (x != SecurityUserAll)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}
			abmParameter s0 = new abmParameter();
			int i = 0;
			i = tu.bm_trainDtestUser1(s0);
			if (i != 0)
			{
				appendMessage("Training File Error!\n");
				return false;
			}
			sum_user1 = s0.x1;
			i = tu.bm_recognitionDtestUser(s0);
			if (i != 0)
			{
				appendMessage("Recognition File Error!\n");
				return false;
			}
			s0.x3 = sum_user1;
			i = tu.bm_trainDtestUser2(s0);
			if (i != 0)
			{
				appendMessage("Cannot Open files!\n");
				return false;
			}
			if (status)
			{
				// Poly form: the same file checks as recUserAll, then mode 1.
				bool flag = rh.bm_recognitionUser(1) == 0;
				if (!flag)
					appendMessage("Command Recognition/Distribution Fails");
				else
					appendMessage("Recognition/Distribution End!\n");
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		}       //recUserAllPoly()

		public bool recUserOnePoly(int x)
		{
			int sum_user1;
			if (x != SecurityUserOne)
			{
				appendMessage("Recognition initialization fails!");
				return false;
			}

			abmParameter s0 = new abmParameter();
			int i = 0;
			i = tu.bm_trainDtestUser1(s0);
			if (i != 0)
			{
				appendMessage("Training File Error!\n");
				return false;
			}
			sum_user1 = s0.x1;
			i = tu.bm_recognitionDtestUser(s0);
			if (i != 0)
			{
				appendMessage("Recognition File Error!\n");
				return false;
			}
			s0.x3 = sum_user1;
			i = tu.bm_trainDtestUser2(s0);
			if (i != 0)
			{
				appendMessage("Cannot Open files!\n");
				return false;
			}
			if (status)
			{
				// Poly form of recUserOne, passing mode 1.
				bool flag = rh.bm_recognitionUser1(1) == 0;
				if (!flag)
					appendMessage("Command Recognition/Classification Fails");
				else
					appendMessage("Recognition/Classification End!");
				return flag;
			}
			appendMessage("Please train ABM first");
			return false;
		} //recUserOnePoly()

		public int getXSegStart()
		{
			// These only read segment results held in gd. Nothing in this class sets them.
			return gd.xSegStart;
		}

		public int getYSegStart()
		{
			return gd.ySegStart;
		}


		public int getXSegLength()
		{
			return gd.xSegLength;
		}

		public int getYSegLength()
		{
			return gd.ySegLength;
		}

		public int getSegAngle()
		{
			return gd.segAngle;
		}


		/**
		 * message -- sets the kernel message to be output
		 * 		in the controls Display.
		 * @param String
		 */
		public void message(String errorMsg)
		{
			// Replaces the whole display text, while appendMessage adds to it.
			setText(errorMsg);
		}

		public void appendMessage(String errorMsg)
		{
			appendText(errorMsg);
		}

		public void clearMessage()
		{
			// Empties the box that gd.display refers to.
			setText("");
		}


		public void aboutMessage()
		{
			setText("Peldador PolyNet Applet 4.1");
		}


		public String getAppletInfo()
		{
			return "http://peldador.example: What are you doing?";
		}


		/// <summary>
		/// Lowercase toString is an ordinary method and does not override Object.ToString.
		/// </summary>
		public String toString()
		{
			return "http://peldador.example: What are you doing?";
		}

		public void appendText(String s)
		{
			// Appending goes through gd, so set() must keep gd.display in step with this.display.
			gd.appendText(s);
		}

		public void setText(String s)
		{
			// Writes gd.display directly rather than this.display.
			gd.display.Text = s;
		}

	}
}
