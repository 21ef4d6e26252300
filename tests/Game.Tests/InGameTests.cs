/*
 * Drives the in-game HUD scene end to end: each test calls Play, then acts through button clicks,
 * static event triggers and timed waits, and reads UI texts, sliders, canvas groups and player
 * fields back. The static properties at the top call Get or Find again on every access, so they
 * always see the current objects. The helpers turn a named UI object into a slider value, an alpha
 * or an interactable flag. Several tests share the wave cycle: PREPARE, then WAVE n, then EndWave,
 * then a bonus popup lasting about five seconds, then the next PREPARE.
 */
using System.Linq;
using AUXSummer;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Integration.FinalIK;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InGameTests : GameTest
{
    static InGameController Hud => Get<InGameController>();
    static PlayerControllerNew Player => Get<PlayerControllerNew>();
    static SecondaryWeaponController Shoulder => Player.secondaryWeaponController;
    static float Slider(string name) => Find(name).GetComponent<Slider>().value;
    static float Alpha(string name) => Find(name).GetComponent<CanvasGroup>().alpha;
    static bool Interactable(string name) => Find(name).GetComponent<CanvasGroup>().interactable;
    /// <summary>
    /// Counts the log lines exactly equal to the fired message, so a test can compare special shots
    /// before and after a press.
    /// </summary>
    static int Fired => EngineHost.Log.Count(line => line == "Special weapon fired");

    static void Near(Vector3 want, Vector3 got)
    {
        // A squared distance under 1e-4 means the vectors lie within 0.01 of each other; the
        // actual vector is the failure message.
        Assert.True(Vector3.Dot(want - got, want - got) < 1e-4, got.ToString());
    }

    static void EndWave()
    {
        // Setting the kill count to the wave's enemy count makes the current wave count as
        // cleared; the short wait gives the HUD time to react and open the bonus popup.
        InGameController.enemyKills = InGameController.enemiesOnCurrentWave;
        Wait(0.1f);
    }

    [Fact]
    public void HudStartsWithLevelMoneyFullLifeEmptyWaveAndFirstTutorialStep()
    {
        Play();
        Assert.Equal("0", TextOf("LevelText"));
        // The XP text reads 1000/500 while the slider holds 500, because a Unity slider clamps its
        // value to maxValue.
        Assert.Equal("1000/500", TextOf("XpText"));
        Assert.Equal(500, Find("XpSlider").GetComponent<Slider>().maxValue);
        Assert.Equal(500, Slider("XpSlider"));
        Assert.Equal(1, Slider("LifeBar"));
        Assert.Equal(0, Slider("WaveSlider"));
        // A yellow fill marks a normal wave; a boss wave turns it red below.
        Assert.Equal(Color.yellow, Find("Fill").GetComponent<Image>().color);
        Assert.NotNull(Find("TutorialStep0"));
        Assert.Null(Find("TutorialStep1"));
        Assert.True(Interactable("HUD"));
    }

    [Fact]
    public void WavesSayPrepareThenWaveFillTheBarAndOpenTheBonusPopup()
    {
        Play();
        Assert.Equal("PREPARE", TextOf("InfoText"));
        Assert.Equal("WAVE", TextOf("WaveText"));
        // After 1.5 seconds the wave number replaces PREPARE, and one second later the info text
        // is gone.
        Wait(1.5f);
        Assert.Equal("WAVE 1", TextOf("InfoText"));
        Assert.Equal("WAVE 1", TextOf("WaveText"));
        Wait(1);
        Assert.Null(Find("InfoText"));
        InGameController.enemyKills = 6;
        InGameController.TriggerWaveChangedEvent();
        // On a normal wave the bar shows kills over the wave's enemies: 6 kills give 6/13, about
        // 0.4615, so the wave holds 13.
        Assert.Equal(6f / 13, Slider("WaveSlider"), 4);
        LevelController.isBossWave = true;
        LevelController.currentBoss = new GameObject("Boss").AddComponent<Enemy>();
        LevelController.currentBoss.enemyLife = 30;
        LevelController.currentBoss.initialLife = 120;
        InGameController.TriggerWaveChangedEvent();
        // On a boss wave the bar follows the boss instead, showing remaining life over initial
        // life: 30 / 120 = 0.25.
        Assert.Equal(0.25f, Slider("WaveSlider"), 4);
        Assert.Equal(Color.red, Find("Fill").GetComponent<Image>().color);
        Assert.Null(Find("BonusPanel"));
        EndWave();
        Assert.NotNull(Find("BonusPanel"));
        // Opening the bonus popup hides the HUD by dropping its alpha to zero.
        Assert.Equal(0, Alpha("HUD"));
    }

    [Fact]
    public void WavesLoopAfterTheBonusUntilStopGeneratingWaves()
    {
        Play();
        Wait(1.5f);
        EndWave();
        // Waiting out the bonus popup leads back to PREPARE, and three seconds later the second
        // wave starts.
        Wait(5);
        Assert.Equal("PREPARE", TextOf("InfoText"));
        Wait(3);
        Assert.Equal("WAVE 2", TextOf("WaveText"));
        // After StopGeneratingWaves, clearing a wave opens no bonus and starts no new wave, so the
        // label still reads WAVE 2 ten seconds later.
        Hud.StopGeneratingWaves();
        EndWave();
        Wait(10);
        Assert.Null(Find("BonusPanel"));
        Assert.Null(Find("InfoText"));
        Assert.Equal("WAVE 2", TextOf("WaveText"));
    }

    [Fact]
    public void BonusAmmoRefillsHealthRestoresLifeAndTheHudComesBack()
    {
        Play();
        Wait(1.5f);
        // The bonus score text shows scorePerLevel, so it is pinned to a known value.
        LevelController.scorePerLevel = 250;
        EndWave();
        Assert.Equal("WAVE 1 SURVIVED", TextOf("BonusTitle"));
        Assert.Equal("250", TextOf("BonusScore"));
        Assert.True(Find("HealthButton").GetComponent<Button>().interactable);
        // The ammo bonus raises max ammo and refills it to 40, sets the special cooldown value to
        // 5, and disables the health button so only one bonus is taken.
        Click("AmmoButton");
        Assert.Equal(40, Player.playerFightingProperties.secondaryWeaponProperties.maxAmmo);
        Assert.Equal(40, Shoulder.ammo);
        Assert.Equal("/40", TextOf("SecondaryMaxAmmoText"));
        Assert.Equal(5, Player.playerFightingProperties.coolDownSpecialWeapon);
        Assert.False(Find("HealthButton").GetComponent<Button>().interactable);
        Wait(5);
        Assert.Null(Find("BonusPanel"));
        Assert.Equal(1, Alpha("HUD"));
        Wait(3);
        Player.playerFightingProperties.life = 40;
        PlayerControllerNew.TriggerLifeChangedEvent(40);
        // The life bar is life out of 100, so 40 gives 0.4.
        Assert.Equal(0.4f, Slider("LifeBar"), 4);
        EndWave();
        Assert.Equal("WAVE 2 SURVIVED", TextOf("BonusTitle"));
        // On the second popup the health button must hold exactly one runtime call, so reopening
        // the bonus does not stack listeners that would apply it twice.
        Assert.Single(Field<System.Collections.IList>(Find("HealthButton").GetComponent<Button>().onClick, "m_Calls"));
        Click("HealthButton");
        Assert.Equal(100, Player.playerFightingProperties.life);
        Assert.Equal(1, Slider("LifeBar"));
    }

    [Fact]
    public void NoBonusChosenPicksOneAtRandomWhenTheFillEnds()
    {
        Play();
        Wait(1.5f);
        // Life and ammo start below their bonus values, so whichever bonus gets applied is
        // visible.
        Player.playerFightingProperties.life = 40;
        Shoulder.ammo = 5;
        EndWave();
        Wait(2.4f);
        // Halfway through the five-second countdown the fill is near 0.5, checked to one decimal.
        Assert.Equal(0.5f, Find("BonusFill").GetComponent<Image>().fillAmount, 1);
        Assert.NotNull(Find("BonusPanel"));
        Wait(2.6f);
        // XOR: the random pick applied exactly one of the two bonuses, never both and never
        // neither.
        Assert.True((Player.playerFightingProperties.life == 100) ^ (Shoulder.ammo == 40));
        Assert.Null(Find("BonusPanel"));
        Assert.Equal(1, Alpha("HUD"));
    }

    [Fact]
    public void TutorialStepsGoOnAndTheLastOneClosesItSavedAsSeen()
    {
        Play();
        // Next and the special button each advance one tutorial step; the last Next closes the
        // panel and stores the seen flag on disk.
        Click("NextButton");
        Assert.Null(Find("TutorialStep0"));
        Assert.NotNull(Find("TutorialStep1"));
        Click("SpecialButton");
        Assert.NotNull(Find("TutorialStep2"));
        Click("NextButton");
        Assert.Null(Find("TutorialPanel"));
        Assert.True(OnDisk.tutorialSeen);
    }

    [Fact]
    public void PauseWorksOnlyOnceTheTutorialWasSeen()
    {
        Play();
        // While the tutorial is up, pause is ignored: time keeps running and the popup stays off
        // screen at y 1080.
        Click("PauseButton_InGame");
        Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1080, Find("PausePopup").transform.localPosition.y);
        Assert.Equal(1, Alpha("HUD"));
        // Closing the tutorial enables pause, which stops time, slides the popup to y 0 and hides
        // the HUD.
        Click("CloseTutorialButton");
        Click("PauseButton_InGame");
        Wait(0.6f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Find("PausePopup").transform.localPosition.y);
        Assert.Equal(0, Alpha("HUD"));
    }

    static GameObject OpenExitPopup()
    {
        // The HUD stops taking input at once and the pause popup fades out; within half a second
        // the exit popup is in place, and it is returned so callers can watch it being destroyed.
        Click("ExitButton");
        Assert.False(Interactable("HUD"));
        Assert.Equal(0, Alpha("PausePopup"));
        Wait(0.5f);
        Assert.Equal(0, Find("ExitPopup").transform.localPosition.y);
        return Find("ExitPopup");
    }

    [Fact]
    public void ExitPopupNoGivesTheHudBackYesLoadsTheMainMenu()
    {
        Play();
        Click("CloseTutorialButton");
        Click("PauseButton_InGame");
        Wait(0.6f);
        GameObject popup = OpenExitPopup();
        Click("NoButton");
        // At 0.2 seconds into closing, the popup root is still at y 0 while its Content has slid
        // upwards.
        Wait(0.2f);
        Assert.Equal(0, popup.transform.localPosition.y);
        Assert.True(Find("ExitPopup/Content").transform.localPosition.y > 0);
        Wait(0.3f);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // proves the popup was destroyed within 0.5 seconds.
        Assert.True(popup == null);
        Assert.True(Interactable("HUD"));
        Assert.Equal(1, Alpha("HUD"));
        OpenExitPopup();
        // Yes loads the main menu: two seconds later the HUD is gone and the title screen takes
        // input.
        Click("YesButton");
        Wait(2);
        Assert.Null(Find("HUD"));
        Assert.True(Interactable("TitleScreen"));
        // The screens destroyed on the way left no handler behind
        System.Delegate clicks = Field<System.Delegate>(GameController.current.GetButtonsController(), "onButtonDown");
        System.Delegate closes = Field<System.Delegate>(GameController.current.GetAssetsController(), "onPopupWasClosed");
        // Every handler must target a live Unity object: the cast gives null for handlers with no
        // Unity target, and Unity's equality treats destroyed targets as null.
        Assert.All(clicks.GetInvocationList().Concat(closes.GetInvocationList()), h => Assert.True(h.Target as Object != null));
    }

    [Fact]
    public void ExitPopupWithoutVignetteSlidesAwayWholeAndGivesTheHudBack()
    {
        Play();
        Click("CloseTutorialButton");
        Click("PauseButton_InGame");
        Wait(0.6f);
        GameObject popup = OpenExitPopup();
        // With the vignette removed, the close animation moves the popup root itself, which is
        // above y 0 at 0.2 seconds.
        Object.DestroyImmediate(Find("ExitPopup/Vignette"));
        Click("NoButton");
        Wait(0.2f);
        Assert.True(popup.transform.localPosition.y > 0);
        Wait(0.3f);
        Assert.True(popup == null);
        Assert.True(Interactable("HUD"));
        Assert.Equal(1, Alpha("HUD"));
    }

    [Fact]
    public void InventoryArrowsWrapAndTheInventoryButtonEquipsIntoTheHand()
    {
        Play();
        // Left from the starting rifle wraps round to the secondary image; two Rights from there
        // reach the pistol.
        Click("LeftButton");
        Assert.NotNull(Find("SecondaryImage"));
        Assert.Null(Find("RifleImage"));
        Click("RightButton");
        Click("RightButton");
        Assert.NotNull(Find("PistolImage"));
        // Equipping the pistol makes it the primary item and gives the IK bridge the right hand as
        // dominant hand; equipping the next item clears that hand.
        Click("InventoryButton");
        Assert.Equal("Pistol", Player.inventory.CurrentPrimaryItem.ItemName);
        FinalIKControllerBridge bridge = Get<FinalIKControllerBridge>();
        Assert.Equal("RightHand", Field<Transform>(bridge, "m_DominantHand").name);
        Click("RightButton");
        Click("InventoryButton");
        Assert.Null(Field<Transform>(bridge, "m_DominantHand"));
    }

    [Fact]
    public void SecondaryWeaponShootsOnceAPressAndNotWithoutAmmo()
    {
        Play();
        // Each press spends one round, so the count goes from 30 to 29, and the shooting flag
        // clears again within 0.6 seconds.
        Click("SecondaryButton");
        Assert.Equal("29", TextOf("SecondaryAmmoText"));
        Assert.True(Shoulder.isShooting);
        Wait(0.6f);
        Assert.False(Shoulder.isShooting);
        for (int i = 0; i < 29; i++)
            Click("SecondaryButton");
        // Another 29 presses use up the ammo; once the flag has cleared, a press with no ammo
        // neither shoots nor changes the count.
        Wait(0.6f);
        Click("SecondaryButton");
        Assert.Equal("0", TextOf("SecondaryAmmoText"));
        Assert.False(Shoulder.isShooting);
    }

    [Fact]
    public void SpecialWeaponFiresOnlyWhenCooledDownThenCoolsAgain()
    {
        Play();
        // A press at the start fires nothing because the weapon has not cooled down; after 3.5
        // seconds it has.
        Click("SpecialButton");
        Assert.Equal(0, Fired);
        Wait(3.5f);
        Click("SpecialButton");
        Assert.Equal(1, Fired);
        // Firing resets the cooldown value to near zero; 4.5 seconds later it is still not ready,
        // but at 5.1 seconds it fires again.
        Assert.True(Player.playerFightingProperties.coolDownSpecialWeapon < 0.1f);
        Wait(4.5f);
        Click("SpecialButton");
        Assert.Equal(1, Fired);
        Wait(0.6f);
        Click("SpecialButton");
        Assert.Equal(2, Fired);
    }

    [Fact]
    public void LifeBarFollowsLifeAndDeathHidesTheHudWithTheGameOverLut()
    {
        Play();
        PlayerControllerNew.TriggerLifeChangedEvent(25);
        Assert.Equal(0.25f, Slider("LifeBar"), 4);
        // Death hides the HUD and switches the camera colour effect fully to the game-over lookup
        // texture.
        PlayerControllerNew.TriggerPlayerDeathEvent();
        Assert.Equal(0, Alpha("HUD"));
        AmplifyColorEffect effect = Find("Main Camera").GetComponent<AmplifyColorEffect>();
        Assert.Equal("GameOverLut", effect.LutTexture.name);
        Assert.Equal(1, effect.BlendAmount);
    }

    [Fact]
    public void ScoreChangeRefreshesTheXpTextsAndSlider()
    {
        Play();
        // On the score event the texts read level and money from the saves: level 1 shows money
        // over 1000, where level 0 showed it over 500.
        Saves.level[2] = 1;
        Saves.money[2] = 250;
        LevelController.TriggerScoreChangedEvent(250);
        Assert.Equal("1", TextOf("LevelText"));
        Assert.Equal("250/1000", TextOf("XpText"));
        Assert.Equal(1000, Find("XpSlider").GetComponent<Slider>().maxValue);
        Assert.Equal(250, Slider("XpSlider"));
    }

    [Fact]
    public void GetBackToFightPanelMissionImageAndTemporaryButtonLock()
    {
        Play();
        InGameController.TriggerShowPanelGetBackToFightEvent(true);
        Assert.NotNull(Find("GetBackToFightPanel"));
        InGameController.TriggerShowPanelGetBackToFightEvent(false);
        Assert.Null(Find("GetBackToFightPanel"));
        Hud.missionNumber = 1;
        Hud.UpdateMissionImage();
        Assert.Same(Hud.missionSprites[1], Find("MissionImage").GetComponent<Image>().sprite);
        // The temporary lock keeps the button disabled at 0.4 seconds and releases it by 0.6.
        Hud.DeactivateButtonTemp(Hud.specialButton);
        Wait(0.4f);
        Assert.False(Hud.specialButton.interactable);
        Wait(0.2f);
        Assert.True(Hud.specialButton.interactable);
    }

    [Fact]
    public void IkBridgeAimsAtTheLookPointRaisesSecondaryAimAndSleepsOnDeath()
    {
        Play();
        // With the item equipped and aiming on, a secondary shot moves the look target to (0, 2,
        // 0), and the aim solver on the muzzle has run at least once.
        Click("InventoryButton");
        GameObject player = Player.gameObject;
        player.GetComponent<RigidbodyCharacterController>().Aiming = true;
        Click("SecondaryButton");
        Wait(0.2f);
        Near(new Vector3(0, 2, 0), Find("Player Target").transform.position);
        IKSolverAim aim = player.GetComponent<AimIK>().solver;
        Assert.Equal("Muzzle", aim.transform.name);
        Assert.True(aim.updates > 0);
        AimIK secondary = Find("Player/SecondaryAim").GetComponent<AimIK>();
        // The secondary aim weight is full while aiming and falls to zero within 0.2 seconds of
        // aiming stopping.
        Assert.True(secondary.solver.IKPositionWeight >= 1);
        player.GetComponent<RigidbodyCharacterController>().Aiming = false;
        Wait(0.2f);
        Assert.True(secondary.solver.IKPositionWeight <= 0);
        FinalIKControllerBridge bridge = Get<FinalIKControllerBridge>();
        // The death event switches the bridge off and the respawn event switches it back on.
        EventHandler.ExecuteEvent(player, "OnDeath");
        Assert.False(bridge.enabled);
        EventHandler.ExecuteEvent(player, "OnRespawn");
        Assert.True(bridge.enabled);
    }

    [Fact]
    public void PickupBobsAndTurnsShadowTakesTheSunLightCentreTheLights()
    {
        Play();
        Transform pickup = Find("Pickup").transform;
        Quaternion turn = pickup.rotation;
        float low = 1, high = 1;
        // 120 samples 0.05 seconds apart cover six seconds; low and high both start at 1, so the
        // ranges prove the pickup moves both below and above 1, by at most 0.2.
        for (int i = 0; i < 120; i++)
        {
            Wait(0.05f);
            low = System.Math.Min(low, pickup.position.y);
            high = System.Math.Max(high, pickup.position.y);
        }
        Assert.InRange(low, 0.8f, 0.99f);
        Assert.InRange(high, 1.01f, 1.2f);
        Assert.NotEqual(turn, pickup.rotation);
        Light sun = Find("Directional Light").GetComponent<Light>();
        // The shadow light sits 1000 units back along the sun's direction: a sun pointing down
        // gives (0, 1000, 0), and the identity rotation, facing +z, gives (0, 0, -1000).
        Near(new Vector3(0, 1000, 0), ShadowUtil.LightPos);
        Assert.Equal(0.5f, ShadowUtil.Alpha);
        sun.transform.rotation = Quaternion.Euler(0, 0, 0);
        Wait(0.1f);
        Near(new Vector3(0, 0, -1000), ShadowUtil.LightPos);
        Assert.Equal(new[] { sun }, LightCenter.Instance.Lights);
    }
}
