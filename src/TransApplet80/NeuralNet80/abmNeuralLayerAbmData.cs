/*
 * Plain integer settings and state for one neural layer: option values, their _old copies, the
 * source image size and the training segment. Nothing here validates or copies values; other
 * classes read and write the public fields directly.
 */
namespace Peldador.TransApplet80.NeuralNet80
{
	public class abmNeuralLayerAbmData
	{
		public int iB_Symmetry = 3;
		public int iSymmetry = 3;
		public int iT_sensitivity = 50;
		public int iT_blurring = 10;
		public int iT_internalWeightCut = 100;
		public int iB_imageType = 1;

		public int iT_blurringType = 2; 
		public int iT_blurring2 = 2;
		public int iT_blurring2Type = 2;




		///////////////////////
		public int xw, yh, iC_representation;
		private int iC_representation_old;
		//////////////////////////

		public int iB_Symmetry_old = 3;
		public int iSymmetry_old = 3;
		public int iT_sensitivity_old = 50;
		public int iT_blurring_old = 5;
		public int iT_internalWeightCut_old = 100;
		public int iB_imageType_old = 1;


		/// <summary>
		/// x00, y00 is the segment's corner and x11, y11 its width and height. All four zero means
		/// the whole image.
		/// </summary>
		public int x11, y11;//given segment
		public int x00, y00;
		public int x11_old, y11_old;//given segment
		public int x00_old, y00_old;


		//options
		public int iB_rotationType;
		public int iB_translationType;
		public int iB_scalingType;
		public int iT_externalWeightCut;
		public int iB_segmentSize;
		public int iB_fileDisplayType;
		public int iB_autoSegment;
		public int iB_neuralNetMode;
		public int iB_doubleImageProcessing;


		public int iB_rotationType_old;
		public int iB_translationType_old;
		public int iB_scalingType_old;
		public int iT_externalWeightCut_old;
		public int iB_segmentSize_old;
		public int iB_fileDisplayType_old;
		public int iB_autoSegment_old;
		public int iB_neuralNetMode_old;
		public int iB_doubleImageProcessing_old;


		public abmNeuralLayerAbmData()
		{
		}
	}
}
