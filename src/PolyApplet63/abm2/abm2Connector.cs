/*
 * Holds five internal boolean flags for the abm2 decision-maker and predictor paths; init sets
 * every one to false, which is also their default after construction.
 */
namespace Peldador.PolyApplet63.abm2
{
	public class abm2Connector
	{
		internal bool decisionMakerAbmLinearFlag;

		internal bool decisionMakerPolyLinearFlag;

		internal bool predictorAbmLinearFlag;

		internal bool predictorPolyLinearFlag;

		internal bool predictorAbmExpFlag;

		public abm2Connector()
		{
		}

		internal void init()
		{
			decisionMakerAbmLinearFlag = false;
			decisionMakerPolyLinearFlag = false;
			predictorAbmLinearFlag = false;
			predictorPolyLinearFlag = false;
			predictorAbmExpFlag = false;
		}
	}
}
