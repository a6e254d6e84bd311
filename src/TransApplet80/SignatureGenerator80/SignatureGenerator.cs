using System.Windows.Forms;
using Peldador.TransApplet80.ImageSignatureFilter80;

namespace Peldador.TransApplet80.SignatureGenerator80
{
    // The signature of an image for the matching engine's diagnosis: ImageSignatureFilter's
    public class SignatureGenerator : ImageSignatureFilter
    {
        /// <summary>
        /// Adds nothing to ImageSignatureFilter; the display goes straight to the base.
        /// </summary>
        public SignatureGenerator(RichTextBox display)
            : base(display)
        {
        }
    }
}
