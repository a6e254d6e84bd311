/*
 * Contract: supply a Results_1N, process it, then read each cluster's lowest and highest key1.
 */
using System.Collections.Generic;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.VisualDataOutout
{
    public interface I_VisualDataOutout
    {
        bool setInput(Results_1N r);

        bool process();
        List<int> getList_Min();
        List<int> getList_Max();
    }
}
