/*
 * Plays the GamePlay scene end to end. A saved level is loaded, answered wrongly, then rightly,
 * and completed. Question and tip texts are looked up by level and language. An answer object and
 * the question text are dragged, pinched and pressed. Input goes through Player and Host, and the
 * checks read positions, GameControllers flags and saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void SavedLevelIsPlayedAndCompleted()
    {
        // Two copies of the first level make the saved index 1 valid; the label shows it as Lv:2.
        Scenes.Levels = new[] { Scenes.Levels[0], Scenes.Levels[0] };
        PlayerPrefs.SetInt(KeySave.levelPlay, 1);
        Host.Load("GamePlay");
        Host.Frame();
        Assert.NotNull(GameObject.Find("Level1(Clone)"));
        Assert.Equal("Lv:2", Player.Find<Text>("Level").text);
        Assert.Equal("找到正确的答案。", Player.Find<Text>("Question").text);
        Player.Click(Player.Find<Button>("Tips"));
        Assert.Equal("试着拖动物体。", Player.Find<Text>("Tips").text);
        Player.Click(Player.Find<Button>("CloseTips"));

        // Ok before any Next sets the wrong-answer flag and spawns the wrong effect; after three
        // Next clicks, Ok completes the level.
        Player.Click(Player.Find<Button>("Ok"));
        Assert.True(Game._checkFalse);
        Assert.False(Game._checkComplete);
        Assert.NotNull(GameObject.Find("EffectWrong(Clone)"));
        for (int i = 0; i < 3; i++) Player.Click(Player.Find<Button>("Next"));
        Player.Click(Player.Find<Button>("Ok"));
        Assert.True(Game._checkComplete);
        // Winning level index 1 saves 2 as the level won.
        Assert.Equal(2, PlayerPrefs.GetInt(KeySave.levelWin));
        Host.Run(1f);
        Assert.True(GameObject.Find("PanelCompleteLv").activeSelf);
        Assert.Null(GameObject.Find("PanelGamePlay"));
    }

    [Fact]
    public void QuestionsFollowLevelAndLanguage()
    {
        var file = new GameObject("File").AddComponent<FileControl>();
        Assert.Equal("1 + 2 等于几？", file.GetQuestion(1));
        Assert.Equal("按三次加号，再按确定。", file.GetTips(1));
        // A level with no entry gives null for both texts.
        Assert.Null(file.GetQuestion(99));
        Assert.Null(file.GetTips(99));
        // The language setting is read by a FileControl created after it is set.
        PlayerPrefs.SetInt(KeySave.KeyLanguage, 1);
        file = new GameObject("File").AddComponent<FileControl>();
        Assert.Equal("1 + 2 kaç eder?", file.GetQuestion(1));
        Assert.Equal("Artıya üç kez, sonra Tamam'a basın.", file.GetTips(1));
    }

    /// <summary>
    /// A level root with one AnswerManagers at the origin, which Play then finds as the first in
    /// the clone.
    /// </summary>
    static GameObject AnswerLevel()
    {
        GameObject level = Scenes.New("Level");
        Scenes.Thing("Answer", level.transform, 0, 0).AddComponent<AnswerManagers>();
        return level;
    }

    [Fact]
    public void AnswerFollowsPointerAndGlidesBack()
    {
        var answer = Play<AnswerManagers>(AnswerLevel);
        Player.Press(Vector2.zero);
        Player.MoveTo(new Vector2(1, 2));
        Near(new Vector2(1, 2), answer.transform.position);
        // With _isSavePos on, the answer glides back to its start within 1 s of release; with it
        // off, the answer stays where it was dropped.
        Player.Release();
        Host.Run(1f);
        Near(Vector2.zero, answer.transform.position);

        answer._isSavePos = false;
        Player.Drag(Vector2.zero, new Vector2(1, 0));
        Host.Run(1f);
        Near(new Vector2(1, 0), answer.transform.position);
        // _stopDrag blocks the drag, and no drag here completes the level.
        Game._stopDrag = true;
        Player.Drag(new Vector2(1, 0), new Vector2(2, 2));
        Near(new Vector2(1, 0), answer.transform.position);
        Assert.False(Game._checkComplete);
    }

    [Fact]
    public void AnswerPinchedUpToMaxScaleAndRightWhenPressed()
    {
        var answer = Play<AnswerManagers>(AnswerLevel);
        Player.Press(Vector2.zero);
        // Two touches spread from 10 to 300 pixels apart, one step per frame; the scale stops
        // exactly at _maxScale.
        for (int d = 10; d <= 300; d += 10)
        {
            Input.touches = new[] { new Touch { position = new Vector2(300, 500) }, new Touch { position = new Vector2(300 + d, 500) } };
            Host.Frame();
        }
        Assert.Equal(answer._maxScale, answer.transform.localScale.x);
        Input.touches = new Touch[0];
        Player.Release();
        Assert.False(Game._checkComplete);
        answer._isRight = true;
        Player.Tap(Vector2.zero);
        Assert.True(Game._checkComplete);
    }

    [Fact]
    public void QuestionTextDraggedWhenAllowedAndRightWhenPressed()
    {
        Host.Load("GamePlay");
        Host.Frame();
        UiControllers ui = UiControllers.Instance;
        Assert.All(ui._arrTextShowCountNum, t => Assert.False(t.gameObject.activeSelf));
        // World (0, 3.8) lies over the question text. The text's screen position follows x = 300 +
        // 100·wx and y = 500 + 100·wy, so 3.8 gives 880 and (-1, 1) gives (200, 600).
        Vector2 question = new Vector2(0, 3.8f);
        // Before CanDrag_TxtQuestion(true), a drag leaves the text in place.
        Player.Drag(question, Vector2.zero);
        Near(new Vector2(300, 880), ui.txt_Question.transform.position);
        ui.CanDrag_TxtQuestion(true);
        Player.Drag(question, new Vector2(-1, 1));
        Near(new Vector2(200, 600), ui.txt_Question.transform.position);
        ui.txt_Question.transform.localScale = Vector3.one * 2;
        // Turning dragging off resets the text's scale to one and blocks the next drag.
        ui.CanDrag_TxtQuestion(false);
        Assert.Equal(Vector3.one, ui.txt_Question.transform.localScale);
        Player.Drag(new Vector2(-1, 1), question);
        Near(new Vector2(200, 600), ui.txt_Question.transform.position);
        Assert.False(Game._checkComplete);
        // After CheckClickUiRight(true), a tap on the text completes the level.
        ui.CheckClickUiRight(true);
        Player.Tap(new Vector2(-1, 1));
        Assert.True(Game._checkComplete);
    }
}
