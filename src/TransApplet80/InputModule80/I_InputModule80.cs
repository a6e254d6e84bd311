/*
 * Declares setters that each take an input string, two of them also an SQL string, and report
 * success as a bool, plus a getter for the resulting InputList.
 */
using System.Windows.Forms;

using Peldador.TransApplet80.Input80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.InputList80;

namespace Peldador.TransApplet80.InputModule80
{
    interface I_inputModule
    {
        bool setDirList(string sInput);
        bool setSubDirList(string sInput);
        bool setFileList(string sInput);
        bool setFileSegmentList(string sInput);
        bool setFileSegmentKeyList(string sInput);
        bool setAccessList(string sInput, string sSQL);
        bool setAccessSegmentList(string sInput, string sSQL);
        /// <summary>
        /// Reads back the list built by the setters.
        /// </summary>
        InputList getList();
    }
}
