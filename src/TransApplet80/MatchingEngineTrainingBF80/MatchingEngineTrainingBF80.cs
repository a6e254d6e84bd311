using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;


using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Runtime.InteropServices; using System.Collections;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80 {
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;


using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Runtime.InteropServices; using System.Collections;

using Peldador.TransApplet80.Helper80;

/// <summary>
/// Thin facade that forwards each call to myLayer. It also owns the display and the MessageWindow
/// used for output.
/// </summary>
public class MatchingEngineTrainingBF80 : I_MatchingEngineTrainingBF70 {

// Get BioFilter function
	public int getBioFilter(){
		return myLayer.getBioFilterID();
	}

// Set BioFilter function
	public void setBioFilter(int x){
		myLayer.setBioFilter(x);
	}

// Set BioFilterMode function
public void setBioFilterMode(int x){
    myLayer.setBioFilterMode(x);
}

// Get BioFilterMode function
public int getBioFilterMode(){
  return myLayer.getBioFilterMode();
}

// Set BioFilterFaultScale function
public void setBioFilterFaultScale(int x){
  myLayer.setBioFilterScale(x);
}

// Get BioFilterFaultScale function
public int getBioFilterFaultScale(){
  return myLayer.getBioFilterScale();
}

// Tests whether the engine is trained or not.
    public bool isTrained(){
    	return myLayer.trained;
  }

// Given a template file and a matching file, trains the matching engine.
    public bool train (String templateFile, String matchFile){
		return myLayer.train(templateFile, matchFile);
    }
    public bool train (String templateFile, String matchFile, int tCode){
        return myLayer.train(templateFile, matchFile, tCode);
    }

// Given a template file and a matching file, re-trains the matching engine based on the existing training.
    public bool retrain (String templateFile, String matchFile){
        return myLayer.retrain(templateFile, matchFile);
    }
    public bool retrain (String templateFile, String matchFile, int tCode){
        return myLayer.retrain(templateFile, matchFile, tCode);
    }

// Deletes the training data and saves it.
    public bool DeleteTrainAndSave (){
        return myLayer.DeleteTrainAndSave();
    }

// Given a template file and a matching file, trains the matching engine in reverse.
    public bool  reverseTrain (String templateFile, String matchFile){
        return myLayer.reverseTrain(templateFile, matchFile);
    }

// Trains from the numbered template and matching files in a folder.
    public  bool MultipleTrain (String folderName){
        return myLayer.multipleTrain(folderName);
    }

// Checks the BioFilter.
    public int check (){
        return myLayer.check();
    }

// Sets the scale after loading training parameters.
  public bool setScale (){
      return myLayer.setScale();
  }

// Manually set training parameters.
public  bool setParameterM(int M){
	// These setters change trainData only and leave trainData_Scaled as it was.
	myLayer.trainData.M = M;
	return true;
}
public bool setParameterRadius(int[] bound){
    // Null is rejected with false. The array reference itself is stored, so later edits by the
    // caller show through.
    if(bound==null) return false;
	myLayer.trainData.radius = bound;
	return true;
}
public bool  setParameterRelativeRadius(int[] bound_percent){
    if(bound_percent==null) return false;

	myLayer.trainData.relativeRadius = bound_percent;
	return true;
}
public bool setParameterType(int[] bound_type){
    if(bound_type==null) return false;

	myLayer.trainData.type = bound_type;
	return true;
}
/// <summary>
/// Sets the flag directly without checking that any training data exists, then returns the new
/// value.
/// </summary>
public bool setIsTrained(bool trainFlag){
	myLayer.trained = trainFlag;
	return myLayer.trained;
}

/**
 * Should this layer identify itself as a Windows Version and behave different under Windows?
 */
	public bool IsWindowsVersion{
		// The value lives on msg, so this property only reads and writes the MessageWindow's
		// setting.
		get{return msg.IsWindowsVersion;}
		set{msg.IsWindowsVersion=value;}
	}

    public MatchEngineTrainingBFObjectData getAbmbilsw(){
        return myLayer.gettrainData();
    }
    public MatchEngineTrainingBFObjectData getAbmbilsw_Scaled(){
        return myLayer.gettrainData_Scaled();
    }
	internal System.Windows.Forms.RichTextBox display;
	public MatchingEngineBFTraingLayer myLayer;
	internal MessageWindow msg;



 public bool saveNFTraining(String filename, int iCode){
 	return myLayer.quickLoad.saveDataStructure();
   }


 public bool loadNFTraining(String filename, int iCode){
   	return myLayer.quickLoad.loadDataStructure();
   }


	public MatchingEngineTrainingBF80(System.Windows.Forms.RichTextBox display1){
	 	 display = display1;
     	 msg = new MessageWindow(display);
     	 // msg is created before the layer, so the message window already exists when the layer
     	 // receives this engine.
     	 myLayer = new MatchingEngineBFTraingLayer(this);
   }

	public MatchingEngineTrainingBF80(System.Windows.Forms.RichTextBox display1, String newDataFolder){
	 	 display = display1;
     	 msg = new MessageWindow(display);
     	 myLayer = new MatchingEngineBFTraingLayer(this, newDataFolder);
   }
	internal void appendText(String s) {msg.appendText(s);
    }
	internal void setText(String s) {msg.setText(s);
    }
	/// <summary>
	/// Status codes are 0 untrained, 1 trained and 2 bypass. They are instance fields, not
	/// constants, and can be reassigned.
	/// </summary>
	public int TRAINED = 1;
	public int UNTRAINED = 0;
	public int BYPASS = 2;
internal bool canPrint=false;
}

}
