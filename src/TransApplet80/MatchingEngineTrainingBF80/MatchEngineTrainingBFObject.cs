/*
 * Trains the matching engine from pairs of signature and match text files. One Step0_DataPacket is
 * shared by a Step1_Data loader and a Step2_Pairs trainer. Each entry point runs the same order:
 * step1.getData loads a file pair, step2.init_pairs_dataStructure prepares it, step2 trains into
 * the packet's bound, bound_percent and bound_type arrays, printBound reports them, and the
 * layer's quickLoad writes them out. Fresh training zeroes those arrays first, while retrain and
 * reverse training keep what the packet already holds.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;

using Peldador.TransApplet80.MatchingEngineTrainingBF80.TrainingObject;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80 {
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;

using Peldador.TransApplet80.MatchingEngineTrainingBF80.TrainingObject;

/************************************************************/
internal class MatchEngineTrainingBFObjectLow {
	/// <summary>
	/// step1, step2 and the train methods below all read and write this single packet object.
	/// </summary>
	internal Step0_DataPacket data;
	internal Step1_Data step1;
	internal Step2_Pairs step2;

		internal String MatchFoldername = "";
		/// <summary>
		/// TList[k] and MatchList[k] form the k-th signature/match pair, and both are indexed with
		/// the same k, so the two arrays must stay the same length.
		/// </summary>
		internal String[] TList = {"t1.txt", "t2.txt", "t3.txt", "t4.txt", "t5.txt", "t6.txt", "t7.txt", "t8.txt", "t9.txt", "t10.txt", "t11.txt", "t12.txt", "t13.txt", "t14.txt", "t15.txt", "t16.txt", "t17.txt", "t18.txt", "t19.txt", "t20.txt", "t21.txt", "t22.txt", "t23.txt", "t24.txt", "t25.txt", "t26.txt", "t27.txt", "t28.txt", "t29.txt", "t30.txt", "t31.txt", "t32.txt", "t33.txt", "t34.txt", "t35.txt", "t36.txt", "t37.txt", "t38.txt", "t39.txt", "t40.txt", "t41.txt", "t42.txt", "t43.txt", "t44.txt", "t45.txt", "t46.txt", "t47.txt", "t48.txt", "t49.txt", "t50.txt"};
		internal String[] MatchList={"match1.txt", "match2.txt", "match3.txt", "match4.txt", "match5.txt", "match6.txt", "match7.txt", "match8.txt", "match9.txt", "match10.txt", "match11.txt", "match12.txt", "match13.txt", "match14.txt", "match15.txt", "match16.txt", "match17.txt", "match18.txt", "match19.txt", "match20.txt", "match21.txt", "match22.txt", "match23.txt", "match24.txt", "match25.txt", "match26.txt", "match27.txt", "match28.txt", "match29.txt", "match30.txt", "match31.txt", "match32.txt", "match33.txt", "match34.txt", "match35.txt", "match36.txt", "match37.txt", "match38.txt", "match39.txt", "match40.txt", "match41.txt", "match42.txt", "match43.txt", "match44.txt", "match45.txt", "match46.txt", "match47.txt", "match48.txt", "match49.txt", "match50.txt"};
	internal int matchFileN;
/************************************************************/

	public MatchEngineTrainingBFObjectLow(MatchingEngineBFTraingLayer p1){
		// The packet is built first because both step objects take it in their constructors.
		data = new Step0_DataPacket(p1.a.msg, p1);
		step1 = new Step1_Data(data);
		step2 = new Step2_Pairs(data);

		//V6.10
		data.readPairs = new Peldador.TransApplet80.MatchingFile.MatchingFile(p1.a.msg.display3);
		data.readSignatures = new Peldador.TransApplet80.SignatureFile.SignatureFile(p1.a.msg.display3);
	}

/// <summary>
/// Counts the leading run of pairs t1.txt/match1.txt, t2.txt/match2.txt and so on, stopping at the
/// first pair with either file absent. With pairs 1, 2 and 4 present the result is 2, because pair
/// 3 breaks the run. A missing folder or a missing t1.txt gives 0.
/// </summary>
internal int getMatchFileN(String MatchFoldername1){
   matchFileN = 0;
   if(!System.IO.Directory.Exists(MatchFoldername1)) {data.msg.appendText(MatchFoldername1+" does not exist!\n"); return matchFileN;}
   for(int k=0; k<TList.Length;k++){
   	String fileTName = System.IO.Path.Combine(MatchFoldername1, TList[k]);
   	String fileMName = System.IO.Path.Combine(MatchFoldername1, MatchList[k]);
   	bool fT = System.IO.File.Exists(fileTName);
   	bool fM = System.IO.File.Exists(fileMName);
   	if(data.canPrint) data.msg.appendText(fileTName+", "+fileMName+" "+fT+" "+fM+"\n");
   	// fM != false binds before &&, so this test is simply fT && fM.
   	if(fT&&fM !=false) matchFileN=k+1;
   	else return matchFileN;
   }
   return matchFileN;
 }
}
internal class MatchEngineTrainingBFObject : MatchEngineTrainingBFObjectLow{

	public MatchEngineTrainingBFObject(MatchingEngineBFTraingLayer p1) : base(p1){
	}

	/// <summary>
	/// Returns false as soon as loading or training fails, and then nothing is saved. The bound
	/// arrays are sized from data.M as it stands after getData and init_pairs_dataStructure.
	/// </summary>
	public bool train(String s1, String s2) {
		bool b = step1.getData(s1, s2); if(!b)return false;
		step2.init_pairs_dataStructure();
    	data.bound = new int[data.M];
    	data.bound_percent = new int[data.M];
    	data.bound_type = new int[data.M];
    	for(int i = 0; i<data.M; i++) data.bound[i] = data.bound_percent[i] = data.bound_type[i] = 0;
		b = step2.startTraining();if(!b)return false;
		step2.printBound(data.M);
		data.p.quickLoad.saveDataStructure(data.bound, data.bound_percent, data.bound_type);
		return true;
	}
	public bool trainWithoutSaving(String s1, String s2, int tCode) {
		bool b = step1.getData(s1, s2); if(!b)return false;
		step2.init_pairs_dataStructure();
    	data.bound = new int[data.M];
    	data.bound_percent = new int[data.M];
    	data.bound_type = new int[data.M];
    	for(int i = 0; i<data.M; i++) data.bound[i] = data.bound_percent[i] = data.bound_type[i] = 0;
		b = step2.startTraining();if(!b)return false;
		step2.printBound(data.M);
		// Only tCode 1 writes the result; any other value leaves it in memory only.
		if(tCode ==1) data.p.quickLoad.saveDataStructure(data.bound, data.bound_percent, data.bound_type);
		return true;
	}
	/// <summary>
	/// Skips reallocating and zeroing, so startTraining continues on the bound arrays left in the
	/// packet by an earlier run.
	/// </summary>
	public bool retrain(String s1, String s2) {
		bool b = step1.getData(s1, s2); if(!b)return false;
		step2.init_pairs_dataStructure();

		b = step2.startTraining();if(!b)return false;
		step2.printBound(data.M);
		data.p.quickLoad.saveDataStructure(data.bound, data.bound_percent, data.bound_type);
		return true;
	}
	public bool retrainWithoutSaving(String s1, String s2, int tCode) {
		bool b = step1.getData(s1, s2); if(!b)return false;
		step2.init_pairs_dataStructure();

		b = step2.startTraining();if(!b)return false;
		step2.printBound(data.M);
		if(tCode ==1) data.p.quickLoad.saveDataStructure(data.bound, data.bound_percent, data.bound_type);
		return true;
	}

	public bool reverseTrain(String s1, String s2) {
		bool b = step1.getData(s1, s2); if(!b)return false;
		step2.init_pairs_dataStructure();

		b = step2.startTraining_Reverse();if(!b)return false;
		step2.printBound(data.M);
		data.p.quickLoad.saveDataStructure(data.bound, data.bound_percent, data.bound_type);
		return true;
	}

	public bool DeleteTrainAndSave() {
		return data.p.quickLoad.saveDeletedStructure();
	}

	public bool multipleTrain(String folderName){
	    int matchFileN = getMatchFileN(folderName);
	    // No usable pair, including a missing folder, means nothing is trained or saved.
	    if(matchFileN ==0) return false;
	    bool b;
		for(int k=0; k<matchFileN;k++){
		 	String sigFileName = System.IO.Path.Combine(folderName, TList[k]);
		 	String matchFileName = System.IO.Path.Combine(folderName, MatchList[k]);
			// A failing pair aborts the whole run before the save, so earlier pairs' results stay
			// only in memory.
			b = step1.getData(sigFileName, matchFileName); if(!b)return false;

		  	if(data.canPrint){
		  	 data.readSignatures.printArray();
		  	 data.readPairs.printArray();
		  	}
		  	step2.init_pairs_dataStructure();
		   // Arrays are allocated only for the first pair, sized by that pair's data.M. Later
		   // pairs train into the same arrays, so results accumulate across files.
		   if(k==0){ //first step
		    	data.bound = new int[data.M];
		    	data.bound_percent = new int[data.M];
		    	data.bound_type = new int[data.M];
		    	for(int i = 0; i<data.M; i++) data.bound[i] = data.bound_percent[i] = data.bound_type[i] = 0;
			 }
			b = step2.startTraining();if(!b)return false;
		 }
		step2.printBound(data.M);
		// One save after all pairs, not one per pair.
		data.p.quickLoad.saveDataStructure(data.bound, data.bound_percent, data.bound_type);
		return true;
	}

	private void appendText(String s){
		data.msg.appendText(s);
	}
	private void setText(String s){
		data.msg.setText(s);
	}

}
}
