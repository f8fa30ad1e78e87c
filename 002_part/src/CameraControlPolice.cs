/*
 * Keeps a camera trailing an inspector-assigned target along z, but only after Detatch has
 * unparented it and enabled following. It tracks the furthest z the target has reached and sends
 * Respawn once the target falls more than 7 units behind that mark. If the target becomes null or
 * is destroyed, the camera destroys its own object. The other methods handle chase damping, the
 * three zoom presets, rotation clips and a per-scene PlayerPrefs save.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraControlPolice : MonoBehaviour
{
    public Transform target;
    private bool carexploded;
    private int myvalueconverted;
    public AudioClip click;
    public float smoothTime;
    private float yVelocity;
    private bool nomorez;
    private bool chasing;
    public ParticleEmitter smoke;
    public ParticleEmitter glassbreak;
    private float height;
    /// <summary>
    /// Zoom step, starting at 0. AdjustZoom moves it through 1, 2, 3 and back to 1.
    /// </summary>
    private int zoom;
    private Transform myTransform;
    /// <summary>
    /// Highest z the target has reached. The initial -999 lets the first followed frame take over.
    /// </summary>
    private float previousZPos;
    private float currentZPos;
    /// <summary>
    /// Set only by Detatch. Until then Update skips following and the respawn check.
    /// </summary>
    private bool FollowMe;

    public CameraControlPolice()
    {
        smoothTime = 0.3f;
    }

    public virtual void Awake()
    {
        zoom = (int) 0;
    }

    public virtual void Start()
    {
        myTransform = transform;
        previousZPos = (float) -999;
    }

    public virtual void Update()
    {
        if (chasing)
        {
            // Because the test comes before the add, the value can overshoot 0.299 by one 0.001
            // step.
            if (!(smoothTime > 0.299f))
            {
                smoothTime += 0.001f;
            }
        }
        else if (!(smoothTime < 0.001f))
        {
            smoothTime -= 0.001f;
        }
        // Unity's null comparison is also true for a destroyed target, so losing the target
        // removes this camera's object.
        if ((target != null))
        {
            if (FollowMe)
            {
                currentZPos = target.position.z;
                // The mark only ever moves forward; after a peak at z = 30, falling back to z = 25
                // leaves it at 30.
                if (!(currentZPos <= previousZPos))
                {
                    previousZPos = currentZPos;
                }
                float num;
                if (!(target.position.z < previousZPos))
                {
                    // Damps z toward a point 7 units behind the target and keeps x and y
                    // unchanged.
                    num = Mathf.SmoothDamp(myTransform.position.z, target.position.z - 7f, ref yVelocity, smoothTime);
                    myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, num);
                }
                else if (!(currentZPos >= (previousZPos - 7)))
                {
                    target.gameObject.SendMessage("Respawn");
                }
            }
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so timeScale must be above 0 for this delay to finish
    /// before the Menu scene loads.
    /// </summary>
    public virtual IEnumerator loadmenu()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Waits half a second, restores time, then reloads the current scene by index.
    /// </summary>
    public virtual IEnumerator restartlevel()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void rotate()
    {
        Time.timeScale = 1f;
        carexploded = true;
    }

    public virtual void TotalDamage(int val)
    {
        myvalueconverted = val;
        print(RuntimeServices.op_Addition("myvalueconverted = ", myvalueconverted));
        // Saves val under a key chosen by scene name. Scene01 to Scene12 match with or without the
        // Hi and Low suffixes, and Scene13 to Scene15 match only exactly; any other name stores
        // nothing. For example, Scene11Hi stores under ColoradoLevel2Stars.
        if ((Application.loadedLevelName == "Scene01") || ((Application.loadedLevelName == "Scene01Hi") || (Application.loadedLevelName == "Scene01Low")))
        {
            PlayerPrefs.SetInt("FloridaLevel1Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene02") || ((Application.loadedLevelName == "Scene02Hi") || (Application.loadedLevelName == "Scene02Low")))
        {
            PlayerPrefs.SetInt("FloridaLevel2Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene03") || ((Application.loadedLevelName == "Scene03Hi") || (Application.loadedLevelName == "Scene03Low")))
        {
            PlayerPrefs.SetInt("FloridaLevel3Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene04") || ((Application.loadedLevelName == "Scene04Hi") || (Application.loadedLevelName == "Scene04Low")))
        {
            PlayerPrefs.SetInt("CaliforniaLevel1Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene05") || ((Application.loadedLevelName == "Scene05Hi") || (Application.loadedLevelName == "Scene05Low")))
        {
            PlayerPrefs.SetInt("CaliforniaLevel2Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene06") || ((Application.loadedLevelName == "Scene06Hi") || (Application.loadedLevelName == "Scene06Low")))
        {
            PlayerPrefs.SetInt("CaliforniaLevel3Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene07") || ((Application.loadedLevelName == "Scene07Hi") || (Application.loadedLevelName == "Scene07Low")))
        {
            PlayerPrefs.SetInt("TexasLevel1Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene08") || ((Application.loadedLevelName == "Scene08Hi") || (Application.loadedLevelName == "Scene08Low")))
        {
            PlayerPrefs.SetInt("TexasLevel2Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene09") || ((Application.loadedLevelName == "Scene09Hi") || (Application.loadedLevelName == "Scene09Low")))
        {
            PlayerPrefs.SetInt("TexasLevel3Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene10") || ((Application.loadedLevelName == "Scene10Hi") || (Application.loadedLevelName == "Scene10Low")))
        {
            PlayerPrefs.SetInt("ColoradoLevel1Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene11") || ((Application.loadedLevelName == "Scene11Hi") || (Application.loadedLevelName == "Scene11Low")))
        {
            PlayerPrefs.SetInt("ColoradoLevel2Stars", myvalueconverted);
        }
        else if ((Application.loadedLevelName == "Scene12") || ((Application.loadedLevelName == "Scene12Hi") || (Application.loadedLevelName == "Scene12Low")))
        {
            PlayerPrefs.SetInt("ColoradoLevel3Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene13")
        {
            PlayerPrefs.SetInt("NevadaLevel1Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene14")
        {
            PlayerPrefs.SetInt("NevadaLevel2Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene15")
        {
            PlayerPrefs.SetInt("NevadaLevel3Stars", myvalueconverted);
        }
    }

    /// <summary>
    /// The clip played is the opposite-named one, and RotateLeft does the reverse.
    /// </summary>
    public virtual void RotateRight()
    {
        GetComponent<Animation>().Play("RotateLeft");
    }

    public virtual void RotateLeft()
    {
        GetComponent<Animation>().Play("RotateRight");
    }

    /// <summary>
    /// Turns following on and unparents in a single step, so following starts from the camera's
    /// current world position.
    /// </summary>
    public virtual void Detatch()
    {
        FollowMe = true;
        myTransform.parent = null;
    }

    public virtual void RemoveStars()
    {
    }

    public virtual void SmokeGlassBreak()
    {
        smoke.Emit();
        glassbreak.Emit();
    }

    /// <summary>
    /// Coroutine that holds chasing true for three seconds while Update raises smoothTime. The
    /// first of several overlapping runs to expire clears it.
    /// </summary>
    public virtual IEnumerator AdjustSmoothTime()
    {
        chasing = true;
        yield return new WaitForSeconds(3f);
        chasing = false;
    }

    public virtual void LookAtMe()
    {
        carexploded = true;
    }

    /// <summary>
    /// Wraps zoom back to 1 once it goes past 3, then applies a field of view of 70, 60 or 85. The
    /// local pitch changes of -6.15, -3.85 and 10 degrees cancel over a full cycle.
    /// </summary>
    public virtual void AdjustZoom()
    {
        checked { zoom++; }
        if (zoom > 3)
        {
            zoom = (int) 1;
        }
        if (zoom == 1)
        {
            GetComponent<Camera>().fieldOfView = (float) 70;
            myTransform.rotation = (myTransform.rotation * Quaternion.Euler(-6.15f, (float) 0, (float) 0));
        }
        else if (zoom == 2)
        {
            GetComponent<Camera>().fieldOfView = (float) 60;
            myTransform.rotation = (myTransform.rotation * Quaternion.Euler(-3.85f, (float) 0, (float) 0));
        }
        else if (zoom == 3)
        {
            GetComponent<Camera>().fieldOfView = (float) 85;
            myTransform.rotation = (myTransform.rotation * Quaternion.Euler(10f, (float) 0, (float) 0));
        }
    }

    public virtual void Main()
    {
    }
}
