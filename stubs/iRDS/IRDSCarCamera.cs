// Stand-in for the iRDS race library's car camera: which car it watches (the player's or another
// driver's), its view, and whether the road or free camera is on. Nothing is drawn.
using UnityEngine;

public class IRDSCarCamera : MonoBehaviour
{
    public bool freeCamera;
    public bool forceFreeCamera;
    int target;
    int view;
    bool roadCamera;

    public void changeTarget() => changeTarget(target + 1);

    public void changeTarget(int index)
    {
        int drivers = FindObjectsOfType<IRDSCarControllerAI>().Length;
        target = drivers == 0 ? 0 : index % drivers;
    }

    public void ChangeToPlayerCar() => target = System.Array.IndexOf(FindObjectsOfType<IRDSCarControllerAI>(), IRDSStatistics.GetCurrentCar());

    public void changeView() => view = (view + 1) % 3;

    public void ActivateRoadCamera() => roadCamera = true;

    public void DeactivateRoadCamera() => roadCamera = false;
}
