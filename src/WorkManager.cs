/*
 * Tracks which workplace, if any, is currently being worked. It enforces that at most one job
 * runs, because starting a job always stops every job first. CurrentWork being non-null is what
 * the rest of the game treats as working.
 */
namespace EvnoTra
{
    using UnityEngine;

    public class WorkManager : Singleton<WorkManager>
    {
        public FactoryData[] WorkplacesData;

        public FactoryData CurrentWork { get; private set; }


        /// <summary>
        /// Clears the Running flags on startup so no job is active before one is started
        /// explicitly.
        /// </summary>
        private void Awake()
        {
            foreach (FactoryData data in WorkplacesData)
            {
                data.Running = false;
            }
        }        

        public void StartJobByIndex(int index)
        {
            StartNewJob(WorkplacesData[index]);
        }

        /// <summary>
        /// Starting a locked job still stops every other job, leaving CurrentWork null.
        /// </summary>
        public void StartNewJob(FactoryData newJobData)
        {         
            StopJobs();

            if (newJobData.Unlocked)
            {
                CurrentWork = newJobData;
                newJobData.Running = true;
                // Each start resets the job's work timer to 0.
                newJobData.CurrentWorkTimer = 0;
            }
        }

        public void StopJob(FactoryData jobData)
        {
            jobData.Running = false;
            // Clears CurrentWork only when it is the job being stopped.
            if (CurrentWork == jobData)
                CurrentWork = null;
        }

        public void StopJobs()
        {
            foreach (FactoryData data in WorkplacesData)
            {
                data.Running = false;
            }
            CurrentWork = null;
        }
        
       public void WorkTapped()
        {
            if (CurrentWork != null)
            {
                // A tap adds one full CompletionTimer to the current job's timer. It does nothing
                // while idle.
                CurrentWork.CurrentTimer += CurrentWork.CompletionTimer;
            }
        }      

        public bool IsWorking()
        {
            if (CurrentWork != null)
            {
                return true;
            }
            return false;
        }
    }
}
