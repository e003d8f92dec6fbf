/*
 * Drives the Splash menu and the Loading scene through Game_Start commands and checks the saved
 * preferences, which canvases and objects are shown, the current scene name and the printed ad
 * lines. Clicks and pref writes take effect at once, while waits move time forward so that timed
 * steps can finish: the banner, the truck swap, button scaling and the loading count. Every case
 * starts from Begin at the menu, so the seeded values checked in the first case are what every
 * other case starts from.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The "Splash" scene and the loading that follows it.</summary>
public class Menu_Tests : Game_Test
{
    [Fact]
    public void First_Launch_Seeds_Once_And_Opens_The_Completed_Levels()
    {
        // Right after Begin the first-launch values are already stored: level 1 is selected, one
        // level is completed and the player has 1000 gold.
        Assert.Equal((1, 1, 1000), (Pref("LVL_NO"), Pref("LVL_COMPLETED"), Pref("CURRENT_GOLD")));
        // Truck 1 starts owned, truck 4 does not, and the player has three spins; the coin total
        // is checked exactly because the purchase case subtracts a price from it.
        Assert.Equal((1899999999, 1, 0, 3), (Pref("TOTAL_DRIFT_COIN"), Pref("NEW_TRUCK_1_BUY"), Pref("NEW_TRUCK_4_BUY"), Pref("TOTAL_SPIN")));
        // With one completed level only level 1 is open, and the lock overlays match the buttons;
        // levels 2 and 10 are checked as both ends of the locked range.
        Assert.True(Get<Button>("BT_Level_1").interactable && !Shown("Lock_Obj_1") && Shown("Spin_Obj_Can"));
        Assert.True(!Get<Button>("BT_Level_2").interactable && Shown("Lock_Obj_2") && Shown("Lock_Obj_10"));
        // Overwrite the seeded keys with distinct values, so that seeding again on the return to
        // Splash would show up as the seed values.
        Do("pref CURRENT_GOLD 5", "pref TOTAL_SPIN 0", "pref TOTAL_DRIFT_COIN 7", "pref NEW_TRUCK_1_BUY 0");
        Play(1);
        // Home from the pause panel reaches Splash after a short wait, and the seeding must not
        // run a second time.
        Do("click BT_Pause", "click BT_Home", "wait 0.1");
        Assert.Equal("Splash", Engine.Scene_Name);
        Assert.Equal((5, 0, 7, 0), (Pref("CURRENT_GOLD"), Pref("TOTAL_SPIN"), Pref("TOTAL_DRIFT_COIN"), Pref("NEW_TRUCK_1_BUY")));
        // With TOTAL_SPIN now 0 the spin object is hidden, so its visibility follows the stored
        // spin count.
        Assert.False(Shown("Spin_Obj_Can"));
    }

    [Fact]
    public void Play_Back_And_Next_Move_Between_The_Menu_Canvases()
    {
        // Each navigation button enables only its target canvas and disables the one it leaves.
        Do("click BT_Play_Click");
        Assert.True(Get<Canvas>("CarSelect_Can").enabled && !Get<Canvas>("Splash_Can").enabled);
        Do("click BT_CarSelect_Back");
        // Going back to Splash also restarts the home animation.
        Assert.True(Get<Canvas>("Splash_Can").enabled && !Get<Canvas>("CarSelect_Can").enabled && Get<Animation>("Home_Anim").isPlaying);
        Do("click BT_Play_Click", "click BT_CarSelect_NEXT");
        Assert.True(Get<Canvas>("LevelSelect_Can").enabled && !Get<Canvas>("CarSelect_Can").enabled);
        Do("click BT_LVLSelect_Back");
        Assert.True(Get<Canvas>("CarSelect_Can").enabled && !Get<Canvas>("LevelSelect_Can").enabled);
    }

    [Fact]
    public void Escape_Or_Quit_Opens_The_Exit_Dialog_And_Yes_Quits()
    {
        // The Escape key and the quit button open the same dialog; NO closes it without quitting,
        // and YES sets the engine's quit flag.
        Do("key Escape");
        Assert.True(Shown("Exit_Obj_Can"));
        Do("click BT_Quit_NO");
        Assert.False(Shown("Exit_Obj_Can"));
        Do("click BT_Quit");
        Assert.True(Shown("Exit_Obj_Can"));
        Do("click BT_Quit_YES");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void Music_Flips_The_Menu_Music_And_Effects_Sound_Only_While_Sound_Is_On()
    {
        var sound = Get<Sound_Manager>("SOUND");
        // With SOUND at 1 the music click stores MUSIC 1 and silences the menu music, and the
        // following quit click plays neither button sound.
        Do("pref SOUND 1", "click Music_BT", "click BT_Quit");
        Assert.Equal((1, 0f, false, false), (Pref("MUSIC"), sound.BG_Sound.volume, sound.BT_Sound.isPlaying, sound.BT_Sound_2.isPlaying));
        // NO closes the dialog left open by the first quit click, so the quit click can open it
        // again; with SOUND at 0 the result is MUSIC 0, volume 0.7 and both button sounds playing.
        Do("pref SOUND 0", "click BT_Quit_NO", "click Music_BT", "click BT_Quit");
        Assert.Equal((0, 0.7f, true, true), (Pref("MUSIC"), sound.BG_Sound.volume, sound.BT_Sound.isPlaying, sound.BT_Sound_2.isPlaying));
    }

    [Fact]
    public void Menu_Rate_Popup_Opens_Once_Three_Levels_Are_Completed_Until_Yes()
    {
        // The popup stays closed below three completed levels and opens at three; after YES it
        // does not open again.
        Do("click Rate_Popup_Open");
        Assert.False(Shown("RateDialog_Obj"));
        Do("pref LVL_COMPLETED 3", "click Rate_Popup_Open");
        Assert.True(Shown("RateDialog_Obj"));
        Do("click Rate_YES", "click Rate_Popup_Open");
        Assert.False(Shown("RateDialog_Obj"));
    }

    [Fact]
    public void Menu_Rate_Popup_Stops_After_The_Fourth_No()
    {
        Do("pref LVL_COMPLETED 3");
        // Each of four NO answers still lets the popup open once more, and after the fourth it
        // stays closed, so the refusals are counted across openings.
        for (int no = 1; no <= 4; no++)
        {
            Do("click Rate_Popup_Open");
            Assert.True(Shown("RateDialog_Obj"));
            Do("click Rate_NO");
            Assert.False(Shown("RateDialog_Obj"));
        }
        Do("click Rate_Popup_Open");
        Assert.False(Shown("RateDialog_Obj"));
    }

    [Fact]
    public void Truck_Carousel_Wraps_Shows_Prices_Locks_Start_And_Buys()
    {
        Do("click BT_Play_Click");
        // Next goes through trucks 2, 3 and 4 and wraps to 1, storing SELECTED_TRUCK and the price
        // label each time; the owned truck 1 shows a price of 0.
        foreach (var (truck, price) in new[] { (2, 7000), (3, 22000), (4, 35000), (1, 0) })
        {
            Do("click BT_TRUCK_Next", "wait 0.05");
            Assert.Equal((truck, "BUY : " + price), (Pref("SELECTED_TRUCK"), Text("BuyValue_TXT")));
            Assert.True(Shown("Truck_Obj_" + truck));
            // Only an owned truck, here truck 1, enables the NEXT button and its pulse animation
            // and hides the buy lock.
            Assert.Equal((truck == 1, truck == 1, truck != 1),
                (Get<Button>("BT_CarSelect_NEXT").interactable, Get<Scale_Animation>("BT_CarSelect_NEXT").enabled, Shown("buy_Lock_Obj")));
        }
        // Prev from truck 1 wraps back to truck 4, and buying it subtracts exactly its 35000 price
        // and marks it owned.
        Do("click BT_TRUCK_Prev", "wait 0.05", "click Buy_Truck", "wait 0.05");
        Assert.Equal((4, 1899999999 - 35000, 1), (Pref("SELECTED_TRUCK"), Pref("TOTAL_DRIFT_COIN"), Pref("NEW_TRUCK_4_BUY")));
        Assert.True(Get<Button>("BT_CarSelect_NEXT").interactable && !Shown("Not_Enough_Can"));
        // After Scale_Ani_Stop and one second, the button's scale must be back between 1 and 1.02.
        Get<Scale_Animation>("BT_CarSelect_NEXT").Scale_Ani_Stop();
        Do("wait 1");
        Assert.InRange(GameObject.Find("BT_CarSelect_NEXT").transform.localScale.x, 1f, 1.02f);
    }

    [Fact]
    public void Locked_Buttons_Refuse_And_A_Failed_Buy_Opens_The_Dialog_And_Pays_Nothing()
    {
        // Truck 2 is not owned, so NEXT must not open level select.
        Do("click BT_Play_Click", "click BT_TRUCK_Next", "wait 0.05", "click BT_CarSelect_NEXT");
        Assert.False(Get<Canvas>("LevelSelect_Can").enabled);
        // With 6999 coins, one short of the 7000 price, the buy fails: the dialog opens, the coins
        // stay at 6999 and truck 2 stays unowned.
        Do("pref TOTAL_DRIFT_COIN 6999", "click Buy_Truck");
        Assert.True(Shown("Not_Enough_Can"));
        Assert.Equal((6999, 0), (Pref("TOTAL_DRIFT_COIN"), Pref("NEW_TRUCK_2_BUY")));
        Do("click BT_NotEnough_Close");
        Assert.False(Shown("Not_Enough_Can"));
        // Buying truck 1, which is already owned, also opens the dialog and leaves the coins
        // unchanged.
        Do("click BT_TRUCK_Prev", "wait 0.05", "click Buy_Truck");
        Assert.True(Shown("Not_Enough_Can"));
        Assert.Equal(6999, Pref("TOTAL_DRIFT_COIN"));
        // The NotEnough canvas has its own open button, and a single close hides both that canvas
        // and the dialog object.
        Do("click BT_NotEnough_Close", "click BT_NotEnough_Open");
        Assert.True(Get<Canvas>("NotEnough_Can").enabled);
        Do("click BT_NotEnough_Close");
        Assert.False(Get<Canvas>("NotEnough_Can").enabled || Shown("Not_Enough_Can"));
        // Level 2 is locked with one completed level, so its button does nothing: the scene stays
        // Splash and LVL_NO stays 1.
        Do("click BT_CarSelect_NEXT", "click BT_Level_2", "wait 0.1");
        Assert.Equal(("Splash", 1), (Engine.Scene_Name, Pref("LVL_NO")));
    }

    [Fact]
    public void Level_And_Endless_Set_The_Mode_And_Endless_Opens_At_Five_Levels()
    {
        // Endless is locked here, so MODE_TYPE keeps the 2 set by Mode_Level and the lock stays
        // visible.
        Do("click BT_Play_Click", "click BT_CarSelect_NEXT", "click Mode_Level", "click Mode_Endless");
        Assert.Equal(2, Pref("MODE_TYPE"));
        Assert.True(Shown("Mode_Lock_Obj"));
        // Five completed levels unlock endless after a frame, and choosing it stores MODE_TYPE 1.
        Do("pref LVL_COMPLETED 5", "wait 0.05", "click Mode_Endless");
        Assert.Equal(1, Pref("MODE_TYPE"));
        Assert.False(Shown("Mode_Lock_Obj"));
    }

    [Fact]
    public void Colours_Two_To_Six_Need_Their_Texture_And_The_Saved_Colour_Paints_The_Car()
    {
        // Colour 2 without its texture key leaves the preview on Car_Color_1 and CAR_COLOR at 0.
        Do("click BT_Play_Click", "click BT_ColorSelect_2");
        Assert.Equal(("Car_Color_1", 0), (Get<Renderer>("Texture_Change").materials[0].name, Pref("CAR_COLOR")));
        Do("click BT_ColorSelect_1");
        Assert.Equal(1, Pref("CAR_COLOR"));
        for (int colour = 2; colour <= 6; colour++)
        {
            // Setting CAR_1_COLOR_TEXTURE_n to 1 unlocks colour n, and its click swaps the preview
            // material and stores n.
            Do("pref CAR_1_COLOR_TEXTURE_" + colour + " 1", "click BT_ColorSelect_" + colour);
            Assert.Equal(("Car_Color_" + colour, colour), (Get<Renderer>("Texture_Change").materials[0].name, Pref("CAR_COLOR")));
        }
        Play(1);
        // The last stored colour, 6, paints the car inside the level.
        Assert.Equal("Car_Color_6", Get<Renderer>("Car").materials[0].name);
    }

    [Fact]
    public void An_Open_Level_Button_Stores_Its_Level_And_Loads()
    {
        // The level button overwrites the earlier LVL_NO 4 with 1 and goes through the Loading
        // scene first.
        Do("pref LVL_NO 4", "click BT_Play_Click", "click BT_CarSelect_NEXT", "click BT_Level_1", "wait 0.05");
        Assert.Equal(("Loading", 1), (Engine.Scene_Name, Pref("LVL_NO")));
    }

    [Fact]
    public void Ads_Show_From_The_Menu_The_Car_Select_And_The_Level_Ends()
    {
        // The banner is timed: nothing is printed in the first 0.9 seconds, and by 1.1 seconds the
        // output is exactly one banner line.
        Assert.DoesNotContain("AD:", Output("wait 0.9"));
        Assert.Equal("AD: banner", Output("wait 0.2").Trim());
        Assert.Contains("AD: full screen", Output("click Call_ADS_FullScreen"));
        Assert.Contains("AD: full screen", Output("click BT_Play_Click", "click Display_ADS"));
        Play(1);
        // Failing on the mode hazard prints a full-screen ad when the panel opens a second later,
        // and Home from that panel prints the ChartBoost ad.
        Assert.Contains("AD: full screen", Output("enter LVL_Mode_Obj_1 Car", "wait 1.1"));
        Assert.Contains("AD: ChartBoost", Output("click BT_Home", "wait 0.05"));
        Play(1);
        // Taking all three checkpoints completes the level and prints a full-screen ad, and Next
        // prints another one.
        Assert.Contains("AD: full screen", Output("enter CHK_POINT_OBJ_1_1 Car", "wait 0.1", "enter CHK_POINT_OBJ_1_2 Car", "wait 0.1", "enter CHK_POINT_OBJ_1_3 Car", "wait 1.1"));
        Assert.Contains("AD: full screen", Output("click BT_Next"));
    }

    [Fact]
    public void Loading_Counts_To_99_Then_Opens_The_Level_With_The_Menu_Music_On()
    {
        // Music is switched off and MUSIC is reset to 0 before loading; Loading clears CHK_HOME
        // and brings the menu music back to 0.7.
        Do("click Music_BT", "pref MUSIC 0", "pref CHK_HOME 1", "click BT_Play_Click", "click BT_CarSelect_NEXT", "click BT_Level_1", "wait 0.5");
        Assert.Equal(("Loading", 0, 0.7f), (Engine.Scene_Name, Pref("CHK_HOME"), Get<Sound_Manager>("SOUND").BG_Sound.volume));
        // After half a second the label and the fill bar agree, reading 27% and 0.27.
        Assert.Equal(("27%", 0.27f), (Text("Count_TXT"), Get<Image>("Fill_Bar").fillAmount));
        Do("wait 1.15");
        // At 1.65 seconds the count is 96% and the scene is still Loading; 0.05 seconds later
        // NEW_GamePlay is open.
        Assert.Equal(("Loading", "96%"), (Engine.Scene_Name, Text("Count_TXT")));
        Do("wait 0.05");
        Assert.Equal("NEW_GamePlay", Engine.Scene_Name);
    }
}
