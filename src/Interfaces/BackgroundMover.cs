/*
 * When a trigger tagged Background enters, moves that object 60 units right along x, leaving its y
 * and z unchanged.
 */
using UnityEngine;

namespace Interfaces
{
    public class BackgroundMover : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag("Background"))
            {
                Vector3 pos = col.transform.position;
                pos.x += 60f;
                col.transform.position = pos;
            }
        }
    }
}
