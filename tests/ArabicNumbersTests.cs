/*
 * Checks the fruit-catching number game: a digit is shown and spoken, three of the ten digit
 * fruits drop, and the king must catch that digit's fruit. Game wires every field CatchFruit,
 * Fruit and CatchKing use, with the fruits, the sweat and flower marks and both judge signs
 * starting inactive. Dropped finds the fruits in play by activeSelf and sorts them by x, so tests
 * read them lane by lane. The tests cover right, wrong and missed catches, the win, the order
 * CatchConfig deals rounds in, and moving the king by keys, mouse and sensor.
 */
using System.Collections.Generic;
using System.Linq;
using ArabicNumbers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArabicNumbersTests : EngineTest
{
    private static GameObject Game()
    {
        GameObject game = Host.Prefab("game");
        CatchFruit catchFruit = game.AddComponent<CatchFruit>();
        catchFruit.correctNum = Add<Text>(game, "num");
        // Fruit i stands for digit i, so fruits[digit] is the one to catch.
        catchFruit.fruits = Enumerable.Range(0, 10).Select(i => Add<Animator>(game, i.ToString(), false).gameObject.AddComponent<Fruit>()).ToArray();
        foreach (Fruit fruit in catchFruit.fruits)
        {
            fruit.catchFruit = catchFruit;
        }
        catchFruit.king = Add<Animator>(game, "king").gameObject.AddComponent<CatchKing>();
        catchFruit.king.catchFruit = catchFruit;
        catchFruit.king.sweat = Obj(game, "sweat", false);
        catchFruit.king.flower = Obj(game, "flower", false);
        catchFruit.king.text = Add<Text>(game, "feet");
        catchFruit.judge = new[] { Obj(game, "right", false), Obj(game, "wrong", false) };
        catchFruit.win = Host.Prefab("win");
        catchFruit.numClip = Clips(10);
        catchFruit.backClip = Clips(5);
        return game;
    }

    private static Fruit[] Dropped(CatchFruit game)
    {
        return game.fruits.Where(f => f.gameObject.activeSelf).OrderBy(f => f.transform.localPosition.x).ToArray();
    }

    [Fact]
    public void TwentyRightCatchesWinTheGame()
    {
        dynamic menu = Menu<MenuArabic>(Game());
        menu.Select(12);
        Host.Frame();
        CatchFruit game = Live<CatchFruit>();
        int digit = int.Parse(game.correctNum.text);
        // The round's first sound is the clip of the shown digit.
        Assert.Same(game.numClip[digit], audio.oneShots.Last());
        Fruit[] dropped = Dropped(game);
        // The three dropped fruits sit in lanes at -320, 0 and 320.
        Assert.Equal(new float[] { -320, 0, 320 }, dropped.Select(f => f.transform.localPosition.x));
        Assert.Contains(game.fruits[digit], dropped);
        Host.Run(3);
        Assert.All(dropped, f => Assert.Equal(1, f.GetComponent<Animator>().GetInteger("State")));

        // A wrong catch shows the wrong sign and the sweat and keeps the same digit.
        Trigger(game.king, dropped.First(f => f != game.fruits[digit]));
        Assert.True(game.judge[1].activeSelf && game.king.sweat.activeSelf);
        Assert.Equal(digit.ToString(), game.correctNum.text);
        Host.Run(2);
        Assert.False(game.judge[1].activeSelf);
        // Two seconds on, the sign is gone and the fruits restart at State 0, reaching State 1
        // again a second later.
        Assert.All(Dropped(game), f => Assert.Equal(0, f.GetComponent<Animator>().GetInteger("State")));
        Host.Run(1);
        Assert.All(Dropped(game), f => Assert.Equal(1, f.GetComponent<Animator>().GetInteger("State")));
        for (int i = 0; i < 20; i++)
        {
            // Twenty right catches, each read from the digit shown at that moment.
            Trigger(game.king, game.fruits[int.Parse(game.correctNum.text)]);
            Assert.True(game.judge[0].activeSelf && game.king.flower.activeSelf);
        }
        Host.Run(1.9f);
        // The win scene is not up 1.9 seconds after the last catch, but is at 2.
        Assert.DoesNotContain(Host.Find<Transform>(), t => t.name == "win(Clone)");
        Host.Run(0.1f);
        AssertWon(game);

        game.Return();
        AssertReturned<CatchFruit>(game.backClip[4]);
        Assert.Same(game.backClip[3], audio.oneShots.Last());
    }

    [Fact]
    public void QueueRepeatsAfterAWrongCatchAndEndsWithNull()
    {
        CatchConfig config = new CatchConfig();
        OneCatch first = config.GetCatch(false);
        // Asked again with false, the config gives the same digit, as a round repeats after a
        // wrong catch.
        Assert.Equal(first.CorrectNumber, config.GetCatch(false).CorrectNumber);
        List<int> asked = new List<int> { first.CorrectNumber };
        for (OneCatch one = config.GetCatch(true); one != null; one = config.GetCatch(true))
        {
            Assert.Equal(3, one.RandomNumber.Distinct().Count());
            Assert.Contains(one.CorrectNumber, one.RandomNumber);
            asked.Add(one.CorrectNumber);
        }
        // With the first catch, the digits asked come to 20: each of 0 to 9 exactly twice.
        Assert.Equal(Enumerable.Range(0, 10).SelectMany(d => new[] { d, d }), asked.OrderBy(d => d));
        // Every digit, 9 too, is dealt as a wrong fruit.
        IEnumerable<OneCatch> rounds = Enumerable.Range(0, 200).Select(i => new CatchConfig().GetCatch(false));
        Assert.Equal(Enumerable.Range(0, 10), rounds.SelectMany(c => c.RandomNumber.Where(n => n != c.CorrectNumber)).Distinct().OrderBy(d => d));
    }

    [Fact]
    public void ThirdMissRestartsTheRound()
    {
        Object.Instantiate(Game());
        Host.Frame();
        CatchFruit game = Live<CatchFruit>();
        string digit = game.correctNum.text;
        int shots = audio.oneShots.Count;
        foreach (Fruit fruit in Dropped(game))
        {
            Assert.Equal(shots, audio.oneShots.Count);
            // Each fruit is moved to y -941 before its EndDown, and no sound plays until all three
            // are missed.
            fruit.transform.localPosition = new Vector3(fruit.transform.localPosition.x, -941);
            fruit.gameObject.SendMessage("EndDown");
        }
        // After the third miss three fruits are in play again, with the same digit and one new
        // sound.
        Assert.Equal(3, Dropped(game).Length);
        Assert.Equal(digit, game.correctNum.text);
        Assert.Equal(shots + 1, audio.oneShots.Count);
    }

    [Fact]
    public void KingMovesWithKeysDragAndSensor()
    {
        sensor.IsAvailable = true;
        Object.Instantiate(Game());
        Host.Frame();
        Transform king = Live<CatchKing>().transform;
        Input.SetKey(KeyCode.D, true);
        Host.Frame();
        // One frame with D held moves the king 8 to the right.
        Assert.Equal(8, king.position.x);
        Host.Run(2);
        // Held two seconds more, it stops at Screen.width / 2 - 200, which is 312 at the default
        // width of 1024.
        Assert.Equal(Screen.width / 2 - 200, king.position.x);
        Input.SetKey(KeyCode.D, false);

        Input.SetMouseButton(0, true);
        Input.mousePosition = new Vector3(600, 300);
        king.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(500, 100);
        Host.Frame();
        // The king follows only the mouse's -100 in x, from 312 to 212, while its y stays 0.
        Assert.Equal(new Vector3(Screen.width / 2 - 300, 0), king.position);

        sensor.SendFrame(Pose(0, 0, spineX: 0.5f));
        // A spine pose at x 0.5 puts the king at x 320.
        Assert.Equal(320, king.position.x);
    }
}
