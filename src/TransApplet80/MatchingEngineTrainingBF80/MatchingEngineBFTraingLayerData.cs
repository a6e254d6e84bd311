/*
 * Holds the training layer's state: the loaded and scaled training data, a table of 20 bio filter
 * slots with one selected, a mode and a scale setting clamped to fixed ranges, mask and option
 * fields, and input arrays and bitmaps set by callers. Setters store what they are given, and
 * arrays and bitmaps are kept by reference.
 */
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;

using System.Drawing;

using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Runtime.InteropServices; using System.Collections; namespace Peldador.TransApplet80.MatchingEngineTrainingBF80{
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;

using System.Drawing;

using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Runtime.InteropServices; using System.Collections;
//DataFile
public class MatchingEngineBFTraingLayerData {
//Fixed Input
	public  MatchEngineTrainingBFObjectData trainData = new MatchEngineTrainingBFObjectData();
	public  MatchEngineTrainingBFObjectData trainData_Scaled = new MatchEngineTrainingBFObjectData();
	public int[] templateArray=null;
 	internal int[] colorTemplateArray=null;
 	internal int[] countingTemplateArray = null;
	internal System.Text.StringBuilder sb;

	/// <summary>
	/// Only the outer array of 20 slots exists here; each slot stays null until assigned.
	/// </summary>
	internal int[][] bioFilter = new int[NumberOfBioFilter][];
	internal int iBioFilter;
	internal bool trained =false;
 	internal int iMode = 0;
 	internal int iFinal=0;
 	public int iOutputType = 0;
 	internal int iCutOff = 0;
 	internal const int NumberOfBioFilter = 20;
 	internal int ColorArraySize =100;
 	internal bool abmBioFilterStatus = true;
 	internal int iBioFilterPercent = 20;

	internal int maskX=0,maskY=0,maskW=-1,maskH=-1;
	internal int blurring=0;
	internal int sensitivity= 0;
	internal int useRelativeScore = 0;
	internal bool useLinkLabel = false;
	internal string linkLabel="";
	internal string linkPath = "";

	internal bool canPrint = false;

	internal int[] inputArray = null;
	internal int[] inputArrayX = null;
	internal int[] inputArrayY = null;
	internal int new_w=0, new_h=0;
	internal int sum=0;
	internal bool useID = false;
	private Bitmap b = null;
	internal Bitmap b1 = null;
	internal Bitmap b2=null;
	internal bool useMask=false;
	internal int[] theBioFilter=null;
	/***************DataFunction***********/

	internal MatchEngineTrainingBFObjectData getSW(){
		return trainData;
	}
	/// <summary>
	/// Replaces the reference, so later changes made through trainData1 are seen here too.
	/// </summary>
	internal void setSW(MatchEngineTrainingBFObjectData trainData1){
		trainData = trainData1;
	}
    // User Direct Variables
  	public void setBioFilter(int iCode){
  		// Clamps the index into 0..19, so setBioFilter(-3) selects 0 and setBioFilter(25) selects
  		// 19. theBioFilter then points at that slot, and getBioFilterSize and getTeamplateSize
  		// need the slot to have been assigned.
  		if(iCode<0)iCode=0;
  		if(iCode>=NumberOfBioFilter)iCode=NumberOfBioFilter -1;
  		iBioFilter = iCode;
  		theBioFilter = bioFilter[iBioFilter];
  	}
  	public int getBioFilterID(){return iBioFilter;}
 	public void setBioFilterStatus(bool b){abmBioFilterStatus = b; }
   	public bool getBioFilterStatus(){return abmBioFilterStatus;}
   	public int[] getBioFilter(){
  		return theBioFilter;
  	}
   	public int getBioFilterSize(){
  		return theBioFilter.Length;
  	}
   	public void setInputArray(int[] ia){
  		inputArray = ia;
  	}
   	public void setInputArrayX(int[] ia){
  		inputArrayX = ia;
  	}
   	public void setInputArrayY(int[] ia){
  		inputArrayY = ia;
  	}
   	public int getTeamplateSize(){
  		return theBioFilter.Length;
  	}
   	public void setSum(int i){sum = i;}
   	public int getSum(){return sum;}
   	public void setImage1(Bitmap b1a){b1 = b1a;}
  	public Bitmap getImage1(){return b1;}
  	public void setImage2(Bitmap b2a){b2 = b2a;}
   	public Bitmap getImage2(){return b2;}
  	public void setReducedW(int i ){new_w =i;}
  	public void setReducedH(int i ){new_h =i;}
  	//Training Parameters

   	public MatchEngineTrainingBFObjectData gettrainData(){
  		return trainData;
  	}
   	public MatchEngineTrainingBFObjectData gettrainData_Scaled(){
  		return trainData_Scaled;
  	}

  	// switching the BioFilter mode
   	public void setBioFilterMode(int x){
  		// Only 0 and 1 are kept; any other value, such as 5, resets the mode to 0 rather than
  		// keeping the previous mode.
  		if(x>=0&&x<=1)iMode = x;
  		else iMode=0;
  	}
   	public int getBioFilterMode(){
  		return iMode;
  	}

   	public void setBioFilterScale(int x){
  		// Clamps the percentage into 0..100: -5 gives 0, 150 gives 100, and 40 stays 40.
  		if(x<0)iBioFilterPercent=0;
  		else if(x>100)iBioFilterPercent = 100;
  		else iBioFilterPercent = x;
  	}
   	public int getBioFilterScale(){
  		return iBioFilterPercent;
  	}
}
}
