using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;

namespace Peldador.TransApplet80.MatchingFile
{
    // The pair file of a BioFilter training, read by abmBioLayerBioMatchList
    internal class MatchingFile : abmBioLayerBioMatchList
    {
        /// <summary>
        /// The display receives the pair file's messages through a MessageWindow.
        /// </summary>
        public MatchingFile(RichTextBox display)
            : base(new MessageWindow(display))
        {
        }
    }
}
