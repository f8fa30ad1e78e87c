/*
 * Maps key presses to the IRDSCarCamera on the same object. V or the Jump button changes the view,
 * C changes the target, B returns to the player car, and X toggles a road camera, with roadcamera
 * tracking that state. All input is ignored while Time.timeScale is zero.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour {
    private IRDSCarCamera carCamera;

    private bool roadcamera;

    void Start() {
        carCamera = GetComponent<IRDSCarCamera>();
        // Starting with the road camera off keeps it in step with roadcamera's default of false.
        carCamera.DeactivateRoadCamera();
    }

    void Update() {
        if (Time.timeScale != 0) {
            if (Input.GetKeyDown(KeyCode.V) || Input.GetButtonDown("Jump")) {
                carCamera.changeView();
            }

            if (Input.GetKeyDown(KeyCode.C)) {
                carCamera.changeTarget();
                // Field of view is reset to 50 when switching target, switching to the player car
                // or turning the road camera on, but not when turning it off.
                this.transform.GetComponent<Camera>().fieldOfView = 50f;
            }

            if (Input.GetKeyDown(KeyCode.B)) {
                carCamera.ChangeToPlayerCar();
                this.transform.GetComponent<Camera>().fieldOfView = 50f;
            }
            if (Input.GetKeyDown(KeyCode.X)) {
                if (!roadcamera) {
                    roadcamera = true;
                    carCamera.ActivateRoadCamera();
                    this.transform.GetComponent<Camera>().fieldOfView = 50f;
                }
                else {
                    carCamera.DeactivateRoadCamera();
                    roadcamera = false;
                }
            }
        }
    }
}
