/*
 * Loads a whole text file into fileText for the reader subclasses. setFile checks that the file
 * exists and records status; getText then opens the file, reads everything and closes it, stopping
 * with false once status is false. textPoint is reset to 0 so parsing starts from the beginning.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;


namespace Peldador.PolyApplet63.abm2 {
    class abm2File {

        private TextReader input;

        protected String fileName;
        FileInfo theSourceFile;
        protected bool status;
        protected RichTextBox display;
        bool canPrint;

        protected string fileText;

        protected int textPoint;
        private Helper80 h80;

        // Constructor
        public abm2File(RichTextBox display1) {
            display = display1;
            h80 = new Helper80(display1);
        }

        /// <summary>
        /// status gates open and getText; a missing file sets it to false and reports the name.
        /// </summary>
        public bool setFile(String s) {  // parameter: file name
            if (File.Exists(s)) status = true;
            else {
                status = false;
                appendText("File, " + s + " does not exist!");
                appendText("\n");
                return status;
            }
            theSourceFile = null;
            fileName = s;
            try {
                theSourceFile = new FileInfo(fileName);

            } catch {
                return false;
            }
            return true;
        }

        private bool open() {
            // No open is attempted unless setFile found the file.
            if (!status) return false;
            try {
                input = theSourceFile.OpenText();
            } catch {
                status = false;
                display.AppendText("Cannot Open File: " + fileName);
                display.AppendText("\n");
                return false;
            }
            return true;
        }

        internal bool close() {
            try {
                input.Close();
            } catch {
                appendText("Error in closing file!");
                appendText("\n");
                return false;
            }

            return true;
        }

        private bool readToEnd() {
            // fileText is cleared first, so an IOException leaves it null, which abm2FileRead.init
            // rejects.
            fileText = null;
            try {
                textPoint = 0;
                fileText = input.ReadToEnd() + "\r\n";   // abm2FileRead ends a token at a blank, so the last value needs one after it
            }
            catch(IOException e) {
                appendText(e.ToString() + "\n");
            }
            return true;
        }

        /// <summary>
        /// Returns true only when open, read and close all succeed. A failed close returns false
        /// even though fileText has already been filled.
        /// </summary>
        public bool getText() {
            bool b = status;
            if (!b) return false;
            b = open();
            if (!b) return false;
            b = readToEnd();
            if (!b) { close(); return false; }
            b = close();
            if (!b) { return false; 
            }

            if (canPrint) {
                appendText(fileText);
            }
            return true;
        }

        //-------------------------------------------------------------------------
        //  append text on the display
        protected void appendText(String s) {
            // Messages go through h80 here, while open writes to display directly.
            h80.appendText(s);
        }
        protected void setText(String s) {
            h80.setText(s);
        }
    }
}
