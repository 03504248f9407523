/*
 * One workplace's settings and progress, read and updated by the workplace pages and saved by
 * SaveGameData.
 */
namespace EvnoTra
{
    using UnityEngine;

    public class FactoryData : ScriptableObject
    {
        public int ID;
        public bool Unlocked;
        public bool Running;
        public float CompletionTimer;
        public float CurrentTimer;
        public float CurrentWorkTimer;
    }
}
