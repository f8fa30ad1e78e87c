/*
 * Runs an upgrade store screen: it loads the saved cash balance, shows which of five tiers in six
 * upgrade lines are owned, and lets the player buy the next tier of each line. Awake reads or
 * creates the "Cash" key and shows it; Start then checks PlayerPrefs for each tier key, turning
 * owned tiers' sprites to "StoreUpgradeYes" and setting each line's cost label to its next price.
 * The purchase handlers test those sprites, not PlayerPrefs, so Start must have run before any
 * purchase. A successful purchase subtracts the price from the shared cash field, saves the tier
 * key and the new balance, and updates the labels and sprite. Every outcome shows a message that
 * Update hides after five seconds, and the Wheels, Shucks, Brakes and Nitro keys carry the current
 * truck suffix while Acceleration and TopSpeed keys do not.
 */
using UnityEngine;


public class PickupsControllerNGUICSharp : MonoBehaviour
{
	/// <summary>
	/// Popup shown after every purchase attempt, whether it succeeds or fails; Awake hides it at
	/// load and Update hides it again once timer has passed.
	/// </summary>
	public GameObject internetmessage;

	/// <summary>
	/// Text inside the popup; each handler sets it just before activating internetmessage, so the
	/// popup never shows a stale message from an earlier attempt.
	/// </summary>
	public UILabel messagelabel;

	/// <summary>
	/// Absolute deadline in Time.time seconds, not a countdown; each message sets it to the current
	/// time plus 5 and Update compares it against Time.time each frame.
	/// </summary>
	private float timer;

	/// <summary>
	/// In-memory balance that every purchase handler checks and reduces. It is read from
	/// PlayerPrefs only once, in Awake, and each successful purchase writes it back to "Cash",
	/// replacing whatever that key held.
	/// </summary>
	private int cash;
	
	/// <summary>
	/// Balance display; every change to cash is followed by rewriting this label in the form "my
	/// cash $" followed by the number.
	/// </summary>
	public UILabel myCash;
	
	// Acceleration start
	public UILabel CostAcceleration;
	
	/// <summary>
	/// The five Acceleration sprites double as ownership flags: a sprite whose spriteName is
	/// "StoreUpgradeYes" counts as bought, and the handlers for higher tiers require every lower
	/// sprite to carry that name.
	/// </summary>
	public UISprite Acceleration01;
	
	public UISprite Acceleration02;
	
	public UISprite Acceleration03;
	
	public UISprite Acceleration04;
	
	public UISprite Acceleration05;
	
	// Acceleration end
	
	// TopSpeed start
	public UILabel CostTopSpeed;
		
	/// <summary>
	/// TopSpeed tiers follow the same sprite-as-flag rule, and their PlayerPrefs keys, like
	/// Acceleration's, have no truck suffix, so one purchase applies whatever truck is selected.
	/// </summary>
	public UISprite TopSpeed01;
	
	public UISprite TopSpeed02;
	
	public UISprite TopSpeed03;
	
	public UISprite TopSpeed04;
	
	public UISprite TopSpeed05;		
	// TopSpeed end
	
	// WHEELS start
	public UILabel CostWheels;
			
	/// <summary>
	/// Wheels sprites reflect the truck that was current when Start ran; their keys end with the
	/// truck suffix, so another truck starts with none of these tiers.
	/// </summary>
	public UISprite Wheels01;
	
	public UISprite Wheels02;
	
	public UISprite Wheels03;
	
	public UISprite Wheels04;
	
	public UISprite Wheels05;		
	// WHEELS end
	
	// SHUCKS start
	public UILabel CostShucks;
		
	/// <summary>
	/// Shucks sprites use the same truck-suffixed keys as Wheels, for example "Shucks03" followed
	/// by "01" for truck 1.
	/// </summary>
	public UISprite Shucks01;
	
	public UISprite Shucks02;
	
	public UISprite Shucks03;
	
	public UISprite Shucks04;
	
	public UISprite Shucks05;		
	// SHUCKS end
	
	// BRAKES start
	public UILabel CostBrakes;
		
	/// <summary>
	/// Brakes sprites follow the truck-suffixed key scheme too; a tier bought for one truck stays
	/// unmarked when the screen loads for another.
	/// </summary>
	public UISprite Brakes01;
	
	public UISprite Brakes02;
	
	public UISprite Brakes03;
	
	public UISprite Brakes04;
	
	public UISprite Brakes05;		
	// BRAKES end
	
	// NITRO start
	public UILabel CostNitro;
		
	/// <summary>
	/// Nitro sprites are the last truck-suffixed line; the same five-tier rules and prices apply as
	/// for every other line.
	/// </summary>
	public UISprite Nitro01;
	
	public UISprite Nitro02;
	
	public UISprite Nitro03;
	
	public UISprite Nitro04;
	
	public UISprite Nitro05;		
	// NITRO end
	
	/// <summary>
	/// The game reads the wheel, shock, brake and nitro tiers per truck, e.g. "Nitro05" + "01" for
	/// truck 1, so they are saved and restored for the current truck (1 until one is chosen).
	/// </summary>
	private string truck
	{
		// The suffix is read from PlayerPrefs on every access, so a key is built from the truck
		// current at that moment. CurTruck 1 gives "01" and 7 gives "07", while 12 gives "012"
		// because the "0" is always prefixed.
		get { return "0" + PlayerPrefs.GetInt("CurTruck", 1); }
	}

	/// <summary>
	/// Runs before Start, so cash and its label are ready before Start builds the store state.
	/// </summary>
	private void Awake ()
	{
		 
		// Force the game into portrait mode
UnityEngine.Screen.orientation = ScreenOrientation.Portrait;

// Disable auto-rotation
UnityEngine.Screen.autorotateToLandscapeLeft = false;

// Disable auto-rotation
UnityEngine.Screen.autorotateToLandscapeRight = false;

// Only allow portrait screen mode
UnityEngine.Screen.autorotateToPortraitUpsideDown = true;

// Only allow portrait screen mode
UnityEngine.Screen.autorotateToPortrait = true;
		
			// Hidden here so the screen opens without a popup; Update only hides it once a message
			// has set timer.
			internetmessage.SetActive(false);

		// CASH START 
		if (PlayerPrefs.HasKey("Cash"))
		{		
			// An existing key is trusted as is; no range check is made, so a stored negative
			// balance loads unchanged.
			cash = PlayerPrefs.GetInt("Cash");
		} 
		else
		{
			// On first launch the balance starts at 0 and is written straight away, so later
			// HasKey checks find it.
			cash = 0;
			PlayerPrefs.SetInt("Cash", cash);
			
		}
		
		// Shows the balance loaded or created just above, for example "my cash $0" on first
		// launch.
		myCash.text = "my cash $" + cash;
		// CASH END
	}

	/// <summary>
	/// Rebuilds ownership on screen from PlayerPrefs. Each line starts at the tier 1 price, and
	/// every tier key found, checked from 01 to 05, overwrites the cost label with the next tier's
	/// price, so the highest owned tier decides the label.
	/// </summary>
	private void Start ()
	{
		// Reset time
	if (Time.timeScale == 0)
	{
		// Time.time stops advancing while the time scale is 0, so without this reset the popup
		// deadline checked in Update would never be reached and a message would stay on screen.
		Time.timeScale = 1;
	}
		
			// Acceleration start
	CostAcceleration.text = "$4000";
	
	// Worked example: with keys Acceleration01 and Acceleration02 saved, the label goes "$4000",
	// then "$10000", then "$15000", and sprites 01 and 02 become "StoreUpgradeYes". Only key
	// presence matters; the stored value is never read here.
	if (PlayerPrefs.HasKey("Acceleration01"))
	{		
		Acceleration01.spriteName = "StoreUpgradeYes";		
		CostAcceleration.text = "$10000";
	} 
	
	if (PlayerPrefs.HasKey("Acceleration02"))
	{		
		Acceleration02.spriteName = "StoreUpgradeYes";		
		CostAcceleration.text = "$15000";
	} 
		
	if (PlayerPrefs.HasKey("Acceleration03"))
	{		
		Acceleration03.spriteName = "StoreUpgradeYes";		
		CostAcceleration.text = "$25000";
	} 
	
	if (PlayerPrefs.HasKey("Acceleration04"))
	{		
		Acceleration04.spriteName = "StoreUpgradeYes";		
		CostAcceleration.text = "$35000";
	} 
	
	if (PlayerPrefs.HasKey("Acceleration05"))
	{		
		Acceleration05.spriteName = "StoreUpgradeYes";		
		// "Full!" replaces any price once the fifth tier key exists, since this is the last check
		// for the line.
		CostAcceleration.text = "Full!";
	} 	
			// Acceleration end
			
			// TopSpeed start
	CostTopSpeed.text = "$4000";
	
	// TopSpeed uses the same cascade as Acceleration, with keys that have no truck suffix.
	if (PlayerPrefs.HasKey("TopSpeed01"))
	{		
		TopSpeed01.spriteName = "StoreUpgradeYes";		
		CostTopSpeed.text = "$10000";
	} 
	
	if (PlayerPrefs.HasKey("TopSpeed02"))
	{		
		TopSpeed02.spriteName = "StoreUpgradeYes";		
		CostTopSpeed.text = "$15000";
	} 
		
	if (PlayerPrefs.HasKey("TopSpeed03"))
	{		
		TopSpeed03.spriteName = "StoreUpgradeYes";		
		CostTopSpeed.text = "$25000";
	} 
	
	if (PlayerPrefs.HasKey("TopSpeed04"))
	{		
		TopSpeed04.spriteName = "StoreUpgradeYes";		
		CostTopSpeed.text = "$35000";
	} 
	
	if (PlayerPrefs.HasKey("TopSpeed05"))
	{		
		TopSpeed05.spriteName = "StoreUpgradeYes";		
		CostTopSpeed.text = "Full!";
	} 	
			// TopSpeed end
			
			// Wheels start
	CostWheels.text = "$4000";
	
	// The key checked here is the tier name plus the truck suffix, for example "Wheels01" + "01"
	// gives "Wheels0101" for truck 1.
	if (PlayerPrefs.HasKey("Wheels01" + truck))
	{		
		Wheels01.spriteName = "StoreUpgradeYes";		
		CostWheels.text = "$10000";
	} 
	
	if (PlayerPrefs.HasKey("Wheels02" + truck))
	{		
		Wheels02.spriteName = "StoreUpgradeYes";		
		CostWheels.text = "$15000";
	} 
		
	if (PlayerPrefs.HasKey("Wheels03" + truck))
	{		
		Wheels03.spriteName = "StoreUpgradeYes";		
		CostWheels.text = "$25000";
	} 
	
	if (PlayerPrefs.HasKey("Wheels04" + truck))
	{		
		Wheels04.spriteName = "StoreUpgradeYes";		
		CostWheels.text = "$35000";
	} 
	
	if (PlayerPrefs.HasKey("Wheels05" + truck))
	{		
		Wheels05.spriteName = "StoreUpgradeYes";		
		// With Wheels05 owned for this truck the label ends as "Full!" whatever the earlier checks
		// set.
		CostWheels.text = "Full!";
	} 	
			// Wheels end
			
			// Shucks start
	CostShucks.text = "$4000";
	
	// Shucks keys are truck-suffixed like Wheels, so switching trucks and reloading the scene
	// shows that truck's own tiers.
	if (PlayerPrefs.HasKey("Shucks01" + truck))
	{		
		Shucks01.spriteName = "StoreUpgradeYes";		
		CostShucks.text = "$10000";
	} 
	
	if (PlayerPrefs.HasKey("Shucks02" + truck))
	{		
		Shucks02.spriteName = "StoreUpgradeYes";		
		CostShucks.text = "$15000";
	} 
		
	if (PlayerPrefs.HasKey("Shucks03" + truck))
	{		
		Shucks03.spriteName = "StoreUpgradeYes";		
		CostShucks.text = "$25000";
	} 
	
	if (PlayerPrefs.HasKey("Shucks04" + truck))
	{		
		Shucks04.spriteName = "StoreUpgradeYes";		
		CostShucks.text = "$35000";
	} 
	
	if (PlayerPrefs.HasKey("Shucks05" + truck))
	{		
		Shucks05.spriteName = "StoreUpgradeYes";		
		CostShucks.text = "Full!";
	} 	
			// Shucks end
			
			// Brakes start
	CostBrakes.text = "$4000";
	
	// Brakes cascade, truck-suffixed, with the same prices as the other lines.
	if (PlayerPrefs.HasKey("Brakes01" + truck))
	{		
		Brakes01.spriteName = "StoreUpgradeYes";		
		CostBrakes.text = "$10000";
	} 
	
	if (PlayerPrefs.HasKey("Brakes02" + truck))
	{		
		Brakes02.spriteName = "StoreUpgradeYes";		
		CostBrakes.text = "$15000";
	} 
		
	if (PlayerPrefs.HasKey("Brakes03" + truck))
	{		
		Brakes03.spriteName = "StoreUpgradeYes";		
		CostBrakes.text = "$25000";
	} 
	
	if (PlayerPrefs.HasKey("Brakes04" + truck))
	{		
		Brakes04.spriteName = "StoreUpgradeYes";		
		CostBrakes.text = "$35000";
	} 
	
	if (PlayerPrefs.HasKey("Brakes05" + truck))
	{		
		Brakes05.spriteName = "StoreUpgradeYes";		
		CostBrakes.text = "Full!";
	} 	
			// Brakes end
			
			// Nitro start
	CostNitro.text = "$4000";
	
	// Nitro cascade; after this block all six lines reflect saved state and the handlers below can
	// rely on the sprites.
	if (PlayerPrefs.HasKey("Nitro01" + truck))
	{		
		Nitro01.spriteName = "StoreUpgradeYes";		
		CostNitro.text = "$10000";
	} 
	
	if (PlayerPrefs.HasKey("Nitro02" + truck))
	{		
		Nitro02.spriteName = "StoreUpgradeYes";		
		CostNitro.text = "$15000";
	} 
		
	if (PlayerPrefs.HasKey("Nitro03" + truck))
	{		
		Nitro03.spriteName = "StoreUpgradeYes";		
		CostNitro.text = "$25000";
	} 
	
	if (PlayerPrefs.HasKey("Nitro04" + truck))
	{		
		Nitro04.spriteName = "StoreUpgradeYes";		
		CostNitro.text = "$35000";
	} 
	
	if (PlayerPrefs.HasKey("Nitro05" + truck))
	{		
		Nitro05.spriteName = "StoreUpgradeYes";		
		CostNitro.text = "Full!";
	} 	
			// Nitro end
	}

	/// <summary>
	/// Hides the popup once its five-second deadline has passed; the activeSelf test skips the
	/// SetActive call on frames where it is already hidden.
	/// </summary>
	private void Update ()
	{
		// Strict comparison: a message shown at Time.time 12.0 sets timer to 17.0, and the popup
		// hides on the first frame whose time is past 17.0.
		if (timer < Time.time && internetmessage.activeSelf)
		{
			internetmessage.SetActive(false);
		}
	}
	
/// <summary>
/// Leaves the store by loading the "Menu" scene; nothing in this class calls it or the purchase
/// handlers below.
/// </summary>
private void BackFromCash()
{
	
	
			// Back to the --- Menu
	Application.LoadLevel("Menu");
}

// Acceleration start
private void AccelerationFun01()
	{
		// Tier 1 has no prerequisite, so the checks are only already-owned, then cash. Ownership
		// is read from the sprite name that Start or an earlier purchase set.
		if (Acceleration01.spriteName != "StoreUpgradeYes")
		{
			// The comparison is strict: a balance of exactly 4000 gets the "Not enough cash"
			// message, while 4001 succeeds and leaves 1.
			if (cash > 4000)
			{
				if (Acceleration01.spriteName != "StoreUpgradeYes")
		{	
			// The price is taken from the in-memory balance first, and the same balance is then
			// saved, so the stored and displayed cash match.
			cash = cash - 4000;
			
			// Saving the key is what makes Start mark this tier on the next load; the stored
			// number is not read anywhere in this class.
			PlayerPrefs.SetInt("Acceleration01", 50);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			// Every message uses the same five-second deadline, and a newer message pushes the
			// deadline out again.
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		// After a purchase the label shows the next tier's price, matching what Start would show
		// on reload.
		CostAcceleration.text = "$10000";
			
			// Setting the sprite last still takes effect at once: the next tap on this tier
			// reports "already have", and the tier 2 handler's prerequisite now passes.
			Acceleration01.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				// Nothing is changed on this path; only the message, deadline and popup are set.
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			// Reached when the tier sprite is already "StoreUpgradeYes", whether Start found the
			// key or an earlier purchase set the sprite.
			messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void AccelerationFun02()
	{
	
		// The order of checks is prerequisite, then owned, then cash, so a player without tier 1
		// sees "you must purchase previous upgrade/s" even if they also lack the cash.
		if (Acceleration01.spriteName == "StoreUpgradeYes")
		{
			if (Acceleration02.spriteName != "StoreUpgradeYes")
			{
				// Worked example: cash 12000 passes 12000 > 10000, leaving 2000, and the label
				// moves to "$15000".
				if (cash > 10000)
			{
				if (Acceleration02.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 10000;
			
			PlayerPrefs.SetInt("Acceleration02", 45);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		CostAcceleration.text = "$15000";
		
			Acceleration02.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			// Shown when tier 1's sprite is not yet "StoreUpgradeYes".
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void AccelerationFun03()
	{
	
		// Both lower tiers must be marked; because the sprites come from saved keys, a key written
		// out of order elsewhere could make this pass or fail independently of this handler.
		if (Acceleration01.spriteName == "StoreUpgradeYes" && Acceleration02.spriteName == "StoreUpgradeYes")
		{
			if (Acceleration03.spriteName != "StoreUpgradeYes")
			{
				// Tier 3 costs 15000; a balance of exactly 15000 does not pass the strict test.
				if (cash > 15000)
			{
				if (Acceleration03.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 15000;
			
			PlayerPrefs.SetInt("Acceleration03", 35);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		// The label now shows the tier 4 price.
		CostAcceleration.text = "$25000";
			
				Acceleration03.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void AccelerationFun04()
	{
	
		// Three lower sprites must be marked before tier 4 can be bought.
		if (Acceleration01.spriteName == "StoreUpgradeYes" && Acceleration02.spriteName == "StoreUpgradeYes" && Acceleration03.spriteName == "StoreUpgradeYes")
		{
			if (Acceleration04.spriteName != "StoreUpgradeYes")
			{
				if (cash > 25000)
			{
				if (Acceleration04.spriteName != "StoreUpgradeYes")
		{	
			// Worked example: cash 30000 passes 30000 > 25000, leaving 5000, which is not enough
			// for tier 5 at 35000.
			cash = cash - 25000;
			
			PlayerPrefs.SetInt("Acceleration04", 15);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		CostAcceleration.text = "$35000";
			
					Acceleration04.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void AccelerationFun05()
	{
	
		// All four lower tiers must be marked; this is the last Acceleration tier.
		if (Acceleration01.spriteName == "StoreUpgradeYes" && Acceleration02.spriteName == "StoreUpgradeYes" && Acceleration03.spriteName == "StoreUpgradeYes" && Acceleration04.spriteName == "StoreUpgradeYes")
		{
			if (Acceleration05.spriteName != "StoreUpgradeYes")
			{
				if (cash > 35000)
			{
				if (Acceleration05.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 35000;
			
			PlayerPrefs.SetInt("Acceleration05", 5);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		// With the top tier bought no further price applies, so the label shows "Full!" as Start
		// would.
		CostAcceleration.text = "Full!";
			
					Acceleration05.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	// Acceleration end
	
	// TopSpeed start
private void TopSpeedFun01()
	{
		// TopSpeed handlers mirror the Acceleration ones step for step, with the same prices,
		// messages and check order, and write keys without a truck suffix.
		if (TopSpeed01.spriteName != "StoreUpgradeYes")
		{
			// Strict test again: 4000 exactly is refused.
			if (cash > 4000)
			{
				if (TopSpeed01.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 4000;
			
			// The key has no truck suffix, so this tier counts for every truck when Start next
			// runs.
			PlayerPrefs.SetInt("TopSpeed01", 10);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		CostTopSpeed.text = "$10000";
			
					TopSpeed01.spriteName = "StoreUpgradeYes";
					
		}
			}	
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void TopSpeedFun02()
	{
	
		// Tier 2 requires tier 1's sprite to be marked.
		if (TopSpeed01.spriteName == "StoreUpgradeYes")
		{
			if (TopSpeed02.spriteName != "StoreUpgradeYes")
			{
				if (cash > 10000)
			{
				if (TopSpeed02.spriteName != "StoreUpgradeYes")
		{	
			// Worked example: cash 10500 passes 10500 > 10000 and leaves 500.
			cash = cash - 10000;
			
			PlayerPrefs.SetInt("TopSpeed02", 20);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		CostTopSpeed.text = "$15000";
		
			TopSpeed02.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void TopSpeedFun03()
	{
	
		// Tiers 1 and 2 must both be marked.
		if (TopSpeed01.spriteName == "StoreUpgradeYes" && TopSpeed02.spriteName == "StoreUpgradeYes")
		{
			if (TopSpeed03.spriteName != "StoreUpgradeYes")
			{
				if (cash > 15000)
			{
				if (TopSpeed03.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 15000;
			
			PlayerPrefs.SetInt("TopSpeed03", 30);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		CostTopSpeed.text = "$25000";
		
				TopSpeed03.spriteName = "StoreUpgradeYes";
				
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void TopSpeedFun04()
	{
	
		// Tiers 1 to 3 must be marked.
		if (TopSpeed01.spriteName == "StoreUpgradeYes" && TopSpeed02.spriteName == "StoreUpgradeYes" && TopSpeed03.spriteName == "StoreUpgradeYes")
		{
			if (TopSpeed04.spriteName != "StoreUpgradeYes")
			{
				if (cash > 25000)
			{
				if (TopSpeed04.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 25000;
			
			PlayerPrefs.SetInt("TopSpeed04", 50);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
		
		myCash.text = "my cash $" + cash;
		
		CostTopSpeed.text = "$35000";
		
				TopSpeed04.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void TopSpeedFun05()
	{
	
		// Tiers 1 to 4 must be marked; this is the last TopSpeed tier.
		if (TopSpeed01.spriteName == "StoreUpgradeYes" && TopSpeed02.spriteName == "StoreUpgradeYes" && TopSpeed03.spriteName == "StoreUpgradeYes" && TopSpeed04.spriteName == "StoreUpgradeYes")
		{
			if (TopSpeed05.spriteName != "StoreUpgradeYes")
			{
				if (cash > 35000)
			{
				if (TopSpeed05.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 35000;
			
			PlayerPrefs.SetInt("TopSpeed05", 80);
			PlayerPrefs.SetInt("Cash", cash);
			
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
		myCash.text = "my cash $" + cash;
		
		// The label reads "Full!" once the last tier is bought.
		CostTopSpeed.text = "Full!";
		
			TopSpeed05.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	// TopSpeed end
	
	// Wheels start
private void WheelsFun01()
	{
		// Wheels handlers follow the same flow, but the saved key includes the truck suffix read
		// at the moment of purchase.
		if (Wheels01.spriteName != "StoreUpgradeYes")
		{
			if (cash > 4000)
			{
				if (Wheels01.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 4000;
				
				// Built from CurTruck at purchase time, for example "Wheels01" + "01". If CurTruck
				// changed after Start ran, the key goes to the new truck while the sprites still
				// show the old one's state.
				PlayerPrefs.SetInt("Wheels01" + truck, 60);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);	
				
				myCash.text = "my cash $" + cash;
				
				CostWheels.text = "$10000";
			
				Wheels01.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void WheelsFun02()
	{
	
		// Prerequisite for Wheels tier 2 is tier 1's sprite; the sprites reflect the truck loaded
		// at Start.
		if (Wheels01.spriteName == "StoreUpgradeYes")
		{
			if (Wheels02.spriteName != "StoreUpgradeYes")
			{
					if (cash > 10000)
			{
				if (Wheels02.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 10000;
				
				// Truck-suffixed key, for example "Wheels02" + "01" for truck 1.
				PlayerPrefs.SetInt("Wheels02" + truck, 50);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);	
				
				myCash.text = "my cash $" + cash;
				
				CostWheels.text = "$15000";
			
				Wheels02.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void WheelsFun03()
	{
	
		// Both lower Wheels tiers must be marked.
		if (Wheels01.spriteName == "StoreUpgradeYes" && Wheels02.spriteName == "StoreUpgradeYes")
		{
			if (Wheels03.spriteName != "StoreUpgradeYes")
			{
					if (cash > 15000)
			{
				if (Wheels03.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 15000;
				
				PlayerPrefs.SetInt("Wheels03" + truck, 40);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);	
				
					myCash.text = "my cash $" + cash;
					
					CostWheels.text = "$25000";
			
					Wheels03.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void WheelsFun04()
	{
	
		// Three lower Wheels tiers must be marked.
		if (Wheels01.spriteName == "StoreUpgradeYes" && Wheels02.spriteName == "StoreUpgradeYes" && Wheels03.spriteName == "StoreUpgradeYes")
		{
			if (Wheels04.spriteName != "StoreUpgradeYes")
			{
					if (cash > 25000)
			{
				if (Wheels04.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 25000;
				
				PlayerPrefs.SetInt("Wheels04" + truck, 30);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostWheels.text = "$35000";
			
					Wheels04.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void WheelsFun05()
	{
	
		// All four lower Wheels tiers must be marked before the final tier.
		if (Wheels01.spriteName == "StoreUpgradeYes" && Wheels02.spriteName == "StoreUpgradeYes" && Wheels03.spriteName == "StoreUpgradeYes" && Wheels04.spriteName == "StoreUpgradeYes")
		{
			if (Wheels05.spriteName != "StoreUpgradeYes")
			{
					if (cash > 35000)
			{
				if (Wheels05.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 35000;
				
				PlayerPrefs.SetInt("Wheels05" + truck, 20);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					// "Full!" matches the label Start sets when the Wheels05 key exists for this
					// truck.
					CostWheels.text = "Full!";
			
					Wheels05.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	// Wheels end
	
	// Shucks start
private void ShucksFun01()
	{
		// Shucks handlers use the same flow and truck-suffixed keys as Wheels.
		if (Shucks01.spriteName != "StoreUpgradeYes")
		{
			if (cash > 4000)
			{
				if (Shucks01.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 4000;
				
				// Saved under the tier name plus the truck suffix, so only the current truck gains
				// it.
				PlayerPrefs.SetInt("Shucks01" + truck, 5);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);	
				
				myCash.text = "my cash $" + cash;
				
				CostShucks.text = "$10000";
		
				Shucks01.spriteName = "StoreUpgradeYes";
				
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void ShucksFun02()
	{
	
		// Prerequisite is the tier 1 Shucks sprite.
		if (Shucks01.spriteName == "StoreUpgradeYes")
		{
			if (Shucks02.spriteName != "StoreUpgradeYes")
			{
					if (cash > 10000)
			{
				if (Shucks02.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 10000;
				
				PlayerPrefs.SetInt("Shucks02" + truck, 20);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
				myCash.text = "my cash $" + cash;
				
				CostShucks.text = "$15000";
			
				Shucks02.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void ShucksFun03()
	{
	
		// Tiers 1 and 2 of Shucks must be marked.
		if (Shucks01.spriteName == "StoreUpgradeYes" && Shucks02.spriteName == "StoreUpgradeYes")
		{
			if (Shucks03.spriteName != "StoreUpgradeYes")
			{
					if (cash > 15000)
			{
				if (Shucks03.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 15000;
				
				PlayerPrefs.SetInt("Shucks03" + truck, 25);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
				myCash.text = "my cash $" + cash;
				
				CostShucks.text = "$25000";
			
				Shucks03.spriteName = "StoreUpgradeYes";
				
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void ShucksFun04()
	{
	
		// Tiers 1 to 3 of Shucks must be marked.
		if (Shucks01.spriteName == "StoreUpgradeYes" && Shucks02.spriteName == "StoreUpgradeYes" && Shucks03.spriteName == "StoreUpgradeYes")
		{
			if (Shucks04.spriteName != "StoreUpgradeYes")
			{
					if (cash > 25000)
			{
				if (Shucks04.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 25000;
				
				PlayerPrefs.SetInt("Shucks04" + truck, 35);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
				myCash.text = "my cash $" + cash;
				
				CostShucks.text = "$35000";
			
				Shucks04.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void ShucksFun05()
	{
	
		// All four lower Shucks tiers must be marked; this is the final tier.
		if (Shucks01.spriteName == "StoreUpgradeYes" && Shucks02.spriteName == "StoreUpgradeYes" && Shucks03.spriteName == "StoreUpgradeYes" && Shucks04.spriteName == "StoreUpgradeYes")
		{
			if (Shucks05.spriteName != "StoreUpgradeYes")
			{
					if (cash > 35000)
			{
				if (Shucks05.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 35000;
				
				PlayerPrefs.SetInt("Shucks05" + truck, 50);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
				myCash.text = "my cash $" + cash;
				
				CostShucks.text = "Full!";
			
				Shucks05.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	// Shucks end

	// Brakes start
private void BrakesFun01()
	{
		
		// Brakes handlers repeat the flow with truck-suffixed keys and the 4000 to 35000 price
		// ladder.
		if (Brakes01.spriteName != "StoreUpgradeYes")
		{
			if (cash > 4000)
			{
				if (Brakes01.spriteName != "StoreUpgradeYes")
		{	
			cash = cash - 4000;
			
			// The truck suffix makes the key specific to the current truck, for example "Brakes01"
			// + "01".
			PlayerPrefs.SetInt("Brakes01" + truck, 35);
			PlayerPrefs.SetInt("Cash", cash);
			
			messagelabel.text = "Upgrade is done!";					
			timer = Time.time + 5;
			internetmessage.SetActive(true);	
			
				myCash.text = "my cash $" + cash;
				
				CostBrakes.text = "$10000";
			
				Brakes01.spriteName = "StoreUpgradeYes";
				
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void BrakesFun02()
	{
	
		// Brakes tier 1 must be marked first.
		if (Brakes01.spriteName == "StoreUpgradeYes")
		{
			if (Brakes02.spriteName != "StoreUpgradeYes")
			{
					if (cash > 10000)
			{
				if (Brakes02.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 10000;
				
				PlayerPrefs.SetInt("Brakes02" + truck, 30);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
				myCash.text = "my cash $" + cash;
				
				CostBrakes.text = "$15000";
			
				Brakes02.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void BrakesFun03()
	{
	
		// Brakes tiers 1 and 2 must be marked.
		if (Brakes01.spriteName == "StoreUpgradeYes" && Brakes02.spriteName == "StoreUpgradeYes")
		{
			if (Brakes03.spriteName != "StoreUpgradeYes")
			{
					if (cash > 15000)
			{
				if (Brakes03.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 15000;
				
				PlayerPrefs.SetInt("Brakes03" + truck, 20);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostBrakes.text = "$25000";
			
					Brakes03.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void BrakesFun04()
	{
	
		// Brakes tiers 1 to 3 must be marked.
		if (Brakes01.spriteName == "StoreUpgradeYes" && Brakes02.spriteName == "StoreUpgradeYes" && Brakes03.spriteName == "StoreUpgradeYes")
		{
			if (Brakes04.spriteName != "StoreUpgradeYes")
			{
					if (cash > 25000)
			{
				if (Brakes04.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 25000;
				
				PlayerPrefs.SetInt("Brakes04" + truck, 10);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostBrakes.text = "$35000";
			
					Brakes04.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void BrakesFun05()
	{
	
		// All four lower Brakes tiers must be marked before the last one.
		if (Brakes01.spriteName == "StoreUpgradeYes" && Brakes02.spriteName == "StoreUpgradeYes" && Brakes03.spriteName == "StoreUpgradeYes" && Brakes04.spriteName == "StoreUpgradeYes")
		{
			if (Brakes05.spriteName != "StoreUpgradeYes")
			{
					if (cash > 35000)
			{
				if (Brakes05.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 35000;
				
				PlayerPrefs.SetInt("Brakes05" + truck, 5);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostBrakes.text = "Full!";
			
					Brakes05.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	// Brakes end
	
	// Nitro start
private void NitroFun01()
	{
		// Nitro handlers complete the set with the same flow and truck-suffixed keys.
		if (Nitro01.spriteName != "StoreUpgradeYes")
		{
			if (cash > 4000)
			{
				if (Nitro01.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 4000;
				
				// Nitro tier keys are per truck, for example "Nitro01" + "01".
				PlayerPrefs.SetInt("Nitro01" + truck, 15);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);	
				
					myCash.text = "my cash $" + cash;
					
					CostNitro.text = "$10000";
			
					Nitro01.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you already have this upgrade!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void NitroFun02()
	{
	
		// Nitro tier 1 must be marked first.
		if (Nitro01.spriteName == "StoreUpgradeYes")
		{
			if (Nitro02.spriteName != "StoreUpgradeYes")
			{
					if (cash > 10000)
			{
				if (Nitro02.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 10000;
				
				PlayerPrefs.SetInt("Nitro02" + truck, 25);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostNitro.text = "$15000";
			
					Nitro02.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void NitroFun03()
	{
	
		// Nitro tiers 1 and 2 must be marked.
		if (Nitro01.spriteName == "StoreUpgradeYes" && Nitro02.spriteName == "StoreUpgradeYes")
		{
			if (Nitro03.spriteName != "StoreUpgradeYes")
			{
					if (cash > 15000)
			{
				if (Nitro03.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 15000;
				
				PlayerPrefs.SetInt("Nitro03" + truck, 35);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostNitro.text = "$25000";
			
					Nitro03.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void NitroFun04()
	{
	
		// Nitro tiers 1 to 3 must be marked.
		if (Nitro01.spriteName == "StoreUpgradeYes" && Nitro02.spriteName == "StoreUpgradeYes" && Nitro03.spriteName == "StoreUpgradeYes")
		{
			if (Nitro04.spriteName != "StoreUpgradeYes")
			{
					if (cash > 25000)
			{
				if (Nitro04.spriteName != "StoreUpgradeYes")
		{	
				cash = cash - 25000;
				
				PlayerPrefs.SetInt("Nitro04" + truck, 50);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostNitro.text = "$35000";
			
					Nitro04.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	
	private void NitroFun05()
	{
	
		// All four lower Nitro tiers must be marked; buying this one ends the line.
		if (Nitro01.spriteName == "StoreUpgradeYes" && Nitro02.spriteName == "StoreUpgradeYes" && Nitro03.spriteName == "StoreUpgradeYes" && Nitro04.spriteName == "StoreUpgradeYes")
		{
			if (Nitro05.spriteName != "StoreUpgradeYes")
			{
					if (cash > 35000)
			{
				if (Nitro05.spriteName != "StoreUpgradeYes")
		{	
				// Worked example: cash 40000 passes 40000 > 35000 and leaves 5000; the label then
				// shows "Full!".
				cash = cash - 35000;
				
				PlayerPrefs.SetInt("Nitro05" + truck, 60);
				PlayerPrefs.SetInt("Cash", cash);
				
				messagelabel.text = "Upgrade is done!";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				
					myCash.text = "my cash $" + cash;
					
					CostNitro.text = "Full!";
			
					Nitro05.spriteName = "StoreUpgradeYes";
					
		}
			}
			else
			{
				messagelabel.text = "Not enough cash! Get cash from the menu";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
			}
			else
			{
				messagelabel.text = "you already have this upgrade!";					
					timer = Time.time + 5;
					internetmessage.SetActive(true);
			}
		}
		else
		{
			messagelabel.text = "you must purchase previous upgrade/s";					
				timer = Time.time + 5;
				internetmessage.SetActive(true);
		}
	}
	// Nitro end
	
	
}
