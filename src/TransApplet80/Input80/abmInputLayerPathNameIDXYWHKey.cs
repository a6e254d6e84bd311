/*
 * Keeps, for a list of image paths, parallel string arrays of each path's ID, name, directory, X,
 * Y, W, H and ten key values, all indexed like imageAbsolutePath. The arrays are either supplied
 * whole through the long setAbsoluetPath overload or derived by the one-array overload. That
 * overload stores the paths and calls process to parse each one through the base class. The
 * getters return the stored arrays themselves, so callers see any later changes.
 */
using System.Windows.Forms;

namespace Peldador.TransApplet80.Input80 {
	/// <summary>
	/// abmInputLayerPathNameIDXYWHKey handles important data for fast access.
	/// </summary>
	internal class abmInputLayerPathNameIDXYWHKey: pathNameIDXYWHKey {
		private Input80 a;
		internal string [] imageAbsolutePath;
		internal string [] imageID;
		internal string [] imageName;
		internal string [] imagePath;
		internal string [] imageX;
		internal string [] imageY;
		internal string [] imageW;
		internal string [] imageH;
		internal string [] key0;
		internal string [] key1;
		internal string [] key2;
		internal string [] key3;
		internal string [] key4;
		internal string [] key5;
		internal string [] key6;
		internal string [] key7;
		internal string [] key8;
		internal string [] key9;

		public abmInputLayerPathNameIDXYWHKey(Input80 a1) {
			a = a1;
		}

		/// <summary>
		/// Stores the given arrays as they are. If any of the eight image arrays is null, nothing
		/// is stored and false is returned; the key arrays may be null. The lengths are not checked
		/// against each other.
		/// </summary>
		public bool setAbsoluetPath(string [] imageAbsolutePath1,
			string [] imageID1,
			string [] imageName1,
			string [] imagePath1,
			string [] imageX1,
			string [] imageY1,
			string [] imageW1,
			string [] imageH1,
			string [] key0_1,
			string [] key1_1,
			string [] key2_1,
			string [] key3_1,
			string [] key4_1,
			string [] key5_1,
			string [] key6_1,
			string [] key7_1,
			string [] key8_1,
			string [] key9_1) {
			   if(imageAbsolutePath1 == null) {
				   return false;
			   }
			   if(imageID1 == null) {
				   return false;
			   }
			   if(imageName1 == null) {
				   return false;
			   }
			   if(imagePath1 == null) {
				   return false;
			   }
			   if(imageX1 == null) {
				   return false;
			   }
			   if(imageY1 == null) {
				   return false;
			   }
			   if(imageW1 == null) {
				   return false;
			   }
			   if(imageH1 == null) {
				   return false;
			   }
			   imageAbsolutePath = imageAbsolutePath1;	
			   imageID = imageID1;	
			   imageName = imageName1;	
			   imagePath = imagePath1;	
			   imageX = imageX1;	
			   imageY = imageY1;	
			   imageW = imageW1;	
			   imageH = imageH1;	
			   key0   = key0_1;
			   key1   = key1_1;
			   key2   = key2_1;
			   key3   = key3_1;
			   key4   = key4_1;
			   key5   = key5_1;
			   key6   = key6_1;
			   key7   = key7_1;
			   key8   = key8_1;
			   key9   = key9_1;
			   return true;
		}

		/// <summary>
		/// Stores the path array and derives every other array from it. Returns true for any
		/// non-null array, whatever process returns.
		/// </summary>
		public bool setAbsoluetPath(string [] s) {
			if(s==null) {
				return false;
			}
			imageAbsolutePath = s;
			process();
			return true;
		}

	    /// <summary>
	    /// Allocates every parallel array with the path count. Then, for each path, it calls
	    /// setData and copies the base class's parsed values into slot j, turning X, Y, W and H
	    /// into strings. base.getKeyN is needed because this class declares parameterless getKeyN
	    /// methods returning arrays, which would otherwise be the ones called.
	    /// </summary>
	    internal bool process() {
			   if(imageAbsolutePath == null) {
				   return false;
			   }

			   int i = imageAbsolutePath.Length;
			   imageID = new string [i];	
			   imageName = new string [i];	
			   imagePath = new string [i];	
			   imageX = new string [i];	
			   imageY = new string [i];	
			   imageW = new string [i];	
			   imageH = new string [i];	
			   key0   = new string [i];
			   key1   = new string [i];
			   key2   = new string [i];
			   key3   = new string [i];
			   key4   = new string [i];
			   key5   = new string [i];
			   key6   = new string [i];
			   key7   = new string [i];
			   key8   = new string [i];
			   key9   = new string [i];
			   for(int j = 0; j<i; j++) {
				   // The base parser holds one entry at a time, so each value must be read before
				   // the next setData.
				   setData(imageAbsolutePath[j]);
				   imageID[j]=getID();
				   imageName[j]=getName();
				   imagePath[j]=getPath();
				   imageX[j] = geX().ToString();
				   imageY[j] = getY().ToString();
				   imageW[j] = getW().ToString();
				   imageH[j] = getH().ToString();
				   key0[j]=base.getKey0();
				   key1[j]=base.getKey1();
				   key2[j]=base.getKey2();
				   key3[j]=base.getKey3();
				   key4[j]=base.getKey4();
				   key5[j]=base.getKey5();
				   key6[j]=base.getKey6();
				   key7[j]=base.getKey7();
				   key8[j]=base.getKey8();
				   key9[j]=base.getKey9();
			   }
			   return true;
		}

		/// <summary>
		/// Each getter returns its array by reference; the arrays are null until set.
		/// </summary>
		public string [] getImageID() {
		   return imageID;
		}

		public string [] getImageName() {
		   return imageName;
		}

		public string [] getImagePath() {
		   return imagePath;
		}

		public string [] getImageAbsolutePath() {
		   return imageAbsolutePath;
		}
		
		public string [] getImageX() {
		   return imageX;
		}

		public string [] getImageY() {
		   return imageY;
		}

		public string [] getImageW() {
		   return imageW;
		}

		public string [] getImageH() {
		   return imageH;
		}

		public string [] getKey0() {
			return key0;
		}

		public string [] getKey1() {
			return key1;
		}

		public string [] getKey2() {
			return key2;
		}

		public string [] getKey3() {
			return key3;
		}

		public string [] getKey4() {
			return key4;
		}

		public string [] getKey5() {
			return key5;
		}

		public string [] getKey6() {
			return key6;
		}

		public string [] getKey7() {
			return key7;
		}

		public string [] getKey8() {
			return key8;
		}

		public string [] getKey9() {
			return key9;
		}

	}
}
