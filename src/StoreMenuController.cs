/*
 * Runs a store screen where players spend collected bottles on power-up upgrades, vehicles and a
 * survival-mode unlock, and buy more bottles through an in-app purchase. Start builds the item
 * rows through StoreButton.InitButtons from PlayerPrefs, gives each row the shared skins, fonts
 * and textures, and subscribes to its buy and select events. Start must run before any drawing,
 * because OnGUI and DisplayContent both read StoreButton.Instance. MenuScreen calls DisplayContent
 * to draw three series of rows inside its scroll view, and each row's DisplayButton raises events
 * that lead back to the purchase handlers here. Purchases charge bottles through StatsController
 * and store level, next price, bought flag and chosen vehicle as PlayerPrefs integers, keyed by
 * item id plus a suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity component that holds the store layout settings assigned in the inspector; the nested
/// StoreButton class holds each item's state and draws its row.
/// </summary>
public class StoreMenuController : MonoBehaviour
{
    // Powerups:
    public const string GoldenStaffButtonId = "GoldenStaff";
    
    /// <summary>
    /// Each id is also the stem of that item's PlayerPrefs keys: WormHole plus the Level suffix
    /// gives the key WormHoleLevel.
    /// </summary>
    public const string WormHoleButtonId = "WormHole";

    public const string WineBoosterButtonId = "WineBooster";

    public const string TigerClawButtonId = "TigerClaw";

    public const string TheFatDragonButtonId = "TheFatDragon";
    
    public const string HoverBoardButtonId = "HoverBoard";
    
    public const string StolenCapeButtonId = "StolenCape";
    
    public const string UFOFromPlutoButtonId = "UFOFromPluto";

    /// <summary>
    /// The only Location-type item, so buying it just sets its bought flag.
    /// </summary>
    public const string SurvivalModeButtonId = "SurvivalMode";

    // PlayerPrefs keys:
    public const string LevelPlayerPrefsPrefix = "Level";

    /// <summary>
    /// Appended to an id, as in GoldenStaffBottlesCount, to store the price of a power-up's next
    /// upgrade; vehicles and the survival unlock have fixed prices and never read this key.
    /// </summary>
    public const string BottlesCountPlayerPrefsPrefix = "BottlesCount";

    /// <summary>
    /// Suffix of the bought-flag key, which is written as 1; reads treat any nonzero value as
    /// bought, and a missing key reads as 0, meaning not bought.
    /// </summary>
    public const string IsBoughtPlayerPrefsPostfix = "IsBought";

    // Player prefs shared with other scenes
    public const string PlayerVehicleKey = "PlayerVehicle";

    private static string[] InAppPurchaseIds = { UpgradeEverythingInAppPurchaseId, 
        UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3,
         UpgradeEverythingInAppPurchaseId4, UpgradeEverythingInAppPurchaseId5 };
    /// <summary>
    /// Product id passed to the purchase call when the banner in OnGUI is tapped.
    /// </summary>
    private static string UpgradeEverythingInAppPurchaseId = "upgradeEverything1";
    private static string UpgradeEverythingInAppPurchaseId1 = "upgradeEverything2";
    private static string UpgradeEverythingInAppPurchaseId2 = "upgradeEverything3";
    private static string UpgradeEverythingInAppPurchaseId3 = "upgradeEverything4";
    private static string UpgradeEverythingInAppPurchaseId4 = "upgradeEverything5";
    private static string UpgradeEverythingInAppPurchaseId5 = "lives";

    /// <summary>
    /// Bottles credited after a successful purchase; BuyBottles adds this same amount whatever
    /// product id it was given.
    /// </summary>
    private const int UpgradeEverythingBottlesQuantity = 300000;

    /// <summary>
    /// Power-ups start at level 0 and can be upgraded until they reach this level, when they are
    /// marked bought; it also sets how many level markers each power-up row draws.
    /// </summary>
    public const int MaxPowerUpLevel = 5;

    /// <summary>
    /// Indexed by the current level: a level-0 power-up costs 1000, after reaching level 1 the next
    /// upgrade costs 3000, and the step from level 4 to 5 costs 15000. The five entries therefore
    /// cover levels 0 through 4.
    /// </summary>
    private static readonly int[] PowerUpUpgradePrices = { 1000, 3000, 8000, 10000, 15000 };

    public GUISkin menuSkin;
    public GUISkin inGameSkin;
    public GUISkin optionsSkin;

    public Font bottlesFont;
    public Font buttonNameFont;
    public Font descriptionFont;

    /// <summary>
    /// These rects go through Tools.ScaleRect each frame before they are used, rather than being
    /// used as they are.
    /// </summary>
    public Rect bottlesRect;
    public Rect bottlesIconRect;
    public Rect getBottlesButtonRect;
    public Rect backButtonRect;
    public Rect bannerRect;
    public Rect labelsRect;

    /// <summary>
    /// Layout for unchecked rows. buttonsCheckedInfo replaces it while a row is checked, but
    /// non-power-up rows always place their description with this one.
    /// </summary>
    public StoreButtonInfo buttonsInfo;
    public StoreButtonInfo buttonsCheckedInfo;

    /// <summary>
    /// These paddings fill the MenuScreen.ButtonsSeriesInfo built in DisplayContent; buttonsPadding
    /// becomes the height of that struct's padding rect.
    /// </summary>
    public float labelsTopPadding;
    public float labelsBottomPadding;
    public float buttonsPadding;

    public Texture2D buttonBackground;
    public Texture2D iconBackground;
    public Texture2D bottleIcon;
    public Texture2D levelIconOn;
    public Texture2D levelIconOff;
    public Texture2D bannerTexture;

    public GUIStyle customGUIStyle;

    /// <summary>
    /// Returns true for any vehicle that has no case in the switch, such as TheFatDragon, which is
    /// free. For HoverBoard, StolenCape and UFOFromPluto it reads the flag that MarkItemAsBought
    /// writes, for example the key HoverBoardIsBought, which reads as 0 (not bought) when it is
    /// missing.
    /// </summary>
    public static bool IsVehicleBought(PersonController.PlayerVehicle vehicle)
    {
        string vehicleButtomId = null;

        switch (vehicle)
        {
            case PersonController.PlayerVehicle.HoverBoard:
                vehicleButtomId = HoverBoardButtonId;
                break;
            case PersonController.PlayerVehicle.StolenCape:
                vehicleButtomId = StolenCapeButtonId;
                break;
            case PersonController.PlayerVehicle.UFOFromPluto:
                vehicleButtomId = UFOFromPlutoButtonId;
                break;
        }

        // Null means no case matched, so the vehicle needs no purchase.
        if (vehicleButtomId == null)
        {
            return true;
        }

        return PlayerPrefs.GetInt(vehicleButtomId + IsBoughtPlayerPrefsPostfix) != 0;
    }

    /// <summary>
    /// Subscribing to OnScrollViewGUI lets MenuScreen decide when and where the scrollable content
    /// is drawn, through DisplayContent.
    /// </summary>
    private void Start()
    {
        this.GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

        // Builds StoreButton.Instance anew, so item state is reloaded from PlayerPrefs each time
        // this component starts.
        StoreButton.InitButtons();

        // Every row gets the same shared assets; only the item icon differs, and InitButtons loads
        // it.
        foreach (StoreButton storeButton in StoreButton.Instance.Buttons)
        {
            storeButton.ButtonBackground = this.buttonBackground;
            storeButton.MenuSkin = this.menuSkin;
            storeButton.Info = this.buttonsInfo;
            storeButton.CheckedInfo = this.buttonsCheckedInfo;
            storeButton.OptionsSkin = this.optionsSkin;
            storeButton.InGameSkin = this.inGameSkin;
            storeButton.ButtonNameFont = this.buttonNameFont;
            storeButton.DescriptionFont = this.descriptionFont;
            storeButton.IconBackground = this.iconBackground;
            storeButton.BottleIcon = this.bottleIcon;
            storeButton.LevelIconOn = this.levelIconOn;
            storeButton.LevelIconOff = this.levelIconOff;
            // Both events send every item to one pair of handlers, which then branch on
            // ButtonType.
            storeButton.OnBuyButtonClicked += this.OnBuyButtonClicked;
            storeButton.OnStoreItemSelected += OnStoreItemSelected;
        }
    }

    private void Update()
    {
    }

    private void OnGUI()
    {
        // Buy Bottles button
        if (AudioController.ButtonSound(Tools.ScaleRect(this.bannerRect), string.Empty, customGUIStyle)) {
            // A tap on the banner tries to buy the first in-app product; bottles are credited only
            // when the purchase call reports success.
            BuyBottles(StoreMenuController.UpgradeEverythingInAppPurchaseId);
		}

        // Set in-game GUI skin
        GUI.skin = this.menuSkin;

        // Display total bottles count
        GUIStyle bottlesCountLabelStyle = new GUIStyle { font = this.bottlesFont, fontSize = 30, alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(219.0f / 255.0f, 141.0f / 255.0f, 0) } };
        // The N0 format adds group separators for the current culture, so 300000 shows as 300,000
        // in an English locale.
        GUI.Label(Tools.ScaleRect(this.bottlesRect, false, false), string.Format("{0:N0}", StatsController.Instance.TotalBottles), bottlesCountLabelStyle);
        
        GUIStyle bottleIconStyle = new GUIStyle { normal = { background = this.bottleIcon } };
        // The icon is drawn as a button only to show its texture; the click result is ignored.
        AudioController.ButtonSound(Tools.ScaleRect(this.bottlesIconRect, false, false), string.Empty, bottleIconStyle);

        // Get Bottles button
        if (AudioController.ButtonSound(Tools.ScaleRect(this.getBottlesButtonRect), string.Empty))
        {
        }

        // Back button
        if (AudioController.ButtonSound(Tools.ScaleRect(this.backButtonRect, true, false), "Back"))
        {
            // Clearing checked rows first means the store reopens with no row in its checked
            // layout.
            StoreButton.Instance.UncheckAll();
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }
    }

    /// <summary>
    /// Draws the three item series stacked vertically. height adds up the value each
    /// DisplayButtonsSeries call returns and is passed through Tools.ScaleScalar to place the top
    /// of the next group. handleTap is passed on, so rows react to taps only when MenuScreen allows
    /// it.
    /// </summary>
    private void DisplayContent(bool handleTap)
    {
        // Powerups
        float height = 0;

        // While height is still 0, the first group starts at the top of the scroll content; each
        // group is screen-sized and only shifts the series drawn inside it.
        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(height), Screen.width, Screen.height));

        // One settings object is shared by all three series.
        MenuScreen.ButtonsSeriesInfo seriesInfo = new MenuScreen.ButtonsSeriesInfo
        {
            buttonsPadding = new Rect(0, 0, 0, this.buttonsPadding),
            labelBottomPadding = this.labelsBottomPadding,
            labelTopPadding = this.labelsTopPadding,
            labelRect = this.labelsRect,
        };
        // Series order and membership come only from these id lists, so an item missing from every
        // list is never drawn.
        height += this.GetComponent<MenuScreen>().DisplayButtonsSeries("Powerups", StoreButton.Instance.GetButtonsById(new List<string> { GoldenStaffButtonId, 
            WormHoleButtonId, WineBoosterButtonId, TigerClawButtonId }), seriesInfo, handleTap);

        GUI.EndGroup();

        // Other
        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(height), Screen.width, Screen.height));

        height += this.GetComponent<MenuScreen>().DisplayButtonsSeries("Vehicles & Lives", StoreButton.Instance.GetButtonsById(new List<string> { TheFatDragonButtonId, 
            HoverBoardButtonId, StolenCapeButtonId, UFOFromPlutoButtonId }), seriesInfo, handleTap);

        GUI.EndGroup();

        // Unlocks
        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(height), Screen.width, Screen.height));

        height += this.GetComponent<MenuScreen>().DisplayButtonsSeries("Unlock Levels", StoreButton.Instance.GetButtonsById(new List<string> { SurvivalModeButtonId }), seriesInfo, handleTap);

        GUI.EndGroup();

    }

    /// <summary>
    /// Routes a buy-area click by ButtonType; each handler charges bottles and updates both the row
    /// in memory and PlayerPrefs.
    /// </summary>
    private void OnBuyButtonClicked(StoreButton button)
    {
        switch (button.ButtonType)
        {
            case StoreMenuButtonType.PowerUp:
                OnUpgradePowerUpButtonClicked(button);

                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("Power up", button.Name);
                dic.Add(LevelPlayerPrefsPrefix, button.Level.ToString());
            break;

            case StoreMenuButtonType.Vehicle:
                OnBuyVehicleButtonClicked(button);

                Dictionary<string, string> dic1 = new Dictionary<string, string>();
                dic1.Add("Vehicle", button.Name);

            break;

            case StoreMenuButtonType.Location:
                OnBuyLocationButtonClicked(button);

                Dictionary<string, string> dic2 = new Dictionary<string, string>();
                dic2.Add("Location", button.Name);

            break;
        }            
    }

    private void OnUpgradePowerUpButtonClicked(StoreButton button)
    {
        // Level holds the current level. It is raised only after the charge succeeds, so a failed
        // charge leaves both level and price unchanged.
        int newLevel = button.Level;

        // A power-up already at MaxPowerUpLevel ignores the click, without charging or showing a
        // dialog.
        if (newLevel < MaxPowerUpLevel)
        {            
            Debug.Log("Distract gems:" + button.BottlesCount);

            // Charges the stored next-upgrade price; a false result counts as too few bottles and
            // shows the dialog instead.
            if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
            {
                newLevel++;

                button.Level = newLevel;
                // Stored under id plus Level, for example TigerClawLevel, which InitButtons reads
                // back with a default of 0. PowerUp then gets the new level so it can set that
                // power-up's duration.
                PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPrefix, button.Level);

                // Update power up duration time
                PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);

                // On reaching the top level the item is marked bought, which makes DisplayButton
                // hide the price and the Buy label; no new price is stored.
                if (newLevel >= MaxPowerUpLevel)
                {
                    // Mark item as bought
                    MarkItemAsBought(button);

                    // Report achievement
                    ReportButtonAchievement(button);
                }
                else
                {
                    // Update bottles quantity to the next upgrade price
                    button.BottlesCount = PowerUpUpgradePrices[newLevel];

                    // Save new price to Player Prefs
                    PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPrefix, button.BottlesCount);
                }
            }
            else
            {
                // Not enough bottles
                this.GetComponent<MenuScreen>().ShowDialog("Get Gems", "Sorry, you have too few football to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
            }
        }
    }

    private static void ReportButtonAchievement(StoreButton button)
    {
    }

    /// <summary>
    /// Charges the vehicle's fixed price, then marks it bought and makes it the active vehicle in
    /// one step, so buying a vehicle also switches to it.
    /// </summary>
    private void OnBuyVehicleButtonClicked(StoreButton button)
    {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
        {
            MarkItemAsBought(button);
            SelectPlayerVehicle(button);

            // Report achievement
            ReportButtonAchievement(button);
        }
        else
        {
            // Not enough bottles
            this.GetComponent<MenuScreen>().ShowDialog("Get Gems", "Sorry, you have too few football to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
        }
    }

    /// <summary>
    /// The survival unlock needs only its bought flag; it has no level and no selection.
    /// </summary>
    private void OnBuyLocationButtonClicked(StoreButton button)
    {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
        {
            MarkItemAsBought(button);
        }
        else
        {
            // Not enough bottles
            this.GetComponent<MenuScreen>().ShowDialog("Get Gems", "Sorry, you have too few football to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
        }
    }

    /// <summary>
    /// DisplayButton raises this only for bought items. Only vehicles react, by becoming the active
    /// vehicle; other types ignore the tap.
    /// </summary>
    private static void OnStoreItemSelected(StoreButton button)
    {
        switch (button.ButtonType)
        {
            case StoreMenuButtonType.Vehicle:
                SelectPlayerVehicle(button);
            break;
        }
    }

    /// <summary>
    /// Sets the flag in memory and in PlayerPrefs together, so the row changes this frame and
    /// InitButtons restores it later. Unchecking all rows returns them to the unchecked layout
    /// after a purchase.
    /// </summary>
    private static void MarkItemAsBought(StoreButton button)
    {
        button.IsBought = true;
        PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
        StoreButton.Instance.UncheckAll();
    }

    /// <summary>
    /// Stores the vehicle enum as an int. UnselectAll followed by selecting this button leaves a
    /// single selected vehicle row, which DisplayButton labels Active.
    /// </summary>
    private static void SelectPlayerVehicle(StoreButton button)
    {
        PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);
        StoreButton.Instance.UnselectAll();
        button.IsSelected = true;
    }

    /// <summary>
    /// When the purchase call returns true it credits UpgradeEverythingBottlesQuantity; when it
    /// returns false nothing changes.
    /// </summary>
    private void BuyBottles(string prod_id)
    {
        if (BillingStandIn.Purchase(prod_id))
        {
            AddBottlesToTotalBottlesCount(UpgradeEverythingBottlesQuantity);
        }
    }

    /// <summary>
    /// Goes through StatsController.Instance, which also supplies the TotalBottles figure OnGUI
    /// displays.
    /// </summary>
    private static void AddBottlesToTotalBottlesCount(int addBottleCount)
    {
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }
    
    /// <summary>
    /// Decides which purchase handler OnBuyButtonClicked runs and whether selecting a row does
    /// anything.
    /// </summary>
    public enum StoreMenuButtonType
    {
        PowerUp,
        Vehicle,
        Location
    }

    /// <summary>
    /// Serializable so that buttonsInfo and buttonsCheckedInfo can be edited in the inspector; when
    /// drawn, every rect's y is shifted by the row's padding.
    /// </summary>
    [Serializable]
    public class StoreButtonInfo : MenuListButton.ButtonInfo
    {
        public Rect iconRect;
        public Rect iconPadding;
        public Rect iconBackgroundRect;
        public Rect bottlesRect;
        public Rect descriptionRect;
        public Rect bottleIconRect;
        public Rect levelIconRect;
        /// <summary>
        /// Horizontal step between level markers: marker i is drawn at levelIconRect.x plus i times
        /// this value.
        /// </summary>
        public float levelIconPaddingX;
        public Rect buyButtonRect;
    }

    /// <summary>
    /// One type serves both as each store row and, through the static Instance, as the holder whose
    /// Buttons list contains every row.
    /// </summary>
    private class StoreButton : MenuListButton
    {
        /// <summary>
        /// Replaced on each InitButtons call. The handlers subscribed in Start are attached to the
        /// rows in its Buttons list, not to Instance itself.
        /// </summary>
        public static StoreButton Instance;

        public delegate void StoreButtonEventsHandler(StoreButton button);

        /// <summary>
        /// Raised when the buy area of a row is clicked, whether or not the item is already bought.
        /// </summary>
        public event StoreButtonEventsHandler OnBuyButtonClicked;

        /// <summary>
        /// Raised on a tap of the row background, and only when handleTap is true and the item is
        /// bought.
        /// </summary>
        public event StoreButtonEventsHandler OnStoreItemSelected;

        public StoreMenuButtonType ButtonType
        {
            get;
            set;
        }

        public PersonController.PlayerVehicle PlayerVehicle
        {
            get;
            set;
        }

        public PowerUp.PowerUpType PowerUpType
        {
            get;
            set;
        }

        /// <summary>
        /// For power-ups this is the price of the next upgrade; for other items it is the fixed
        /// purchase price, shown while the item is not bought.
        /// </summary>
        public int BottlesCount
        {
            get;
            set;
        }

        /// <summary>
        /// In case of Power-Ups var is current power up level.
        /// In other cases set it to -1;
        /// </summary>
        public int Level
        {
            get;
            set;
        }

        public GUISkin OptionsSkin
        {
            get;
            set;
        }

        public GUISkin InGameSkin
        {
            get;
            set;
        }

        public Font DescriptionFont
        {
            get;
            set;
        }

        public Texture2D IconBackground
        {
            get;
            set;
        }

        public Texture2D Icon
        {
            get;
            set;
        }

        public Texture2D BottleIcon
        {
            get;
            set;
        }

        public Texture2D LevelIconOn
        {
            get;
            set;
        }

        public Texture2D LevelIconOff
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the nine rows. Power-up level, next price and bought flag are restored from
        /// PlayerPrefs, with defaults of level 0, price PowerUpUpgradePrices[0] and not bought.
        /// TheFatDragon is always bought with price 0. Each vehicle row is marked selected when the
        /// stored PlayerVehicle value, default 0, equals its enum value.
        /// </summary>
        public static void InitButtons()
        {
            // Instance is a StoreButton used as the container that holds the Buttons list.
            Instance = new StoreButton
            {
                Buttons = new List<MenuListButton>
                {
                    new StoreButton
                    {
                        // Keys are built from the same constants the purchase handlers write with,
                        // as in GoldenStaffBottlesCount, so both sides must stay in step.
                        Id = GoldenStaffButtonId,
                        Name = "Magnet",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.GoldenStaff,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(StoreMenuController.GoldenStaffButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.GoldenStaffButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Boost the duration of the Magnet",
                        Level = PlayerPrefs.GetInt(StoreMenuController.GoldenStaffButtonId + StoreMenuController.LevelPlayerPrefsPrefix, 0),
                        Icon = Resources.Load("icon-golden-staff") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = WormHoleButtonId,
                        Name = "Super Chicken Doo",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WormHole,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(StoreMenuController.WormHoleButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.WormHoleButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Boost the duration of the Super Chicken Doo",
                        Level = PlayerPrefs.GetInt(StoreMenuController.WormHoleButtonId + StoreMenuController.LevelPlayerPrefsPrefix, 0),
                        Icon = Resources.Load("icon-wormhole") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = WineBoosterButtonId,
                        Name = "Double Bite",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WineBooster,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(StoreMenuController.WineBoosterButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.WineBoosterButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Boost the duration of the Big Bite",
                        Level = PlayerPrefs.GetInt(StoreMenuController.WineBoosterButtonId + StoreMenuController.LevelPlayerPrefsPrefix, 0),
                        Icon = Resources.Load("icon-megabottle") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = TigerClawButtonId,
                        Name = "Shield",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.TigerClaw,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(StoreMenuController.TigerClawButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.TigerClawButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Boost the duration of the Shield",
                        Level = PlayerPrefs.GetInt(StoreMenuController.TigerClawButtonId + StoreMenuController.LevelPlayerPrefsPrefix, 0),
                        Icon = Resources.Load("icon-lion") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = TheFatDragonButtonId,
                        Name = "The Fatty Dragon",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon,
                        BottlesCount = 0,
                        IsBought = true,
                        IsSelected = (PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.TheFatDragon),
                        Description = "Die one time & start again",
                        Level = -1,
                        Icon = Resources.Load("icon-dragon") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = HoverBoardButtonId,
                        Name = "BMX Hoverboard",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.HoverBoard,
                        BottlesCount = 25000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.HoverBoardButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = (PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.HoverBoard),
                        Description = "You always Get 2 Lives !",
                        Level = -1,
                        Icon = Resources.Load("icon-hoverboard") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = StolenCapeButtonId,
                        Name = "Three Cape",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.StolenCape,
                        BottlesCount = 30000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.StolenCapeButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = (PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.StolenCape),
                        Description = "You always get 3 Lives",
                        Level = -1,
                        Icon = Resources.Load("icon-stolencape") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = UFOFromPlutoButtonId,
                        Name = "UFO",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.UFOFromPluto,
                        BottlesCount = 45000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.UFOFromPlutoButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = (PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.UFOFromPluto),
                        Description = "You always get 5 Lives",
                        Level = -1,
                        Icon = Resources.Load("icon-ufo") as Texture2D,
                    },
                    new StoreButton
                    {
                        Id = SurvivalModeButtonId,
                        Name = "Mode : Survival",
                        ButtonType = StoreMenuButtonType.Location,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = 50000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StoreMenuController.SurvivalModeButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "No diamonds. No Fly\nWill you take the challenge ?",
                        Level = -1,
                        Icon = Resources.Load("icon-survival") as Texture2D,
                    }
                }
            };
        }

        /// <summary>
        /// Draws one row, offset down by padding, in layers: buy area, background, labels, icons
        /// and level markers. While the row is checked, CheckedInfo supplies every position.
        /// </summary>
        public override void DisplayButton(float padding, bool handleTap)
        {
            GUI.skin = this.MenuSkin;

            // Default button info
            StoreButtonInfo info = this.IsChecked ? this.CheckedInfo : this.Info;

            // Display Buy button          
            GUIStyle buyButtonLabelStyle = new GUIStyle(this.OptionsSkin.button) { font = ButtonNameFont, padding = { top = 2 } };
            // This first buy-area button has an empty label and only catches clicks. The Buy text
            // is drawn separately below and only when the item is not bought, so a bought item
            // still has a clickable buy area with no label.
            if (AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding,
                info.buyButtonRect.width, info.buyButtonRect.height, false, false), string.Empty, buyButtonLabelStyle))
            {
                Debug.Log("Buy button '" + this.Name + "' clicked");

                // The null check covers rows whose events have no subscriber.
                if (this.OnBuyButtonClicked != null)
                {
                    this.OnBuyButtonClicked(this);
                }
            }

            // Display background button
            GUIStyle bgLabelStyle = new GUIStyle { normal = { background = this.ButtonBackground } };
            // The row background is the area a tap must hit to check or select the row.
            if (AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding,
                info.backgroundRect.width, info.backgroundRect.height), string.Empty, bgLabelStyle))
            {
                // When handleTap is false the tap is ignored and checked state stays as it was.
                if (handleTap)
                {
                    // Unckeck all buttons
                    Instance.UncheckAll();

                    // Check this button
                    this.SetChecked(this);

                    // Unbought items can be checked, which changes their layout, but they are not
                    // selected.
                    if (this.IsBought && this.OnStoreItemSelected != null)
                    {
                        this.OnStoreItemSelected(this);
                    }
                }
            }  

            // Display 'Buy' label of buy button
            if (!this.IsBought)
            {
               // The return value is ignored here; clicks in this area are handled by the first
               // buy-area button.
               AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding,
                    info.buyButtonRect.width, info.buyButtonRect.height, false, false), "Buy", buyButtonLabelStyle);
            }

            // Display icon
            if (Icon != null)
            {
                GUIStyle iconLabelStyle = new GUIStyle { normal = { background = Icon } };
                AudioController.ButtonSound(Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding,
                    info.iconRect.width, info.iconRect.height, false, false), string.Empty, iconLabelStyle);
            }

            // Name
            GUIStyle nameLabelStyle = new GUIStyle { font = this.ButtonNameFont, alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(219.0f / 255.0f, 141.0f / 255.0f, 0) } };
            GUI.Label(Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding,
                    info.nameRect.width, info.nameRect.height, false, false), Name, nameLabelStyle);

            // Bottles count
            GUIStyle bottlesCountLabelStyle = new GUIStyle { font = InGameSkin.font, alignment = TextAnchor.MiddleRight, normal = { textColor = this.IsBought ? new Color(219.0f / 255.0f, 141.0f / 255.0f, 0) : new Color(219.0f / 255.0f, 141.0f / 255.0f, 0) } };

            // Unbought items show their price, so 45000 appears as 45,000. Bought items show
            // Active when selected and Bought otherwise.
            string bottlesCount;
            if (!this.IsBought)
            {
                bottlesCount = string.Format("{0:N0}", this.BottlesCount);
            }
            else if (this.IsSelected)
            {
                bottlesCount = "Active";
            }
            else
            {
                bottlesCount = "Bought";
            }
            GUI.Label(Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding,
                    info.bottlesRect.width, info.bottlesRect.height, false, false), bottlesCount, bottlesCountLabelStyle);

            // Display bottle icon
            if (!this.IsBought)
            {
                // The bottle icon goes with the price, so it is hidden once the price text gives
                // way to Active or Bought.
                GUIStyle bottleIconStyle = new GUIStyle { normal = { background = this.BottleIcon } };
                AudioController.ButtonSound(Tools.ScaledRect(info.bottleIconRect.x, info.bottleIconRect.y + padding,
                    info.bottleIconRect.width, info.bottleIconRect.height, false, false), string.Empty, bottleIconStyle);
            }


            // Display level gems
            if (this.Level > -1)
            {
                // Only power-ups, whose Level is not -1, reach here. Marker i is lit when i <=
                // Level - 1, so Level 2 lights markers 0 and 1 and leaves 2 through 4 dark.
                for (int i = 0; i != MaxPowerUpLevel; ++i)
                {
                    GUIStyle powerUpLevelIconStyle = new GUIStyle { normal = { background = (i <= Level - 1) ? LevelIconOn : LevelIconOff } };
                    AudioController.ButtonSound(Tools.ScaledRect(info.levelIconRect.x + (i * info.levelIconPaddingX), info.levelIconRect.y + padding,
                        info.levelIconRect.width, info.levelIconRect.height, false, false), string.Empty, powerUpLevelIconStyle);
                }
            }

            // Display description
            if (this.Level == -1 || this.IsChecked)
            {
                // Rows with Level -1 always show their description, and power-up rows show theirs
                // only while checked.
                GUIStyle descriptionStyle = new GUIStyle { font = this.DescriptionFont, alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(0, 0, 0) } };
                StoreButtonInfo descriptionInfo = (this.Level == -1) ? this.Info : info; // Power-up description is displayed in place of buy button describes only in selected state
                GUI.Label(Tools.ScaledRect(descriptionInfo.descriptionRect.x, descriptionInfo.descriptionRect.y + padding,
                    descriptionInfo.descriptionRect.width, descriptionInfo.descriptionRect.height, false, false), Description, descriptionStyle);
            }
        }
    }
}
