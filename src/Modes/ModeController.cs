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
        private void OnTriggerEnter2D(Collider2D col)
        {
            Config.ActiveMode.GenerateSetAndMoveCollider(col);
        }
    }
}
