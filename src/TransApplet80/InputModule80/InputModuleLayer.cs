/*
 * Fills one InputList from an inherited Input80 source and logs progress to the helper's text box.
 * Each set method asks the base for an array of absolute paths. If that array is null, it logs
 * "Data Source fails!" and returns false. Otherwise it copies the per-image fields (ID, name,
 * path, X, Y, W, H and ten keys) from base getters into the list and prints the paths numbered
 * from zero. Exceptions from any step are written to the text box and turn into false; the same
 * iList is overwritten by each call and handed out by getList.
 */
using System;

using Peldador.TransApplet80.Input80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.InputList80;

namespace Peldador.TransApplet80.InputModule80
{
    /// <summary>
    /// Inherits the getters it reads from (getDirList, getID, getkey0_key and the rest); the base
    /// is constructed with the helper's RichTextBox.
    /// </summary>
    class InputModuleLayer: Input80.Input80
    {
        internal Helper80.Helper80 h80;        
        /// <summary>
        /// Single list shared by all setters: each call replaces the fields it reaches, and fields
        /// a call does not reach keep values from earlier calls.
        /// </summary>
        private InputList iList = new InputList();


        internal InputModuleLayer(Helper80.Helper80 h80a) : base(h80a.getRichTextBox())
        {
            h80 = h80a;
        }


        /// <summary>
        /// Copies the plain getters' results into iList; key arrays come from the keyed getters
        /// when present, otherwise they are synthesized.
        /// </summary>
        private void getTheList()
        {
            iList.imageID = getID();
            iList.imageName = getName();
            iList.imagePath = getPath();
            iList.imageX = getX();
            iList.imageY = getY();
            iList.imageW = getW();
            iList.imageH = getH();


            // Only key0 decides the branch: when it is non-null, the other nine key getters are
            // copied as returned, whatever they hold.
            if (getkey0_key() != null)
            {
                iList.key0 = getkey0_key();
                iList.key1 = getkey1_key();
                iList.key2 = getkey2_key();
                iList.key3 = getkey3_key();
                iList.key4 = getkey4_key();
                iList.key5 = getkey5_key();
                iList.key6 = getkey6_key();
                iList.key7 = getkey7_key();
                iList.key8 = getkey8_key();
                iList.key9 = getkey9_key();
            }
            else
            {
                // Without key data, each key array is sized to imageID so entries line up per
                // image; if imageID is null, the Length access throws, which the calling setter
                // catches and reports as false.
                iList.key0 = new string[iList.imageID.Length];
                iList.key1 = new string[iList.imageID.Length];
                iList.key2 = new string[iList.imageID.Length];
                iList.key3 = new string[iList.imageID.Length];
                iList.key4 = new string[iList.imageID.Length];
                iList.key5 = new string[iList.imageID.Length];
                iList.key6 = new string[iList.imageID.Length];
                iList.key7 = new string[iList.imageID.Length];
                iList.key8 = new string[iList.imageID.Length];
                iList.key9 = new string[iList.imageID.Length];

                // Example: with three IDs, key0 becomes {"key0","key0","key0"} and key9 becomes
                // {"key9","key9","key9"}.
                for (int i = 0; i < iList.imageID.Length; i++)
                {
                    iList.key0[i] = "key0";
                    iList.key1[i] = "key1";
                    iList.key2[i] = "key2";
                    iList.key3[i] = "key3";
                    iList.key4[i] = "key4";
                    iList.key5[i] = "key5";
                    iList.key6[i] = "key6";
                    iList.key7[i] = "key7";
                    iList.key8[i] = "key8";
                    iList.key9[i] = "key9";
                }
            }
        }


        /// <summary>
        /// Reads every field through the _key getters in a fixed order and stops at the first null,
        /// returning its code: 1 to 7 for ID, name, path, X, Y, W, H, 10 to 19 for key0 to key9,
        /// and 0 when all are present. For example, a null key3 returns 13, with ID through key2
        /// already assigned and key4 to key9 left from before.
        /// </summary>
        private int getTheListKey()
        {
            iList.imageID = getID_key();
            if (iList.imageID == null) return 1;

            iList.imageName = getName_key();
            if (iList.imageName == null) return 2;


            iList.imagePath = getPath_key();
            if (iList.imagePath == null) return 3;            

            iList.imageX = getX_key();
            if (iList.imageX == null) return 4;

            iList.imageY = getY_key();
            if (iList.imageY == null) return 5;

            iList.imageW = getW_key();
            if (iList.imageW == null) return 6;

            iList.imageH = getH_key();
            if (iList.imageH == null) return 7;

            iList.key0 = getkey0_key();
            if (iList.key0 == null) return 10;

            iList.key1 = getkey1_key();
            if (iList.key1 == null) return 11;

            iList.key2 = getkey2_key();
            if (iList.key2 == null) return 12;

            iList.key3 = getkey3_key();
            if (iList.key3 == null) return 13;

            iList.key4 = getkey4_key();
            if (iList.key4 == null) return 14;

            iList.key5 = getkey5_key();
            if (iList.key5 == null) return 15;

            iList.key6 = getkey6_key();
            if (iList.key6 == null) return 16;

            iList.key7 = getkey7_key();
            if (iList.key7 == null) return 17;

            iList.key8 = getkey8_key();
            if (iList.key8 == null) return 18;

            iList.key9 = getkey9_key();
            if (iList.key9 == null) return 19;

            return 0;
        }



        /// <summary>
        /// Writes the header, then one line per path formatted as index, space, path, newline, such
        /// as "0 " followed by the first path.
        /// </summary>
        private void printList(string textBoxString, string richtextBoxString)
        {
            h80.appendText(richtextBoxString);


            // The path array is non-null here, because each caller returns early when it is null.
            for (int i = 0; i < iList.imageAbsoultePath.Length; i++)
                h80.appendText("" + i + " " + iList.imageAbsoultePath[i] + "\n");
        }



        internal bool setDirList(string cDir)
        {
            try
            {
                // The null check has to come before printList, which iterates this array.
                iList.imageAbsoultePath = getDirList(cDir);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }

                getTheList();
                printList(cDir, cDir + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }


            return true;
        }

        /// <summary>
        /// Same flow as setDirList; only the base method supplying the paths differs.
        /// </summary>
        internal bool setSubDirList(string cDir)
        {
            try
            {
                iList.imageAbsoultePath = getSubDirList(cDir);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }

                getTheList();
                printList(cDir, cDir + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }


            return true;
        }



        internal bool setFileList(string cFile)
        {
            try
            {
                iList.imageAbsoultePath = getFileList(cFile);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }

                getTheList();                
                printList(cFile, cFile + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Unlike the other setters, this one fills fields through getTheListKey and puts its code
        /// in the header, e.g. "name 13:" when key3 was missing. A nonzero code still ends in true,
        /// so only the header shows a partial read.
        /// </summary>
        internal bool setFileSegmentKeyList(string cFile)
        {
            try
            {
                iList.imageAbsoultePath = getFileSegmentKeyList(cFile);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }


                int inputErrorCode = getTheListKey();

                printList(cFile, cFile + " " + inputErrorCode + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }



        internal bool setFileSegmentList(string cFile)
        {

            try
            {

                iList.imageAbsoultePath = getFileSegmentList(cFile);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }

                getTheList();
                printList(cFile, cFile + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }


        /// <summary>
        /// The header puts the input string and the SQL text on separate lines before the colon.
        /// </summary>
        internal bool setAccessList(string sInput, string sSQL)
        {
            try
            {
                iList.imageAbsoultePath = getAccessList(sInput, sSQL);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }

                getTheList();
                printList(sInput, sInput + "\n" + sSQL + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }



        internal bool setAccessSegmentList(string sInput, string sSQL)
        {
            try
            {
                iList.imageAbsoultePath = getAccessSegmentList(sInput, sSQL);

                if (iList.imageAbsoultePath == null)
                {
                    h80.appendText("Data Source fails!\n");
                    return false;
                }

                getTheList();
                printList(sInput, sInput + "\n" + sSQL + ":\n");
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }




        /// <summary>
        /// Returns the shared iList itself; before any setter has filled it, its fields hold
        /// whatever a new InputList starts with.
        /// </summary>
        internal InputList getList()
        {
            return iList;
        }




    }
}
