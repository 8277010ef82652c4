/*
 * Checks the balloon lesson. Clicking or touching fires a bullet from the gun toward the pointer.
 * A hit balloon bursts and lets its item fall, and an item landing on the grass is judged against
 * the one the text asks for. Right answers move on to a new item until all five have been found,
 * and then the win shows and balloons stop coming.
 */
using System.Collections.Generic;
using System.Linq;
using NumbersAround;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NumbersAroundTests : EngineTest
{
    /// <summary>
    /// The five item sprites, all given to the balloon item; each must be asked for once before the
    /// game is won.
    /// </summary>
    private static readonly string[] Items = { "时钟", "日历", "电话", "尺子", "车牌" };

    /// <summary>Lesson 3's scene, loaded.</summary>
    private static HitBalloon Scene()
    {
        // The root stays inactive while its fields are set, then is switched on at the end.
        GameObject root = new GameObject("HitBalloon");
        root.SetActive(false);
        HitBalloon game = root.AddComponent<HitBalloon>();
        game.itemText = Add<Text>(root, "item");
        game.gun = Obj(root, "gun");
        game.gun.transform.localPosition = new Vector3(0, -300);
        game.bullet = Host.Prefab("bullet");
        game.bullet.AddComponent<Rigidbody2D>();
        Add<Bullet>(game.bullet, "Bullet").gameObject.AddComponent<BoxCollider2D>();
        game.judge = new[] { Obj(root, "right", false), Obj(root, "wrong", false) };
        game.judgeClip = Clips(2);
        game.win = Host.Prefab("win");
        GameObject prefab = Host.Prefab("Balloon");
        Balloon balloon = prefab.AddComponent<Balloon>();
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<DistanceJoint2D>();
        prefab.AddComponent<EdgeCollider2D>();
        // The explosion colour checked later, red 1 and green 0, comes with this balloon sprite.
        balloon.balloonSprites = Sprites("255,0,0");
        balloon.explosion = Obj(prefab, "explosion", false);
        balloon.explosionDi = balloon.explosion.AddComponent<SpriteRenderer>();
        balloon.item = Obj(prefab, "item");
        balloon.item.AddComponent<SpriteRenderer>();
        balloon.item.AddComponent<Rigidbody2D>();
        BalloonItem item = balloon.item.AddComponent<BalloonItem>();
        item.hitBalloon = game;
        item.itemSprites = Sprites(Items);
        Add<BalloonManager>(root, "balloons").prefab_balloon = prefab;
        root.SetActive(true);
        return game;
    }

    /// <summary>The item, showing that sprite, lands on the grass at position.</summary>
    private static void Land(GameObject item, string sprite, Vector3 position)
    {
        item.GetComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        item.transform.position = position;
        // The grass object only needs the expected name; Trigger gives it a box collider since it
        // has none.
        Trigger(item.transform, new GameObject("草地背景").transform);
    }

    [Fact]
    public void ShotBalloonsDropItemsUntilEveryItemIsFound()
    {
        HitBalloon game = Scene();
        // After 3.1 s two balloons have been released.
        Host.Run(3.1f);
        Assert.Equal(2, Host.Find<Balloon>().Count);

        // The pointer is 300 px right of centre. With the screen centre at the world origin, the
        // path from the gun at (0, -300) to (300, 0) runs at 45 degrees, so the force has equal x
        // and y.
        Input.mousePosition = new Vector3(Screen.width / 2 + 300, Screen.height / 2);
        Input.SetMouseButton(0, true);
        Host.Frame();
        Bullet bullet = Live<Bullet>();
        Rigidbody2D body = bullet.transform.parent.GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector3(0, -300), body.transform.position);
        Assert.True(body.force.x > 0);
        Assert.Equal(body.force.x, body.force.y, 3);

        Balloon balloon = Host.Find<Balloon>()[0];
        // Each side gets its own collision message, as the physics would send them.
        balloon.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bullet.gameObject });
        bullet.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = balloon.gameObject });
        Assert.True(balloon.explosion.activeSelf && !balloon.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal((1f, 0f), (balloon.explosionDi.color.r, balloon.explosionDi.color.g));
        // Once its balloon bursts, the item's gravity scale is 1, so it falls.
        Assert.Equal(1, balloon.item.GetComponent<Rigidbody2D>().gravityScale);
        float pushed = balloon.GetComponent<Rigidbody2D>().force.x;
        // Letting go destroys the bullet, while the push already given to the balloon stays the
        // same.
        Input.SetMouseButton(0, false);
        Host.Frame();
        Assert.Empty(Host.Find<Bullet>());
        Assert.Equal(pushed, balloon.GetComponent<Rigidbody2D>().force.x);
        // A touch at the bottom-left corner fires too, this time with a leftward force.
        Input.touches.Add(new Touch { position = new Vector2(0, 0), phase = TouchPhase.Began });
        Host.Frame();
        Assert.True(Live<Bullet>().transform.parent.GetComponent<Rigidbody2D>().force.x < 0);

        HashSet<string> asked = new HashSet<string>();
        // Each right landing shows the right mark where the item landed, plays clip 0 and hides
        // the mark after 2 s. The text then asks for a new item, so the set ends with all five
        // names.
        for (int i = 0; i < Items.Length; i++)
        {
            string wanted = game.itemText.text;
            asked.Add(wanted);
            Land(balloon.item, wanted, new Vector3(50 * i, -250));
            Assert.True(game.judge[0].activeSelf);
            Assert.Equal(new Vector3(50 * i, -250), game.judge[0].transform.position);
            Assert.Same(game.judgeClip[0], audio.oneShots.Last());
            Host.Run(2);
            Assert.False(game.judge[0].activeSelf);
        }
        Assert.Equal(Items.Length, asked.Count);
        // Once every item is found, no more balloons are released during the next 3 s.
        int balloons = Host.Find<Balloon>().Count;
        Host.Run(3);
        Assert.Equal(balloons, Host.Find<Balloon>().Count);
        AssertWon(game);
    }

    [Fact]
    public void WrongItemShowsTheWrongMarkAndKeepsTheWantedItem()
    {
        HitBalloon game = Scene();
        Host.Frame();
        string wanted = game.itemText.text;
        // Any item other than the wanted one gets the wrong mark at its landing point and clip 1,
        // and the asked item stays the same.
        Land(Live<BalloonItem>().gameObject, Items.First(n => n != wanted), new Vector3(100, -200));
        Assert.True(game.judge[1].activeSelf && !game.judge[0].activeSelf);
        Assert.Equal(new Vector3(100, -200), game.judge[1].transform.position);
        Assert.Same(game.judgeClip[1], audio.oneShots.Last());
        Assert.Equal(wanted, game.itemText.text);
        Host.Run(2);
        Assert.False(game.judge[1].activeSelf);
    }
}
