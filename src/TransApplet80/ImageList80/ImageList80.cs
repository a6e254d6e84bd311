using System;

namespace Peldador.TransApplet80.ImageList80
{
	public class ImageList80
	{
		protected string[] seachDirList;
		private int searchDirPointer;//will map to the current image
		private bool searchDirNameStatus;

		public ImageList80(){
			
		}

	
		/*
			this method clones a copy of 
			this class. The list is copied
			element by element.
		*/
		public ImageList80 Clone(){
			ImageList80 imgl = new ImageList80();
			
			// A new array, so the clone does not share the original's array.
			string[] slst = (seachDirList == null) ? null : new string[seachDirList.Length];

				for(int i = 0 ;slst != null && i < slst.Length; i++){
					slst[i] = seachDirList[i];
				}
				imgl.setStatus(this.getStatus());
				imgl.setPointer(this.getPointer());
				imgl.setList(slst);

			return imgl;
		}

		///set the searchdir list copy
		public void setList(string[] seachDirList1){
			
			// The status follows whether a list was given.
			seachDirList = seachDirList1;
			if(seachDirList == null)
			setStatus(false);
			else
			setStatus(true);
		}
		//get the search dir copy
		public string[] getList(){
			return seachDirList;
		}
		///get the number of image in the list
		public int getN(){
			
			// Throws when no list is set.
			return seachDirList.Length;
			
		}
		///get the current status
		public bool getStatus(){
				// No list means false whatever the stored flag says.
				if(seachDirList == null) 
					return false;
			
			return searchDirNameStatus;
		}
		//set the current status
		public void setStatus(bool b){
			searchDirNameStatus = b;
		}
		//get the first image
		public string getFirst(){
					
			// Errors come back as the exception text in place of an entry, e.g. for an empty
			// array, which still passes getStatus.
			try{
				if(getStatus()){	
					searchDirPointer = 0;			//point the pointer to the first element
					string s = seachDirList[searchDirPointer];
						if(searchDirPointer >=  seachDirList.Length)
							searchDirPointer = 0;  //start all over again
				return s;
				}	
				return "Please Specify The search Directory!";  //instruct that search dir must be specified
			
			}catch(Exception err){
				
				return ""+err;
			}
		}

		//get the next image
		 public string getNext(){
			
			try{
				if(getStatus()){	

					// Wraps round: with three entries and the pointer at 2, the next is entry 0.
					if(searchDirPointer < (seachDirList.Length - 1)){						
						string s = seachDirList[searchDirPointer = ++searchDirPointer];
						return s;
					}else{
						searchDirPointer = 0;		  //0 start from the first element
						string s = seachDirList[searchDirPointer];
						return s;
					}

				}
				
				return "Please Specify The search Directory!";
			
			}catch(Exception err){
				return ""+err;				
			}
		}

		//get the previous image
		public string getPrevious(){
			
			try{
				if(getStatus()){	

					// From 0 it wraps to the last entry.
					if(searchDirPointer > 0){						
						string s = seachDirList[searchDirPointer = --searchDirPointer];
						return s;
					}else{					
						string s = seachDirList[seachDirList.Length-1];
						searchDirPointer =  seachDirList.Length-1; //start from the last element
						return s;
					}

				}
				
				return "Please Specify The search Directory!";
			
			}catch(Exception err){
				return ""+err;				
			}
		}

		//set the pointer slot
		public void setPointer(int s){
			// Not range-checked.
			searchDirPointer = s;
		}
		//get the pointer slot
		public int getPointer(){
				return searchDirPointer;
			}

	}
}
