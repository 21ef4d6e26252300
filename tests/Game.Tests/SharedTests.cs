/*
 * Exercises the shared loading and input code: interface swaps behind the loading panel, scene
 * loads, the delayed loading coroutine, the panel's in and out animation, button events, and
 * pooled plane-bounded volume queries. The loading tests watch the panel under LoadingCanvas. It
 * moves to the screen centre (960, 540) while the screen behind it is replaced, and it is gone
 * once it has moved out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenleNix.SpatialDatabase;

public class SharedTests : GameTest
{
    static AssetsController Assets => GameController.current.GetAssetsController();
    static GameObject Panel => Find("LoadingCanvas/LoadingInterface(Clone)");

    [Fact]
    public void LoadNewInterfaceAndLoadInterfaceSwapTheScreenBehindThePanel()
    {
        GameObject screen = Find("TitleScreen");
        Assets.LoadNewInterface(InterfacesName.TitleScreen, screen);
        Wait(0.5f);
        // While the panel covers the screen, the old screen is destroyed and a new TitleScreen is
        // created; a second later the panel is gone and the new screen takes input.
        Assert.Equal(new Vector3(960, 540, 0), Panel.transform.localPosition);
        Assert.True(screen == null);
        screen = Find("TitleScreen");
        Assert.NotNull(screen);
        Wait(1);
        Assert.Null(Panel);
        Assert.True(screen.GetComponent<CanvasGroup>().interactable);
        // LoadInterface also replaces the given screen with a fresh one that takes input.
        Assets.LoadInterface(InterfacesName.TitleScreen, screen);
        Wait(1.5f);
        Assert.True(screen == null);
        Assert.True(Find("TitleScreen").GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void LoadInterfaceInNewSceneLoadsStage1WithTheScreen()
    {
        int loaded = 0;
        // The loaded event must fire exactly once for the new scene.
        Assets.onInterfaceWasLoaded += screen => loaded++;
        Assets.LoadInterfaceInNewScene(SceneNames.Stage1, InterfacesName.TitleScreen);
        Wait(1.5f);
        Assert.Equal(1, loaded);
        Assert.NotNull(Find("HUD"));
        Assert.True(Find("TitleScreen").GetComponent<CanvasGroup>().interactable);
        Assert.Null(Panel);
    }

    [Fact]
    public void StartLoadingCoroutineWaitsThenLoadsTheGame()
    {
        // Nothing happens during the one-second delay: at 0.9 seconds there is no panel and the
        // canvas still takes input; by 2.4 seconds the game scene's HUD is up.
        Assets.StartLoadingCoroutine(SceneNames.Game, 1);
        Wait(0.9f);
        Assert.Null(Panel);
        Assert.True(Find("Canvas").GetComponent<CanvasGroup>().interactable);
        Wait(1.5f);
        Assert.NotNull(Find("HUD"));
    }

    [Fact]
    public void LoadingPlaysThePanelInAndOutAndAGonePanelIsSkipped()
    {
        LoadingAnimationManager loading = Get<LoadingAnimationManager>();
        int done = 0;
        loading.onNegativeTransitionDone += () => done++;
        loading.GetFinalPositionTween();
        Assets.Loading();
        Wait(0.5f);
        Assert.Equal(new Vector3(960, 540, 0), Panel.transform.localPosition);
        Assert.Contains(TextOf("LoadingCanvas/LoadingInterface(Clone)/TipsText"), Panel.GetComponent<LoadingInterface>().tipsOnLoading);
        Wait(1);
        Assert.Null(Panel);
        // The negative transition event fired once, when the panel moved out; calling
        // GetFinalPositionTween again after the panel is gone must not raise it again.
        Assert.Equal(1, done);
        loading.GetFinalPositionTween();
        Wait(1);
        Assert.Equal(1, done);
    }

    [Fact]
    public void ButtonsControllerRaisesDownUpAndPressedToItsSubscribers()
    {
        Play();
        List<string> heard = new List<string>();
        ButtonsController buttons = GameController.current.GetButtonsController();
        buttons.onButtonDown += b => heard.Add("down " + b.name);
        buttons.onButtonUp += b => heard.Add("up " + b.name);
        buttons.onButtonPressed += b => heard.Add("pressed " + b.name);
        Click("PauseButton_InGame");
        // Subscribers hear down, up and pressed, in that order, for one click.
        Assert.Equal(new[] { "down PauseButton_InGame", "up PauseButton_InGame", "pressed PauseButton_InGame" }, heard);
    }

    [Fact]
    public void PlaneBoundedQueryTestsBoxesCollectsResultsAndGoesBackToThePool()
    {
        Plane[] cube = new Plane[6];
        for (int i = 0; i < 6; i++)
            cube[i] = new Plane { normal = new Vector3(i / 2 == 0 ? 1 : 0, i / 2 == 1 ? 1 : 0, i / 2 == 2 ? 1 : 0) * (i % 2 == 0 ? 1 : -1), distance = 10 };
        PlaneBoundedVolumeQuery<string> query = PlaneBoundedVolumeQuery<string>.Obtain(cube);
        Bounds inside = new Bounds { center = Vector3.zero, extents = new Vector3(1, 1, 1) };
        Bounds outside = new Bounds { center = new Vector3(20, 0, 0), extents = new Vector3(1, 1, 1) };
        Bounds across = new Bounds { center = new Vector3(0, 0, 10), extents = new Vector3(1, 1, 1) };
        // A box at the origin is inside, one centred at x 20 is outside, and one spanning z 9 to
        // 11 crosses the z = 10 face.
        Assert.Equal(IntersectionType.Inside, query.GetVolumeIntersection(ref inside));
        Assert.Equal(IntersectionType.Outside, query.GetVolumeIntersection(ref outside));
        Assert.Equal(IntersectionType.Intersects, query.GetVolumeIntersection(ref across));
        query.ProcessResult("inside");
        query.ProcessResult("across");
        Assert.Equal(new[] { "inside", "across" }, query.Results);
        Assert.Equal(cube, query.Planes);
        // Dispose returns the query to the pool: the next Obtain hands back the same instance with
        // its results cleared, and with the single plane y = 0 the unit box now intersects.
        query.Dispose();
        Plane[] half = { new Plane { normal = Vector3.up } };
        PlaneBoundedVolumeQuery<string> again = PlaneBoundedVolumeQuery<string>.Obtain(half);
        Assert.Same(query, again);
        Assert.Empty(again.Results);
        Assert.Equal(IntersectionType.Intersects, again.GetVolumeIntersection(ref inside));
        again.Dispose();
    }
}
