/*
 * Runs a shop screen for seven helicopter models indexed 0 to 6. Update reads touches: the arrows
 * step randmaterial and call ChangeTruck, which swaps the displayed model at HeliMount and
 * refreshes the stats texture, price label and owned badge, while the buy button calls Buytruck to
 * spend cash. Cash lives in the PlayerPrefs key MyCash, and ownership lives in MyHeli as a single
 * highest owned index, so owning index n means owning every model from 0 to n. Start loads both
 * keys into the fields that Buytruck checks.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]

public class CustomiseHeliControl : MonoBehaviour {
    public AudioClip fireworkssound;
    public GUITexture RightArrow;
    public GUITexture LeftArrow;
    public AudioClip click;
    public AudioClip wrongclick;
    public GUITexture StatesGUI;
    /// <summary>
    /// ChangeTruck indexes this directly with randmaterial, so it needs an entry for each index
    /// from 0 to 6.
    /// </summary>
    public Texture2D[] Stats;
    private int mycash;
    public GUIText mycashgui;
    public GUITexture buy;
    public GUITexture owned;
    /// <summary>
    /// Highest owned model index as stored under MyHeli; a missing key gives 0, which still counts
    /// model 0 as owned.
    /// </summary>
    private int mycars;
    /// <summary>
    /// Ownership flags for models 0 through 6 in order; this class only ever sets them to true.
    /// </summary>
    private bool truckowned01;
    private bool truckowned02;
    private bool truckowned03;
    private bool truckowned04;
    private bool truckowned05;
    private bool truckowned06;
    private bool truckowned07;
    public GUIText curpricegui;
    public GUITexture menu;
    public GUITexture getcash;
    public GameObject Heli01;
    public GameObject Heli02;
    public GameObject Heli03;
    public GameObject Heli04;
    public GameObject Heli05;
    public GameObject Heli06;
    public GameObject Heli07;

    public Transform HeliMount;
    private int randmaterial;
    /// <summary>
    /// The displayed model alternates between these two slots: even indices spawn into clone and
    /// odd ones into clone2, and each change destroys the other slot. Because the arrows move one
    /// step at a time, the model being replaced is always in the slot that gets destroyed.
    /// </summary>
    public GameObject clone;
    public GameObject clone2;
    private bool emitnow;


    public virtual void Awake() {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = false;
        // Starting at index 0 matches the $1000000 label that Start sets.
        randmaterial = 0;
        LeftArrow.enabled = false;
        // On screens wider than 1000 pixels, this object's camera gets a field of view of 66.
        if (Screen.width > 1000) {
            GetComponent<Camera>().fieldOfView = 66;
        }
    }

    public virtual void Start() {
        // This is always true, so the comparisons below test HasKey alone.
        bool @bool = true;
        curpricegui.text = "$1000000";
        if ((PlayerPrefs.HasKey("MyCash") == @bool)) {
            mycash = PlayerPrefs.GetInt("MyCash");
        }
        else
        {
            mycash = 0;
        }
        if ((PlayerPrefs.HasKey("MyHeli") == @bool)) {
            mycars = PlayerPrefs.GetInt("MyHeli");
        }
        else
        {
            mycars = 0;
        }
        // Expands the stored highest index into flags, matching MarkOwnedUpTo: for example, MyHeli
        // 3 marks models 0 to 3 owned. A value outside 0 to 6 matches no branch and leaves every
        // flag false.
        if (mycars == 0) {
            truckowned01 = true;
        }
        else if (mycars == 1) {
            truckowned01 = true;
            truckowned02 = true;
        }
        else if (mycars == 2) {
            truckowned01 = true;
            truckowned02 = true;
            truckowned03 = true;
        }
        else if (mycars == 3) {
            truckowned01 = true;
            truckowned02 = true;
            truckowned03 = true;
            truckowned04 = true;
        }
        else if (mycars == 4) {
            truckowned01 = true;
            truckowned02 = true;
            truckowned03 = true;
            truckowned04 = true;
            truckowned05 = true;
        }
        else if (mycars == 5) {
            truckowned01 = true;
            truckowned02 = true;
            truckowned03 = true;
            truckowned04 = true;
            truckowned05 = true;
            truckowned06 = true;
            
        }
        else if (mycars == 6) {
            truckowned01 = true;
            truckowned02 = true;
            truckowned03 = true;
            truckowned04 = true;
            truckowned05 = true;
            truckowned06 = true;
            truckowned07 = true;
        }
    }

    public virtual void Update() {
        // Hiding the left arrow at 0 and the right arrow at 6 keeps single taps within the range
        // of Stats and the model branches.
        if (randmaterial == 0) {
            LeftArrow.enabled = false;
            RightArrow.enabled = true;
        }
        else 
        {
            if (randmaterial == 6) {
                LeftArrow.enabled = true;
                RightArrow.enabled = false;
            }
            else {
                LeftArrow.enabled = true;
                RightArrow.enabled = true;
            }
        }
        mycashgui.text = ("$" + mycash);
        // Every touch that begins this frame is handled, but each one triggers at most one
        // control, checked in the order right arrow, left arrow, buy, menu, get cash.
        if (Input.touchCount > 0) {
           for (int i = 0; (i < Input.touchCount); i++) {
               Touch touch = Input.GetTouch(i);
               if (touch.phase == TouchPhase.Began) {
                   if ((RightArrow.HitTest(touch.position) && RightArrow.enabled)) {
                       GetComponent<AudioSource>().volume = 1.0f;
                       GetComponent<AudioSource>().PlayOneShot(click);
                       // The index changes before StartCoroutine, and the coroutine runs up to its
                       // first yield at once, so the new model appears in this same frame.
                       randmaterial++;
                       StartCoroutine(ChangeTruck());
                   }
                   else if ((LeftArrow.HitTest(touch.position) && LeftArrow.enabled)) {
                       GetComponent<AudioSource>().volume = 1.0f;
                       GetComponent<AudioSource>().PlayOneShot(click);
                       randmaterial--;
                       StartCoroutine(ChangeTruck());
                   }
                   else if( buy.HitTest(touch.position) && buy.enabled){
                       GetComponent<AudioSource>().volume = 1.0f;
                       GetComponent<AudioSource>().PlayOneShot(click);
                       StartCoroutine(Buytruck());
                   }
                   else if (menu.HitTest(touch.position)) {
                       GetComponent<AudioSource>().volume = 1.0f;
                       GetComponent<AudioSource>().PlayOneShot(click);
                       StartCoroutine(BackToMenu());
                   }
                   else if( getcash.HitTest(touch.position)){
                       GetComponent<AudioSource>().volume = 1.0f;
                       GetComponent<AudioSource>().PlayOneShot(click);
                       StartCoroutine(loadCash());
                   }
               }
           }
        }
    }

    public virtual IEnumerator BackToMenu() {
        // The half-second delay gives the click started in Update time to play before the Menu
        // scene loads.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Menu");
    }

    public virtual IEnumerator loadCash() {
        // The same delay comes before loading the Cash scene.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Cash");
    }

    /// <summary>
    /// Shows the model at randmaterial. One branch below runs for each index from 0 to 6: it
    /// destroys the other slot, spawns the new prefab at HeliMount with the prefab's own rotation,
    /// writes the price, and shows the owned badge when the matching flag is set. After half a
    /// second it sets the volume, which Update raised to 1, back to 0.8.
    /// </summary>
    public virtual IEnumerator ChangeTruck() {
        StatesGUI.texture = Stats[randmaterial];
        emitnow = true;
        // Example: stepping from 2 to 3 destroys clone, which holds model 2, and spawns Heli04
        // into clone2.
        if (randmaterial == 0) {
            Destroy(clone2);
            clone = (GameObject)Instantiate(Heli01, HeliMount.position, Heli01.transform.rotation);
            curpricegui.text = "$1000000";
            if (truckowned01) {
                owned.enabled = true;
            }
            else
            {
                owned.enabled = false;
            }
        }
        else 
        {
            if (randmaterial == 1) {
                Destroy(clone);
                clone2 = (GameObject)Instantiate(Heli02, HeliMount.position, Heli02.transform.rotation);
                curpricegui.text = "$1700000";
                if (truckowned02) {
                    owned.enabled = true;
                }
                else
                {
                    owned.enabled = false;
                }
            }
        }
        if (randmaterial == 2) {
            Destroy(clone2);
            clone = (GameObject)Instantiate(Heli03, HeliMount.position, Heli03.transform.rotation);
            curpricegui.text = "$2900000";
            if (truckowned03) {
                owned.enabled = true;
            }
            else
            {
                owned.enabled = false;
            }
        }
        if (randmaterial == 3) {
            Destroy(clone);
            Vector3 newhelimount = HeliMount.position;
            // Only model 3 is raised 1.4 units above the mount.
            newhelimount.y += 1.4f;
            clone2 = (GameObject)Instantiate(Heli04, newhelimount, Heli04.transform.rotation);
            curpricegui.text = "$4300000";
            if (truckowned04) {
                owned.enabled = true;
            }
            else
            {
                owned.enabled = false;
            }
        }
        if (randmaterial == 4) {
            Destroy(clone2);
            clone = (GameObject)Instantiate(Heli05, HeliMount.position, Heli05.transform.rotation);
            curpricegui.text = "$5900000";
            if (truckowned05) {
                owned.enabled = true;
            }
            else
            {
                owned.enabled = false;
            }
        }
        if (randmaterial == 5) {
            Destroy(clone);
            clone2 = (GameObject)Instantiate(Heli06, HeliMount.position, Heli06.transform.rotation);
            curpricegui.text = "$7900000";
            if (truckowned06) {
                owned.enabled = true;
             }
            else
            {
                owned.enabled = false;
            }
        }
        if (randmaterial == 6) {
            Destroy(clone2);
            clone = (GameObject)Instantiate(Heli07, HeliMount.position, Heli07.transform.rotation);
            curpricegui.text = "$10000000";
            if (truckowned07) {
                owned.enabled = true;
            }
            else
            {
                owned.enabled = false;
            }
        }
        yield return new WaitForSeconds(0.5f);
        GetComponent<AudioSource>().volume = 0.8f;
    }

    /// <summary>
    /// Buys the displayed model if cash covers its price and it is not already owned; prices are
    /// 1000000, 1700000, 2900000, 4300000, 5900000, 7900000 and 10000000 for indices 0 to 6,
    /// matching the ChangeTruck labels. Example: with 5000000 cash on index 3, 4300000 is taken,
    /// MyCash becomes 700000, MyHeli becomes 3 and models 0 to 3 count as owned. If any check
    /// fails, it plays wrongclick instead.
    /// </summary>
    public virtual IEnumerator Buytruck() {
        if (randmaterial == 0 && mycash >= 1000000 && !truckowned01) {
            mycash -= 1000000;
            PlayerPrefs.SetInt("MyCash", mycash);
            // Index 0 sets its single flag directly, which gives the same result as
            // MarkOwnedUpTo(0).
            PlayerPrefs.SetInt("MyHeli", 0);
            mycars = 0;
            truckowned01 = true;
            owned.enabled = true;
            emitnow = true;
        }
        else if (randmaterial == 1 && mycash >= 1700000 && !truckowned02) {
            mycash -= 1700000;
            PlayerPrefs.SetInt("MyCash", mycash);
            PlayerPrefs.SetInt("MyHeli", 1);
            mycars = 1;
            // Lower models are flagged without being charged, since MyHeli records only one
            // highest index.
            MarkOwnedUpTo(1);
            owned.enabled = true;
            emitnow = true;
        } 
        else if (randmaterial == 2 && mycash >= 2900000 && !truckowned03) {
            mycash -= 2900000;
            PlayerPrefs.SetInt("MyCash", mycash);
            PlayerPrefs.SetInt("MyHeli", 2);
            mycars = 2;
            MarkOwnedUpTo(2);
            owned.enabled = true;
            emitnow = true;
        } 
        else if (randmaterial == 3 && mycash >= 4300000 && !truckowned04) {
            mycash -= 4300000;
            PlayerPrefs.SetInt("MyCash", mycash);
            PlayerPrefs.SetInt("MyHeli", 3);
            mycars = 3;
            MarkOwnedUpTo(3);
            owned.enabled = true;
            emitnow = true;
        } 
        else if (randmaterial == 4 && mycash >= 5900000 && !truckowned05) {
            mycash -= 5900000;
            PlayerPrefs.SetInt("MyCash", mycash);
            PlayerPrefs.SetInt("MyHeli", 4);
            mycars = 4;
            MarkOwnedUpTo(4);
            owned.enabled = true;
            emitnow = true;
        } 
        else if (randmaterial == 5 && mycash >= 7900000 && !truckowned06) {
            mycash -= 7900000;
            PlayerPrefs.SetInt("MyCash", mycash);
            PlayerPrefs.SetInt("MyHeli", 5);
            mycars = 5;
            MarkOwnedUpTo(5);
            owned.enabled = true;
            emitnow = true;
        }
        else if (randmaterial == 6 && mycash >= 10000000 && !truckowned07) {
            mycash -= 10000000;
            PlayerPrefs.SetInt("MyCash", mycash);
            PlayerPrefs.SetInt("MyHeli", 6);
            mycars = 6;
            MarkOwnedUpTo(6);
            owned.enabled = true;
            emitnow = true;
        }
        else
        {
            GetComponent<AudioSource>().volume = 1.0f;
            GetComponent<AudioSource>().PlayOneShot(wrongclick);
        }
        // Restores the normal 0.8 volume after the click or wrongclick sound.
        yield return new WaitForSeconds(0.5f);
        GetComponent<AudioSource>().volume = 0.8f;
    }
    /// <summary>
    /// ORs each flag with its threshold, so flags only turn on: n = 2 sets the first three and
    /// leaves the others unchanged, and a negative n changes nothing.
    /// </summary>
    private void MarkOwnedUpTo(int n) {
        truckowned01 |= n >= 0;
        truckowned02 |= n >= 1;
        truckowned03 |= n >= 2;
        truckowned04 |= n >= 3;
        truckowned05 |= n >= 4;
        truckowned06 |= n >= 5;
        truckowned07 |= n >= 6;
    }
    public void Main () {}
}
