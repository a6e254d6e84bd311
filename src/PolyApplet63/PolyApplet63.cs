/*
 * Wraps one kernel object that does the computing and exposes it through the module interface, so
 * nearly every method forwards its arguments to a single kernel call and returns that result
 * unchanged. A few names are mapped rather than copied: the internal threshold becomes the
 * kernel's weight cut, and the image type becomes its type. The char-array train, retrain and
 * match methods do their own work first. They count marked entries, then pass the array, that
 * count and a fixed integer to the kernel.
 */
using System;
using System.Windows.Forms;

namespace Peldador.PolyApplet63
{
	/// <summary>
	/// The display, kernel and example fields are public, so callers can reach the kernel directly
	/// as well as through these forwarding methods.
	/// </summary>
	public class PolyApplet63:I_PolyApplet63
	{
		public RichTextBox display ;   
		public PolyApplet63Kernel abm  ;
		public abmExample example = new abmExample();
		/// <summary>
		/// Keeps the box in display and passes the same box to a new kernel, so this class and the
		/// kernel refer to one control.
		/// </summary>
		public PolyApplet63(RichTextBox display1)
		{
			display = display1;
			abm = new PolyApplet63Kernel(display1);
		}
		

		/// <summary>
		/// Makes the same kernel call as setN below; the two names set one value.
		/// </summary>
		public void setNeuralNet(int x)
		{
			abm.setN(x);
		}
	
		public int getNeuralNet()
		{
			return abm.getN();
		}
        /// <summary>
        /// Asks the kernel through getStatus, whereas isTrained and setIstrained below read and
        /// write the kernel's status field directly.
        /// </summary>
        public bool getNeuralNetStatus()
        {
            return abm.getStatus();
        }
		

		public void setN(int n)
		{
			abm.setN(n);
		}
	
		public int getN()
		{
			return abm.getN();
		}
        public bool isTrained()
        {
            return abm.status;
        }
        public void setIstrained(bool b)
        {
            abm.status = b;
        }
		
        


		

		public void setRotationType(int x)
		{
			abm.setRotationType(x);
		}
	
		public int getRotationType()
		{
			return abm.getRotationType();
		}
		
		public void setTranslationType(int x)
		{
			abm.setTranslationType(x);
		}
	
		public int getTranslationType()
		{
			return abm.getTranslationType();
		}
		
		public void setScalingType(int x)
		{
			abm.setScalingType(x);
		}
	
		public int getScalingType()
		{
			return abm.getScalingType();
		}
		
		public void setSensitivity(int x)
		{
			abm.setSensitivity(x);
		}	
		
		public int getSensitivity()
		{
			return abm.getSensitivity();
		}
		
		public void setBlurring(int x)
		{
			abm.setBlurring(x);
		}	
		
		public int getBlurring()
		{
			return abm.getBlurring();
		}
		
		/// <summary>
		/// Stored through the kernel's setWeightCut, and getInternalThreshold reads it through
		/// getWeightCut.
		/// </summary>
		public void setInternalThreshold(int x)
		{
			abm.setWeightCut(x);
		}	
		
		public int getInternalThreshold()
		{
			return abm.getWeightCut();
		}
		
		public void setSegmentSize(int x)
		{
			abm.setSegmentSize(x);
		}	
		
		public int getSegmentSize()
		{
			return abm.getSegmentSize();
		}
		
			
		/// <summary>
		/// Maps to the kernel's setType and getType.
		/// </summary>
		public void setImageType(int x)
		{
			abm.setType(x);
		}
	
		public int getImageType()
		{
			return abm.getType();
		}

		public void setTrainFile(String aFile)
		{
			abm.setTrainFile(aFile);
		}
	
		public String getTrainFile()
		{
			return abm.getTrainFile();
		}

		public void setRecognitionFile(String aFile)
		{
			abm.setRecognitionFile(aFile);
		}
	
		public String getRecognitionFile()
		{
			return abm.getRecognitionFile();
		}

		public void setOutputFile(String aFile)
		{
			abm.setOutputFile(aFile);
		}
	
		public String getOutputFile()
		{
			return abm.getOutputFile();
		}

		public void setHelpFile(String aFile)
		{
			abm.setHelpFile(aFile);
		}
	
		public String getHelpFile()
		{
			return abm.getHelpFile();
		}

        public bool testInput()
        {
            return abm.testInput();
        }
        public bool setLineBreaker(int line2, int line3, int line4, int line5)
        {
            return abm.setLineBreaker(line2, line3, line4, line5);
        }
        public void deleteLineBreaker()
        {
            abm.deleteLineBreaker();
        }
        public int getLineBreaker1()
        {
            return abm.getLineBreaker1();
        }
        public int getLineBreaker2()
        {
            return abm.getLineBreaker2();
        }
        public int getLineBreaker3()
        {
            return abm.getLineBreaker3();
        }
        public int getLineBreaker4()
        {
            return abm.getLineBreaker4();
        }

        public bool openTrainFile()
        {
            return abm.openTrainFile();
        }

        public bool openRecognitionFile()
        {
            return abm.openRecognitionFile();
        }

        public bool openOutputFile()
        {
            return abm.openOutputFile();
        }
        public bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension)
        {
            return abm.setSymDimension(symStart, symEnd, xDimension, yDimension);
        }
        public void deleteSymDimension()
        {
            abm.deleteSymDimension();
        }
        public bool setSymmetry(int aSym)
        {
            return abm.setSymmetry(aSym);
        }
        public void deleteSymmetry()
        {
            abm.deleteSymmetry();
        }
        public int getSymmetry()
        {
            return abm.getSymmetry();
        }
        public int getSymmetryStart()
        {
            return abm.getSymmetryStart();
        }
        public int getSymmetryEnd()
        {
            return abm.getSymmetryEnd();
        }
        public int getSymmetryXDimension()
        {
            return abm.getSymmetryXDimension();
        }
        public int getSymmetryYDimension()
        {
            return  abm.getSymmetryYDimension();
        }

		/// <summary>
		/// Integer codes 1 to 6, one per named symmetry kind, held as public static fields of this
		/// class rather than of the kernel.
		/// </summary>
		public static int SymxTranslation1D  = 1;
		public static int SymxScaling1D		= 2;
		public static int SymxyTranslation2D = 3;
		public static int SymxyScaling2D	 = 4;
		public static int SymzRotate2D		 = 5;
		public static int SymzRotatexyScaling2D = 6;

        /// <summary>
        /// Counts how many of the first getN() characters are '1' or above, then hands a fixed
        /// integer, the whole array and that count to the kernel's train33. The array must hold at
        /// least getN() elements or indexing throws IndexOutOfRangeException; with n of zero or
        /// less the count stays 0. Example: n = 4 and trainArray = {'1','0','2','0'} gives count 2,
        /// since '1' and '2' are at or above '1' and '0' is not.
        /// </summary>
        public bool train(char[] trainArray)
        {
            int i = 0 ;
            int n = getN();
            int count = 0;
            for( i = 0 ; i < n ; i ++)
            {
                if(trainArray[i] >= '1') count ++;
            }

            return abm.train33(1276494311,trainArray,count);
        }
        public bool train()
        {
            return abm.train();
        }
        /// <summary>
        /// Counts exactly as train does, but hands the result to the kernel's retrain33 with a
        /// different fixed integer.
        /// </summary>
        public bool retrain(char[] reTrainArray)
        {
            int i = 0 ;
            int n = getN();
            int count = 0;
            for( i = 0 ; i < n ; i ++)
            {
                if(reTrainArray[i] >= '1') count ++;
            }
            return abm.retrain33(1389652323,reTrainArray,count);
        }
        public bool retrain()
        {
            return abm.retrain();
        }
        /// <summary>
        /// Counts the same way, then returns the long from the kernel's retrieval42 unchanged.
        /// </summary>
        public long match(char[] matchArray)
        {
            int i = 0 ;
            int n = getN();
            int count = 0;
            for( i = 0 ; i < n ; i ++)
            {
                if(matchArray[i] >= '1') count ++;
            }
            return abm.retrieval42(1347428097,matchArray,count);
        }
        public bool classification()
        {
            return abm.classification();
        }
        public bool distribution()
        {
            return abm.distribution();
        }
        /// <summary>
        /// distribution_train and distribution_recognition are not declared in I_PolyApplet63, so
        /// they can be reached only through a PolyApplet63 reference.
        /// </summary>
        public bool distribution_train()
        {
            return abm.distribution_train();
        }
        public bool distribution_recognition()
        {
            return abm.distribution_recognition();
        }
        public bool classification1N1C()
        {
            return abm.classification1N1C();
        }
        public bool distribution1N1C()
        {
            return abm.distribution1N1C();
        }
        public bool Recognition_classification()
        {
            return abm.Recognition_classification();
        }
        public bool Recognition_classification1N1C()
        {
            return abm.Recognition_classification1N1C();
        }
        /// <summary>
        /// The char-array overloads return the kernel's long result, while the forms with no
        /// arguments return its bool.
        /// </summary>
        public long Recognition_classification1N1C(char[] b)
        {
            return abm.Recognition_classification1N1C(b);
        }
        public bool Recognition_distribution()
        {
            return abm.Recognition_distribution();
        }
        public bool Recognition_distribution1N1C()
        {
            return abm.Recognition_distribution1N1C();
        }
        public long Recognition_distribution1N1C(char[] b)
        {
            return abm.Recognition_distribution1N1C(b);
        }
        /// <summary>
        /// Passes repeat together with a fixed integer to the kernel's recLocalMinima, whose name
        /// differs from this method's.
        /// </summary>
        public  bool Recognition_localMinima(int repeat)
        {
            return abm.recLocalMinima(repeat,1579864443);
        }
        /// <summary>
        /// The poly methods mirror the classification, distribution and recognition calls above,
        /// each forwarding to the kernel method of the same name.
        /// </summary>
        public bool polyClassification()
        {
            return abm.polyClassification();
        }
        public bool polyDistribution()
        {
            return abm.polyDistribution();
        }
        public bool polyClassification1N1C()
        {
            return abm.polyClassification1N1C();
        }
        public bool polyDistribution1N1C()
        {
            return abm.polyDistribution1N1C();
        }
        public bool polyRecognition_classification()
        {
            return abm.polyRecognition_classification();
        }
        public bool polyRecognition_classification1N1C()
        {
            return abm.polyRecognition_classification1N1C();
        }
        public long polyRecognition_classification1N1C(char[] b)
        {
            return abm.polyRecognition_classification1N1C(b);
        }
        public bool polyRecognition_distribution()
        {
            return abm.polyRecognition_distribution();
        }
        public bool polyRecognition_distribution1N1C()
        {
            return abm.polyRecognition_distribution1N1C();
        }
        public long polyRecognition_distribution1N1C(char[] b)
        {
            return abm.polyRecognition_distribution1N1C(b);
        }




    }// End of class PolyApplet63
}
