using System.Drawing;

namespace Peldador.TransApplet80.ImagePacket80
{
    /// <summary>
    /// The image of a job and what the signature filter leaves of it:
    /// normalization is the image reduced to normalizationW x normalizationH
    /// cells, row by row, each a digit 0..9 (the darkness of the cell, as the
    /// nets take it); normalizationX holds the column sums, normalizationY the
    /// row sums and normalizationS their total.
    /// </summary>
    public class ImagePacket80
    {
        public Bitmap imageOriginal;
        public string absolutePath = "";
        /// <summary>
        /// Holds normalizationW * normalizationH digits; cell (row r, column c) sits at r *
        /// normalizationW + c, so 3x2 gives 6 cells.
        /// </summary>
        public int[] normalization;
        public int normalizationW;
        public int normalizationH;
        public int[] normalizationX;
        public int[] normalizationY;
        public int normalizationS;
    }
}
