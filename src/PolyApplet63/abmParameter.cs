/*
 * Holds five public integer fields, each left at zero by the empty constructor.
 */
namespace Peldador.PolyApplet63
{
    class abmParameter
    {
        public int x1;
        public int x2;
        public int x3;
        public int x4;
        public int x5;

        public  abmParameter()
        {
           
        }
    }
}
