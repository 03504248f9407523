/*
 * Builds and drives a horizontally paged work screen. Three sibling panels hold the work pages,
 * clothes and locked overlays, and all are tweened together in 678-unit steps. The selected page
 * index lives in GameManager.CurrentlyChosenWork, which is shared with WorkManager. Moving between
 * pages starts the matching job through WorkManager. InitializePanel must run before any other
 * method, because the lists are null until then.
 */
namespace EvnoTra
{
    using System.Collections.Generic;
    using System.Linq;
    using DG.Tweening;
    using UnityEngine;

    public class UIWorksManager : Singleton<UIWorksManager>, IUIPanel
    {
        private List<UIWork> WorksUIs = null;
        private List<UILockedWork> LockedUIs = null;
        public GameObject WorksPanel = null;
        public GameObject ClothesPanel = null;
        public GameObject LockedsPanel = null;

        public GameObject[] WorkAnimations;
        public Sprite[] WorkClothes;

        public UIWork WorkPrefab;
        public UILockedWork LockedWorkPrefab;

        public GameObject[] ClothPrefab;

        public PanelType UIPanelType;

        /// <summary>
        /// Holds the destination X of the page tweens, not the panels' current position. Rapid
        /// moves therefore accumulate correctly even while a tween is still playing.
        /// </summary>
        private float TargetPosition;

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            WorksUIs = new List<UIWork>();
            LockedUIs = new List<UILockedWork>();
            // One page is made per WorkAnimations entry. WorkplacesData and ClothPrefab must have
            // at least that many elements.
            for (int i = 0; i < WorkAnimations.Length; i++)
            {
                CreateWorkUIs(WorkManager.Instance.WorkplacesData[i], i);
            }

            // If several jobs are flagged as running, the last one found becomes the selected
            // page.
            for (int i = 0; i < WorksUIs.Count; i++)
            {
                if (WorksUIs[i].JobData.Running)
                {
                    GameManager.CurrentlyChosenWork = i;
                    SetStopWorkButton(WorksUIs[i]);
                }
            }

            TargetPosition = WorksPanel.GetComponent<RectTransform>().localPosition.x;
            // Shifts left by one page width per index. For example, index 2 moves the panels 1356
            // units left of their starting X.
            TargetPosition -= GameManager.CurrentlyChosenWork * 678;

            // All three panels move to the same X so the work, clothes and locked layers stay
            // aligned.
            WorksPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
            ClothesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
            LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);

         }

        private void CreateWorkUIs(FactoryData data, int index)
        {
            //create gameobject
            UIWork newUi = Instantiate(WorkPrefab, WorksPanel.transform);

            GameObject newCloth = Instantiate(ClothPrefab[index], ClothesPanel.transform);

            newUi.SetWorkUI(data, WorkAnimations[index]);

            UILockedWork newLockedUi = Instantiate(LockedWorkPrefab, LockedsPanel.transform);

            newLockedUi.Initialize(data);

            WorksUIs.Add(newUi);
            LockedUIs.Add(newLockedUi);
        }

        public void UpdatePanel()
        {
            // Refreshes idle timers and locked-overlay state for every page, whether or not it is
            // visible.
            foreach (UIWork ui in WorksUIs)
            {
                ui.UpdateIdleTimer();
            }

            foreach (UILockedWork ui in LockedUIs)
            {
                ui.UpdateLockedPanel();
            }
        }
       
        /// <summary>
        /// Wraps around: with 3 works, index 2 goes to 0. Unlike MoveRight, this does not move the
        /// panels or start a job.
        /// </summary>
        public void NextWork()
        {
            int newWorkIndex = GameManager.CurrentlyChosenWork;
            Debug.Log(GameManager.CurrentlyChosenWork);
            if (newWorkIndex +1 >= WorksUIs.Count)
            {
                newWorkIndex = 0;
            }
            else
            {
                newWorkIndex++;
            }

            SetWork(newWorkIndex);

        }

        /// <summary>
        /// Wraps around: index 0 goes to the last page.
        /// </summary>
        public void PreviousWork()
        {
            int newWorkIndex = GameManager.CurrentlyChosenWork;
            if (newWorkIndex - 1 < 0)
            {
                newWorkIndex = WorksUIs.Count - 1;
            }
            else
            {
                newWorkIndex--;
            }
            SetWork(newWorkIndex);
        }

        private void SetWork(int workIndex)
        {

            // Closes the page at the old index, which is still stored in CurrentlyChosenWork at this
            // point, before opening the new one.
            WorksUIs[GameManager.CurrentlyChosenWork].CloseWork();

            WorksUIs[workIndex].OpenWork();

            GameManager.CurrentlyChosenWork = workIndex;
        }

        /// <summary>
        /// Does not wrap. On the last page this does nothing.
        /// </summary>
        public void MoveRight()
        {
            int newWorkIndex = GameManager.CurrentlyChosenWork;
            if (newWorkIndex + 1 < WorksUIs.Count)
            {

                TargetPosition -= 678;
                WorksPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
                ClothesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
                LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
                GameManager.CurrentlyChosenWork = newWorkIndex + 1;

                // StartJobByIndex stops every job first, so leaving a page also stops its job. A
                // locked target ends up with no job running.
                WorkManager.Instance.StartJobByIndex(GameManager.CurrentlyChosenWork);
                AudioManager.Instance.PlayNextWork();
            }
        }
        public void MoveLeft()
        {
            // Does not wrap. On the first page this does nothing.
            int newWorkIndex = GameManager.CurrentlyChosenWork;
            if (newWorkIndex - 1 >= 0)
            {

                TargetPosition += 678;
                WorksPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
                ClothesPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
                LockedsPanel.GetComponent<RectTransform>().DOLocalMoveX(TargetPosition, 0.5f, false);
                GameManager.CurrentlyChosenWork = newWorkIndex - 1;
                WorkManager.Instance.StartJobByIndex(GameManager.CurrentlyChosenWork);
                AudioManager.Instance.PlayNextWork();
            }
        }
        

        /// <summary>
        /// Hides the start button on every page, then shows the stop button only on pages whose job
        /// is running.
        /// </summary>
        public void SetStopWorkButton(UIWork newWork)
        {
            foreach (UIWork work in WorksUIs)
            {
                work.SetWorkingButton(false);

                if (work.JobData.Running)
                {
                    work.SetStopWorkingButton(true);
                }
            }
        }

        /// <summary>
        /// Puts every page back into its start-working state.
        /// </summary>
        public void SetStartWorkingButtons()
        {
            foreach (UIWork work in WorksUIs)
            {
                work.SetStopWorkingButton(false);
                work.SetWorkingButton(true);

            }
        }

        /// <summary>
        /// Resumes the job for the selected page before showing the panel, then refreshes the pages
        /// immediately instead of waiting for the next UI tick.
        /// </summary>
        public void OpenPanel()
        {
            WorkManager.Instance.StartJobByIndex(GameManager.CurrentlyChosenWork);
            gameObject.SetActive(true);
            UpdatePanel();
        }

        /// <summary>
        /// Closing the screen stops all jobs, which also ends energy drain in GameUpdateManager.
        /// </summary>
        public void ClosePanel()
        {
            WorkManager.Instance.StopJobs();
            gameObject.SetActive(false);
        }
    }


}
