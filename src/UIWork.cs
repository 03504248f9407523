/*
 * A workplace's page. SetWorkUI binds it to a FactoryData and adds a copy of the animation as a
 * child. UpdateIdleTimer adds elapsed time to the job's timers while the job runs. The button
 * handlers pass the page's data to WorkManager, then have UIWorksManager set the buttons.
 * SetWorkUI must run first, since it sets the data and the time the first interval is measured
 * from.
 */
namespace EvnoTra
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIWork : MonoBehaviour
    {
        public FactoryData JobData;
        public Text TimerText;
        public GameObject WorkingButton;
        public GameObject StopWorkingButton;

        private float lastUpdate;

        public void SetWorkUI(FactoryData data, GameObject animation)
        {
            JobData = data;
            Instantiate(animation, transform);
            lastUpdate = Time.time;
        }

        // While the job runs, adds the time since the previous call to its timers and shows them.
        public void UpdateIdleTimer()
        {
            float passed = Time.time - lastUpdate;
            // Taken on every call, running or not, so time spent stopped is never added later.
            lastUpdate = Time.time;
            if (JobData.Running)
            {
                JobData.CurrentWorkTimer += passed;
                JobData.CurrentTimer += passed;
                // For example "working 1.0 s, progress 11.0 s".
                TimerText.text = "working " + JobData.CurrentWorkTimer.ToString("0.0") + " s, progress " + JobData.CurrentTimer.ToString("0.0") + " s";
            }
        }

        public void OpenWork()
        {
            gameObject.SetActive(true);
        }

        public void CloseWork()
        {
            gameObject.SetActive(false);
        }

        public void SetWorkingButton(bool show)
        {
            WorkingButton.SetActive(show);
        }

        public void SetStopWorkingButton(bool show)
        {
            StopWorkingButton.SetActive(show);
        }

        //start working button
        public void StartWorking()
        {
            WorkManager.Instance.StartNewJob(JobData);
            UIWorksManager.Instance.SetStopWorkButton(this);
        }

        //stop working button
        public void StopWorking()
        {
            WorkManager.Instance.StopJob(JobData);
            UIWorksManager.Instance.SetStartWorkingButtons();
        }
    }
}
