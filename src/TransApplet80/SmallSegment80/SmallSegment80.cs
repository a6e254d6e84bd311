/*
 * Searches a source bitmap for regions that resemble a key bitmap. An image-target list cuts the
 * source into windows, and the window size is set from the key's width and height. Each window
 * gets a signature, which one of the pluggable filters compares with the key's signature; windows
 * whose first score is positive are collected, with their positions, into a Results_1N.
 * SmallSegment80 is the public entry point and forwards to a SmallSegmentLayer, whose fields carry
 * the run's state in order: init fills the segment arrays, keySignature sets sig1, each loop pass
 * sets sig2 and temp_1N, and loopResult appends. The large-image path crops each window from the
 * source only when it is needed, and afterwards drops hits that overlap an already kept hit by
 * more than 50 percent.
 */
namespace Peldador.TransApplet80.SmallSegment80 {

    using Peldador.TransApplet80.Helper80;
    using Peldador.TransApplet80.BioFilter80;
    using Peldador.TransApplet80.ImageSignature80;
    using Peldador.TransApplet80.ImageSignatureFilter80;
    using Peldador.TransApplet80.ImageTargetList80;
    using Peldador.TransApplet80.NeuralFilter80;
    using Peldador.TransApplet80.Results_1N80;
    using Peldador.TransApplet80.UnsupervisedFilter80;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Facade that owns the output box, the message window, the target list and the layer that runs
    /// the searches. A filter must be installed through its setter before the matching find call,
    /// otherwise that call logs a message and returns null.
    /// </summary>
    public class SmallSegment80 : I_SmallSegment80 {

        internal RichTextBox display;
        internal MessageWindow msg;
        /// <summary>
        /// Built with a back-reference to this object, so the layer can reach msg, imgList and the
        /// NX/NY getters.
        /// </summary>
        internal SmallSegmentLayer myLayer;
        /// <summary>
        /// Shares the same RichTextBox as msg. The layer reads it only inside its init methods, so
        /// building it after myLayer is harmless.
        /// </summary>
        internal ImageTargetList80 imgList;

        public SmallSegment80(RichTextBox display1) {
            display = display1;
            msg = new MessageWindow(display);
            myLayer = new SmallSegmentLayer(this);
            imgList = new ImageTargetList80(display);
        }

        /// <summary>
        /// Grid settings go straight to the target list, and the layer later reads them back
        /// through getNX/getNY.
        /// </summary>
        public bool setData(int NX1, int NY1) {
            return imgList.setData(NX1, NY1);
        }

          public int getNX() {
           return imgList.getNX();
        }

        public int getNY() {
            return imgList.getNY();
        }

        /// <summary>
        /// Any window set here is replaced during a search, because every init method calls
        /// setWindow with the key's own width and height.
        /// </summary>
        public bool setWindow(int x1, int y1) {
            return imgList.setWindow(x1, y1);
        }

        public int getWindowX() {
            return imgList.getWindowX();
        }

        public int getWindowY() {
            return imgList.getWindowY();
        }

        /// <summary>
        /// A null filter is rejected with false, and the previously installed filter stays in
        /// place; the other three setters follow the same rule.
        /// </summary>
        public bool setImageSignatureFilter(ImageSignatureFilter sigF1) {
            if (sigF1 == null) {
                return false;
            }

            myLayer.sigFilter = sigF1;

            return true;
        }

        public bool setUnsupervisedFilter(UnsupervisedFilter usf1) {
            if (usf1 == null) {
                return false;
            }

            myLayer.usf = usf1;

            return true;
        }

        public bool setBioFilter(BioFilter biof1) {
            if (biof1 == null) {
                return false;
            }

            myLayer.biof = biof1;

            return true;
        }

        public bool setNeuralFilter(NeuralFilter nnf1) {
            if (nnf1 == null) {
                return false;
            }

            myLayer.nnf = nnf1;

            return true;
        }

        /// <summary>
        /// Each find method returns the layer's result object, or null when filter checking,
        /// initialisation, key signing or any segment step fails.
        /// </summary>
        public Results_1N findmatch11_Unsupervised(Bitmap bKey, Bitmap bSource, string ID, string path, string name) {
            return myLayer.findmatch11_Unsupervised(bKey, bSource, ID, path, name);
        }

        public Results_1N findmatch11_BioFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name) {
            return myLayer.findmatch11_BioFilter(bKey, bSource, ID, path, name);
        }

        public Results_1N findmatch11_NeuralFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name) {
            return myLayer.findmatch11_NeuralFilter(bKey, bSource, ID, path, name);
        }

        /// <summary>
        /// This overload also shows each segment in the given PictureBox while the search runs.
        /// </summary>
        public Results_1N findmatch11_NeuralFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name, PictureBox p) {
            return myLayer.findmatch11_NeuralFilter(bKey, bSource, ID, path, name, p);
        }

        /// <summary>
        /// Large-image variant: windows are cropped from bSource one at a time instead of being
        /// extracted up front, and overlapping hits are removed before returning.
        /// </summary>
        public Results_1N findmatch11_NeuralFilter_LargeImage(Bitmap bKey, Bitmap bSource, string ID, string path, string name, PictureBox p) {
            return myLayer.findmatch11_NeuralFilter_LargeImage(bKey, bSource, ID, path, name, p);
        }
    }

    /// <summary>
    /// Holds the state shared by every layer level: the back-reference, the four filters, the
    /// accumulated and per-segment results, the print switch and the overlap helper.
    /// </summary>
    internal class SmallSegmentLayerData {

        internal SmallSegment80 a;
        internal ImageSignatureFilter sigFilter;
        internal UnsupervisedFilter usf;
        internal BioFilter biof;
        internal NeuralFilter nnf;
        /// <summary>
        /// Accumulates the accepted matches of the current search; each init method replaces it
        /// with an empty instance.
        /// </summary>
        internal Results_1N results_1N;
        /// <summary>
        /// The 1:1 result of the most recent segment comparison; loopResult reads only its first
        /// score.
        /// </summary>
        internal Results_1N temp_1N;
        /// <summary>
        /// When true, the file names, signatures and overlap details are written to the message
        /// window; it starts out false.
        /// </summary>
        internal bool canPrint;
        internal PictureBox pictureBox1;
        /// <summary>
        /// Computes the overlap percentage used to thin out the large-image results.
        /// </summary>
        internal Overlap ov = new Overlap();

        internal SmallSegmentLayerData(SmallSegment80 a1) {
            a = a1;
        }
    }

    /// <summary>
    /// Performs the per-step work of a search: initialising the segment lists, signing the key,
    /// signing each segment through a temporary JPEG file, comparing the two and recording hits.
    /// </summary>
    internal class SmallSegmentLayerLow : SmallSegmentLayerData {

        internal Bitmap bTemp;
        /// <summary>
        /// NX and NY are copied from the target list at init and written straight back to it.
        /// </summary>
        internal int NX;
        internal int NY;        
        /// <summary>
        /// Segment bitmaps from the target list; index i here matches index i in the x, y, w and h
        /// arrays.
        /// </summary>
        internal Bitmap[] bArray;

        internal string[] sArray;    // Directory Strings of the Extracted target images
        internal Bitmap sArrayImage; // When NX is large, do not extract the targets out, instead, store into this image.
                                  
        /// <summary>
        /// Parallel lists of each segment's left, top, width and height in source pixels;
        /// loopResult copies them into the results, and the large path uses them for cropping.
        /// </summary>
        internal int[] xArray;
        internal int[] yArray;
        internal int[] wArray;
        internal int[] hArray;

        /// <summary>
        /// Signature of the key, set once per search and reused for every segment.
        /// </summary>
        internal ImageSignature80 sig1;
        /// <summary>
        /// Signature of the current segment, replaced on each loop pass.
        /// </summary>
        internal ImageSignature80 sig2;
        /// <summary>
        /// Folder of the running executable with a trailing separator; the "temp" subfolder under
        /// it receives all the JPEG files.
        /// </summary>
        internal string softwareDir = Application.StartupPath + Path.DirectorySeparatorChar;
        /// <summary>
        /// Rotating counter behind getTempString, which limits the segment files to ten names.
        /// </summary>
        private int tempFileCount = 0;
        
        /// <summary>
        /// Creates the temp folder up front; Directory.CreateDirectory does nothing when the folder
        /// already exists.
        /// </summary>
        internal SmallSegmentLayerLow(SmallSegment80 a1) : base(a1) { Directory.CreateDirectory(softwareDir + "temp"); }

        /// <summary>
        /// Prepares an in-memory search: hands the source and the key-sized window to the target
        /// list, then takes the extracted bitmaps and their rectangles. A missing list, or any
        /// exception such as a null key, is logged and reported as false.
        /// </summary>
        internal bool init(Bitmap bKey, Bitmap bSource) {
            try {
                NX = a.getNX();
                NY = a.getNY();
                a.imgList.setData(NX, NY);
                a.imgList.setBitmap(bSource);
                // The window takes the key's dimensions, e.g. a 40x30 key sets a 40x30 window.
                int WindowX = bKey.Width;
                int WindowY = bKey.Height;
                a.imgList.setWindow(WindowX, WindowY);
                bArray = a.imgList.getImageList();
                xArray = a.imgList.getXList();
                yArray = a.imgList.getYList();
                wArray = a.imgList.getWList();
                hArray = a.imgList.getHList();

                // Only the bitmap list is tested; the coordinate arrays are assumed to match it.
                if (bArray == null) {
                    a.msg.appendText("Empty Array!\n");
                    return false;
                }

                // A fresh result object is built per search so that hits from an earlier run do
                // not carry over.
                results_1N = null;
                results_1N = new Results_1N();

                return true;
            }

            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }
        
        /// <summary>
        /// File-based variant: the target list writes each segment into the temp folder under the
        /// base name "Temp" and returns the file paths in sArray.
        /// </summary>
        internal bool initLarge_old(Bitmap bKey, Bitmap bSource) {
            string directory = softwareDir + "temp" + Path.DirectorySeparatorChar;
            string curFileName = "Temp";

            try {
                NX = a.getNX();
                NY = a.getNY();
                a.imgList.setData(NX, NY);
                a.imgList.setBitmap(bSource);
                int WindowX = bKey.Width;
                int WindowY = bKey.Height;
                a.imgList.setWindow(WindowX, WindowY);
                sArray = a.imgList.getImageListLarge(directory, curFileName); // store in directory
                xArray = a.imgList.getXList();
                yArray = a.imgList.getYList();
                wArray = a.imgList.getWList();
                hArray = a.imgList.getHList();

                if (sArray == null) {
                    a.msg.appendText("Empty Array!\n");
                    return false;
                }

                results_1N = null;
                results_1N = new Results_1N();

                return true;
            }

            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Prepares a large-image search: only the rectangles are taken from the target list, and
        /// getCurrentSignaturesLarge crops each segment from bSource later.
        /// </summary>
        internal bool initLarge(Bitmap bKey, Bitmap bSource) {
            try {
                NX = a.getNX();
                NY = a.getNY();
                a.imgList.setData(NX, NY);
                a.imgList.setBitmap(bSource);
                int WindowX = bKey.Width;
                int WindowY = bKey.Height;
                a.imgList.setWindow(WindowX, WindowY);
                
                // Store the results into the xArray and yArray for segmentation below
                // Extract each time when in use
                a.imgList.getImageListLarge();  

                xArray = a.imgList.getXList();
                yArray = a.imgList.getYList();
                wArray = a.imgList.getWList();
                hArray = a.imgList.getHList();

                // xArray stands in for the segment list here, because no bitmaps are kept.
                if (xArray == null) {
                    a.msg.appendText("Empty Array!\n");
                    return false;
                }

                results_1N = null;
                results_1N = new Results_1N();

                return true;
            }

            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Computes sig1: the key is saved as a JPEG under a time-based name in the temp folder,
        /// reloaded and signed, so the key goes through the same JPEG round trip as each segment.
        /// Fails with a message when no signature filter is set, the folder is missing, the key is
        /// null or an exception occurs.
        /// </summary>
        internal bool keySignature(Bitmap bKey) {
            if (sigFilter == null) {
                a.msg.setText("Please set the Signature filter!\n");
                return false;
            }

            bTemp = null;
            string name = "";

            try {
                // With fileType fixed at 0, the file branch is the one that runs.
                int fileType = 0 ;  // 0 for FILE file exity; 1 for non-file memory
                if (fileType == 0) {
                    name = getKeyString();
                           
                    if (Directory.Exists(softwareDir + "temp" + Path.DirectorySeparatorChar) == false) {
                        a.msg.appendText("Folder, " + name + " does not exist!\n");
                        return false;
                    }

                    if (canPrint) {
                        a.msg.appendText("Save to " + name + "\n");
                    }

                    if (bKey == null) {
                        a.msg.appendText("Key image is invalid!\n");
                        return false;
                    }

                    // The name depends only on hour, minute and second, so a retry yields a
                    // different name only after the clock's second has advanced; the loop waits
                    // until the name is free.
                    while (File.Exists(name)) {
                        name = getKeyString();
                    }    // re-try until the name does not conflict with any file name

                    bKey.Save(name, System.Drawing.Imaging.ImageFormat.Jpeg);

                    // The signature is taken from the decoded JPEG file, not from bKey itself; the
                    // labels "key" and the zeros are the arguments passed to getSignature.
                    sig1 = sigFilter.getSignature(new Bitmap(name), "key", "key", "key", 0, 0, 0, 0);
                }

                else if (fileType == 1) {
                    sig1 = sigFilter.getSignature(new Bitmap(bKey), "key", "key", "key", 0, 0, 0, 0);
                }

                if (canPrint) {
                    a.msg.appendText(sig1.toString() + "\n");
                }

                return true;
            }
                            
            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n" + name + "\n");
                return false;
            }
        }

        /// <summary>
        /// Builds names like temp/key_14_5_9.jpg from the current time; the parts are not
        /// zero-padded.
        /// </summary>
        private string getKeyString() {
            string name = softwareDir + "temp" + Path.DirectorySeparatorChar + "key_"
                        + DateTime.Now.Hour + "_"
                        + DateTime.Now.Minute + "_"
                        + DateTime.Now.Second + ".jpg";
            return name;
        }

        /// <summary>
        /// Clears the message window on every tenth segment (i = 0, 10, 20, ...) to keep the log
        /// short. It always returns true.
        /// </summary>
        internal bool loopInit(int i) {
            if (i % 10 == 0) {
                a.msg.setText("");
            }

            return true;
        }

        /// <summary>
        /// Signs segment i into sig2: it writes bArray[i] to a rotating temp JPEG, reloads it and
        /// signs the decoded image. The segment count and index are passed as the labels, e.g.
        /// "25", "3", "3" for segment 3 of 25.
        /// </summary>
        internal bool getCurrentSignatures(int i) 
        {
            try {
                sig2 = null;
                string name;
                int fileType = 0;  // 0 for FILE; 1 for non-file memory; 2 for under different einames,
                if (fileType == 0) {
                    // The name is taken before the checks, so even a failed call advances the
                    // rotating counter.
                    name = getTempString(i);

                    if (Directory.Exists(softwareDir + "temp" + Path.DirectorySeparatorChar) == false) {
                        a.msg.appendText("Folder, " + name + " does not exist!\n");
                        return false;
                    }

                    if (canPrint) {
                        a.msg.appendText("Save to " + name + "\n");
                    }

                    // A null segment stops the whole search, because the caller returns null on
                    // false.
                    if (bArray[i] == null) {
                        a.msg.appendText("Image is null!\n");
                        return false;
                    }

                    bArray[i].Save(name, System.Drawing.Imaging.ImageFormat.Jpeg);

                    // The using block disposes the reloaded bitmap right after signing. GDI+ keeps
                    // a file locked while a Bitmap loaded from it is alive, so disposing lets the
                    // same slot name be overwritten ten calls later.
                    using (Bitmap b = new Bitmap(name)) sig2 = sigFilter.getSignature(b, "" + (bArray.Length), "" + i, "" + i, 0, 0, 0, 0);
                }

                else if (fileType == 1) {
                    sig2 = sigFilter.getSignature(new Bitmap(bArray[i], bArray[i].Width, bArray[i].Height), "" + (bArray.Length), "" + i, "" + i, 0, 0, 0, 0);
                }
                else {
                    sig2 = sigFilter.getSignature(bArray[i], "" + (bArray.Length), "" + i, "" + i, 0, 0, 0, 0);
                }

                // sig1 is printed again next to each segment so the two signatures can be compared
                // line by line.
                if (canPrint) {
                    a.msg.appendText(sig1.toString() + "\n");
                    a.msg.appendText(sig2.toString() + "\n");
                }

                return true;
            }
            
            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Same as the other overload, but it also shows the segment in p.
        /// </summary>
        internal bool getCurrentSignatures(int i, PictureBox p) {
            try {
                sig2 = null;
                string name;
                int fileType = 0;  // 0 for FILE; 1 for non-file memory; 2 for under different einames,
                if (fileType == 0) {
                    name = getTempString(i); 

                    if (Directory.Exists(softwareDir + "temp" + Path.DirectorySeparatorChar) == false) {
                        a.msg.appendText("Folder, " + name + " does not exist!\n");
                        return false;
                    }

                    if (canPrint) {
                        a.msg.appendText("Save to " + name + "\n");
                    }

                    if (bArray[i] == null) {
                        a.msg.appendText("Image is null!\n");
                        return false;
                    }

                    bArray[i].Save(name, System.Drawing.Imaging.ImageFormat.Jpeg);

                    // The PictureBox receives the segment bitmap itself, not a copy.
                    p.Image = bArray[i];

                    using (Bitmap b = new Bitmap(name)) sig2 = sigFilter.getSignature(b, "" + (bArray.Length), "" + i, "" + i, 0, 0, 0, 0);
                }

                else if (fileType == 1) {
                    sig2 = sigFilter.getSignature(new Bitmap(bArray[i], bArray[i].Width, bArray[i].Height), "" + (bArray.Length), "" + i, "" + i, 0, 0, 0, 0);
                }
                else {
                    sig2 = sigFilter.getSignature(bArray[i], "" + (bArray.Length), "" + i, "" + i, 0, 0, 0, 0);
                }

                if (canPrint) {
                    a.msg.appendText(sig1.toString() + "\n");
                    a.msg.appendText(sig2.toString() + "\n");
                }

                return true;
            }
            
            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Signs segment i for the large path: it crops the rectangle from bSource into
        /// sArrayImage, shows a clone in p, saves the crop as a rotating temp JPEG, then reloads
        /// and signs it. The total label is xArray.Length because no bitmap list exists here.
        /// </summary>
        internal bool getCurrentSignaturesLarge(int i, PictureBox p, Bitmap bSource) {
            try {

                sig2 = null;
                // Cleared first so that a crop which never assigned an image is caught by the null
                // test below.
                sArrayImage = null;

                int xStart = xArray[i];
                int yStart = yArray[i];
                int xLength = wArray[i];
                int yLength = hArray[i];
                getCurrentImage(i, xStart, yStart, xLength, yLength, bSource);
                
                if (sArrayImage == null) {
                    return false;
                }

                p.Image = null;
                // The PictureBox gets its own clone, so it keeps a separate bitmap from the next
                // call's sArrayImage.
                p.Image = (Bitmap)sArrayImage.Clone();

                // The index argument does not affect the name; only the rotating counter does.
                string tempString = getTempString(i);
                sArrayImage.Save(tempString, System.Drawing.Imaging.ImageFormat.Jpeg);
                
                using (Bitmap b = new Bitmap(tempString)) sig2 = sigFilter.getSignature(b, "" + (xArray.Length), "" + i, "" + i, 0, 0, 0, 0);

                if (canPrint) {
                    a.msg.appendText(sig1.toString() + "\n");
                    a.msg.appendText(sig2.toString() + "\n");
                }

                return true;
            }
            
            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Loads segment i from the file path stored by initLarge_old, shows a second copy in p and
        /// signs the loaded bitmap directly. There is no JPEG re-save here, since the file already
        /// exists.
        /// </summary>
        internal bool getCurrentSignaturesLarge_old(int i, PictureBox p) {
            string name = sArray[i];
            try {
                sig2 = null;

                if (Directory.Exists(softwareDir + "temp" + Path.DirectorySeparatorChar) == false) {
                    a.msg.appendText("Folder, " + name + " does not exist!\n");
                    return false;
                }

                if (canPrint) {
                    a.msg.appendText("Save to " + name + "\n");
                }

                if (!File.Exists(name)) {
                    a.msg.appendText("Image is null: " + name + "\n");
                    return false;
                }

                sArrayImage = null;
                // Two separate Bitmap objects are made from the same file: one to sign and one to
                // display.
                sArrayImage = new Bitmap(name);
                p.Image = null;
                p.Image = new Bitmap(name);

                sig2 = sigFilter.getSignature(sArrayImage, "" + (sArray.Length), "" + i, "" + i, 0, 0, 0, 0);

                if (canPrint) {
                    a.msg.appendText(sig1.toString() + "\n");
                    a.msg.appendText(sig2.toString() + "\n");
                }
                
                return true;
            }

            catch (Exception e) {
                a.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Cycles through ten names: the counter starts at 0, so the first call yields temp_1.jpg,
        /// the ninth temp_9.jpg, the tenth temp_0.jpg, and the eleventh temp_1.jpg again.
        /// </summary>
        private string getTempString(int i) {
            this.tempFileCount = (tempFileCount + 1) % 10;
            string name = softwareDir + "temp" + Path.DirectorySeparatorChar + "temp_" +
                                  tempFileCount +
                                  ".jpg";
            return name;
        }

        /// <summary>
        /// Combines the current hour, minute and second with the index, so names differ between
        /// indexes within the same second.
        /// </summary>
        private string getTempString1(int i) {
            string name = softwareDir + "temp" + Path.DirectorySeparatorChar + "temp_"
                                      + DateTime.Now.Hour + "_"
                                      + DateTime.Now.Minute + "_"
                                      + DateTime.Now.Second + "_"
                                      + i + ".jpg";
            return name;
        }
            
        /// <summary>
        /// Compares the current segment's signature with the key's, in the order (segment, key),
        /// and stores the outcome in temp_1N. It always returns true, so failures only show up as
        /// exceptions or a null temp_1N.
        /// </summary>
        internal bool matchCurrentSegment_Unsupervised(int i) {
            temp_1N = usf.findMatch11(sig2, sig1);
            return true;
        }

        /// <summary>
        /// Records segment i when the comparison's first score is positive. The score and the
        /// segment's rectangle are appended as strings to the parallel lists in results_1N,
        /// together with the caller's path and name.
        /// </summary>
        internal bool loopResult(int i, string ID, string path, string name) {
            // A score string that is not an integer makes int.Parse throw; nothing here or in the
            // find methods catches it.
            int score = int.Parse(temp_1N.getScore(0));
            // Example: a score of 73 is recorded as "73", while 0 or any negative score is
            // skipped.
            if (score > 0) {  // > the threshold
                results_1N.addScore("" + score);
                results_1N.addX("" + xArray[i]);
                results_1N.addY("" + yArray[i]);
                results_1N.addW("" + wArray[i]);
                results_1N.addH("" + hArray[i]);
                // The ID is suffixed with the segment index, e.g. ID "A" at segment 4 becomes
                // "A_4".
                results_1N.addImageID(ID + "_" + i);
                results_1N.addImagePath(path);
                results_1N.addImageName(name);
            }

            return true;
        }

        /// <summary>
        /// Same contract as the unsupervised matcher, using the BioFilter.
        /// </summary>
        internal bool matchCurrentSegment_BioFilter(int i) {
            temp_1N = biof.findMatch11(sig2, sig1);
            return true;
        }

        /// <summary>
        /// Same contract as the unsupervised matcher, using the NeuralFilter; every neural search
        /// path uses it.
        /// </summary>
        internal bool matchCurrentSegment_NeuralFilter(int i) {
            temp_1N = nnf.findMatch11(sig2, sig1);
            return true;
        }

        Graphics g;

        /// <summary>
        /// Copies the window at (xStart, yStart) of size xLength by yLength from bSource into a new
        /// bitmap stored in sArrayImage.
        /// </summary>
        private bool getCurrentImage(int index, int xStart, int yStart, int xLength, int yLength, Bitmap bSource) {

            if ((xLength == bSource.Width) && (yLength == bSource.Height)) {
                sArrayImage = (Bitmap)bSource.Clone();
            }

            // A fresh bitmap of the window size is allocated for each call and becomes
            // sArrayImage.
            sArrayImage = new Bitmap(xLength, yLength);
            g = Graphics.FromImage(sArrayImage);

            if (g == null) {
                a.msg.appendText("Graphics fails!\n");
                return false;
            }

            // The first rectangle is where the pixels land in the new bitmap (its full area), and
            // the second picks the window inside bSource. DrawImage takes destination before
            // source, e.g. a window at (120, 80) of size 40x30 is copied into (0, 0, 40, 30).
            Rectangle srcRect = new Rectangle(0, 0, xLength, yLength);                    // Target
            Rectangle destRect = new Rectangle(xStart, yStart, xLength, yLength);         // Source
            g.DrawImage(bSource, srcRect, destRect, GraphicsUnit.Pixel);

            return true;
        }

    }

    /// <summary>
    /// Top layer that runs the search loops, one find method per filter kind, plus the overlap
    /// pruning of the large-image search.
    /// </summary>
    internal class SmallSegmentLayer : SmallSegmentLayerLow {

        /// <summary>
        /// Sorted copy of the raw hits, used as the source list while the pruned results_1N is
        /// rebuilt.
        /// </summary>
        internal Results_1N tempSort;
        /// <summary>
        /// Overlap limit in percent: a hit whose overlap with a kept hit is strictly greater than
        /// this is dropped.
        /// </summary>
        private int percentCut = 50;

        internal SmallSegmentLayer(SmallSegment80 a1) : base(a1) { }

        /// <summary>
        /// Runs the unsupervised search over every extracted segment: init, key signature, then for
        /// each segment loopInit, sign, compare and record. Hits are returned in segment order,
        /// without sorting.
        /// </summary>
        internal Results_1N findmatch11_Unsupervised(Bitmap bKey, Bitmap bSource, string ID, string path, string name) {
            if (usf == null) {
                a.msg.appendText("0. No Unsupervised Filter!\n");
                return null;
            }

            // init must run before keySignature, because it resets results_1N and fills bArray,
            // which the loop bound depends on.
            bool b = init(bKey, bSource);

            if (!b) {
                a.msg.appendText("1. Initialization Fails!\n");
                return null;
            }

            b = keySignature(bKey);

            if (!b) {
                a.msg.appendText("2. Key signature Fails!\n");
                return null;
            }

            // bArray.Length bounds the loop, while loopResult indexes xArray through hArray, so
            // the target list must return lists of equal length.
            for (int i = 0; i < bArray.Length; i++) {
                b = loopInit(i);

                if (!b) {
                    a.msg.appendText("3. Loop Initialization Fails!\n");
                    return null;
                }

                b = getCurrentSignatures(i);

                if (!b) {
                    a.msg.appendText("4. Unsupervised Signature " + i + " Fails!\n");
                    return null;
                }

                b = matchCurrentSegment_Unsupervised(i);

                if (!b) {
                    a.msg.appendText("5. Match segment " + i + " Fails!\n");
                    return null;
                }

                // A null comparison result is logged and the loop goes on to the next segment,
                // instead of aborting.
                if (temp_1N == null) {
                    a.msg.appendText("Null Results!\n");
                }

                else if (temp_1N.getStatus()) {
                    b = loopResult(i, ID, path, name);

                    if (!b) {
                        a.msg.appendText("5. Loop Result Fails!\n");
                        return null;
                    }
                }
            }

            // Returns the hits in segment order; an empty result object means no segment scored
            // above zero.
            return results_1N;
        }

        /// <summary>
        /// Same flow as the unsupervised search, but it also refuses to run when the BioFilter
        /// reports that it is not trained.
        /// </summary>
        internal Results_1N findmatch11_BioFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name) {
            if (biof == null) {
                a.msg.appendText("0. No BioFilter Filter!\n");
                return null;
            }

            if (!biof.isTrained()) {
                a.msg.appendText("0. BioFilter Not Trained!\n");
                return null;
            }

            bool b = init(bKey, bSource);

            if (!b) {
                a.msg.appendText("1. Initialization Fails!\n");
                return null;
            }

            b = keySignature(bKey);

            if (!b) {
                a.msg.appendText("2. Key signature Fails!\n");
                return null;
            }

            for (int i = 0; i < bArray.Length; i++) {
                b = loopInit(i);
                if (!b) {
                    a.msg.appendText("3. Loop Initialization Fails!\n");
                    return null;
                }

                b = getCurrentSignatures(i);
                if (!b) {
                    a.msg.appendText("4. BioFilter Signature " + i + " Fails!\n");
                    return null;
                }

                b = matchCurrentSegment_BioFilter(i);
                if (!b) {
                    a.msg.appendText("4. Match segment " + i + " Fails!\n");
                    return null;
                }

                if (temp_1N == null) {
                    a.msg.appendText("Null Results!\n");
                }

                else if (temp_1N.getStatus()) {
                    b = loopResult(i, ID, path, name);

                    if (!b) {
                        a.msg.appendText("5. Loop Result Fails!\n");
                        return null;
                    }
                }
            }

            return results_1N;
        }

        /// <summary>
        /// Neural search over the extracted segments; unlike the unsupervised and BioFilter
        /// searches, it returns results_1N after passing it through sort.
        /// </summary>
        internal Results_1N findmatch11_NeuralFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name) {
            if (nnf == null) {
                a.msg.appendText("0. No NeuralFilter Filter!\n");
                return null;
            }

            bool b = init(bKey, bSource);

            if (!b) {
                a.msg.appendText("1. Initialization Fails!\n");
                return null;
            }

            b = keySignature(bKey);

            if (!b) {
                a.msg.appendText("2. Key signature Fails!\n");
                return null;
            }

            for (int i = 0; i < bArray.Length; i++) {
                b = loopInit(i);

                if (!b) {
                    a.msg.appendText("3. Loop Initialization Fails!\n");
                    return null;
                }

                b = getCurrentSignatures(i);

                if (!b) {
                    a.msg.appendText("4. NeuralFilter Signature " + i + " of " + bArray.Length + " Fails!\n");
                    return null;
                }

                b = matchCurrentSegment_NeuralFilter(i);

                if (!b) {
                    a.msg.appendText("4. Match segment " + i + " Fails!\n");
                    return null;
                }

                if (temp_1N == null) {
                    a.msg.appendText("Null Results!\n");
                }

                else if (temp_1N.getStatus()) {
                    b = loopResult(i, ID, path, name);

                    if (!b) {
                        a.msg.appendText("5. Loop Result Fails!\n");
                        return null;
                    }
                }
            }
            return results_1N.sort();
        }


        /// <summary>
        /// Identical to the overload above except that each segment is shown in p while it is
        /// signed.
        /// </summary>
        internal Results_1N findmatch11_NeuralFilter(Bitmap bKey, Bitmap bSource, string ID, string path, string name, PictureBox p) {
            if (nnf == null) {
                a.msg.appendText("0. No NeuralFilter Filter!\n");
                return null;
            }

            bool b = init(bKey, bSource);

            if (!b) {
                a.msg.appendText("1. Initialization Fails!\n");
                return null;
            }

            b = keySignature(bKey);

            if (!b) {
                a.msg.appendText("2. Key signature Fails!\n");
                return null;
            }

            for (int i = 0; i < bArray.Length; i++) {
                b = loopInit(i);

                if (!b) {
                    a.msg.appendText("3. Loop Initialization Fails!\n");
                    return null;
                }

                b = getCurrentSignatures(i, p);

                if (!b) {
                    a.msg.appendText("4. NeuralFilter Signature " + i + " of " + bArray.Length + " Fails!\n");
                    return null;
                }

                b = matchCurrentSegment_NeuralFilter(i);

                if (!b) {
                    a.msg.appendText("4. Match segment " + i + " Fails!\n");
                    return null;
                }

                if (temp_1N == null) {
                    a.msg.appendText("Null Results!\n");
                }

                else if (temp_1N.getStatus()) {
                    b = loopResult(i, ID, path, name);

                    if (!b) {
                        a.msg.appendText("5. Loop Result Fails!\n");
                        return null;
                    }
                }
            }
            return results_1N.sort();
        }

        /// <summary>
        /// Neural search for large sources: segments are cropped on demand from bSource, and after
        /// the loop the sorted hits are pruned so that no two kept hits with the same image name
        /// overlap by more than percentCut.
        /// </summary>
        internal Results_1N findmatch11_NeuralFilter_LargeImage(Bitmap bKey, Bitmap bSource, string ID, string path, string name, PictureBox p) {
            if (nnf == null) {
                a.msg.appendText("0. No NeuralFilter Filter!\n");
                return null;
            }

            // initLarge fills only the rectangles, so the loop below counts xArray entries instead
            // of bitmaps.
            bool b = initLarge(bKey, bSource);

            if (!b) {
                a.msg.appendText("1. Initialization Fails!\n");
                return null;
            }

            b = keySignature(bKey);

            if (!b) {
                a.msg.appendText("2. Key signature Fails!\n");
                return null;
            }

            // Each pass crops, displays, saves and signs one window, so memory holds one segment
            // at a time instead of the whole list.
            for (int i = 0; i < xArray.Length; i++) {
                b = loopInit(i);

                if (!b) {
                    a.msg.appendText("3. Loop Initialization Fails!\n");
                    return null;
                }

                b = getCurrentSignaturesLarge(i, p, bSource);

                if (!b) {
                    a.msg.appendText("4. NeuralFilter Signature " + i + " of " + xArray.Length + " Fails!\n");
                    return null;
                }

                b = matchCurrentSegment_NeuralFilter(i);

                if (!b) {
                    a.msg.appendText("4. Match segment " + i + " Fails!\n");
                    return null;
                }

                if (temp_1N == null) {
                    a.msg.appendText("Null Results!\n");
                }

                else if (temp_1N.getStatus()) {
                    b = loopResult(i, ID, path, name);

                    if (!b) {
                        a.msg.appendText("5. Loop Result Fails!\n");
                        return null;
                    }
                }
            }

            #region overlap not checked

            // sort the results
            if (results_1N.getNumberOfMatches() == 0) {
                // With no hits the empty result is returned unsorted; with exactly one hit, only
                // sort is applied, because there is nothing to prune.
                return results_1N;
            }

            if (results_1N.getNumberOfMatches() == 1) {
                return results_1N.sort();
            }

            tempSort = null;
            // Pruning walks the sorted order, so the first sorted entry is always kept and later
            // entries can only be removed by entries kept before them.
            tempSort = results_1N.sort();
          

            // Now delete all the overlapped zones
            results_1N = null;
            // results_1N is rebuilt from scratch and filled with the surviving entries taken from
            // tempSort.
            results_1N = new Results_1N();

            results_1N.addScore(tempSort.getScore(0));
            results_1N.addX(tempSort.getX(0));
            results_1N.addY(tempSort.getY(0));
            results_1N.addW(tempSort.getW(0));
            results_1N.addH(tempSort.getH(0));
            results_1N.addImageID(tempSort.getImageID(0));
            results_1N.addImagePath(tempSort.getImagePath(0));
            results_1N.addImageName(tempSort.getImageName(0));

            // Greedy pass: each later candidate is compared only with the entries already kept,
            // not with entries that were dropped. Within one call every entry carries the same
            // name argument, so the name test passes for each pair.
            for (int i = 1; i < tempSort.getNumberOfMatches(); i++) {
                bool putIn = true;
                for (int j = 0; j < results_1N.getNumberOfMatches(); j++) {
                    if (canPrint) {
                        a.msg.appendText("" + tempSort.getImageName(i) + " " +
                            results_1N.getImageName(j) + " " +
                            tempSort.getImageName(i).Equals(results_1N.getImageName(j)) + " \n");
                    }

                    if (tempSort.getImageName(i).Equals(results_1N.getImageName(j))) {
                        // Percentage of overlap between candidate i's rectangle and kept entry j's
                        // rectangle, as computed by Overlap; the values are passed as the strings
                        // stored in the results.
                        int percentCount = ov.getPercentage(tempSort.getX(i), tempSort.getY(i), tempSort.getW(i), tempSort.getH(i), results_1N.getX(j), results_1N.getY(j), results_1N.getW(j), results_1N.getH(j));
                        // Example with percentCut 50: an overlap of 60 drops the candidate, while
                        // exactly 50 keeps it, since the test is strictly greater. The inner loop
                        // keeps running after a drop, which only affects the printed log.
                        if (percentCount > percentCut) {
                            putIn = false;
                        }

                        if (canPrint) {
                            a.msg.appendText("" + tempSort.getX(i) + " " +
                            tempSort.getY(i) + " " +
                            tempSort.getW(i) + " " +
                            tempSort.getH(i) + " " +
                            results_1N.getX(j) + " " +
                            results_1N.getY(j) + " " +
                            results_1N.getW(j) + " " +
                            results_1N.getH(j) + " " +
                            putIn + " " +
                            percentCount + "\n");
                        }
                    }

                }
                // A candidate is appended only if no kept entry overlapped it beyond the limit, so
                // kept entries stay in sorted order.
                if (putIn) {
                    results_1N.addScore(tempSort.getScore(i));
                    results_1N.addX(tempSort.getX(i));
                    results_1N.addY(tempSort.getY(i));
                    results_1N.addW(tempSort.getW(i));
                    results_1N.addH(tempSort.getH(i));
                    results_1N.addImageID(tempSort.getImageID(i));
                    results_1N.addImagePath(tempSort.getImagePath(i));
                    results_1N.addImageName(tempSort.getImageName(i));
                }
            }
            #endregion
            // Returns the pruned list; it is not sorted again, but its entries are already in
            // sorted order.
            return results_1N;
        }

    }
}
