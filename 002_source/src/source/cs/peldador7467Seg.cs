namespace Peldador.PolyApplet63
{
    /// <summary>
    /// The weight rule of the Seg stack: the rule of peldador7467.
    /// </summary>
    internal class peldador7467Seg : peldador7467
    {
    }
}
