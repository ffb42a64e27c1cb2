/*
 * Sets the shared dead flag when this trigger meets any object tagged Barrier. Other scripts react
 * to that flag.
 */
using Utills;
using UnityEngine;

namespace Players
{
    public class CrashCheck : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag("Barrier"))
            {
                Config.IsPlayerDead = true;
            }
        }
    }
}
