/*
 * Holds the setters and getters for the neural-net parameters, all stored in abmnlabmdata. Most
 * setters clamp their input or replace an out-of-range value with a default. Each then compares
 * the result with a matching _old field, so the log message, and for most parameters the
 * abmHelperSeg.updateABM push, happens only when the value changes; setting the same value twice
 * is silent. The external weight cut, file display type, auto segment, neural-net mode and
 * double-image settings only record and log, with no push. Segment setters store the raw value and
 * the image size, then clamp through the paired *_click helpers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Peldador.TransApplet80.ImagePacket80;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.NeuralNet80
{
	public class NeuralNetLayerLow : NeuralNetLayerData
	{	
		/// <summary>
		/// Index into NeuralNetNames; 0 selects the first entry.
		/// </summary>
		internal int NeuralNetDefaultIndex = 0; //Default:100x100.
		/// <summary>
		/// Six labels, so valid indexes run 0 to 5.
		/// </summary>
		internal string [] NeuralNetNames = new string[]
			{"Neural Net: 100x100", "Neural Net: 90x90", "Neural Net: 80x80", "Neural Net: 70x70", "Neural Net: 60x60", "Neural Net: 50x50"};		
		public NeuralNetLayerLow( NeuralNet80 a1, ImagePacket80.ImagePacket80 imagePacket1, ReductionFilter80.ReductionFilter80 reductionFilter1, 
			ImageSignatureFilter80.ImageSignatureFilter signatureFilter1, BioFilter80.BioFilter bf701, NeuralFilter80.NeuralFilter nf701 ): 
					base(a1, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701)
		{
			//Nothing
		}	
		//------------------------------------------------------
		//7.03: checkConstraints as well, so to avoid calling two functions.
		public void setSegment( int x1, int y1, int x2, int y2, int ImgW, int imgH)
		{		
			// Order matters: each length clamp reads the start value already clamped by the start
			// setter, and may move that start again.
			setSegmentX( x1, ImgW );
			setSegmentY( y1, imgH );			
			setSegmentXlength(  x2, ImgW );
			setSegmentYLength( y2, imgH );
			// x11 and y11 are treated as lengths by the clamping helpers, so this prints start and
			// length, not two corners.
			appendText("Training segment: (" + abmnlabmdata.x00 + "," + abmnlabmdata.y00 + ";" + abmnlabmdata.x11 + "," + abmnlabmdata.y11 + " )\n"  );
		}	
		//7.03: Called by all: setSegmentX ... YLength.
		private bool doNotBother( int i1, int i2 )
		{
			// Both values zero means no segment; every helper then skips clamping and keeps (0,0).
			if( i1 == 0 && i2 == 0) //User might set (0,0,0,0).
				return true;
			return false;
		}
		/// <summary>
		/// Keeps the start and shrinks the length. Example: imgW=100, x00=150, x11=30 gives x1=98,
		/// w1=30; 98+30&gt;99, so w1=1.
		/// </summary>
		private void xStart_click( int imgW )
		{				
			int x1 = 0, w1 = imgW;
			x1 = abmnlabmdata.x00; w1 = abmnlabmdata.x11;

			if( doNotBother( x1, w1 ))
			{
				// Writes back the unchanged pair so the zero segment survives.
				abmnlabmdata.x00 = x1; abmnlabmdata.x11 = w1; return;
			}

			if( x1 < 0 ) x1 = 0;
			// The start can be at most imgW-2, so one pixel of length is always left before
			// imgW-1.
			if( x1 > imgW - 2) x1 = imgW - 2; //Give the length at least 1.
			if( w1 < 1) w1 = 1;
			// Ensures x1+w1 does not exceed imgW-1.
			if( ( x1 + w1 > imgW - 1 ) ) w1 =  imgW - 1 - x1;
			abmnlabmdata.x00 = x1; abmnlabmdata.x11 = w1;	
		}
		/// <summary>
		/// Keeps the length and moves the start back instead. Example: imgW=100, x00=90, x11=30
		/// gives w1=30; 90+30&gt;=99, so x1=99-30=69.
		/// </summary>
		private void xLength_click( int imgW )
		{
			int w1 = imgW, x1 = 0;
			x1 = abmnlabmdata.x00; w1 = abmnlabmdata.x11;
			if( doNotBother( x1, w1 ))
			{
				abmnlabmdata.x00 = x1; abmnlabmdata.x11 = w1; return;
			}

			if( x1 < 0 ) x1 = 0;
			if( x1 > imgW - 2) x1 = imgW - 2;
			if( w1 < 1) w1 = 1;
			// A length above imgW-1 is capped, and the next line then forces the start to 0.
			if(w1 > imgW - 1 ) w1= imgW - 1;
			if( x1 + w1 >= imgW - 1) x1 = imgW - 1 - w1;
			abmnlabmdata.x00 = x1; abmnlabmdata.x11 = w1;
		}
		/// <summary>
		/// Vertical copy of xStart_click, using imgH, y00 and y11.
		/// </summary>
		private void yStart_click( int imgH )
		{			
			int y1 = 0, h1 = 0;
			y1 = abmnlabmdata.y00; h1 = abmnlabmdata.y11;
			if( doNotBother( y1, h1 ))
			{
				abmnlabmdata.y00 = y1; abmnlabmdata.y11 = h1; return;
			}
			
			if( y1 < 0 ) y1 = 0;
			if( y1 > imgH - 2) y1 = imgH - 2;
			if( h1 < 1) h1 = 1;
			// Ensures y1+h1 does not exceed imgH-1, shrinking the height when needed.
			if( ( y1 + h1 > imgH - 1 ) ) h1 = imgH - 1 - y1;
			
			abmnlabmdata.y00 = y1; abmnlabmdata.y11 = h1;
		}
		/// <summary>
		/// Vertical copy of xLength_click: the height is kept and y00 is pulled back.
		/// </summary>
		private void yLength_click( int imgH )
		{
			int y1 = 0, h1 = 0;
			y1 = abmnlabmdata.y00; h1 = abmnlabmdata.y11;
			if( doNotBother( y1, h1 ))
			{
				abmnlabmdata.y00 = y1; abmnlabmdata.y11 = h1; return;
			}
			if( y1 < 0 ) y1 = 0;
			if( y1 > imgH - 2) y1 = imgH - 2;
			if( h1 < 1) h1 = 1;
			if(h1 > imgH - 1 ) h1= imgH - 1;
			// When y1+h1 already equals imgH-1, this assignment leaves y1 unchanged.
			if( y1 + h1 >= imgH - 1) y1 = imgH - 1 - h1;
			
			abmnlabmdata.y00 = y1; abmnlabmdata.y11 = h1;
		}

		/// <summary>
		/// Calling this alone can also shrink the stored x11, because xStart_click rewrites the
		/// length.
		/// </summary>
		public void setSegmentX(int x, int imgW)
		{
			abmnlabmdata.x00 = x; 
			// The image width is stored before clamping, whatever the later clamp does.
			abmnlabmdata.xw = imgW;
			xStart_click( imgW ); 
			setSegmentXMessage();
		}
		public int getSegmentX() {	return abmnlabmdata.x00; }
		public void setSegmentY(int x, int imgH)
		{
			abmnlabmdata.y00 = x; 
			abmnlabmdata.yh = imgH;
			yStart_click( imgH );
			setSegmentYMessage();
		}
		public int getSegmentY() {	return abmnlabmdata.y00;}
		/// <summary>
		/// The length is kept, but x00 may move so that the segment fits the image.
		/// </summary>
		public void setSegmentXlength(int x, int imgW)
		{
			abmnlabmdata.x11 = x; 
			abmnlabmdata.xw = imgW;
			xLength_click( imgW ); 
			setSegmentXLengthMessage();
		}
		public int getSegmentXlength() {	return abmnlabmdata.x11; }
		/// <summary>
		/// The height is kept, but y00 may move so that the segment fits the image.
		/// </summary>
		public void setSegmentYLength(int x, int imgH)
		{
			abmnlabmdata.y11 = x; 
			abmnlabmdata.yh = imgH;
			yLength_click( imgH ); 
			setSegmentYLengthMessage();
		}
		public int getSegmentYLength(){ return abmnlabmdata.y11; }

		private void setSegmentXMessage()
		{
			// Reports only when the value differs from the last one reported, then records it as
			// reported.
			if( abmnlabmdata.x00_old != abmnlabmdata.x00 )
			{
				appendText("Segment: x = " +  abmnlabmdata.x00 + "\n");
				abmnlabmdata.x00_old = abmnlabmdata.x00 ;
			}
		}
		private void setSegmentYMessage()
		{
			if( abmnlabmdata.y00_old != abmnlabmdata.y00 )
			{
				appendText("Segment y = " +  abmnlabmdata.y00 + "\n");
				abmnlabmdata.y00_old = abmnlabmdata.y00 ;
			}
		}
		private void setSegmentXLengthMessage()
		{
			if( abmnlabmdata.x11_old != abmnlabmdata.x11 )
			{
				appendText("Segment: h = " +  abmnlabmdata.x11 + "\n");
				abmnlabmdata.x11_old = abmnlabmdata.x11;
			}
		}
		private void setSegmentYLengthMessage()
		{
			if( abmnlabmdata.y11_old != abmnlabmdata.y11 )
			{
				appendText("Segment h = " +  abmnlabmdata.y11 + "\n");
				abmnlabmdata.y11_old  = abmnlabmdata.y11;
			}
		}

		public void setSymmetry( int i)
		{
			// An out-of-range value becomes translation symmetry, not no symmetry.
			if( i >= NeuralNetData.NPD_NO_SYMMETRY && i <= NeuralNetData.NPD_ROTATION_SCALING_SYMMETRY )
				abmnlabmdata.iSymmetry = i;
			else abmnlabmdata.iSymmetry = NeuralNetData.NPD_TRANSLATION_SYMMETRY;
			if( abmnlabmdata.iSymmetry != abmnlabmdata.iB_Symmetry_old)
			{
				abmnlabmdata.iB_Symmetry_old = abmnlabmdata.iSymmetry;
				// Pushed only when the stored value changes.
				abmHelperSeg.updateABM(NeuralNetData.NPD_SYMMETRY, abmnlabmdata.iSymmetry); //6.18 final fix on Symmetry.
				if(abmnlabmdata.iSymmetry == NeuralNetData.NPD_TRANSLATION_SYMMETRY  )
					appendText("Translation Symmetry!\n");
				else if(abmnlabmdata.iSymmetry == NeuralNetData.NPD_SCALING_SYMMETRY  )
					appendText("Scaling Symmetry!\n");
				else if(abmnlabmdata.iSymmetry == NeuralNetData.NPD_ROTATION_SYMMETRY  )
					appendText("Rotation Symmetry!\n");
				else if(abmnlabmdata.iSymmetry == NeuralNetData.NPD_ROTATION_SCALING_SYMMETRY  )
					appendText("Rotation + Scaling Symmetry!\n");
				else 
				{
					// An in-range value that matches none of the named symmetries is stored as no
					// symmetry. iB_Symmetry_old already holds the earlier value.
					abmnlabmdata.iSymmetry = NeuralNetData.NPD_NO_SYMMETRY;
					appendText("No Symmetry!\n"); 
				}
			}			
		}
		public int getSymmetry() { return abmnlabmdata.iSymmetry; }
		
		public void setTranslationType( int i)
		{
			// The valid range is 0 to NT_TRIM_1N; anything else falls back to NT_NORMAL.
			if( i >=0 && i <= NeuralNetData.NT_TRIM_1N)
				abmnlabmdata.iB_translationType = i;
			else abmnlabmdata.iB_translationType = NeuralNetData.NT_NORMAL;

			if( abmnlabmdata.iB_translationType_old != abmnlabmdata.iB_translationType )
			{
				appendText("Translation Type: " + 	abmnlabmdata.iB_translationType + "\n");
				abmnlabmdata.iB_translationType_old = abmnlabmdata.iB_translationType;
				abmHelperSeg.updateABM(NeuralNetData.NPD_TRANSLATION_TYPE, abmnlabmdata.iB_translationType );
				// Reads the value back from abmInterface after the push, so the log shows the
				// value as applied there.
				if( canPrint ) appendText("" + abmInterface.getTranslationType() + "\n");
			}
		}
		public int getTranslationType() {	return abmnlabmdata.iB_translationType; }
		public void setScalingType( int i)
		{
			// The valid range is 0 to NS_SMALL_CONVEX; anything else falls back to NS_NORMAL.
			if( i >=0 && i <= NeuralNetData.NS_SMALL_CONVEX)
				abmnlabmdata.iB_scalingType = i;
			else abmnlabmdata.iB_scalingType = NeuralNetData.NS_NORMAL;

			if( abmnlabmdata.iB_scalingType_old != abmnlabmdata.iB_scalingType )
			{
				appendText("Scaling Type: " + 	abmnlabmdata.iB_scalingType + "\n");
				abmnlabmdata.iB_scalingType_old = abmnlabmdata.iB_scalingType;
				abmHelperSeg.updateABM(NeuralNetData.NPD_SCALING_TYPE, abmnlabmdata.iB_scalingType );
				if( canPrint ) appendText("" + abmInterface.getScalingType() + "\n");
			}
		}
		public int getScalingType(){ return abmnlabmdata.iB_scalingType;}
		public void setRotationType( int i)
		{
			// An out-of-range value is stored as NR_ROTATION_360.
			if( i >=0 && i <= NeuralNetData.NR_ROTATION_360_MOST_ACCURATE)
				abmnlabmdata.iB_rotationType = i;
			else abmnlabmdata.iB_rotationType = NeuralNetData.NR_ROTATION_360;

			if( abmnlabmdata.iB_rotationType_old != abmnlabmdata.iB_rotationType )
			{
				abmnlabmdata.iB_rotationType_old = abmnlabmdata.iB_rotationType;
				abmHelperSeg.updateABM(NeuralNetData.NPD_ROTATION_TYPE, abmnlabmdata.iB_rotationType );
				if( canPrint ) appendText("" + abmInterface.getRotationType()+ "\n");
			
				// These branches test the raw argument i, not the stored value. Out-of-range input
				// reaches the final else, which reports 360 and keeps the default already stored.
				if(i == NeuralNetData.NR_ROTATION_360)
					appendText("360 Rotation.\n");
				else if(i == NeuralNetData.NR_ROTATION_NEGATIVE_10_10)
					appendText("-5 to 5 Rotation.\n");
				else if(i == NeuralNetData.NR_ROTATION_NEGATIVE_20_20)
					appendText("-10 to 10 Rotation.\n");
				else if( i == NeuralNetData.NR_ROTATION_360_ACCURATE )
					appendText("360 Rotation, Accurate.\n");
				else if( i == NeuralNetData.NR_ROTATION_360_MORE_ACCURATE )
					appendText("360 Rotation, More Accurate.\n");
				else if( i == NeuralNetData.NR_ROTATION_360_MOST_ACCURATE )
					appendText("360 Rotation, Most Accurate.\n");
				else 
				{
					abmnlabmdata.iB_rotationType = NeuralNetData.NR_ROTATION_360;				
					appendText("360 Rotation.\n");
				}
			}
		}
		public int getRotationType() {	return abmnlabmdata.iB_rotationType; }

		public void setBlurring( int i)
		{
			// Blurring takes 0 to 100; anything outside becomes PD_BLURRING_DEFAULT.
			if( i >=0 && i <= 100 )
				abmnlabmdata.iT_blurring = i;
			else abmnlabmdata.iT_blurring = NeuralNetData.PD_BLURRING_DEFAULT;

			if( abmnlabmdata.iT_blurring_old != abmnlabmdata.iT_blurring )
			{
				appendText("Blurring: " + 	abmnlabmdata.iT_blurring  + "\n");
				abmnlabmdata.iT_blurring_old = abmnlabmdata.iT_blurring ;
				abmHelperSeg.updateABM(NeuralNetData.NPD_BLURRING, abmnlabmdata.iT_blurring );
				if( canPrint ) appendText("" + abmInterface.getBlurring() + "\n");
			}
		}
		public int getBlurring() {return abmnlabmdata.iT_blurring;}

		/// <summary>
		/// These blurring variants bypass abmnlabmdata: no range check and no change tracking.
		/// Their getters read abmInterface directly.
		/// </summary>
		public void setBlurringType( int x)	{ abmInterface.setBlurringType(x);}
		public int getBlurringType(){ return abmInterface.getBlurringType();}
		public void setBlurring2( int x){ abmInterface.setBlurring2(x);}
		public int getBlurring2(){ return abmInterface.getBlurring2(); }
		public void setBlurring2Type( int x){ abmInterface.setBlurring2Type(x);	}
		public int getBlurring2Type(){ return abmInterface.getBlurring2Type();}

		public void setSensitivity( int i)
		{
			// Same 0 to 100 range and fallback-to-default rule as blurring.
			if( i >=0 && i <= 100 )
				abmnlabmdata.iT_sensitivity = i;
			else abmnlabmdata.iT_sensitivity = NeuralNetData.PD_SENSITIVITY_DEFAULT;
			
			if( abmnlabmdata.iT_sensitivity_old != abmnlabmdata.iT_sensitivity )
			{
				appendText("Sensitivity: " + 	abmnlabmdata.iT_sensitivity + "\n");
				abmnlabmdata.iT_sensitivity_old = abmnlabmdata.iT_sensitivity;
				abmHelperSeg.updateABM(NeuralNetData.NPD_SENSITIVITY, abmnlabmdata.iT_sensitivity );
				if( canPrint ) appendText("" + abmInterface.getSensitivity() + "\n");
			}
		}
		public int getSensitivity() {	return abmnlabmdata.iT_sensitivity; }
		public void setInternalWeightCut( int i)
		{
			// Same 0 to 100 rule; the echo below reads the value through getInternalThreshold.
			if( i >=0 && i <= 100 )
				abmnlabmdata.iT_internalWeightCut = i;
			else abmnlabmdata.iT_internalWeightCut = NeuralNetData.PD_INTERNAL_WEIGHT_CUT_DEFAULT;
			if( abmnlabmdata.iT_internalWeightCut_old != abmnlabmdata.iT_internalWeightCut )
			{
				appendText("Internal Weight Cut: " + 	abmnlabmdata.iT_internalWeightCut + "\n");
				abmnlabmdata.iT_internalWeightCut_old = abmnlabmdata.iT_internalWeightCut;
				abmHelperSeg.updateABM(NeuralNetData.NPD_INTERNAL_WEIGHT_CUT, abmnlabmdata.iT_internalWeightCut );
				if( canPrint ) appendText("" + abmInterface.getInternalThreshold() + "\n");
			}
		}
		public int getInternalWeightCut() {	return abmnlabmdata.iT_internalWeightCut; }

		public void setExternalWeightCut( int i)
		{
			// Negative values become 0, with no upper bound. The value is only stored and logged,
			// never passed to updateABM.
			if( i >=0 )
				abmnlabmdata.iT_externalWeightCut = i;
			else abmnlabmdata.iT_externalWeightCut = 0;

			if( abmnlabmdata.iT_externalWeightCut_old != abmnlabmdata.iT_externalWeightCut )
			{
				appendText("External Weight Cut: " + 	abmnlabmdata.iT_externalWeightCut + "\n");
				abmnlabmdata.iT_externalWeightCut_old = abmnlabmdata.iT_externalWeightCut;
			}
		}
		public int getExternalWeightCut(){  return abmnlabmdata.iT_externalWeightCut; }
		public void setSegmentSize( int i)
		{
			// The valid range is 0 to SEG_LARGE; anything else falls back to SEG_NORMAL.
			if( i >=0 && i <= NeuralNetData.SEG_LARGE )
				abmnlabmdata.iB_segmentSize = i;
			else abmnlabmdata.iB_segmentSize = NeuralNetData.SEG_NORMAL;
			
			if( abmnlabmdata.iB_segmentSize_old != abmnlabmdata.iB_segmentSize)
			{
				appendText("Segment Size: " + 	abmnlabmdata.iB_segmentSize + "\n");
				abmnlabmdata.iB_segmentSize_old = abmnlabmdata.iB_segmentSize;
				abmHelperSeg.updateABM(NeuralNetData.NPD_SEGMENT_SIZE, abmnlabmdata.iB_segmentSize );
				if( canPrint ) appendText("abm.getSegmentSize = "+ abmInterface.getSegmentSize() + "\n");
			}
		}
		public int getSegmentSize(){	return abmnlabmdata.iB_segmentSize; }
		public void setImageType( int i)
		{
			// A strict less-than excludes IMG_BACKGROUND and anything above it; those values
			// become IMG_HUMAN_CONTOUR.
			if( i >=0 && i < NeuralNetData.IMG_BACKGROUND ) 
				abmnlabmdata.iB_imageType = i;
			else abmnlabmdata.iB_imageType = NeuralNetData.IMG_HUMAN_CONTOUR; //6.13: NO Background for the time being

			if( abmnlabmdata.iB_imageType_old != abmnlabmdata.iB_imageType )
			{
				appendText("Image Type: " + 	abmnlabmdata.iB_imageType + "\n");
				abmnlabmdata.iB_imageType_old = abmnlabmdata.iB_imageType ;
				abmHelperSeg.updateABM(NeuralNetData.NPD_IMAGE_TYPE, abmnlabmdata.iB_imageType );
				
				if( canPrint ) appendText(""  + abmInterface.getImageType() + "\n");
			}
		}
		public int  getImageType() { return abmnlabmdata.iB_imageType;}
		public void setFileDisplayType( int i)
		{
			// The value is only stored and logged; there is no updateABM push.
			if( i >=0 && i <= NeuralNetData.FILE_INDIVIDUAL ) 
				abmnlabmdata.iB_fileDisplayType = i;
			else abmnlabmdata.iB_fileDisplayType = NeuralNetData.FILE_COOKED;
			
			if( abmnlabmdata.iB_fileDisplayType_old != abmnlabmdata.iB_fileDisplayType )
			{
				appendText("File Type: " + 	abmnlabmdata.iB_fileDisplayType + "\n");
				abmnlabmdata.iB_fileDisplayType_old = abmnlabmdata.iB_fileDisplayType ;
			}
		}
		public int getFileDisplayType() { return abmnlabmdata.iB_fileDisplayType; }
		public int getAutoSegment(){  return abmnlabmdata.iB_autoSegment; }
		public void setAutoSegment( int x) 		{
			// The valid range is 0 to AS_30; anything else falls back to AS_NO. The value is
			// logged but not pushed.
			if( x >=0 && x <= NeuralNetData.AS_30 ) 
				abmnlabmdata.iB_autoSegment = x;
			else abmnlabmdata.iB_autoSegment = NeuralNetData.AS_NO;
			
			if( abmnlabmdata.iB_autoSegment_old != abmnlabmdata.iB_autoSegment )
			{
				appendText("AutoSegment Type: " + 	abmnlabmdata.iB_autoSegment + "\n");
				abmnlabmdata.iB_autoSegment_old = abmnlabmdata.iB_autoSegment ;
				if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_NO ) appendText("Manually Select Segment (x,y,w,h)" );
				else if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_5) appendText("Automatically Select Segment: 5" );
				else if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_10) appendText("Automatically Select Segment: 10" );
				else if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_15) appendText("Automatically Select Segment: 15" );
				else if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_20) appendText("Automatically Select Segment: 20" );
				else if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_25) appendText("Automatically Select Segment: 25" );
				else if( abmnlabmdata.iB_autoSegment == NeuralNetData.AS_30) appendText("Automatically Select Segment: 30" );
			}
		}
		public void setNeuralNetMode( int x )
		{
			// Any value other than a.TRAINED becomes a.BYPASS, so only two modes can be stored.
			if( x == a.TRAINED ) abmnlabmdata.iB_neuralNetMode = a.TRAINED;
			else abmnlabmdata.iB_neuralNetMode = a.BYPASS;
						
			if(  abmnlabmdata.iB_neuralNetMode_old != abmnlabmdata.iB_neuralNetMode )
			{
				appendText("Neural Net Mode: " + 	abmnlabmdata.iB_neuralNetMode + "\n");
				abmnlabmdata.iB_neuralNetMode_old = abmnlabmdata.iB_neuralNetMode ;
			}
		}
		public int getNeuralNetMode() { return abmnlabmdata.iB_neuralNetMode; }


		public void setDoubleImageProcessing( int x)
		{
			// The valid range runs from NODOUBLE to DOUBLE; anything else becomes NODOUBLE. The
			// value is only stored and logged.
			if( x >=NeuralNetData.NODOUBLE && x <= NeuralNetData.DOUBLE ) 
				abmnlabmdata.iB_doubleImageProcessing = x;
			else abmnlabmdata.iB_doubleImageProcessing = NeuralNetData.NODOUBLE;

			if( abmnlabmdata.iB_doubleImageProcessing_old != abmnlabmdata.iB_doubleImageProcessing )
			{
				appendText("Double Image Processing: " + 	abmnlabmdata.iB_doubleImageProcessing + "\n");
				abmnlabmdata.iB_doubleImageProcessing_old = abmnlabmdata.iB_doubleImageProcessing ;
			}
		}
		public int getDoubleImageProcessing() {  return abmnlabmdata.iB_doubleImageProcessing; }
	}
}
