/*
 * Turns swipes into quarter-turn rolls of the object this component sits on, moving it one unit
 * along world x or z per swipe. Update reads mouse or first-touch drags only while Menu and move
 * are both false. Once a drag passes 40 pixels it picks a direction code, Naprav, and notifies the
 * colour, camera, menu and save singletons. CubikMove runs every frame regardless of Menu and
 * animates the roll Naprav names; when the roll ends it clears move and Naprav, so input is read
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts see null here until this component has started.
    /// </summary>
    public static Control instance {get;set;}
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
    /// <summary>
    /// Rotation the object had when the current roll began; each roll frame composes its partial
    /// turn on top of it. It is refreshed after every roll, so turns accumulate.
    /// </summary>
    public Quaternion originalPos;
    Vector2 startTouch, swipeDelta;
    /// <summary>
    /// True while a roll animates; Update then ignores all input, so a swipe cannot start a second
    /// roll mid-turn.
    /// </summary>
    private bool move;
    /// <summary>
    /// While true, swipes are ignored; Start sets it, so input stays off until another script
    /// clears it.
    /// </summary>
    public bool Menu;
	// Use this for initialization
	void Start ()
    {
        instance = this;
        originalPos = transform.rotation;
        Menu = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(!Menu)
        {
            if(!move)
            {
                tap = false;
                if (Input.GetMouseButtonDown(0))
                {
                    tap = true;
                    isDraging = true;
                    startTouch = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    Reset();
                    isDraging = false;
                }
                if (Input.touches.Length > 0)
                {
                    if (Input.touches[0].phase == TouchPhase.Began)
                    {
                        tap = true;
                        isDraging = true;
                        startTouch = Input.touches[0].position;
                    }
                    else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                    {
                        Reset();
                        isDraging = false;
                    }
                }
                //Calc Distance
                swipeDelta = Vector2.zero;
                if (isDraging)
                {
                    if (Input.touches.Length > 0)
                        swipeDelta = Input.touches[0].position - startTouch;
                    else if (Input.GetMouseButton(0))
                    {
                        swipeDelta = (Vector2)Input.mousePosition - startTouch;
                    }
                }
                // Threshold in screen pixels. For example, a drag from (100,200) to (130,230)
                // gives a delta of (30,30) with magnitude about 42.4, so it fires; because |x|
                // equals |y|, it is treated as an upward swipe.
                if (swipeDelta.magnitude > 40.0f)
                {
                    //which direction FINALLY
                    float x = swipeDelta.x;
                    float y = swipeDelta.y;

                    // Ties go to the vertical branch. Naprav 1 and 2 roll toward +x and -x, and 3
                    // and 4 toward +z and -z. Normally left gives 2, right 1, down 4 and up 3;
                    // KubicNumber 7 swaps each pair.
                    if (Mathf.Abs(x) > Mathf.Abs(y))
                    {
                        //Horizontal
                        if (x < 0)
                        {
                            //LEFT
                            if (MenuManager.instance.KubicNumber == 7)
                            {
                                Naprav = 1;
                            }
                            else
                            {
                                Naprav = 2;
                            }
                            // Setting move and RollStart here starts the roll that CubikMove
                            // plays; all four branches then run the same notification sequence.
                            move = true;
                            RollStart = transform.position;

                            ChangerColor.instance.CheckColor();
                            ChangerColor.instance.Proverka();
                            CameraManager.instance.NextStep();
                            ChangerColor.instance.EndGa = true;

                            MenuManager.instance.SwipeSong();
                            PlayerSaves.instance.sv.OborotCube += 1;
                            PlayerSaves.instance.AchivUpdate();
                        }
                        else
                        {
                            //RIGHT
                            if (MenuManager.instance.KubicNumber == 7)
                            {
                                Naprav = 2;
                            }
                            else
                            {
                                Naprav = 1;
                            }
                            move = true;
                            RollStart = transform.position;

                            ChangerColor.instance.CheckColor();
                            ChangerColor.instance.Proverka();
                            CameraManager.instance.NextStep();
                            ChangerColor.instance.EndGa = true;

                            MenuManager.instance.SwipeSong();
                            PlayerSaves.instance.sv.OborotCube += 1;
                            PlayerSaves.instance.AchivUpdate();
                        }
                    }
                    else
                    {
                        //Vertical
                        if (y < 0)
                        {
                            //Down
                            if (MenuManager.instance.KubicNumber == 7)
                            {
                                Naprav = 3;
                            }
                            else
                            {
                                Naprav = 4;
                            }
                            move = true;
                            RollStart = transform.position;

                            ChangerColor.instance.CheckColor();
                            ChangerColor.instance.Proverka();
                            CameraManager.instance.NextStep();
                            ChangerColor.instance.EndGa = true;

                            MenuManager.instance.SwipeSong();
                            PlayerSaves.instance.sv.OborotCube += 1;
                            PlayerSaves.instance.AchivUpdate();
                        }
                        else
                        {
                            //Up
                            if (MenuManager.instance.KubicNumber == 7)
                            {
                                Naprav = 4;
                            }
                            else
                            {
                                Naprav = 3;
                            }
                            move = true;
                            RollStart = transform.position;

                            ChangerColor.instance.CheckColor();
                            ChangerColor.instance.Proverka();
                            CameraManager.instance.NextStep();
                            ChangerColor.instance.EndGa = true;

                            MenuManager.instance.SwipeSong();
                            PlayerSaves.instance.sv.OborotCube += 1;
                            PlayerSaves.instance.AchivUpdate();
                        }
                    }
                    // Clearing isDraging means a button or finger still held after the swipe
                    // triggers no further rolls until it is released and pressed again.
                    Reset();
                }
            }
        }

        // This call sits outside the Menu check, so a roll already started finishes even if Menu
        // turns on mid-roll.
        CubikMove();
	}
    void Reset()
    {
        startTouch = swipeDelta = Vector2.zero;
        isDraging = false;
    }
    bool tap;
    bool isDraging;
    /// <summary>
    /// Plays one frame of the active roll; Naprav 0 does nothing. t advances by 3 per second, so a
    /// roll lasts about a third of a second, roughly 20 frames at 60 fps.
    /// </summary>
    void CubikMove()
    {
        if (Naprav == 1)
        {
            x = Mathf.Lerp(0f, 1f, t);
            // Height of the centre of a unit cube pivoting on its bottom edge, relative to rest: x
            // values of 0 and 1 give 0, while x of 0.5 gives sqrt(0.5)-0.5, about 0.207. The
            // result is written as absolute y, so the cube rests at y 0.
            y = Mathf.Sqrt(0.5f - (x-0.5f) * (x-0.5f)) - 0.5f;

            transform.position = new Vector3(RollStart.x + x, y, transform.position.z);

            angle = Mathf.Lerp(0f, 90f, t);
            Finalrot = Quaternion.AngleAxis(angle, Vector3.back);
            transform.rotation = Finalrot * originalPos;

            // Mathf.Lerp clamps t to 1, so the frame that first sees t above 1 has already drawn
            // the exact end pose (offset 1, angle 90). Only then is the state cleared and the
            // rotation saved.
            if(t > 1)
            {
                move = false;
                Naprav = 0;
                t = 0f;
                originalPos = transform.rotation;
            }
            // This still runs after the reset above, so the next roll starts with t one frame's
            // step above 0.
            t = t + 3.0f * Time.deltaTime;
        }else if(Naprav == 2)
        {
            x = Mathf.Lerp(0f, 1f, t);
            y = Mathf.Sqrt(0.5f - (x - 0.5f) * (x - 0.5f)) - 0.5f;

            transform.position = new Vector3(RollStart.x - x, y , transform.position.z);

            angle = Mathf.Lerp(0f, 90f, t);
            Finalrot = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = Finalrot * originalPos;

            if (t > 1)
            {
                move = false;
                Naprav = 0;
                t = 0f;
                originalPos = transform.rotation;
            }
            t = t + 3.0f * Time.deltaTime;
        }else if(Naprav == 3)
        {
            x = Mathf.Lerp(0f, 1f, t);
            y = Mathf.Sqrt(0.5f - (x - 0.5f) * (x - 0.5f)) - 0.5f;

            // Naprav 3 and 4 mirror 1 and 2 along z, keeping the current x.
            transform.position = new Vector3(transform.position.x, y, RollStart.z + x);

            angle = Mathf.Lerp(0f, 90f, t);
            Finalrot = Quaternion.AngleAxis(angle, Vector3.right);
            transform.rotation = Finalrot * originalPos;

            if (t > 1)
            {
                move = false;
                Naprav = 0;
                t = 0f;
                originalPos = transform.rotation;
            }
            t = t + 3.0f * Time.deltaTime;
        }else if(Naprav == 4)
        {
            x = Mathf.Lerp(0f, 1f, t);
            y = Mathf.Sqrt(0.5f - (x - 0.5f) * (x - 0.5f)) - 0.5f;

            transform.position = new Vector3(transform.position.x, y , RollStart.z-x);

            angle = Mathf.Lerp(0f, 90f, t);
            Finalrot = Quaternion.AngleAxis(angle, Vector3.left);
            transform.rotation = Finalrot * originalPos;

            if (t > 1)
            {
                move = false;
                Naprav = 0;
                t = 0f;
                originalPos = transform.rotation;
            }
            t = t + 3.0f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Holds 0 when idle and 1 to 4 during a roll, as set in Update.
    /// </summary>
    public int Naprav;
    /// <summary>
    /// Position when the swipe fired; the roll offsets from it, so the end point is exactly one
    /// unit away.
    /// </summary>
    Vector3 RollStart;
    public Quaternion Finalrot;
    float angle;
    public float t;
    float y,x;

}
