using Peldador.TransApplet80.NeuralNetInterface80;

namespace Peldador.PolyApplet63
{
    /// <summary>
    /// Symmetry training of the Seg stack: the copies of peldador3972, made on a
    /// peldador8429 that is given the block of the Seg global data before each
    /// vector, and installed by peldador4731Seg, which also writes the place
    /// and the angle of each copy to gd.bm_aux.
    /// </summary>
    internal class peldador3972Seg : peldador3972
    {
        private peldador8429Seg gd;
        private peldador8429 block;
        private peldador4731Seg trn;

        public peldador3972Seg(peldador8429Seg gd)
            : this(gd, new peldador8429(gd.display))
        {
        }

        private peldador3972Seg(peldador8429Seg gd, peldador8429 block)
            : base(block)
        {
            this.gd = gd;
            this.block = block;
            this.trn = new peldador4731Seg(gd);
        }

        protected override void begin()
        {
            block.N = gd.N;
            block.bm_SymStart = gd.bm_SymStart;
            block.bm_SymEnd = gd.bm_SymEnd;
            block.bm_SymxDim = gd.bm_SymxDim;
            block.bm_SymyDim = gd.bm_SymyDim;
        }

        protected override void install(int sum, char[] c, int angle)
        {
            trn.InstallVector(sum, c, angle);
        }
    }
}
