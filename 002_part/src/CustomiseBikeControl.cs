/*
 * Runs a five-model bike shop screen. The arrows step randmaterial through indices 0 to 4,
 * swapping the body texture and stats image and showing the price and owned state, and a buy
 * button spends cash. Ownership is cumulative: a saved "MyBike" value n means models 0 through n
 * are owned. Start loads that value, and MarkOwnedUpTo extends it after a purchase. Cash is read
 * from and written back to the "MyCash" PlayerPrefs key. Update turns began-touches into
 * coroutines; the menu and cash buttons wait half a second before loading their scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CustomiseBikeControl : MonoBehaviour
{
    /// <summary>
    /// Indexed by randmaterial, so it and Stats need at least five entries.
    /// </summary>
    public Texture[] MyMaterial;
    public Renderer MyBody;
    /// <summary>
    /// Index of the model on display. Update keeps it in 0..4 by hiding the left arrow at 0 and the
    /// right arrow at 4.
    /// </summary>
    private int randmaterial;
    public GameObject truck;
    public ParticleEmitter fireworks;
    private bool emitnow;
    public AudioClip fireworkssound;
    public GUITexture RightArrow;
    public GUITexture LeftArrow;
    public AudioClip click;
    public AudioClip wrongclick;
    public GUITexture StatesGUI;
    public Texture2D[] Stats;
    private int mycash;
    public GUIText mycashgui;
    public GUITexture buy;
    public GUITexture owned;
    /// <summary>
    /// Highest owned model index as saved under "MyBike"; 0 means only the free model.
    /// </summary>
    private int mycars;
    /// <summary>
    /// One flag per model index 0..4. They are only ever set, never cleared, during a visit to this
    /// screen.
    /// </summary>
    private bool truckowned01;
    private bool truckowned02;
    private bool truckowned03;
    private bool truckowned04;
    private bool truckowned05;
    public GUIText curpricegui;
    public GUITexture menu;
    public GUITexture getcash;
    public CustomiseBikeControl()
    {
        return;
    }
    
    public virtual void Awake()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = false;
        this.randmaterial = 0;
        this.LeftArrow.enabled = false;
        // Screens wider than 1000 pixels get a 66-degree field of view on this object's camera.
        if (Screen.width > 1000)
        {
            this.GetComponent<Camera>().fieldOfView = 66f;
        }
        return;
    }
    
    public virtual void Start()
    {
        bool keyExists = true;
        this.curpricegui.text = "Free";
        // A missing key starts the player with zero cash.
        if (PlayerPrefs.HasKey("MyCash") == keyExists)
        {
            this.mycash = PlayerPrefs.GetInt("MyCash");
        }
        else
        {
            this.mycash = 0;
        }
        // A missing key leaves only model 0 owned.
        if (PlayerPrefs.HasKey("MyBike") == keyExists)
        {
            this.mycars = PlayerPrefs.GetInt("MyBike");
        }
        else
        {
            this.mycars = 0;
        }
        this.owned.enabled = false;
        // The net result is that owned is shown, which matches model 0, displayed first and always
        // owned.
        this.owned.enabled = true;
        // Sets flags 0 through mycars, e.g. mycars=2 sets models 0, 1 and 2 owned. A saved value
        // outside 0..4 leaves every flag false.
        if (this.mycars == 0)
        {
            this.truckowned01 = true;
        }
        else
        {
            if (this.mycars == 1)
            {
                this.truckowned01 = true;
                this.truckowned02 = true;
            }
            else
            {
                if (this.mycars == 2)
                {
                    this.truckowned01 = true;
                    this.truckowned02 = true;
                    this.truckowned03 = true;
                }
                else
                {
                    if (this.mycars == 3)
                    {
                        this.truckowned01 = true;
                        this.truckowned02 = true;
                        this.truckowned03 = true;
                        this.truckowned04 = true;
                    }
                    else
                    {
                        if (this.mycars == 4)
                        {
                            this.truckowned01 = true;
                            this.truckowned02 = true;
                            this.truckowned03 = true;
                            this.truckowned04 = true;
                            this.truckowned05 = true;
                        }
                    }
                }
            }
        }
        this.MyBody.material.mainTexture = this.MyMaterial[this.randmaterial];
        return;
    }
    
    public virtual void Update()
    {
        // Arrow visibility is what stops randmaterial leaving 0..4, since taps on a disabled arrow
        // are ignored below.
        if (this.randmaterial == 0)
        {
            this.LeftArrow.enabled = false;
            this.RightArrow.enabled = true;
        }
        else
        {
            if (this.randmaterial == 4)
            {
                this.LeftArrow.enabled = true;
                this.RightArrow.enabled = false;
            }
            else
            {
                this.LeftArrow.enabled = true;
                this.RightArrow.enabled = true;
            }
        }
        // Refreshed every frame so a purchase shows up at once.
        this.mycashgui.text = "$" + this.mycash;
        if (Input.touchCount <= 0)
        {
            return;
        }
        // Only touches that began this frame count. Each touch triggers at most one button,
        // checked in the order right, left, buy, menu, get cash.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase != TouchPhase.Began)
            {
                continue;
            }
            if (this.RightArrow.HitTest(touch.position) && this.RightArrow.enabled)
            {
                this.GetComponent<AudioSource>().volume = 1f;
                this.GetComponent<AudioSource>().PlayOneShot(this.click);
                // The index changes before the coroutine starts, so ChangeTruck reads the new
                // model.
                this.randmaterial++;
                this.StartCoroutine(this.ChangeTruck());
                continue;
            }
            if (this.LeftArrow.HitTest(touch.position) && this.LeftArrow.enabled)
            {
                this.GetComponent<AudioSource>().volume = 1f;
                this.GetComponent<AudioSource>().PlayOneShot(this.click);
                this.randmaterial--;
                this.StartCoroutine(this.ChangeTruck());
                continue;
            }
            if (this.buy.HitTest(touch.position) && this.buy.enabled)
            {
                this.GetComponent<AudioSource>().volume = 1f;
                this.GetComponent<AudioSource>().PlayOneShot(this.click);
                this.StartCoroutine(this.Buytruck());
                continue;
            }
            // Unlike the arrows and buy, menu and getcash are not checked for being enabled.
            if (this.menu.HitTest(touch.position))
            {
                this.GetComponent<AudioSource>().volume = 1f;
                this.GetComponent<AudioSource>().PlayOneShot(this.click);
                this.StartCoroutine(this.BackToMenu());
                continue;
            }
            if (!this.getcash.HitTest(touch.position))
            {
                continue;
            }
            this.GetComponent<AudioSource>().volume = 1f;
            this.GetComponent<AudioSource>().PlayOneShot(this.click);
            this.StartCoroutine(this.loadCash());
        }
        return;
    }
    
    public virtual IEnumerator BackToMenu()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Menu");
    }
    
    public virtual IEnumerator loadCash()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Cash");
    }
    
    /// <summary>
    /// Everything before the yield runs in the same frame as the tap. It applies the texture, stats
    /// image, price text and owned state for the new index, then restores volume to 0.8 after half
    /// a second.
    /// </summary>
    public virtual IEnumerator ChangeTruck()
    {
        this.truck.SendMessage("ResetRotation");
        this.MyBody.material.mainTexture = this.MyMaterial[this.randmaterial];
        this.StatesGUI.texture = this.Stats[this.randmaterial];
        this.emitnow = true;
        this.fireworks.Emit();
        // Price table: 0 free, 1 300000, 2 450000, 3 750000, 4 1000000. The indices are distinct,
        // so at most one branch runs.
        if (this.randmaterial == 0)
        {
            this.curpricegui.text = "Free";
            this.owned.enabled = this.truckowned01;
        }
        else if (this.randmaterial == 1)
        {
            this.curpricegui.text = "$300000";
            this.owned.enabled = this.truckowned02;
        }
        if (this.randmaterial == 2)
        {
            this.curpricegui.text = "$450000";
            this.owned.enabled = this.truckowned03;
        }
        if (this.randmaterial == 3)
        {
            this.curpricegui.text = "$750000";
            this.owned.enabled = this.truckowned04;
        }
        if (this.randmaterial == 4)
        {
            this.curpricegui.text = "$1000000";
            this.owned.enabled = this.truckowned05;
        }
        yield return new WaitForSeconds(0.5f);
        this.GetComponent<AudioSource>().volume = 0.8f;
    }
    
    /// <summary>
    /// A purchase needs the selected model, enough cash and the model not yet owned. With 500000
    /// cash on model 2, 450000 is taken, 50000 is saved and "MyBike" becomes 2. Model 0, an owned
    /// model or too little cash plays wrongclick instead.
    /// </summary>
    public virtual IEnumerator Buytruck()
    {
        if (this.randmaterial == 1 && this.mycash >= 300000 && !this.truckowned02)
        {
            this.mycash -= 300000;
            PlayerPrefs.SetInt("MyCash", this.mycash);
            PlayerPrefs.SetInt("MyBike", 1);
            this.mycars = 1;
            // Buying model 1 also keeps model 0 owned; buying a higher model marks every lower one
            // owned too.
            this.MarkOwnedUpTo(1);
            this.owned.enabled = true;
            this.emitnow = true;
            this.fireworks.Emit();
            this.GetComponent<AudioSource>().PlayOneShot(this.fireworkssound);
        }
        else if (this.randmaterial == 2 && this.mycash >= 450000 && !this.truckowned03)
        {
            this.mycash -= 450000;
            PlayerPrefs.SetInt("MyCash", this.mycash);
            PlayerPrefs.SetInt("MyBike", 2);
            this.mycars = 2;
            this.MarkOwnedUpTo(2);
            this.owned.enabled = true;
            this.emitnow = true;
            this.fireworks.Emit();
            this.GetComponent<AudioSource>().PlayOneShot(this.fireworkssound);
        }
        else if (this.randmaterial == 3 && this.mycash >= 750000 && !this.truckowned04)
        {
            this.mycash -= 750000;
            PlayerPrefs.SetInt("MyCash", this.mycash);
            PlayerPrefs.SetInt("MyBike", 3);
            this.mycars = 3;
            this.MarkOwnedUpTo(3);
            this.owned.enabled = true;
            this.emitnow = true;
            this.fireworks.Emit();
            this.GetComponent<AudioSource>().PlayOneShot(this.fireworkssound);
        }
        else if (this.randmaterial == 4 && this.mycash >= 1000000 && !this.truckowned05)
        {
            this.mycash -= 1000000;
            PlayerPrefs.SetInt("MyCash", this.mycash);
            // Saving the bought index as "MyBike" is what lets Start rebuild ownership of models
            // 0..4 on the next visit.
            PlayerPrefs.SetInt("MyBike", 4);
            this.mycars = 4;
            this.MarkOwnedUpTo(4);
            this.owned.enabled = true;
            this.emitnow = true;
            this.fireworks.Emit();
            this.GetComponent<AudioSource>().PlayOneShot(this.fireworkssound);
        }
        else
        {
            this.GetComponent<AudioSource>().volume = 1f;
            this.GetComponent<AudioSource>().PlayOneShot(this.wrongclick);
        }
        // Volume drops back to 0.8 half a second after any buy attempt, successful or not.
        yield return new WaitForSeconds(0.5f);
        this.GetComponent<AudioSource>().volume = 0.8f;
    }
    
    /// <summary>
    /// OR-assignment only adds ownership: n=2 sets models 0, 1 and 2 and leaves the flags for 3 and
    /// 4 as they were.
    /// </summary>
    private void MarkOwnedUpTo(int n)
    {
        this.truckowned01 |= n >= 0;
        this.truckowned02 |= n >= 1;
        this.truckowned03 |= n >= 2;
        this.truckowned04 |= n >= 3;
        this.truckowned05 |= n >= 4;
    }
    
}
