using Windows.Kinect;

public enum GestureType
{
    None,
    DefaultHand,
    HandUpHorizontal,
    Jump
}

/// <summary>
/// One body frame's gesture. For HandUpHorizontal, extend is "0", "1" or "2" as the raised right
/// hand points left, ahead or right.
/// </summary>
public class GestureData
{
    public GestureType gtType;
    public string extend;
    public Body body;
}
