/*
 * Only an empty Awake; the component does nothing at run time.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterInit : MonoBehaviour {

    private void Awake()
    {
    }
}
