/*
 * Localises the menu texts. A language code saved in PlayerPrefs selects a JSON file under
 * StreamingAssets, which is parsed into the static lng and copied into the assigned Text fields.
 * Awake picks a default code and applies it, Start aligns LangIndex and the flag with the saved
 * code, and SwitcButton cycles to the next code and reapplies.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class LangSystem : MonoBehaviour
{
    string Json;
    /// <summary>
    /// A 1-based position in langArray; uses subtract 1 when indexing.
    /// </summary>
    private int LangIndex = 1;
    public Image LangButton;
    /// <summary>
    /// Must be in the same order as langArray, since both are read with the same index.
    /// </summary>
    public Sprite[] Flags;

    //TextMenu
    public Text Donate;
    public Text TapToPlay;
    public Text ChangeMusic;
    public Text Shop;
    public Text Setting;
    public Text Audio;
    public Text Autors;
    public Text WeAre;
    public Text inventory;
    public Text Score;
    public Text BestScore;
    public Text TapToRestart;
    public Text Tutor1;
    public Text Tutor2;
    public Text Tutor3;

    string[] langArray = new string[]
    {
        "ru-RU",
        "en-US"
    };

    // Use this for initialization
    void Awake ()
    {
        if (!PlayerPrefs.HasKey("Language"))
        {
            // Russian, Ukrainian and Belarusian systems default to ru-RU, all others to en-US; an
            // already saved choice is kept.
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                PlayerPrefs.SetString("Language", "ru-RU");
            }
            else
            {
                PlayerPrefs.SetString("Language", "en-US");
            }
        }
        LangLoad();
        ChangeLanguage();
    }
    void Start()
    {
        for (int i=0; i< langArray.Length; i++)
        {
            if (PlayerPrefs.GetString("Language") == langArray[i])
            {
                // If the saved code is not in langArray, LangIndex stays 1 and the flag is left
                // unchanged.
                LangIndex = i + 1;
                LangButton.sprite = Flags[i];
                break;
            }
        }
    }
    void LangLoad()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "Language/" + PlayerPrefs.GetString("Language") + ".json");

        WWW reader = new WWW(filePath);
        // Spins until the request completes, so loading blocks the calling frame.
        while (!reader.isDone) { }

        Json = reader.text;

        // JSON keys map to Lang fields by name; any field missing from the file stays null.
        lng = JsonUtility.FromJson<Lang>(Json);
    }
    public void SwitcButton()
    {
        // With two codes, index 1 goes to 2 and 2 wraps back to 1.
        if(LangIndex != langArray.Length)
        {
            LangIndex += 1;
        }
        else
        {
            LangIndex = 1;
        }
        PlayerPrefs.SetString("Language", langArray[LangIndex - 1]);
        LangButton.sprite = Flags[LangIndex - 1];
        LangLoad();
        ChangeLanguage();
    }
    public static Lang lng = new Lang();

    public void ChangeLanguage()
    {
        Donate.text = lng.Donate;
        TapToPlay.text = lng.TapToPlay;
        ChangeMusic.text = lng.ChangeMusic;
        Shop.text = lng.Shop;
        Setting.text = lng.Setting;
        Audio.text = lng.Audio;
        Autors.text = lng.Autors;
        WeAre.text = lng.WeAre;
        inventory.text = lng.inventory;

        Score.text = lng.Score;
        BestScore.text = lng.BestScore;
        TapToRestart.text = lng.TapToRestart;
        Tutor1.text = lng.Tutor1;
        Tutor2.text = lng.Tutor2;
        Tutor3.text = lng.Tutor3;
    }
}

public class Lang
{
    public string Cube1;
    public string Cube2;
    public string Cube3;
    public string Cube4;
    public string Cube5;
    public string Cube6;
    public string Cube7;
    public string Cube8;
    public string Cube9;
    public string Cube10;
    public string Cube11;
    public string Cube12;
    public string Close;
    public string Donate;
    public string TapToPlay;
    public string ChangeMusic;
    public string Shop;
    public string Setting;
    public string Audio;
    public string Autors;
    public string WeAre;
    public string Earn;
    public string TapToOpen;
    public string inventory;
    public string Buy;
    public string Bought;
    public string Score;
    public string BestScore;
    public string TapToRestart;
    public string Tutor1;
    public string Tutor2;
    public string Tutor3;
}
