/*
 * NeuralNet80 puts a NeuralNetLayer behind this interface and adds get/set pairs for the layer's
 * options. The constructor hands the layer this object plus the image packet, reduction,
 * signature, bio and neural filters, then initialises it. Nearly every public method then forwards
 * straight to the layer or to its abmInterface. findMatch11 returns a result only after training
 * has succeeded, while the 1-N, N-N and N-M matches are forwarded without that check. Messages go
 * to the RichTextBox given at construction.
 */
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.Results_1N80;
using System.Drawing;
using System.Windows.Forms;
namespace Peldador.TransApplet80.NeuralNet80
{   
	public  class NeuralNet80   : I_NeuralNetFilter
	{
		/// <summary>
		/// Output box for messages; the training code reaches it through this object to build its
		/// own helper.
		/// </summary>
		public RichTextBox display;
		internal MessageWindow msg;
		public NeuralNetLayer nnLayer;

		/// <summary>
		/// Filter mode values: the training code compares the bio and neural filters' modes against
		/// TRAINED and refuses to train when a filter in that mode is not itself trained.
		/// </summary>
		public int BYPASS      = 0;
		public int TRAINED     = 1;


		public NeuralNet80(RichTextBox display1,
			ImagePacket80.ImagePacket80 imagePacket1, 
			ReductionFilter80.ReductionFilter80 reductionFilter1,
			ImageSignatureFilter80.ImageSignatureFilter signatureFilter1,
			BioFilter80.BioFilter bf701, NeuralFilter80.NeuralFilter nf701  )
		{						
			display = display1;
			msg = new MessageWindow(display);
			
			nnLayer = 
				new NeuralNetLayer( this, 
				imagePacket1,
				reductionFilter1,
				signatureFilter1,
				bf701, nf701
				);

			// A failed initialisation is only printed. The constructor neither throws nor records
			// it, so callers can only see it in the message text.
			bool b = nnLayer.initNN( );
			if ( !b )
			{
				msg.appendText( "NeuralNet Filter Creation Fails!\n" );
			}				
		}
	

		/// <summary>
		/// Train and retrain overloads return the layer's result unchanged. The bitmap segment
		/// forms store x, y, w, h against the image's width and height before training. Retrain is
		/// refused until a train has succeeded.
		/// </summary>
		public bool train( Bitmap img  )
		{			
			bool b2 = nnLayer.train( img );
			return b2;
		}

		public bool train( string sPath )
		{			
			bool b2 = nnLayer.train( sPath );
			return b2;
		}

		public bool train( Bitmap img, int x, int y, int w, int h  )
		{			
			bool b2 = nnLayer.train( img, x, y, w, h );
			return b2;
		}

		public bool train( string sPath, int x, int y, int w, int h )
		{			
			bool b2 = nnLayer.train( sPath, x, y, w, h );
			return b2;
		}

		public bool retrain( Bitmap img  )
		{			
			bool b2 = nnLayer.retrain( img );
			return b2;
		}

		public bool retrain( string sPath )
		{			
			bool b2 = nnLayer.retrain( sPath );
			return b2;
		}

		public bool retrain( Bitmap img, int x, int y, int w, int h  )
		{			
			bool b2 = nnLayer.retrain( img, x, y, w, h );
			return b2;
		}

		public bool retrain( string sPath, int x, int y, int w, int h )
		{			
			bool b2 = nnLayer.retrain( sPath, x, y, w, h );
			return b2;
		}

		public Results_1N findMatch11(Bitmap img1)
		{
			// Returns null, not an empty result, when nothing has been trained, so callers must
			// null-check the result.
			if ( !nnLayer.isTrained() ) 
			{
				msg.appendText( "Train first!\n" );
				return null;
			}
			Results_1N results =
				nnLayer.findMatch11( img1 );   
			return results;
		}

		public Results_1N findMatch11(Bitmap img1, int fCode)
		{
			if ( !nnLayer.isTrained() ) 
			{
				msg.appendText( "Train first!\n" );
				return null;
			}
			Results_1N results =
				nnLayer.findMatch11( img1, fCode);   
			return results;
		}

		public Results_1N findMatch11(string path1)
		{
			if ( !nnLayer.isTrained() ) 
			{
				msg.appendText( "Train first!\n" );
				return null;
			}
			Results_1N results =
				nnLayer.findMatch11( path1 ); 
			
			return results;

		}

		private void test( string[] sDir )
		{
			for ( int i = 0; i < sDir.Length; i++ )
			{
				nnLayer.appendText( sDir[ i ] + "\n" );
			}
		}

		/// <summary>
		/// Unlike findMatch11, no trained check is made here; the list goes to the layer as is.
		/// </summary>
		public Results_1N findMatch1N(string[] fileList)
		{
			Results_1N results =
				nnLayer.findMatch1N( fileList );     

			return results;
		}

		public Results_1N findMatch1N(string[] fileList, int fCode)
		{
			Results_1N results =
				nnLayer.findMatch1N( fileList, fCode );     

			return results;
		}

		/// <summary>
		/// Returns only the layer's success flag; the segment overloads add x, y, w, h ahead of
		/// c1File.
		/// </summary>
		public bool findMatchNN( string[] fileList, string c1File )
		{
			return nnLayer.findMatchNN( fileList,c1File );
		}

		public bool findMatchNM( string[] keyList,
			string[] libraryList, string c1File )
		{
			return nnLayer.findMatchNM( keyList, libraryList, c1File );
		}

		public bool findMatchNN( string[] fileList,
			int x, int y, int w, int h, string c1File  )
		{
			return nnLayer.findMatchNN( fileList, x, y, w, h, c1File );
		}

		public bool findMatchNM( string[] keyList,
			string[] libraryList, int x, int y, int w, int h, string c1File )
		{
			return nnLayer.findMatchNM( keyList, libraryList,  x, y, w, h, c1File );
		}



		/// <summary>
		/// Values outside 0..5 are ignored without a message. A valid value switches the
		/// representation and prints the resulting neuron grid as W x H.
		/// </summary>
		public void setNeuralNet( int x )
		{
			if ( x >= 0 && x <= 5 )
			{
				Com_representationSeg( x );

				nnLayer.appendText(
					"Neural Net: " + nnLayer.abmInterface.getNeuronW( )
					+ " x " + nnLayer.abmInterface.getNeuronH( ) + "\n" );
			}
		}    

		/// <summary>
		/// The neuron width and height are read only after setRepresentation, so they reflect the
		/// new setting. The range passed is 0 to W*H-1; for example, a 20 by 30 grid gives 0..599.
		/// The reduction filter is given the width alone.
		/// </summary>
		private  void Com_representationSeg( int iB_representation)
		{
			nnLayer.abmInterface.setRepresentation( iB_representation );


			nnLayer.abmInterface.setSymDimension( 0,
				nnLayer.abmInterface.getNeuronW() * 
				nnLayer.abmInterface.getNeuronH() - 1,
				nnLayer.abmInterface.getNeuronW(), 
				nnLayer.abmInterface.getNeuronH()  );
	
			nnLayer.reductionFilter.setNeuralNetWAndH(  
				nnLayer.abmInterface.getNeuronW() );   
		}

		public int getNeuralNet()
		{
			return nnLayer.abmInterface.getRepresentation();
		}

		public string[] getNeuralNetNames()
		{
			return nnLayer.NeuralNetNames;
		}

		public int getNeuralNetDefaultIndex()
		{
			return nnLayer.NeuralNetDefaultIndex;
		}

		public void setSymmetry( int x )
		{
			nnLayer.setSymmetry( x ); 
		}

		public int getSymmetry( )
		{
			return nnLayer.getSymmetry( );
		}

		public void setRotationType( int x )
		{
			nnLayer.setRotationType( x );
		} 

		public int getRotationType( )
		{
			return nnLayer.getRotationType( );
		}

		public void setTranslationType( int x )
		{
			nnLayer.setTranslationType( x ); 
		}

		public int getTranslationType( )
		{
			return nnLayer.getTranslationType( );
		}

		public void setScalingType( int x )
		{
			nnLayer.setScalingType( x ); 
		}

		public int getScalingType( )
		{
			return nnLayer.getScalingType( );
		}

		public void setSensitivity( int x )
		{
			nnLayer.setSensitivity( x );  
		}

		public int getSensitivity( )
		{
			return nnLayer.getSensitivity( );
		}


		public void setBlurring( int x )
		{
			nnLayer.setBlurring( x );
		}

		public int getBlurring( )
		{
			return nnLayer.getBlurring();
		}

		public void setBlurringType(int x)
		{
			nnLayer.setBlurringType( x );
		}

		public int getBlurringType()
		{
			return nnLayer.getBlurringType();
		}

		public void setBlurring2( int x )
		{
			nnLayer.setBlurring2( x );
		}

		public int getBlurring2()
		{
			return nnLayer.getBlurring2( );
		}

		public void setBlurring2Type(int x)
		{
			nnLayer.setBlurring2Type( x );
		}

		public int getBlurring2Type()
		{
			return nnLayer.getBlurring2Type();
		}

		/// <summary>
		/// The internal and external thresholds map onto the layer's internal and external weight
		/// cuts.
		/// </summary>
		public void setInternalThreshold( int x )
		{
			nnLayer.setInternalWeightCut( x );
		}

		public int getInternalThreshold(  )
		{
			return nnLayer.getInternalWeightCut( );
		}

		public void setExternalThreshold( int x )
		{
			nnLayer.setExternalWeightCut( x );
		}

		public int getExternalThreshold(  )
		{
			return nnLayer.getExternalWeightCut( );
		}

		public void setSegmentSize( int x  )
		{
			nnLayer.setSegmentSize( x );
		}

		public int getSegmentSize(  )
		{
			return nnLayer.getSegmentSize( );
		}

		/// <summary>
		/// Score type and image type are the same layer setting, so changing one changes the other.
		/// </summary>
		public void setScoreType( int x  )
		{
			nnLayer.setImageType( x );
		}

		public int getScoreType(  )
		{
			return nnLayer.getImageType( );
		}

		public void setAutoSegment( int x  )
		{
			nnLayer.setAutoSegment( x );
		}

		public int getAutoSegment(  )
		{
			return nnLayer.getAutoSegment( );
		}

		public void setNeuralNetMode( int x  )
		{
			nnLayer.setNeuralNetMode( x );
		}

		public int getNeuralNetMode(  )
		{
			return nnLayer.getNeuralNetMode();
		}


		public void setImageType( int i)
		{
			nnLayer.setImageType( i );
		}

		public int getImageType()
		{
			return nnLayer.getImageType( );
		}

		/// <summary>
		/// Segment setters pass the image width or height along with the value. W and H map to the
		/// layer's X and Y lengths.
		/// </summary>
		public void setSegmentX(  int x, int imgW )
		{
			nnLayer.setSegmentX( x, imgW );
		}

		public int getSegmentX()
		{
			return nnLayer.getSegmentX( );
		}

		public void setSegmentY(  int x, int imgH  )
		{
			nnLayer.setSegmentY( x, imgH );
		}

		public int getSegmentY(  )
		{
			return nnLayer.getSegmentY( );
		}

		public void setSegmentW(  int x,  int imgW )
		{
			nnLayer.setSegmentXlength( x, imgW   );
		}

		public int getSegmentW(  )
		{
			return nnLayer.getSegmentXlength(  );
		}

		public void setSegmentH( int x,   int imgH  )
		{
			nnLayer.setSegmentYLength( x, imgH );
		}

		public int getSegmentH()
		{
			return nnLayer.getSegmentYLength( );
		}


		/// <summary>
		/// Each of these setters hands a secondary filter to the abmInterface and returns whatever
		/// that call reports.
		/// </summary>
		public bool setSignatureFilter2( PolyApplet80.NNSignatureGenerator80  sig80_2)
		{
			return nnLayer.abmInterface.setSignatureFilter2( sig80_2 ); 
		}

		public bool setUnsupervisedFilter2(
			UnsupervisedFilter80.UnsupervisedFilter uf80_2)
		{
			return nnLayer.abmInterface.setUnsupervisedFilter2( uf80_2 ); 
		}

		public bool setBioFilter2( BioFilter80.BioFilter bf80_2)
		{
			return nnLayer.abmInterface.setBioFilter2( bf80_2 ); 
		}

		public bool setNeuralFilter2( NeuralFilter80.NeuralFilter nf80_2)
		{
			return nnLayer.abmInterface.setNeuralFilter2( nf80_2 ); 
		}
	}

}
