using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Shows a video ad; PlayerController calls this when the player lands on "Level4".
    /// </summary>
    public void VideoAd()
    {
        Advertisement.Show("video");
    }
}
