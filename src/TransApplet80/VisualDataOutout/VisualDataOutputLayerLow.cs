/*
 * Adds nothing to VisualDataOutputLayerData; its constructor only passes the Helper80 down.
 */
namespace Peldador.TransApplet80.VisualDataOutout
{
    using Peldador.TransApplet80.Helper80;

    class VisualDataOutputLayerLow : VisualDataOutputLayerData
    {
        public VisualDataOutputLayerLow(Helper80 h80a)
            : base(h80a)
        {

        }
    }
}
