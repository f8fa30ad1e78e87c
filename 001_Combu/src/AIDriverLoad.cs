/*
 * Fills the scene's IRDSLevelLoadVariables in Awake with one AI driver, its car and colour, an AI
 * level range fixed at 1, and the player's car. Update then loads "Scene01Garmetra", so the race
 * scene starts on the first frame with these settings.
 */
using UnityEngine;

public class AIDriverLoad : MonoBehaviour {

    private IRDSLevelLoadVariables levelLoad;
    
    // Use this for initialization
    void Awake () {
        levelLoad = FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
        // The driver array is replaced with a single entry, which matches the numberOfAiCars value
        // of one set below.
        levelLoad.assignCarsToAIDrivers = true;
        levelLoad.carsDrivers = new AICarsDrivers[1];
        levelLoad.carsDrivers[0] = new AICarsDrivers();
        levelLoad.carsDrivers[0].driverName = "asd";
        levelLoad.carsDrivers[0].car = "CarEnemy01Final";
        levelLoad.carsDrivers[0].carColor = Color.red;
        
        levelLoad.numberOfAiCars = 1;
        levelLoad.levelOfAICarsMin = 1;
        levelLoad.levelOfAICarsMax = 1;
        
        levelLoad.selectedCar = "CarPlayer01Final";

    }

    public int numberofAIDriver = 5;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Application.LoadLevel("Scene01Garmetra");
	}
}
