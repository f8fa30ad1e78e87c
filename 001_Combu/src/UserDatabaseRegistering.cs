/*
 * Shows registration only on a network connection and before the RegisteredUser key exists.
 * UserRegister checks the three fields and creates a Combu user; on success it adds 1000-2999 to
 * the saved Cash and logs in with the same details. OnUserLogin records RegisteredUser and hides
 * the UI, and either failure path shows the error and restores the button.
 */
using UnityEngine;

using iRDSCommon;

public class UserDatabaseRegistering : MonoBehaviour
{
		public UILabel registerError;
		public UIInput registerUsername;
		public UIInput registerPassword;
		public UIInput registerEmail;
		
		public GameObject  RegisterPanel;
		
		public GameObject RegisterButton ;
		
		private	Combu.User	LoggedInUser;
		private int RandFreeCoins;
		private	int cash;
		public GameObject CombuManagerGO;
		
		void Start()
		{
				if (PlayerPrefs.HasKey ("Cash")) {
						cash = PlayerPrefs.GetInt ("Cash");
				} else {
						cash = 0;
				}
				// Both LAN and carrier connections count as online; with neither, the button and
				// panel are hidden.
				if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
						NGUITools.SetActive(RegisterButton,true);
			
				} else {
			
						NGUITools.SetActive(RegisterButton,false);
						NGUITools.SetActive(RegisterPanel,false);
				
				}
		
				// Runs after the network check, so a registered user hides the UI even when
				// online; the Combu manager object is destroyed too.
				if (PlayerPrefs.HasKey ("RegisteredUser")) {
						NGUITools.SetActive(RegisterButton,false);
						NGUITools.SetActive(RegisterPanel,false);
						Destroy(CombuManagerGO);
				} 
		}

		
		public void UserRegister ()
		{
				if (string.IsNullOrEmpty (registerUsername.value) || string.IsNullOrEmpty (registerPassword.value) || string.IsNullOrEmpty (registerEmail.value))
				{ registerError.text = "Enter your credentials";
						return;
				}
		
				// Hiding the button blocks a second submit while the request is pending; failure
				// paths restore it.
				NGUITools.SetActive(RegisterButton,false);
		
		
				Combu.User	user	= new Combu.User();
				user.userName	= registerUsername.value;
				user.password	= registerPassword.value;
				user.email	= registerEmail.value;
		
				registerError.text = "Registering...";
				user.Update( ( bool success, string error ) =>
				            {
					registerError.text = string.Empty;
					if ( success )
					{
							// The integer Range excludes 3000, so the bonus is 1000..2999.
							RandFreeCoins = Random.Range(1000,3000);
							cash += RandFreeCoins;
						// Cash is saved before the login attempt, so the bonus is kept even if
						// login then fails.
						PlayerPrefs.SetInt("Cash", cash);
						registerError.text = "Account created! Got Cash! $" + cash;
						
						Combu.CombuManager.platform.Authenticate<Combu.User>( registerUsername.value, registerPassword.value, OnUserLogin );
					}
					else
					{
						registerError.text = "Registration failed: " + error;
						NGUITools.SetActive(RegisterButton,true);
					}
				} );
		}

		
		protected virtual void OnUserLogin(	bool success,
		                                   string error )
		{
				if ( success )
				{
						LoggedInUser	= Combu.CombuManager.localUser;
						// Start checks only that this key exists; the 0 is never read.
						PlayerPrefs.SetInt("RegisteredUser", 0);
						NGUITools.SetActive(RegisterPanel,false);
						NGUITools.SetActive(RegisterButton,false);
				}
				else
				{
						registerError.text = "Login failed: " + error;
						NGUITools.SetActive(RegisterButton,true);
				}
		}
}
