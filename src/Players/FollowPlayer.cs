/*
 * Keeps this object Offset ahead of the player on x, with y pinned to 0. It moves only when the
 * player passes its furthest x so far. Once the player is destroyed, the Player check stops all
 * updates.
 */
using UnityEngine;

namespace Players
{
    public class FollowPlayer : MonoBehaviour
    {
        public float Offset;
        public Transform Player;

        private float savedPositionX;

        private void Awake()
        {
            savedPositionX = Player.transform.position.x;
        }

        private void FixedUpdate()
        {
            if (Player)
            {
                if (Player.position.x > savedPositionX)
                {
                    transform.position = new Vector2(Player.position.x + Offset, 0);
                    savedPositionX = Player.transform.position.x;
                }
            }
        }
    }
}
