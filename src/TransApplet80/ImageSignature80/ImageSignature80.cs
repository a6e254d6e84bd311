using System;
using System.Text;

namespace Peldador.TransApplet80.ImageSignature80
{
    /// <summary>
    /// ImageSignature80: one signature record of an image library.
    ///
    /// It holds M int attributes (attribute 0 is the sort key of a sorted
    /// library), the image's path, name and ID, the segment X, Y, W, H, the
    /// ten keywords of a signature-type-1 library, and a status: > 0 valid,
    /// 0 or less not valid (or an error code).
    ///
    /// toString() gives exactly one record line of the library file:
    /// a0 \t ... \t a(M-1) \t path \t name \t ID \t X \t Y \t W \t H,
    /// followed by \t key0 ... \t key9 when the record has keywords.
    ///
    /// Trans Applet 8.0 Engine
    /// </summary>
    public class ImageSignature80
    {
        /// <summary>
        /// Starts empty, so a record made with the default constructor has 0 attributes and its
        /// toString() line begins with the path.
        /// </summary>
        private int[] attributes = new int[0];
        private string path = "";
        private string name = "";
        private string ID = "";
        private string x = "0";
        private string y = "0";
        private string w = "0";
        private string h = "0";
        /// <summary>
        /// Null marks a record without keywords: getKeyWords then gives "" and toString() writes no
        /// keyword columns.
        /// </summary>
        private string[] keyWords = null;
        /// <summary>
        /// Stays 0 (not valid) until an attribute is set.
        /// </summary>
        private int status = 0;

        public ImageSignature80()
        {
        }

        public ImageSignature80(int M)
        {
            attributes = new int[M];
        }

        /// <summary>copy the vector; the signature becomes valid</summary>
        public void setSignature(int[] a)
        {
            // The vector is cloned, so later changes to the caller's array do not reach the
            // record.
            attributes = (int[])a.Clone();
            status = 1;
        }

        public void setSignature_Element_Index(int value, int index)
        {
            // The index must be 0..M-1, or IndexOutOfRangeException is thrown. Setting any one
            // element marks the whole signature valid.
            attributes[index] = value;
            status = 1;
        }

        public int getSignatureAttributes(int i) { return attributes[i]; }
        public int getNumberOfAttributes() { return attributes.Length; }
        public int getStatus() { return status; }
        /// <summary>an error code below 0, set by the signature filter</summary>
        internal void setStatus(int s) { status = s; }

        public string getID() { return ID; }
        public void setID(string s) { ID = s; }
        public string getImageName() { return name; }
        public void setImageName(string s) { name = s; }
        public string getImagePath() { return path; }
        public void setImagePath(string s) { path = s; }
        public string getImageX() { return x; }
        public void setImageX(string s) { x = s; }
        public string getImageY() { return y; }
        public void setImageY(string s) { y = s; }
        public string getImageW() { return w; }
        public void setImageW(string s) { w = s; }
        public string getImageH() { return h; }
        public void setImageH(string s) { h = s; }

        /// <summary>keyword k (0..9); "" for a record without keywords</summary>
        public string getKeyWords(int k)
        {
            if (keyWords == null) return "";
            return keyWords[k];
        }

        /// <summary>the ten keywords of a signature-type-1 record, set by the library loader</summary>
        internal void setKeyWords(string[] k)
        {
            // The length of k is not checked; toString() writes as many keyword columns as k
            // holds.
            keyWords = (string[])k.Clone();
        }

        internal ImageSignature80 copy()
        {
            // MemberwiseClone shares the arrays, so both are cloned below. The strings need no
            // copy because they are immutable.
            ImageSignature80 c = (ImageSignature80)MemberwiseClone();
            c.attributes = (int[])attributes.Clone();
            if (keyWords != null) c.keyWords = (string[])keyWords.Clone();
            return c;
        }

        /// <summary>a copy with the ten keywords of a type-1 record, empty where it has none</summary>
        internal ImageSignature80 copyWithKeyWords()
        {
            ImageSignature80 c = copy();
            // Ten empty keywords make toString() write ten keyword columns, so the line has as
            // many columns as a type-1 record.
            if (c.keyWords == null) c.keyWords = new string[] { "", "", "", "", "", "", "", "", "", "" };
            return c;
        }

        public string toString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < attributes.Length; i++)
                sb.Append(attributes[i] + "\t");
            sb.Append(path + "\t" + name + "\t" + ID + "\t" + x + "\t" + y + "\t" + w + "\t" + h);
            if (keyWords != null)
                sb.Append("\t" + string.Join("\t", keyWords));
            return sb.ToString();
        }
    }
}
