/*
 * Moves the player in flaps. Gravity is off from wake, so the player hovers until the first click,
 * which restores the saved gravity scale. Every click while alive and unpaused plays the flap
 * sound. It also sets the velocity to a fixed upward and forward value, replacing any current
 * motion.
 */
using Utills;
using UnityEngine;

namespace Players
{
    public class PlayerMove : MonoBehaviour
    {
        public float FlapAmount, Speed;

        private float gravity;

        private void Awake()
        {
            gravity = gameObject.GetComponent<Rigidbody2D>().gravityScale;
            // The saved scale is read before it is zeroed; the order matters.
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
        }

        private void Update()
        {
            if (Config.IsPlayerDead == false && Config.PauseGame == false)
            {
                if(GetComponent<Rigidbody2D>().gravityScale == 0 && Config.KeyForClick())
                {
                    gameObject.GetComponent<Rigidbody2D>().gravityScale = gravity;
                }
                if (Config.KeyForClick())
                {
                    Vector3 playerVector = GetComponent<Rigidbody2D>().velocity;
                    Config.WaterFlap.Play();
                    // Upward speed grows with time scale, so a FlapAmount of 5 at time scale 1.3
                    // gives 5.3.
                    playerVector.y = FlapAmount + (Time.timeScale - 1);
                    playerVector.x = Speed;
                    GetComponent<Rigidbody2D>().velocity = playerVector;
                }
            }
        }
    }
}
