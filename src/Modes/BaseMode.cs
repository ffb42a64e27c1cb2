/*
 * Base for game modes that spawn candles ahead of the player in batches. When the Player enters
 * the ModeController's trigger, GenerateSetAndMoveCollider makes Count empty set objects under the
 * Interface object and fills each through Set. It then moves both LastPosition and the controller
 * Count*Distance to the right, so the next batch spawns further along. Subclasses change the
 * tuning fields in Awake after base.Awake. They may override Set or GenerateCandle to vary heights
 * or add objects.
 */
using Utills;
using UnityEngine;
using System.Collections.Generic;

namespace Modes
{
    public abstract class BaseMode : MonoBehaviour
    {
        // Variables
        protected float Distance = 8f;
        protected int HighestCandleHeight = 8;
        protected int LowestCandleHeight = 2;
        protected int Count = 5;
        /// <summary>
        /// Every candle's x is shifted this far right of LastPosition.x.
        /// </summary>
        protected float Offset = 16f;
        protected Vector3 LastPosition;
        /// <summary>
        /// Holds every set ever made. SetIndex is the position of the set being filled, so it must
        /// point at an entry already added.
        /// </summary>
        protected List<GameObject> Sets = new List<GameObject>();
        protected int SetIndex;

        // Objects
        private GameObject interfaceGameobject;
        private GameObject candlePrefab;
        private GameObject candleTopPrefab;
        private GameObject candleFlamePrefab;

        private GameObject modeController;

        // Functions
        protected virtual void Awake()
        {
            modeController = GameObject.FindGameObjectWithTag("ModeController");
            interfaceGameobject = GameObject.FindGameObjectWithTag("Interface");
            candlePrefab = Resources.Load("Candle/CandlePart") as GameObject;
            candleTopPrefab = Resources.Load("Candle/CandleTop") as GameObject;
            candleFlamePrefab = Resources.Load("Candle/CandleFlame") as GameObject;
            // The prefab assets themselves are tinted, so every copy made later starts with the
            // main colour.
            candlePrefab.GetComponent<SpriteRenderer>().color = Config.ActiveMainColor;
            candleTopPrefab.GetComponent<SpriteRenderer>().color = Config.ActiveMainColor;
        }

        protected virtual void Set(int index)
        {
            GenerateCandle(index);
        }

        protected virtual void GenerateCandle(int index)
        {
            // With the defaults and LastPosition.x at 0, index 2 gives x = 16 + 0 + 16 = 32. Each
            // part rises one unit before it is placed, so the lowest part sits at y -5.
            Vector2 pos = new Vector2(Offset + LastPosition.x + index * Distance, -6f);

            // The integer Random.Range excludes its upper bound, so the defaults give 2 to 7
            // parts. Equal bounds return that exact height.
            int curHeight = Random.Range(LowestCandleHeight, HighestCandleHeight);

            GameObject[] candle = new GameObject[curHeight];
            for (int i = 0; i < curHeight; i++)
            {
                pos = new Vector2(pos.x, pos.y + 1.0f);
                candle[i] = Instantiate(candlePrefab, pos, Quaternion.identity) as GameObject;
                candle[i].transform.parent = Sets[SetIndex].transform;
                candle[i].name = "Candle Part " + (i + 1);
            }

            // The top sits 0.7 above the last part, and the flame sits 0.4 above the top, nudged
            // 0.045 to the left.
            pos = new Vector2(pos.x, pos.y + 0.7f);
            GameObject candleTop = Instantiate(candleTopPrefab, pos, Quaternion.identity) as GameObject;
            candleTop.name = "Candle Top";
            candleTop.transform.parent = Sets[SetIndex].transform;

            pos = new Vector2(pos.x - 0.045f, pos.y + 0.4f);
            GameObject candleFlame = Instantiate(candleFlamePrefab, pos, Quaternion.identity) as GameObject;
            candleFlame.name = "Candle Flame";
            candleFlame.transform.parent = Sets[SetIndex].transform;
        }

        public void GenerateSetAndMoveCollider(Collider2D col)
        {
            // Only the Player's entry builds a batch; any other collider is ignored.
            if (col.CompareTag("Player"))
            {
                for (int i = 0; i < Count; i++)
                {
                    GameObject set = new GameObject();
                    set.transform.parent = interfaceGameobject.transform;
                    set.name = "Set " + (SetIndex + 1);
                    Sets.Add(set);
                    // The set is added to Sets before Set runs, because GenerateCandle parents its
                    // parts to Sets[SetIndex].
                    Set(i);
                    SetIndex++;
                }
                // With Count 5 and Distance 8, both move 40 units, so the next batch begins where
                // this one ends.
                LastPosition.x += Count * Distance;
                Vector2 temp = modeController.transform.position;
                temp.x += Count * Distance;
                modeController.transform.position = temp;
            }
        }
    }
}
