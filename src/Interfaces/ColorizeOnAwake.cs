/*
 * Tints this object's SpriteRenderer with the active main colour once, on wake.
 */
using Utills;
using UnityEngine;

namespace Interfaces
{
    public class ColorizeOnAwake : MonoBehaviour
    {
        private void Awake()
        {
            this.GetComponent<SpriteRenderer>().color = Config.ActiveMainColor;
        }
    }
}
