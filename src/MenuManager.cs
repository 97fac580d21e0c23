/*
 * Runs the game's main menu. It switches between the main, settings, shop, inventory, case and
 * donation screens, plays menu music and click sounds, and settles points and best score after
 * each round. Nearly every method reads or writes the shared save in PlayerSaves.instance.sv, so
 * changes made here last only through that object. The screen flags SetB, ShopsB, CaseB, inventarB
 * and DonatsB are set by the entry methods, and BackMenu clears them one level per call; Update
 * sends the Escape key to BackMenu. A round ends with LoseGamesUpdate working out the reward,
 * which BackMenuLose then adds to the saved points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class MenuManager : MonoBehaviour {
    public AudioSource Audio;
    public AudioSource SoundsAudio;
    public AudioClip[] SoundMenu;
    public AudioClip Click;
    public AudioClip Swipe;

    public AudioClip PandoraS;
    public AudioClip Pandorsopen;
    public AudioClip Nyn;
    public AudioClip Port;
    public Text Noads;
    public Text AllCube;
    /// <summary>
    /// Assigned in Awake. PlayerSaves.Start calls through this property, and that works because
    /// Unity runs Awake on scene objects before any of their Start methods.
    /// </summary>
    public static MenuManager instance { get; set; }

    private void Awake() {
        instance = this;
        // Store purchases update the save flags and button labels as soon as the event fires,
        // without waiting for PurchaseStart.
        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
    }
    /// <summary>
    /// Brings the saved flags and the two buy labels into line with the store's purchase state. If
    /// "noads" is not owned, Reklama is cleared. If "allcube" is not owned, only the label changes,
    /// and Allcube and the unlocked cubes stay as they are.
    /// </summary>
    public void PurchaseStart() {
        if (PurchaseManager.CheckBuyState("noads")) {
            if (!PlayerSaves.instance.sv.Reklama)
                PlayerSaves.instance.sv.Reklama = true;
            Noads.text = LangSystem.lng.Bought;
        }
        else {
            PlayerSaves.instance.sv.Reklama = false;
            Noads.text = LangSystem.lng.Buy;
        }

        if (PurchaseManager.CheckBuyState("allcube")) {
            if (!PlayerSaves.instance.sv.Allcube) {
                PlayerSaves.instance.sv.Allcube = true;
                // Twelve entries, the same length as Save.Cube, so every index used by ChekCube,
                // RandomS and RandomsCubic stays valid.
                PlayerSaves.instance.sv.Cube = new bool[] { true, true, true, true, true, true, true, true, true, true, true, true };
            }
            AllCube.text = LangSystem.lng.Bought;
        }
        else AllCube.text = LangSystem.lng.Buy;

    }
    /// <summary>
    /// Product ids are compared as exact strings. Any id other than these two is ignored.
    /// </summary>
    private void PurchaseManager_OnPurchaseNonConsumable(PurchaseEventArgs args) {
        if (args.purchasedProduct.definition.id == "noads") {
            PlayerSaves.instance.sv.Reklama = true;
            Noads.text = LangSystem.lng.Bought;

        }
        else if (args.purchasedProduct.definition.id == "allcube") {
            PlayerSaves.instance.sv.Allcube = true;
            PlayerSaves.instance.sv.Cube = new bool[] { true, true, true, true, true, true, true, true, true, true, true, true };
            AllCube.text = LangSystem.lng.Bought;
        }
    }
    public void ShowAchiwment() {
        GoogleOnl.Instance.AchivmentsShow();
    }
    /// <summary>
    /// The random pick does not change PlayerMusikId. When this clip ends, the playlist in Update
    /// goes on from PlayerMusikId.
    /// </summary>
    public void StartMusic() {
        if (!Audio.isPlaying && !PlayerSaves.instance.sv.Mute && !CaseB) {
            Audio.clip = SoundMenu[Random.Range(0, SoundMenu.Length)];
            Audio.Play();
        }
    }

    /// <summary>
    /// Swipe state for the inventory. startTouch is where the press began and swipeDelta is how far
    /// it has moved since.
    /// </summary>
    bool tap, isDraging;
    Vector2 startTouch, swipeDelta;

    /// <summary>
    /// Clears the drag, so one press can step the inventory at most once. The player must lift and
    /// press again to move further.
    /// </summary>
    void Reset() {
        startTouch = swipeDelta = Vector2.zero;
        isDraging = false;
    }
    void Update() {
        // The mouse and touch checks both run each frame. In the editor the mouse drives the
        // swipe, and on a device the first touch does.
        if (inventarB) {
            #region InventorySwipe
            tap = false;
            if (Input.GetMouseButtonDown(0)) {
                tap = true;
                isDraging = true;
                startTouch = Input.mousePosition;
            }
            else if (Input.GetMouseButtonUp(0)) {
                Reset();
                isDraging = false;
            }
            if (Input.touches.Length > 0) {
                if (Input.touches[0].phase == TouchPhase.Began) {
                    tap = true;
                    isDraging = true;
                    startTouch = Input.touches[0].position;
                }

                else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) {
                    Reset();
                    isDraging = false;
                }
            }
            // swipeDelta is worked out again from scratch each frame. If nothing is being dragged
            // it stays zero and no swipe fires.
            swipeDelta = Vector2.zero;
            if (isDraging) {
                if (Input.touches.Length > 0) {
                    swipeDelta = Input.touches[0].position - startTouch;
                }

                else if (Input.GetMouseButton(0)) {
                    swipeDelta = (Vector2)Input.mousePosition - startTouch;
                }
            }
            // Example: a drag of (-60, 10) has a length of about 60.8, which is over 40. Because
            // |x| > |y| and x < 0, inventoryIndex goes up by one.
            if (swipeDelta.magnitude > 40) {
                float x = swipeDelta.x;
                float y = swipeDelta.y;
                // Only horizontal swipes count. Swiping left shows the next cube and swiping right
                // shows the previous one, and inventoryIndex is kept between 0 and 11.
                if (Mathf.Abs(x) > Mathf.Abs(y)) {
                    if (x < 0) {
                        if (inventoryIndex < 11) {
                            inventoryIndex++;
                            ChekCube();
                        }
                    }
                    else {
                        if (inventoryIndex > 0) {
                            inventoryIndex--;
                            ChekCube();
                        }
                    }
                }
                // Any drag longer than 40 ends here, a vertical one included, so a vertical drag
                // cannot turn into a horizontal swipe later in the same press.
                Reset();
            }
            #endregion

        }


        // The shop's colour cycle is only advanced while the shop is open.
        if (ShopsB) {
            PandoraCol();
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            BackMenu();
        }
        // Plays the menu clips in order, in a loop: with 3 clips, a finished clip at id 2 is
        // followed by id 0. CaseB stops this so the case screen's own sound is not replaced.
        if (!Audio.isPlaying && !PlayerSaves.instance.sv.Mute && !CaseB) {
            if (PlayerMusikId < SoundMenu.Length - 1) PlayerMusikId++;
            else PlayerMusikId = 0;
            Audio.clip = SoundMenu[PlayerMusikId];
            Audio.Play();
        }

    }

    /// <summary>
    /// Музыка 
    /// </summary>
    public void MusicChange() {
        // Skips to the next clip even if the current one is still playing.
        if (!PlayerSaves.instance.sv.Mute && !CaseB) {
            if (PlayerMusikId < SoundMenu.Length - 1) PlayerMusikId++;
            else PlayerMusikId = 0;
            Audio.clip = SoundMenu[PlayerMusikId];
            Audio.Play();
        }
    }
    public void SwipeSong() {
        // sv.Sound true means sound effects are off, so effects play only while it is false. The
        // same test guards every click in this class.
        if (!PlayerSaves.instance.sv.Sound) SoundsAudio.PlayOneShot(Swipe);
    }

    /// <summary>
    /// Index into SoundMenu of the menu track in use. BackMenu and NynCatClose use it to resume the
    /// same track.
    /// </summary>
    public int PlayerMusikId;
    public Text BestScore; 
    public Text Points;
    public Text PointsPlusTE;
    public Text PointsMenu;
    /// <summary>
    /// Points earned by the last round. They wait here until BackMenuLose adds them to the save.
    /// </summary>
    int PlusPoints;

    public void UpdateStatic() {
        BestScore.text = PlayerSaves.instance.sv.BestScore.ToString();
        Points.text = PlayerSaves.instance.sv.Points.ToString();
        // With PlusPoints = 4 this shows "+ 4 points".
        PointsPlusTE.text = "+ " + PlusPoints.ToString() + " points";
        PointsMenu.text = PlayerSaves.instance.sv.Points.ToString();

    }
    public void LoseGamesUpdate() {
        // Integer division: a score of 23 gives 4 points, and any score below 5 gives 0.
        PlusPoints = ChangerColor.instance.Score / 5;
        UpdateStatic();
        ReklamaChek();
        // The best score is replaced only by a strictly higher score. The leaderboard gets it only
        // while the Google connection is up.
        if (PlayerSaves.instance.sv.BestScore < ChangerColor.instance.Score) {
            PlayerSaves.instance.sv.BestScore = ChangerColor.instance.Score;
            if (GoogleOnl.Instance.GoogleConnect) {
                GoogleOnl.Instance.leaderBooardsScoreSend();
            }
        }
        PurchaseStart();
    }

    public Button knopkaR;

    /// <summary>
    /// Turns off the double-points ad button when there is nothing to double or no ad is ready. It
    /// never turns the button back on; BackMenuLose does that.
    /// </summary>
    public void ReklamaChek() {
        if (PlusPoints > 0) {
            if (!Advertisement.IsReady())
                knopkaR.interactable = false;
        }
        else
            knopkaR.interactable = false;
    }
    public bool Reklam2x;
    public void PlayReklama() {
        // Marks that the next finished ad should double the reward.
        Reklam2x = true;
        AdManager.Instance.ShowVideo();
    }
    /// <summary>
    /// Doubles the round's reward, for example 4 to 8. Turning the button off limits this to once
    /// per round.
    /// </summary>
    public void PointsMnosh() {
        PlusPoints = PlusPoints * 2;
        UpdateStatic();
        pointsPlusB = true;
        knopkaR.interactable = false;
    }

    public void Leaderbords() {
        GoogleOnl.Instance.leaderBooardsShow();
    }
    bool pointsPlusB;
    public void VkBrivania() {
        Application.OpenURL("https://social.example/member-one");
        // Each of the four link buttons sets its own Hello entry. AchivUpdate grants achievement 7
        // once all four are true.
        PlayerSaves.instance.sv.Hello[3] = true;
        if (!PlayerSaves.instance.sv.Sound) SoundsAudio.PlayOneShot(Click);
        PlayerSaves.instance.AchivUpdate();
    }
    public void VkWellevan() {
        Application.OpenURL("https://social.example/member-two");
        PlayerSaves.instance.sv.Hello[2] = true;
        if (!PlayerSaves.instance.sv.Sound) SoundsAudio.PlayOneShot(Click);
        PlayerSaves.instance.AchivUpdate();
    }
    public void VK() {
        Application.OpenURL("https://social.example/studio-page");
        PlayerSaves.instance.sv.Hello[1] = true;
        if (!PlayerSaves.instance.sv.Sound) SoundsAudio.PlayOneShot(Click);
        PlayerSaves.instance.AchivUpdate();
    }
    public void RateGoogle() {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
        PlayerSaves.instance.sv.Hello[0] = true;
        if (!PlayerSaves.instance.sv.Sound) SoundsAudio.PlayOneShot(Click);
        PlayerSaves.instance.AchivUpdate();
    }
    public void Donats() {
        GlavShop.SetActive(false);
        DonatsShop.SetActive(true);
        DonatsB = true;
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
    }

    /// <summary>
    /// One flag per open screen. BackMenu checks them to decide which screen a Back press closes.
    /// </summary>
    bool SetB, ShopsB, CaseB, inventarB, DonatsB;
    /// <summary>
    /// Kept between visits, so the inventory reopens on the last cube viewed.
    /// </summary>
    int inventoryIndex;

    public GameObject Strelka1,Strelka2;
    /// <summary>
    /// Refreshes the inventory view for inventoryIndex: the arrows at the ends, the locked label,
    /// the description, the mesh and the rarity colour.
    /// </summary>
    void ChekCube() {
        // Hides the left arrow on the first cube and the right arrow on the last one.
        if (inventoryIndex == 0) Strelka1.SetActive(false);
        else Strelka1.SetActive(true);

        if (inventoryIndex == 11) Strelka2.SetActive(false);
        else Strelka2.SetActive(true);

        // inventoryIndex must stay within 0 to 11, because the save's Cube array has exactly 12
        // entries.
        if (!PlayerSaves.instance.sv.Cube[inventoryIndex]) CloseCube.text = LangSystem.lng.Close;
        else CloseCube.text = string.Empty;

      

        if (inventoryIndex == 0) OpisanieCube.text = LangSystem.lng.Cube1;
        else if (inventoryIndex == 1) OpisanieCube.text = LangSystem.lng.Cube2;
        else if (inventoryIndex == 2) OpisanieCube.text = LangSystem.lng.Cube3;
        else if (inventoryIndex == 3) OpisanieCube.text = LangSystem.lng.Cube4;
        else if (inventoryIndex == 4) OpisanieCube.text = LangSystem.lng.Cube5;
        else if (inventoryIndex == 5) OpisanieCube.text = LangSystem.lng.Cube6;
        else if (inventoryIndex == 6) OpisanieCube.text = LangSystem.lng.Cube7;
        else if (inventoryIndex == 7) OpisanieCube.text = LangSystem.lng.Cube8;
        else if (inventoryIndex == 8) OpisanieCube.text = LangSystem.lng.Cube9;
        else if (inventoryIndex == 9) OpisanieCube.text = LangSystem.lng.Cube10;
        else if (inventoryIndex == 10) OpisanieCube.text = LangSystem.lng.Cube11;
        else if (inventoryIndex == 11) OpisanieCube.text = LangSystem.lng.Cube12;

        GlavCubes.mesh = CubikPrise[inventoryIndex];
        Color col;
        // These colour tiers (0–5 grey, 6–9 blue, 10–11 red) are the same index ranges and colours
        // that RandomS uses for case drops.
        if (inventoryIndex < 6) {
            Gradientinv.color = col = new Color(0.58f, 0.58f, 0.58f);
            Gradinv2.color = col;
            Gradinv1.color = col;
        }
        else if (inventoryIndex >= 6 && inventoryIndex < 10) {
            Gradientinv.color = col = new Color(0.2f, 0.43f, 1);
            Gradinv2.color = col;
            Gradinv1.color = col;
        }
        else {
            Gradientinv.color = col = new Color(1, 0.43f, 0.43f);
            Gradinv2.color = col;
            Gradinv1.color = col;
        }
    }
    public Image Gradientinv, Gradinv1, Gradinv2;
    public Text CloseCube;
    public Text OpisanieCube;
    /// <summary>
    /// Opens the inventory from the shop and draws the cube at the current inventoryIndex. Setting
    /// inventarB turns on swipe handling in Update.
    /// </summary>
    public void invetrB() {
        GlavShop.SetActive(false);
        inventarShop.SetActive(true);
        MenuCamAnim.SetBool("Invent", true);
        Kubic.localScale = Vector3.one;
        Kubic1.localScale = Vector3.one;
        PlayerCube.SetBool("Games", true);
        inventarB = true;        
        ChekCube();
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
    }
    public void SettingsB() {
        // Moves the main menu panel away, puts the settings panel in view and hides the two menu
        // cubes by scaling them to zero. BackMenu undoes each of these steps.
        GlavMenu.anchoredPosition = new Vector2(1600, -1600);
        SettingMenu.anchoredPosition = Vector2.zero;
        Kubic.localScale = Vector3.zero;
        Kubic1.localScale = Vector3.zero;
        SetB = true;
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
    }
    public void ShopB() {
        GlavMenu.anchoredPosition = new Vector2(1600, -1600);
        ShopMenu.anchoredPosition = Vector2.zero;
        ShopsB = true;
        Kubic.localScale = Vector3.zero;
        Kubic1.localScale = Vector3.zero;
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
        // Refreshes the purchase labels every time the shop opens.
        PurchaseStart();
    }
    float t;
    void PandoraCol() {
        // t rises by the frame time and drops back to 0 once it passes 1, so the colour fades over
        // about a second and then starts again. BackMenu resets t when the case screen closes.
        colPan.color = Color.Lerp(new Color(0.17f, 0.44f, 1), new Color(0.05f, 0.12f, 0.27f), t);
        if (t > 1) t = 0;
        t = t + 1 * Time.deltaTime;
    }

    public Material colPan;
    public GameObject Pandora;
    public void CasesB() {

        // A case costs 100 points, so below that the label asks the player to earn more.
        if (PlayerSaves.instance.sv.Points < 100) Casenot.text = LangSystem.lng.Earn;
        else Casenot.text = LangSystem.lng.TapToOpen;
        

        GlavShop.SetActive(false);
        CaseMenu.SetActive(true);
        MenuCamAnim.SetBool("CaseShop", true);
        Pandora.SetActive(true);
        CaseB = true;
        // Stops the menu music and plays PandoraS on the effects source instead. The click below
        // uses PlayOneShot, which does not cut off that clip.
        if (!PlayerSaves.instance.sv.Mute) {
            SoundsAudio.clip = PandoraS;
            SoundsAudio.Play();
            Audio.Stop();
        }
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
    }
    public Text Casenot;
    /// <summary>
    /// Rolls a cube from roll, which runs from 0 to 99999. Up to 75000 gives a grey cube from 0 to
    /// 5 (75,001 in 100,000). Up to 95000 gives a blue cube from 6 to 9 (20,000). Anything above
    /// gives a red cube from 10 to 11 (4,999).
    /// </summary>
    void RandomS() {
        int roll = Random.Range(0, 100000);
        if (roll <= 75000) {
            int r = Random.Range(0, 6);
            CaseCube.mesh = CubikPrise[r];
            // A cube that is already owned gives points instead: 10 for grey, 25 for blue, 45 for
            // red.
            if (!PlayerSaves.instance.sv.Cube[r])
                PlayerSaves.instance.sv.Cube[r] = true;
            else {
                TextCube.text = "+ 10";
                PlayerSaves.instance.sv.Points = PlayerSaves.instance.sv.Points + 10;
                Mathf.Clamp(PlayerSaves.instance.sv.Points, 0, 1000000);
            }

            GradientCase.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else if (roll > 75000 && roll <= 95000) {
            // The int form of Random.Range excludes its upper bound, so this picks from 6 to 9 and
            // the red branch from 10 to 11.
            int r = Random.Range(6, 10);
            CaseCube.mesh = CubikPrise[r];
            if (!PlayerSaves.instance.sv.Cube[r])
                PlayerSaves.instance.sv.Cube[r] = true;
            else {
                TextCube.text = "+ 25";
                PlayerSaves.instance.sv.Points = PlayerSaves.instance.sv.Points + 25;
                Mathf.Clamp(PlayerSaves.instance.sv.Points, 0, 1000000);
            }
            GradientCase.color = new Color(0.2f, 0.43f, 1);
        }
        else if (roll > 95000) {
            int r = Random.Range(10, 12);
            CaseCube.mesh = CubikPrise[r];
            if (!PlayerSaves.instance.sv.Cube[r])
                PlayerSaves.instance.sv.Cube[r] = true;
            else {
                TextCube.text = "+ 45";
                PlayerSaves.instance.sv.Points = PlayerSaves.instance.sv.Points + 45;
                Mathf.Clamp(PlayerSaves.instance.sv.Points, 0, 1000000);
            }
            GradientCase.color = new Color(1, 0.43f, 0.43f);
        }

        // Shows the new balance, including any duplicate points just added.
        UpdateStatic();

    }

    public void CloseCase() {
        // Puts the case back to its closed state and sets the label again against the balance left
        // after opening.
        ParagonCase.SetBool("open", false);
        GradientCase.color = new Color(0.27f, 0.27f, 0.27f);
        KnopkaOpenCase.SetActive(true);
        KnopkaCaseClose.SetActive(false);
        TextCube.text = string.Empty;
        if (PlayerSaves.instance.sv.Points < 100) Casenot.text = LangSystem.lng.Earn;
        else Casenot.text = LangSystem.lng.TapToOpen;
    }

    public Image GradientCase;
    public GameObject KnopkaOpenCase;
    public GameObject KnopkaCaseClose;
    public void OpenCase() {
        // Does nothing below 100 points. With 130 points, the player is left with 30 before
        // RandomS adds any duplicate points.
        if (PlayerSaves.instance.sv.Points >= 100) {
            PlayerSaves.instance.sv.Points -= 100;
            UpdateStatic();
            ParagonCase.SetBool("open", true);
            RandomS();
            KnopkaOpenCase.SetActive(false);
            if (!PlayerSaves.instance.sv.Sound)
                SoundsAudio.PlayOneShot(Pandorsopen);
            // While openC is true, BackMenu ignores every Back press.
            openC = true;
        }
    }

    public Text TextCube;
    public Mesh[] CubikPrise;
    public MeshFilter GlavCubes;
    public MeshFilter CaseCube;

    public bool openC;
    public RectTransform Sett;
    public RectTransform GlavMenu;
    public RectTransform SettingMenu;
    public RectTransform ShopMenu;

    public Transform Kubic;
    public Transform Kubic1;
    public GameObject MenuCamera;
    public GameObject CameraMenegare;
    public GameObject PlayersCubes;
    public GameObject CaseMenu;
    public GameObject GlavShop, inventarShop, DonatsShop;

    public Animator MenuCamAnim;
    public Animator GlavMenuAnim;
    public Animator PlayerCube;
    public Animator GameplayMenuAnim;
    public Animator ParagonCase;
    public void BackMenu() {
        // Shuts at most one screen per sub-screen level. Because the shop check runs before the
        // sub-screen flags are cleared, a Back press from the case, inventory or donation screen
        // returns to the shop. A second press returns to the main menu.
        if (!openC) {
            if (SetB) {
                GlavMenu.anchoredPosition = new Vector2(1, 1);
                SettingMenu.anchoredPosition = new Vector2(1600, -1600);
                Sett.anchoredPosition = Vector2.zero;
                Kubic.localScale = Vector3.one;
                Kubic1.localScale = Vector3.one;
                SetB = false;
            }
            if (ShopsB && !CaseB && !inventarB && !DonatsB) {
                GlavMenu.anchoredPosition = new Vector2(1, 1);
                ShopMenu.anchoredPosition = new Vector2(1600, -1600);
                Kubic.localScale = Vector3.one;
                Kubic1.localScale = Vector3.one;
                ShopsB = false;
            }
            if (CaseB) {
                GlavShop.SetActive(true);
                CaseMenu.SetActive(false);
                MenuCamAnim.SetBool("CaseShop", false);
                Audio.Stop();
                if (!PlayerSaves.instance.sv.Mute) {
                    // Resumes the track PlayerMusikId was on, and stops the case sound only when
                    // music is not muted.
                    Audio.clip = SoundMenu[PlayerMusikId];
                    Audio.Play();
                    SoundsAudio.Stop();
                }
                Pandora.SetActive(false);
                CaseB = false;
                t = 0;
            }
            if (inventarB) {
                GlavShop.SetActive(true);
                inventarShop.SetActive(false);
                MenuCamAnim.SetBool("Invent", false);
                PlayerCube.SetBool("Games", false);
                Kubic.localScale = Vector3.zero;
                Kubic1.localScale = Vector3.zero;
                // Browsing the inventory changed the menu cube's mesh, so a random owned cube is
                // picked again for the menu.
                RandomsCubic();
                inventarB = false;
            }
            if (DonatsB) {
                GlavShop.SetActive(true);
                DonatsShop.SetActive(false);
                DonatsB = false;
            }
            if (!PlayerSaves.instance.sv.Sound) {
                SoundsAudio.PlayOneShot(Click);
            }
        }
    }
    public GameObject RateS;
    public GameObject MenuTutors;
    public int KubicNumber;
    public void BackMenuLose() {
        ChangerColor.instance.LoseTransform();

        CameraMenegare.transform.position = new Vector3(3.421765f, 2.59f, -0.34f);
        PlayersCubes.transform.position = Vector3.zero;
        // Quaternion.identity is the no-rotation value.
        PlayersCubes.transform.rotation = Quaternion.identity;
        Kubic1.position = Vector3.down;
        Kubic1.localScale = Vector3.one;


        // The round's reward, doubled or not, goes into the save here. PlusPoints is then zeroed
        // so it cannot be added twice.
        PlayerSaves.instance.sv.Points = PlayerSaves.instance.sv.Points + PlusPoints;
        Mathf.Clamp(PlayerSaves.instance.sv.Points, 0, 1000000);
        PlusPoints = 0;
        ChangerColor.instance.ScaleB = false;
        pointsPlusB = false;
        // Turns the ad button back on for the next round after ReklamaChek or PointsMnosh turned
        // it off.
        knopkaR.interactable = true;
        MenuCamAnim.SetBool("StartGame", false);

        GlavMenuAnim.SetBool("StartGame", false);

        PlayerCube.SetBool("Games", false);

        GameplayMenuAnim.SetBool("EndGame", false);
        GameplayMenuAnim.SetBool("StartGame", false);
        Game = false;
        UpdateStatic();
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
        // Cubes 10 and 11 change the scene's look or music in StartGame, and NynCatClose puts the
        // standard look and menu music back.
        if (KubicNumber == 10) NynCatClose();
        if (KubicNumber == 11) NynCatClose();

        // Rate 0 means the player has never answered the prompt. It appears once OborotCube
        // reaches 50.
        if (PlayerSaves.instance.sv.Rate == 0 && PlayerSaves.instance.sv.OborotCube >= 50) Rate();

        // With enough points for a case, opens the shop and then the case screen straight away.
        // ShopB must run first so that Back leads to the shop and then to the main menu.
        if (PlayerSaves.instance.sv.Points >= 100) {
            ShopB();
            CasesB();
        }
    }
    public void LoseGames() {

        GameplayMenuAnim.SetBool("EndGame", true);
        // Only starts the end-of-round animation and sets Control.instance.Menu. Scoring happens
        // in LoseGamesUpdate.
        Control.instance.Menu = true;
    }
    public bool Game;

    /// <summary>
    /// Picks a random owned cube. Cube 0 is unlocked on first launch, so ownedCount is at least 1
    /// there. If every entry is false, Random.Range(0, 0) returns 0 and cube 0 is used.
    /// </summary>
    public void RandomsCubic() {
        int[] owned = new int[12];
        int ownedCount = 0;
        for (int i = 0; i < 12; i++) {
            if (PlayerSaves.instance.sv.Cube[i]) {
                owned[ownedCount] = i;
                ownedCount++;
            }
        }


        // Example: with only cubes 0 and 2 owned, owned starts {0, 2}, ownedCount is 2 and r is 0
        // or 1.
        int r = Random.Range(0, ownedCount);
        KubicNumber = owned[r];
        GlavCubes.mesh = CubikPrise[owned[r]];
    }
    public Material NynCats;
    public Material Standart;
    public void NynCat() {
        // Changes the global fog and skybox for the whole scene, not just this menu. The clip is
        // set even when muted, and only playback is skipped.
        RenderSettings.fogColor = new Color32(3, 66, 131, 255);
        RenderSettings.skybox = NynCats;
        Audio.clip = Nyn;
        if (!PlayerSaves.instance.sv.Mute) Audio.Play();
    }
    public void NynCatClose() {
        RenderSettings.fogColor = new Color32(0, 100, 106, 255);
        RenderSettings.skybox = Standart;
        if (!PlayerSaves.instance.sv.Mute) {
            Audio.clip = SoundMenu[PlayerMusikId];
            Audio.Play();
        }
    }
    public void PortalCube() {
        Audio.clip = Port;
        if (!PlayerSaves.instance.sv.Mute) Audio.Play();
    }
    public void Rate() {
        RateS.SetActive(true);
    }
    public void RateClose() {
        RateS.SetActive(false);
    }
    public void Yes() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.readysteadyswipe");
        PlayerSaves.instance.sv.Rate = 1;
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
        RateClose();
    }
    public void No() {
        PlayerSaves.instance.sv.Rate = 2;
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
        RateClose();
    }
    public void lates() {
        PlayerSaves.instance.sv.Rate = 3;
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
        RateClose();
    }
    public void StartGame() {
        // Until the tutorial is done, a round starts with the tutorial panel. It skips the random
        // cube, the special cube effects and the ad counter.
        if (PlayerSaves.instance.sv.Tutor) {
            MenuCamAnim.SetBool("StartGame", true);
            GlavMenuAnim.SetBool("StartGame", true);
            PlayerCube.SetBool("Games", true);
            GameplayMenuAnim.SetBool("StartGame", true);
            PlayerCube.speed = 3;
            ChangerColor.instance.StartMenu();
            Game = true;
            RandomsCubic();
            if (KubicNumber == 10) NynCat();
            if (KubicNumber == 11) PortalCube();
            // Counts round starts only for players who have not bought the no-ads product.
            if (!PlayerSaves.instance.sv.Reklama)
                ReklamaType++;
        }
        else {
            MenuTutors.SetActive(true);
            MenuCamAnim.SetBool("StartGame", true);
            GlavMenuAnim.SetBool("StartGame", true);
            PlayerCube.SetBool("Games", true);
            PlayerCube.speed = 3;
            ChangerColor.instance.StartMenu();
            Game = true;
        }
        if (!PlayerSaves.instance.sv.Sound) {
            SoundsAudio.PlayOneShot(Click);
        }
    }

    public int ReklamaType;

    public Image mute;
    public Image Sound;
    public void MuteSound() {
        // Toggles the sound effects flag. When effects are off, the icon is dimmed to 0.38 alpha.
        if (!PlayerSaves.instance.sv.Sound) {
            PlayerSaves.instance.sv.Sound = true; Sound.color = new Color(1, 1, 1, 0.38f);
        }
        else {
            PlayerSaves.instance.sv.Sound = false;
            Sound.color = Color.white;
        }
    }

    public void MuteMusic() {
        // Muting stops the music at once. Unmuting plays nothing here, but Update starts the next
        // track on the following frame because Audio is no longer playing.
        if (!PlayerSaves.instance.sv.Mute) {
            PlayerSaves.instance.sv.Mute = true; Audio.Stop(); mute.color = new Color(1, 1, 1, 0.38f);
        }
        else {
            PlayerSaves.instance.sv.Mute = false;
            mute.color = Color.white;
        }
    }
}
