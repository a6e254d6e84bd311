/*
 * Trains and retrains the neural layer on one bitmap through fixed steps. It resets the flags,
 * loads the image and checks the bio and neural filters, settles the training segment, then calls
 * abmInterface.entryPoint with a mode number. Loading puts the bitmap size into the shared data
 * object and leaves the normalised input in the image packet; the later steps read both, so the
 * order is required. trained and canRetrain become true only after a whole pass succeeds, and any
 * thrown exception is printed and leaves them false.
 */
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignature80;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet80.NeuralNet80
{
	internal class abmNeuralLayerTrain
	{
		/// <summary>
		/// Owning layer, used for the image packet, filters, data object, auto-segmenter, interface
		/// and output helper.
		/// </summary>
		private NeuralNetLayer a;
		internal Helper80.Helper80 f;
		private bool paging = true;

		private int TRAIN = 0;
		private int RETRAIN = 1;

		/// <summary>
		/// canRetrain gates retrain and trained is what isTrained reports. Both are cleared at the
		/// start of each train or retrain and set only from the last step's result.
		/// </summary>
		private bool canRetrain;
		private bool canRetrainSeg;
		private bool trained;
		/// <summary>
		/// Signature of the last image loaded by getImage.
		/// </summary>
		internal ImageSignature80.ImageSignature80 trainSignature;


		public abmNeuralLayerTrain( NeuralNetLayer a1 )
		{
			a = a1;
			f = new Helper80.Helper80( a.a.display );
		}

		public bool isTrained()
		{
			return trained; 
		}

		private bool train_1_init()
		{
			if ( a.canPrint )
			{
				appendText( "1. init\n" );
			}
			trained = false;
			canRetrain = false;
			return true;
		}

		//overloading train 
		public bool train( Bitmap bImg )
		{			
			// Init clears the flags before anything can fail, so an early return or exception
			// makes the method return false.
			try
			{
				bool ok = train_1_init( );
				if ( !ok )
				{
					return false;
				}
				ok = train_2_check( bImg );
				if ( !ok )
				{
					return false;
				}
				ok = train_3_getTrainingSegment();
				if ( !ok )
				{
					appendText( "Invalid Segment!\n" );
					return ok;
				}
				// canRetrain follows the training result, so retrain becomes possible only after
				// this succeeds.
				ok = train_4_train();
				canRetrain = ok;
				trained = ok;				


			}
			catch ( Exception e  )
			{
				appendText( e.ToString( ) );   
			}
			return trained;
		}

		//overloading train 
		public bool train( Bitmap bImg, 
			int x, int y, int w, int h)
		{
			// The segment is stored through the layer against this image's width and height before
			// the plain overload runs.
			a.setSegmentX(  x,  bImg.Width   );
			a.setSegmentY(  y,  bImg.Height   );
			a.setSegmentXlength(  w,  bImg.Width   );
			a.setSegmentYLength(  h,  bImg.Height   );
			return train( bImg );
		}

		//overloading retrain 
		public bool retrain( Bitmap bImg )
		{			
			// Retrain needs a prior success. train_1_init clears canRetrain, so a failed retrain
			// requires a fresh train before retraining again.
			if ( !canRetrain )
			{
				appendText( "Please train first!\n" );
				return false;
			}
			try
			{
				bool ok = train_1_init( );
				if ( !ok )
				{
					return false;
				}
				ok = retrain_2_check( bImg );
				if ( !ok )
				{
					return false;
				}
				ok = train_3_getTrainingSegment();
				if ( !ok )
				{
					appendText( "Invalid Segment!\n" );
					return ok;
				}
				ok = retrain_4_retrain();
				canRetrain = ok;
				trained = ok;
			}
			catch ( Exception e  )
			{
				appendText( e.ToString( ) );   
			}
			return trained;
		}

		//overloading retrain 
		public bool retrain( Bitmap bImg, 
			int x, int y, int w, int h)
		{
			a.setSegmentX(  x,  bImg.Width   );
			a.setSegmentY(  y,  bImg.Height   );
			a.setSegmentXlength(  w,  bImg.Width   );
			a.setSegmentYLength(  h,  bImg.Height   );
			return retrain( bImg );
		}


		public ImageSignature80.ImageSignature80 getTrainSignature()
		{
			return trainSignature;
		}

		public bool getImage( Bitmap bImg, int iPrint  )
		{		
			// Records the original bitmap size. The segment check and its scaling use these
			// values, not the normalised size.
			a.abmnlabmdata.xw = bImg.Width;
			a.abmnlabmdata.yh = bImg.Height;
			a.imagePacket.imageOriginal =  bImg;		
			trainSignature = a.signatureFilter.getSignature( bImg );		
			if ( a.imagePacket == null )
			{
				appendText(
					"NeuralNet train: image packet fails!\n" );
				return false;
			}

			int[] normalization = 
				a.imagePacket.normalization;   
			int normalization_width = 
				a.imagePacket.normalizationW;   
			int normalization_height = 
				a.imagePacket.normalizationH;   
			int[] normalization_x = 
				a.imagePacket.normalizationX;   
			int[] normalization_y = 
				a.imagePacket.normalizationY;   
			int normalization_sum = 
				a.imagePacket.normalizationS;   

			// A null normalisation array fails the load, since every training step feeds it to the
			// interface.
			if ( normalization == null )
			{
				appendText(
					"NeuralNet train: normalization Array fails!\n" );
				return false;
			}

			return true;
		}

		//another overloading getImage
		public bool getImage( Bitmap bImg,  int x, int y, int w, int h, 
			int iPrint  )
		{
			getImage( bImg, iPrint );               
			return true;
		}

		private bool train_2_check(   Bitmap bImg )
		{
			if ( a.canPrint )
			{
				appendText( "2. check\n" );
			}
			setText( "Training ... \n" );

			bool ok = getImage(  bImg, TRAIN);

			if ( a.canPrint )
			{
				appendText( "Image\n" );
			}
			if ( !ok )
			{
				appendText( "Get Training Image Fails!\n" );
				return false;
			}				

			if ( a.canPrint )
			{
				appendText( "2. BioFilter\n" );
			}
			// A filter set to TRAINED mode must itself be trained; in any other mode this check
			// passes.
			if (  a.bf70.getBioFilterMode( ) == a.a.TRAINED  
				&& !a.bf70.isTrained() )
			{
				appendText( "BioFilter not trained!\n" );
				return false;
			}

			if ( a.canPrint )
			{
				appendText( "3. Neural Filter\n" );
			}

			if (  a.nf70.getNeuralFilterMode( ) == a.a.TRAINED  
				&& !a.nf70.isTrained() )
			{
				appendText( "NeuralFilter not trained!\n" );
				return false;
			}
			return true;
		}

		private bool retrain_2_check( Bitmap bImg  )
		{
			// Same checks as train_2_check apart from the heading text.
			setText( "Retraining ... \n" );

			bool ok = getImage( bImg,  TRAIN );
			if ( a.canPrint )
			{
				appendText( "Image\n" );
			}
			if ( !ok )
			{
				appendText( "Get Training Image Fails!\n" );
				return false;
			}	

			if ( a.canPrint )
			{
				appendText( "2. BioFilter\n" );
			}
			if (  a.bf70.getBioFilterMode( ) == a.a.TRAINED  
				&& !a.bf70.isTrained() )
			{
				appendText( "BioFilter not trained!\n" );
				return false;
			}

			if ( a.canPrint )
			{
				appendText( "3. Neural Filter\n" );
			}
			if (  a.nf70.getNeuralFilterMode( ) == a.a.TRAINED  
				&& !a.nf70.isTrained() )
			{
				appendText( "NeuralFilter not trained!\n" );
				return false;
			}
			return true;
		}

		private bool retrain_4_retrain()
		{
			if ( a.canPrint )
			{
				appendText( "4. train \n" );
			}
			int iSegmentType;
			int iSegmentTypeFull   = 0;
			int iSegmentTypePartial = 1;
			int iSegmentTypeAuto = 3;

			int[] normalization = a.imagePacket.normalization;
			int xw = a.imagePacket.normalizationW;
			int yh = a.imagePacket.normalizationH;

			if ( normalization == null )
			{
				appendText(
					"Neural Net train: neural input vector fails! \n" );
				return false;
			}

			// With auto-segmentation off, an all-zero segment or one exactly covering xw by yh
			// counts as full, and anything else as partial. With it on, the type is auto, which is
			// not full and so takes the partial call.
			if ( a.abmnlabmdata.iB_autoSegment == 0  )
			{
				if ( a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0
					&& a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0 )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else if ( a.abmnlabmdata.x00 == 0 
					&& a.abmnlabmdata.x11 == a.abmnlabmdata.xw
					&& a.abmnlabmdata.y00 == 0 
					&& a.abmnlabmdata.y11 == a.abmnlabmdata.yh )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else
				{
					iSegmentType = iSegmentTypePartial;
				}
			}
			else
			{
				iSegmentType = iSegmentTypeAuto;
			}


			// The normalised height is passed before the width.
			if ( iSegmentType == iSegmentTypeFull   )
			{
				a.abmInterface.entryPoint(
					2,//retraining
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);
			}
			else
			{
				a.abmInterface.entryPoint(
					4,//partial retraining
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);

			}

			appendText( "Training End!\n" );
			// Success here does not depend on what entryPoint does; reaching this line counts as
			// success.
			return true;
		}

		private bool train_3_getTrainingSegment()
		{
			if ( a.canPrint )
			{
				appendText( "3. train segement \n" );
			}

			int[] normalization = a.imagePacket.normalization;
			int xw = a.imagePacket.normalizationW;
			int yh = a.imagePacket.normalizationH;

			// Auto-segment bounds are indices in the normalised grid and are scaled to the
			// original image as corner plus width and height. Example: original width 400,
			// normalised width 100, x1 10 and x2 60 give x00 40 and x11 200.
			if ( a.abmnlabmdata.iB_autoSegment != 0 )
			{
				if ( a.canPrint )
				{
					appendText( "Autosegment\n" );
				}
				autoSegmentation();
				int x1 = a.abmAutoSeg.getX1();
				int x2 = a.abmAutoSeg.getX2();
				int y1 = a.abmAutoSeg.getY1();
				int y2 = a.abmAutoSeg.getY2();

				a.abmnlabmdata.x00 = ( a.abmnlabmdata.xw * x1 ) / xw;
				a.abmnlabmdata.x11 = ( a.abmnlabmdata.xw * ( x2 - x1 ) ) / xw;
				a.abmnlabmdata.y00 = ( a.abmnlabmdata.yh * y1 ) / yh;
				a.abmnlabmdata.y11 = ( a.abmnlabmdata.yh * ( y2 - y1 ) ) / yh;                
			}

			if ( a.canPrint )
			{
				appendText( "Training segment: " + a.abmnlabmdata.x00 
					+ " " + a.abmnlabmdata.y00
					+ " " + a.abmnlabmdata.x11 
					+ " " + a.abmnlabmdata.y11 + "\n" );
			}

			bool B = false;
			int xw_1 = a.abmnlabmdata.xw;
			int yh_1 = a.abmnlabmdata.yh;

			// All zero means use the whole image and is always accepted.
			if ( a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0
				&& a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0 )
			{
				return true;
			}

			// Otherwise the segment must have positive size and lie within the original image. For
			// example, on a 400-wide image, x00 300 with x11 150 fails because 450 > 400.
			if ( a.abmnlabmdata.x00 >= 0 && a.abmnlabmdata.x11 > 0 
				&& a.abmnlabmdata.x00 + a.abmnlabmdata.x11 <= xw_1
				&&
				a.abmnlabmdata.y00 >= 0 && a.abmnlabmdata.y11 > 0
				&& a.abmnlabmdata.y00 + a.abmnlabmdata.y11 <= yh_1
				)
			{
				B = true;
			}
			else
			{
				B = false;
			}
			return B;
		}

		private void autoSegmentation()
		{
			// The share trimmed from each side is iB_autoSegment times 5 percent; for example,
			// setting 2 trims slices holding under 10% of the total. Columns use the normalised
			// width as their length and rows the height.
			int scale = 5;
			int[] normalization = a.imagePacket.normalization;
			int normalization_width = a.imagePacket.normalizationW;
			int normalization_height = a.imagePacket.normalizationH;
			int[] normalization_x = a.imagePacket.normalizationX;
			int[] normalization_y = a.imagePacket.normalizationY;
			int normalization_sum = a.imagePacket.normalizationS;
			a.abmAutoSeg.setScale( a.abmnlabmdata.iB_autoSegment * scale );   
			a.abmAutoSeg.autoSegment( normalization_x, normalization_y, 
				normalization_width, normalization_height, 
				normalization_sum   );
		}

		/// <summary>
		/// Same segment classification as retrain_4_retrain, but it calls mode 1 for full and mode
		/// 3 otherwise.
		/// </summary>
		private bool train_4_train()
		{
			if ( a.canPrint )
			{
				appendText( "4. train \n" );
			}
			int iSegmentType;
			int iSegmentTypeFull   = 0;
			int iSegmentTypePartial = 1;
			int iSegmentTypeAuto = 3;

			int[] normalization = a.imagePacket.normalization;
			int xw = a.imagePacket.normalizationW;
			int yh = a.imagePacket.normalizationH;

			if ( normalization == null )
			{
				appendText(
					"Neural Net train: neural input vector fails! \n" );
				return false;
			}

			if ( a.abmnlabmdata.iB_autoSegment == 0  )
			{
				if ( a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0
					&& a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0 )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else if ( a.abmnlabmdata.x00 == 0 
					&& a.abmnlabmdata.x11 == a.abmnlabmdata.xw
					&& a.abmnlabmdata.y00 == 0 
					&& a.abmnlabmdata.y11 == a.abmnlabmdata.yh )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else
				{
					iSegmentType = iSegmentTypePartial;
				}
			}
			else
			{
				iSegmentType = iSegmentTypeAuto;
			}


			if ( iSegmentType == iSegmentTypeFull   )
			{
				a.abmInterface.entryPoint(
					1,//training
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);
			}
			else
			{
				a.abmInterface.entryPoint(
					3,//partial training
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);

			}

			appendText( "Training End!\n" );
			return true;
		}






		/// <summary>
		/// Validates the segment and trains in one call, using modes 1 and 3 as train_4_train does.
		/// </summary>
		private bool trainNeuralNetSeg( )
		{
			int[] normalization = a.imagePacket.normalization;
			int xw = a.imagePacket.normalizationW;
			int yh = a.imagePacket.normalizationH;

			bool B = train_3_getTrainingSegment();

			if ( !B )
			{
				appendText(
					"Training segment specification invalid!\n" );
				return B;
			}				


			int iSegmentType;
			int iSegmentTypeFull   = 0;
			int iSegmentTypePartial = 1;
			int iSegmentTypeAuto = 3;

			if ( a.abmnlabmdata.iB_autoSegment == 0  )
			{
				if ( a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0
					&& a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0 )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else if ( a.abmnlabmdata.x00 == 0 
					&& a.abmnlabmdata.x11 == a.abmnlabmdata.xw
					&& a.abmnlabmdata.y00 == 0 
					&& a.abmnlabmdata.y11 == a.abmnlabmdata.yh )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else
				{
					iSegmentType = iSegmentTypePartial;
				}
			}
			else
			{
				iSegmentType = iSegmentTypeAuto;
			}

			if ( iSegmentType == iSegmentTypeFull  ) //training
			{
				a.abmInterface.entryPoint(
					1,
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);
			}
			else
			{
				a.abmInterface.entryPoint(
					3,
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);

			}

			appendText( "Training End!\n" );
			return B;
		}

		/// <summary>
		/// Retraining counterpart of trainNeuralNetSeg with modes 2 and 4; an invalid segment
		/// returns false without a message.
		/// </summary>
		private bool retrainNeuralNet( )
		{
			int[] normalization = a.imagePacket.normalization;
			int xw = a.imagePacket.normalizationW;
			int yh = a.imagePacket.normalizationH;

			bool B = train_3_getTrainingSegment();

			if ( !B )
			{
				return B;
			}				

			int iSegmentType;
			int iSegmentTypeFull   = 0;
			int iSegmentTypePartial = 1;
			int iSegmentTypeAuto = 3;

			if ( a.abmnlabmdata.iB_autoSegment == 0  )
			{
				if ( a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0
					&& a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0 )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else if ( a.abmnlabmdata.x00 == 0 
					&& a.abmnlabmdata.x11 == a.abmnlabmdata.xw
					&& a.abmnlabmdata.y00 == 0 
					&& a.abmnlabmdata.y11 == a.abmnlabmdata.yh )
				{
					iSegmentType = iSegmentTypeFull;
				}
				else
				{
					iSegmentType = iSegmentTypePartial;
				}
			}
			else
			{
				iSegmentType = iSegmentTypeAuto;
			}

			if ( iSegmentType == iSegmentTypeFull  ) //retraining
			{
				a.abmInterface.entryPoint(
					2,
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);
			}
			else
			{
				a.abmInterface.entryPoint(
					4,
					1, //lab
					normalization,
					yh,
					xw,
					0//neural network
					);

			}

			appendText( "Retraining End!\n" );
			return B;
		}


		/// <summary>
		/// Both output helpers write through the layer's helper f.
		/// </summary>
		private void setText( string s )
		{
			a.f.setText( s );
		}

		private void appendText( string s )
		{
			a.f.appendText( s );
		}

	}
}
