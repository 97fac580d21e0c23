/*
 * Builds the game's scene in code and drives it from typed lines. Start resets the engine loop,
 * creates every object, asset and component that the game's behaviours expect in their public
 * fields, then runs one frame so those behaviours have started before the first command. Command
 * turns a line into a swipe, an Escape key press, a wait, a screen dump or a public method call
 * found by reflection, and most of these run at least one frame. Build fills the private lists
 * (behaviours, texts, panels, screens, animators), which are what Click searches and what Show
 * reports.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene as the Unity scene holds it, runs the engine loop and turns
/// typed lines into button clicks, animation events, swipes and keys.
/// </summary>
public class Scene
{
    /// <summary>
    /// Build assigns these; Show reads Menu, Lang and Board directly, so it works only after Build.
    /// </summary>
    public MenuManager Menu;
    public PlayerSaves Saves;
    public LangSystem Lang;
    public ChangerColor Board;
    public Control Player;
    public CameraManager Camera;
    public GamePlayAnim Anim;
    public AdManager Ads;
    public PurchaseManager Purchases;

    /// <summary>
    /// Only components made through Add go here, in creation order. Click takes the first one whose
    /// type name matches, so a second component of the same type could not be reached.
    /// </summary>
    readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    /// <summary>
    /// Show prints each of these, under its object's name, only while its text is not empty.
    /// </summary>
    readonly List<Text> texts = new List<Text>();
    readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Show counts a screen as on show while its anchored x is below 1600.
    /// </summary>
    readonly List<RectTransform> screens = new List<RectTransform>();
    /// <summary>
    /// Show reads six fixed bool parameters from each of these animators.
    /// </summary>
    readonly List<Animator> animators = new List<Animator>();

    /// <summary>Builds the scene and runs its first frame, so every Awake and Start has run.</summary>
    public static Scene Start()
    {
        EngineLoop.NewScene();
        Scene scene = new Scene();
        scene.Build();
        EngineLoop.Step();
        return scene;
    }

    /// <summary>
    /// Registering in behaviours is what lets Click reach a component; parts added with
    /// AddComponent directly (Renderer, AudioSource, MeshFilter) cannot be clicked.
    /// </summary>
    T Add<T>(GameObject go) where T : MonoBehaviour, new()
    {
        T b = go.AddComponent<T>();
        behaviours.Add(b);
        return b;
    }

    Text NewText(string name)
    {
        Text t = new GameObject(name).AddComponent<Text>();
        texts.Add(t);
        return t;
    }

    /// <summary>
    /// Show lists a panel while activeSelf is true, so the active flag given here is its state on
    /// the first frame.
    /// </summary>
    GameObject Panel(string name, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        panels.Add(go);
        return go;
    }

    RectTransform Screen(string name, float x, float y)
    {
        RectTransform r = new GameObject(name).AddComponent<RectTransform>();
        r.anchoredPosition = new Vector2(x, y);
        screens.Add(r);
        return r;
    }

    Animator NewAnimator(GameObject go)
    {
        Animator a = go.AddComponent<Animator>();
        animators.Add(a);
        return a;
    }

    static Material Blank(string name)
    {
        return new Material { name = name };
    }

    /// <summary>
    /// The length is in samples at 44100 Hz, mono, truncated: 0.1 s gives 4410 samples and 90 s
    /// gives 3969000.
    /// </summary>
    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static Image NewImage(string name)
    {
        return new GameObject(name).AddComponent<Image>();
    }

    void Build()
    {
        // Creation order is Update order: the cube rolls before the board places its tiles.
        Purchases = Add<PurchaseManager>(new GameObject("PurchaseManager"));
        // Kept in a variable because the menu's two AudioSources are added to this object further
        // down.
        GameObject menuObject = new GameObject("MenuManager");
        Menu = Add<MenuManager>(menuObject);
        Saves = Add<PlayerSaves>(new GameObject("PlayerSaves"));
        Lang = Add<LangSystem>(new GameObject("LangSystem"));
        Ads = Add<AdManager>(new GameObject("AdManager"));
        GameObject cube = new GameObject("PlayerCube");
        Player = Add<Control>(cube);
        Anim = Add<GamePlayAnim>(cube);
        Renderer cubeRenderer = cube.AddComponent<Renderer>();
        // Index 1 is the material whose colour Show prints as the cube's colour.
        cubeRenderer.sharedMaterials = new[] { Blank("CubeBody"), Blank("CubeFace") };
        GameObject boardObject = new GameObject("ChangerColor");
        Board = Add<ChangerColor>(boardObject);
        GameObject cameraObject = new GameObject("Camera");
        cameraObject.transform.position = new Vector3(3.421765f, 2.59f, -0.34f);
        Camera = Add<CameraManager>(cameraObject);

        Material tileMaterial = Blank("Tile");
        Board.FonsCube = new GameObject[8];
        Board.FonsCubeCol = new Renderer[8];
        // Tile 0 starts at (0, -1, 0), the height TileColour counts as risen; the other seven all
        // start at x 21.35, y -1.
        for (int i = 0; i < 8; i++)
        {
            GameObject tile = new GameObject("Tile" + i);
            tile.transform.position = i == 0 ? Vector3.down : new Vector3(21.35f, -1f, 0f);
            Board.FonsCube[i] = tile;
            Board.FonsCubeCol[i] = tile.AddComponent<Renderer>();
            Board.FonsCubeCol[i].sharedMaterials = new[] { tileMaterial };
        }
        // Both status arrays have eight entries, one per tile, matching FonsCube and FonsCubeCol.
        Board.FonsCubeStatus = new int[8];
        Board.FonsCubeColStatus = new int[8];
        Board.PlayerCube = cube;
        Board.PlayerCubeRender = cubeRenderer;
        Board.ScoreTE = NewText("ScoreTE");
        Board.TimerPorametrs = NewImage("TimerPorametrs");

        Menu.Audio = menuObject.AddComponent<AudioSource>();
        Menu.SoundsAudio = menuObject.AddComponent<AudioSource>();
        Menu.SoundMenu = new[] { Clip("Track1", 90f), Clip("Track2", 90f), Clip("Track3", 90f) };
        Menu.Click = Clip("Click", 0.1f);
        Menu.Swipe = Clip("Swipe", 0.2f);
        Menu.PandoraS = Clip("PandoraS", 5f);
        Menu.Pandorsopen = Clip("Pandorsopen", 1f);
        Menu.Nyn = Clip("Nyn", 60f);
        Menu.Port = Clip("Port", 60f);
        Menu.Noads = NewText("Noads");
        Menu.AllCube = NewText("AllCube");
        Menu.BestScore = NewText("BestScoreValue");
        Menu.Points = NewText("Points");
        Menu.PointsPlusTE = NewText("PointsPlusTE");
        Menu.PointsMenu = NewText("PointsMenu");
        Menu.knopkaR = new GameObject("knopkaR").AddComponent<Button>();
        Menu.Strelka1 = Panel("Strelka1", true);
        Menu.Strelka2 = Panel("Strelka2", true);
        Menu.Gradientinv = NewImage("Gradientinv");
        Menu.Gradinv1 = NewImage("Gradinv1");
        Menu.Gradinv2 = NewImage("Gradinv2");
        Menu.CloseCube = NewText("CloseCube");
        Menu.OpisanieCube = NewText("OpisanieCube");
        Menu.colPan = Blank("colPan");
        Menu.Pandora = Panel("Pandora", false);
        Menu.Casenot = NewText("Casenot");
        Menu.GradientCase = NewImage("GradientCase");
        Menu.KnopkaOpenCase = Panel("KnopkaOpenCase", true);
        Menu.KnopkaCaseClose = Panel("KnopkaCaseClose", false);
        Menu.TextCube = NewText("TextCube");
        // Show prints the name of the mesh on GlavCubes and on CaseCube, so these names (Cube1 to
        // Cube12) are what "cube shown" and "loot box" report.
        Menu.CubikPrise = new Mesh[12];
        for (int i = 0; i < 12; i++)
            Menu.CubikPrise[i] = new Mesh { name = "Cube" + (i + 1) };
        Menu.GlavCubes = cube.AddComponent<MeshFilter>();
        Menu.CaseCube = new GameObject("CaseCube").AddComponent<MeshFilter>();
        // Sett and GlavMenu start below the 1600 bound and are listed as on screen; SettingMenu
        // and ShopMenu start at 1600 and are not.
        Menu.Sett = Screen("Sett", 0f, 0f);
        Menu.GlavMenu = Screen("GlavMenu", 1f, 1f);
        Menu.SettingMenu = Screen("SettingMenu", 1600f, -1600f);
        Menu.ShopMenu = Screen("ShopMenu", 1600f, -1600f);
        Menu.Kubic = cube.transform;
        Menu.Kubic1 = Board.FonsCube[0].transform;
        // MenuCamera and CameraMenegare are the same camera object, which also holds MenuCamAnim.
        Menu.MenuCamera = cameraObject;
        Menu.CameraMenegare = cameraObject;
        Menu.PlayersCubes = cube;
        Menu.CaseMenu = Panel("CaseMenu", false);
        Menu.GlavShop = Panel("GlavShop", true);
        Menu.inventarShop = Panel("inventarShop", false);
        Menu.DonatsShop = Panel("DonatsShop", false);
        // Show names animator states after these objects, for example "Camera.StartGame" or
        // "GlavMenu.Invent".
        Menu.MenuCamAnim = NewAnimator(cameraObject);
        Menu.GlavMenuAnim = NewAnimator(Menu.GlavMenu.gameObject);
        Menu.PlayerCube = NewAnimator(cube);
        Menu.GameplayMenuAnim = NewAnimator(new GameObject("GameplayMenu"));
        Menu.ParagonCase = NewAnimator(new GameObject("ParagonCase"));
        Menu.RateS = Panel("RateS", false);
        Menu.MenuTutors = Panel("MenuTutors", false);
        Menu.NynCats = Blank("NynCats");
        Menu.Standart = Blank("Standart");
        Menu.mute = NewImage("mute");
        Menu.Sound = NewImage("Sound");
        // The sky starts as the Standart material, so Show reports "Standart" until something
        // replaces it.
        RenderSettings.skybox = Menu.Standart;

        Lang.LangButton = NewImage("LangButton");
        // Flag 0 is FlagRU and flag 1 is FlagEN.
        Lang.Flags = new[] { new Sprite { name = "FlagRU" }, new Sprite { name = "FlagEN" } };
        // Every public field whose type is exactly Text gets its own Text named after the field,
        // and each is listed for Show; a field typed as a subclass of Text is left unset.
        foreach (FieldInfo field in typeof(LangSystem).GetFields())
            if (field.FieldType == typeof(Text))
                field.SetValue(Lang, NewText(field.Name));
    }

    /// <summary>Carries out one typed line and lets at least one frame run; returns what to print.</summary>
    public string Command(string line)
    {
        // Splitting drops empty entries, so "  swipe   left " gives ["swipe", "left"].
        string[] words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        // An empty line just runs one frame.
        if (words.Length == 0)
            EngineLoop.Step();
        else if (words[0] == "swipe" && words.Length == 2)
            output = Swipe(words[1]);
        else if (words[0] == "key" && words.Length == 2 && words[1] == "escape")
        {
            Input.PressKey(KeyCode.Escape);
            EngineLoop.Step();
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            EngineLoop.Run(seconds);
        else if (words[0] == "show")
        {
            // The snapshot is taken before the frame runs, so it shows the state left by the
            // previous command.
            output = Show();
            EngineLoop.Step();
        }
        else if (words[0] == "quit")
            EngineLoop.Quit();
        else
            output = Click(words);
        return output;
    }

    /// <summary>A mouse drag of 100 pixels over four frames, then the release, and the frames a roll
    /// takes, as a player waits for the cube.</summary>
    string Swipe(string direction)
    {
        // Each step is 25 pixels. Starting from (540, 960), the five positions for i = 0 to 4 end
        // 100 pixels away, so a left swipe ends at (440, 960). Each position is held for one
        // frame.
        Vector2 step;
        switch (direction)
        {
            case "left": step = new Vector2(-25f, 0f); break;
            case "right": step = new Vector2(25f, 0f); break;
            case "up": step = new Vector2(0f, 25f); break;
            case "down": step = new Vector2(0f, -25f); break;
            // An unknown direction returns the usage text and runs no frame.
            default: return "swipe left, right, up or down";
        }
        Vector2 at = new Vector2(540f, 960f);
        for (int i = 0; i <= 4; i++)
        {
            Input.SetMouse(true, new Vector2(at.x + step.x * i, at.y + step.y * i));
            EngineLoop.Step();
        }
        // The button is released at the last position, then 0.35 seconds of frames run so the roll
        // is done before the next command.
        Input.SetMouse(false, Input.mousePosition);
        EngineLoop.Run(0.35f);
        return "";
    }

    /// <summary>"Type.Method [argument]": what a button's click or an animation's event calls.</summary>
    string Click(string[] words)
    {
        // "MenuManager.Play" splits into ["MenuManager", "Play"]. A word with no dot, or with more
        // than one, finds no behaviour and ends as an unknown command.
        string[] target = words[0].Split('.');
        MonoBehaviour behaviour = target.Length == 2 ? behaviours.Find(b => b.GetType().Name == target[0]) : null;
        MethodInfo method = behaviour?.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public);
        // The number of typed arguments must equal the method's parameter count.
        if (method == null || method.GetParameters().Length != words.Length - 1)
            return "unknown command: " + string.Join(" ", words);
        // The single argument is converted to the parameter's type with the invariant culture:
        // "PurchaseManager.BuyProductID noads" passes the string as it is, while "x" for an int
        // parameter throws a FormatException.
        object[] args = words.Length == 2 ? new object[] { System.Convert.ChangeType(words[1], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : new object[0];
        method.Invoke(behaviour, args);
        // One frame runs after the call, so the output of the next show includes what the game did
        // that frame.
        EngineLoop.Step();
        return "";
    }

    /// <summary>What the screen shows: texts, panels and screens on show, animator states, the
    /// double-reward button, the track playing, the sound icons, the sky, the cube on show in the menu or
    /// inventory and in the loot box with their rarity colours, the cube's colour and its four
    /// neighbours' (right, left, up, down).</summary>
    public string Show()
    {
        StringBuilder s = new StringBuilder();
        // Empty texts are left out, so the output lists only the texts that have something to
        // show.
        foreach (Text t in texts)
            if (t.text != "")
                s.Append(t.gameObject.name).Append(": ").Append(t.text).Append('\n');
        List<string> shown = new List<string>();
        foreach (GameObject p in panels)
            if (p.activeSelf)
                shown.Add(p.name);
        foreach (RectTransform r in screens)
            if (r.anchoredPosition.x < 1600f)
                shown.Add(r.gameObject.name);
        s.Append("on screen: ").Append(string.Join(", ", shown)).Append('\n');
        List<string> states = new List<string>();
        // A state is listed only while its bool is true, as object.state.
        foreach (Animator a in animators)
            foreach (string state in new[] { "StartGame", "EndGame", "Games", "Invent", "CaseShop", "open" })
                if (a.GetBool(state))
                    states.Add(a.gameObject.name + "." + state);
        s.Append("animations: ").Append(string.Join(", ", states)).Append('\n');
        s.Append("double reward button: ").Append(Menu.knopkaR.interactable ? "on" : "off").Append('\n');
        s.Append("language flag: ").Append(Lang.LangButton.sprite?.name).Append('\n');
        // The clip's name is shown only while the source is playing; otherwise "none".
        s.Append("music: ").Append(Menu.Audio.isPlaying ? Menu.Audio.clip.name : "none");
        // An icon reads "dim" when its alpha is below 1.
        s.Append("  music icon ").Append(Menu.mute.color.a < 1f ? "dim" : "on").Append("  effects icon ").Append(Menu.Sound.color.a < 1f ? "dim" : "on");
        s.Append("  sky ").Append(RenderSettings.skybox?.name).Append('\n');
        // A missing mesh leaves "cube shown" blank, while the loot box prints "-".
        s.Append("cube shown: ").Append(Menu.GlavCubes.mesh?.name).Append("  inventory rarity #").Append(ColorUtility.ToHtmlStringRGB(Menu.Gradientinv.color));
        s.Append("  loot box: ").Append(Menu.CaseCube.mesh?.name ?? "-").Append(" rarity #").Append(ColorUtility.ToHtmlStringRGB(Menu.GradientCase.color)).Append('\n');
        // The four neighbours are one unit away along x and z, the grid that TileColour searches.
        Vector3 at = Board.PlayerCube.transform.position;
        s.Append("cube #").Append(ColorUtility.ToHtmlStringRGB(Board.PlayerCubeRender.materials[1].color));
        s.Append("  right ").Append(TileColour(at.x + 1, at.z)).Append("  left ").Append(TileColour(at.x - 1, at.z));
        s.Append("  up ").Append(TileColour(at.x, at.z + 1)).Append("  down ").Append(TileColour(at.x, at.z - 1));
        return s.ToString();
    }

    /// <summary>The colour of the risen tile at x, z, or "-" where there is none.</summary>
    public string TileColour(float x, float z)
    {
        // All eight tiles are checked and the first match wins. With the cube at x 0, z 0, a tile
        // at (1, -1, 0) is its right neighbour.
        for (int i = 0; i < 8; i++)
        {
            Vector3 p = Board.FonsCube[i].transform.position;
            // Only a tile at height -1 counts as risen, within 0.01 on every axis, so a tile at
            // any other height reads as "-".
            if (Mathf.Abs(p.x - x) < 0.01f && Mathf.Abs(p.z - z) < 0.01f && Mathf.Abs(p.y + 1f) < 0.01f)
                return "#" + ColorUtility.ToHtmlStringRGB(Board.FonsCubeCol[i].materials[0].color);
        }
        return "-";
    }
}
