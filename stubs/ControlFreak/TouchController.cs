// Stand-in for the Control Freak touch library, as far as the dual-stick game calls it: a
// controller with its sticks and zones fed from the host's touches each frame. A stick is pressed
// by a touch that starts within its radius and gives the drag from its centre (a vector of length
// up to 1, its tilt and angle); a zone is a screen rect that reports one-finger (uni) and
// two-finger (multi) presses, drags and releases. The demo character does what its caller tells it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TouchCoordSys { Screen, ByZone }

public class TouchController : MonoBehaviour
{
    public TouchStick[] sticks = new TouchStick[0];
    public TouchZone[] touchZones = new TouchZone[0];

    public TouchStick GetStick(int index) => sticks[index];
    public TouchZone GetZone(int index) => touchZones[index];

    // A disabled controller lets go of every stick and zone and stops reading touches.
    public void DisableController()
    {
        Feed(new Touch[0]);
        enabled = false;
    }

    void Update() => Feed(Input.touches);

    void Feed(Touch[] touches)
    {
        foreach (TouchStick stick in sticks) stick.Feed(touches);
        foreach (TouchZone zone in touchZones) zone.Feed(touches);
    }
}

[Serializable]
public class TouchStick
{
    public enum StickDir { Neutral, U, UR, R, DR, D, DL, L, UL }

    public Vector2 center;
    public float radius = 100f;
    int finger = -1;
    Vector2 vec;

    public bool Pressed() => finger >= 0;
    public Vector2 GetVec() => vec;
    public float GetTilt() => vec.magnitude;
    public float GetAngle() => Mathf.Atan2(vec.x, vec.y) * Mathf.Rad2Deg;
    // The stick's vector on the ground plane, as the game asks for it: not normalized.
    public Vector3 GetVec3d(bool normalized) => new Vector3(vec.x, 0f, vec.y);

    public StickDir GetDigitalDir()
    {
        if (vec.magnitude < 0.5f) return StickDir.Neutral;
        int sector = Mathf.RoundToInt(Mathf.Repeat(GetAngle(), 360f) / 45f) % 8;
        return (StickDir)(sector + 1);
    }

    internal void Feed(Touch[] touches)
    {
        Touch? mine = null;
        foreach (Touch t in touches)
        {
            if (finger < 0 && t.phase == TouchPhase.Began && (t.position - center).magnitude <= radius) finger = t.fingerId;
            if (t.fingerId == finger) mine = t;
        }
        if (mine == null || mine.Value.phase == TouchPhase.Ended || mine.Value.phase == TouchPhase.Canceled)
        {
            finger = -1;
            vec = Vector2.zero;
            return;
        }
        vec = (mine.Value.position - center) / radius;
        if (vec.magnitude > 1f) vec = vec.normalized;
    }
}

[Serializable]
public class TouchZone
{
    public Rect rect;
    readonly Gesture uni = new Gesture(), multi = new Gesture();

    public bool UniPressed() => uni.pressed;
    public bool MultiPressed() => multi.pressed;
    public bool JustUniReleased() => uni.justReleased;
    public bool JustMultiReleased() => multi.justReleased;
    public float GetMultiTouchDuration() => multi.pressed ? Time.time - multi.startTime : 0f;
    public Vector2 GetMultiPos() => multi.pos;
    public Vector2 GetMultiDragDelta() => multi.delta;
    public Vector2 GetMultiDragDelta(bool normalized) => normalized ? Normalize(multi.delta) : multi.delta;
    public Vector2 GetReleasedMultiStartPos() => multi.releasedStart;
    public Vector2 GetReleasedMultiEndPos() => multi.releasedEnd;
    public Vector2 GetReleasedMultiStartPos(TouchCoordSys coords) => In(coords, multi.releasedStart);
    public Vector2 GetReleasedMultiEndPos(TouchCoordSys coords) => In(coords, multi.releasedEnd);
    public Vector2 GetReleasedMultiDragVec() => multi.releasedEnd - multi.releasedStart;
    public Vector2 GetReleasedMultiDragVel() => multi.ReleasedVelocity();
    public Vector2 GetReleasedUniStartPos() => uni.releasedStart;
    public Vector2 GetReleasedUniEndPos() => uni.releasedEnd;
    public Vector2 GetReleasedUniStartPos(TouchCoordSys coords) => In(coords, uni.releasedStart);
    public Vector2 GetReleasedUniEndPos(TouchCoordSys coords) => In(coords, uni.releasedEnd);
    public Vector2 GetReleasedUniDragVec() => uni.releasedEnd - uni.releasedStart;
    public Vector2 GetReleasedUniDragVel() => uni.ReleasedVelocity();

    // The cell of a cols by rows grid that a point in zone coordinates (0 to 1) falls in, counted
    // along each row from the bottom left.
    public static int GetBoxPortion(int cols, int rows, Vector2 pos) =>
        Mathf.Clamp((int)(pos.x * cols), 0, cols - 1) + Mathf.Clamp((int)(pos.y * rows), 0, rows - 1) * cols;

    Vector2 In(TouchCoordSys coords, Vector2 pos) =>
        coords == TouchCoordSys.ByZone ? new Vector2((pos.x - rect.x) / rect.width, (pos.y - rect.y) / rect.height) : pos;

    Vector2 Normalize(Vector2 delta) => new Vector2(delta.x / Mathf.Max(rect.width, 1f), delta.y / Mathf.Max(rect.height, 1f));

    // One finger makes a uni press, two or more a multi press at their middle.
    internal void Feed(Touch[] touches)
    {
        var held = new List<Vector2>();
        foreach (Touch t in touches)
            if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && rect.Contains(t.position))
                held.Add(t.position);
        Vector2 middle = Vector2.zero;
        foreach (Vector2 p in held) middle += p / held.Count;
        uni.Feed(held.Count == 1, middle);
        multi.Feed(held.Count >= 2, middle);
    }

    class Gesture
    {
        internal bool pressed, justReleased;
        internal float startTime, releasedTime;
        internal Vector2 start, pos, delta, releasedStart, releasedEnd;

        internal void Feed(bool down, Vector2 at)
        {
            justReleased = pressed && !down;
            if (justReleased)
            {
                releasedStart = start;
                releasedEnd = pos;
                releasedTime = Time.time - startTime;
            }
            if (down && !pressed)
            {
                start = pos = at;
                startTime = Time.time;
            }
            delta = down ? at - pos : Vector2.zero;
            if (down) pos = at;
            pressed = down;
        }

        internal Vector2 ReleasedVelocity() => (releasedEnd - releasedStart) / Mathf.Max(releasedTime, Time.deltaTime);
    }
}

// Control Freak's demo dual-stick character, as far as the game drives it: it walks where Move
// sends it, turns toward the angle Aim gives (faster the more the stick is tilted), holds its
// trigger while told to, and stops both when paused. UpdateChara applies this once a frame.
public class DemoDualStickShooterCharaCS : MonoBehaviour
{
    public float runSpeed = 5f;
    public float turnSpeed = 500f;
    Vector3 walk;
    float aimAngle, aimPower;
    bool trigger;

    // A direction of length 1 and a speed from 0 to 1.
    public void Move(Vector3 worldDir, float speed) => walk = worldDir * Mathf.Clamp01(speed) * runSpeed;

    public void Aim(float angle, float pow)
    {
        aimAngle = angle;
        aimPower = pow;
    }

    public void SetTriggerState(bool on)
    {
        if (on != trigger) Trace.Write($"trigger {name} {(on ? "held" : "let go")}");
        trigger = on;
    }

    public void UpdateChara()
    {
        float heading = transform.eulerAngles.y, step = turnSpeed * aimPower * Time.deltaTime;
        transform.rotation = Quaternion.Euler(0f, heading + Mathf.Clamp(Mathf.DeltaAngle(heading, aimAngle), -step, step), 0f);
        transform.position += walk * Time.deltaTime;
    }

    public void OnPause()
    {
        Move(Vector3.zero, 0f);
        SetTriggerState(false);
        Trace.Write($"paused {name}");
    }
}
