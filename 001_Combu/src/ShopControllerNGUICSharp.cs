/*
 * Drives a truck shop screen. Awake loads the saved cash, and Start hides each mission object
 * whose truck key is already saved. Swipe handlers step an index from 0 to 9, and Update slides
 * the level strip toward a matching x target. An active Missions entry means that truck is not
 * owned yet, so CurCar, SetCar and the BuyCar methods read ownership from those objects rather
 * than from PlayerPrefs. A purchase deducts the price, writes the truck key, current truck and
 * cash to PlayerPrefs, and shows a status popup that Update hides five seconds later.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class ShopControllerNGUICSharp : MonoBehaviour {

	/// <summary>
	/// Root of the strip of truck entries; Start caches its transform in levelstr, and only its x
	/// is ever changed.
	/// </summary>
	public GameObject levelselectroot;
	public GameObject Owned;
	/// <summary>
	/// Popup that holds messagelabel; every purchase or set action shows it, and Update hides it
	/// once timer has passed.
	/// </summary>
	public GameObject internetmessage;
	public UILabel messagelabel;
	public UILabel myCash;
	public UILabel SetLabel;
	/// <summary>
	/// Time.time at which the popup expires; each message sets it to the current time plus 5
	/// seconds.
	/// </summary>
	private float timer;
	/// <summary>
	/// In-memory copy of the saved Cash value; each successful purchase writes it back at once.
	/// </summary>
	private int cash;
	/// <summary>
	/// Entry i stands for truck i+2 and stays active while that truck is not owned; Start reads
	/// indices 0 to 8, so at least nine entries are needed.
	/// </summary>
	public GameObject[] Missions;
	private Transform levelstr;
	public float smoothTime = 0.3f;				// Approximately the time it will take to reach the target. A smaller value will reach the target faster.
	private float yVelocity;					// The current velocity, this value is modified by the function every time you call it.
	/// <summary>
	/// Moves by 3.33 per swipe, so index n targets x = -3.33 * n; for example, index 9 gives
	/// -29.97.
	/// </summary>
	private float targetx;						// Default Value of Target Position.
	/// <summary>
	/// Selected truck index from 0 to 9, where index n is truck n+1.
	/// </summary>
	private int swipecounter;
	

	/// <summary>
	/// Locks the screen to portrait orientations and hides the popup before any message can appear.
	/// </summary>
	void Awake () {
		Screen.orientation = ScreenOrientation.Portrait;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToPortrait = true;
		internetmessage.SetActive(false);
		
		// A first run has no Cash key, so 0 is stored to make the key exist for later reads.
		if(PlayerPrefs.HasKey("Cash")){
			cash = PlayerPrefs.GetInt("Cash");
			
		}
		else {
			cash = 0;
			PlayerPrefs.SetInt("Cash", cash);
		}
		
		myCash.text = "my cash $" + cash;
	}
	void Start () {
		// A timeScale left at 0 would freeze the slide in Update, because SmoothDamp uses
		// Time.deltaTime by default.
		if(Time.timeScale == 0){
			Time.timeScale = 1;
		}
		// Each saved truck key hides its mission entry, which is how the rest of the class learns
		// ownership; Car02 maps to Missions[0], and so on through Car10 to Missions[8].
		if(PlayerPrefs.HasKey("Car02")){
			Missions[0].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car03")){
			Missions[1].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car04")){
			Missions[2].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car05")){
			Missions[3].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car06")){
			Missions[4].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car07")){
			Missions[5].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car08")){
			Missions[6].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car09")){
			Missions[7].SetActive(false);
		}
		if(PlayerPrefs.HasKey("Car10")){
			Missions[8].SetActive(false);
		}
		// Update reads levelstr, so it relies on Start having run first, which Unity ensures
		// before the first Update.
		levelstr = levelselectroot.transform;
	}
	
	
	void Update () {
		// Hides the popup once its five-second window ends; the activeSelf check avoids calling
		// SetActive every frame.
		if(timer < Time.time && internetmessage.activeSelf){
			internetmessage.SetActive(false);
		}
		//Damp pos for level clamber
		float newPosition = Mathf.SmoothDamp(levelstr.position.x, targetx, ref yVelocity, smoothTime);
		levelstr.position = new Vector3(newPosition, levelstr.position.y, levelstr.position.z);
	}
	/// <summary>
	/// Advances to the next truck and stops at index 9; the strip target moves left by 3.33, and
	/// CurCar refreshes the Buy/Set state for the new index.
	/// </summary>
	private void GoLeft(){
		if(swipecounter < 9){
			swipecounter +=1;
			targetx -= 3.33f;
			CurCar();
		}
		
	}
	/// <summary>
	/// Steps back toward index 0 and undoes GoLeft's shift, so targetx returns to 0 at the first
	/// truck.
	/// </summary>
	private void GoRight(){
		if(swipecounter > 0){
			swipecounter -=1;
			targetx += 3.33f;
			CurCar();
		}
	}
	
	/// <summary>
	/// Returns to the Menu scene; each purchase has already saved cash, so nothing is written here.
	/// </summary>
	private void BackFromCash(){
		Application.LoadLevel("Menu");
	}
	/// <summary>
	/// Truck 1 has no price and no mission entry, and is treated as always owned.
	/// </summary>
	private void BuyCar01(){
		messagelabel.text = "you already own this Truck!";
		timer = Time.time + 5;
		internetmessage.SetActive(true);
			
		
	}
	/// <summary>
	/// Price is 200000, and the check is strictly greater, so a balance of exactly 200000 gets the
	/// not-enough message. An inactive Missions[0] means the truck is already owned, which only
	/// shows that message.
	/// </summary>
	private void BuyCar02(){
		//if ever owned car
		if(Missions[0].activeSelf){
			if(cash > 200000 && Missions[0].activeSelf){
				cash -= 200000;
				// The saved truck key makes Start hide this entry on later visits, and CurTruck
				// selects the new truck at once.
				PlayerPrefs.SetInt("Car02", 1);
				PlayerPrefs.SetInt("CurTruck", 2);
				Missions[0].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);	
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Same steps as BuyCar02 for truck 3 at 300000, using Missions[1].
	/// </summary>
	private void BuyCar03(){
		//if ever owned car 
		if(Missions[1].activeSelf){
			if(cash > 300000 && Missions[1].activeSelf){
				cash -= 300000;
				PlayerPrefs.SetInt("Car03", 1);
				PlayerPrefs.SetInt("CurTruck", 3);
				Missions[1].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Truck 4 at 400000, using Missions[2] and key Car04.
	/// </summary>
	private void BuyCar04(){
		if(Missions[2].activeSelf){
			if(cash > 400000 && Missions[2].activeSelf){
				cash -= 400000;
				PlayerPrefs.SetInt("Car04", 1);
				PlayerPrefs.SetInt("CurTruck", 4);
				Missions[2].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Truck 5 at 500000, using Missions[3] and key Car05.
	/// </summary>
	private void BuyCar05(){
		//if ever owned car
		if(Missions[3].activeSelf){
			if(cash > 500000 && Missions[3].activeSelf){
				cash -= 500000;
				PlayerPrefs.SetInt("Car05", 1);
				PlayerPrefs.SetInt("CurTruck", 5);
				Missions[3].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Truck 6 at 600000, using Missions[4] and key Car06.
	/// </summary>
	private void BuyCar06(){
		//if ever owned car
		if(Missions[4].activeSelf){
			if(cash > 600000 && Missions[4].activeSelf){
				cash -= 600000;
				PlayerPrefs.SetInt("Car06", 1);
				PlayerPrefs.SetInt("CurTruck", 6);
				Missions[4].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Truck 7 at 700000, using Missions[5] and key Car07.
	/// </summary>
	private void BuyCar07(){
		if(Missions[5].activeSelf){
			if(cash > 700000 && Missions[5].activeSelf){
				cash -= 700000;
				PlayerPrefs.SetInt("Car07", 1);
				PlayerPrefs.SetInt("CurTruck", 7);
				Missions[5].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	
	/// <summary>
	/// Truck 8 at 800000, using Missions[6] and key Car08.
	/// </summary>
	private void BuyCar08(){
		//if ever owned car
		if(Missions[6].activeSelf){
			if(cash > 800000 && Missions[6].activeSelf){
				cash -= 800000;
				PlayerPrefs.SetInt("Car08", 1);
				PlayerPrefs.SetInt("CurTruck", 8);
				Missions[6].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Truck 9 at 900000, using Missions[7] and key Car09.
	/// </summary>
	private void BuyCar09(){
		//if ever owned
		if(Missions[7].activeSelf){
			if(cash > 900000 && Missions[7].activeSelf){
				cash -= 900000;
				PlayerPrefs.SetInt("Car09", 1);
				PlayerPrefs.SetInt("CurTruck", 9);
				Missions[7].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	/// <summary>
	/// Truck 10 at 1000000, using Missions[8] and key Car10; across all trucks the price is the
	/// truck number times 100000.
	/// </summary>
	private void BuyCar10(){
		//if ever owned car
		if(Missions[8].activeSelf){
			if(cash > 1000000 && Missions[8].activeSelf){
				cash -= 1000000;
				PlayerPrefs.SetInt("Car10", 1);
				PlayerPrefs.SetInt("CurTruck", 10);
				Missions[8].SetActive(false);
				PlayerPrefs.SetInt("Cash", cash);
				messagelabel.text = "You got yourself a new ride!";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
				myCash.text = "my cash $" + cash;
				Owned.SetActive(true);
			}
			else{
				messagelabel.text = "Not enough cash! Get cash from the menu";
				timer = Time.time + 5;
				internetmessage.SetActive(true);
			}
		}else{
			
			messagelabel.text = "you already own this Truck!";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
		}
	}
	
	/// <summary>
	/// Handles the action button by reading SetLabel's text: "Set" stores the shown truck as
	/// CurTruck, and any other text runs the purchase for the current index.
	/// </summary>
	private void SetCar(){
		if(SetLabel.text == "Set"){
			// Index 0 is always stored; any other index is stored only when its Missions entry is
			// inactive, but the confirmation message appears either way.
			if(swipecounter == 0){
				PlayerPrefs.SetInt("CurTruck", swipecounter + 1);
			}
			else if(!Missions[swipecounter-1].activeSelf){
				PlayerPrefs.SetInt("CurTruck", swipecounter + 1);
			}
			messagelabel.text = "Truck Has Been Sat";
			timer = Time.time + 5;
			internetmessage.SetActive(true);
			
		}
		else{
			// Index n calls the BuyCar method for truck n+1; for example, index 3 runs BuyCar04 at
			// 400000.
			if(swipecounter == 0){
				BuyCar01();
			}
			else if(swipecounter == 1){
				BuyCar02();
			}
			else if(swipecounter == 2){
				BuyCar03();
			}
			else if(swipecounter == 3){
				BuyCar04();
			}
			else if(swipecounter == 4){
				BuyCar05();
			}
			else if(swipecounter == 5){
				BuyCar06();
			}
			else if(swipecounter == 6){
				BuyCar07();
			}
			else if(swipecounter == 7){
				BuyCar08();
			}
			else if(swipecounter == 8){
				BuyCar09();
			}
			else if(swipecounter == 9){
				BuyCar10();
			}
		}
	}
	/// <summary>
	/// Brings the Owned marker and button label in line with the selected index: owned trucks show
	/// "Set" with Owned active, and unowned ones show "Buy". Index n reads Missions[n-1], so index
	/// 4 checks Missions[3] for truck 5.
	/// </summary>
	private void CurCar(){
		// Truck 1 has no mission entry, so it always shows as owned.
		if(swipecounter == 0) {
			Owned.SetActive(true);
			SetLabel.text = "Set";
		}
		else if(swipecounter == 1){
			if(Missions[0].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 2){
			if(Missions[1].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 3){
			if(Missions[2].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 4){
			if(Missions[3].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 5){
			if(Missions[4].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 6){
			if(Missions[5].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 7){
			if(Missions[6].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 8){
			if(Missions[7].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 9){
			if(Missions[8].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}
		else if(swipecounter == 10){
			if(Missions[9].activeSelf){
				Owned.SetActive(false);
				SetLabel.text = "Buy";
			}
			else{
				Owned.SetActive(true);
				SetLabel.text = "Set";
			}
		}

	}
}
