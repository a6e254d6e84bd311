namespace Peldador.TransApplet80.InputList80
{
    /// <summary>
    /// InputList: the images of an input source, one entry a row: the
    /// absolute path, ID, name, path (folder), segment X, Y, W, H and ten keys.
    ///
    /// Trans Applet 8.0 Engine
    /// </summary>
    public class InputList
    {
        /// <summary>
        /// Parallel arrays. Entry i of every array describes the same image row, so all of them
        /// must be sized and filled together.
        /// </summary>
        public string[] imageAbsoultePath;
        public string[] imageID;
        public string[] imageName;
        public string[] imagePath;
        public string[] imageX;
        public string[] imageY;
        public string[] imageW;
        public string[] imageH;
        public string[] key0;
        public string[] key1;
        public string[] key2;
        public string[] key3;
        public string[] key4;
        public string[] key5;
        public string[] key6;
        public string[] key7;
        public string[] key8;
        public string[] key9;
    }
}
