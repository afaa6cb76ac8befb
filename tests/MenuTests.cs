/*
 * Drives menu-scene components through their public methods and simulated time, then checks UI
 * fields and PlayerPrefs. The components are the splash, mission selection, vehicle shop, slot
 * buttons, skins, click sounds, reward popup, tip, ad timer, name filter and settlement panel.
 * Builders such as Missions, Shop and Skinned create a component together with every UI element it
 * references. Where start-up reads those fields, the builder keeps the object inactive until
 * wiring is done. Several components reach shared singletons (MenuManager.Instance,
 * TroopsSpecs.Instance, Tip.Instance), so those objects are made first. Each test begins from an
 * empty scene and empty PlayerPrefs, so saved values are seeded with PlayerPrefs.SetInt before the
 * component starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void SplashLoadsBuildIndexOneAfterMaxTime()
    {
        StartManager splash = Make<StartManager>();
        // The splash loads build index 1 between 1.9 and 2.1 seconds, and is destroyed along with
        // its scene.
        Engine.Run(1.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Unity's overloaded == reports a destroyed component as null.
        Assert.True(splash == null);
    }

    static MissionDetails Missions()
    {
        MissionDetails missions = Make<MissionDetails>();
        missions._levelsImg = Enumerable.Range(0, 10).Select(i => Make<Image>()).ToList();
        missions._levelsButton = Enumerable.Range(0, 10).Select(i => Make<Button>()).ToList();
        // All ten buttons start locked so the test sees exactly which ones an open call unlocks.
        missions._levelsButton.ForEach(b => b.interactable = false);
        missions._unlocked = Enumerable.Range(0, 10).Select(i => new Sprite()).ToList();
        missions._selected = Enumerable.Range(0, 10).Select(i => new Sprite()).ToList();
        missions._animator = missions.gameObject.AddComponent<Animator>();
        return missions;
    }

    [Fact]
    public void SceneOpenOpensTheSavedNumberOfLevelsAndSetLevelMovesTheSelection()
    {
        MissionDetails missions = Missions();
        // Scene03Open reads LevelUnlocked2, one below the scene number; the saved 3 unlocks
        // buttons 0 to 2.
        PlayerPrefs.SetInt("LevelUnlocked2", 3);
        missions.Scene03Open();
        Assert.Equal(new[] { true, true, true, false }, missions._levelsButton.Take(4).Select(b => b.interactable));
        Assert.Same(missions._unlocked[2], missions._levelsImg[2].sprite);
        // A level that stays locked gets no sprite.
        Assert.Null(missions._levelsImg[3].sprite);
        // SetLevel(n) selects image n-1, so after SetLevel(2) and then SetLevel(3), image 2 shows
        // the selected sprite, image 1 reverts to unlocked and LevelSelected holds 3.
        missions.SetLevel(2);
        missions.SetLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Same(missions._unlocked[1], missions._levelsImg[1].sprite);
        Assert.Same(missions._selected[2], missions._levelsImg[2].sprite);
        missions.Close();
        Assert.True(missions._animator.GetBool("Closed"));
    }

    [Fact]
    public void SceneOpenOpensTheFirstLevelWithNothingSavedAtMostTenAndLocksTheRestAgain()
    {
        MissionDetails missions = Missions();
        // With no saved key exactly one level opens.
        missions.Scene01Open();
        Assert.Equal(1, missions._levelsButton.Count(b => b.interactable));
        // A saved 12 still opens only the ten buttons that exist.
        PlayerPrefs.SetInt("LevelUnlocked8", 12);
        missions.Scene09Open();
        Assert.All(missions._levelsButton, b => Assert.True(b.interactable));
        // Reopening scene 1 relocks everything past the first level instead of keeping the earlier
        // unlocks.
        missions.Scene01Open();
        Assert.Equal(1, missions._levelsButton.Count(b => b.interactable));
    }

    static VehicleSystem Shop(int coins)
    {
        PlayerPrefs.SetInt("TotalCoin", coins);
        // Shop results are read back through Tip.Instance, MenuManager.Instance and
        // TroopsSpecs.Instance, so those objects are created before the shop.
        Make<Tip>().txt_com = Make<Text>();
        MenuManager menu = Make<MenuManager>();
        menu._totalCoinText = Make<Text>();
        TroopsSpecs specs = Make<TroopsSpecs>();
        specs._vehicleSpecfication = specs.gameObject.AddComponent<VehicleSpecfication>();
        GameObject go = new GameObject("VehicleSystem");
        // The shop stays inactive until every field is assigned; activation plus one frame runs
        // its start-up against the YellowCarVehicle level already saved.
        go.SetActive(false);
        VehicleSystem shop = go.AddComponent<VehicleSystem>();
        shop._currentVehicle = Make<Image>();
        shop._currentVehicleInfo = Make<Image>();
        shop._panelInfoList = Make<Image>().gameObject;
        shop._vehicleSprites = new List<Sprite> { new Sprite(), new Sprite() };
        shop._updateButton = Make<Button>();
        shop._selectButton = Make<Button>();
        shop._updatePriceTxt = Make<Text>();
        shop._infoText = Make<Text>();
        shop._damage = Make<Slider>();
        shop._shootingSpeed = Make<Slider>();
        shop._health = Make<Slider>();
        shop._mobility = Make<Slider>();
        shop._infoPanel = Make<Animator>().gameObject;
        go.SetActive(true);
        Engine.Frame();
        return shop;
    }

    [Fact]
    public void UpgradeSpendsCoinsRaisesAndSavesTheLevelAndShowsTheNewStats()
    {
        PlayerPrefs.SetInt("YellowCarVehicle", 1);
        // 1600 coins cover the 1500 upgrade from level 1.
        VehicleSystem shop = Shop(1600);
        Assert.Equal("装甲车", shop._infoText.text);
        Assert.Equal("升级 \n1500", shop._updatePriceTxt.text);
        Assert.Equal(120, shop._health.value);
        // At level 1, health 120 is shown against a 300 maximum.
        Assert.Equal(300, shop._health.maxValue);
        Assert.True(shop._selectButton.interactable);
        shop.UpdateVehicle();
        // The coins settle after a short delay: 1600 - 1500 leaves 100 in both the field and its
        // text.
        Engine.Run(0.2f);
        Assert.Equal(100, MenuManager.Instance._totalCoin);
        Assert.Equal("100", MenuManager.Instance._totalCoinText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("YellowCarVehicle"));
        // Level 2 shows 140 health and 10 damage, and the next upgrade costs 2000.
        Assert.Equal(140, shop._health.value);
        Assert.Equal(10, shop._damage.value);
        Assert.Equal("升级 \n2000", shop._updatePriceTxt.text);
    }

    [Fact]
    public void ShopRefusesTooFewCoinsLocksAnUnboughtCarAndStopsAtMaxWhereTheCarStaysSelectable()
    {
        PlayerPrefs.SetInt("YellowCarVehicle", 5);
        VehicleSystem shop = Shop(100);
        // At level 5 the price reads Max and the upgrade button is disabled.
        Assert.Equal("Max", shop._updatePriceTxt.text);
        Assert.False(shop._updateButton.interactable);
        shop.BlackCarVehicle();
        Engine.Frame();
        Assert.Equal("重型装甲车", shop._infoText.text);
        // BlackCar has no saved level, so it cannot be selected.
        Assert.False(shop._selectButton.interactable);
        // With 100 coins the upgrade is refused: the level stays 0, the coins are unchanged and
        // the tip shows its message.
        shop.UpdateVehicle();
        Assert.Equal(0, TroopsSpecs.Instance._blackCarLevel);
        Assert.Equal(100, MenuManager.Instance._totalCoin);
        Assert.Equal("金币不足", Tip.Instance.txt_com.text);
        shop.YellowCarVehicle();
        Engine.Frame();
        // Switching back enables selection even though that car is at its maximum level.
        Assert.True(shop._selectButton.interactable);
    }

    [Fact]
    public void AddVehicleShowsAndSavesTheCarAndCloseHidesTheInfoPanel()
    {
        VehicleSystem shop = Shop(0);
        shop.BlackCarVehicle();
        // AddVehicle shows the current car's sprite at width 500 and saves its index, 1, under
        // VehicleNo.
        shop.AddVehicle();
        Assert.Same(shop._vehicleSprites[1], shop._currentVehicle.sprite);
        Assert.Equal(500, shop._currentVehicle.GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleNo"));
        shop.CLose();
        // After CLose the info panel stays active for at least 0.8 s and is hidden by 1.0 s.
        Engine.Run(0.8f);
        Assert.True(shop._infoPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.False(shop._infoPanel.activeSelf);
    }

    [Fact]
    public void SlotButtonsSaveTheirTroopOrVehicleAndASelectedTroopButtonRemovesItself()
    {
        TroopID troop = Make<TroopID>();
        troop._troopID = 4;
        troop._vehicleID = 9;
        troop.Selected01();
        troop.Selected02();
        troop.Selected03();
        troop.Selected04();
        troop.Selected05();
        troop.Selected06();
        troop.SelectedVehicle();
        // Each Selected method stores _troopID under a key matching its own name; SelectedVehicle
        // stores _vehicleID instead.
        Assert.All(new[] { "Selected01", "Selected02", "Selected03", "Selected04", "Selected05", "Selected06" }, k => Assert.Equal(4, PlayerPrefs.GetInt(k)));
        Assert.Equal(9, PlayerPrefs.GetInt("SelectedVehicle"));
        SelectedTroopButton button = Make<SelectedTroopButton>();
        button.BtnClicked();
        // Destroy takes effect at the end of the frame, so a frame must pass before the button
        // compares equal to null.
        Engine.Frame();
        Assert.True(button == null);
    }

    static SpriteRenderer[] Skinned(int skin)
    {
        PlayerPrefs.SetInt("Skins", skin);
        SkinManager skins = Make<SkinManager>();
        // The library maps each part's category and the label Pink to a sprite named after that
        // part.
        SpriteLibrary library = skins.gameObject.AddComponent<SpriteLibrary>();
        string[] parts = { "Head", "Body", "Left_Hand", "Right_Hand", "Left_Leg", "Right_Leg" };
        SpriteRenderer[] renderers = new SpriteRenderer[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            GameObject part = Program.Child(skins.gameObject, parts[i]);
            renderers[i] = part.AddComponent<SpriteRenderer>();
            // Every renderer starts on a sprite named Default, so unchanged parts can be detected.
            renderers[i].sprite = new Sprite { name = "Default" };
            // Program.Set gives each same-named SkinManager field the resolver on that part.
            Program.Set(skins, parts[i], part.AddComponent<SpriteResolver>());
            library.AddOverride(new Sprite { name = parts[i] + "Pink" }, parts[i], "Pink");
        }
        Engine.Frame();
        return renderers;
    }

    [Fact]
    public void TheSavedSkinDressesAllSixPartsAndOtherValuesKeepTheDefault()
    {
        // Skin 3 applies the Pink label to all six parts, while 0 and 7 leave every part on
        // Default.
        Assert.Equal(new[] { "HeadPink", "BodyPink", "Left_HandPink", "Right_HandPink", "Left_LegPink", "Right_LegPink" }, Skinned(3).Select(r => r.sprite.name));
        Assert.All(Skinned(0).Concat(Skinned(7)), r => Assert.Equal("Default", r.sprite.name));
    }

    [Fact]
    public void ClickSoundFollowsTheScene()
    {
        int[] menuPlays = new int[3];
        int[] gamePlays = new int[3];
        // Indexes 0, 1 and 2 map to Splash, Menu and Battle in the build list that EngineTest
        // installs.
        for (int scene = 0; scene < 3; scene++)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
            MenuManager menu = Make<MenuManager>();
            menu._totalCoinText = Make<Text>();
            menu._clickSound = menu.gameObject.AddComponent<AudioSource>();
            GameManager game = Make<GameManager>();
            game._clickSound = game.gameObject.AddComponent<AudioSource>();
            Button button = Make<Button>();
            button.gameObject.AddComponent<SoundSystem>();
            Engine.Frame();
            // A click plays MenuManager's sound only in scene 1 and GameManager's only in scene 2;
            // scene 0 plays neither.
            button.onClick.Invoke();
            menuPlays[scene] = menu._clickSound.playCount;
            gamePlays[scene] = game._clickSound.playCount;
        }
        Assert.Equal(new[] { 0, 1, 0 }, menuPlays);
        Assert.Equal(new[] { 0, 0, 1 }, gamePlays);
    }

    [Fact]
    public void RewardPopupShowsItsMessageAndRunsTheLatestCallbackOnClose()
    {
        PanelReward panel = Make<PanelReward>();
        panel._panelReward = panel.gameObject;
        panel.txt_title = Make<Text>();
        panel.txt_com = Make<Text>();
        panel.txt_btnTxt = Make<Text>();
        string ran = "";
        // An empty button label is replaced by a default text.
        panel.SetMsgInfo("T", "C", "", () => ran += "first");
        Assert.Equal("领取", panel.txt_btnTxt.text);
        // A second call overwrites the texts and the callback, and the popup is shown at scale
        // one.
        panel.SetMsgInfo("Title", "Text", "OK", () => ran += "latest");
        Assert.Equal(new[] { "Title", "Text", "OK" }, new[] { panel.txt_title.text, panel.txt_com.text, panel.txt_btnTxt.text });
        Assert.True(panel.transform.localScale == Vector3.one);
        // Closing runs only the latest callback and shrinks the popup to scale zero.
        panel.Btn_Close();
        Assert.Equal("latest", ran);
        Assert.True(panel.transform.localScale == Vector3.zero);
        // A call without a callback clears the stored one, so the next close adds nothing to ran.
        panel.SetMsgInfo("T", "C");
        panel.Btn_Close();
        Assert.Equal("latest", ran);
    }

    [Fact]
    public void TipShowsItsTextAndHidesAfterEndTimeWithoutANewOne()
    {
        Tip tip = Make<Tip>();
        tip.txt_com = Make<Text>();
        tip.endTime = 1;
        // With endTime 1, text a is set at 0 s and b at 0.8 s. At 1.6 s, only 0.8 s after b, b is
        // still shown. By 2.0 s, 1.2 s after b, the tip is hidden.
        tip.SetCom("a");
        Engine.Run(0.8f);
        tip.SetCom("b");
        Engine.Run(0.8f);
        Assert.Equal("b", tip.txt_com.text);
        Assert.True(tip.transform.localScale == Vector3.one);
        Engine.Run(0.4f);
        Assert.True(tip.transform.localScale == Vector3.zero);
    }

    [Fact]
    public void AdButtonIsOffForTwentySecondsAfterChest()
    {
        Timer timer = Make<Timer>();
        timer._AdBtn = Make<Button>();
        Engine.Frame();
        // Chest disables the ad button, which comes back between 19.9 and 20.1 seconds.
        timer.Chest();
        Engine.Run(19.9f);
        Assert.False(timer._AdBtn.interactable);
        Engine.Run(0.2f);
        Assert.True(timer._AdBtn.interactable);
    }

    [Fact]
    public void BannedNamesLoadFromForbiddenTxt()
    {
        Test test = Make<Test>();
        // CheckName returns false before the list has loaded, true for xadminx after 0.1 s, and
        // false for player.
        Assert.False(test.CheckName("xadminx"));
        Engine.Run(0.1f);
        Assert.True(test.CheckName("xadminx"));
        Assert.False(test.CheckName("player"));
    }

    [Fact]
    public void SettlementShowsCoinsRewardAndXpAndDoublesThem()
    {
        PlayerPrefs.SetInt("TotalCoin", 500);
        PlayerPrefs.SetInt("CurrentXp", 30);
        PlayerPrefs.SetInt("TargetXp", 120);
        PlayerPrefs.SetInt("Level", 3);
        Make<GameManager>();
        Make<LevelManager>()._coinReward = 100;
        GameObject go = new GameObject("PanelSettlement");
        go.SetActive(false);
        PanelSettlement panel = go.AddComponent<PanelSettlement>();
        panel._CurrCoinNum = Make<Text>();
        panel._DoubleCoinNum = Make<Text>();
        panel._XPLevel = Make<Text>();
        panel._CurrXPNum = Make<Text>();
        panel._DoubelXPNum = Make<Text>();
        panel._XpImg = Make<Image>();
        panel.btn_GetDouble = Make<Button>();
        panel.btn_GetDouble.interactable = false;
        // Activation alone, with no frame run, fills every text from PlayerPrefs and
        // LevelManager._coinReward and enables the double button.
        go.SetActive(true);
        Assert.Equal(new[] { "500", "+100", "30", "3" }, new[] { panel._CurrCoinNum.text, panel._DoubleCoinNum.text, panel._CurrXPNum.text, panel._XPLevel.text });
        // The fill amount is CurrentXp over TargetXp: 30 / 120 = 0.25.
        Assert.Equal(0.25f, panel._XpImg.fillAmount, 3);
        Assert.True(panel.btn_GetDouble.interactable);
        // SetXPTextInfo shows the earned xp with a plus sign.
        panel.SetXPTextInfo(15);
        Assert.Equal("+15", panel._DoubelXPNum.text);
        // Doubling turns the +100 coin reward into +200 and the +15 xp into +30.
        panel.ResetDoubleCoinXPNum();
        Assert.Equal("+200", panel._DoubleCoinNum.text);
        Assert.Equal("+30", panel._DoubelXPNum.text);
    }
}
