using System;
using System.Linq;
using UnityEngine;
using Windows.Kinect;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a scene holding only the main camera and its AudioSource. Lesson scenes
/// are engine data, so each test builds the objects its job needs, as the engine would load them.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly AudioSource audio = new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<AudioSource>();
    protected readonly KinectSensor sensor = KinectSensor.GetDefault();

    public void Dispose()
    {
        KinectManager.Stop();
        KinectManager.NewBodyEvent = null;
        KinectManager.NewGestureEvent = null;
        sensor.IsAvailable = false;
        Host.Clear();
    }

    /// <summary>A new object under parent. Build under a prefab or an inactive object, so that
    /// Awake runs once the fields are set.</summary>
    protected static GameObject Obj(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(GameObject parent, string name, bool active = true) where T : Component, new()
    {
        return Obj(parent, name, active).AddComponent<T>();
    }

    protected static AudioClip[] Clips(int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = "clip" + i }).ToArray();
    }

    protected static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    /// <summary>The one live component of a type, such as the copy a menu made of its game.</summary>
    protected static T Live<T>()
    {
        return Host.Find<T>().Single();
    }

    protected static GameObject Named(string name)
    {
        return Host.Find<Transform>().Single(t => t.name == name).gameObject;
    }

    /// <summary>What the physics sends to a when it meets b's collider.</summary>
    protected static void Trigger(Component a, Component b, string message = "OnTriggerEnter2D")
    {
        a.gameObject.SendMessage(message, b.GetComponent<Collider2D>() ?? b.gameObject.AddComponent<BoxCollider2D>());
    }

    /// <summary>A tracked body: the right hand at (x, y, z), the right shoulder at (0, 0.4) and the
    /// spine base at (spineX, spineY), in metres.</summary>
    protected static Body Pose(float x, float y, HandState hand = HandState.Open, float spineX = 0, float spineY = 0, float z = 2)
    {
        Body body = new Body { IsTracked = true, HandRightState = hand };
        body.Joints[JointType.HandRight] = Joint(x, y, z);
        body.Joints[JointType.ShoulderRight] = Joint(0, 0.4f, 2);
        body.Joints[JointType.SpineBase] = Joint(spineX, spineY, 2);
        body.Joints[JointType.FootLeft] = body.Joints[JointType.FootRight] = Joint(spineX, spineY - 0.8f, 2);
        return body;
    }

    private static Joint Joint(float x, float y, float z)
    {
        return new Joint { Position = new CameraSpacePoint { X = x, Y = y, Z = z } };
    }

    /// <summary>The win scene shows under the game and the sensor has stopped.</summary>
    protected void AssertWon(Component game)
    {
        Assert.Same(game.transform, Named("win(Clone)").transform.parent);
        Assert.False(sensor.IsOpen);
    }

    /// <summary>After the game's Return, the music is the menu's again and the game is gone.</summary>
    protected void AssertReturned<T>(AudioClip music)
    {
        Host.Frame();
        Assert.Same(music, audio.clip);
        Assert.Empty(Host.Find<T>());
    }

    /// <summary>A lesson menu, of type T, with its panels and clips (0 the click, 1 the music),
    /// handed the game prefab and started.</summary>
    public static dynamic Menu<T>(GameObject game) where T : MonoBehaviour, new()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        dynamic menu = canvas.AddComponent<T>();
        menu.teams = Obj(canvas, "teams", false);
        menu.gameMenu = Obj(canvas, "gameMenu", false);
        menu.helper = Obj(canvas, "helper", false);
        menu.movieManager = Add<MovieManager>(canvas, "movie");
        menu.clip = Clips(2);
        menu.game = game;
        canvas.SetActive(true);
        Host.Frame();
        return menu;
    }
}
