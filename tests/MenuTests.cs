using Example;
using UnityEngine;
using Utills;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void PlayButtonShowsTheModeAndStepsWrapAround()
        {
            Assert.Contains("PLAY PRACTICE\nHighscore: 0", Host.Start(false, null));
            Assert.Contains("PLAY COMPACT", Host.Run("menu NextModeButton"));
            Host.Run("menu PreviousModeButton");
            Assert.Contains("PLAY STAIRS", Host.Run("menu PreviousModeButton"));
            Assert.Equal(5, PlayerPrefs.GetInt("ActiveModeIndex"));
            Assert.Contains("PLAY PRACTICE", Host.Run("menu NextModeButton"));
        }
    }
}
