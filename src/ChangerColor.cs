/*
 * Runs a colour-matching cube game in which the player cube stands on a centre tile, with
 * neighbouring floor tiles each holding a colour stored per direction. A move scores only when the
 * player's colour equals the colour stored for the chosen direction. Proverka tags each of the
 * eight tiles by its position relative to the player and stores the move in Naprav. TransformCubic
 * then animates the move over about a third of a second: it sinks old tiles, raises reused ones
 * into the free neighbour slots with fresh palette colours, and re-rolls the player colour from
 * the four direction colours. Update also drives the start-up sequence through Stages, the idle
 * colour cycle, and the Times countdown; all of them share the colour, flag and timer fields.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ChangerColor : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static ChangerColor instance { get; set; }

    public Color testCol;
    /// <summary>
    /// Progress of the current move animation; TransformCubic adds 3 per second and resets it to 0
    /// once it passes 1.
    /// </summary>
    private float t = 0;
    /// <summary>
    /// Move being animated (1 to 4), copied by Proverka from Control.instance.Naprav; 0 means idle,
    /// and TransformCubic returns it to 0 when t passes 1.
    /// </summary>
    private int Naprav;
    /// <summary>
    /// Colour stored for each direction; CheckColor compares the player's colour with the one for
    /// the chosen direction (1 Rigth, 2 Left, 3 Up, 4 Down).
    /// </summary>
    public Color Rigth;
    public Color Left;
    public Color Up;
    public Color Down;
    /// <summary>
    /// Per-move flags that mark a direction's colour as assigned, so the random pick and RemoveAt
    /// run on one frame of the animation only; all four clear when t passes 1.
    /// </summary>
    public bool RigthB;
    public bool LeftB;
    public bool UpB;
    public bool DownB;

    /// <summary>
    /// Set by TransformCubic when a sinking tile passes y = -10, which makes Update run
    /// ScaleTransformDown until g passes 1.
    /// </summary>
    public bool ScaleB;

    public GameObject PlayerCube;
    public Renderer PlayerCubeRender;

    /// <summary>
    /// Renderers paired with FonsCube by index; materials[0] holds each tile's colour, and index 0
    /// is the centre tile that mirrors the player's colour.
    /// </summary>
    public Renderer[] FonsCubeCol;

    /// <summary>
    /// Proverka, TransformCubic and ScaleTransformDown all loop over indices 0 to 7, so this array
    /// needs at least eight tiles.
    /// </summary>
    public GameObject[] FonsCube;

    /// <summary>
    /// Role codes written by Proverka: 1 for the one tile on a single side along the move axis, 2
    /// for the tile on the other side and the two across the axis (these sink and shrink), 4 for
    /// the tile under the player, 3 for all others (reused to rise into free slots).
    /// </summary>
    public int[] FonsCubeStatus;

    public int[] FonsCubeColStatus;
    /// <summary>
    /// Shrink progress for ScaleTransformDown, rising 3 per second, so a shrink takes about a third
    /// of a second.
    /// </summary>
    private float g = 0;

    private int NapravCheck;

    public Text ScoreTE;
    public int Score;
    /// <summary>
    /// Seconds left for the next move; Times counts it down and ends the game once it drops below
    /// zero.
    /// </summary>
    public float Timer;
    public Image TimerPorametrs;
    /// <summary>
    /// Timer / 100 captured at each refill, used by Times to turn the remaining time into a fill
    /// between 0 and 1.
    /// </summary>
    public float ProcentTimer;
    /// <summary>
    /// Time removed from the 3-second allowance; it grows by 0.005 per finished move while below 2,
    /// and every loss path resets it to 0.
    /// </summary>
    private float MinusTime;

    /// <summary>
    /// While true, Update skips Times; every loss path sets it, and it clears at the end of a move
    /// animation only if GameStop is false.
    /// </summary>
    public bool EndGa;
    /// <summary>
    /// Marks a stopped game so that finishing a move animation cannot clear EndGa again.
    /// </summary>
    private bool GameStop = false;

    /// <summary>
    /// Start-up phase: 1 and 2 raise the four neighbour tiles, 3 has no branch here and waits, 4
    /// assigns colours and starts play, 0 is idle; Update calls StartGamesStatus only while it is
    /// above 0.
    /// </summary>
    public int Stages = 0;
    /// <summary>
    /// Progress from 0 to 1 shared by the start-up lerps and by the idle colour cycle in
    /// WaitStartGames.
    /// </summary>
    private float Stage;
    /// <summary>
    /// Limits ChangeColPlayer to one call per move animation; cleared with the direction flags.
    /// </summary>
    private bool GlavChangerCol;

    /// <summary>
    /// Palette of HTML hex colour strings, parsed with ColorUtility.TryParseHtmlString whenever a
    /// tile colour is drawn.
    /// </summary>
    private static string[] GameColorsOrig = { "#FFFFCC", "#FFFF99", "#FFFF66", "#FFFF33", "#FFFF00", "#CCCC00", "#FFCC66", "#FFCC00", "#FFCC33", "#CC9900", "#CC9933", "#996600", "#FF9933", "#CC9966", "#CC6600", "#996633", "#663300", "#FFCC99", "#FF9966", "#FF6600", "#CC6633", "#993300", "#660000", "#FF6633", "#CC3300", "#FF3300", "#FF0000", "#CC0000", "#990000", "#FFCCCC", "#FF9999", "#FF6666", "#FF3333", "#FF0033", "#CC0033", "#CC9999", "#CC6666", "#CC3333", "#993333", "#990033", "#330000", "#FF6699", "#FF3366", "#FF0066", "#CC3366", "#996666", "#663333", "#FF99CC", "#FF3399", "#FF0099", "#CC0066", "#993366", "#660033", "#FF66CC", "#FF00CC", "#FF33CC", "#CC6699", "#CC0099", "#990066", "#FFCCFF", "#FF99FF", "#FF66FF", "#FF33FF", "#FF00FF", "#CC3399", "#CC99CC", "#CC66CC", "#CC00CC", "#CC33CC", "#990099", "#993399", "#CC66FF", "#CC33FF", "#CC00FF", "#9900CC", "#996699", "#660066", "#CC99FF", "#9933CC", "#9933FF", "#9900FF", "#660099", "#663366", "#9966CC", "#9966FF", "#6600CC", "#6633CC", "#663399", "#330033", "#CCCCFF", "#9999FF", "#6633FF", "#6600FF", "#330099", "#330066", "#9999CC", "#6666FF", "#6666CC", "#666699", "#333399", "#333366", "#3333FF", "#3300FF", "#3300CC", "#3333CC", "#000099", "#000066", "#6699FF", "#3366FF", "#0000FF", "#0000CC", "#0033CC", "#000033", "#0066FF", "#0066CC", "#3366CC", "#0033FF", "#003399", "#003366", "#99CCFF", "#3399FF", "#0099FF", "#6699CC", "#336699", "#006699", "#66CCFF", "#33CCFF", "#00CCFF", "#3399CC", "#0099CC", "#003333", "#99CCCC", "#66CCCC", "#339999", "#669999", "#006666", "#336666", "#CCFFFF", "#99FFFF", "#66FFFF", "#33FFFF", "#00FFFF", "#00CCCC", "#99FFCC", "#66FFCC", "#33FFCC", "#00FFCC", "#33CCCC", "#009999", "#66CC99", "#33CC99", "#00CC99", "#339966", "#009966", "#006633", "#66FF99", "#33FF99", "#00FF99", "#33CC66", "#00CC66", "#009933", "#666600", "#999900", "#999966", "#333300", "#666633", "#CCCC99", "#CCFF33", "#CCFF66", "#669900", "#99CC33", "#99CC66", "#99FF33", "#336600", "#669933", "#66CC33", "#99FF66", "#CCFF99", "#009900", "#33CC00", "#66FF00", "#00CC33", "#003300", "#336633", "#669966", "#66CC66", "#99CC99", "#CCFFCC", "#006600", "#339933", "#00FF66", "#66FF66", "#99FF99" };
    /// <summary>
    /// Working copy of the palette; each pick removes its entry, so colours drawn in one round
    /// differ. ChangeColPlayer and start-up phase 4 refill it from GameColorsOrig, and the pick
    /// ranges 193, 192 and 191 need at least that many entries left.
    /// </summary>
    private List<string> GameColors = new List<string>(GameColorsOrig);
    public Color[] KubsCol = new Color[0];

    /// <summary>
    /// Registers the instance, shows the score, and gives the centre tile and the player one shared
    /// colour. The HSV ranges allow any hue, fix saturation at 1 and keep value between 0.5 and 1,
    /// so the colour is fully saturated and never dark.
    /// </summary>
    void Start()
    {
        instance = this;
        ScoreTE.text = Score.ToString();
        var StartCol = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
        FonsCubeCol[0].materials[0].color = StartCol;
        PlayerCubeRender.materials[1].color = StartCol;
    }

    // Update is called once per frame
    void Update()
    {
        // The move animation runs first so that a ScaleB it sets is acted on by the shrink step in
        // the same frame.
        TransformCubic();
        if (ScaleB)
        {
            ScaleTransformDown();
        }
        if (Stages > 0)
        {
            StartGamesStatus();
        }
        // While MenuManager reports no game running, the player and centre tile keep cycling
        // through random colours.
        if (!MenuManager.instance.Game)
        {
            WaitStartGames();
        }
        // After any loss sets EndGa, the countdown and its bar stay frozen.
        if(!EndGa)
        Times();
    }
   

    /// <summary>
    /// Classifies each of the eight tiles against PlayerCube for the direction in
    /// Control.instance.Naprav, then copies that direction into Naprav, which starts TransformCubic
    /// on the next Update. Only x and z are compared, using exact float equality, so a tile counts
    /// as a neighbour only when it sits exactly one unit away; a direction outside 1 to 4 changes
    /// nothing.
    /// </summary>
    public void Proverka()
    {
        // Direction 1: tile at x+1 gets 1, tiles at x-1 and z±1 get 2, the tile at the player's
        // own x and z gets 4, the rest 3. Example: with the player at x 5, z 2, a tile at (4, -1,
        // 2) gets 2 and one at (6, -1, 2) gets 1.
        if (Control.instance.Naprav == 1)
        {
            for (int i = 0; i < 8; i++)
            {
                if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x - 1 && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if ((FonsCube[i].transform.position.z == PlayerCube.transform.position.z - 1 || FonsCube[i].transform.position.z == PlayerCube.transform.position.z + 1) && FonsCube[i].transform.position.x == PlayerCube.transform.position.x)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if (FonsCube[i].transform.position.z == PlayerCube.transform.position.z && FonsCube[i].transform.position.x == PlayerCube.transform.position.x + 1)
                {
                    FonsCubeStatus[i] = 1;
                }
                else if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 4;
                }
                else
                    FonsCubeStatus[i] = 3;
                Debug.Log(PlayerCube.transform.position);
                Debug.Log(i);
            }
            // t is not reset here; after a finished move it is already 0, so the animation starts
            // from the beginning.
            Naprav = 1;
        }
        else if (Control.instance.Naprav == 2)
        {
            // Direction 2 mirrors direction 1 along x: x-1 gets 1, while x+1 and z±1 get 2.
            for (int i = 0; i < 8; i++)
            {
                if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x + 1 && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if ((FonsCube[i].transform.position.z == PlayerCube.transform.position.z - 1 || FonsCube[i].transform.position.z == PlayerCube.transform.position.z + 1) && FonsCube[i].transform.position.x == PlayerCube.transform.position.x)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if (FonsCube[i].transform.position.z == PlayerCube.transform.position.z && FonsCube[i].transform.position.x == PlayerCube.transform.position.x - 1)
                {
                    FonsCubeStatus[i] = 1;
                }
                else if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 4;
                }
                else
                    FonsCubeStatus[i] = 3;
                Debug.Log(PlayerCube.transform.position);
                Debug.Log(i);
            }
            Naprav = 2;
        }
        else if (Control.instance.Naprav == 3)
        {
            // Direction 3 works along z: z+1 gets 1, while z-1 and x±1 get 2.
            for (int i = 0; i < 8; i++)
            {
                if (FonsCube[i].transform.position.z == PlayerCube.transform.position.z - 1 && FonsCube[i].transform.position.x == PlayerCube.transform.position.x)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if ((FonsCube[i].transform.position.x == PlayerCube.transform.position.x - 1 || FonsCube[i].transform.position.x == PlayerCube.transform.position.x + 1) && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x && FonsCube[i].transform.position.z == PlayerCube.transform.position.z + 1)
                {
                    FonsCubeStatus[i] = 1;
                }
                else if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 4;
                }
                else
                    FonsCubeStatus[i] = 3;
                Debug.Log(PlayerCube.transform.position);
                Debug.Log(i);
            }
            Naprav = 3;
        }
        else if (Control.instance.Naprav == 4)
        {
            // Direction 4: z-1 gets 1, while z+1 and x±1 get 2.
            for (int i = 0; i < 8; i++)
            {
                if (FonsCube[i].transform.position.z == PlayerCube.transform.position.z + 1 && FonsCube[i].transform.position.x == PlayerCube.transform.position.x)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if ((FonsCube[i].transform.position.x == PlayerCube.transform.position.x - 1 || FonsCube[i].transform.position.x == PlayerCube.transform.position.x + 1) && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 2;
                }
                else if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x && FonsCube[i].transform.position.z == PlayerCube.transform.position.z - 1)
                {
                    FonsCubeStatus[i] = 1;
                }
                else if (FonsCube[i].transform.position.x == PlayerCube.transform.position.x && FonsCube[i].transform.position.z == PlayerCube.transform.position.z)
                {
                    FonsCubeStatus[i] = 4;
                }
                else
                    FonsCubeStatus[i] = 3;
                Debug.Log(PlayerCube.transform.position);
                Debug.Log(i);
            }
            Naprav = 4;
        }
    }

    /// <summary>
    /// Resets the board after a loss. Tiles 1 to 7 are parked at (21.35, -1, 0) at full scale and
    /// turned white, while centre tile 0 stays in place and shares a new random colour with the
    /// player. The score returns to 0, but the timer, flags and Stages are left as they are.
    /// </summary>
    public void LoseTransform()
    {
        for (int i = 1; i < 8; i++)
        {
            FonsCube[i].transform.position = new Vector3(21.35f, -1f, 0f);
            FonsCube[i].transform.localScale = Vector3.one;
            FonsCubeCol[i].materials[0].color = Color.white;
        }
        var StartCol = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
        FonsCubeCol[0].materials[0].color = StartCol;
        PlayerCubeRender.materials[1].color = StartCol;
        Score = 0;
        ScoreTE.text = Score.ToString();
    }

    /// <summary>
    /// Ends play the same way a loss does: GameStop and EndGa halt the countdown and keep move
    /// animations from restarting it, the time values are zeroed, and MenuManager's two loss
    /// handlers run in this order.
    /// </summary>
    public void FinishGame()
    {
        GameStop = true;
        EndGa = true;
        MinusTime = 0;
        Timer = 0;
        ProcentTimer = 0;
        MenuManager.instance.LoseGamesUpdate();
        MenuManager.instance.LoseGames();
    }

    /// <summary>
    /// Counts Timer down by frame time and sets the bar fill to Timer / ProcentTimer / 100.
    /// Example: a refill to 3 gives ProcentTimer 0.03, and after 1.5 seconds the fill is 1.5 / 0.03
    /// / 100 = 0.5.
    /// </summary>
    public void Times()
    {

        if (Timer> 0)
        {
            Timer -= Time.deltaTime;
            TimerPorametrs.fillAmount = (Timer / ProcentTimer) / 100f;
        }
        else if (Timer < 0)
        {
            // Only a Timer below zero ends the game; a Timer of exactly 0, as left by FinishGame,
            // triggers neither branch.
            GameStop = true;
            EndGa = true;
            MinusTime = 0;
            Timer = 0;
            ProcentTimer = 0;
            MenuManager.instance.LoseGamesUpdate();
            MenuManager.instance.LoseGames();
        }
    }

    /// <summary>
    /// Scores a move by comparing the colour stored for the chosen direction with the player's
    /// current colour; any mismatch ends the game with the same steps as FinishGame. It reads the
    /// direction colours as they stand, and the first animation frame of a move replaces them, so
    /// the comparison only reflects the previous round if it runs before that frame.
    /// </summary>
    public void CheckColor()
    {
        NapravCheck = Control.instance.Naprav;
        if (NapravCheck == 1 && Rigth == PlayerCubeRender.materials[1].color)
        {
            Score++;
            ScoreTE.text = Score.ToString();
        }
        else if (NapravCheck == 2 && Left == PlayerCubeRender.materials[1].color)
        {
            Score++;
            ScoreTE.text = Score.ToString();
        }
        else if (NapravCheck == 3 && Up == PlayerCubeRender.materials[1].color)
        {
            Score++;
            ScoreTE.text = Score.ToString();
        }
        else if (NapravCheck == 4 && Down == PlayerCubeRender.materials[1].color)
        {
            Score++;
            ScoreTE.text = Score.ToString();
        }
        else
        {
            GameStop = true;
            EndGa = true;
            MinusTime = 0;
            Timer = 0;
            ProcentTimer = 0;
            MenuManager.instance.LoseGamesUpdate();
            MenuManager.instance.LoseGames();
        }
        // The score cap is checked on every call; reaching 220000 ends the game through
        // FinishGame.
        if (Score >= 220000)
        {
            FinishGame();
        }
    }

    /// <summary>
    /// Random.Range with int bounds returns 0 to 3, so the player takes one of the four current
    /// direction colours and at least one direction matches. The palette list is then refilled for
    /// the next round of picks.
    /// </summary>
    void ChangeColPlayer()
    {
        var rand = Random.Range(0, 4);
        if (rand == 0)
            PlayerCubeRender.materials[1].color = Left;
        else if (rand == 1)
            PlayerCubeRender.materials[1].color = Rigth;
        else if (rand == 2)
            PlayerCubeRender.materials[1].color = Up;
        else if (rand == 3)
            PlayerCubeRender.materials[1].color = Down;
        GameColors = new List<string>(GameColorsOrig);
    }

    /// <summary>
    /// Starts the start-up sequence at phase 1 from Stage 0. The player turns black and the centre
    /// tile white until phase 4 assigns colours.
    /// </summary>
    public void StartMenu()
    {
        Stages = 1;
        Stage = 0;
        PlayerCubeRender.materials[1].color = Color.black;
        FonsCubeCol[0].materials[0].color = Color.white;
    }

    /// <summary>
    /// Stage grows by 0.3 per second, so about every 3.3 seconds the player and centre tile switch
    /// to a new shared colour. When StartGamesStatus also runs in the same frame, Stage grows by
    /// the sum of both rates.
    /// </summary>
    private void WaitStartGames()
    {
        if (Stage > 1)
        {
            var StartCol = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
            FonsCubeCol[0].materials[0].color = StartCol;
            PlayerCubeRender.materials[1].color = StartCol;
            Stage = 0;
        }
        Stage += 0.3f * Time.deltaTime;
    }

    /// <summary>
    /// Steps through the start-up phases. Each raising phase lerps its tiles from y = -15 to y = -1
    /// beside the player at 1.5 per second (about two thirds of a second), and Vector3.Lerp clamps
    /// Stage above 1, so the last frame lands the tiles exactly at -1.
    /// </summary>
    private void StartGamesStatus()
    {
        if (Stages == 1)
        {
            // Phase 1 raises tiles 3 and 4 into the z+1 and z-1 slots.
            FonsCube[3].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15, PlayerCube.transform.position.z + 1), new Vector3(PlayerCube.transform.position.x, -1, PlayerCube.transform.position.z + 1), Stage);
            FonsCube[4].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15, PlayerCube.transform.position.z - 1), new Vector3(PlayerCube.transform.position.x, -1, PlayerCube.transform.position.z - 1), Stage);
            if (Stage > 1)
            {
                Stage = 0;
                Stages = 2;
            }
            Stage += 1.5f * Time.deltaTime;
        }
        else if (Stages == 2)
        {
            // Phase 2 raises tiles 1 and 2 into the x+1 and x-1 slots.
            FonsCube[1].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x + 1, -15, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x + 1, -1, PlayerCube.transform.position.z), Stage);
            FonsCube[2].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x - 1, -15, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x - 1, -1, PlayerCube.transform.position.z), Stage);
            if (Stage > 1)
            {
                Stage = 0;
                Stages = 3;
                // Phase 2 ends by setting the player's speed through MenuManager and moving to
                // phase 3, which waits here.
                MenuManager.instance.PlayerCube.speed = 1;
            }
            Stage += 1.5f * Time.deltaTime;
        }
        else if (Stages == 4)
        {
            // Phase 4 draws Rigth, Up and Down as three distinct palette entries, lowering the
            // range by one after each RemoveAt to match the shrinking list. Left is drawn without
            // a removal because the list is refilled right after.
            var rand = Random.Range(0, 193);
            ColorUtility.TryParseHtmlString(GameColors[rand], out Rigth);
            FonsCubeCol[1].materials[0].color = Rigth;
            GameColors.RemoveAt(rand);

            rand = Random.Range(0, 192);
            ColorUtility.TryParseHtmlString(GameColors[rand], out Up);
            FonsCubeCol[3].materials[0].color = Up;
            GameColors.RemoveAt(rand);

            rand = Random.Range(0, 191);
            ColorUtility.TryParseHtmlString(GameColors[rand], out Down);
            FonsCubeCol[4].materials[0].color = Down;
            GameColors.RemoveAt(rand);

            rand = Random.Range(0, 190);
            ColorUtility.TryParseHtmlString(GameColors[rand], out Left);
            FonsCubeCol[2].materials[0].color = Left;
            GameColors = new List<string>(GameColorsOrig);
            // The player takes one of the four new colours, and the centre tile copies it.
            ChangeColPlayer();
            FonsCubeCol[0].materials[0].color = PlayerCubeRender.materials[1].color;
            // Play begins: phase 0 stops this method, Control leaves menu mode, the stop flags
            // clear, and the timer starts at 3 seconds with ProcentTimer 0.03 so the bar is full.
            Stages = 0;
            Control.instance.Menu = false;
            EndGa = false;
            GameStop = false;
            Timer = 3;
            ProcentTimer = Timer / 100;
        }
    }

    /// <summary>
    /// Shrinks every tile tagged 2 from scale 1 to 0 as g rises, then clears ScaleB. The check
    /// comes before the increment, so the final frame uses g just above 1, which Lerp clamps to
    /// scale 0.
    /// </summary>
    private void ScaleTransformDown()
    {
        for (int i = 0; i < 8; i++)
        {
            if (FonsCubeStatus[i] == 2)
            {
                FonsCube[i].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, g);
            }
        }
        if (g > 1)
        {
            g = 0;
            ScaleB = false;
        }
        g += 3f * Time.deltaTime;
    }

    /// <summary>
    /// Animates the move in Naprav; the four branches share one structure with the slots permuted.
    /// Tiles tagged 2 sink, tiles tagged 3 fill the three free neighbour slots in index order with
    /// fresh colours, and the tile tagged 4 copies the player's colour as the direction opposite
    /// the move (Left for 1, Rigth for 2, Down for 3, Up for 4).
    /// </summary>
    private void TransformCubic()
    {
        if (Naprav == 1)
        {
            // Counts which free slot the next tile tagged 3 fills; any tile tagged 3 after the
            // third is left where it is.
            int slot = 1;                                                                                                  
            for (int i = 0; i < 8; i++)
            {
                if (FonsCubeStatus[i] == 2)
                {
                    // x and z stay fixed and y = -1 - 14t, so the tile drops below -10 once t
                    // passes 9/14, about 0.64, which starts the shrink.
                    FonsCube[i].transform.position = Vector3.Lerp(new Vector3(FonsCube[i].transform.position.x, -1, FonsCube[i].transform.position.z), new Vector3(FonsCube[i].transform.position.x, - 15, FonsCube[i].transform.position.z), t);
                    if(FonsCube[i].transform.position.y< - 10 && ScaleB == false)
                    {
                        ScaleB = true;
                        g = 0;
                    }
                }
                else if (FonsCubeStatus[i] == 3)
                {
                    if (slot == 1)
                    {
                        // The target is rebuilt from PlayerCube every frame, so the rising tile
                        // follows the player's current x and z while y goes from -15 to -1.
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x + 1, -15f, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x + 1, -1f, PlayerCube.transform.position.z), t);
                        slot++;
                        // The colour is picked on the first frame only; scale goes back to 1
                        // because a reused tile may have been shrunk to 0 on an earlier move.
                        if(RigthB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            // Across one move the ranges 193, 192 and 191 follow the list losing
                            // one entry per pick, so the three slot colours are distinct entries.
                            var rand = Random.Range(0, 193);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Rigth);
                            FonsCubeCol[i].materials[0].color = Rigth;
                            GameColors.RemoveAt(rand);
                            RigthB = true;
                        }
                    }                         
                    else if (slot == 2)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15f, PlayerCube.transform.position.z + 1), new Vector3(PlayerCube.transform.position.x, -1f, PlayerCube.transform.position.z + 1), t);
                        slot++;
                        if (UpB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 192);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Up);
                            FonsCubeCol[i].materials[0].color = Up;
                            GameColors.RemoveAt(rand);
                            UpB = true;
                        }
                    }
                    else if (slot == 3)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15f, PlayerCube.transform.position.z - 1), new Vector3(PlayerCube.transform.position.x, -1f, PlayerCube.transform.position.z - 1), t);
                        slot++;
                        if (DownB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 191);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Down);
                            FonsCubeCol[i].materials[0].color = Down;
                            GameColors.RemoveAt(rand);
                            DownB = true;
                        }
                    }
                }
                else if (FonsCubeStatus[i] == 4 && LeftB != true)
                {
                    // The tile under the player keeps the player's current colour and becomes the
                    // Left colour for the next check.
                    FonsCubeCol[i].materials[0].color = PlayerCubeRender.materials[1].color;
                    Left = FonsCubeCol[i].materials[0].color;
                    LeftB = true;
                }
            }
            // Evaluated as ((LeftB == RigthB) == DownB) == UpB, which is true once all four flags
            // are set. Because this runs after the loop, the tile under the player has already
            // copied the old player colour before ChangeColPlayer replaces it.
            if(LeftB == RigthB == DownB == UpB && GlavChangerCol == false)
            {
                ChangeColPlayer();
                GlavChangerCol = true;
            }
            // End of move: clears the animation state and refills Timer to 3 minus MinusTime. For
            // example, after 100 moves MinusTime is 0.5 and Timer is 2.5; the growth stops once
            // MinusTime reaches 2, leaving about one second.
            if (t > 1)
            {
                Naprav = 0;
                t = 0;
                LeftB = RigthB = DownB = UpB = false;
                GlavChangerCol = false;
                if (MinusTime < 2)
                {
                    MinusTime += 0.005f;
                }
                Timer = 3f - MinusTime;
                ProcentTimer = Timer / 100;
                // If a loss happened during the animation, EndGa stays set and the countdown stays
                // halted.
                if(GameStop != true)
                EndGa = false;
            }
            // t advances after the end check, so the final frame runs with t just above 1 and Lerp
            // clamps tiles to their end positions.
            t += 3f * Time.deltaTime;
        }
        else if(Naprav == 2)
        {                                                                                                          
            // Direction 2 fills the x-1, z+1 and z-1 slots in that order, and the tile under the
            // player becomes the Rigth colour.
            int slot = 1;
            for (int i = 0; i < 8; i++)
            {
                if (FonsCubeStatus[i] == 2)
                {
                    FonsCube[i].transform.position = Vector3.Lerp(new Vector3(FonsCube[i].transform.position.x, -1, FonsCube[i].transform.position.z), new Vector3(FonsCube[i].transform.position.x, - 15, FonsCube[i].transform.position.z), t);
                    if (FonsCube[i].transform.position.y < -10 && ScaleB == false)
                    {
                        ScaleB = true;
                        g = 0;
                    }
                }
                else if (FonsCubeStatus[i] == 3)
                {
                    if (slot == 1)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x - 1, -15f, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x - 1, -1f, PlayerCube.transform.position.z), t);
                        slot++;
                        if (LeftB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 193);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Left);
                            FonsCubeCol[i].materials[0].color = Left;
                            GameColors.RemoveAt(rand);
                            LeftB = true;
                        }
                    }
                    else if (slot == 2)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15f, PlayerCube.transform.position.z + 1), new Vector3(PlayerCube.transform.position.x, -1f, PlayerCube.transform.position.z + 1), t);
                        slot++;
                        if (UpB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 192);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Up);
                            FonsCubeCol[i].materials[0].color = Up;
                            GameColors.RemoveAt(rand);
                            UpB = true;
                        }
                    }
                    else if (slot == 3)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15f, PlayerCube.transform.position.z - 1), new Vector3(PlayerCube.transform.position.x, -1f, PlayerCube.transform.position.z - 1), t);
                        slot++;
                        if (DownB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 191);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Down);
                            FonsCubeCol[i].materials[0].color = Down;
                            GameColors.RemoveAt(rand);
                            DownB = true;
                        }
                    }
                }
                else if (FonsCubeStatus[i] == 4 && RigthB != true)
                {
                    // With direction 2 the centre tile's colour becomes Rigth, the colour
                    // CheckColor tests for direction 1.
                    FonsCubeCol[i].materials[0].color = PlayerCubeRender.materials[1].color;
                    Rigth = FonsCubeCol[i].materials[0].color;
                    RigthB = true;
                }
            }          
            if (LeftB == RigthB == DownB == UpB && GlavChangerCol == false)
            {
                ChangeColPlayer();
                GlavChangerCol = true;
            }
            if (t > 1)
            {
                Naprav = 0;
                t = 0;
                LeftB = RigthB = DownB = UpB = false;
                GlavChangerCol = false;
                if (MinusTime < 2)
                {
                    MinusTime += 0.005f;
                }
                Timer = 3f - MinusTime;
                ProcentTimer = Timer / 100;
                if (GameStop != true)
                    EndGa = false;
            }
            t += 3f * Time.deltaTime;

        }
        else if (Naprav == 3)
        {
            // Direction 3 fills the z+1, x+1 and x-1 slots in that order, and the tile under the
            // player becomes the Down colour.
            int slot = 1;
            for (int i = 0; i < 8; i++)
            {
                if (FonsCubeStatus[i] == 2)
                {
                    FonsCube[i].transform.position = Vector3.Lerp(new Vector3(FonsCube[i].transform.position.x, -1, FonsCube[i].transform.position.z), new Vector3(FonsCube[i].transform.position.x, -15, FonsCube[i].transform.position.z), t);
                    if (FonsCube[i].transform.position.y < -10 && ScaleB == false)
                    {
                        ScaleB = true;
                        g = 0;
                    }
                }
                else if (FonsCubeStatus[i] == 3)
                {
                    if (slot == 1)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15f, PlayerCube.transform.position.z + 1), new Vector3(PlayerCube.transform.position.x, -1f, PlayerCube.transform.position.z + 1), t);
                        slot++;
                        if (UpB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 193);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Up);
                            FonsCubeCol[i].materials[0].color = Up;
                            GameColors.RemoveAt(rand);
                            UpB = true;
                        }
                    }
                    else if (slot == 2)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x + 1, -15f, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x + 1, -1f, PlayerCube.transform.position.z), t);
                        slot++;
                        if (RigthB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 192);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Rigth);
                            FonsCubeCol[i].materials[0].color = Rigth;
                            GameColors.RemoveAt(rand);
                            RigthB = true;
                        }
                    }
                    else if (slot == 3)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x - 1, -15f, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x - 1, -1f, PlayerCube.transform.position.z), t);
                        slot++;
                        if (LeftB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 191);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Left);
                            FonsCubeCol[i].materials[0].color = Left;
                            GameColors.RemoveAt(rand);
                            LeftB = true;
                        }
                    }
                }
                else if (FonsCubeStatus[i] == 4 && DownB != true)
                {
                    // With direction 3 the centre tile's colour becomes Down, the colour
                    // CheckColor tests for direction 4.
                    FonsCubeCol[i].materials[0].color = PlayerCubeRender.materials[1].color;
                    Down = FonsCubeCol[i].materials[0].color;
                    DownB = true;
                }
            }
            if (LeftB == RigthB == DownB == UpB && GlavChangerCol == false)
            {
                ChangeColPlayer();
                GlavChangerCol = true;
            }
            if (t > 1)
            {
                Naprav = 0;
                t = 0;
                LeftB = RigthB = DownB = UpB = false;
                GlavChangerCol = false;
                if (MinusTime < 2)
                {
                    MinusTime += 0.005f;
                }
                Timer = 3f - MinusTime;
                ProcentTimer = Timer / 100;
                if (GameStop != true)
                    EndGa = false;
            }
            t += 3f * Time.deltaTime;
        }
        else if (Naprav == 4)
        {
            // Direction 4 fills the z-1, x+1 and x-1 slots in that order, and the tile under the
            // player becomes the Up colour.
            int slot = 1;
            for (int i = 0; i < 8; i++)
            {
                if (FonsCubeStatus[i] == 2)
                {
                    FonsCube[i].transform.position = Vector3.Lerp(new Vector3(FonsCube[i].transform.position.x, -1, FonsCube[i].transform.position.z), new Vector3(FonsCube[i].transform.position.x, -15, FonsCube[i].transform.position.z), t);
                    if (FonsCube[i].transform.position.y < -10 && ScaleB == false)
                    {
                        ScaleB = true;
                        g = 0;
                    }
                }
                else if (FonsCubeStatus[i] == 3)
                {
                    if (slot == 1)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x, -15f, PlayerCube.transform.position.z - 1), new Vector3(PlayerCube.transform.position.x, -1f, PlayerCube.transform.position.z - 1), t);
                        slot++;
                        if (DownB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 193);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Down);
                            FonsCubeCol[i].materials[0].color = Down;
                            GameColors.RemoveAt(rand);
                            DownB = true;
                        }
                    }
                    else if (slot == 2)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x + 1, -15f, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x + 1, -1f, PlayerCube.transform.position.z), t);
                        slot++;
                        if (RigthB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 192);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Rigth);
                            FonsCubeCol[i].materials[0].color = Rigth;
                            GameColors.RemoveAt(rand);
                            RigthB = true;
                        }
                    }
                    else if (slot == 3)
                    {
                        FonsCube[i].transform.position = Vector3.Lerp(new Vector3(PlayerCube.transform.position.x - 1, -15f, PlayerCube.transform.position.z), new Vector3(PlayerCube.transform.position.x - 1, -1f, PlayerCube.transform.position.z), t);
                        slot++;
                        if (LeftB != true)
                        {
                            FonsCube[i].transform.localScale = Vector3.one;
                            var rand = Random.Range(0, 191);
                            ColorUtility.TryParseHtmlString(GameColors[rand], out Left);
                            FonsCubeCol[i].materials[0].color = Left;
                            GameColors.RemoveAt(rand);
                            LeftB = true;
                        }
                    }
                }
                else if (FonsCubeStatus[i] == 4 && UpB != true)
                {
                    // With direction 4 the centre tile's colour becomes Up, the colour CheckColor
                    // tests for direction 3.
                    FonsCubeCol[i].materials[0].color = PlayerCubeRender.materials[1].color;
                    Up = FonsCubeCol[i].materials[0].color;
                    UpB = true;
                }
            }
            if (LeftB == RigthB == DownB == UpB && GlavChangerCol == false)
            {
                ChangeColPlayer();
                GlavChangerCol = true;
            }
            // This reset and timer refill are repeated in all four branches, so any change to the
            // difficulty curve must be made in each of them.
            if (t > 1)
            {
                Naprav = 0;
                t = 0;
                LeftB = RigthB = DownB = UpB = false;
                GlavChangerCol = false;
                if (MinusTime < 2)
                {
                    MinusTime += 0.005f;
                }
                Timer = 3f - MinusTime;
                ProcentTimer = Timer / 100;
                if (GameStop != true)
                    EndGa = false;
            }
            t += 3f * Time.deltaTime;
        }
    }

}
