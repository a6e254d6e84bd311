/*
 * Plain holder for trained parameters: a count M with parallel radius, relativeRadius and type
 * arrays, filled by QuickLoadBF.loadDataStructure or the setParameter methods.
 */
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;


using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Runtime.InteropServices; using System.Collections; namespace Peldador.TransApplet80.MatchingEngineTrainingBF80{
using System.Drawing.Imaging;
using System.Windows.Forms; using System.Text;


using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Runtime.InteropServices; using System.Collections;
//DataFile
public class MatchEngineTrainingBFObjectData{
	public int[] radius;
	public int[] relativeRadius;
	public int[] type;
	public int M;
}
}
