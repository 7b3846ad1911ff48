using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static GameObject L;

    /// <summary>Plays a level root holding T, its fields set by set, and runs the level's Start.</summary>
    static T P<T>(Action<T> set) where T : MonoBehaviour
    {
        T s = Play<T>(() => { L = Scenes.New("L"); set(L.AddComponent<T>()); return L; });
        Host.Frame();
        return s;
    }
    static GameObject O(string n, float x, float y, GameObject p = null, bool col = true) => Scenes.Thing(n, (p ?? L).transform, x, y, col);
    static GameObject A(string n, float x, float y, GameObject p = null, bool save = true)
    {
        GameObject o = O(n, x, y, p);
        o.AddComponent<AnswerManagers>()._isSavePos = save;
        return o;
    }
    static Vector2 V(float x, float y) => new Vector2(x, y);
    static Touch Tc(float x, float y) => new Touch { position = V(x, y) };
    static void F(int n) { while (n-- > 0) Host.Frame(); }
    static void Tap(float x, float y) => Player.Tap(V(x, y));
    static void Drag(float x, float y, float x2, float y2) => Player.Drag(V(x, y), V(x2, y2));
    static void Rub(float x, float y, int n)
    {
        Player.Press(V(x, y));
        for (int i = 0; i < n; i++) Player.MoveTo(V(x + i % 2 * 0.1f, y));
        Player.Release();
    }
    static void Turn(DeviceOrientation o) { Input.deviceOrientation = o; F(1); }
    static bool Win => Game._checkComplete;

    [Fact]
    public void L2_RightObjectOnARandomSpot()
    {
        var s = P<LevelScript_2>(s => { s._listobject = Scenes.New("List", L.transform); for (int i = 0; i < 3; i++) O("C", i - 1, 2, s._listobject, false); s._objectRight = A("R", 0, -2); });
        Assert.Contains(s._listobject.transform.GetComponentsInChildren<Transform>().Skip(1), c => c.position == s._objectRight.transform.position);
    }

    [Fact]
    public void L3_MergedPiecesGrowAndTheLastIsRight()
    {
        var s = P<LevelScript_3>(s => { A("a", 0, 0, s._listobject = Scenes.New("List", L.transform)); A("b", 2, 0, s._listobject); });
        Drag(0, 0, 1.5f, 0);
        F(40);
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
        P<LevelScript_5>(s => s._listAnswer = s._square = A("Sq", 0, 0));
        Drag(0, 0, 1, 0);
        F(60);
        Assert.False(Win);
        Drag(0, 0, 2.8f, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L8_SunSetWakesTheOwl()
    {
        var s = P<LevelScript_8>(s => { s._theSun = A("Sun", 0, 3); s._owl = O("Owl", 1, -1); s._spriteWake = Scenes.Blank(); });
        Drag(0, 3, 0, -5.2f);
        Assert.Same(s._spriteWake, s._owl.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Win);
    }

    [Fact]
    public void L11_FastDragOnTheHenDropsTheChick()
    {
        var s = P<LevelScript_11>(s => { s._chickens = new[] { O("Hen", 1, 2) }; s._chick = O("Chick", 0, 0, null, false); });
        Player.Press(V(1, 2));
        Player.MoveTo(V(1.05f, 2));
        Assert.False(s._chick.activeSelf);
        Player.MoveTo(V(1.5f, 2));
        Assert.True(s._chick.activeSelf);
        F(60);
        Near(V(-1, -1), s._chick.transform.position);
    }

    [Fact]
    public void L14_QuestionTextIsTheAnswer()
    {
        P<LevelScript_14>(s => { });
        Text q = UiControllers.Instance.txt_Question;
        Tap(0, 3.8f);
        Assert.True(Win);
        Assert.False(q.raycastTarget);
    }

    [Fact]
    public void L16_DroppedOnTargetSlidesAway()
    {
        P<LevelScript_16>(s => { s._target = O("T", 1, 0, null, false); s._objectRight = A("R", -1, -2); });
        Drag(-1, -2, 1, 0);
        Assert.True(Game._stopDrag);
        F(180);
        Assert.True(Win);
    }

    [Fact]
    public void L17_DroppedNearTargetSnapsIn()
    {
        var s = P<LevelScript_17>(s => { s._target = O("T", 1, 0, null, false); s._objectRight = A("R", -1, -2); });
        Drag(-1, -2, 0, 0);
        F(60);
        Assert.False(Win);
        Drag(-1, -2, 1.3f, 0);
        F(120);
        Assert.True(Win);
        Near(V(1, 0), s._objectRight.transform.position);
    }

    [Fact]
    public void L19_RaceWonByHoldingTheOthers()
    {
        var s = P<LevelScript_19>(s => { s._Monkey = O("M", -2, 1); s._Pony = O("P", -2, 0); s._Bunny = O("B", 1, -1); s._txtShowButton = Scenes.Label("T", L.transform, 0, 0); Scenes.Btn("Go", L.transform).onClick.AddListener(s.ClickButton); });
        Button go = Player.Find<Button>("Go");
        Player.Click(go);
        Host.Run(3);
        Assert.True(Game._checkFalse);
        Host.Run(1);
        Assert.Equal("Start", s._txtShowButton.text);
        Input.touches = new[] { Tc(100, 600), Tc(100, 500) };
        Player.Click(go);
        Host.Run(3);
        for (int i = 0; i < 3; i++) Player.Click(go);
        Assert.True(Win);
        Assert.True(s._Pony.transform.position.x < -1.9f);
    }

    [Fact]
    public void L23_ThreeCoinsThenThePiggyBreaks()
    {
        var s = P<LevelScript_23>(s => { (s._piggy = O("Pig", 0, -2)).GetComponent<BoxCollider2D>().enabled = false; s._piggyBroken = Scenes.Blank(); for (int i = 0; i < 3; i++) A("Coin", i - 1, 2); });
        for (int i = 0; i < 3; i++) Drag(i - 1, 2, 0, -1.5f);
        Tap(0, -2);
        Assert.Same(s._piggyBroken, s._piggy.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void L24_TargetMustBeClearedFirst()
    {
        P<LevelScript_24>(s => { s._target = O("T", 0, -2, null, false); s._objectRight = A("R", -2, 2, null, false); s._listAnswer = new[] { A("Box", 0, -2, null, false) }; });
        Drag(-2, 2, 0.3f, -2);
        F(30);
        Assert.False(Win);
        Drag(-0.4f, -2, -2.4f, -4);
        F(120);
        Assert.True(Win);
    }

    [Fact]
    public void L25_TypedAnswerChangesTheSprite()
    {
        var s = P<LevelScript_25>(s => { s._Question = O("Q", 0, 0); s._spriteDone = Scenes.Blank(); var b = (s.GroupButton = Scenes.New("G", L.transform)).AddComponent<BtnProcess_2>(); b._strAnswer = "cat"; b._editText = Scenes.Ui("In", L.transform, 300, 200, typeof(InputField)).GetComponent<InputField>(); });
        InputField t = s.GroupButton.GetComponent<BtnProcess_2>()._editText;
        SpriteRenderer r = s._Question.GetComponent<SpriteRenderer>();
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
        P<LevelScript_28>(s => s._butterfly = A("Fly", 0, 2));
        Tap(0, 2);
        Assert.False(Win);
        Drag(0, 3.8f, 0, 0);
        Tap(0, 2);
        Assert.True(Win);
    }

    [Fact]
    public void L31_ShakeWhileUpright()
    {
        P<LevelScript_31>(s => { });
        Input.acceleration = new Vector3(3, 0, 0);
        Turn(DeviceOrientation.LandscapeLeft);
        F(4);
        Assert.False(Win);
        Turn(DeviceOrientation.Portrait);
        Assert.True(Win);
    }

    [Fact]
    public void L33_CarWaitsForTheIceToMelt()
    {
        var s = P<LevelScript_33>(s => { s._theSun = O("Sun", 0, 3, null, false); s._arrCloud = new[] { A("Cloud", 0, 3, null, false) }; s._ice = O("Ice", 0, -2, null, false); s._Car = O("Car", -1.5f, -2); });
        Tap(-1.5f, -2);
        F(70);
        Assert.True(Game._checkFalse);
        Near(V(-1.5f, -2), s._Car.transform.position);
        Drag(0, 3, 2, 3);
        F(70);
        Assert.False(s._ice.activeSelf);
        Tap(-1.5f, -2);
        F(240);
        Assert.True(Win);
    }

    [Fact]
    public void L35_BoatPinchedToFullSize()
    {
        P<LevelScript_35>(s => s._Boat = A("Boat", 0, 0));
        Player.Press(V(0, 0));
        for (int d = 10; d <= 300; d += 10) { Input.touches = new[] { Tc(300, 500), Tc(300 + d, 500) }; Host.Frame(); }
        Assert.True(Win);
    }

    [Fact]
    public void L37_EverythingGoesInTheBox()
    {
        var s = P<LevelScript_37>(s => { s._theBox = O("Box", 0, -2, null, false); A("Ball", -2, 0, s._listAnswer = Scenes.New("List", L.transform), false); });
        Drag(-2, 0, 0, -2);
        F(60);
        Assert.False(s._listAnswer.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Win);
        Drag(0, 3.8f, 0, -2);
        F(60);
        Assert.True(Win);
    }

    [Fact]
    public void L39_UpsideDownShowsTheKey()
    {
        var s = P<LevelScript_39>(s => { (s._key = A("Key", -2, 2, null, false)).SetActive(false); s._lock = O("Lock", 1, -2, null, false); });
        Assert.False(s._key.activeSelf);
        Turn(DeviceOrientation.PortraitUpsideDown);
        Assert.True(s._key.activeSelf);
        Drag(-2, 2, 0.5f, -2);
        F(180);
        Assert.True(Win);
    }

    [Fact]
    public void L42_ObjectMovedFast()
    {
        P<LevelScript_42>(s => s._objectDone = O("Done", 0, 0));
        Player.Press(V(0, 0));
        F(2);
        Assert.False(Win);
        Player.MoveTo(V(0.5f, 0));
        Assert.True(Win);
    }

    [Fact]
    public void L44_BlindMovedOffTheAnswer()
    {
        P<LevelScript_44>(s => { s._objectDone = A("Done", 0, 0); (s._objectBlind = A("Blind", 0, 0, null, false)).GetComponent<SpriteRenderer>().sortingOrder = 1; });
        Drag(0, 0, 2, 0);
        Tap(0, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L49_PhoneTurnedLandscape()
    {
        P<LevelScript_49>(s => { });
        Assert.False(Win);
        Turn(DeviceOrientation.LandscapeLeft);
        Assert.True(Win);
    }

    [Fact]
    public void L52_RubbedClean()
    {
        var s = P<LevelScript_52>(s => s._objectCanCleanUp = O("Dirt", 0, 0));
        Rub(0, 0, 160);
        Assert.True(s._objectCanCleanUp.GetComponent<SpriteRenderer>().color.a < 0.2f);
        Assert.True(Win);
    }

    [Fact]
    public void L53_TapsCountedInOrder()
    {
        P<LevelScript_53>(s => { s._image_One = O("One", -1, 0); s._image_Two = O("Two", 1, 0); s._numOne = 1; s._numTwo = 3; });
        Tap(1, 0);
        Assert.True(Game._checkFalse);
        Tap(-1, 0);
        Assert.Equal("1", UiControllers.Instance._arrTextShowCountNum[1].text);
        Tap(1, 0);
        F(70);
        Tap(1, 0);
        Tap(1, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L54_RubbingShowsTheAnswer()
    {
        var s = P<LevelScript_54>(s => { s._objectCanDrag = O("Dust", 0, 0); (s._objectDone = O("Gem", 0, 2)).SetActive(false); });
        Rub(0, 0, 70);
        Assert.True(s._objectDone.activeSelf);
        Tap(0, 2);
        Assert.True(Win);
    }

    [Fact]
    public void L57_HeldWhileTurned()
    {
        var s = P<LevelScript_57>(s => { s._objectCanDrag = A("Bag", 1, 0); (s._objectDone = O("Cat", 2, 2, null, false)).SetActive(false); });
        Turn(DeviceOrientation.LandscapeLeft);
        F(20);
        Assert.True(Game._checkFalse);
        Near(V(1, 0), s._objectCanDrag.transform.position);
        Player.Press(V(1, 0));
        F(80);
        Assert.True(s._objectDone.activeSelf);
        Assert.True(Win);
    }

    [Fact]
    public void L58_HeldUntilRed()
    {
        var s = P<LevelScript_58>(s => s._objectDone = O("Ball", 0, 0));
        SpriteRenderer r = s._objectDone.GetComponent<SpriteRenderer>();
        Player.Press(V(0, 0));
        F(120);
        Assert.True(r.color.g < 0.7f);
        Player.Release();
        Assert.Equal(Color.white, r.color);
        Player.Press(V(0, 0));
        F(160);
        Assert.True(Win);
    }

    [Fact]
    public void L59_FourTapsWithinASecond()
    {
        P<LevelScript_59>(s => s._objectDone = O("Bell", 0, 0));
        for (int i = 0; i < 4; i++) { Tap(0, 0); F(24); }
        Assert.False(Win);
        for (int i = 0; i < 4; i++) Tap(0, 0);
        Assert.True(Win);
    }

    [Fact]
    public void L68_ShakeShowsTheStars()
    {
        var s = P<LevelScript_68>(s => (s._listStars = Scenes.New("Stars", L.transform)).SetActive(false));
        F(3);
        Assert.False(s._listStars.activeSelf);
        Input.acceleration = new Vector3(3, 0, 0);
        F(1);
        Assert.True(s._listStars.activeSelf);
        F(40);
        Assert.True(Win);
    }

    [Fact]
    public void L74_HoldCopiesThenButtonSplits()
    {
        var s = P<LevelScript_74>(s => { s._objectDone = O("Cake", 0, 0); (s._buttonShow = O("Knife", 0, -3)).SetActive(false); });
        Player.Press(V(0, 0));
        F(65);
        Player.Release();
        Assert.True(s._buttonShow.activeSelf);
        Tap(0, -3);
        F(180);
        Assert.True(Win);
        Assert.True(s._objectDone.transform.position.x > 0.85f);
    }

    [Fact]
    public void L75_StoppedOnTheShortFlash()
    {
        var s = P<LevelScript_75>(s => { s._arrBulb = Enumerable.Range(0, 4).Select(i => O("B" + i, i - 1.5f, 2, null, false)).ToArray(); s._bulbDone = O("Lit", 0, 0, null, false); s._buttonStart = O("Start", 0, -3); });
        Tap(0, -3);
        Assert.True(s._bulbDone.activeSelf);
        for (int i = 0; i < 200 && s._bulbDone.transform.position != s._arrBulb[2].transform.position; i++) Host.Frame();
        Tap(0, -3);
        Assert.True(Win);
    }

    [Fact]
    public void L78_TurnedUpsideDown()
    {
        P<LevelScript_78>(s => s._objectDone = O("Key", 0, 0));
        Player.Press(V(0.2f, 0));
        Player.MoveTo(V(0, 1));
        Player.Release();
        Assert.False(Win);
        Player.Press(V(0.2f, 0));
        Player.MoveTo(V(-1, 0));
        Player.Release();
        Assert.True(Win);
    }

    [Fact]
    public void L79_HeldButtonMoves()
    {
        var s = P<LevelScript_79>(s => O("Btn_Next", 1, -3));
        Player.Press(V(1, -3));
        F(29);
        Player.Release();
        F(10);
        Near(V(1, 0), s.transform.position);
    }
}
