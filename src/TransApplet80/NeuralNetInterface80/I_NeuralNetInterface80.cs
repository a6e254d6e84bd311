/*
 * Declares one entry point that takes an image array, its height and width, and mode codes.
 */
namespace Peldador.TransApplet80.NeuralNetInterface80
{
using System.Windows.Forms;
using Peldador.PolyApplet80; 

  internal interface I_NeuralNetInterface80
  { 
     long entryPoint(int whichfile,int tempmode1,int[] Imgarray,int new_h,int new_w,int fCode); 
  }
}
