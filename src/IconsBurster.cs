/*
 * Keeps a pool of FallingIcon instances and launches inactive ones as bursts. Each launched icon
 * gets an optional sprite or number, a random spawn offset and a random 2D force. An icon returns
 * to the pool by deactivating itself once its fade ends.
 */
namespace EvnoTra
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class IconsBurster : MonoBehaviour
    {

        public FallingIcon fallingIcon;
        [SerializeField]
        private List<FallingIcon> iconsList;
        /// <summary>
        /// Pool size, read once when the pool is built. A burst can never show more icons than this
        /// at the same time.
        /// </summary>
        public int NumberOfIcons = 30;

        private bool initialized = false;
        public Dictionary<string, Sprite> iconsDictionary;
        /// <summary>
        /// statNames and sprites are parallel arrays: statNames[i] maps to sprites[i]. sprites must
        /// be at least as long as statNames, and a repeated name makes Dictionary.Add throw.
        /// </summary>
        public string[] statNames;
        public Sprite[] sprites;

        /// <summary>
        /// The impulse and spawn ranges use Random.Range with int arguments, so the upper bound is
        /// excluded. For example, XMinusImpulse 25 and XImpulse 50 give -25 to 49.
        /// </summary>
        public int YImpulse = 50;
        public int YMinusImpulse = 25;
        public int XImpulse = 50;
        public int XMinusImpulse = 25;
        public int YSpawn = 50;
        public int YMinusSpawn = 25;
        public int XSpawn = 50;
        public int XMinusSpawn = 25;



        private void Awake()
        {
            PopulateIcons();
        }

        private void PopulateIcons()
        {
            iconsList = new List<FallingIcon>();
            for (int i = 0; i < NumberOfIcons; i++)
            {
                FallingIcon icon = Instantiate(fallingIcon, gameObject.transform, false);
                icon.gameObject.SetActive(false);
                iconsList.Add(icon);        
            }

            iconsDictionary = new Dictionary<string, Sprite>();
            for (int i = 0; i < statNames.Length; i++)
            {
                iconsDictionary.Add(statNames[i], sprites[i]);
            }

            initialized = true;
        }

        /// <summary>
        /// Spawns amount of icons that fly off in random directions
        /// </summary>
        /// <param name="amount">amount of spawned icons</param>
        /// <param name="iconName">which type of icon</param>
        public void BurstIcons(double value = 0, int amount = 0, string iconName = "", Sprite sprite = null)
        {
            // Builds the pool on demand if BurstIcons is called before Awake has run.
            if(!initialized)
            {
                PopulateIcons();
            }
            int spawns = 0;

            int index = 0;
            // The index is not advanced after a spawn. The icon just activated is skipped on the
            // next pass because it is now active. The loop ends when amount icons are out or the
            // pool runs out, so fewer icons than requested may appear.
            while (spawns < amount && index < iconsList.Count)
            {
                if(iconsList[index].gameObject.activeSelf)
                {
                    index++;
                }
                else
                {
                    // An empty iconName leaves the sprite as it was. A name missing from
                    // iconsDictionary throws KeyNotFoundException.
                    if(iconName != string.Empty)
                    iconsList[index].GetComponent< Image >().sprite = iconsDictionary[iconName];

                    // A value of 0 leaves the icon's previous text in place.
                    if(value != 0)
                        iconsList[index].SetNumber(value);

                    if (sprite != null)
                        iconsList[index].SetImage(sprite);

                    // Restores full opacity before activation. This prevents Update from
                    // immediately switching off an icon that is still at alpha 0.
                    iconsList[index].SetAnimation();

                    iconsList[index].transform .position = SpawnPosition();
                    iconsList[index].gameObject.SetActive(true);

                    //using random in both dirctions
                    float yImpulseCalc = Random.Range(-YMinusImpulse, YImpulse);
                    float xImpulseCalc = Random.Range(-XMinusImpulse, XImpulse);
                    // Uses AddForce's default ForceMode2D.Force, so the push depends on the
                    // Rigidbody2D's mass and the physics step.
                    iconsList[index].GetComponent<Rigidbody2D>().AddForce(new Vector2(xImpulseCalc, yImpulseCalc));


                    spawns++;
                }
            }

        }

        //where icon will spawn
        private Vector3 SpawnPosition()
        {
            // Offsets are applied to this burster's world position.
            Vector3 position = transform.position;
            //using random in both dirctions
            position.x += Random.Range(-XMinusSpawn, XSpawn);
            position.y += Random.Range(-YMinusSpawn, YSpawn);
            return position;
        }
    }


}
