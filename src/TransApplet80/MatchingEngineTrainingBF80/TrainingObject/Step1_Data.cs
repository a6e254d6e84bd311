using System;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80.TrainingObject {

// Step 1 of a BioFilter training: the signatures and the matching pairs
internal class Step1_Data {
	Step0_DataPacket data;

	public Step1_Data(Step0_DataPacket data1){
		data = data1;
	}

	// reads the signature file and the pair file into the packet
	internal bool getData(String sigFile, String matchFile){
		data.msg.appendText(sigFile + "... \n");
		if(!data.readSignatures.getSWStart(sigFile)){
			data.msg.appendText("Cannot read the signature file, " + sigFile + "!\n");
			return false;
		}
		data.y = data.readSignatures.getArray();
		data.bound_type = data.readSignatures.getBoundType();
		data.msg.appendText(matchFile + "... \n");
		// If the pair file fails, y and bound_type already come from the new signature file while
		// N, M and N1 keep their earlier values.
		if(!data.readPairs.getSWStart(matchFile)) return false;
		data.y1 = data.readPairs.getArray();
		data.N = data.y.getN();
		data.M = data.y.getM();
		data.N1 = data.y1.getN();
		return true;
	}
}
}
