/*
 * Keeps BaseMode's defaults: candles 8 units apart and 2 to 7 parts tall.
 */
namespace Modes
{
    public class PracticeMode : BaseMode
    {
    }
}
