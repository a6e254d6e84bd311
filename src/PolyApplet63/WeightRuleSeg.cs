namespace Peldador.PolyApplet63
{
    /// <summary>
    /// The weight rule of the Seg stack: the rule of WeightRule.
    /// </summary>
    internal class WeightRuleSeg : WeightRule
    {
    }
}
