/*
 * Declares the setters that derive the first and last key numbers from file names.
 */
using System.Xml.Serialization;

namespace Peldador.TransApplet80.VisualDataOutout
{
	public interface I_VisualData_Locating_1st_Last
	{

        bool setKeyFirst(string inputFile_1st);
        bool setKeyLast(string inputFile_last);
	}
}
