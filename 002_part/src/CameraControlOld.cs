/*
 * Drives an older camera that damps its z toward 11 units ahead of the target every frame and
 * reads touches itself. Before the crash state, a tap on the camera button cycles four
 * field-of-view presets. After rotate sets carexploded and fades in the game-over screen, taps on
 * the menu or restart button load the matching scene following a short delay. TotalDamage shows a
 * one-to-three star texture, plays a sound and saves the value under a key chosen from the scene
 * name.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraControlOld : MonoBehaviour
{
    public Transform target;
    private bool carexploded;
    public GUITexture gameover;
    public GUITexture totaldamage;
    public GUITexture menu;
    public GUITexture restart;
    private int myvalueconverted;
    public AudioClip click;
    public GUITexture CameraView;
    public AudioClip camerasound;
    /// <summary>
    /// Current zoom preset. Start sets it to 1, and each camera-button tap moves it through 1, 2,
    /// 3, 4 and back to 1.
    /// </summary>
    private int camerazoom;
    public GUITexture stars;
    /// <summary>
    /// Star textures indexed by value minus one. The array needs three entries for TotalDamage(3).
    /// </summary>
    public Texture2D[] frames;
    public AudioClip starssnd;
    /// <summary>
    /// Damping time for SmoothDamp. Update moves it by 0.001 per frame toward 0.3 while chasing and
    /// toward 0 otherwise.
    /// </summary>
    public float smoothTime;
    private float yVelocity;
    private bool nomorez;
    private bool chasing;
    public ParticleEmitter smoke;
    public ParticleEmitter glassbreak;
    private float height;

    public CameraControlOld()
    {
        smoothTime = 0.3f;
    }

    public virtual void Start()
    {
        // Hides the star, game-over and damage textures, and starts the zoom cycle at preset 1.
        stars.enabled = false;
        gameover.enabled = false;
        totaldamage.enabled = false;
        camerazoom = (int) 1;
    }

    public virtual void Update()
    {
        if (chasing)
        {
            // The cap is checked before the add, so the value can finish one step above 0.299.
            if (!(smoothTime > 0.299f))
            {
                smoothTime += 0.001f;
            }
        }
        else if (!(smoothTime < 0.001f))
        {
            smoothTime -= 0.001f;
        }
        var num = default(float);
        if ((target.position.z != 0f))
        {
            // Moves toward a point 11 units beyond the target on z. When the target's z is exactly
            // 0, num keeps its default of 0 and the camera is placed at z = 0.
            num = Mathf.SmoothDamp(transform.position.z, target.position.z + 11f, ref yVelocity, smoothTime);
        }
        transform.position = new Vector3(transform.position.x, transform.position.y, num);
        var num2 = (int) 0;
        Touch touch2;
        if ((Input.touchCount > 0))
        {
            // Every touch is scanned, but only touches that began this frame act.
            while (num2 < Input.touchCount)
            {
                touch2 = Input.GetTouch(num2);
                if ((touch2.phase == TouchPhase.Began))
                {
                    if (carexploded)
                    {
                        // The menu button is checked first. The enabled tests stop hidden buttons
                        // from responding, and loadmenu and restartlevel disable their own button
                        // straight away so a second tap does not queue another load.
                        if (menu.HitTest(touch2.position) && menu.enabled)
                        {
                            GetComponent<AudioSource>().PlayOneShot(click);
                            StartCoroutine_Auto(loadmenu());
                        }
                        else if (restart.HitTest(touch2.position) && restart.enabled)
                        {
                            GetComponent<AudioSource>().PlayOneShot(click);
                            StartCoroutine_Auto(restartlevel());
                        }
                    }
                    // The camera button reacts only before carexploded is set.
                    if (CameraView.HitTest(touch2.position) && !carexploded)
                    {
                        GetComponent<AudioSource>().PlayOneShot(camerasound);
                        // Each tap advances the preset and sets the field of view to 50, 60, 50
                        // and 40, with height 3, 5, 4 and 3. The first tap after Start therefore
                        // gives a field of view of 50.
                        if (camerazoom == 1)
                        {
                            GetComponent<Camera>().fieldOfView = (float) 50;
                            height = 3f;
                            camerazoom = (int) 2;
                        }
                        else if (camerazoom == 2)
                        {
                            GetComponent<Camera>().fieldOfView = (float) 60;
                            height = 5f;
                            camerazoom = (int) 3;
                        }
                        else if (camerazoom == 3)
                        {
                            GetComponent<Camera>().fieldOfView = (float) 50;
                            height = 4f;
                            camerazoom = (int) 4;
                        }
                        else if (camerazoom == 4)
                        {
                            GetComponent<Camera>().fieldOfView = (float) 40;
                            height = 3f;
                            camerazoom = (int) 1;
                        }
                    }
                }
                checked { num2++; }
            }
        }
    }

    public virtual IEnumerator loadmenu()
    {
        // Hiding the button before the wait keeps it from matching further taps.
        menu.enabled = false;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        Application.LoadLevel("Menu");
    }

    public virtual IEnumerator restartlevel()
    {
        restart.enabled = false;
        gameover.enabled = false;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Coroutine that restores normal time, shows and fades in the game-over texture, and sets
    /// carexploded. Six seconds later it enables and fades in the menu and restart buttons, which
    /// accept taps only from then on.
    /// </summary>
    public virtual IEnumerator rotate()
    {
        Time.timeScale = 1f;
        gameover.enabled = true;
        gameover.gameObject.SendMessage("FadeIn");
        carexploded = true;
        yield return new WaitForSeconds((float) 6);
        menu.enabled = true;
        restart.enabled = true;
        menu.gameObject.SendMessage("FadeIn");
        restart.gameObject.SendMessage("FadeIn");
    }

    /// <summary>
    /// Values 1 to 3 pick frames[0] to frames[2]. Any other value keeps the current texture but
    /// still plays the sound and shows the stars.
    /// </summary>
    public virtual void TotalDamage(int val)
    {
        myvalueconverted = val;
        print(RuntimeServices.op_Addition("myvalueconverted = ", myvalueconverted));
        if (myvalueconverted == 1)
        {
            stars.texture = frames[0];
        }
        else if (myvalueconverted == 2)
        {
            stars.texture = frames[1];
        }
        else if (myvalueconverted == 3)
        {
            stars.texture = frames[2];
        }
        GetComponent<AudioSource>().PlayOneShot(starssnd);
        stars.enabled = true;
        // Saves val under a stars key only for Scene01 to Scene15, matching exact names with no Hi
        // or Low variants. For example, Scene07 stores the value under TexasLevel1Stars.
        if (Application.loadedLevelName == "Scene01")
        {
            PlayerPrefs.SetInt("FloridaLevel1Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene02")
        {
            PlayerPrefs.SetInt("FloridaLevel2Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene03")
        {
            PlayerPrefs.SetInt("FloridaLevel3Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene04")
        {
            PlayerPrefs.SetInt("CaliforniaLevel1Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene05")
        {
            PlayerPrefs.SetInt("CaliforniaLevel2Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene06")
        {
            PlayerPrefs.SetInt("CaliforniaLevel3Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene07")
        {
            PlayerPrefs.SetInt("TexasLevel1Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene08")
        {
            PlayerPrefs.SetInt("TexasLevel2Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene09")
        {
            PlayerPrefs.SetInt("TexasLevel3Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene10")
        {
            PlayerPrefs.SetInt("ColoradoLevel1Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene11")
        {
            PlayerPrefs.SetInt("ColoradoLevel2Stars", myvalueconverted);
        }
        else if (Application.loadedLevelName == "Scene12")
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
    /// Hides the star display that TotalDamage showed.
    /// </summary>
    public virtual void RemoveStars()
    {
        stars.enabled = false;
    }

    public virtual void SmokeGlassBreak()
    {
        smoke.Emit();
        glassbreak.Emit();
    }

    /// <summary>
    /// Coroutine that sets chasing for three seconds so Update raises smoothTime. If runs overlap,
    /// chasing ends when the earliest one expires.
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

    public virtual void Main()
    {
    }
}
