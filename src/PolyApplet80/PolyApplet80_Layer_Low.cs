/*
 * Adds nothing to the data layer: its constructor passes the owning PolyApplet80 straight to
 * PolyApplet80_Layer_Data, and PolyApplet80_Layer derives from it to gain gd, trnh, matchingHigh
 * and symStatus.
 */
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.PolyAppletTrain80;
using Peldador.TransApplet80.PolyAppletMatching80;
using Peldador.TransApplet80.BioFilter80;
using Peldador.TransApplet80.NeuralFilter80;
using Peldador.TransApplet80.UnsupervisedFilter80;
using Peldador.TransApplet80.PolyAppletBus80;


namespace Peldador.PolyApplet80
{
    class PolyApplet80_Layer_Low : PolyApplet80_Layer_Data
    {

        internal PolyApplet80_Layer_Low(PolyApplet80 a1):
            base(a1)
        {

        }//end of Constructor

    }//end of PolyApplet80_Layer_Low
}//end of namespace
