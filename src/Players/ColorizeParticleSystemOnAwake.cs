/*
 * Sets this object's particle start colour to the active player colour once, on wake.
 */
using Utills;
using UnityEngine;

namespace Players
{
    public class ColorizeParticleSystemOnAwake : MonoBehaviour
    {
        private void Awake()
        {
            this.GetComponent<ParticleSystem>().startColor = Config.ActivePlayerColor;
        }
    }
}
