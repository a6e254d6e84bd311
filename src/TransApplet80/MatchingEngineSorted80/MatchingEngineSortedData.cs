using System.Drawing;
using Peldador.TransApplet80.ImageLibrary80 ;
using Peldador.TransApplet80.ImageSignature80 ;
using Peldador.TransApplet80.SortinEngine80 ;


namespace Peldador.TransApplet80.MatchingEngineSorted80 {
	/**
	* 
	* This class serve as interface between public object 
	* and internal data structure.  The internal data consists 
	* of Libraries for Image Templates and Image Signatures.
	*/

	public class MatchingEngineSortedData {
	
	protected MatchingEngine abmbln;
	protected bool hasLibrary = false;
	protected bool hasSignature = false;
	internal const int NumberOfNeuralFilter = 6;
	internal ImageLibrary80.ImageLibrary imgLib = null;
	internal ImageSignature80.ImageSignature80 imgSig = null;

	public bool HasSignature
	{
		get
		{
			return hasSignature ;
		}
		set
		{
			hasSignature = value ;
		}
	}
	public bool HasLibrary
	{
		get
		{
			return hasLibrary ;
		}
		set
		{
			hasLibrary = value ;
		}
	}
	/// <summary>
	/// lowCut and highCut default to 0 and 10000. They are passed with the trainings on every
	/// match.
	/// </summary>
	internal int lowCut = 0 ;
	internal int highCut = 10000 ;
	internal int iOutputType = 0;
	internal int iCutOff = 0;
	internal int blurring = 0;
	internal int sensitivity = 0;
	internal int useRelativeScore = 0;

	internal bool canPrint = false ;


	/*
	*  Initial this object with its calling object
	*/
	public MatchingEngineSortedData(MatchingEngine abmbln1)
        {
	  abmbln = abmbln1 ;
	  // abmbln must not be null, since its display is read here.
	  imgLib = new ImageLibrary80.ImageLibrary(abmbln.display);
	}
	
	
	private int signatureType = 0 ;
	public int getSignatureType ()
	{
			return signatureType;
	  }

	/// <summary>
	/// Clamps to 0 or 1. Negatives become 0 and anything above 1 becomes 1.
	/// </summary>
	public void setSignatureType(int x){
		if(x >= 0 ){
		if( x <= 1 ){
		signatureType = x;
		} else signatureType = 1;
		}
		else signatureType = 0;
	}
	
	}
	

}
