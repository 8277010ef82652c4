/*
 * Drives the flower lesson end to end. The test builds a game prefab with three flowers, a row of
 * four tools and a hand cursor, then starts it from its menu or instantiates it bare. A tool
 * reaches a flower either by a mouse drag or by a tracked hand that grabs with a closed fist. A
 * flower plays its operate animation only when the tool is the one its current step wants. The
 * tests check the tips, the flower stages, the bugs, the waits between steps, the win scene and
 * the return to the menu.
 */
using System.Linq;
using FlowerBlossom;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;
using Xunit;

public class FlowerBlossomTests : EngineTest
{
    /// <summary>
    /// The order matters: a tool's index plus one is the "Prop" integer that the tips and operate
    /// animators are checked against, so the first name is 1 and the last is 4. The index also sets
    /// each tool's place in the row.
    /// </summary>
    private static readonly string[] ToolNames = { "种子", "水壶", "肥料", "杀虫剂" };

    /// <summary>
    /// Builds the prefab as the scene would hold it, with PlantFlower on the root and three
    /// flowers. Each flower has an inactive operate animation with one clip per tool, three
    /// inactive stage animators, shades, stars, and a tips image carrying an inactive bug animator.
    /// </summary>
    private static GameObject Game()
    {
        GameObject game = Host.Prefab("game");
        PlantFlower plant = game.AddComponent<PlantFlower>();
        plant.winScene = Host.Prefab("win");
        plant.menuMusic = new AudioClip();
        // Three flowers, named 花1 to 花3; the main test indexes them 0 to 2 and sends the third one
        // its tools by hand.
        for (int i = 1; i <= 3; i++)
        {
            FlowerManager manager = Add<FlowerManager>(game, "花" + i);
            manager.onFocus = Obj(manager.gameObject, "focus", false);
            // Starts inactive because the tests read it being switched on as the sign that a tool
            // was accepted, and EndAnimation switches it off again.
            manager.operateAnimation = Add<Animator>(manager.gameObject, "operate", false).gameObject.AddComponent<OperateAnimation>();
            manager.operateAnimation.clips = ToolNames.Select(n => new AudioClip { name = n }).ToArray();
            Flower flower = manager.flower = Add<Flower>(manager.gameObject, "flower");
            flower.zhongZi = Add<Animator>(flower.gameObject, "sprout", false);
            flower.huaLei = Add<Animator>(flower.gameObject, "bud", false);
            flower.chengHua = Add<Animator>(flower.gameObject, "blossom", false);
            flower.huaLeiShader = Obj(flower.gameObject, "bud shade", false);
            flower.chengHuaShader = Obj(flower.gameObject, "blossom shade", false);
            flower.stars = Obj(flower.gameObject, "stars", false);
            GameObject tips = Add<Image>(manager.gameObject, "tips").gameObject;
            tips.AddComponent<Animator>();
            tips.AddComponent<OperateTips>().chongZiAnimator = Add<Animator>(tips, "bug", false);
        }
        GameObject tools = Obj(game, "tools");
        // The row sits at (100, -300) and each tool is 100 to the right of the one before.
        // DragWithMouse checks that a tool comes back to this local spot after being dropped.
        tools.transform.localPosition = new Vector3(100, -300);
        for (int i = 0; i < ToolNames.Length; i++)
        {
            Add<BoxCollider2D>(tools, ToolNames[i]).gameObject.AddComponent<Prop>().transform.localPosition = new Vector3(i * 100, 0);
        }
        // The Kinect cursor lives under its own "hand" object inside the row; CarryByHand checks
        // where it ends up after a grab.
        Add<BoxCollider2D>(Obj(tools, "hand"), "Mouse").gameObject.AddComponent<Mouse>();
        return game;
    }

    /// <summary>
    /// Finds the live tool by name; Single throws if the copy is missing or there are two, which
    /// catches a game that was instantiated twice.
    /// </summary>
    private static Transform Tool(string name)
    {
        return Host.Find<Prop>().Single(p => p.name == name).transform;
    }

    /// <summary>
    /// Picks the tool up at its own screen point and moves the pointer onto the flower. After one
    /// frame the tool must sit exactly on the flower. The flower gets its trigger enter while the
    /// button is still held, so the release happens over it, and the tool must then be back at its
    /// starting local position.
    /// </summary>
    private static void DragWithMouse(Transform tool, FlowerManager flower)
    {
        Vector3 start = tool.localPosition;
        Input.SetMouseButton(0, true);
        Input.mousePosition = Camera.main.WorldToScreenPoint(tool.position);
        tool.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = Camera.main.WorldToScreenPoint(flower.transform.position);
        Host.Frame();
        Assert.Equal(flower.transform.position, tool.position);
        Trigger(flower, tool);
        Input.SetMouseButton(0, false);
        Host.Frame();
        Trigger(flower, tool, "OnTriggerExit2D");
        Assert.Equal(start, tool.localPosition);
    }

    /// <summary>
    /// The same delivery done with a tracked body instead of the mouse, so the sensor must be
    /// available and the cursor live.
    /// </summary>
    private void CarryByHand(Transform tool, FlowerManager flower)
    {
        Mouse cursor = Live<Mouse>();
        Trigger(cursor, tool);
        // A closed right hand while the cursor touches the tool grabs it, after which the cursor
        // and the tool share a parent.
        sensor.SendFrame(Pose(0, 0, HandState.Closed));
        Assert.Same(cursor.transform.parent, tool.parent);
        // The cursor's collider, switched off on the grab, leaves the tool.
        Trigger(cursor, tool, "OnTriggerExit2D");
        Vector3 held = tool.position;
        // Moving the hand by 0.01 m in x must move the tool by 30 units, that is 3000 units per
        // metre, checked to 2 decimal places.
        sensor.SendFrame(Pose(0.01f, 0.01f, HandState.Closed));
        Host.Frame();
        Assert.Equal(held.x + 30, tool.position.x, 2);
        Trigger(flower, tool);
        // Opening the hand over the flower is the drop; the two exits then clear both overlaps so
        // the next carry starts from a clean state.
        sensor.SendFrame(Pose(0, 0, HandState.Open));
        Host.Frame();
        Trigger(flower, tool, "OnTriggerExit2D");
        Trigger(cursor, tool, "OnTriggerExit2D");
    }

    [Fact]
    public void ThreeFlowersBlossomWithTheirToolsAndTheGameIsWon()
    {
        sensor.IsAvailable = true;
        // Select(12) is the menu's start button; it makes the live copy of the game, and Run(1)
        // lets it start.
        dynamic menu = Menu<MenuFlowerBlossom>(Game());
        menu.Select(12);
        Host.Run(1);
        FlowerManager[] flowers = Host.Find<FlowerManager>().ToArray();
        OperateTips[] tips = Host.Find<OperateTips>().ToArray();
        // The five steps every flower goes through, in order; the kettle appears twice because
        // watering is needed twice.
        string[] steps = { "种子", "水壶", "水壶", "肥料", "杀虫剂" };
        for (int step = 0; step < steps.Length; step++)
        {
            // Example: "水壶" sits at index 1, so prop is 2 for steps 1 and 2.
            int prop = System.Array.IndexOf(ToolNames, steps[step]) + 1;
            for (int i = 0; i < 3; i++)
            {
                Assert.True(tips[i].GetComponent<Image>().enabled);
                Assert.Equal(prop, tips[i].GetComponent<Animator>().GetInteger("Prop"));
                // The bug under a tip shows only on the spray step, where prop is 4.
                Assert.Equal(prop == 4, tips[i].chongZiAnimator.gameObject.activeSelf);
                if (i == 2)
                {
                    // The first two flowers are served by mouse and the third by hand, so both
                    // input paths run through every step.
                    CarryByHand(Tool(steps[step]), flowers[i]);
                }
                else
                {
                    DragWithMouse(Tool(steps[step]), flowers[i]);
                }
                OperateAnimation operate = flowers[i].operateAnimation;
                Assert.True(operate.gameObject.activeSelf);
                Assert.Equal(prop, operate.GetComponent<Animator>().GetInteger("Prop"));
                // Ending the animation must hide both the operate object and that flower's tip
                // until the next step.
                operate.gameObject.SendMessage("EndAnimation");
                Assert.False(operate.gameObject.activeSelf || tips[i].GetComponent<Image>().enabled);
                // The spray kills this flower's bug only.
                Assert.Equal(tips.Select((t, j) => prop == 4 && j <= i), tips.Select(t => t.chongZiAnimator.GetBool("Die")));
            }
            // The sprout stays on from the first step, the bud appears from the second step on,
            // and the blossom with its stars appears only after the fifth.
            Assert.All(flowers, f => Assert.True(f.flower.zhongZi.gameObject.activeSelf));
            Assert.All(flowers, f => Assert.Equal(step >= 1, f.flower.huaLei.gameObject.activeSelf));
            Assert.All(flowers, f => Assert.Equal(step == 4, f.flower.chengHua.gameObject.activeSelf && f.flower.stars.activeSelf));
            // Flowers need 14 s between steps. After the last step the test waits only 7.9 s and
            // checks that no win scene has appeared yet; the 0.1 s that follows brings it in at 8
            // s.
            Host.Run(step < 4 ? 14 : 7.9f);
        }
        Assert.DoesNotContain(Host.Find<Transform>(), t => t.name == "win(Clone)");
        Host.Run(0.1f);
        PlantFlower plant = Live<PlantFlower>();
        AssertWon(plant);
        // Return must bring back the menu music that the game holds and destroy the game copy.
        plant.Return();
        AssertReturned<PlantFlower>(plant.menuMusic);
    }

    [Fact]
    public void StepPlaysOnlyItsOwnToolAndOnlyOnce()
    {
        // Instantiating the prefab without a menu gives one live copy, which is what Host.Find
        // returns.
        Object.Instantiate(Game());
        Host.Frame();
        FlowerManager flower = Host.Find<FlowerManager>()[0];
        GameObject operate = flower.operateAnimation.gameObject;
        // The kettle before the seed is the wrong tool, so nothing plays.
        DragWithMouse(Tool("水壶"), flower);
        Assert.False(operate.activeSelf);
        DragWithMouse(Tool("种子"), flower);
        Assert.True(operate.activeSelf);
        operate.SendMessage("EndAnimation");
        // Even the right next tool is refused straight after the seed; it is accepted only once 14
        // s have passed.
        DragWithMouse(Tool("水壶"), flower);
        Assert.False(operate.activeSelf);
        Host.Run(14);
        DragWithMouse(Tool("水壶"), flower);
        Assert.True(operate.activeSelf);
    }
}
