/*
 * Destroys its GameObject Config.CandleDestroyTime seconds after it is added. If the player dies
 * before then, the pending destroy is cancelled and the object stays.
 */
using Utills;
using UnityEngine;

namespace Interfaces
{
    public class DestroySelf : MonoBehaviour
    {
        private void Awake()
        {
            this.Invoke("DestroyMe", Config.CandleDestroyTime);
        }

        private void Update()
        {
            if(Config.IsPlayerDead == true)
            {
                CancelInvoke("DestroyMe");
            }
        }

        private void DestroyMe()
        {
            Destroy(gameObject);
        }
    }
}
