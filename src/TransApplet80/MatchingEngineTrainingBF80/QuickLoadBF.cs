/*
 * Saves and loads the training arrays (radius, relative radius, type) in one text file,
 * data/p5.txt under the application's startup folder. The default layout puts a count N on the
 * first line, followed by N radius lines, N relative-radius lines and N type lines.
 * loadDataStructure parses exactly that layout, one value per line, and fills the layer's
 * trainData.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;

using System.IO;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
using System;
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;

using System.IO;
//QuickLoad
internal class QuickLoadBF{

	MatchingEngineBFTraingLayer p;
	internal string dataDir = Path.Combine(Application.StartupPath, "data");
	internal  string filename = Path.Combine(Application.StartupPath, "data", "p5.txt");
	/// <summary>
	/// False, the default, selects the one-value-per-line layout; true writes three tab-separated
	/// rows instead.
	/// </summary>
	bool readable = false;

	public QuickLoadBF(MatchingEngineBFTraingLayer p1){
		p = p1;
	}
	internal bool saveDataStructure(){
		return saveDataStructure(p.trainData.radius, p.trainData.relativeRadius, p.trainData.type);
	}
   	/// <summary>
   	/// N is taken from radius.Length, so relativeRadius and type must hold at least that many
   	/// values. Write errors are caught and printed, and the result is true in both cases.
   	/// </summary>
   	internal bool saveDataStructure(int[] radius, int[] relativeRadius, int[] type){

		if(readable){
		    saveSingledataStructureTab(radius, relativeRadius, type, filename);
		}
		else{
	  	   saveSingledataStructureNewLine(radius, relativeRadius, type, filename);
		}
		return true;
	}
	internal bool saveSingledataStructureTab(int[] radius, int[] relativeRadius, int[] type, String fileName){
		try{
			  	System.IO.StreamWriter o = new System.IO.StreamWriter(fileName);
			  	int N = radius.Length;
			  	o.WriteLine(""+N);
			  	for(int k=0; k<N; k++) o.Write(radius[k]+"\t");
			  	o.WriteLine();
			  	for(int k=0; k<N; k++) o.Write(relativeRadius[k]+"\t");
			  	o.WriteLine();
			  	for(int k=0; k<N; k++) o.Write(type[k]+"\t");
			  	o.WriteLine();
			  	o.Close();
			}catch(Exception err){
			  	p.a.appendText(err.ToString()+"\n");
			 }
	return true;
	}
	internal bool saveDeletedStructure(){
		return saveDeletedStructure(p.trainData.radius, p.trainData.relativeRadius, p.trainData.type);
	}
   	internal bool saveDeletedStructure(int[] radius, int[] relativeRadius, int[] type){
		return saveDeletedStructure(radius, relativeRadius, type, filename);
	}
	/// <summary>
	/// Keeps the count and the types but writes 0 for every radius and relative radius. With N=2
	/// and types 4 and 7 the file holds 2, 0, 0, 0, 0, 4, 7, one per line.
	/// </summary>
	internal bool saveDeletedStructure(int[] radius, int[] relativeRadius, int[] type, String fileName){
		try{
			  	System.IO.StreamWriter o = new System.IO.StreamWriter(fileName);
			  	int N = radius.Length;
			  	o.WriteLine(""+N);
			  	for(int k=0; k<N; k++) o.WriteLine(""+0);
			  	for(int k=0; k<N; k++) o.WriteLine(""+0);
			  	for(int k=0; k<N; k++) o.WriteLine(""+type[k]);
			  	o.Close();
			}catch(Exception err){
			  	p.a.appendText(err.ToString()+"\n");
			 }
	return true;
	}
	internal bool saveSingledataStructureNewLine(int[] radius, int[] relativeRadius, int[] type, String fileName){
		try{
			  	System.IO.StreamWriter o = new System.IO.StreamWriter(fileName);
			  	int N = radius.Length;
			  	o.WriteLine(""+N);
			  	for(int k=0; k<N; k++) o.WriteLine(""+radius[k]);
			  	for(int k=0; k<N; k++) o.WriteLine(""+relativeRadius[k]);
			  	for(int k=0; k<N; k++) o.WriteLine(""+type[k]);
			  	o.Close();
			}catch(Exception err){
			  	p.a.appendText(err.ToString()+"\n");
			 }
	return true;
	}
internal bool loadDataStructure(){
 	try{
	  	System.IO.StreamReader o = new System.IO.StreamReader(filename);
		try{
		  	// If the first line is not a number the error is ignored, and M keeps its previous
		  	// value for sizing the arrays.
		  	p.trainData.M = int.Parse(o.ReadLine());
		}catch{;}
	  	p.trainData.radius = new int[p.trainData.M];
	  	p.trainData.relativeRadius = new int[p.trainData.M];
	  	p.trainData.type = new int[p.trainData.M];
	  	for(int k=0; k<p.trainData.M; k++) p.trainData.radius[k] = int.Parse(o.ReadLine());
	  	for(int k=0; k<p.trainData.M; k++) p.trainData.relativeRadius[k] = int.Parse(o.ReadLine());
	  	for(int k=0; k<p.trainData.M; k++) p.trainData.type[k] = int.Parse(o.ReadLine());
	  	o.Close();
	  	// Scale is refreshed only after a complete read. Any earlier exception is printed and
	  	// gives false, possibly leaving the arrays partly filled.
	  	p.setScale();
	}catch(Exception err){
	  	p.a.appendText(err.ToString()+"\n");
	  	return false;
	 }
  return true;
 }

}
}
