/*
 * Checks the toothbrush lesson. The cursor takes the brush, the paste, the cup and the towel in
 * that order, and any item out of turn is ignored. Between the paste and the cup comes a fight in
 * which the brush must clear nine bugs one by one. The tests also check the help texts and the win
 * after the towel, and how the hand, mouse and touch move the cursor and the brush.
 */
using System.Linq;
using Toothbrush;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Brush = Toothbrush.Toothbrush;

public class ToothbrushTests : EngineTest
{
    private static GameObject Game()
    {
        GameObject game = Host.Prefab("game");
        Brush brush = game.AddComponent<Brush>();
        brush.kingAnim = Add<Animator>(game, "king");
        brush.kingAnim.gameObject.AddComponent<King>().toothbrush = brush;
        brush.yashua = Add<Animator>(game, "Yashua").gameObject;
        brush.yagao = Add<Animator>(game, "Yagao").gameObject;
        brush.shuibei = Add<Animator>(game, "Shuibei").gameObject;
        brush.maojin = Add<Animator>(game, "Maojin").gameObject;
        // Four arrows start hidden; the first is shown when the game starts.
        brush.arrows = Enumerable.Range(0, 4).Select(i => Obj(game, "arrow", false)).ToArray();
        brush.helpText = Add<Text>(game, "help");
        brush.momoBaby = Add<Animator>(game, "baby");
        brush.winScene = Host.Prefab("win");
        // Five clips. After the towel clip 3 is the last one-shot, after the return clip 1 is
        // playing, and clip 0 is the last one-shot.
        brush.clip = Clips(5);
        Fight fight = Add<Fight>(game, "fight", false);
        brush.fight = fight.gameObject;
        fight.toothbrush = brush;
        fight.yachongNumText = Add<Text>(fight.gameObject, "count");
        // Five slots, each twice among the ten, so that a slot surely comes back after its bug died.
        GameObject[] slots = Enumerable.Range(0, 5).Select(i => Add<Animator>(fight.gameObject, i.ToString(), false).gameObject).ToArray();
        fight.yachongs = slots.Concat(slots).ToArray();
        foreach (GameObject bug in slots)
        {
            Yachong yachong = bug.AddComponent<Yachong>();
            yachong.fight = fight;
            yachong.clip = Clips(2);
        }
        Add<Animator>(fight.gameObject, "brush").gameObject.AddComponent<Yashua>().audioClip = Clips(1);
        Add<Mouse>(game, "Mouse").toothbursh = brush;
        return game;
    }

    /// <summary>
    /// The cursor meets the item and the help text clears. The king's EndAnimator and one frame
    /// then bring up the next step.
    /// </summary>
    private static void Take(Brush brush, GameObject item)
    {
        Trigger(Live<Mouse>(), item.transform);
        Assert.Equal("", brush.helpText.text);
        brush.kingAnim.gameObject.SendMessage("EndAnimator");
        Host.Frame();
    }

    [Fact]
    public void FiveStepsWinTheGame()
    {
        sensor.IsAvailable = true;
        dynamic menu = Menu<MenuToothbrush>(Game());
        menu.Select(12);
        Host.Frame();
        Brush brush = Live<Brush>();
        Assert.Equal("请拿牙刷", brush.helpText.text);
        Assert.True(brush.arrows[0].activeSelf && Live<Mouse>().gameObject.activeSelf);
        Take(brush, brush.yashua);
        Assert.Equal(1, brush.kingAnim.GetInteger("Status"));
        Assert.Equal("请拿牙膏", brush.helpText.text);
        Take(brush, brush.yagao);
        Fight fight = Live<Fight>();
        Yashua yashua = Live<Yashua>();
        // The counter reads 9 down to 1, and only one bug is active at a time. The brush touching
        // it sets the brush's status to 1, and 1.2 s of contact brings the bug to status 2. After
        // Die and the brush's EndAnimator, a second later the next bug shows.
        for (int left = 9; left > 0; left--)
        {
            Assert.Equal(left.ToString(), fight.yachongNumText.text);
            Yachong bug = Host.Find<Yachong>().Single(y => y.gameObject.activeInHierarchy);
            Assert.NotEqual(2, bug.GetComponent<Animator>().GetInteger("Status"));
            Trigger(yashua, bug);
            Assert.Equal(1, yashua.GetComponent<Animator>().GetInteger("Status"));
            Trigger(bug, yashua);
            Host.Run(1.2f);
            Assert.Equal(2, bug.GetComponent<Animator>().GetInteger("Status"));
            bug.gameObject.SendMessage("Die");
            yashua.gameObject.SendMessage("EndAnimator");
            Host.Run(1);
        }
        // Clearing the ninth bug hides the fight and asks for the cup.
        Assert.False(fight.gameObject.activeSelf);
        Assert.Equal("请拿水杯", brush.helpText.text);
        Take(brush, brush.shuibei);
        Assert.Equal("请拿毛巾", brush.helpText.text);
        Take(brush, brush.maojin);
        Assert.Same(brush.clip[3], audio.oneShots.Last());
        Host.Run(3);
        AssertWon(brush);
        brush.gameObject.SendMessage("DestroySelf");
        AssertReturned<Brush>(brush.clip[1]);
        Assert.Same(brush.clip[0], audio.oneShots.Last());
    }

    [Fact]
    public void StepsKeepTheirOrderWhileCursorAndBrushFollowTheirInput()
    {
        sensor.IsAvailable = true;
        Object.Instantiate(Game());
        Host.Run(1.1f);
        Brush brush = Live<Brush>();
        Transform cursor = Live<Mouse>().transform;
        // Out-of-turn items do nothing: the help still asks for the brush, the king's status stays
        // 0 and the towel is not taken away.
        Trigger(cursor, brush.maojin.transform);
        Trigger(cursor, brush.yagao.transform);
        Host.Frame();
        Assert.Equal("请拿牙刷", brush.helpText.text);
        Assert.Equal(0, brush.kingAnim.GetInteger("Status"));
        Assert.Contains(brush.maojin.transform, Host.Find<Transform>());

        Vector3 start = cursor.localPosition;
        // From the first pose, a hand move of 0.01 m moves the cursor 30 units in x and 15 in y,
        // that is 3000 and 1500 units per metre.
        sensor.SendFrame(Pose(0, 0));
        sensor.SendFrame(Pose(0.01f, 0.01f));
        Host.Frame();
        Assert.Equal(start.x + 30, cursor.localPosition.x, 3);
        Assert.Equal(start.y + 15, cursor.localPosition.y, 3);
        // A jump of 0.14 m between frames leaves the cursor where it was.
        sensor.SendFrame(Pose(0.15f, 0.01f));
        Host.Frame();
        Assert.Equal(start.x + 30, cursor.localPosition.x, 3);

        Take(brush, brush.yashua);
        Take(brush, brush.yagao);
        Transform yashua = Live<Yashua>().transform;
        Input.SetMouseButton(0, true);
        Input.mousePosition = new Vector3(400, 300);
        Host.Frame();
        // While the button is held, the brush follows the mouse at 210 units to the right of the
        // mouse point and at z -5, with the screen centre taken as the world origin.
        Assert.Equal(new Vector3(610 - Screen.width / 2, 300 - Screen.height / 2, -5), yashua.position);
        Input.SetMouseButton(0, false);
        // A touch moves it in the same way.
        Input.touches.Add(new Touch { position = new Vector2(500, 200), phase = TouchPhase.Began });
        Host.Frame();
        Assert.Equal(new Vector3(710 - Screen.width / 2, 200 - Screen.height / 2, -5), yashua.position);
    }

    [Fact]
    public void HandCursorHidesWithoutSensor()
    {
        // Without an available sensor the hand cursor is switched off.
        Object.Instantiate(Game());
        Host.Frame();
        Assert.False(Host.Find<Mouse>().Single().gameObject.activeSelf);
    }
}
