/*
 * Keeps a camera trailing a Player-tagged target along z while the game runs. It records the
 * furthest z the target has reached and sends it Respawn once the target drops more than 7 units
 * behind that mark. AdjustSmoothTime flags a three-second chase, and during it Update eases the
 * damping time back up toward 0.3. Other methods switch zoom presets, play rotation clips,
 * unparent the camera, and save a per-level value to PlayerPrefs using a key chosen by scene name.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraControl02 : MonoBehaviour
{
    public Transform target;
    private bool carexploded;
    private int myvalueconverted;
    public AudioClip click;
    /// <summary>
    /// This damping time is passed to SmoothDamp. Update moves it by 0.001 per frame: up toward 0.3
    /// while chasing, and down toward 0 otherwise.
    /// </summary>
    public float smoothTime;
    private float yVelocity;
    private bool nomorez;
    private bool chasing;
    public ParticleEmitter smoke;
    public ParticleEmitter glassbreak;
    private float height;
    /// <summary>
    /// Zoom step that AdjustZoom cycles through 1, 2 and 3. It stays 0 until the first call.
    /// </summary>
    private int zoom;
    private Transform myTransform;
    /// <summary>
    /// Furthest z the target has reached. It starts at -999 so that the first tracked position
    /// replaces it.
    /// </summary>
    private float previousZPos;
    private float currentZPos;

    public CameraControl02()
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
        // A Player-tagged object must exist when Start runs. Whatever target the inspector set is
        // overwritten here.
        target = (Transform) GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
    }

    public virtual void Update()
    {
        if (chasing)
        {
            // The cap is tested before the add, so smoothTime rises in steps of 0.001 until it
            // first exceeds 0.299. Climbing from 0 takes about 300 frames.
            if (!(smoothTime > 0.299f))
            {
                smoothTime += 0.001f;
            }
        }
        else if (!(smoothTime < 0.001f))
        {
            smoothTime -= 0.001f;
        }
        float num;
        // Following is skipped entirely while timeScale is 0.
        if (((!RuntimeServices.EqualityOperator(target.position.z, null)) && (Time.timeScale != 0f)))
        {
            currentZPos = target.position.z;
            // Ratchets the mark forward only. For example, if the target reaches z = 50 and then
            // falls back to 48, previousZPos stays 50.
            if (!(currentZPos <= previousZPos))
            {
                previousZPos = currentZPos;
            }
            if (!(target.position.z < previousZPos))
            {
                // The camera damps its z toward 7 units behind the target and leaves x and y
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

    /// <summary>
    /// WaitForSeconds counts scaled time, so the half-second delay finishes only if timeScale is
    /// above 0. After it, time is restored to normal before the Menu scene loads.
    /// </summary>
    public virtual IEnumerator loadmenu()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Uses the same delay, then reloads the current scene by its index.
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

    /// <summary>
    /// Stores val unchanged under a stars key chosen by the loaded scene name. Scene01 to Scene12
    /// also match their Hi and Low variants, while Scene13 to Scene15 match only the base name. Any
    /// other scene writes nothing. For example, Scene05Low stores the value under
    /// CaliforniaLevel2Stars.
    /// </summary>
    public virtual void TotalDamage(int val)
    {
        myvalueconverted = val;
        print(RuntimeServices.op_Addition("myvalueconverted = ", myvalueconverted));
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
    /// Plays the clip named RotateLeft, while RotateLeft plays RotateRight. Method names and clip
    /// names pair crosswise.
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
    /// Unparenting leaves the camera in world space, so it no longer moves with its former parent.
    /// </summary>
    public virtual void Detatch()
    {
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
    /// Coroutine that turns chasing on for three seconds. If two runs overlap, chasing ends when
    /// the first one expires.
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
    /// Cycles zoom 1, 2, 3, 1 and sets the field of view to 70, 60 and 85 in turn. Each step also
    /// pitches the camera about its local x axis by -6.15, -3.85 and then 10 degrees. These sum to
    /// zero, so one full cycle returns the camera to its starting pitch.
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
