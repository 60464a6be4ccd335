using UnityEngine;

public class LoadingControl : MonoBehaviour
{
    /// <summary>
    /// The loading scene hands over to ZenvirixCMS, which loads the target scene or waits for the ad.
    /// </summary>
    void Start()
    {
        ZenvirixCMS.Instance.ShowAdInLoading();
    }
}
