/*
 * Cycles a SmoothFollow camera through targets: ChangeCam advances index, and SetCam wraps it back
 * to 0 past the end.
 */
using UnityEngine;

public class CamChanger : MonoBehaviour
{
    public Transform[] targets;
    public SmoothFollow smoothFollow;
    public int index;
    // Use this for initialization
    void Start()
    {
        SetCam();
    }

    public void ChangeCam()
    {
        index++;
        SetCam();
    }

    void SetCam()
    {
        if(index >= targets.Length)
        {
            index = 0;
        }
        smoothFollow.target = targets[index];
        // Only index 0 and 1 change the follow settings; further targets keep whatever wall
        // clipping and damping were set last.
        switch (index)
        {
            case 0:
                smoothFollow.useWallClip = true;
                smoothFollow.useDamping = true;
                break;
            case 1:
                smoothFollow.useWallClip = false;
                smoothFollow.useDamping = false;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
