/*
 * Packs candles at half the usual spacing, 4 units, with heights of 3 to 6 parts.
 */
namespace Modes
{
    public class CompactMode : BaseMode
    {
        protected override void Awake()
        {
            base.Awake();
            Distance = Distance / 2; // 4
            LowestCandleHeight = 3;
            HighestCandleHeight = 7;
        }
    }
}
