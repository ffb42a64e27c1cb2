/*
 * Spins the attached UI element: Awake caches its RectTransform, then every fixed step compounds a
 * small rotation onto it.
 */
using UnityEngine;

namespace Utills
{
    public class LoadingIndicator : MonoBehaviour
    {
        private RectTransform rectTransform;
        public float x = 0;
        public float y = 0;
        public float z = 0;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        // Called once per fixed physics step
        void FixedUpdate()
        {
            // The large w keeps each step's turn slight for small x, y and z.
            rectTransform.transform.rotation *= new Quaternion(x, y, z, 360);
        }
    }
}
