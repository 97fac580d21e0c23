/*
 * Keeps the player's progress and settings in one Save object. It is stored as JSON under the
 * PlayerPrefs key "SaveGame", read on start and written again on pause and quit. After loading,
 * Start pushes the state into MenuManager, so MenuManager.instance must already exist.
 */
using UnityEngine;

[System.Serializable]
public class Save {
    public int Points;
    public int BestScore;
    public bool Tutor;
    public bool Mute;
    public bool Sound;
    public bool Reklama;
    public bool Allcube;
    public int OborotCube;
    public int Rate;
    public bool[] Cube = new bool[12];
    public bool[] Achivments = new bool[7];
    public bool[] Hello = new bool[4];
}
public class PlayerSaves : MonoBehaviour
{
    public static PlayerSaves instance { get; set; }
    public Save sv = new Save();

    private void Start() {
        instance = this;
        if (!PlayerPrefs.HasKey("SaveGame")) {
            // The default state is stored before Cube is set up, so cube 0's unlock reaches
            // PlayerPrefs only with the next save on pause or quit.
            PlayerPrefs.SetString("SaveGame", JsonUtility.ToJson(sv));
            sv.Hello = new bool[4];
            sv.Cube = new bool[12] { true, false, false, false, false, false, false, false, false, false, false, false };
            sv.Achivments = new bool[7];
            Load();
        }
        else {
            // Arrays read from an older save may be shorter than now, and proveraka replaces such
            // arrays before anything indexes them.
            sv = JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SaveGame"));
            proveraka();
            Debug.Log("Сохранения загружены");
            Load();
        }

        // PurchaseStart, called below, sets both labels again from the store state.
        MenuManager.instance.RandomsCubic();
        if (sv.Reklama)
            MenuManager.instance.Noads.text = "Bought";
        if (sv.Allcube)
            MenuManager.instance.AllCube.text = "Bought";
        // Rate 3 means "later", so the rating prompt is shown again on each launch.
        if (sv.Rate == 3)
            MenuManager.instance.Rate();
        MenuManager.instance.PurchaseStart();
        MenuManager.instance.StartMusic();
        GoogleOnl.Instance.TrySilentSignIn();
    }

    public void Load() {
        MenuManager.instance.UpdateStatic();
        // Copies the loaded sound and music settings onto the menu icons and stops the music if it
        // is muted.
        if (sv.Sound) {
            MenuManager.instance.Sound.color = new Color(1, 1, 1, 0.38f);
        }
        if (sv.Mute) {
            MenuManager.instance.Audio.Stop();
            MenuManager.instance.mute.color = new Color(1, 1, 1, 0.38f);
        }
    }
    void OnApplicationPause(bool pause) {
        PlayerPrefs.SetString("SaveGame", JsonUtility.ToJson(sv));
    }
    void proveraka() {
        // Any array that is too short is replaced with a new all-false array, which drops its old
        // flags.
        if (sv.Achivments.Length < 7) {
            sv.Achivments = new bool[7];
        }
        if (sv.Hello.Length < 4) {
            sv.Hello = new bool[4];
        }
    }
    void OnApplicationQuit() {
        PlayerPrefs.SetString("SaveGame", JsonUtility.ToJson(sv));
    }

    public void AchivUpdate() {
        // Each achievement is reported once, guarded by its flag. With OborotCube at 600, a first
        // call reports both achievement 1 and achievement 2.
        if (sv.OborotCube >= 100 && !sv.Achivments[0]) {
            GoogleOnl.Instance.Achivment1();
            sv.Achivments[0] = true;
        }
        if (sv.OborotCube >= 500 && !sv.Achivments[1]) {
            GoogleOnl.Instance.Achivment2();
            sv.Achivments[1] = true;
        }
        if (sv.OborotCube >= 1000 && !sv.Achivments[2]) {
            GoogleOnl.Instance.Achivment3();
            sv.Achivments[2] = true;
        }
        if (sv.OborotCube >= 2500 && !sv.Achivments[3]) {
            GoogleOnl.Instance.Achivment4();
            sv.Achivments[3] = true;
        }
        if (sv.OborotCube >= 5000 && !sv.Achivments[4]) {
            GoogleOnl.Instance.Achivment5();
            sv.Achivments[4] = true;
        }
        if (sv.OborotCube >= 10000 && !sv.Achivments[5]) {
            GoogleOnl.Instance.Achivment6();
            sv.Achivments[5] = true;

        }
        if (sv.Hello[0] && sv.Hello[1] && sv.Hello[2] && sv.Hello[3] && !sv.Achivments[6]) {
            GoogleOnl.Instance.Achivment7();
            sv.Achivments[6] = true;
        }
    }
}
