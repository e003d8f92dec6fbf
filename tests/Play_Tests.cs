/*
 * Plays levels of the NEW_GamePlay scene through the Play and Park helpers and checks the clock in
 * PlayArea.timeLeft, the progress keys, the complete and failed panels, the reset and continue
 * buttons, drift coins and the lasting SOUND object. Play ends with two seconds of waiting, so a
 * clock may already be up to a second below its limit when a case begins. Panels open one second
 * after the event that triggers them, which is why most cases wait 1.1 seconds before checking.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The "NEW_GamePlay" scene, reached through the menu, and what lives through every scene.</summary>
public class Play_Tests : Game_Test
{
    [Fact]
    public void Each_Level_Sets_Its_Track_Sky_Checkpoints_And_Time_In_Mode_2()
    {
        // Time limits in seconds for levels 1 to 10 in mode 2, indexed by level minus 1; level 4
        // must start with 109 to 110 seconds left.
        int[] limits = { 60, 70, 90, 110, 130, 160, 190, 200, 210, 215 };
        for (int level = 1; level <= 10; level++)
        {
            // Begin returns to the menu, so each level is entered from the same starting state.
            Game_Start.Begin();
            Play(level);
            Assert.InRange(PlayArea.timeLeft, limits[level - 1] - 1, limits[level - 1]);
            // Odd levels use Sky_1 and even levels use Sky_2.
            Assert.Equal(level % 2 == 1 ? "Sky_1" : "Sky_2", RenderSettings.skybox.name);
            Assert.True(Shown("Lvl_Track_" + level) && Shown("LVL_CheckPoint_Obj_" + level) && Shown("LVL_Mode_Obj_1") && Shown("Truck_Obj_1"));
        }
    }

    [Fact]
    public void Other_Modes_Get_300_Seconds_And_The_Truck_Upgrades_And_Music_Apply()
    {
        // The CAR_1_ upgrade values are applied to the car here although SELECTED_TRUCK is 3.
        Do("pref SELECTED_TRUCK 3", "pref CAR_1_ENGINE 400", "pref CAR_1_SPEED 180", "pref CAR_1_BRAKE 90");
        Play(2, mode_2: false);
        // Outside mode 2 every level gets 300 seconds, and the mode hazard and the checkpoints are
        // hidden.
        Assert.InRange(PlayArea.timeLeft, 299, 300);
        Assert.False(Shown("LVL_Mode_Obj_1") || Shown("LVL_CheckPoint_Obj_2") || Shown("Truck_Obj_1"));
        // With SELECTED_TRUCK 3 the level shows Truck_Obj_2 and hides Truck_Obj_1.
        Assert.True(Shown("Truck_Obj_2"));
        var car = Get<RCC_CarControllerV3>("Car");
        Assert.Equal((400f, 180f, 90f), (car.engineTorque, car.maxspeed, car.brake));
        var sound = Get<Sound_Manager>("SOUND");
        // During a level the play music runs at volume 0.3, one of the Playarea_Clip_ clips, and
        // the menu music is at 0.
        Assert.Equal((true, 0.3f, 0f), (sound.Playarea_BG.isPlaying, sound.Playarea_BG.volume, sound.BG_Sound.volume));
        Assert.StartsWith("Playarea_Clip_", sound.Playarea_BG.clip.name);
    }

    [Fact]
    public void The_Clock_Counts_Down_And_Running_Out_Fails_The_Level()
    {
        Play(1);
        Do("wait 20");
        // After 20 seconds of a 60 second limit, 39 to 40 remain, and the label shows whole
        // seconds as MM:SS, here 00:39.
        Assert.InRange(PlayArea.timeLeft, 39, 40);
        Assert.Equal("TIME - 00:39", Text("Time_TXT"));
        Do("wait 40");
        // When the clock reaches zero the car freezes, all audio is muted and CAR_SOUND is set to
        // 0 at once, while the failed panel waits one more second.
        Assert.Equal(("TIME - 00:00", true, 0f, 0), (Text("Time_TXT"), Get<Rigidbody>("Car").isKinematic, AudioListener.volume, Pref("CAR_SOUND")));
        Assert.False(Shown("LVL_Failed_Can"));
        Do("wait 1");
        Assert.True(Shown("LVL_Failed_Can"));
    }

    [Fact]
    public void Checkpoints_Pass_In_Turn_Pay_200_Each_Turn_The_Arrow_And_The_Last_Completes()
    {
        Play(1);
        int coins = Pref("TOTAL_DRIFT_COIN");
        // Only the object named Car triggers checkpoints, and they must be taken in order, so
        // checkpoint 2 before 1 pays nothing.
        Do("enter CHK_POINT_OBJ_1_1 Ball_Move", "enter CHK_POINT_OBJ_1_2 Car", "wait 0.1");
        Assert.Equal(coins, Pref("TOTAL_DRIFT_COIN"));
        for (int point = 1; point <= 3; point++)
        {
            Assert.True(Shown("CHK_POINT_OBJ_1_" + point));
            Assert_Arrow_Aims_At("CHK_POINT_OBJ_1_" + point);
            Do("enter CHK_POINT_OBJ_1_" + point + " Car", "wait 0.1");
            Assert.False(Shown("CHK_POINT_OBJ_1_" + point));
            // Each pass hides that checkpoint, adds 200 coins and updates the counter; after the
            // second the label reads Target - 2/3 and the coins are up by 400.
            Assert.Equal((coins + 200 * point, "Target - " + point + "/3"), (Pref("TOTAL_DRIFT_COIN"), Text("Target_Text")));
        }
        // After the last checkpoint the arrow turns to the parking track, and the level completes
        // a second later.
        Assert_Arrow_Aims_At("Lvl_Track_1");
        Do("wait 1");
        Assert.True(Shown("LVL_Complete_Can"));
    }

    static void Assert_Arrow_Aims_At(string target)
    {
        Vector3 at = GameObject.Find(target).transform.position;
        Assert.Equal(Math.Atan2(at.x, at.z) * 180 / Math.PI, Get<Transform>("Arrow").rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void Parking_Needs_All_Four_Wheels()
    {
        Play(1, mode_2: false);
        // Three wheels in the spot complete nothing, even after the panel delay, and the fourth
        // wheel completes the level.
        Do("enter Lvl_Track_1 FL_WHEEL", "enter Lvl_Track_1 FR_WHEEL", "enter Lvl_Track_1 RL_WHEEL", "wait 1.1");
        Assert.False(Shown("LVL_Complete_Can"));
        Do("enter Lvl_Track_1 RR_WHEEL", "wait 1.1");
        Assert.True(Shown("LVL_Complete_Can"));
    }

    [Fact]
    public void Completion_Freezes_The_Car_Opens_The_Panel_After_A_Second_And_Raises_Progress()
    {
        Play(1);
        // The car freezes as soon as the fourth wheel enters, but the panel and the rate dialog
        // show only after a second.
        Do("enter Lvl_Track_1 FL_WHEEL", "enter Lvl_Track_1 FR_WHEEL", "enter Lvl_Track_1 RL_WHEEL", "enter Lvl_Track_1 RR_WHEEL", "wait 0.9");
        Assert.True(Get<Rigidbody>("Car").isKinematic);
        Assert.False(Shown("LVL_Complete_Can"));
        Do("wait 0.2");
        Assert.True(Shown("LVL_Complete_Can") && Shown("RateUS_Can"));
        // A first clear of level 1 raises LVL_COMPLETED from 1 to 2 and MMMMMMM from 0 to 1, while
        // the spins stay at 3.
        Assert.Equal((2, 1, 3), (Pref("LVL_COMPLETED"), Pref("MMMMMMM"), Pref("TOTAL_SPIN")));
    }

    [Fact]
    public void Progress_Rises_Only_On_A_First_Clear_And_The_Fourth_Completion_Gives_A_Spin()
    {
        // Replaying level 2 keeps LVL_COMPLETED at 3 but still raises MMMMMMM from 2 to 3; the
        // first clear of level 3 raises progress to 4, and MMMMMMM goes back to 0 as TOTAL_SPIN
        // rises to 4.
        Do("pref LVL_COMPLETED 3", "pref MMMMMMM 2");
        Play(2);
        Park(2);
        Assert.Equal((3, 3, 3), (Pref("LVL_COMPLETED"), Pref("MMMMMMM"), Pref("TOTAL_SPIN")));
        // Next loads the following level and stores it in LVL_NO.
        Do("click BT_Next", "wait 2");
        Assert.Equal(("NEW_GamePlay", 3), (Engine.Scene_Name, Pref("LVL_NO")));
        Park(3);
        Assert.Equal((4, 0, 4), (Pref("LVL_COMPLETED"), Pref("MMMMMMM"), Pref("TOTAL_SPIN")));
    }

    [Fact]
    public void The_Mode_Hazard_Freezes_Mutes_And_Opens_The_Failed_Panel_After_A_Second()
    {
        Play(1);
        // The hazard freezes the car and mutes audio at once and sets CAR_SOUND to 1, not to 0 as
        // the timeout does; the panel follows a second later.
        Do("enter LVL_Mode_Obj_1 Car", "wait 0.9");
        Assert.Equal((true, 0f, 1), (Get<Rigidbody>("Car").isKinematic, AudioListener.volume, Pref("CAR_SOUND")));
        Assert.False(Shown("LVL_Failed_Can"));
        Do("wait 0.2");
        Assert.True(Shown("LVL_Failed_Can"));
    }

    [Fact]
    public void Hazards_Spare_Others_Than_The_Player_And_Modes_Other_Than_2_But_Not_A_Crash()
    {
        Play(1);
        // None of these fails the level: another object on the hazard, or the Car on it with
        // MODE_TYPE 1; another object hitting Over_Collision is removed instead.
        Do("enter LVL_Mode_Obj_1 Ball_Move", "pref MODE_TYPE 1", "enter LVL_Mode_Obj_1 Car", "hit Over_Collision Ball_Move", "wait 1.1");
        Assert.False(Shown("LVL_Failed_Can") || Shown("Ball_Move"));
        // The Car hitting Over_Collision fails the level, even with MODE_TYPE 1.
        Do("hit Over_Collision Car", "wait 1.1");
        Assert.True(Shown("LVL_Failed_Can"));
    }

    [Fact]
    public void Completion_Wins_Over_Game_Over_In_The_Same_Frame()
    {
        Play(1);
        // A crash followed by parking within the crash's one-second delay ends with only the
        // complete panel shown.
        Do("hit Over_Collision Car");
        Park(1);
        Assert.True(Shown("LVL_Complete_Can") && !Shown("LVL_Failed_Can"));
    }

    [Fact]
    public void Pause_Stops_The_Clock_Freezes_And_Mutes_Until_Resume()
    {
        Play(1);
        Do("click BT_Pause");
        float left = PlayArea.timeLeft;
        Do("wait 1");
        // While paused the clock holds its value, the car is frozen and the listener volume is 0.
        Assert.Equal((left, true, true, 0f), (PlayArea.timeLeft, Shown("Pause_Can"), Get<Rigidbody>("Car").isKinematic, AudioListener.volume));
        Do("click BT_Resume", "wait 1");
        // Resume undoes all three, and the clock then loses one second per second again.
        Assert.InRange(PlayArea.timeLeft, left - 1.01f, left - 0.99f);
        Assert.Equal((false, false, 1f), (Shown("Pause_Can"), Get<Rigidbody>("Car").isKinematic, AudioListener.volume));
    }

    [Fact]
    public void Restart_Loads_The_Level_Again_And_Home_The_Menu()
    {
        Play(1);
        // Restart sends the level through Loading; two seconds later it is running again, and
        // pause then Home reaches Splash.
        Do("click BT_Resume", "click BT_Pause", "click BT_Restart", "wait 0.05");
        Assert.Equal("Loading", Engine.Scene_Name);
        Do("wait 2", "click BT_Pause", "click BT_Home", "wait 0.05");
        Assert.Equal("Splash", Engine.Scene_Name);
    }

    [Fact]
    public void Next_On_Level_10_Goes_To_The_Menu()
    {
        Play(10);
        Park(10);
        Do("click BT_Next", "wait 0.05");
        // Level 10 is the last one: Next goes to Splash and LVL_NO stays 10.
        Assert.Equal(("Splash", 10), (Engine.Scene_Name, Pref("LVL_NO")));
    }

    [Fact]
    public void Three_Resets_At_Low_Speed_To_The_Last_Point_Then_The_Next_Ends_The_Game()
    {
        Play(1);
        var car = Get<RCC_CarControllerV3>("Car");
        var gear = Get<RCC_UIDashboardButton>("Gear");
        // Entering RESET_LAST_POINT_n stores that point as the reset target; the unlimited reset
        // works even at speed 20, moves the car to point 1 at z 60 and stops it without using the
        // counter, which is still 3.
        Do("enter RESET_LAST_POINT_1 Car", "speed 20", "click RESET_CAR_Unlimited");
        Assert.Equal((60f, 0f, 3), (car.transform.position.z, car.speed, Pref("Car_RESET_3TIME")));
        // The limited reset does nothing at speed 5, and the car stays at z 60 although point 2 is
        // stored.
        Do("enter RESET_LAST_POINT_2 Car", "speed 5", "click RESET_CAR");
        Assert.Equal((60f, 3), (car.transform.position.z, Pref("Car_RESET_3TIME")));
        gear.gear = 3;
        // At speed 4 it moves the car to point 2 at z 120, stops it, sets the gear back to 0 and
        // uses one reset.
        Do("speed 4", "click RESET_CAR");
        Assert.Equal((120f, 0f, 2, 0), (car.transform.position.z, car.speed, Pref("Car_RESET_3TIME"), gear.gear));
        // The speed stays 0 after a reset, so two more resets succeed and bring the count to 0
        // without failing the level; one more reset with none left fails it a second later.
        Do("click RESET_CAR", "click RESET_CAR", "wait 1.1");
        Assert.Equal(0, Pref("Car_RESET_3TIME"));
        Assert.False(Shown("LVL_Failed_Can"));
        Do("click RESET_CAR", "wait 1.1");
        Assert.True(Shown("LVL_Failed_Can"));
    }

    [Fact]
    public void Watch_Video_Continue_Resumes_Tops_The_Clock_And_Resets_The_Car_Once()
    {
        Play(1);
        // With about 28 seconds left after the crash, continue tops the clock up to 60, closes the
        // panel, unmutes, returns the car to point 1 at z 60, and disables the button and its
        // pulse.
        Do("wait 31", "enter RESET_LAST_POINT_1 Car", "hit Over_Collision Car", "wait 1.1", "click Watch_Video_Continue_Car", "wait 1");
        Assert.InRange(PlayArea.timeLeft, 58.9f, 59.1f);
        Assert.Equal((false, 60f, 1f, false), (Shown("LVL_Failed_Can"), Get<Transform>("Car").position.z, AudioListener.volume, Get<Button>("Watch_Video_Continue_Car").interactable));
        Assert.False(Get<Scale_Animation>("Watch_Video_Continue_Car").enabled);
    }

    [Fact]
    public void Watch_Video_Continue_Leaves_More_Than_30_Seconds_As_They_Are()
    {
        Play(1);
        // After the crash about 34 seconds remain, more than 30, so continue leaves the clock
        // unchanged.
        Do("wait 25", "hit Over_Collision Car", "wait 1.1", "click Watch_Video_Continue_Car");
        Assert.InRange(PlayArea.timeLeft, 34, 35);
    }

    [Fact]
    public void Double_Cash_Adds_The_Level_Coins_To_The_Gold_Once()
    {
        Play(1);
        Park(1);
        // The level's coin total is set to 250 here; the first click adds it to the 1000 seeded
        // gold and doubles the total to 500, and the disabled button ignores the second click.
        PlayArea.Total_LVL_Coin = 250;
        Do("click BT_DoubleCash", "click BT_DoubleCash");
        Assert.Equal((1250, 500), (Pref("CURRENT_GOLD"), PlayArea.Total_LVL_Coin));
        Assert.False(Get<Button>("BT_DoubleCash").interactable || Get<Scale_Animation>("BT_DoubleCash").enabled);
    }

    [Fact]
    public void In_Play_Rate_Dialog_Shows_On_Completion_Until_Never()
    {
        Play(1);
        // Later and YES both let the dialog return on the next completion, while Never stops it
        // and leaves RATE_CLICK at 1.
        foreach (string answer in new[] { "BT_RateUS_Later", "BT_RateUS_YES", "BT_RateUS_Never" })
        {
            Park(1);
            Assert.True(Shown("RateUS_Can"));
            Do("click " + answer);
            Assert.False(Shown("RateUS_Can"));
            // Restart and two seconds reload level 1 so that it can be parked again.
            Do("click BT_Restart", "wait 2");
        }
        Park(1);
        Assert.Equal((true, false, 1), (Shown("LVL_Complete_Can"), Shown("RateUS_Can"), Pref("RATE_CLICK")));
    }

    [Fact]
    public void Drift_Coins_Count_Up_While_Drifting_And_Are_Banked_A_Second_After()
    {
        Play(1);
        int coins = Pref("TOTAL_DRIFT_COIN");
        // Half a second of DRIFT_START at 1 shows 4 or 5 coins in the label, written as DRIFT  +n,
        // with the coin animation visible.
        Do("pref DRIFT_START 1", "wait 0.5");
        int drift = int.Parse(Text("DriftCoin_TXT").Replace("DRIFT  +", ""));
        Assert.True(drift >= 4 && drift <= 5 && Shown("DriftCoinAnim_Obj"));
        // After DRIFT_START goes back to 0 the counted coins, perhaps one more, are added to the
        // total within 1.2 seconds, the label returns to +0 and the animation hides.
        Do("pref DRIFT_START 0", "wait 1.2");
        Assert.InRange(Pref("TOTAL_DRIFT_COIN"), coins + drift, coins + drift + 1);
        Assert.Equal(("COIN : " + Pref("TOTAL_DRIFT_COIN"), "DRIFT  +0", false), (Text("TotalCoin_TXT"), Text("DriftCoin_TXT"), Shown("DriftCoinAnim_Obj")));
    }

    [Fact]
    public void One_Sound_Object_Lives_Through_Every_Scene()
    {
        // The SOUND object found at the menu is the same instance after a level and a return to
        // Splash, and only one exists.
        var sound = Get<Sound_Manager>("SOUND");
        Play(1);
        Do("click BT_Pause", "click BT_Home", "wait 0.1");
        Assert.Same(sound, Get<Sound_Manager>("SOUND"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Sound_Manager>());
    }

    [Fact]
    public void A_Finished_Rewarded_Video_Gives_A_Spin_And_Counts_150_Seconds_Down()
    {
        // A finished video alone gives nothing; with RWD_VIDEO_CALL also set it adds a spin and
        // sets ENABLE_TIME to 150, which then drops by one each second.
        Do("pref VIDEO_COMPLETED_CHK 1", "wait 0.05");
        Assert.Equal((3, 0), (Pref("TOTAL_SPIN"), Pref("ENABLE_TIME")));
        Do("pref VIDEO_COMPLETED_CHK 1", "pref RWD_VIDEO_CALL 1", "wait 0.05");
        Assert.Equal((4, 150), (Pref("TOTAL_SPIN"), Pref("ENABLE_TIME")));
        Do("wait 2");
        Assert.Equal(148, Pref("ENABLE_TIME"));
    }

    [Fact]
    public void Labels_Follow_Their_Values()
    {
        // The label is empty while ENABLE_TIME is 0, and 125 seconds show as 02:05, with two
        // digits each for minutes and seconds.
        Assert.Equal("", Text("Enable_Time_CHK"));
        Do("pref TOTAL_DRIFT_COIN 42", "pref TOTAL_SPIN 7", "pref ENABLE_TIME 125", "wait 0.05");
        Assert.Equal(("42", "SPIN - 7", "02:05"), (Text("Coin_Text"), Text("TOTAL_SPIN_TXT"), Text("Enable_Time_CHK")));
    }

    [Fact]
    public void Buttons_Pulse_And_Squash_The_Turntable_Spins_The_Pole_Moves_And_The_Ball_Falls()
    {
        // The NEXT button grows past 1.1 within 0.3 seconds and is shrinking by 0.7 seconds, when
        // the turntable's yaw must be 8.6 degrees, that is 0.2 times 43.
        Do("wait 0.3");
        float grown = Get<Transform>("BT_CarSelect_NEXT").localScale.x;
        Do("wait 0.4");
        Assert.True(grown > 1.1f && Get<Transform>("BT_CarSelect_NEXT").localScale.x < grown);
        Assert.Equal(0.2f * 43, Get<Transform>("Rotation_Obj").rotation.eulerAngles.y, 2);
        // Holding the press squashes the button so its y scale is more than 0.1 below x, and two
        // seconds after release it is nearly square again.
        Do("send BT_Play_Click On_Down", "wait 1");
        Vector3 pressed = Get<Transform>("BT_Play_Click").localScale;
        Do("send BT_Play_Click On_UP", "wait 2");
        Vector3 released = Get<Transform>("BT_Play_Click").localScale;
        Assert.True(pressed.y < pressed.x - 0.1f && Math.Abs(released.y - released.x) < 0.02f);
        Play(1);
        // The pole is below y -2 at 5.5 seconds and more than 1 higher three seconds later; the
        // Car hitting the ball makes it non-kinematic so it falls.
        Do("wait 5.5");
        float low = Get<Transform>("Move_Pole").position.y;
        Do("wait 3", "hit Ball_Move Car");
        Assert.True(low < -2 && Get<Transform>("Move_Pole").position.y > low + 1);
        Assert.False(Get<Rigidbody>("Ball_Move").isKinematic);
    }
}
