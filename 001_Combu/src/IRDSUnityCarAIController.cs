/*
 * Supplies driving input to the CarController base through GetInput, mixing touch buttons and
 * accelerometer tilt with values from the IRDSCarControllInput component found in Awake. When
 * GetCarPilot() is true, touches are hit-tested against five GUITexture buttons whose alpha shows
 * pressed or released; otherwise every value comes from the component. The auto1, auto2 and auto3
 * flags choose the component's value over touch or tilt for brake, steer and throttle. auto3 on a
 * manual drivetrain also moves the gear toward the component's target.
 */
using UnityEngine;
using System;

public class IRDSUnityCarAIController : CarController
{
    /// <summary>
    /// Assigned in Awake and read on every GetInput call, so an IRDSCarControllInput must be on the
    /// same GameObject.
    /// </summary>
    private IRDSCarControllInput carInputs;

    public void Awake()
    {
        carInputs = GetComponent<IRDSCarControllInput>();
    }

    /// <summary>
    /// An on-screen button: its texture is hit-tested against touches, and its alpha is set to
    /// alphaButtonDown while pressed or alphaButtonReleased otherwise. A null button or texture is
    /// skipped everywhere.
    /// </summary>
    [Serializable]
    public class TouchButton
    {
        public GUITexture texture;
        public float alphaButtonDown = 0.2f;
        public float alphaButtonReleased = 0.3f;
    }

    public TouchButton throttleButton;
    public TouchButton brakeButton;
    public TouchButton handbrakeButton;
    public TouchButton gearUpButton;
    public TouchButton gearDownButton;

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        clutchInput = 0f;
        startEngineInput = false;
        steerInput = Mathf.Clamp(-Input.acceleration.y, -1f, 1f);
        throttleInput = 0f;
        brakeInput = 0f;
        handbrakeInput = 0f;
        bool gearUp = false;
        bool gearDown = false;

        float touchInputThrottle = 0f;
        float touchInputBrake = 0f;
        float touchInputHandbrake = 0f;

        // input
        int nTouches = Input.touchCount;
        // Touches and button alphas are processed only for the pilot car.
        if (carInputs.GetCarPilot())
        {
            for (int iTou = 0; iTou < nTouches; iTou++)
            {
                Touch touch = Input.GetTouch(iTou);
                // Throttle, brake and handbrake respond to any touch that is not in its Ended
                // phase, so a held finger keeps them at 1.
                if (touch.phase != TouchPhase.Ended)
                {
                    if (throttleButton != null && throttleButton.texture != null && throttleButton.texture.HitTest(touch.position))
                    {
                        touchInputThrottle = 1f;
                        Color cola = throttleButton.texture.color;
                        cola.a = throttleButton.alphaButtonDown;
                        throttleButton.texture.color = cola;
                    }
                    if (brakeButton != null && brakeButton.texture != null && brakeButton.texture.HitTest(touch.position))
                    {
                        touchInputBrake = 1f;
                        Color colb = brakeButton.texture.color;
                        colb.a = brakeButton.alphaButtonDown;
                        brakeButton.texture.color = colb;
                    }
                    if (handbrakeButton != null && handbrakeButton.texture != null && handbrakeButton.texture.HitTest(touch.position))
                    {
                        touchInputHandbrake = 1f;
                        Color colc = handbrakeButton.texture.color;
                        colc.a = handbrakeButton.alphaButtonDown;
                        handbrakeButton.texture.color = colc;
                    }
                }
                // Gear buttons respond only to a touch's Began phase, so one tap gives one shift
                // instead of one per frame.
                if (touch.phase == TouchPhase.Began)
                {
                    if (gearUpButton != null && gearUpButton.texture != null && gearUpButton.texture.HitTest(touch.position))
                    {
                        gearUp = true;
                        Color color1a = gearUpButton.texture.color;
                        color1a.a = gearUpButton.alphaButtonDown;
                        gearUpButton.texture.color = color1a;
                    }
                    if (gearDownButton != null && gearDownButton.texture != null && gearDownButton.texture.HitTest(touch.position))
                    {
                        gearDown = true;
                        Color color2a = gearDownButton.texture.color;
                        color2a.a = gearDownButton.alphaButtonDown;
                        gearDownButton.texture.color = color2a;
                    }
                }
            }
            // Set alpha
            if (throttleButton != null && throttleButton.texture != null && touchInputThrottle < Mathf.Epsilon)
            {
                // Reached only when no touch hit the throttle on this call. Each button below
                // likewise gets its released alpha when it was not hit, so the alphas reflect only
                // this call's touches.
                Color col = throttleButton.texture.color;
                col.a = throttleButton.alphaButtonReleased;
                throttleButton.texture.color = col;
            }
            if (brakeButton != null && brakeButton.texture != null && touchInputBrake < Mathf.Epsilon)
            {
                Color col = brakeButton.texture.color;
                col.a = brakeButton.alphaButtonReleased;
                brakeButton.texture.color = col;
            }
            if (handbrakeButton != null && handbrakeButton.texture != null && touchInputHandbrake < Mathf.Epsilon)
            {
                Color col = handbrakeButton.texture.color;
                col.a = handbrakeButton.alphaButtonReleased;
                handbrakeButton.texture.color = col;
            }
            if (gearUpButton != null && gearUpButton.texture != null && !gearUp)
            {
                Color col = gearUpButton.texture.color;
                col.a = gearUpButton.alphaButtonReleased;
                gearUpButton.texture.color = col;
            }
            if (gearDownButton != null && gearDownButton.texture != null && !gearDown)
            {
                Color col = gearDownButton.texture.color;
                col.a = gearDownButton.alphaButtonReleased;
                gearDownButton.texture.color = col;
            }
        }

        // Only apply on and off touch inputs if it's really the player
        if (carInputs.auto3 || !carInputs.GetCarPilot())
        {
            // The component's throttle is used when auto3 is set or the car is not the pilot. A
            // pilot with auto3 off and a finger on the throttle gets 1.
            throttleInput = carInputs.GetThrottleInput();
        }
        else
        {
            throttleInput = touchInputThrottle;
        }

        if (carInputs.auto1 || !carInputs.GetCarPilot())
        {
            brakeInput = carInputs.GetBrakeInput();
        }
        else
        {
            brakeInput = touchInputBrake;
        }
        if (carInputs.auto2 || !carInputs.GetCarPilot())
        {
            steerInput = carInputs.GetSteerInput();
        }
        else
        {
            // Tilt steering clamps acceleration.x to −1..1, so 1.3 becomes 1.
            steerInput = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
        }
        // The handbrake has no auto flag, so a pilot car always takes the touch value.
        if (carInputs.GetCarPilot())
        {
            clutchInput = 0f;
            startEngineInput = false;
            handbrakeInput = touchInputHandbrake;
        }
        else
        {
            handbrakeInput = carInputs.GetHandBrakeInput();
            clutchInput = 0f;
            startEngineInput = false;
        }
        
        // gear input
        targetGear = drivetrain.gear;

        // Grouped as (auto3 && !automatic) || !pilot. targetGear starts from the drivetrain's gear
        // and moves at most one step toward the component's target; from gear 2 with target 4 it
        // returns 3 on this call. The stored target is clamped to 0..gearRatios.Length − 1.
        if (carInputs.auto3 && !drivetrain.automatic || !carInputs.GetCarPilot())
        {
            if (carInputs.GetTargetGear() > targetGear)
            {
                targetGear += 1;
                carInputs.SetTargetGear(Mathf.Clamp(carInputs.GetTargetGear(), 0, drivetrain.gearRatios.Length - 1));
            }
            if (carInputs.GetTargetGear() < targetGear)
            {
                targetGear -= 1;
                carInputs.SetTargetGear(Mathf.Clamp(carInputs.GetTargetGear(), 0, drivetrain.gearRatios.Length - 1));
            }
        }
        else
        {
            targetGear = drivetrain.gear;
            // Pressing up and down on the same call cancels out and keeps the current gear.
            if (gearUp && !gearDown)
            {
                targetGear += 1;
            }
            else if (gearDown && !gearUp)
            {
                targetGear -= 1;
            }
        }
    }
}
