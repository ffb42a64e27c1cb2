using Utills;
using UnityEngine;

namespace Modes
{
    /// <summary>
    /// The trigger that runs ahead of the player. Touching it generates the next batch in the
    /// active mode.
    /// </summary>
    public class ModeController : MonoBehaviour
    {
        private void Awake()
        {
            // The game scene starts a fresh run, then adds the mode named in the modes table. Its
            // Awake sets the mode's own values over the defaults.
            Config.StartRun();
            Config.ActiveMode = gameObject.AddComponent(System.Type.GetType("Modes." + Config.Modes[Config.ActiveModeIndex, 0] + "Mode")) as BaseMode;
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            Config.ActiveMode.GenerateSetAndMoveCollider(col);
        }
    }
}
