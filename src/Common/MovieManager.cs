using UnityEngine;

/// <summary>
/// Plays a lesson's video from StreamingAssets full screen.
/// </summary>
public class MovieManager : MonoBehaviour
{
    public void Play(string fileName)
    {
        Handheld.PlayFullScreenMovie(fileName);
    }
}
