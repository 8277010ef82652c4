/*
 * Checks that KinectManager delivers tracked bodies to each body subscriber and then a gesture,
 * and that it shows its tips canvas whenever no body is tracked. It also checks how the right
 * hand's height and side and the spine's rise map to gesture names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;
using Xunit;

public class KinectTests : EngineTest
{
    [Fact]
    public void TrackedBodyReachesEverySubscriberThenItsGesture()
    {
        List<object> got = new List<object>();
        KinectManager.NewBodyEvent += b => got.Add(b);
        KinectManager.NewBodyEvent += b => got.Add(b);
        KinectManager.NewGestureEvent += g => got.Add(g);
        // With no sensor available, Start returns false and neither a frame nor a Frame call
        // reaches any subscriber.
        Assert.False(KinectManager.Start());
        sensor.SendFrame(Pose(0, 0));
        KinectManager.Stop();
        Host.Frame();
        Assert.Empty(got);

        sensor.IsAvailable = true;
        Assert.True(KinectManager.Start());
        GameObject tips = Host.Find<Text>().Single().gameObject;
        Assert.True(tips.activeSelf);
        Body body = Pose(0, 0);
        // The untracked empty body is skipped. The tracked one goes to both body handlers in
        // subscription order, then to one gesture carrying the same body, and the tips hide.
        sensor.SendFrame(new Body(), body);
        Assert.Equal(new object[] { body, body }, got.Take(2));
        Assert.Same(body, ((GestureData)got[2]).body);
        Assert.False(tips.activeSelf);
        // A frame with no tracked body sends nothing and brings the tips back.
        sensor.SendFrame(new Body());
        Assert.Equal(3, got.Count);
        Assert.True(tips.activeSelf);
        KinectManager.SetTips(false);
        Assert.False(tips.activeSelf);
        // Starting again while open still returns true and shows the tips again.
        Assert.True(KinectManager.Start());
        Assert.True(tips.activeSelf);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, tips.GetComponent<Canvas>().renderMode);
        KinectManager.Stop();
        sensor.SendFrame(body);
        Assert.Equal(3, got.Count);
    }

    [Fact]
    public void GestureFollowsTheRightHandAndTheSpine()
    {
        sensor.IsAvailable = true;
        KinectManager.Start();
        List<string> seen = new List<string>();
        KinectManager.NewGestureEvent += g => seen.Add(g.gtType + g.extend);
        // With the shoulder at (0, 0.4), hand x of -0.16, 0.15 and 0.16 gives bands 0, 1 and 2. A
        // hand at y 0.25 gives None, and at -0.01 gives DefaultHand. A spine rise of 0.06 reads as
        // Jump, while the next rise, to 0.1, is a plain hand pose again.
        Body[] frames = { Pose(-0.16f, 0.35f), Pose(0.15f, 0.35f), Pose(0.16f, 0.35f), Pose(0, 0.25f), Pose(0, -0.01f), Pose(0, 0.35f, spineY: 0.06f), Pose(0, 0.35f, spineY: 0.1f) };
        foreach (Body body in frames)
        {
            sensor.SendFrame(body);
        }
        Assert.Equal(new[] { "HandUpHorizontal0", "HandUpHorizontal1", "HandUpHorizontal2", "None", "DefaultHand", "Jump", "HandUpHorizontal1" }, seen);
    }
}
