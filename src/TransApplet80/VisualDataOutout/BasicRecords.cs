/*
 * Holds one pairing of a first-key index range with a last-key index range, plus the expected
 * distance between the keys. process() marks the pair acceptable when that distance fits between
 * the smallest and largest gap the two ranges allow, widened by threshold on each side.
 */
using System.Xml.Serialization;

namespace Peldador.TransApplet80.VisualDataOutout
{
    class BasicRecords
    {

        int threshold = 3;
        public int i_1st_start = -1;
        public int i_1st_End=-1;
        public int i_last_start = -1;
        public int i_last_End = -1;
        public int i_distance = -1;
        public bool acceptable=false;
        /// <summary>
        /// Always returns true; only acceptable carries the outcome. Example: first range 10..20
        /// and last range 100..110 give better 80 and worse 100, so distance 95 is accepted and
        /// distance 75 is rejected, since 75 &lt; 80 - 3.
        /// </summary>
        public bool process()
        {
            int worse = i_last_End - i_1st_start;
            int better = i_last_start - i_1st_End;
            if (i_distance < better - threshold)
            {
                acceptable = false;
                return true;
            }
            if (i_distance > worse + threshold)
            {
                acceptable = false;
                return true;
            }
            acceptable = true;
            return true;
        }
        public string toString()
        {
            return i_1st_start + "\t" + i_1st_End + "\t" + i_last_start + "\t" + i_last_End + "\t" + i_distance + "\t" + acceptable;
        }
    }
}
