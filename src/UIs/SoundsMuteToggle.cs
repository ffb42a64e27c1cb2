/*
 * Sets the toggle on when sounds are not muted, matching MenuUI.MuteSoundsButton's inverse
 * mapping.
 */
using Utills;
using UnityEngine;
using UnityEngine.UI;

namespace UIs
{
    public class SoundsMuteToggle : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<Toggle>().isOn = !Config.MuteSounds;
        }
    }
}
