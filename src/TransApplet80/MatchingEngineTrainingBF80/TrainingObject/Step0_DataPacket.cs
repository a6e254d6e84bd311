/*
 * Bundles the state the training steps share: the message window and print flag, the owning layer,
 * the match and signature file readers, matching structures, counts, and the three bound arrays
 * that training fills and QuickLoadBF saves.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;


using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.MatchingFile;
using Peldador.TransApplet80.SignatureFile;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80.TrainingObject {
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;


using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.MatchingFile;
using Peldador.TransApplet80.SignatureFile;
using Peldador.TransApplet80.ImageSignaturList80;

internal class Step0_DataPacket {
	internal MessageWindow msg;
	/// <summary>
	/// False unless set after construction; it gates diagnostic printing.
	/// </summary>
	internal bool canPrint;
	internal MatchingEngineBFTraingLayer p;

	internal MatchingFile readPairs;
	internal SignatureFile readSignatures;

//MatchingDataStructure
	internal ImageSignature80 x;
	internal ImageSignatureList y;
	internal abmBioLayerBioMatchRecord x1;
	internal abmBioLayerBioMatchRecordArray y1;

	internal long N;
	internal long N1;

	/// <summary>
	/// Length of the bound arrays; the train methods allocate them from this value.
	/// </summary>
	internal int M;

	internal int[] bound_type;
	internal int[] bound;
	internal int[] bound_percent;

	internal String[] tempList;

	public Step0_DataPacket(MessageWindow msg1, MatchingEngineBFTraingLayer p1){
		msg = msg1;
		p = p1;
	}
}
}
