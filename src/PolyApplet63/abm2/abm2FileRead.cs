/*
 * Parses the text loaded by abm2File by moving textPoint through fileText. The single-character
 * readers getChar, getChar01 and getChar09 share that position with the token reader nextToken, so
 * calls can interleave: skip to a colon, read digits, then read a number token. readInt, readN and
 * readDouble build on nextToken and report failure with -1 or failedDouble rather than exceptions.
 * readComments skips a header enclosed between two asterisks.
 */
using System;
using System.Windows.Forms;


namespace Peldador.PolyApplet63.abm2 {
    class abm2FileRead: abm2File {

        bool canPrint;

        String sNext;
        protected bool initialized;

        
        int NUpperLimit = ABM2Finals.ABM2_NUPPERLIMIT;
        int NLowerLimit = ABM2Finals.ABM2_NLOWERLIMIT;
        protected double failedDouble = ABM2Finals.ABM2_FAILEDD;

        /// <summary>
        /// Starts equal to failedDouble but is read and set separately from it.
        /// </summary>
        protected double emptyFieldDouble = ABM2Finals.ABM2_FAILEDD;  // -99999

        // Constructor 
        public abm2FileRead(RichTextBox display1): base(display1) {
        }

        // Detect the end of file
        internal bool eof() {
            // True once textPoint has passed the last index, which happens when getChar consumes
            // the final character.
            return textPoint > fileText.Length - 1;
        }

        /// <summary>
        /// Needs a successful getText first; status false or no text returns false without setting
        /// initialized.
        /// </summary>
        public bool init() {
            if (!status) return false;   // the file read error
            if (fileText == null) return false;
            textPoint = 0;
            initialized = true;
            return true;
        }

        internal void reset() {
            textPoint = 0;
        }

        internal char getChar() {
            // No bounds check: reading past the end throws IndexOutOfRangeException, so callers
            // test eof first.
            return fileText[textPoint++];
        }

        // from current position obtain a char between 0 and  1, actually return the first char
        internal char getChar01() {
            // Scans forward from textPoint to the first 0, 1 or E and leaves textPoint just after
            // it, skipping every other character. If none is found it returns x and leaves
            // textPoint where it was.
            for (int i = textPoint; i < fileText.Length; i++) {
                if (fileText[i] == '0' ) {
                    textPoint = i + 1;   
                    return '0';
                } else if (fileText[i] == '1') {
                    textPoint = i + 1;    
                    return '1';
                } else if (fileText[i] == 'E') {
                    textPoint = i + 1;    
                    return 'E';
                }
                    
            }
            return 'x';
        }

        // from current position obtain a char between 0 and  9
        internal char getChar09() {
            // Same scan as getChar01, but any decimal digit is accepted.
            for (int i = textPoint; i < fileText.Length; i++) {
                if (fileText[i] == '0' || fileText[i] == '1' || fileText[i] == '2' || fileText[i] == '3' || fileText[i] == '4' || fileText[i] == '5' ||
                    fileText[i] == '6' || fileText[i] == '7' || fileText[i] == '8' || fileText[i] == '9'
                    ) {
                    textPoint = i + 1;    
                    return fileText[i];   
                } else if (fileText[i] == 'E') {
                    textPoint = i + 1;    
                    return 'E';
                }
            }
            return 'x';   
        }

        // Remove the comments starting with *
        // Remove comments from the beginning of file

        protected bool readComments() {
            // Everything up to and including the second asterisk is skipped, and the text between
            // the two asterisks is treated as the comment. Reaching the end before either asterisk
            // returns false with a message.
            char ch = getChar();
            while (ch != '*' && !eof()) ch = getChar();
            if (eof()) {
                appendText("Data file error 1: Missing comment * ... *");
                return false;   // No Training
            }
            ch = getChar();
            while (ch != '*' && !eof()) ch = getChar();
            if (eof()) {
                appendText("Data file error 2: Missing second *");
                return false;   // No Training
            }
            return true;
        }

        /// <summary>
        /// State 0 skips blanks, tabs, CR and LF; state 1 collects characters until the next such
        /// blank; state 3 turns them into sNext. A token's first character is read in state 0 and
        /// stored on entering state 1.
        /// </summary>
        private bool nextToken() {
            int state = 0;
            int count = 0;
            char ch = ' ';
            bool go = true;
            // A token longer than 200 characters overflows ca; the exception is caught and
            // reported, and the method returns false.
            char[] ca = new char[200];
            try {
                // If the text ends inside a token, state 3 is never reached and false is returned;
                // abm2File appends CR LF to the text so the last token still ends. On false, sNext
                // keeps the previous token.
                while (go && !eof()) {
                    switch (state) {
                        case 0:
                            ch = getChar();
                            if (canPrint) {
                                appendText("state 0: " + (textPoint - 1) + "  " + ch + "\n");
                            }
                            if (ch == ' ' || ch == '\n' || ch == '\t' || ch == '\r' || ch == '\n') { state = 0; }
                            else { state = 1; }
                            break;
                        case 1:
                            ca[count] = ch;
                            count++;
                            ch = getChar();
                            if (canPrint) {
                                appendText("state 1: " + (textPoint - 1) + "  " + ch + "\n");
                            }
                            if (ch == ' ' || ch == '\n' || ch == '\t' || ch == '\r' || ch == '\n' || ch == -1) { state = 3; }
                            else { state = 1; }
                            break;
                        case 3:
                            if (canPrint) { appendText("state 3: \n"); }
                            go = false;
                            sNext = new String(ca, 0, count);
                            if (canPrint) appendText(sNext);
                            return true;
                        default:
                            break;
                    }
                }
            } catch {
                appendText("Data file error: Reading next token: " + sNext + "!\n");
                return false;
            }
            return false;
        }

        protected string getToken() {
            return sNext;
        }

        internal int readInt() {
            // -1 is the failure value, so a token that really is -1 cannot be told apart from an
            // error.
            bool b = nextToken();
            if (!b) {
                appendText("Data file error: next token = " + sNext);
                appendText("\n");
                return -1;
            }
            String s;
            s = sNext.Trim();
            try {
                return (Int32.Parse(s));
            }
            catch {
                appendText("Data file error: next token = " + sNext);
                appendText("\n");
                return -1;
            }
        }

        protected int readN() {
            int tmp = readInt();
            // Values below NLowerLimit or above NUpperLimit are reported with the raw token and
            // returned as -1, the same value readInt uses for failure.
            if (tmp < NLowerLimit) {   // 1
                String s = "N = ";
                appendText(s + sNext);
                appendText("\n");
                appendText("Data file error 3: Read N fail!");
                return -1;
            }
            if (tmp > NUpperLimit) {   // 1000000
                String s = "N = ";
                appendText(s + sNext);
                appendText("\n");
                appendText("Data file error 3: Read N fail!");
                return -1;
            }
            return tmp;
        }

        // should be a token
        internal double readDouble() {
            bool b = nextToken();   
            // The end of text and a bad token both yield failedDouble, which callers compare
            // against to detect the error.
            if (!b) return failedDouble;
            String s = sNext.Trim();
            try {
                // The invariant culture makes the period the decimal separator whatever the
                // machine's locale.
                double tempDouble = Double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                return tempDouble;
            }
            catch {
                return failedDouble;
            }
        }

        public double getFailedDouble() {
            return failedDouble;
        }

        public void setFailedDouble(double d) {
            failedDouble = d;
        }


        // -------------------------------------------------------
        public double getEmptyFieldDouble() {
            return emptyFieldDouble;
        }

        public void setEmptyFieldDouble(double d) {
            emptyFieldDouble = d;
        }


    }
}
