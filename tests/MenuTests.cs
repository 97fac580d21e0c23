/*
 * Tests the menu panels, loot box, cube inventory, sound, language, social links and rate prompt.
 * Each test drives a scene from GameTest with command strings and checks the menu's fields, the
 * save and the printed output. Open panels sit at zero and closed ones at (1600, -1600). GameTest
 * seeds Random with 7, so the loot box draws repeat from run to run.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ShopDonateAndSettingsCloseInTurnWithBackAndEscape()
    {
        Start();
        Run("MenuManager.ShopB", "MenuManager.Donats");
        Assert.Equal(Vector2.zero, scene.Menu.ShopMenu.anchoredPosition);
        Assert.True(scene.Menu.DonatsShop.activeSelf);
        // Escape closes the donate panel first and leaves the shop open, so a separate back is
        // needed for the shop.
        Run("key escape");
        Assert.False(scene.Menu.DonatsShop.activeSelf);
        Assert.Equal(Vector2.zero, scene.Menu.ShopMenu.anchoredPosition);
        Run("MenuManager.BackMenu");
        Assert.Equal(new Vector2(1600f, -1600f), scene.Menu.ShopMenu.anchoredPosition);
        Run("MenuManager.SettingsB");
        Assert.Equal(Vector2.zero, scene.Menu.SettingMenu.anchoredPosition);
        Run("key escape");
        Assert.Equal(new Vector2(1600f, -1600f), scene.Menu.SettingMenu.anchoredPosition);
        Assert.Equal(new Vector2(1f, 1f), scene.Menu.GlavMenu.anchoredPosition);
    }

    [Fact]
    public void LootBoxNeedsAHundredPointsAndClosesOnlyAfterItsAnimation()
    {
        Start();
        // At 99 points the box is refused: the message shows, the points stay and the open button
        // remains.
        Save.Points = 99;
        Run("MenuManager.ShopB", "MenuManager.CasesB", "MenuManager.OpenCase");
        Assert.Equal("Earn 100 points", scene.Menu.Casenot.text);
        Assert.Equal(99, Save.Points);
        Assert.True(scene.Menu.KnopkaOpenCase.activeSelf);
        Run("MenuManager.BackMenu");
        Save.Points = 100;
        Run("MenuManager.CasesB", "MenuManager.OpenCase", "MenuManager.BackMenu");
        Assert.Equal("Tap to open", scene.Menu.Casenot.text);
        Assert.True(scene.Menu.ParagonCase.GetBool("open"));
        Assert.True(scene.Menu.CaseMenu.activeSelf);
        // The Animator stub only stores bools, so the animation's end is sent as the OpenEndCase
        // command, and only then does the close button appear.
        Run("GamePlayAnim.OpenEndCase");
        Assert.True(scene.Menu.KnopkaCaseClose.activeSelf);
        Run("MenuManager.CloseCase", "GamePlayAnim.EndCase", "MenuManager.BackMenu");
        Assert.False(scene.Menu.CaseMenu.activeSelf);
        Assert.False(scene.Menu.ParagonCase.GetBool("open"));
    }

    [Fact]
    public void LootBoxUnlocksANewCubeOrRefundsByRarity()
    {
        Start();
        Save.Points = 100;
        Run("MenuManager.ShopB", "MenuManager.CasesB", "MenuManager.OpenCase");
        // With only cube 0 owned, drawing a new cube spends all 100 points and leaves two owned;
        // any other draw leaves some points and one cube.
        Assert.Equal(Save.Points == 0 ? 2 : 1, System.Array.FindAll(Save.Cube, owned => owned).Length);
        // With all twelve owned, every draw refunds: 100 paid and 10, 25 or 45 returned, so the
        // points left equal the refund and must match the grey, blue or red gradient.
        Save.Cube = new bool[] { true, true, true, true, true, true, true, true, true, true, true, true };
        var refunds = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            Save.Points = 100;
            scene.Menu.OpenCase();
            int refund = Save.Points;
            Color rarity = scene.Menu.GradientCase.color;
            Assert.Equal(refund == 10 ? new Color(0.58f, 0.58f, 0.58f) : refund == 25 ? new Color(0.2f, 0.43f, 1) : new Color(1, 0.43f, 0.43f), rarity);
            Assert.Equal("+ " + refund, scene.Menu.TextCube.text);
            refunds.Add(refund);
        }
        Assert.Equal(new[] { 10, 25, 45 }, new System.Collections.Generic.SortedSet<int>(refunds));
    }

    [Fact]
    public void InventoryBrowsesTheTwelveCubesBySwiping()
    {
        Start();
        Run("MenuManager.ShopB", "MenuManager.invetrB");
        Assert.False(scene.Menu.Strelka1.activeSelf);
        Assert.Equal("", scene.Menu.CloseCube.text);
        Assert.Equal(LangSystem.lng.Cube1, scene.Menu.OpisanieCube.text);
        Run("swipe left");
        Assert.True(scene.Menu.Strelka1.activeSelf);
        Assert.Equal("Locked", scene.Menu.CloseCube.text);
        Assert.Same(scene.Menu.CubikPrise[1], scene.Menu.GlavCubes.mesh);
        // Twelve swipes from cube 0 would pass the last index, 11; the extra swipe is expected to
        // stop at Cube12 with the right arrow hidden.
        for (int i = 0; i < 11; i++)
            Run("swipe left");
        Assert.False(scene.Menu.Strelka2.activeSelf);
        Assert.Equal(LangSystem.lng.Cube12, scene.Menu.OpisanieCube.text);
        Assert.Equal(new Color(1, 0.43f, 0.43f), scene.Menu.Gradientinv.color);
        Run("swipe right");
        Assert.Equal(LangSystem.lng.Cube11, scene.Menu.OpisanieCube.text);
        Run("MenuManager.BackMenu");
        Assert.False(scene.Menu.inventarShop.activeSelf);
        Assert.Same(scene.Menu.CubikPrise[0], scene.Menu.GlavCubes.mesh);
    }

    [Fact]
    public void SoundAndMusicTogglesAndTracks()
    {
        Start();
        // Save.Sound true means muted: the icon drops to alpha 0.38 and the VK press plays no
        // click.
        Run("MenuManager.MuteSound", "MenuManager.VK");
        Assert.True(Save.Sound);
        Assert.Equal(0.38f, scene.Menu.Sound.color.a);
        Assert.False(scene.Menu.SoundsAudio.isPlaying);
        Run("MenuManager.MuteSound", "MenuManager.VK");
        Assert.True(scene.Menu.SoundsAudio.isPlaying);
        AudioClip playing = scene.Menu.Audio.clip;
        Run("MenuManager.MusicChange");
        Assert.NotSame(playing, scene.Menu.Audio.clip);
        Run("MenuManager.MuteMusic", "wait 100");
        Assert.False(scene.Menu.Audio.isPlaying);
        Assert.Equal(0.38f, scene.Menu.mute.color.a);
        Run("MenuManager.MuteMusic");
        int track = scene.Menu.PlayerMusikId;
        // After 90.1 s the next of three tracks is expected, so track 2 wraps to 0, and the new
        // track must be playing.
        Run("wait 90.1");
        Assert.Equal((track + 1) % 3, scene.Menu.PlayerMusikId);
        Assert.True(scene.Menu.Audio.isPlaying);
    }

    [Fact]
    public void LanguageSwitchesAndIsKept()
    {
        Start();
        Run("LangSystem.SwitcButton");
        // The choice is expected to survive quit and the next Start, and switching again brings
        // back English.
        Assert.Equal("Нажми, чтобы играть", scene.Lang.TapToPlay.text);
        Assert.Equal("FlagRU", scene.Lang.LangButton.sprite.name);
        Run("quit");
        Start();
        Assert.Equal("Магазин", scene.Lang.Shop.text);
        Run("LangSystem.SwitcButton");
        Assert.Equal("Shop", scene.Lang.Shop.text);
        Assert.Equal("FlagEN", scene.Lang.LangButton.sprite.name);
    }

    [Fact]
    public void FirstStartTakesTheSystemLanguage()
    {
        // A Ukrainian UI culture, which the stub maps to Ukrainian, is expected to select the
        // Russian language file.
        CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
        Start();
        Assert.Equal("ru-RU", PlayerPrefs.GetString("Language"));
        Assert.Equal("Настройки", scene.Lang.Setting.text);
    }

    [Fact]
    public void AllFourSocialLinksUnlockTheSeventhAchievement()
    {
        Start();
        // Three links leave the seventh achievement, index 6, locked; RateGoogle, the fourth,
        // unlocks it and reports its ID to the Play Games instance that GameTest creates for each
        // test.
        Run("MenuManager.VkBrivania", "MenuManager.VkWellevan", "MenuManager.VK");
        Assert.False(Save.Achivments[6]);
        Run("MenuManager.RateGoogle");
        Assert.Equal(new[] { true, true, true, true }, Save.Hello);
        Assert.True(Save.Achivments[6]);
        Assert.Contains("ACHIEVEMENT_7_ID", GooglePlayGames.PlayGamesPlatform.Instance.achievements);
        // The OpenURL stub prints each URL, so the printed text shows which pages opened.
        string printed = Printed();
        Assert.Contains("OpenURL https://social.example/member-one", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", printed);
    }

    [Fact]
    public void RatePromptAnswers()
    {
        Start();
        // Yes sets Rate to 1 and hides the prompt, No sets 2, and lates sets 3, which brings the
        // prompt back at the next start.
        Run("MenuManager.Rate", "MenuManager.Yes");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", Printed());
        Assert.Equal(1, Save.Rate);
        Assert.False(scene.Menu.RateS.activeSelf);
        Run("MenuManager.Rate", "MenuManager.No");
        Assert.Equal(2, Save.Rate);
        Run("MenuManager.Rate", "MenuManager.lates", "quit");
        Assert.Equal(3, Save.Rate);
        Start();
        Assert.True(scene.Menu.RateS.activeSelf);
    }
}
