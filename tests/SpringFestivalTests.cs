/*
 * Checks the monster lesson. Three panels each show one item, and the player picks the asked one
 * by touch or by hand: an open hand highlights the panel in front of it and a closed hand picks
 * it. Right picks play the right sound and set the baby's status to 1; wrong picks play the error
 * sound and set it to 2. Five right picks win, while a third wrong pick lets the monster take the
 * baby and leads to the reset scene and a fresh game.
 */
using System.Collections.Generic;
using System.Linq;
using SpringFestival;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;
using Xunit;

public class SpringFestivalTests : EngineTest
{
    /// <summary>
    /// The items asked for, in the order that the config gives them.
    /// </summary>
    private static readonly string[] Asked = { "春联", "门神", "春联", "门神", "鞭炮" };

    private static GameObject Game()
    {
        GameObject game = Host.Prefab("game");
        DriveMonster drive = game.AddComponent<DriveMonster>();
        drive.winScene = Host.Prefab("win");
        drive.resetScene = Obj(game, "reset", false);
        // Every panel can show every sprite, the five asked items plus eleven others, so a panel's
        // sprite name tells which item it offers.
        SelectPanel[] panels = Enumerable.Range(0, 3).Select(i => Add<Image>(game, "panel").gameObject.AddComponent<SelectPanel>()).ToArray();
        foreach (SelectPanel panel in panels)
        {
            panel.itemSprites = Sprites(Asked.Concat(new[] { "天鹅", "拖鞋", "梨子", "棒棒糖", "炸弹", "苹果", "西瓜", "路障", "金元宝", "蜗牛", "香蕉皮" }).ToArray());
            panel.highlight = Obj(panel.gameObject, "highlight", false);
        }
        drive.leftPanel = panels[0];
        drive.middlePanel = panels[1];
        drive.rightPanel = panels[2];
        drive.menuMusic = new AudioClip();
        drive.rightSound = new AudioClip();
        drive.errSound = new AudioClip();
        Baby baby = Add<Animator>(game, "baby").gameObject.AddComponent<Baby>();
        baby.clips = Clips(2);
        baby.monsterPosition = Add<Monster>(game, "monster").gameObject;
        Chunlian chunlian = Add<Chunlian>(game, "chunlian");
        // All three flashes are one shared object here.
        chunlian.flash1 = chunlian.flash2 = chunlian.flash3 = Obj(game, "flash");
        chunlian.duilian = Obj(game, "duilian", false);
        Menshen menshen = Add<Menshen>(game, "menshen");
        menshen.flash1 = Obj(game, "flash");
        menshen.menshen = Obj(game, "door gods", false);
        Add<Animator>(game, "bianpao").gameObject.AddComponent<Bianpao>();
        Add<Animator>(game, "denglong").gameObject.AddComponent<Denglong>();
        return game;
    }

    /// <summary>
    /// Panel sprite names from left to right; an index into this list is the argument that
    /// OnTouchSelect takes.
    /// </summary>
    private static List<string> Shown(DriveMonster drive)
    {
        return new[] { drive.leftPanel, drive.middlePanel, drive.rightPanel }.Select(p => p.GetComponent<Image>().sprite.name).ToList();
    }

    [Fact]
    public void FiveRightChoicesWinTheGame()
    {
        sensor.IsAvailable = true;
        dynamic menu = Menu<MenuSpringFestival>(Game());
        menu.Select(12);
        Host.Frame();
        DriveMonster drive = Live<DriveMonster>();
        Baby baby = Live<Baby>();
        // A pick in the frame the game starts plays no right sound; after a second, the wrong pick
        // below does count.
        drive.OnTouchSelect(Shown(drive).IndexOf("春联"));
        Assert.DoesNotContain(drive.rightSound, audio.oneShots);
        Host.Run(1);
        drive.OnTouchSelect(Shown(drive).FindIndex(n => n != "春联"));
        Assert.Contains(drive.errSound, audio.oneShots);
        Assert.Equal(2, baby.GetComponent<Animator>().GetInteger("Status"));
        // PlayNormal ends the baby's animation so the next status can be read.
        baby.gameObject.SendMessage("PlayNormal");
        for (int i = 0; i < Asked.Length; i++)
        {
            Host.Run(1);
            List<string> shown = Shown(drive);
            Assert.Equal(3, shown.Distinct().Count());
            // Even rounds pick by touch and odd rounds by hand.
            if (i % 2 == 0)
            {
                drive.OnTouchSelect(shown.IndexOf(Asked[i]));
            }
            else
            {
                // Example: panel index 0, 1 or 2 gives hand x -0.3, 0 or 0.3, held up at y 0.35.
                float x = (shown.IndexOf(Asked[i]) - 1) * 0.3f;
                sensor.SendFrame(Pose(x, 0.35f));
                // The open hand must light only the panel holding the asked item before the closed
                // hand picks it.
                Assert.Equal(shown.Select(n => n == Asked[i]), new[] { drive.leftPanel, drive.middlePanel, drive.rightPanel }.Select(p => p.highlight.activeSelf));
                sensor.SendFrame(Pose(x, 0.35f, HandState.Closed));
            }
            // The first pick gave no sound, so after round i there have been exactly i + 1 right
            // sounds.
            Assert.Equal(i + 1, audio.oneShots.Count(c => c == drive.rightSound));
            Assert.Equal(1, baby.GetComponent<Animator>().GetInteger("Status"));
            baby.gameObject.SendMessage("PlayNormal");
        }
        // After five right picks the couplets and door gods show and the firecrackers and lanterns
        // start; the firecrackers' EndAnimator brings the win.
        Assert.True(Live<Chunlian>().duilian.activeSelf && Live<Menshen>().menshen.activeSelf);
        Assert.True(Live<Bianpao>().GetComponent<Animator>().GetBool("Show") && Live<Denglong>().GetComponent<Animator>().GetBool("Show"));
        Live<Bianpao>().gameObject.SendMessage("EndAnimator");
        AssertWon(drive);
        drive.Return();
        AssertReturned<DriveMonster>(drive.menuMusic);
    }

    [Fact]
    public void ThirdWrongChoiceLosesTheBabyAndRestartGivesAFreshGame()
    {
        sensor.IsAvailable = true;
        dynamic menu = Menu<MenuSpringFestival>(Game());
        menu.Select(12);
        Host.Frame();
        DriveMonster drive = Live<DriveMonster>();
        Transform baby = Live<Baby>().transform;
        Transform monster = Live<Monster>().transform;
        // A wrong pick, then the right one, in rounds 0, 2 and 4: the third wrong pick is on the
        // firecrackers, and their right pick comes while the monster takes the baby.
        for (int i = 0; i < Asked.Length; i++)
        {
            Host.Run(1);
            if (i % 2 == 0)
            {
                drive.OnTouchSelect(Shown(drive).FindIndex(n => n != Asked[i]));
                baby.gameObject.SendMessage("PlayNormal");
                // Only the third wrong pick, in round 4, tips the baby 45 degrees.
                Assert.Equal(i == 4 ? 45 : 0, baby.localEulerAngles.z);
                Host.Run(1);
            }
            drive.OnTouchSelect(Shown(drive).IndexOf(Asked[i]));
            baby.gameObject.SendMessage("PlayNormal");
        }
        Assert.True(Live<Bianpao>().GetComponent<Animator>().GetBool("Show"));
        Live<Bianpao>().gameObject.SendMessage("EndAnimator");
        Assert.DoesNotContain(Host.Find<Transform>(), t => t.name == "win(Clone)");
        // The monster has moved right, holding the baby 60 units to its left.
        Assert.True(monster.position.x > 0);
        Assert.Equal(monster.position.x - 60, baby.position.x, 5.0);
        Assert.False(drive.resetScene.activeSelf);
        // The reset scene shows 2 s after the firecrackers end, with the Kinect tips hidden.
        Host.Run(2);
        Assert.True(drive.resetScene.activeSelf);
        Assert.False(Named("KinectTips").activeSelf);
        // ReStart brings the tips back after 1.1 s and puts a new DriveMonster under the same
        // menu, starting again from the first asked item.
        drive.ReStart();
        Host.Run(1.1f);
        Assert.True(Named("KinectTips").activeSelf);
        DriveMonster fresh = Live<DriveMonster>();
        Assert.NotSame(drive, fresh);
        Assert.Same(menu.transform, fresh.transform.parent);
        Assert.False(fresh.resetScene.activeSelf);
        Assert.Contains("春联", Shown(fresh));
    }

    [Fact]
    public void ConfigRepeatsAWrongItemAndEndsAfterTheFirecrackers()
    {
        DriveMonsterGameConfig config = new DriveMonsterGameConfig();
        // Asking with false repeats the current item, which is how a wrong pick keeps the same
        // question.
        OneAction one = config.GetOneAction(false);
        Assert.Equal(one.CorrectItem, config.GetOneAction(false).CorrectItem);
        List<string> items = new List<string> { one.CorrectItem };
        // Asking with true moves on, and returns null after the last item. Each action offers
        // three distinct items, one of them the correct item.
        for (one = config.GetOneAction(true); one != null; one = config.GetOneAction(true))
        {
            Assert.Equal(3, one.RandomItem.Distinct().Count());
            Assert.Contains(one.CorrectItem, one.RandomItem);
            items.Add(one.CorrectItem);
        }
        Assert.Equal(Asked, items);
    }
}
