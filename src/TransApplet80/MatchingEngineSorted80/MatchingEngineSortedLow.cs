/*
 * Adds no members and passes the engine on to the MatchingEngineSortedData constructor.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;

namespace Peldador.TransApplet80.MatchingEngineSorted80
{
    public class MatchingEngineSortedLow : MatchingEngineSortedData
    {
        public MatchingEngineSortedLow(MatchingEngine abmbln1)
			: base(abmbln1)
        {
        }
    }
}
