/*
 * Each list method returns an array of absolute image paths, or null on failure, usually after
 * writing a message to the display. It also keeps seven parallel string columns for the most
 * recent list. Whole-file lists go through setEntries, which takes ID, name and folder from each
 * path and sets the segment to zeros. Segment lists fill the columns from the reader or the query
 * instead. setColumns clears the key list, so the _key getters return null after any list except a
 * key list file. abmInputLayerImageFile's extension test decides what counts as an image at every
 * step.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace Peldador.TransApplet80.Input80 {
	/// <summary>
	/// Input80 is the hub of the input layers: it turns a folder, a folder
	/// tree, a list file, a segment list file, a key list file or an Access
	/// query into a list of images, one entry each, with the entry's ID,
	/// name, path, segment X, Y, W, H and, for a key list, ten keys.
	/// </summary>
	public class Input80 {

	/// <summary>
	/// Wraps the display: every message goes through it, and so does splitting a path into file
	/// name, folder and ID.
	/// </summary>
	internal Helper80.Helper80 f;
	/// <summary>
	/// State left by the list-file and folder-tree readers, which are built with this Input80; the
	/// list methods read their status and blocks back from here after each reader runs.
	/// </summary>
	internal abmInputLayerList abmil = new abmInputLayerList();
	/// <summary>
	/// The extension test used to filter folders, key-list lines and query rows.
	/// </summary>
	internal abmInputLayerImageFile abmif = new abmInputLayerImageFile();

	private string [] searchDirFiles;
	/// <summary>
	/// Parallel columns of the last list, one entry per returned path; setColumns replaces all
	/// seven together.
	/// </summary>
	private string [] ID, name, path, x, y, w, h;
	private abmInputLayerPathNameIDXYWHKey keyList; // the last list's keys; null for a list without keys

	public Input80(RichTextBox d) {
		f = new Helper80.Helper80(d);
	}

	/*****************************************************************
	 *
	 * The image files of one folder.
	 *
	 *****************************************************************/
	internal void setSearchDir(string dir) {
		// Directory.GetFiles looks only at the top folder, and the filter keeps only names with an
		// image extension.
		searchDirFiles = Array.FindAll(Directory.GetFiles(dir), abmif.imageStatus);
		// Ordinal sort compares character codes, so the order does not depend on culture and is
		// case-sensitive: "B.jpg" comes before "a.jpg".
		Array.Sort(searchDirFiles, StringComparer.Ordinal);
	}

	internal bool getSearchDirStatus() {
		// Null before the first setSearchDir, and empty when the folder has no image files; both
		// count as no files.
		return searchDirFiles != null && searchDirFiles.Length > 0;
	}

	internal string [] getSearchDirFiles() {
		return searchDirFiles;
	}

	/*****************************************************************
	 *
	 * The lists: absolute paths, null on failure.
	 *
	 *****************************************************************/
	internal string [] getDirList(string dir) {
		// Checked first because Directory.GetFiles throws on a missing folder.
		if(!Directory.Exists(dir)) {
			f.appendText("Directory, " + dir + ", does not exist!\n");
			return null;
		}
		setSearchDir(dir);
		if(!getSearchDirStatus()) {
			f.appendText("Directory, " + dir + ", has no image files!\n");
			return null;
		}
		return setEntries(searchDirFiles);
	}

	internal string [] getSubDirList(string dir) {
		// The search's status and collapsed file list are read back from abmil; when the status is
		// false this method returns null without adding a message of its own.
		new abmInputLayerLongSearch(this).setLongSearchDir(dir);
		if(!abmil.getLongSearchDirNameStatus()) {
			return null;
		}
		string [] files = abmil.getLongSeachDirFileListCollaped();
		// A search that ran but found no images is reported separately from a failed search.
		if(files.Length == 0) {
			f.appendText("Directory, " + dir + ", and its sub-directories have no image files!\n");
			return null;
		}
		return setEntries(files);
	}

	internal string [] getFileList(string file) {
		// The reader's blocks of paths are flattened in order into one list.
		new abmInputLayerFileBio2(this).setFileInput(file);
		if(!abmil.getFileInputNameStatus()) {
			return null;
		}
		List<string> files = new List<string>();
		foreach(string [] block in abmil.getFileInputList()) {
			files.AddRange(block);
		}
		// Compares the file's non-blank lines with the paths kept and reports the difference.
		reportSkipped(file, files.Count);
		return setEntries(files.ToArray());
	}

	internal string [] getFileSegmentList(string file) {
		// The reader is kept in a variable because its block arrays are read below, indexed by the
		// same block and position as abmil's path blocks.
		abmInputLayerFileSegmented reader = new abmInputLayerFileSegmented(this);
		reader.setFileInput(file);
		if(!abmil.getFileInputNameStatus()) {
			return null;
		}
		string [][] blocks = abmil.getFileInputList();
		List<string> files = new List<string>();
		List<string> [] columns = { new List<string>(), new List<string>(), new List<string>(), new List<string>(),
									  new List<string>(), new List<string>(), new List<string>() };
		// Column order ID, name, path, X, Y, W, H matches setColumns; the numeric segment values
		// are turned into strings.
		for(int b = 0; b < blocks.Length; b++) {
			for(int i = 0; i < blocks[b].Length; i++) {
				files.Add(blocks[b][i]);
				columns[0].Add(reader.blocksID[b][i]);
				columns[1].Add(reader.blocksName[b][i]);
				columns[2].Add(reader.blocksPath[b][i]);
				columns[3].Add("" + reader.blocksX[b][i]);
				columns[4].Add("" + reader.blocksY[b][i]);
				columns[5].Add("" + reader.blocksW[b][i]);
				columns[6].Add("" + reader.blocksH[b][i]);
			}
		}
		reportSkipped(file, files.Count);
		// setColumns is called directly instead of setEntries, so the reader's segments are kept
		// rather than zeroed; this also clears keyList.
		setColumns(columns[0].ToArray(), columns[1].ToArray(), columns[2].ToArray(),
			columns[3].ToArray(), columns[4].ToArray(), columns[5].ToArray(), columns[6].ToArray());
		return files.ToArray();
	}

	/// <summary>lines path \t ID \t x \t y \t w \t h \t key0 ... \t key9; lines without an image file are skipped</summary>
	internal string [] getFileSegmentKeyList(string file) {
		if(!File.Exists(file)) {
			f.appendText("Selected input file, " + file + ", does not exist!\n");
			return null;
		}
		pathNameIDXYWHKey pni = new pathNameIDXYWHKey();
		List<string> lines = new List<string>();
		List<string> files = new List<string>();
		// Each raw line goes through the segmented reader's relToAbs before parsing, so relative
		// paths are resolved first.
		foreach(string line in Array.ConvertAll(File.ReadAllLines(file), new abmInputLayerFileSegmented(this).relToAbs)) {
			if(line.Trim() == "") {
				continue;
			}
			pni.setData(line);
			// A line is kept only if the file exists and has an image extension; the whole line is
			// kept so the key list can parse ID, segment and keys from it.
			if(pni.getFileExist() && abmif.imageStatus(pni.getAbsolutePath())) {
				lines.Add(line);
				files.Add(pni.getAbsolutePath());
			} else {
				f.appendText("Skipped, no image file: " + line + "\n");
			}
		}
		if(files.Count == 0) {
			f.appendText("File, " + file + ", has no valid data!\n");
			return null;
		}
		// keyList is set only here; the data of this list is read through the _key getters, and
		// the seven plain columns are not set by this method.
		keyList = new abmInputLayerPathNameIDXYWHKey(this);
		keyList.setAbsoluetPath(lines.ToArray());
		return files.ToArray();
	}

	/// <summary>the query's first column is the image path</summary>
	internal string [] getAccessList(string db, string sql) {
		string [][] rows = readAccess(db, sql, 1);
		if(rows == null) {
			return null;
		}
		return setEntries(Array.ConvertAll(rows, r => r[0]));
	}

	/// <summary>the query's columns are the image path, ID, X, Y, W, H</summary>
	internal string [] getAccessSegmentList(string db, string sql) {
		string [][] rows = readAccess(db, sql, 6);
		if(rows == null) {
			return null;
		}
		// setEntries runs first and sets name and path from the file names; setColumns then reads
		// those fields as its second and third arguments. Query columns 1 to 5 replace ID and the
		// zeros. For example, the row {"C:\img\a.jpg","17","10","20","64","48"} gives ID 17, X 10,
		// Y 20, W 64, H 48.
		string [] files = setEntries(Array.ConvertAll(rows, r => r[0]));
		setColumns(Array.ConvertAll(rows, r => r[1]), name, path, Array.ConvertAll(rows, r => r[2]),
			Array.ConvertAll(rows, r => r[3]), Array.ConvertAll(rows, r => r[4]), Array.ConvertAll(rows, r => r[5]));
		return files;
	}

	private string [][] readAccess(string db, string sql, int nColumns) {
		List<string []> rows = new List<string []>();
		const string provider = "Microsoft.Jet.OLEDB.4.0";
		try {
			// asked first: a connection made without the provider cannot even be finalized on Mono
			if(new OleDbEnumerator().GetElements().Select("SOURCES_NAME = '" + provider + "'").Length == 0) {
				throw new InvalidOperationException("the OLE DB provider " + provider + " is not installed");
			}
			using(OleDbConnection connection = new OleDbConnection("Provider=" + provider + ";Data Source=" + db)) {
				connection.Open();
				using(OleDbDataReader reader = new OleDbCommand(sql, connection).ExecuteReader()) {
					while(reader.Read()) {
						string [] row = new string [nColumns];
						for(int i = 0; i < nColumns; i++) {
							// Concatenating with "" turns DBNull into an empty string and numbers
							// into text. A query with fewer than nColumns columns makes GetValue
							// throw, which fails the whole read through the catch.
							row[i] = ("" + reader.GetValue(i)).Trim();
						}
						if(File.Exists(row[0]) && abmif.imageStatus(row[0])) {
							rows.Add(row);
						} else {
							f.appendText("Skipped, no image file: " + row[0] + "\n");
						}
					}
				}
			}
		}
		catch(Exception e) {
			// Any exception (missing provider, failed open, bad SQL) gives null, and rows read so
			// far are discarded.
			f.appendText("Access database, " + db + ", cannot be read: " + e.Message + "\n");
			return null;
		}
		// Rows that all failed the image check still end in null, with the query named.
		if(rows.Count == 0) {
			f.appendText("Query, " + sql + ", gives no image files!\n");
			return null;
		}
		return rows.ToArray();
	}

	/// <summary>the entries of whole image files: ID, name and path from the file name, no segment</summary>
	private string [] setEntries(string [] files) {
		int n = files.Length;
		// One "0" array is shared by the X, Y, W and H columns.
		string [] zero = new string [n];
		for(int i = 0; i < n; i++) {
			zero[i] = "0";
		}
		// ID comes from the file name, not the full path; path holds the folder.
		setColumns(Array.ConvertAll(files, s => f.getIDFromFileName(f.getFileName(s))),
			Array.ConvertAll(files, f.getFileName), Array.ConvertAll(files, f.getDirectory), zero, zero, zero, zero);
		return files;
	}

	private void setColumns(string [] ID1, string [] name1, string [] path1, string [] x1, string [] y1, string [] w1, string [] h1) {
		ID = ID1; name = name1; path = path1;
		x = x1; y = y1; w = w1; h = h1;
		// Any plain list makes the key getters return null until the next key list file.
		keyList = null;
	}

	private void reportSkipped(string file, int n) {
		// Re-reads the file and counts its non-blank lines: 10 lines with 7 paths kept reports "3
		// entries … skipped"; nothing is written when none are missing.
		int lines = Array.FindAll(File.ReadAllLines(file), s => s.Trim() != "").Length;
		if(lines > n) {
			f.appendText((lines - n) + " entries of " + file + " skipped: no such image file!\n");
		}
	}

	/*****************************************************************
	 *
	 * The entries of the last list.
	 *
	 *****************************************************************/
	internal string [] getID() { return ID; }
	internal string [] getName() { return name; }
	internal string [] getPath() { return path; }
	internal string [] getX() { return x; }
	internal string [] getY() { return y; }
	internal string [] getW() { return w; }
	internal string [] getH() { return h; }

	/// <summary>
	/// Each _key getter returns null unless the last list came from getFileSegmentKeyList.
	/// </summary>
	internal string [] getID_key() { return keyList == null ? null : keyList.getImageID(); }
	internal string [] getName_key() { return keyList == null ? null : keyList.getImageName(); }
	internal string [] getPath_key() { return keyList == null ? null : keyList.getImagePath(); }
	internal string [] getX_key() { return keyList == null ? null : keyList.getImageX(); }
	internal string [] getY_key() { return keyList == null ? null : keyList.getImageY(); }
	internal string [] getW_key() { return keyList == null ? null : keyList.getImageW(); }
	internal string [] getH_key() { return keyList == null ? null : keyList.getImageH(); }
	internal string [] getkey0_key() { return keyList == null ? null : keyList.getKey0(); }
	internal string [] getkey1_key() { return keyList == null ? null : keyList.getKey1(); }
	internal string [] getkey2_key() { return keyList == null ? null : keyList.getKey2(); }
	internal string [] getkey3_key() { return keyList == null ? null : keyList.getKey3(); }
	internal string [] getkey4_key() { return keyList == null ? null : keyList.getKey4(); }
	internal string [] getkey5_key() { return keyList == null ? null : keyList.getKey5(); }
	internal string [] getkey6_key() { return keyList == null ? null : keyList.getKey6(); }
	internal string [] getkey7_key() { return keyList == null ? null : keyList.getKey7(); }
	internal string [] getkey8_key() { return keyList == null ? null : keyList.getKey8(); }
	internal string [] getkey9_key() { return keyList == null ? null : keyList.getKey9(); }

	}// END of class Input80

	/// <summary>
	/// abmInputLayerList holds the state of the input layers: the list
	/// file and its blocks, and the long (folder tree) search.
	/// </summary>
	internal class abmInputLayerList {

	/// <summary>
	/// Set by the list-file readers; the list methods return null when it is false.
	/// </summary>
	private bool fileInputNameStatus;
	private int fileInputPointer;
	private string fileInputName;
	private string [][] fileInputList;
	private bool longSearchDirNameStatus;
	private string longSearchDirName;
	private string [] longSearchDirList;
	private string [][] longSeachDirFileList;
	private string [] longSeachDirFileListCollaped;

	public bool getFileInputNameStatus() { return fileInputNameStatus; }
	public void setFileInputNameStatus(bool b) { fileInputNameStatus = b; }
	public void setFileInputPointer(int i) { fileInputPointer = i; }
	public void setFileInputName(string s) { fileInputName = s; }
	public string [][] getFileInputList() { return fileInputList; }
	public void setFileInputList(string [][] s) { fileInputList = s; }
	public bool getLongSearchDirNameStatus() { return longSearchDirNameStatus; }
	public void setLongSearchDirNameStatus(bool b) { longSearchDirNameStatus = b; }
	public void setLongSearchDirName(string s) { longSearchDirName = s; }
	public string [] getLongSearchDirList() { return longSearchDirList; }
	public void setLongSearchDirList(string [] s) { longSearchDirList = s; }
	public string [][] getLongSeachDirFileList() { return longSeachDirFileList; }
	public void setLongSeachDirFileList(string [][] s) { longSeachDirFileList = s; }
	public string [] getLongSeachDirFileListCollaped() { return longSeachDirFileListCollaped; }
	public void setLongSeachDirFileListCollaped(string [] s) { longSeachDirFileListCollaped = s; }
	}

	/// <summary>
	/// abmInputLayerImageFile tells an image file by its extension.
	/// </summary>
	internal class abmInputLayerImageFile {

	private static readonly string [] extensions = { ".jpg", ".jpeg", ".gif", ".bmp", ".png", ".tif", ".tiff" };

	public bool imageStatus(string s) {
		// The extension is lowercased with the invariant culture, so ".JPG" matches; a name
		// without an extension gives "" and is rejected.
		return Array.IndexOf(extensions, Path.GetExtension(s).ToLowerInvariant()) >= 0;
	}
	}
}
