using Utills;

namespace Modes
{
    /// <summary>
    /// Candles of equal height, 6 units apart. The game starts faster and speeds up with every
    /// flame. One miss ends the game.
    /// </summary>
    public class FastMode : BaseMode
    {
        protected override void Awake()
        {
            base.Awake();
            Distance = 6;
            LowestCandleHeight = 4;
            HighestCandleHeight = 4;
            // These settings are static. The next game scene puts them back to their defaults.
            Config.GameSpeed = 1.3f;
            Config.Acceleration = 0.003f;
            Config.KillOnNextMiss = true;
        }
    }
}
