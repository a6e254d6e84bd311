using System.Collections.Generic;

namespace Peldador.TransApplet80.ImageSignaturList80
{
    using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;

    /// <summary>
    /// ImageSignatureList: the signatures of a library, M attributes each,
    /// walked with a cursor (Reset, Advance, AdvanceN, EndOfList, CurrentItem)
    /// in the way of IntList.  InsertAfter appends a copy.
    ///
    /// Trans Applet 8.0 Engine
    /// </summary>
    public class ImageSignatureList
    {
        private List<ImageSignature80> items = new List<ImageSignature80>();
        private int M;
        /// <summary>
        /// One cursor per list, shared by every walker, so interleaved walks move each other's
        /// position.
        /// </summary>
        private int currPos = 0;

        public ImageSignatureList(int M1)
        {
            M = M1;
        }

        public void Reset() { currPos = 0; }
        public void Advance() { currPos++; }
        /// <summary>
        /// May step past the end; EndOfList still reports true there.
        /// </summary>
        public void AdvanceN(int n) { currPos += n; }
        public bool EndOfList() { return currPos >= items.Count; }
        /// <summary>
        /// Throws once the cursor is at or past the end.
        /// </summary>
        public ImageSignature80 CurrentItem() { return items[currPos]; }

        /// <summary>append a copy of the signature at the end</summary>
        public bool InsertAfter(ImageSignature80 sig)
        {
            // The attribute count is not checked here; callers compare with getM.
            items.Add(sig.copy());
            return true;
        }

        /// <summary>remove the signatures with this ID; false when there is none</summary>
        public bool delete(string ID)
        {
            // String == compares values, so every record with an equal ID goes.
            return items.RemoveAll(s => s.getID() == ID) > 0;
        }

        public int getN() { return items.Count; }

        /// <summary>the signatures with a valid status</summary>
        public int getNUsed()
        {
            return items.FindAll(s => s.getStatus() > 0).Count;
        }

        public int getM() { return M; }

        public bool Clear()
        {
            items.Clear();
            currPos = 0;
            return true;
        }

        public void clearRAM()
        {
            items = new List<ImageSignature80>();
            currPos = 0;
        }
    }
}
