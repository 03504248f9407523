/*
 * Registers a builder for each scene name and builds both scenes in code. "Start" holds one
 * GameStartManager. "Main" holds the game object with its managers, a canvas with the energy
 * texts, the works screen, the multiplier panel and the icon burster, plus a "Prefabs" holder for
 * templates. The static fields keep the parts that Program and the tests drive, and each build of
 * "Main" replaces them. Because AddComponent and SetActive call Awake as soon as an object is
 * active in the hierarchy, the order of steps decides when each behaviour wakes.
 */
namespace EvnoTra
{
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    // The host's part: the objects and prefabs that the "Start" and "Main" scenes would hold. Art
    // is blank placeholders.
    public static class Scenes
    {
        public static UIWorksManager Works;
        public static IconsBurster Burster;
        public static GameObject Canvas;

        public static void Register()
        {
            // The root is made inactive and then activated, so Awake runs only after the component
            // is attached.
            SceneManager.Register("Start", () => Make<GameStartManager>("Start", null).gameObject.SetActive(true));
            SceneManager.Register("Main", BuildMain);
        }

        // Built inactive and activated last, so that fields are set before Awake.
        private static void BuildMain()
        {
            GameObject main = Make("Main", null);
            GameObject prefabs = Make("Prefabs", main);
            // Only this holder is inactive; the templates under it keep activeSelf true, so they
            // never wake themselves but their copies start active.
            prefabs.SetActive(false);
            WorkManager work = Make<WorkManager>("Game", main);
            work.gameObject.AddComponent<GameUpdateManager>();
            work.gameObject.AddComponent<UpgradesManager>();
            work.gameObject.AddComponent<QuestDataManager>();
            AudioManager audio = work.gameObject.AddComponent<AudioManager>();
            audio.Source = work.gameObject.AddComponent<AudioSource>();
            audio.NextWorkClip = new AudioClip { name = "next-work" };

            Canvas = Make("Canvas", main);
            UIManager ui = Canvas.AddComponent<UIManager>();
            ui.EnergyText = Make<Text>("Energy", Canvas);
            ui.EPSText = Make<Text>("EPS", Canvas);
            Works = Make<UIWorksManager>("Works", Canvas);
            // Hidden, so its behaviours stay asleep when main is activated and wake only when the
            // screen is shown; until then UIWorksManager.Instance, which searches active objects,
            // finds nothing.
            Works.gameObject.SetActive(false);
            Works.WorksPanel = Make("WorksStrip", Works.gameObject);
            Works.ClothesPanel = Make("ClothesStrip", Works.gameObject);
            Works.LockedsPanel = Make("LockedsStrip", Works.gameObject);
            work.WorkplacesData = new FactoryData[3];
            Works.WorkAnimations = new GameObject[3];
            Works.ClothPrefab = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                FactoryData data = work.WorkplacesData[i] = ScriptableObject.CreateInstance<FactoryData>();
                data.ID = i;
                // Workplaces 0 and 1 start unlocked and 2 locked; completion times are 10, 20 and
                // 30.
                data.Unlocked = i < 2;
                data.CompletionTimer = 10 * (i + 1);
                Works.WorkAnimations[i] = Make<Image>("Animation" + i, prefabs).gameObject;
                Works.ClothPrefab[i] = Make<Image>("Cloth" + i, prefabs).gameObject;
            }
            UIWork page = Works.WorkPrefab = Make<UIWork>("Work", prefabs);
            page.TimerText = Make<Text>("Timer", page.gameObject);
            page.WorkingButton = Make<Image>("StartWorkingButton", page.gameObject).gameObject;
            page.StopWorkingButton = Make<Image>("StopWorkingButton", page.gameObject).gameObject;
            // Only the start button shows at first.
            page.StopWorkingButton.SetActive(false);
            Works.LockedWorkPrefab = Make<Image>("Locked", prefabs).gameObject.AddComponent<UILockedWork>();

            UIMultiplierPanel multiplier = Make<UIMultiplierPanel>("Multiplier", Canvas);
            multiplier.MultiplierTime = 90;
            multiplier.TimerText = Make<Text>("Timer", multiplier.gameObject);

            FallingIcon icon = Make<FallingIcon>("Icon", prefabs);
            icon.ObjectImage = icon.gameObject.AddComponent<Image>();
            icon.gameObject.AddComponent<Rigidbody2D>();
            icon.NumberText = Make<Text>("Number", icon.gameObject);
            icon.FullColor = Color.white;
            icon.UseText = icon.UseImage = true;
            Burster = Make<IconsBurster>("Burster", Canvas);
            Burster.fallingIcon = icon;
            Burster.statNames = new[] { "energy", "coin" };
            Burster.sprites = new[] { new Sprite { name = "energy" }, new Sprite { name = "coin" } };
            // Wakes in hierarchy order: the Game object's five behaviours first, then UIManager
            // and the canvas children, skipping Prefabs and the hidden works screen.
            main.SetActive(true);
        }

        // A scene's root starts inactive.
        private static GameObject Make(string name, GameObject parent)
        {
            GameObject made = new GameObject(name);
            made.SetActive(parent != null);
            made.transform.parent = parent?.transform;
            return made;
        }

        private static T Make<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();
    }
}
