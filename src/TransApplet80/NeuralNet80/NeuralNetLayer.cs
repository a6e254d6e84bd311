/*
 * Wraps training, retraining and matching requests in public overloads. Each overload optionally
 * logs its own signature when canPrint is set, then hands the work to abmnlt (train, retrain,
 * isTrained) or abmnls (the find calls) and returns that result unchanged. Overloads that take a
 * path first load it into a Bitmap. If loading throws, they report "Invalid input image paths!"
 * through appendText and return false, or an empty Results_1N, instead of throwing. The N:N calls
 * reuse the N:M path by passing one list as both keys and library.
 */
using System.Drawing;
using System.Windows.Forms;

using Peldador.TransApplet80.ImagePacket80;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.NeuralNet80
{
	public class NeuralNetLayer : NeuralNetLayerLow
	{	
		/// <summary>
		/// 6.8: NeuralNet group: Training and test cycles.
		/// </summary>
		public NeuralNetLayer( NeuralNet80 a1, ImagePacket80.ImagePacket80 imagePacket1, ReductionFilter80.ReductionFilter80 reductionFilter1, 
			ImageSignatureFilter80.ImageSignatureFilter signatureFilter1, BioFilter80.BioFilter bf701, NeuralFilter80.NeuralFilter nf701 ): 
				base(a1, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701)
		{

		}
		/// <summary>
		/// 6.13: If the trained file exists
		/// </summary>
		public bool isTrained( )
		{
			// Only forwards; this layer keeps no trained-state flag of its own.
			return abmnlt.isTrained();
		}
		/// <summary>
		/// 6.10: Training. There are two kinds of segments.
		///     The ABM segments and the ABMNL segments.Be sure
		///     that the ABM coordinates are set.
		/// </summary>
		public bool train( Bitmap img)
		{
			if( canPrint ) f.setLine("train (Bitmap img)"); 
			// The return value is whatever abmnlt.train reports; nothing is checked or logged
			// after the call.
			return abmnlt.train( img );
		}
		public bool train( string sPath )
		{
			Bitmap b=null;
			// Every exception from the Bitmap constructor is caught, such as a missing file or an
			// unreadable format, so path overloads signal failure only through the false return
			// and the text message.
			try{ b = new Bitmap( sPath );}
			catch
			{
				this.appendText("Invalid input image paths!\n");
				return false;
			}

			return train(b );
		}
		public bool train( Bitmap img, int x, int y, int w, int h)
		{
			if( canPrint ) f.setLine("train (Bitmap img, int x, int y, int w, int h)"); 	
			// The region arrives as given; unlike setSegment in NeuralNetLayerLow, no clamping to
			// the image size is done here.
			return abmnlt.train( img, x, y, w, h );
		}		
		public bool train( string sPath, int x, int y, int w, int h )
		{
			Bitmap b=null;
			// Same load-then-delegate pattern as the single-path train; a load failure never
			// reaches abmnlt.
			try{ b = new Bitmap( sPath);}
			catch
			{
				this.appendText("Invalid input image paths!\n");
				return false;
			}

			return train(b, x, y, w, h);
		}



		
		public bool retrain( Bitmap img)
		{
			if( canPrint ) f.setLine("retrain (Bitmap img)"); 
			// Same forwarding as train, but to abmnlt.retrain.
			return abmnlt.retrain( img );
		}
		public bool retrain( string sPath )
		{
			Bitmap b=null;
			// A load failure returns false before abmnlt is touched.
			try{ b = new Bitmap( sPath );}
			catch
			{
				this.appendText("Invalid input image paths!\n");
				return false;
			}

			return retrain(b );
		}
		public bool retrain( Bitmap img, int x, int y, int w, int h)
		{
			if( canPrint ) f.setLine("retrain (Bitmap img, int x, int y, int w, int h)"); 	
			// The region is passed unclamped, as in the region train overload.
			return abmnlt.retrain( img, x, y, w, h );
		}		
		public bool retrain( string sPath, int x, int y, int w, int h )
		{
			Bitmap b=null;
			// On success this delegates to the Bitmap region overload, so logging happens there,
			// not here.
			try{ b = new Bitmap( sPath );}
			catch
			{
				this.appendText("Invalid input image paths!\n");
				return false;
			}

			return retrain(b, x, y, w, h);
		}

		//6.10: NeuralNet group: 1 : 1 search.		
		public Results_1N findMatch11( Bitmap img1)
		{
			if( canPrint ) f.setLine("Results_1N findMatch11 ( Bitmap img1, Bitmap img2)"); 
				
			// Calls search11 without a mode code, leaving the mode choice to abmnls.
			return abmnls.search11( img1 );
		}
		//7.03: User can specify modality = 0; verification = 1, identification = 2.
		public Results_1N findMatch11( Bitmap img1, int fCode)
		{
			if( canPrint ) f.setLine("Results_1N findMatch11 ( Bitmap img1, Bitmap img2)"); 
				
			// fCode is passed through with no range check at this layer.
			return abmnls.search11( img1, fCode );
		}

		public Results_1N findMatch11( string sPath)
		{
			if( canPrint ) f.appendText("Results_1N findMatch11 ( string path1, string path2)"); 
			Bitmap b1=null;
			// On failure a new empty Results_1N is returned rather than null, so callers can read
			// the result without a null check.
			try{ b1 = new Bitmap( sPath);}catch { appendText("Invalid input image paths!\n"); return new Results_1N();}
			// Goes through the single-argument Bitmap overload, so no fCode is sent.
			return 	findMatch11( b1);
		}

		private void test( string [] sDir)
		{
			// Writes each entry on its own line; an empty array writes nothing.
			for( int i  = 0; i < sDir.Length; i++ )
				appendText(sDir[i] + "\n");
		}
		public Results_1N findMatch1N( string [] fileList)
		{
			if( canPrint ) this.appendText("Results_1N findMatch1N ( *** string [] fileList)+\n");
			// This overload fixes the mode code to 0.
			return abmnls.findMatch1N( fileList, 0 );
		}
		public Results_1N findMatch1N( string [] fileList, int fCode)
		{
			if( canPrint ) this.appendText("Results_1N findMatch1N ( *** string [] fileList)+\n");
			// Same as the overload above, with the caller's fCode in place of 0.
			return abmnls.findMatch1N( fileList, fCode );
		}
		public bool findMatchNN( string [] fileList, string c1File)
		{
			if( canPrint ) f.setLine("findMatchNN (string [] fileList, string c1File)");
			// The same array goes in as both key list and library list, so the set is matched
			// against itself.
			return findMatchNM( fileList, fileList, c1File);
		}		

		
		public bool findMatchNM( string [] keyList, string [] libraryList, string c1File )
		{
			if( canPrint ) f.setLine("findMatchNM (string [] fileList1, string [] fileList2, string c1File)");
			// The result file name c1File and both lists pass through untouched; the bool comes
			// from abmnls.
			return abmnls.findMatchNM( keyList, libraryList, c1File );
		}
		public bool findMatchNN( string [] fileList, int x, int y, int w, int h, string c1File)
		{
			if( canPrint ) f.setLine("findMatchNN (string [] fileList, string c1File)");
			// Region variant of the self-match above; x, y, w, h reach abmnls unclamped.
			return findMatchNM( fileList, fileList, x, y, w, h, c1File);
		}		
		public bool findMatchNM( string [] keyList, string [] libraryList, int x, int y, int w, int h, string c1File )
		{
			if( canPrint ) f.setLine("findMatchNM (string [] fileList1, string [] fileList2, string c1File)");
			// Region arguments are forwarded in the same order they were received.
			return abmnls.findMatchNM( keyList, libraryList, x, y, w, h, c1File );
		}
	}
}
