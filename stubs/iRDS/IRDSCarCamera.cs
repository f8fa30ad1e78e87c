// Stand-in for the iRDS race library's car camera: which car it watches (the player's or another
// driver's) and whether the free camera is on. Nothing is drawn, so a change of view or of the
// road camera shows nothing here.
using UnityEngine;

public class IRDSCarCamera : MonoBehaviour
{
    public bool freeCamera;
    public bool forceFreeCamera;
    int target;

    public void changeTarget() => changeTarget(target + 1);

    public void changeTarget(int index)
    {
        int drivers = FindObjectsOfType<IRDSCarControllerAI>().Length;
        target = drivers == 0 ? 0 : index % drivers;
    }

    public void ChangeToPlayerCar() => target = System.Array.IndexOf(FindObjectsOfType<IRDSCarControllerAI>(), IRDSStatistics.GetCurrentCar());

    public void changeView() { }

    public void ActivateRoadCamera() { }

    public void DeactivateRoadCamera() { }
}
