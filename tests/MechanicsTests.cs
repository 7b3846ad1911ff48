/*
 * Drives each puzzle mechanic with simulated taps, drags, holds and multi-touch, then checks board
 * state and the Game._checkFalse and _checkComplete flags. Most tests build a small scene in a
 * callback passed to Level or Play. Level records the new root in the static Root field before
 * that callback runs, so setup code can parent objects under it. Host.Run is called between steps
 * to give delayed reactions, such as resets and reshuffles, time to happen before the next
 * assertion.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;
using static Scenes;

public class MechanicsTests : GameTest
{
    /// <summary>
    /// Shared by every setup callback. Each Level call overwrites it, and RabbitGame sets it
    /// directly. Helpers that parent objects under Root must only run while the current level is
    /// being built.
    /// </summary>
    static Transform Root;

    /// <summary>Plays a level whose root holds T, filled in by build.</summary>
    static T Level<T>(Action<T> build) where T : Component
    {
        // Root is assigned before build is called, because the callbacks read Root while
        // configuring the component. Play receives the root GameObject, not the component.
        return Play<T>(() => { GameObject root = New("Level"); Root = root.transform; build(root.AddComponent<T>()); return root; });
    }

    static Vector2 Pos(GameObject g) { return g.transform.position; }
    static Vector2 At(float x, float y) { return new Vector2(x, y); }
    /// <summary>
    /// Replaces the whole touch list with one touch per world point, converted to screen space
    /// through the main camera. Calling it with no arguments clears every touch.
    /// </summary>
    static void Fingers(params Vector2[] world) { Input.touches = world.Select(w => new Touch { position = Camera.main.WorldToScreenPoint(w) }).ToArray(); }
    static void Clicks(params string[] buttons) { foreach (string b in buttons) Click(Find<Button>(b)); }
    /// <summary>
    /// Press, advance time, release. The hold length is what the level measures; in the rabbit test
    /// it sets how high the jump goes.
    /// </summary>
    static void Hold(Vector2 world, float seconds) { Press(world); Host.Run(seconds); Release(); }
    static void Taps(params GameObject[] things) { foreach (GameObject g in things) Tap(Pos(g)); }

    [Fact]
    public void TictactoeMarksLinesResetsAndTakesPairs()
    {
        var t = Level<Tictactoe>(g =>
        {
            Root.gameObject.AddComponent<LineRenderer>();
            // Cells are laid out row by row: cell k sits at x = k%3-1, y = 1-k/3. So C0 is
            // top-left at (-1,1), C4 is the centre and C8 is bottom-right at (1,-1).
            for (int k = 0; k < 9; k++) Thing("C" + k, Root, k % 3 - 1, 1 - k / 3, false).GetComponent<SpriteRenderer>().enabled = false;
            g._spO = Blank(); g._spX = Blank();
            // Cells 2, 5, 6 and 7 form the group that the two-finger step below relies on.
            g.GroupSameTimeClick = new[] { 2, 5, 6, 7 }.Select(k => Root.GetChild(k).gameObject).ToArray();
        });
        var line = t.GetComponent<LineRenderer>();
        // Flattens _nameDraws row by row and prints empty cells as '-'. So "XXX--O-OO" has X
        // across the top row and O in cells 5, 7 and 8.
        Func<string> board = () => string.Concat(t._nameDraws.Cast<string>().Select(s => s ?? "-"));
        Func<int, Vector2> cell = k => At(k % 3 - 1, 1 - k / 3);
        // After these five taps the top row holds three X, which must count as a loss. _checkFalse
        // is set, and the red line runs from cell 0 to cell 2.
        foreach (int k in new[] { 8, 0, 7, 5, 4 }) Tap(cell(k));
        Assert.Equal("XXX--O-OO", board());
        Assert.True(Game._checkFalse && line.enabled && line.material.color == Color.red);
        Assert.Equal((cell(0), cell(2)), ((Vector2)line.GetPosition(0), (Vector2)line.GetPosition(1)));
        // Half a second later the board is empty again and the line is hidden.
        Host.Run(0.5f);
        Assert.Equal("---------", board());
        Assert.False(line.enabled);
        // The second round must end on the anti-diagonal, with the line drawn from cell 2 to cell
        // 6.
        foreach (int k in new[] { 0, 3, 5, 7 }) Tap(cell(k));
        Assert.Equal((cell(2), cell(6)), ((Vector2)line.GetPosition(0), (Vector2)line.GetPosition(1)));
        Host.Run(0.6f);

        // With fingers resting on cells 5 and 2 of the group, a single tap off the board at (0,-3)
        // must place O in both cells at once.
        Fingers(cell(5), cell(2));
        Tap(At(0, -3));
        Assert.Equal("--O--O---", board());
        // Touches are cleared first so that the tap on cell 8 is handled alone. It completes the
        // right column 2-5-8 and turns the line blue.
        Fingers();
        Tap(cell(8));
        Assert.Equal("X-O--O--O", board());
        Assert.True(Game._checkComplete && line.material.color.b == 1);
    }

    [Fact]
    public void WhackAMoleMovesOnUntilDroppedOnHammer()
    {
        var w = Level<WhackAMole>(g =>
        {
            // The two holes mirror each other at x = -1 and x = 1. A mole moved to the other hole
            // therefore has its x negated.
            g._arrHole = new[] { Thing("H0", Root, -1, -2, false), Thing("H1", Root, 1, -2, false) };
            g._hammer = Thing("Hammer", Root, 0, 2, false);
            g._mole = Thing("Mole", Root, 0, 0);
            g._mole.AddComponent<AnswerManagers>()._isSavePos = false;
        });
        Host.Run(1f);
        Vector2 mole = Pos(w._mole);
        // Dropping the mole at the origin, away from the hammer, sends it to the opposite hole
        // without completing the level.
        Drag(mole, Vector2.zero);
        Assert.Equal(-mole.x, Pos(w._mole).x);
        Assert.False(Game._checkComplete);
        Host.Run(1f);
        // Only a drop onto the hammer's position completes the level.
        Drag(Pos(w._mole), Pos(w._hammer));
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void RabbitJumpsFallsAndReachesCarrot()
    {
        var r = Play<RabbitGame>(() =>
        {
            Root = New("Level").transform;
            // The ground is scaled to three units wide under the rabbit, so the rabbit rests at
            // the origin.
            Thing("Ground", Root, 0, -1).transform.localScale = new Vector3(3, 1, 1);
            GameObject rabbit = Thing("Rabbit", Root, 0, 0);
            rabbit.AddComponent<Rigidbody2D>();
            var g = rabbit.AddComponent<RabbitGame>();
            g._rabbit = rabbit;
            g._carrot = Thing("Carrot", Root, 1, 0, false);
            // The three buttons sit at x = -1, 0 and 1 on y = -4, which are the points held below
            // for Btn_Prev, Btn_Next and Btn_Jump.
            Thing("Btn_Prev", Root, -1, -4); Thing("Btn_Next", Root, 0, -4); Thing("Btn_Jump", Root, 1, -4);
            return Root.gameObject;
        });
        // Each 0.3 s hold on Btn_Jump must lift the rabbit to between 0.5 and 1.3 units. One
        // second later it is back near the origin. Doing this twice shows the jump can repeat.
        for (int i = 0; i < 2; i++)
        {
            Hold(At(1, -4), 0.3f);
            Assert.InRange(Pos(r._rabbit).y, 0.5f, 1.3f);
            Host.Run(1f);
            Near(Vector2.zero, Pos(r._rabbit));
        }
        // Holding Btn_Prev for 2.2 s must set _checkFalse within 0.8 s. Another 0.5 s later the
        // rabbit is back at the origin.
        Hold(At(-1, -4), 2.2f);
        Host.Run(0.8f);
        Assert.True(Game._checkFalse);
        Host.Run(0.5f);
        Near(Vector2.zero, Pos(r._rabbit));
        // A 0.6 s hold on Btn_Next reaches the carrot at (1,0) and completes the level.
        Hold(At(0, -4), 0.6f);
        Assert.True(Game._checkComplete);
    }

    /// <summary>
    /// Three answers at x = -1, 0 and 1 carry the values 2, 0 and 1. _maxCount is 3 in ordered mode
    /// and 6 otherwise.
    /// </summary>
    static CountNumber Count(bool inOrder)
    {
        return Level<CountNumber>(g =>
        {
            g._isClickInTheOrder = inOrder;
            g._listAnswer = New("List", Root);
            g._arrObjectDone = new[] { -1, 0, 1 }.Select(x => Thing("A" + x, g._listAnswer.transform, x, 0)).ToArray();
            g._arrValueObjectDone = new[] { 2, 0, 1 };
            g._maxCount = inOrder ? 3 : 6;
            g.Btn_Ok = Thing("Ok", Root, 0, -2);
        });
    }

    [Fact]
    public void CountInOrderRightOrWrongAndRestart()
    {
        var c = Count(true);
        GameObject[] a = c._arrObjectDone;
        Text[] counts = UiControllers.Instance._arrTextShowCountNum;
        // The first tap shows count label 0 at the tapped answer's screen position.
        Taps(a[1]);
        Assert.True(counts[0].gameObject.activeSelf);
        Near(Camera.main.WorldToScreenPoint(Pos(a[1])), counts[0].transform.position);
        // After a[1], tapping a[0] is accepted, but a[2] sets _checkFalse.
        Taps(a[0]);
        Assert.False(Game._checkFalse);
        Taps(a[2]);
        Assert.True(Game._checkFalse);
        Host.Run(0.5f);
        Assert.False(counts[0].gameObject.activeSelf);
        // Half a second after the failure the labels are hidden. Tapping a[0] and then a[1]
        // completes the level.
        Taps(a[0], a[1]);
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void CountToValueThenOk()
    {
        var c = Count(false);
        GameObject[] a = c._arrObjectDone;
        // Pressing Ok after one tap is rejected.
        Taps(a[0], c.Btn_Ok);
        Assert.True(Game._checkFalse);
        Host.Run(0.5f);
        // Tapping a[0] and a[2] and pressing Ok still does not complete the level.
        Taps(a[0], a[2], c.Btn_Ok);
        Assert.False(Game._checkComplete);
        Host.Run(0.5f);
        // Repeating a[0] after a[2] before pressing Ok is the sequence that completes the level.
        Taps(a[0], a[2], a[0], c.Btn_Ok);
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void RandomAnswersShuffleAndReshuffleAfterWrong()
    {
        var r = Level<RandomAnswers>(g =>
        {
            g._listAnswer = New("List", Root);
            foreach (int x in new[] { -1, 0, 1 }) Thing("A" + x, g._listAnswer.transform, x, 0);
        });
        Transform list = r._listAnswer.transform;
        Func<float[]> xs = () => Enumerable.Range(0, 3).Select(i => list.GetChild(i).position.x).ToArray();
        // Children keep the same three spots, only permuted. Under this run's random state the
        // first child starts at x = 1.
        Assert.Equal(new float[] { -1, 0, 1 }, xs().OrderBy(x => x));
        Assert.Equal(1, xs()[0]);
        // The wrong-answer effect clears _checkFalse within 0.4 s, but the order still holds at
        // that point. Only by 0.6 s has it been reshuffled.
        Game.EffectCheck(false);
        Host.Run(0.4f);
        Assert.False(Game._checkFalse);
        Assert.Equal(1, xs()[0]);
        Host.Run(0.2f);
        Assert.NotEqual(1, xs()[0]);
        Assert.Equal(new float[] { -1, 0, 1 }, xs().OrderBy(x => x));
        // The query is lazy. The ten resets to home spots and the InIt calls run only when
        // Distinct().Count() enumerates it. All three spots must then occur for the first child.
        var firstAnswerSpots = Enumerable.Range(0, 10).Select(k =>
        {
            for (int i = 0; i < 3; i++) list.GetChild(i).position = At(i - 1, 0);
            r.InIt();
            return xs()[0];
        });
        Assert.Equal(3, firstAnswerSpots.Distinct().Count());
    }

    [Fact]
    public void BtnProcess1StepsClampsAndClears()
    {
        // Uses the first prepared level scene instead of building one.
        var p = Play<BtnProcess_1>(Levels[0]);
        Transform prev = Find<Button>("Prev").transform;
        // Clicking Prev at 0 must leave the display at 0 and the button's scale at 1.2.
        prev.localScale = Vector3.one * 1.2f;
        Clicks("Prev");
        Assert.Equal("0", p._txtShowNum.text);
        Assert.Equal(Vector3.one * 1.2f, prev.localScale);
        // Three clicks on Next step the display from 0 to 3. Clear then resets it, so pressing Ok
        // on 0 counts as wrong.
        Clicks("Next", "Next", "Next");
        Assert.Equal("3", p._txtShowNum.text);
        Clicks("Clear", "Ok");
        Assert.Equal("0", p._txtShowNum.text);
        Assert.True(Game._checkFalse);
    }

    [Fact]
    public void BtnProcess2TypedAnswer()
    {
        var p = Level<BtnProcess_2>(g =>
        {
            g._strAnswer = "Paris";
            g._editText = Ui("Edit", Root, 300, 500, typeof(InputField)).GetComponent<InputField>();
            Btn("Ok", Root).onClick.AddListener(g.Btn_Ok);
        });
        // Against the answer "Paris", the all-capital entry must be rejected and the all-lowercase
        // one accepted.
        p._editText.text = "PARIS";
        Clicks("Ok");
        Assert.True(Game._checkFalse);
        p._editText.text = "paris";
        Clicks("Ok");
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void BtnProcess3DigitsByName()
    {
        var p = Level<BtnProcess_3>(g =>
        {
            g._numAnswer = 42;
            g._txtShowNum = Label("Show", Root, 300, 600, "0");
            g._question = New("Question", Root);
            (g._answer = New("Answer", Root)).SetActive(false);
            foreach (string n in new[] { "0", "1", "2", "4" }) Btn(n, Root).onClick.AddListener(g.Btn_Number);
            Btn("Ok", Root).onClick.AddListener(g.Btn_Ok);
        });
        // Digits are taken from the button names. A leading 0 on an empty display is dropped, so
        // 0, 4, 1 shows "41".
        Clicks("0", "4", "1");
        Assert.Equal("41", p._txtShowNum.text);
        Clicks("Ok");
        Assert.True(Game._checkFalse);
        Assert.Equal("0", p._txtShowNum.text);
        // A wrong Ok resets the display to "0". The right answer 42 hides the question and shows
        // the answer.
        Clicks("4", "2", "Ok");
        Assert.True(Game._checkComplete);
        Assert.False(p._question.activeSelf);
        Assert.True(p._answer.activeSelf);
    }

    [Fact]
    public void BtnProcess4PicksOption()
    {
        var p = Level<BtnProcess_4>(g =>
        {
            g._strAnswer = "B";
            g._answer = new[] { "A", "B" };
            g._txtShow = new[] { Label("L0", Root, 200, 300), Label("L1", Root, 400, 300) };
            Btn("Opt0", Root).onClick.AddListener(() => g.Btn_Ok(0));
            Btn("Opt1", Root).onClick.AddListener(() => g.Btn_Ok(1));
        });
        // Choosing the wrong option reveals the right text "B" in label 1. It also places the
        // wrong-answer effect over the chosen label at (200,300).
        Clicks("Opt0");
        Assert.Equal("B", p._txtShow[1].text);
        Assert.True(Game._checkFalse);
        Near(At(200, 300), GameObject.Find("EffectWrong(Clone)").transform.position);
        Clicks("Opt1");
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void FindObjectsEachOnce()
    {
        var f = Level<FindObjects>(g =>
        {
            g._arrObject = new[] { Thing("F0", Root, -1, 0), Thing("F1", Root, 1, 0) };
            foreach (GameObject o in g._arrObject) Thing("Mark", o.transform, 0, 3, false).SetActive(false);
            g._arrObjectShowTop = new GameObject[0];
        });
        // Tapping F0 twice counts once and shows its Mark child. The single F1 tap then completes
        // the level.
        Tap(At(-1, 0));
        Tap(At(-1, 0));
        Assert.True(f._arrObject[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, f._numObject);
        Tap(At(1, 0));
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void CigaretteFadesInFiveClicks()
    {
        // Four taps are not enough. The fifth fades the sprite below 0.01 alpha and completes the
        // level.
        var c = Play<Cigarette>(() => { GameObject g = Thing("Cigarette", null, 0, 0); g.AddComponent<Cigarette>(); return g; });
        for (int i = 0; i < 4; i++) Tap(Vector2.zero);
        Assert.False(Game._checkComplete);
        Tap(Vector2.zero);
        Assert.True(c.GetComponent<SpriteRenderer>().color.a < 0.01f);
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void WireConnectedByTwoFingers()
    {
        Level<WireConnection>(g => { g._firstWire = Thing("W1", Root, -1, 0, false); g._secondWire = Thing("W2", Root, 1, 2, false); });
        // One finger holds W2 at (1,2) while the other is off W1, so pressing is not enough.
        Fingers(At(1, 2), At(0, 0));
        Press(At(1, 2));
        Assert.False(Game._checkComplete);
        // Moving the second finger onto W1 at (-1,0) completes the level on the next frame.
        Fingers(At(1, 2), At(-1, 0));
        Host.Frame();
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void PegJumpsOverPeg()
    {
        var t = Level<Test>(g =>
        {
            g._maxValue = 5;
            g._base = Host.Prefab(Thing("Base", null, 0, 0, false));
            GameObject peg = Thing("Peg", null, 0, 0);
            peg.AddComponent<AnswerManagers>();
            g._objectDone = Host.Prefab(peg);
        });
        // The asserts below are consistent with a[i,j] sitting at (i-2, j-4). For example, a[2,2]
        // is at (0,-2).
        GameObject[,] a = t._arrObject;
        Func<int> pegs = () => a.Cast<GameObject>().Count(o => o.activeSelf);
        Assert.Equal(19, pegs());
        // A drop with nothing to jump over must send the peg back to (0,-2) and leave all 19 pegs.
        Drag(At(0, -2), At(1, -4));
        Near(At(0, -2), Pos(a[2, 2]));
        Assert.Equal(19, pegs());
        // Jumping from (-1,-4) over (0,-4) to (1,-4) removes the jumped peg. That leaves 18 pegs:
        // a[1,0] and a[2,0] empty, a[3,0] filled.
        Drag(At(-1, -4), At(1, -4));
        Assert.Equal(18, pegs());
        Assert.False(a[1, 0].activeSelf || a[2, 0].activeSelf);
        Assert.True(a[3, 0].activeSelf);
    }

    [Fact]
    public void SlidingTilesInOrderShowLastTile()
    {
        var s = Level<AutoSpriteSlicer>(g =>
        {
            g._maxValue = 2;
            g._arrSprite = new[] { Blank(), Blank(), Blank(), Blank() };
            g._Sprite = Host.Prefab(Thing("Tile", null, 0, 0));
            UnityEngine.Random.InitState(2); // a shuffle that can be solved: 01 10 / 00 _
        });
        // These four taps must leave the picture unfinished, so the last tile stays hidden. The
        // tap at (0,0) then finishes it.
        foreach (Vector2 w in new[] { At(-1, 1), At(0, 1), At(-1, 1), At(-1, 0) }) Tap(w);
        Assert.False(s._arrPicture[1, 1].activeSelf);
        Tap(At(0, 0));
        Assert.True(s._arrPicture[1, 1].activeSelf);
    }

    [Fact]
    public void SlidingTilesShuffledSolvablyWithFirstTileAnywhere()
    {
        var firstTileSpots = new System.Collections.Generic.HashSet<Vector2>();
        for (int seed = 0; seed < 8; seed++)
        {
            var s = Level<AutoSpriteSlicer>(g =>
            {
                g._arrSprite = Enumerable.Range(0, 9).Select(i => Blank()).ToArray();
                g._Sprite = Host.Prefab(Thing("Tile", null, 0, 0));
                UnityEngine.Random.InitState(seed);
            });
            // Home order of the tiles read row by row; an odd number of inversions cannot be solved.
            int[] order = Enumerable.Range(0, 8).Select(s.transform.GetChild).OrderBy(t => -t.position.y).ThenBy(t => t.position.x)
                .Select(t => (t.name[0] - '0') * 3 + t.name[1] - '0').ToArray();
            // For each position j, this counts later tiles with a smaller home index. The order
            // 1,0,2,... adds one inversion for the pair (1,0). Tile names start with row then
            // column digits, so a name starting "12" gives 1*3+2 = 5.
            Assert.Equal(0, Enumerable.Range(0, 8).Sum(j => order.Skip(j).Count(k => k < order[j])) % 2);
            firstTileSpots.Add(Pos(s._arrPicture[0, 0]));
        }
        // Across eight seeds, tile [0,0] must land in more than one spot.
        Assert.True(firstTileSpots.Count > 1);
    }

    [Fact]
    public void ShakeByJoltNotTilt()
    {
        Play<Transform>(() => New("Level"));
        ShakeControl s = ShakeControl.Instance;
        // Each call sets the accelerometer reading, runs a frame, then samples CheckShake.
        Func<Vector3, bool> shake = a => { Input.acceleration = a; Host.Frame(); s.CheckShake(); return s._checkShake; };
        // Sixty frames of a steady (0.5,-1) reading, which is tilt without change, never trigger.
        // One jolt to x = 3 does, and the next steady reading clears it.
        Assert.DoesNotContain(true, Enumerable.Range(0, 60).Select(i => shake(new Vector3(0.5f, -1))));
        Assert.True(shake(new Vector3(3, -1)));
        Assert.False(shake(new Vector3(0.5f, -1)));
    }
}
