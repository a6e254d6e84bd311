using System;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80.TrainingObject {
using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

// Step 2 of a BioFilter training: the radii from the matching pairs, compared by
// abmBioLayerBioGetSliddingWindow on the packet's data
internal class Step2_Pairs {
	Step0_DataPacket data;
	Step2_PairWindow w;

	public Step2_Pairs(Step0_DataPacket data1){
		data = data1;
		w = new Step2_PairWindow(data1.p);
	}

	// a retraining starts from the layer's training (from p5.txt), unless this packet holds one
	internal void init_pairs_dataStructure(){
		data.tempList = new String[data.N1];
		// Bounds already sized to M are kept, so the forward and reverse passes work on the same
		// arrays in turn.
		if(data.bound != null && data.bound.Length == data.M) return;
		MatchEngineTrainingBFObjectData t = data.p.trainData;
		bool trained = t.radius != null && t.radius.Length == data.M;
		// These are clones, so the layer's trainData arrays stay as they are until printBound
		// hands the packet's arrays back.
		data.bound = trained ? (int[])t.radius.Clone() : new int[data.M];
		data.bound_percent = trained ? (int[])t.relativeRadius.Clone() : new int[data.M];
		if(trained) data.bound_type = (int[])t.type.Clone();
	}

	// widens each radius and relative radius to the largest difference of a matching pair
	internal bool startTraining(){
		w.reverse = false;
		return compare();
	}

	// the reverse: each listed pair must not match
	internal bool startTraining_Reverse(){
		w.reverse = true;
		return compare();
	}

	bool compare(){
		w.y = data.y; w.y1 = data.y1; w.N = data.N; w.N1 = data.N1; w.M = data.M; w.tempList = data.tempList;
		w.bound = data.bound; w.bound_percent = data.bound_percent; w.bound_type = data.bound_type;
		return w.getSWCompare();
	}

	// hands M and the bounds to the layer's trainData
	internal void printBound(int M){
		w.printBound(M);
	}
}

// In reverse, each radius is narrowed to below the difference of the pair
internal class Step2_PairWindow : abmBioLayerBioGetSliddingWindow {
	internal bool reverse;

	public Step2_PairWindow(MatchingEngineBFTraingLayer p1) : base(p1){
	}

	internal override bool compareRecord(ImageSignature80 c1, ImageSignature80 c2){
		if(!reverse) return base.compareRecord(c1, c2);
		int[] b = bound, bp = bound_percent;
		bound = new int[M]; bound_percent = new int[M];
		// -1 lets the base comparison record every difference, because any difference of 0 or more
		// is larger.
		for(int k = 0; k < M; k++) bound[k] = bound_percent[k] = -1;
		base.compareRecord(c1, c2); // the differences of this pair; -1 where none was taken
		for(int k = 0; k < M; k++){
			// Narrowed to one below the pair's difference, never below 0. For example, values 40
			// and 50 with radius 20 give 9, and a relative difference of 10*200/90 = 22 leaves at
			// most 21.
			if(bound[k] >= 0) b[k] = Math.Min(b[k], Math.Max(0, bound[k] - 1));
			if(bound_percent[k] >= 0) bp[k] = Math.Min(bp[k], Math.Max(0, bound_percent[k] - 1));
		}
		bound = b; bound_percent = bp;
		return true;
	}
}
}
