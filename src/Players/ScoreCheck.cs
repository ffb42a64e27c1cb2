/*
 * Puts out a candle flame on entering its CandleFlame trigger. It leaves a steam effect in the
 * flame's set and schedules that set for removal. It plays the fire sound, adds a point, raises
 * Config.GameSpeed by Config.Acceleration and destroys the flame.
 */
using Interfaces;
using Utills;
using UnityEngine;

namespace Players
{
    public class ScoreCheck : MonoBehaviour
    {
        private GameObject candleSteam;
        private bool firstScore;

        private void Awake()
        {
            candleSteam = Resources.Load("Candle/CandleSteam") as GameObject;
            firstScore = true;
        }
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag("CandleFlame"))
            {
                if (firstScore)
                {
                    firstScore = false;
                }
                var steam = Instantiate(candleSteam, col.transform.position, Quaternion.identity) as GameObject;
                steam.name = "Candle Steam";
                // The steam joins the flame's parent set, so the DestroySelf added to that set
                // removes the steam with it.
                steam.transform.parent = col.transform.parent;
                steam.transform.parent.gameObject.AddComponent<DestroySelf>();
                Config.FireDestroy.Play();
                Config.Score++;
                Config.GameSpeed += Config.Acceleration;
                Destroy(col.gameObject);
            }
        }
    }
}
