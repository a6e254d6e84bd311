/*
 * Declares the contract for the module's computing front end. Integer settings and file paths are
 * each set and read through paired methods. Training, retraining, matching and the classification,
 * distribution and recognition calls act on that configuration. Most operations return a bool,
 * while the match method and the recognition overloads taking a char array return a long.
 */
using System;
using System.Windows.Forms;

namespace Peldador.PolyApplet63
{
	//!	The interface of the PolyApplet module.
	/*! This interface provides a series function calls for performing ABM's computing.	 */
	internal  interface I_PolyApplet63
	{
	///\cond DOXYGEN_SHOW_SKIP
		
		void setNeuralNet(int x);

		/// <summary>
		/// setNeuralNet/getNeuralNet and setN/getN are two pairs of names for one count; the
		/// implementing class forwards both pairs to the same kernel setN and getN.
		/// </summary>
		int getNeuralNet();

	    bool getNeuralNetStatus();
        void setN(int n);

        int getN();

        
		
		

		void setRotationType(int x);
		

		int getRotationType();
		

		void setTranslationType(int x);
		

		int getTranslationType();
		

		void setScalingType(int x);
		

		int getScalingType();
		

		void setSensitivity(int x);
		

		int getSensitivity();
		
		
		void setBlurring(int x);
		

		int getBlurring();
		
		
		void setInternalThreshold(int x);
		

		int getInternalThreshold();
		
		
		void setSegmentSize(int x);
		

		int getSegmentSize();
		

		void setImageType(int x);
		

		int getImageType();
		
		
		void setTrainFile(String aFile);
		

		String getTrainFile();


		void setRecognitionFile(String aFile);
		

		String getRecognitionFile();


		void setOutputFile(String aFile);
		

		String getOutputFile();


		void setHelpFile(String aFile);
		

		String getHelpFile();
		
        bool testInput();

        /// <summary>
        /// The parameters run from line2 to line5, while the matching getters below are numbered
        /// getLineBreaker1 to getLineBreaker4.
        /// </summary>
        bool setLineBreaker(int line2, int line3, int line4, int line5);

        void deleteLineBreaker();

        int getLineBreaker1();

        int getLineBreaker2();

        int getLineBreaker3();

	    int getLineBreaker4();

        bool openTrainFile();

	    bool openRecognitionFile();

	    bool openOutputFile();

	    /// <summary>
	    /// Sets a start, an end and x and y dimensions in one call; deleteSymDimension is the
	    /// paired clear, and each of the four values has its own getter below.
	    /// </summary>
	    bool setSymDimension(int symStart, int symEnd, int xDimension, int yDimension);

        void deleteSymDimension();

        bool setSymmetry(int aSym);

        void deleteSymmetry();

        int getSymmetry();

	    int getSymmetryStart();

	    int getSymmetryEnd();

	    int getSymmetryXDimension();

        int getSymmetryYDimension();

        /// <summary>
        /// In the implementing class, the char-array forms of train, retrain and match first count
        /// how many of the first getN() entries are '1' or above.
        /// </summary>
        bool train(char[] trainArray);



        bool train();
        bool retrain(char[] reTrainArray);
	    bool retrain();

        /// <summary>
        /// Unlike train and retrain, match returns a long rather than a bool.
        /// </summary>
        long match(char[] matchArray);

        bool classification();
        bool distribution();
        bool classification1N1C();
        bool distribution1N1C();
        bool Recognition_classification();
        bool Recognition_classification1N1C();
        long Recognition_classification1N1C(char[] b);
        bool Recognition_distribution();
        bool Recognition_distribution1N1C();
        long Recognition_distribution1N1C(char[] b);

        bool Recognition_localMinima(int repeat);

        bool polyClassification();
        bool polyDistribution();
        bool polyClassification1N1C();
        bool polyDistribution1N1C();
        bool polyRecognition_classification();
        bool polyRecognition_classification1N1C();
        long polyRecognition_classification1N1C(char[] b);
        bool polyRecognition_distribution();
        bool polyRecognition_distribution1N1C();
        long polyRecognition_distribution1N1C(char[] b);




	}///\endcond
}// end of namespace
