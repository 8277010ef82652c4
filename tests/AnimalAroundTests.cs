/*
 * Checks the animal-feeding game: a food is grabbed with a closed Kinect hand or with the mouse,
 * carried, and released over an animal. Game builds the prefab with five foods, each with an
 * Animator, a collider and Food, and for each one an animal named by FeedAnimalConfig.GetAnimal. A
 * food released on its own animal is hidden; one released on another animal, or last touching one,
 * goes back to its start at scale 1.
 */
using System.Linq;
using AnimalAround;
using UnityEngine;
using Windows.Kinect;
using Xunit;

public class AnimalAroundTests : EngineTest
{
    private static readonly string[] FoodNames = { "蚊子", "骨头", "老鼠", "棒棒糖", "花" };

    private static GameObject Game()
    {
        GameObject game = Host.Prefab("game");
        for (int i = 0; i < FoodNames.Length; i++)
        {
            GameObject food = Obj(game, FoodNames[i]);
            // Foods 0 to 2 take their x from FeedAnimalConfig.FoodPositions, the rest get i * 100
            // - 500, so -200 and -100, all at y -200.
            food.transform.localPosition = new Vector3(i < 3 ? FeedAnimalConfig.FoodPositions[i].x : i * 100 - 500, -200);
            food.AddComponent<Animator>();
            food.AddComponent<BoxCollider2D>();
            food.AddComponent<Food>();
            Obj(game, FeedAnimalConfig.GetAnimal(FoodNames[i])).AddComponent<BoxCollider2D>();
        }
        return game;
    }

    private static Transform Part(string name)
    {
        return Named(name).transform;
    }

    [Fact]
    public void FoodsFedByHandAndMouseLeaveAndMisfedFoodsGoHome()
    {
        sensor.IsAvailable = true;
        dynamic menu = Menu<MenuAnimal>(Game());
        menu.Select(12);
        Host.Run(2);
        // Two seconds in, every Animator, the foods' included, has Shake set.
        Assert.All(Host.Find<Animator>(), a => Assert.True(a.GetBool("Shake")));
        Transform mosquito = Part("蚊子");
        sensor.SendFrame(Pose(-0.3f, 0.35f));
        // Pointing at the mosquito with an open hand enlarges it to 1.5 before anything is
        // grabbed.
        Assert.Equal(1.5f, mosquito.localScale.x);
        sensor.SendFrame(Pose(-0.3f, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(-0.3f, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(-0.2f, 0.45f, HandState.Closed, z: 1.9f));
        // From its start at -400, -200 the carried mosquito ends 300 right and 200 up, after the
        // hand moves 0.1 in x and y and comes to depth 1.9; SendFrame raises FrameArrived at once,
        // so no Host.Frame is needed first.
        Assert.Equal(-400 + 300, mosquito.localPosition.x, 2);
        Assert.Equal(-200 + 150 + 50, mosquito.localPosition.y, 2);
        Host.Frame();
        // After one frame the scale is 1 - 200 / 550, about 0.636, 200 being how far the mosquito
        // has risen.
        Assert.Equal(1 - 200f / 550, mosquito.localScale.x, 3);
        Trigger(mosquito, Part("青蛙"));
        sensor.SendFrame(Pose(-0.2f, 0.45f));
        // Opening the hand over the frog, the mosquito's own animal, hides it.
        Assert.False(mosquito.gameObject.activeSelf);

        Transform bone = Part("骨头");
        sensor.SendFrame(Pose(0, 0.35f));
        sensor.SendFrame(Pose(0, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(0.1f, 0.35f, HandState.Closed));
        Trigger(bone, Part("小猫"));
        sensor.SendFrame(Pose(0.1f, 0.35f));
        // The bone's animal is the dog, so released on the cat it stays active and returns home.
        Assert.True(bone.gameObject.activeSelf);
        Assert.Equal((new Vector3(0, -200), 1f), (bone.position, bone.localScale.x));

        Transform rat = Part("老鼠");
        Input.SetMouseButton(0, true);
        // The mouse starts on the rat's screen point, so the drag of -100, 300 takes the rat from
        // 400, -200 to 300, 100.
        Input.mousePosition = Camera.main.WorldToScreenPoint(rat.position);
        rat.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition += new Vector3(-100, 300);
        Host.Frame();
        Assert.Equal(new Vector3(300, 100), rat.position);
        Trigger(rat, Part("小猫"));
        Input.SetMouseButton(0, false);
        Host.Frame();
        // Releasing the button over the cat, the rat's animal, hides it.
        Assert.False(rat.gameObject.activeSelf);
    }

    [Fact]
    public void OnlyThePointedFoodIsGrabbedAndAWrongAnimalClearsTheMatch()
    {
        Assert.Equal(new[] { "青蛙", "小狗", "小猫", "小熊", "蜜蜂" }, FoodNames.Select(FeedAnimalConfig.GetAnimal));
        sensor.IsAvailable = true;
        Object.Instantiate(Game());
        Host.Run(2);
        Transform rat = Part("老鼠");
        sensor.SendFrame(Pose(0.3f, 0.35f));
        sensor.SendFrame(Pose(0.3f, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(0.3f, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(0.35f, 0.35f, HandState.Closed));
        Assert.Equal(400 + 150, rat.position.x, 2);
        // Only the grabbed rat moves; the other four keep x -400, 0, -200 and -100.
        Assert.Equal(new float[] { -400, 0, -200, -100 }, Host.Find<Food>().Where(f => f.transform != rat).Select(f => f.transform.position.x));
        Trigger(rat, Part("小猫"));
        // Touching the frog after the cat clears the match, so the release sends the rat home.
        Trigger(rat, Part("青蛙"));
        sensor.SendFrame(Pose(0.35f, 0.35f));
        Assert.True(rat.gameObject.activeSelf);
        Assert.Equal(new Vector3(400, -200), rat.position);

        sensor.SendFrame(Pose(0.3f, 0.35f));
        sensor.SendFrame(Pose(0.3f, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(0.3f, 0.35f, HandState.Closed));
        sensor.SendFrame(Pose(0.35f, 0.35f, HandState.Closed));
        Assert.NotEqual(new Vector3(400, -200), rat.position);
        // With the hand still closed, lowering it to y -0.1 puts the rat back at 400, -200 at
        // scale 1.
        sensor.SendFrame(Pose(0.35f, -0.1f, HandState.Closed));
        Assert.Equal((new Vector3(400, -200), 1f), (rat.position, rat.localScale.x));
    }
}
