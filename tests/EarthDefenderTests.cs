/*
 * Checks the running game: items pass the king, rubbish is collected and useful things are to be
 * jumped over, and at the end the king pushes the trash can and wins. Game builds the scene: a
 * trash can at x 900, the king with its shadow Animator, one item whose sprites cover six rubbish
 * and five useful names, a 3000-wide scrolling background and a 540-wide progress bar whose small
 * king starts at -270. The tests touch items with Trigger and check stars, crows, score and
 * sounds, then check that Space, mouse, touch and a rising spine each start exactly one jump.
 */
using System.Collections.Generic;
using System.Linq;
using EarthDefender;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EarthDefenderTests : EngineTest
{
    private static readonly string[] RubbishNames = { "垃圾袋", "汽水罐", "苹果芯", "饭盒", "香蕉皮", "鱼骨" };

    private static GameObject Game()
    {
        GameObject game = Host.Prefab("game");
        Parkour parkour = game.AddComponent<Parkour>();
        parkour.scoreText = Add<Text>(game, "score");
        parkour.winScene = Host.Prefab("win");
        parkour.menuMusic = new AudioClip();
        parkour.errSound = new AudioClip();
        Trash trash = Add<Animator>(game, "垃圾桶").gameObject.AddComponent<Trash>();
        trash.transform.localPosition = new Vector3(900, 0);
        King king = Add<Animator>(game, "King").gameObject.AddComponent<King>();
        king.shaderAnimator = Add<Animator>(game, "shadow");
        king.trash = trash;
        king.jumpSound = new AudioClip();
        Rubbish item = Add<Image>(game, "item").gameObject.AddComponent<Rubbish>();
        item.gameObject.AddComponent<BoxCollider2D>();
        item.transform.localPosition = new Vector3(800, 100);
        item.parkour = parkour;
        item.starts = Obj(game, "stars", false);
        item.wuya = Obj(game, "crow", false);
        item.rubbishSprite = Sprites(RubbishNames.Concat(new[] { "书包", "花盆", "蛋糕", "衣服", "闹钟" }).ToArray());
        Image background = Add<Image>(game, "background");
        background.sprite = new Sprite { rect = new Rect { width = 3000 } };
        background.gameObject.AddComponent<RepeatBackgournd>().speed = 1;
        ProgressBar bar = Add<ProgressBar>(game, "bar");
        bar.parkour = parkour;
        bar.king = Obj(game, "small king").transform;
        bar.king.localPosition = new Vector3(-270, 0);
        bar.finishBar = Add<RectTransform>(game, "finish").gameObject;
        bar.finishBar.GetComponent<RectTransform>().rect = new Rect { width = 540 };
        bar.finishBar.AddComponent<Image>();
        return game;
    }

    [Fact]
    public void RunPassesTwentySevenItemsAndEndsPushingTheTrashCan()
    {
        sensor.IsAvailable = true;
        dynamic menu = Menu<MenuEarthDefender>(Game());
        menu.Select(12);
        Parkour parkour = Live<Parkour>();
        King king = Live<King>();
        Transform smallKing = Live<ProgressBar>().king;
        List<Rubbish> seen = new List<Rubbish>();
        bool jumpedOver = false;
        // Runs until 27 distinct items have passed, for at most 10000 frames; clones are skipped,
        // and each item must carry its sprite's name.
        for (int frame = 0; frame < 10000 && seen.Count < 27; frame++)
        {
            Host.Frame();
            foreach (Rubbish item in Host.Find<Rubbish>().Where(r => !r.name.EndsWith("(Clone)") && !seen.Contains(r)))
            {
                seen.Add(item);
                Assert.Equal(item.name, item.GetComponent<Image>().sprite.name);
                bool rubbish = RubbishNames.Contains(item.name);
                if (!rubbish && !jumpedOver)
                {
                    // The king jumps over the first useful thing: they never touch.
                    jumpedOver = true;
                    continue;
                }
                Trigger(item, king);
                Assert.Equal(rubbish, item.starts.activeSelf);
                Assert.Equal(!rubbish, item.wuya.activeSelf);
                // The marks are hidden again so the next item's check starts clean.
                item.starts.SetActive(false);
                item.wuya.SetActive(false);
            }
        }
        // Of the 27 items 12 are rubbish, so the score reads 12; of the 15 useful ones, one was
        // jumped over and 14 touched, each playing errSound.
        Assert.Equal(12, seen.Count(r => RubbishNames.Contains(r.name)));
        Assert.Equal("12", parkour.scoreText.text);
        Assert.Equal(14, audio.oneShots.Count(c => c == parkour.errSound));

        // The king jumps until the trash can has come to 150 or less.
        Transform trash = Live<Trash>().transform;
        Input.SetKey(KeyCode.Space, true);
        for (int frame = 0; frame < 1000 && trash.position.x > 150; frame++)
        {
            // Ending each jump lets the held Space start the next, and Status stays 1 while the
            // trash can is beyond 150.
            king.gameObject.SendMessage("EndJumpAnimation");
            Host.Frame();
            Assert.Equal(trash.position.x > 150 ? 1 : 0, king.GetComponent<Animator>().GetInteger("Status"));
        }
        Assert.True(trash.position.x <= 150);
        // The small king has gone from -270 to 270, the finish bar's 540 width, and the bar is
        // fully filled.
        Assert.Equal((270f, 1f), (smallKing.localPosition.x, Live<ProgressBar>().finishBar.GetComponent<Image>().fillAmount));
        // Staying against the trash can sets Status 2, halts the can and stops every background.
        Trigger(king, trash, "OnTriggerStay2D");
        Assert.Equal(2, king.GetComponent<Animator>().GetInteger("Status"));
        float stopped = trash.position.x;
        Host.Frame();
        Assert.Equal(stopped, trash.position.x);
        Assert.All(Host.Find<RepeatBackgournd>(), b => Assert.Equal(0, b.speed));
        // The push shows the can's animation, and the animation's end wins the game.
        king.gameObject.SendMessage("PushRubbish");
        Assert.True(trash.GetComponent<Animator>().GetBool("Show"));
        trash.gameObject.SendMessage("EndAnimation");
        AssertWon(parkour);

        parkour.Return();
        AssertReturned<Parkour>(parkour.menuMusic);
    }

    [Fact]
    public void KingJumpsAgainOnlyAfterTheJumpEnds()
    {
        sensor.IsAvailable = true;
        Object.Instantiate(Game());
        Host.Frame();
        King king = Live<King>();
        Animator animator = king.GetComponent<Animator>();
        Input.SetKey(KeyCode.Space, true);
        Host.Run(0.1f);
        Input.SetKey(KeyCode.Space, false);
        Assert.Equal(1, animator.GetInteger("Status"));
        // Space held for 0.1 seconds starts one jump with one sound.
        Assert.Single(audio.oneShots, king.jumpSound);
        king.gameObject.SendMessage("EndJumpAnimation");
        Assert.Equal(0, animator.GetInteger("Status"));
        // A mouse press, a touch and a spine rising 0.1 each start one more jump once the previous
        // one is ended, four sounds in all.
        Input.SetMouseButton(0, true);
        Host.Frame();
        king.gameObject.SendMessage("EndJumpAnimation");
        Input.touches.Add(new Touch());
        Host.Frame();
        Input.touches.Clear();
        king.gameObject.SendMessage("EndJumpAnimation");
        sensor.SendFrame(Pose(0, 0));
        sensor.SendFrame(Pose(0, 0, spineY: 0.1f));
        Assert.Equal(1, animator.GetInteger("Status"));
        Assert.Equal(4, audio.oneShots.Count(c => c == king.jumpSound));
    }
}
