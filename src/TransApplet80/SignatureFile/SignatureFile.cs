using System.Windows.Forms;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;

namespace Peldador.TransApplet80.SignatureFile
{
    // The signature (library) file of a BioFilter training, read by abmBioLayerBioTemplateTest
    internal class SignatureFile : abmBioLayerBioTemplateTest
    {
        /// <summary>
        /// The display only reaches the base through a MessageWindow; reading the file is the
        /// base's.
        /// </summary>
        public SignatureFile(RichTextBox display)
            : base(new MessageWindow(display))
        {
        }
    }
}
