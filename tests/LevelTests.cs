/*
 * Plays one puzzle level per test. PlayLevel builds a level root holding the level script, fills
 * its fields with sprites, labels and answers placed in world units, and loads the root into
 * GamePlay. The helpers then tap, drag, rub, pinch, turn or shake the device and run frames, and
 * each test checks the win, the failure flag or object state. The static Level root is shared
 * between the builder and Thing, so Thing and Answer called without a parent attach to the level
 * built last.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static GameObject Level;

    /// <summary>Plays a level root holding T, its fields set by set.</summary>
    static T PlayLevel<T>(Action<T> set) where T : MonoBehaviour
    {
        // Level is assigned before set runs because set places things under it through Thing and
        // Answer.
        return Play<T>(() => { Level = Scenes.New("Level"); set(Level.AddComponent<T>()); return Level; });
    }
    static GameObject Thing(string n, float x, float y, GameObject p = null, bool col = true) => Scenes.Thing(n, (p ?? Level).transform, x, y, col);
    /// <summary>
    /// save feeds _isSavePos, which decides whether a dropped answer glides back to its start.
    /// </summary>
    static GameObject Answer(string n, float x, float y, GameObject p = null, bool save = true)
    {
        GameObject o = Thing(n, x, y, p);
        o.AddComponent<AnswerManagers>()._isSavePos = save;
        return o;
    }
    static Vector2 At(float x, float y) => new Vector2(x, y);
    static Touch Finger(float x, float y, int id = 0, TouchPhase phase = TouchPhase.Began) => new Touch { position = At(x, y), fingerId = id, phase = phase };
    /// <summary>
    /// Zero or a negative n runs no frames.
    /// </summary>
    static void Frames(int n) { while (n-- > 0) Host.Frame(); }
    static void Tap(float x, float y) => Player.Tap(At(x, y));
    static void Drag(float x, float y, float x2, float y2) => Player.Drag(At(x, y), At(x2, y2));
    /// <summary>
    /// i % 2 alternates x between x and x + 0.1, so n moves make n small strokes, the first of them
    /// landing on the press point.
    /// </summary>
    static void Rub(float x, float y, int n)
    {
        Player.Press(At(x, y));
        for (int i = 0; i < n; i++) Player.MoveTo(At(x + i % 2 * 0.1f, y));
        Player.Release();
    }
    /// <summary>
    /// One frame lets the level script read the new orientation.
    /// </summary>
    static void Turn(DeviceOrientation o) { Input.deviceOrientation = o; Frames(1); }
    static bool Win => Game._checkComplete;

    [Fact]
    public void L2_RightObjectOnARandomSpot()
    {
        var s = PlayLevel<LevelScript_2>(s => { s._listobject = Scenes.New("List", Level.transform); for (int i = 0; i < 3; i++) Thing("C", i - 1, 2, s._listobject, false); s._objectRight = Answer("R", 0, -2); });
        // Skip(1) drops the list's own transform, so the answer must sit on one of the three child
        // spots.
        Assert.Contains(s._listobject.transform.GetComponentsInChildren<Transform>().Skip(1), c => c.position == s._objectRight.transform.position);
    }

    [Fact]
    public void L3_MergedPiecesGrowAndTheLastIsRight()
    {
        var s = PlayLevel<LevelScript_3>(s => { Answer("a", 0, 0, s._listobject = Scenes.New("List", Level.transform)); Answer("b", 2, 0, s._listobject); });
        // Dropping a at 1.5, beside b at 2, merges them: after 40 frames one piece remains, scaled
        // past 1.3, and two taps on it win.
        Drag(0, 0, 1.5f, 0);
        Frames(40);
        Transform t = s._listobject.transform;
        Assert.Equal(1, t.childCount);
        Assert.True(t.GetChild(0).localScale.x > 1.3f);
        Player.Tap(t.GetChild(0).position);
        Player.Tap(t.GetChild(0).position);
        Assert.True(Win);
    }

    [Fact]
    public void L5_SquareDraggedOffScreen()
    {
        PlayLevel<LevelScript_5>(s => s._listAnswer = s._square = Answer("Sq", 0, 0));
        // Dragging to x = 1 is not enough; x = 2.8 wins at once.
        Drag(0, 0, 1, 0);
        Frames(60);
        Assert.False(Win);
        Drag(0, 0, 2.8f, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L8_SunSetWakesTheOwl()
    {
        var s = PlayLevel<LevelScript_8>(s => { s._theSun = Answer("Sun", 0, 3); s._owl = Thing("Owl", 1, -1); s._spriteWake = Scenes.Blank(); });
        Drag(0, 3, 0, -5.2f);
        Assert.Same(s._spriteWake, s._owl.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Win);
    }

    [Fact]
    public void L11_FastDragOnTheHenDropsTheChick()
    {
        var s = PlayLevel<LevelScript_11>(s => { s._chickens = new[] { Thing("Hen", 1, 2) }; s._chick = Thing("Chick", 0, 0, null, false); });
        Player.Press(At(1, 2));
        // A 0.05 move leaves the chick hidden; a 0.45 move in one frame drops it, and it settles
        // near (-1, -1).
        Player.MoveTo(At(1.05f, 2));
        Assert.False(s._chick.activeSelf);
        Player.MoveTo(At(1.5f, 2));
        Assert.True(s._chick.activeSelf);
        Frames(60);
        Near(At(-1, -1), s._chick.transform.position);
    }

    [Fact]
    public void L14_QuestionTextIsTheAnswer()
    {
        PlayLevel<LevelScript_14>(s => { });
        Text q = UiControllers.Instance.txt_Question;
        // A tap on the question text wins and turns off its raycastTarget.
        Tap(0, 3.8f);
        Assert.True(Win);
        Assert.False(q.raycastTarget);
    }

    [Fact]
    public void L16_DroppedOnTargetSlidesAway()
    {
        PlayLevel<LevelScript_16>(s => { s._target = Thing("T", 1, 0, null, false); s._objectRight = Answer("R", -1, -2); });
        // A drop on the target stops all dragging; the win follows within 180 frames.
        Drag(-1, -2, 1, 0);
        Assert.True(Game._stopDrag);
        Frames(180);
        Assert.True(Win);
    }

    [Fact]
    public void L17_DroppedNearTargetSnapsIn()
    {
        var s = PlayLevel<LevelScript_17>(s => { s._target = Thing("T", 1, 0, null, false); s._objectRight = Answer("R", -1, -2); });
        // A drop 1 unit from the target does not win; 0.3 units away snaps the answer onto (1, 0).
        Drag(-1, -2, 0, 0);
        Frames(60);
        Assert.False(Win);
        Drag(-1, -2, 1.3f, 0);
        Frames(120);
        Assert.True(Win);
        Near(At(1, 0), s._objectRight.transform.position);
    }

    [Fact]
    public void L19_RaceWonByHoldingTheOthers()
    {
        var s = PlayLevel<LevelScript_19>(s => { s._Monkey = Thing("M", -2, 1); s._Pony = Thing("P", -2, 0); s._Bunny = Thing("B", 1, -1); s._txtShowButton = Scenes.Label("T", Level.transform, 0, 0); Scenes.Btn("Go", Level.transform).onClick.AddListener(s.ClickButton); });
        Button go = Player.Find<Button>("Go");
        // Racing with no one held fails within 3 s, and the label is back to Start a second later.
        Player.Click(go);
        Host.Run(3);
        Assert.True(Game._checkFalse);
        Host.Run(1);
        Assert.Equal("Start", s._txtShowButton.text);
        // Screen (100, 600) and (100, 500) map to world (-2, 1) and (-2, 0), the monkey and the
        // pony, by x = (sx - 300)/100 and y = (sy - 500)/100.
        Input.touches = new[] { Finger(100, 600), Finger(100, 500, 1) };
        Player.Click(go);
        Host.Run(3);
        // The monkey's finger lifts while the pony's stays; after three clicks the race is won,
        // with the pony still near -2 and the monkey moved on.
        Input.touches = new[] { Finger(100, 600, 0, TouchPhase.Ended), Finger(100, 500, 1, TouchPhase.Stationary) };
        Host.Frame();
        Input.touches = new[] { Finger(100, 500, 1, TouchPhase.Stationary) };
        for (int i = 0; i < 3; i++) Player.Click(go);
        Assert.True(Win);
        Assert.True(s._Pony.transform.position.x < -1.9f && s._Monkey.transform.position.x > -2f);
    }

    [Fact]
    public void L23_ThreeCoinsThenThePiggyBreaks()
    {
        var s = PlayLevel<LevelScript_23>(s => { (s._piggy = Thing("Pig", 0, -2)).GetComponent<BoxCollider2D>().enabled = false; s._piggyBroken = Scenes.Blank(); for (int i = 0; i < 3; i++) Answer("Coin", i - 1, 2); });
        for (int i = 0; i < 3; i++) Drag(i - 1, 2, 0, -1.5f);
        Tap(0, -2);
        Assert.Same(s._piggyBroken, s._piggy.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void L24_TargetMustBeClearedFirst()
    {
        PlayLevel<LevelScript_24>(s => { s._target = Thing("T", 0, -2, null, false); s._objectRight = Answer("R", -2, 2, null, false); s._listAnswer = new[] { Answer("Box", 0, -2, null, false) }; });
        // The answer lands on the target while the box still covers it, so there is no win; moving
        // the box off alone brings the win, as the answer stayed where it was dropped.
        Drag(-2, 2, 0.3f, -2);
        Frames(30);
        Assert.False(Win);
        Drag(-0.4f, -2, -2.4f, -4);
        Frames(120);
        Assert.True(Win);
    }

    [Fact]
    public void L25_TypedAnswerChangesTheSprite()
    {
        var s = PlayLevel<LevelScript_25>(s => { s._Question = Thing("Q", 0, 0); s._spriteDone = Scenes.Blank(); var b = (s.GroupButton = Scenes.New("G", Level.transform)).AddComponent<BtnProcess_2>(); b._strAnswer = "cat"; b._editText = Scenes.Ui("In", Level.transform, 300, 200, typeof(InputField)).GetComponent<InputField>(); });
        InputField t = s.GroupButton.GetComponent<BtnProcess_2>()._editText;
        SpriteRenderer r = s._Question.GetComponent<SpriteRenderer>();
        // The typed text must match _strAnswer exactly, so "Cat" is rejected and "cat" accepted.
        t.text = "Cat";
        Tap(0, 2);
        Assert.NotSame(s._spriteDone, r.sprite);
        t.text = "cat";
        Tap(0, 2);
        Assert.Same(s._spriteDone, r.sprite);
    }

    [Fact]
    public void L28_QuestionDraggedBelowTheButterfly()
    {
        PlayLevel<LevelScript_28>(s => s._butterfly = Answer("Fly", 0, 2));
        // The butterfly wins only after the question text has been dragged down to the origin.
        Tap(0, 2);
        Assert.False(Win);
        Drag(0, 3.8f, 0, 0);
        Tap(0, 2);
        Assert.True(Win);
    }

    [Fact]
    public void L31_ShakeWhileUpright()
    {
        PlayLevel<LevelScript_31>(s => { });
        // Shaking in landscape does not win over 4 frames; turning upright with the shake still
        // set wins in that frame.
        Input.acceleration = new Vector3(3, 0, 0);
        Turn(DeviceOrientation.LandscapeLeft);
        Frames(4);
        Assert.False(Win);
        Turn(DeviceOrientation.Portrait);
        Assert.True(Win);
    }

    [Fact]
    public void L33_CarWaitsForTheIceToMelt()
    {
        var s = PlayLevel<LevelScript_33>(s => { s._theSun = Thing("Sun", 0, 3, null, false); s._arrCloud = new[] { Answer("Cloud", 0, 3, null, false) }; s._ice = Thing("Ice", 0, -2, null, false); s._Car = Thing("Car", -1.5f, -2); });
        // Tapping the car before the ice melts fails within 70 frames and leaves the car in place.
        Tap(-1.5f, -2);
        Frames(70);
        Assert.True(Game._checkFalse);
        Near(At(-1.5f, -2), s._Car.transform.position);
        // Moving the cloud off the sun removes the ice within 70 frames; the car then wins within
        // 240.
        Drag(0, 3, 2, 3);
        Frames(70);
        Assert.False(s._ice.activeSelf);
        Tap(-1.5f, -2);
        Frames(240);
        Assert.True(Win);
    }

    [Fact]
    public void L35_BoatPinchedToFullSize()
    {
        PlayLevel<LevelScript_35>(s => s._Boat = Answer("Boat", 0, 0));
        Player.Press(At(0, 0));
        for (int d = 10; d <= 300; d += 10) { Input.touches = new[] { Finger(300, 500), Finger(300 + d, 500) }; Host.Frame(); }
        Assert.True(Win);
    }

    [Fact]
    public void L37_EverythingGoesInTheBox()
    {
        var s = PlayLevel<LevelScript_37>(s => { s._theBox = Thing("Box", 0, -2, null, false); Answer("Ball", -2, 0, s._listAnswer = Scenes.New("List", Level.transform), false); });
        // The dropped ball is hidden, but the win also needs the question text dropped on the box.
        Drag(-2, 0, 0, -2);
        Frames(60);
        Assert.False(s._listAnswer.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Win);
        Drag(0, 3.8f, 0, -2);
        Frames(60);
        Assert.True(Win);
    }

    [Fact]
    public void L39_UpsideDownShowsTheKey()
    {
        var s = PlayLevel<LevelScript_39>(s => { (s._key = Answer("Key", -2, 2, null, false)).SetActive(false); s._lock = Thing("Lock", 1, -2, null, false); });
        Assert.False(s._key.activeSelf);
        // The key appears once the phone is upside down; dropping it near the lock wins within 180
        // frames.
        Turn(DeviceOrientation.PortraitUpsideDown);
        Assert.True(s._key.activeSelf);
        Drag(-2, 2, 0.5f, -2);
        Frames(180);
        Assert.True(Win);
    }

    [Fact]
    public void L42_ObjectMovedFast()
    {
        PlayLevel<LevelScript_42>(s => s._objectDone = Thing("Done", 0, 0));
        Player.Press(At(0, 0));
        // Holding still for two frames does not win; a 0.5 move in one frame does.
        Frames(2);
        Assert.False(Win);
        Player.MoveTo(At(0.5f, 0));
        Assert.True(Win);
    }

    [Fact]
    public void L44_BlindMovedOffTheAnswer()
    {
        // sortingOrder 1 puts the blind above the answer, so the drag at the origin takes the
        // blind, and the tap then reaches the answer.
        PlayLevel<LevelScript_44>(s => { s._objectDone = Answer("Done", 0, 0); (s._objectBlind = Answer("Blind", 0, 0, null, false)).GetComponent<SpriteRenderer>().sortingOrder = 1; });
        Drag(0, 0, 2, 0);
        Tap(0, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L49_PhoneTurnedLandscape()
    {
        PlayLevel<LevelScript_49>(s => { });
        Assert.False(Win);
        Turn(DeviceOrientation.LandscapeLeft);
        Assert.True(Win);
    }

    [Fact]
    public void L52_RubbedClean()
    {
        var s = PlayLevel<LevelScript_52>(s => s._objectCanCleanUp = Thing("Dirt", 0, 0));
        Rub(0, 0, 160);
        Assert.True(s._objectCanCleanUp.GetComponent<SpriteRenderer>().color.a < 0.2f);
        Assert.True(Win);
    }

    [Fact]
    public void L53_TapsCountedInOrder()
    {
        PlayLevel<LevelScript_53>(s => { s._image_One = Thing("One", -1, 0); s._image_Two = Thing("Two", 1, 0); s._numOne = 1; s._numTwo = 3; });
        // Tapping Two first fails. Then one tap on One, shown as "1" in count text 1, and three
        // taps on Two, matching _numOne and _numTwo, win.
        Tap(1, 0);
        Assert.True(Game._checkFalse);
        Tap(-1, 0);
        Assert.Equal("1", UiControllers.Instance._arrTextShowCountNum[1].text);
        Tap(1, 0);
        Frames(70);
        Tap(1, 0);
        Tap(1, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L54_RubbingShowsTheAnswer()
    {
        var s = PlayLevel<LevelScript_54>(s => { s._objectCanDrag = Thing("Dust", 0, 0); (s._objectDone = Thing("Gem", 0, 2)).SetActive(false); });
        Rub(0, 0, 70);
        Assert.True(s._objectDone.activeSelf);
        Tap(0, 2);
        Assert.True(Win);
    }

    [Fact]
    public void L57_HeldWhileTurned()
    {
        var s = PlayLevel<LevelScript_57>(s => { s._objectCanDrag = Answer("Bag", 1, 0); (s._objectDone = Thing("Cat", 2, 2, null, false)).SetActive(false); });
        // Turning without holding the bag fails within 20 frames and leaves it in place; holding
        // it for 80 frames in landscape shows the cat and wins.
        Turn(DeviceOrientation.LandscapeLeft);
        Frames(20);
        Assert.True(Game._checkFalse);
        Near(At(1, 0), s._objectCanDrag.transform.position);
        Player.Press(At(1, 0));
        Frames(80);
        Assert.True(s._objectDone.activeSelf);
        Assert.True(Win);
    }

    [Fact]
    public void L58_HeldUntilRed()
    {
        var s = PlayLevel<LevelScript_58>(s => s._objectDone = Thing("Ball", 0, 0));
        SpriteRenderer r = s._objectDone.GetComponent<SpriteRenderer>();
        // 120 frames of holding take green below 0.7, release restores white, and 160 frames of
        // unbroken holding win.
        Player.Press(At(0, 0));
        Frames(120);
        Assert.True(r.color.g < 0.7f);
        Player.Release();
        Assert.Equal(Color.white, r.color);
        Player.Press(At(0, 0));
        Frames(160);
        Assert.True(Win);
    }

    [Fact]
    public void L59_FourTapsWithinASecond()
    {
        PlayLevel<LevelScript_59>(s => s._objectDone = Thing("Bell", 0, 0));
        // Four taps 24 frames apart do not win; four taps in a burst do.
        for (int i = 0; i < 4; i++) { Tap(0, 0); Frames(24); }
        Assert.False(Win);
        for (int i = 0; i < 4; i++) Tap(0, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L68_ShakeShowsTheStars()
    {
        var s = PlayLevel<LevelScript_68>(s => (s._listStars = Scenes.New("Stars", Level.transform)).SetActive(false));
        // An x acceleration of 3 shows the stars within one frame, and the win follows within 40.
        Frames(3);
        Assert.False(s._listStars.activeSelf);
        Input.acceleration = new Vector3(3, 0, 0);
        Frames(1);
        Assert.True(s._listStars.activeSelf);
        Frames(40);
        Assert.True(Win);
    }

    [Fact]
    public void L74_HoldCopiesThenButtonSplits()
    {
        var s = PlayLevel<LevelScript_74>(s => { s._objectDone = Thing("Cake", 0, 0); (s._buttonShow = Thing("Knife", 0, -3)).SetActive(false); });
        // Holding the cake for 65 frames reveals the knife button; tapping it wins within 180
        // frames, with the cake past x = 0.85.
        Player.Press(At(0, 0));
        Frames(65);
        Player.Release();
        Assert.True(s._buttonShow.activeSelf);
        Tap(0, -3);
        Frames(180);
        Assert.True(Win);
        Assert.True(s._objectDone.transform.position.x > 0.85f);
    }

    [Fact]
    public void L75_StoppedOnTheShortFlash()
    {
        var s = PlayLevel<LevelScript_75>(s => { s._arrBulb = Enumerable.Range(0, 4).Select(i => Thing("B" + i, i - 1.5f, 2, null, false)).ToArray(); s._bulbDone = Thing("Lit", 0, 0, null, false); s._buttonStart = Thing("Start", 0, -3); });
        Tap(0, -3);
        Assert.True(s._bulbDone.activeSelf);
        // Waits at most 200 frames for the lit bulb to sit on bulb 2 at x = 0.5, then taps Start
        // again to stop it there.
        for (int i = 0; i < 200 && s._bulbDone.transform.position != s._arrBulb[2].transform.position; i++) Host.Frame();
        Tap(0, -3);
        Assert.True(Win);
    }

    [Fact]
    public void L78_TurnedUpsideDown()
    {
        PlayLevel<LevelScript_78>(s => s._objectDone = Thing("Key", 0, 0));
        // The pointer sweeps 90 degrees around the key at the origin, from (0.2, 0) to (0, 1),
        // without a win; the sweep to (-1, 0) covers 180 degrees and wins.
        Player.Press(At(0.2f, 0));
        Player.MoveTo(At(0, 1));
        Player.Release();
        Assert.False(Win);
        Player.Press(At(0.2f, 0));
        Player.MoveTo(At(-1, 0));
        Player.Release();
        Assert.True(Win);
    }

    [Fact]
    public void L79_HeldButtonsMoveOntoDone()
    {
        // Done has no parent, so it stays at (1, 1) when the level root moves.
        var s = PlayLevel<LevelScript_79>(s => { Thing("Btn_Next", 1, -3); Thing("Btn_Up", -1, -3); s._objectDone = Scenes.Thing("Done", null, 1, 1); });
        Player.Press(At(1, -3));
        Frames(29);
        Player.Release();
        Frames(10);
        // The root has moved from 0 to x = 1, carrying Btn_Up from -1 to 0, so the press at (0,
        // -3) lands on Btn_Up, and 20 frames of that hold win.
        Near(At(1, 0), s.transform.position);
        Assert.False(Win);
        Player.Press(At(0, -3));
        Frames(20);
        Assert.True(Win);
    }
}
