// Stand-in for the iRDS race library, plainly: the track's waypoints (IRDSWPManager), each car's
// progress along them (IRDSNavigateTWaypoints), its driver and its inputs (IRDSCarControllerAI,
// IRDSCarControllInput), and the race statistics (IRDSStatistics). A lap is counted each time a
// car reaches the first waypoint again; positions come from laps, waypoints reached and the
// distance to the next one; times come from the host's clock. An AI driver steers its car toward
// its next waypoint and gives full throttle once the race may start (on the player's car, only
// for the inputs its auto flags hand over).
using System.Collections.Generic;
using UnityEngine;

public class IRDSWPManager : MonoBehaviour
{
    static IRDSWPManager track;

    void Awake() => track = this;

    // The track's waypoints: the manager's children, in order.
    public static List<Transform> GetWaypointsList()
    {
        var list = new List<Transform>();
        if (track)
            foreach (Transform waypoint in track.transform) list.Add(waypoint);
        return list;
    }
}

public class IRDSNavigateTWaypoints : MonoBehaviour
{
    public float reachDistance = 8f;
    internal int currentWaypoint;
    internal int reached;
    internal int startsReached;
    internal event System.Action LapDone;

    void FixedUpdate()
    {
        List<Transform> waypoints = IRDSWPManager.GetWaypointsList();
        if (waypoints.Count == 0) return;
        Vector3 next = waypoints[currentWaypoint].position;
        if (new Vector2(next.x - transform.position.x, next.z - transform.position.z).magnitude > reachDistance) return;
        if (currentWaypoint == 0)
        {
            startsReached++;
            if (startsReached > 1) LapDone?.Invoke();
        }
        reached++;
        currentWaypoint = (currentWaypoint + 1) % waypoints.Count;
    }

    internal float DistanceToNext()
    {
        List<Transform> waypoints = IRDSWPManager.GetWaypointsList();
        return waypoints.Count == 0 ? 0f : Vector3.Distance(transform.position, waypoints[currentWaypoint].position);
    }
}

public class IRDSCarControllInput : MonoBehaviour
{
    public bool carPilot;
    public bool auto1;
    public bool auto2;
    public bool auto3;
    float throttle, brake, steer;
    int targetGear = 2;

    public bool GetCarPilot() => carPilot;
    public float GetThrottleInput() => throttle;
    public float GetBrakeInput() => brake;
    public float GetSteerInput() => steer;
    // The plain AI driver never pulls the handbrake.
    public float GetHandBrakeInput() => 0f;
    public int GetTargetGear() => targetGear;
    public void SetTargetGear(int gear) => targetGear = gear;
    public void setThrottleInput(float value) => throttle = value;

    // The AI driver's inputs; on the player's car only the parts its auto flags hand to the AI.
    internal void Set(float throttleInput, float brakeInput, float steerInput)
    {
        if (!carPilot || auto3) throttle = throttleInput;
        if (!carPilot || auto1) brake = brakeInput;
        if (!carPilot || auto2) steer = steerInput;
    }
}

public class IRDSCarControllerAI : MonoBehaviour
{
    public string driverName = "";
    public int racePosition;
    public bool wrongWay;
    float corneringSpeedFactor = 1f;
    float lapStart, fastestLap, totalTime;
    int lap = 1;
    bool endRace;
    IRDSNavigateTWaypoints navigation;

    void Awake()
    {
        navigation = GetComponent<IRDSNavigateTWaypoints>() ?? gameObject.AddComponent<IRDSNavigateTWaypoints>();
        navigation.LapDone += LapDone;
    }

    void LapDone()
    {
        float time = Time.time - lapStart;
        if (fastestLap == 0f || time < fastestLap) fastestLap = time;
        lapStart = Time.time;
        if (lap < IRDSStatistics.GetTotalLaps())
        {
            lap++;
            return;
        }
        endRace = true;
        totalTime = Time.time - IRDSStatistics.startTime;
    }

    // The AI driver: full throttle toward the next waypoint once the race may start.
    void FixedUpdate()
    {
        IRDSCarControllInput inputs = GetCarInputs();
        List<Transform> waypoints = IRDSWPManager.GetWaypointsList();
        if (!IRDSStatistics.GetCanRace() || endRace || waypoints.Count == 0)
        {
            if (inputs) inputs.Set(0f, 1f, 0f);
            if (!IRDSStatistics.GetCanRace()) lapStart = Time.time;
            return;
        }
        Vector3 toNext = transform.InverseTransformPoint(waypoints[navigation.currentWaypoint].position);
        float steer = Mathf.Clamp(toNext.x / Mathf.Max(toNext.magnitude, 0.01f) * 2f, -1f, 1f);
        wrongWay = toNext.z < 0f;
        if (!inputs) return;
        inputs.Set(1f, 0f, steer);
    }

    public IRDSCarControllInput GetCarInputs() => GetComponent<IRDSCarControllInput>();
    public string GetDriverName() => driverName;
    public int GetLap() => lap;
    public bool GetEndRace() => endRace;
    public int GetCurrentWaypoint() => navigation.currentWaypoint;
    public float GetStartTime() => IRDSStatistics.startTime;
    public float GetCarSpeed() => GetComponent<Rigidbody>() ? GetComponent<Rigidbody>().velocity.magnitude * 3.6f : 0f;
    public float GetCurrentLapTime() => endRace ? 0f : Time.time - lapStart;
    public string GetCurrentLapTimeString() => IRDSStatistics.TimeString(GetCurrentLapTime());
    public float GetFastestLapTime() => fastestLap;
    public string GetFastestLapTimeString() => IRDSStatistics.TimeString(fastestLap);
    public float GetTotalTime() => endRace ? totalTime : Time.time - IRDSStatistics.startTime;
    public string GetTotalTimeString() => IRDSStatistics.TimeString(GetTotalTime());
    public string GetEllapsedTimeString() => IRDSStatistics.TimeString(Time.time - IRDSStatistics.startTime);
    public float GetCorneringSpeedFactor() => corneringSpeedFactor;
    public void SetCorneringSpeedFactor(float factor) => corneringSpeedFactor = factor;
    public void ResetOvertakeOffsets() { }

    // For the race order: laps, then waypoints reached, then nearness to the next one.
    internal float Progress() => navigation.reached * 100000f - navigation.DistanceToNext();
}

public class IRDSStatistics : MonoBehaviour
{
    public int totalLaps = 3;
    static IRDSStatistics current;
    static bool canRace;
    internal static float startTime;
    readonly List<IRDSCarControllerAI> finished = new List<IRDSCarControllerAI>();

    void Awake()
    {
        current = this;
        canRace = false;
    }

    public static bool GetCanRace() => canRace;

    public static void SetCanRace(bool value)
    {
        if (value && !canRace) startTime = Time.time;
        canRace = value;
    }

    public static int GetTotalLaps() => current ? current.totalLaps : 0;

    public static IRDSCarControllerAI GetCurrentCar() =>
        current ? System.Array.Find(current.GetAllDrivers(), d => d.GetCarInputs() && d.GetCarInputs().GetCarPilot()) : null;

    public IRDSCarControllerAI[] GetAllDrivers() => FindObjectsOfType<IRDSCarControllerAI>();

    public int GetCurrentCarPosition() => GetCurrentCar() ? GetCurrentCar().racePosition : 0;
    public float GetCurrentCarTotalTime() => GetCurrentCar() ? GetCurrentCar().GetTotalTime() : 0f;
    public string GetCurrentCarTotalTimeString() => TimeString(GetCurrentCarTotalTime());
    public bool GetCurrentCarEndRace() => GetCurrentCar() && GetCurrentCar().GetEndRace();

    // Finished cars keep the order they finished in; the others follow by progress.
    void LateUpdate()
    {
        var drivers = new List<IRDSCarControllerAI>(GetAllDrivers());
        foreach (IRDSCarControllerAI driver in drivers)
            if (driver.GetEndRace() && !finished.Contains(driver)) finished.Add(driver);
        drivers.RemoveAll(finished.Contains);
        drivers.Sort((a, b) => b.Progress().CompareTo(a.Progress()));
        drivers.InsertRange(0, finished.FindAll(d => d));
        for (int i = 0; i < drivers.Count; i++) drivers[i].racePosition = i + 1;
    }

    internal static string TimeString(float seconds) =>
        string.Format("{0:00}:{1:00}.{2:00}", (int)(seconds / 60f), (int)seconds % 60, (int)(seconds * 100f) % 100);
}

public class IRDSLevelLoadVariables : MonoBehaviour
{
    public bool assignCarsToAIDrivers;
    public AICarsDrivers[] carsDrivers;
    public int numberOfAiCars;
    public int levelOfAICarsMin;
    public int levelOfAICarsMax;
    public string selectedCar;

    // The settings are carried into the race scene.
    void Awake() => DontDestroyOnLoad(gameObject);
}

public class AICarsDrivers
{
    public string driverName;
    public string car;
    public Color carColor;
}
