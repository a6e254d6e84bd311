/*
 * Puts an InputModuleLayer behind the I_inputModule interface. The constructor keeps the
 * RichTextBox, builds a Helper80 around it and hands that helper to the layer. Every public method
 * passes its arguments through unchanged and returns the layer's result.
 */
using System.Windows.Forms;

using Peldador.TransApplet80.Input80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.InputList80;

namespace Peldador.TransApplet80.InputModule80
{
    public class InputModule: I_inputModule
    {
        internal Helper80.Helper80 h80;        
        private InputModuleLayer inputLayer;
        internal RichTextBox d = null;


        public InputModule(RichTextBox d1)
        {
            d = d1;
            init();
        }


        /// <summary>
        /// The helper must exist before the layer, because the layer's constructor asks the helper
        /// for its RichTextBox to pass to its Input80 base.
        /// </summary>
        private void init()
        {
            h80 = new Helper80.Helper80(d);
            inputLayer = new InputModuleLayer(h80);
        }

        public bool setDirList(string sInput)
        {
            return inputLayer.setDirList(sInput);
        }

        public bool setSubDirList(string sInput)
        {
            return inputLayer.setSubDirList(sInput);
        }


        public bool setFileList(string sInput)
        {
            return inputLayer.setFileList(sInput);
        }

        public bool setFileSegmentList(string sInput)
        {
            return inputLayer.setFileSegmentList(sInput);
        }
        public bool setFileSegmentKeyList(string sInput)
        {
            return inputLayer.setFileSegmentKeyList(sInput);
        }


        public bool setAccessList(string sInput, string sSQL)
        {
            return inputLayer.setAccessList(sInput, sSQL);
        }

        public bool setAccessSegmentList(string sInput, string sSQL)
        {
            return inputLayer.setAccessSegmentList(sInput, sSQL);
        }

        /// <summary>
        /// Returns the layer's shared list, so its contents reflect the latest set call that got
        /// past the null check.
        /// </summary>
        public InputList getList()
        {
            return inputLayer.getList();
        }

    }
}
