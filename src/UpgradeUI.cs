/*
 * Runs an upgrade shop for the car whose 1-based number is stored under the Vehicle preference.
 * Every coin balance, upgrade level, price and drone flag lives in PlayerPrefs, so the values
 * outlast the scene. Start picks the car, shows its model and loads its five bar levels into
 * sliders. Update then re-reads the coin total and that car's five prices every frame, caching the
 * prices in fields and writing them to labels. Button handlers spend coins at those cached prices,
 * raise a stat and its bar by one step and store a price 50 higher. Each handler reports through
 * one shared message label, which a one-second coroutine hides again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// All per-car state sits in PlayerPrefs keys that end in the car number 1 to 5. The int fields
/// below only carry the selected car's prices from Update to a button press. Each handler therefore
/// repeats one block per car index and does nothing when carIndex is outside 0 to 4.
/// </summary>
public class UpgradeUI : MonoBehaviour {

    /// <summary>
    /// Car models, indexed by Vehicle minus one; Start activates only the selected one. The array
    /// needs an entry for every Vehicle number that can be stored, or the lookup in Start throws an
    /// index exception.
    /// </summary>
    public GameObject[] carss;

    /// <summary>
    /// One label serves both green success notices and red failure notices. Each notice switches it
    /// on, and hideText switches it off again.
    /// </summary>
    public Text ErrorText;
    /// <summary>
    /// Start blanks this label and Update rewrites it every frame from TotalCoins, so a balance
    /// change made by any handler shows on the next frame.
    /// </summary>
    public Text totalCoins;
    public Text currentHealth;

    /// <summary>
    /// Zero-based index of the selected car, set once in Start from Vehicle minus one. Every
    /// handler branches on it to choose which numbered keys to read and write.
    /// </summary>
    int carIndex;
    int maxHealth = 500;

    /// <summary>
    /// Cached prices of the selected car's five upgrades, refreshed by Update from the cost keys
    /// each frame. Each is read by its handler when the button is pressed. Each price has a slider,
    /// which shows the upgrade level in steps of 20, and a label, which shows the price.
    /// </summary>
    int hpUpgrade;
    public Slider HP_slider;
    public Text up_hp;
    int Mag_Upgrade;
    public Slider MAG_slider;
    public Text up_Mag;
    int DShot_Upgrade;
    public Slider DShot_slider;
    public Text up_DShot;
    int shield_Upgrade;
    public Slider shield_slider;
    public Text up_shield;
    int Health_Upgrade;
    public Slider health_slider;
    public Text up_healthy;

    /// <summary>
    /// Flat drone price, never raised, because each car buys the drone at most once. Ownership is
    /// tracked by a per-car flag key that holds 1 once bought.
    /// </summary>
    int dronePrice = 500;
    /// <summary>
    /// Button whose displayed sprite Update swaps to unlockedImage once the selected car owns its
    /// drone.
    /// </summary>
    public Button unlockDroneButton;

    /// <summary>
    /// Nothing in this class clears the override again, so once applied it stays for the rest of
    /// the scene.
    /// </summary>
    public Sprite unlockedImage;

    //to select level
    public GameObject loadingScreen;
    /// <summary>
    /// Scene names that loadingWait picks from at random. Random.Range with int arguments excludes
    /// its upper bound, so any of the six can be chosen.
    /// </summary>
    private string[] scenes = new string[] { "Main", "MainOne", "MainTwo", "MainThree", "MainFour", "MainFive" };


    /// <summary>
    /// Background sound started once in Start. The purchase sound instead comes from the
    /// AudioSource on this object, fetched through GetComponent.
    /// </summary>
    public AudioSource back;

    void Awake()
    {

    }

    // Use this for initialization
    void Start () {
        back.Play();
        // Blank both labels so nothing stale shows before the first Update fills in the coin
        // total.
        ErrorText.text = string.Empty;
        totalCoins.text = string.Empty;
        // A missing Vehicle key reads as 0. So on a first visit, or with any stored value at or
        // below 0, the shop falls back to car 1 and writes that choice back.
        if (PlayerPrefs.GetInt("Vehicle") <= 0)
        {
            PlayerPrefs.SetInt("Vehicle", 1);
        }
        // Read after the default above, so a first visit works on car 1.
        carIndex = PlayerPrefs.GetInt("Vehicle") - 1;
        // Only the chosen model is activated; the other entries keep whatever active state the
        // scene gave them.
        carss[(PlayerPrefs.GetInt("Vehicle") - 1)].SetActive(true);
        //1 car
        if (carIndex == 0)
        {
            // Restore car 1's five bar levels saved by earlier purchases. Missing keys read as 0,
            // so a car never upgraded starts with empty bars.
            health_slider.value = PlayerPrefs.GetInt("HealthSlider1Value");
            HP_slider.value = PlayerPrefs.GetInt("HPslider1Value");
            MAG_slider.value = PlayerPrefs.GetInt("MAG_slider1Value");
            DShot_slider.value = PlayerPrefs.GetInt("DShot_slider1Value");
            shield_slider.value = PlayerPrefs.GetInt("Shield_slider1Value");
        }
        //2 car
        else if (carIndex == 1)
        {
            // Same restore for car 2; the key names differ from car 1's only in the digit.
            health_slider.value = PlayerPrefs.GetInt("HealthSlider2Value");
            HP_slider.value = PlayerPrefs.GetInt("HPslider2Value");
            MAG_slider.value = PlayerPrefs.GetInt("MAG_slider2Value");
            DShot_slider.value = PlayerPrefs.GetInt("DShot_slider2Value");
            shield_slider.value = PlayerPrefs.GetInt("Shield_slider2Value");
        }
        //3 car
        else if (carIndex == 2)
        {
            // Same restore for car 3.
            health_slider.value = PlayerPrefs.GetInt("HealthSlider3Value");
            HP_slider.value = PlayerPrefs.GetInt("HPslider3Value");
            MAG_slider.value = PlayerPrefs.GetInt("MAG_slider3Value");
            DShot_slider.value = PlayerPrefs.GetInt("DShot_slider3Value");
            shield_slider.value = PlayerPrefs.GetInt("Shield_slider3Value");
        }
        //4 car
        else if (carIndex == 3)
        {
            // Same restore for car 4.
            health_slider.value = PlayerPrefs.GetInt("HealthSlider4Value");
            HP_slider.value = PlayerPrefs.GetInt("HPslider4Value");
            MAG_slider.value = PlayerPrefs.GetInt("MAG_slider4Value");
            DShot_slider.value = PlayerPrefs.GetInt("DShot_slider4Value");
            shield_slider.value = PlayerPrefs.GetInt("Shield_slider4Value");
        }
        //5 car
        else if (carIndex == 4)
        {
            // Same restore for car 5. A carIndex above 4 matches no block, and the sliders keep
            // their values from the scene.
            health_slider.value = PlayerPrefs.GetInt("HealthSlider5Value");
            HP_slider.value = PlayerPrefs.GetInt("HPslider5Value");
            MAG_slider.value = PlayerPrefs.GetInt("MAG_slider5Value");
            DShot_slider.value = PlayerPrefs.GetInt("DShot_slider5Value");
            shield_slider.value = PlayerPrefs.GetInt("Shield_slider5Value");
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Coins are read fresh every frame rather than cached, so the label also shows spending by
        // the drone and upgrade handlers.
        totalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

        //1 car upgrades update
        if (carIndex == 0)
        {
            //Drone
            if (PlayerPrefs.GetInt("car1Drone") == 1) //car1 is checked for drone
            {
                // overrideSprite changes what the button shows without replacing its assigned
                // sprite. It is set again every frame while the flag reads 1.
                unlockDroneButton.image.overrideSprite = unlockedImage;
            }

            //health
            if(PlayerPrefs.GetInt("HealthUpgradeCost1") == 0)
            {
                // A stored price of 0 means the key has never been written, so each upgrade's
                // first price is 50 and is saved at once. Later prices come from the handlers
                // adding 50 after each purchase.
                PlayerPrefs.SetInt("HealthUpgradeCost1",50);
            }
            // Cache the price so UpgradeCarArmor charges exactly what the label shows, then raises
            // the stored price from this same value.
            Health_Upgrade = PlayerPrefs.GetInt("HealthUpgradeCost1");

            //HP effect
            if (PlayerPrefs.GetInt("HPUpgradeCost1") == 0)
            {
                PlayerPrefs.SetInt("HPUpgradeCost1", 50);
            }
            // Same default of 50 and caching for the HP price, which increase_HPEffect reads.
            hpUpgrade = PlayerPrefs.GetInt("HPUpgradeCost1");

            //Mag
            if (PlayerPrefs.GetInt("MAGpgradeCost1") == 0)
            {
                PlayerPrefs.SetInt("MAGpgradeCost1", 50);
            }
            // The Mag price key is spelled MAGpgradeCost. The handler writes the same spelling,
            // and any mismatch would make this line reset the price to 50.
            Mag_Upgrade = PlayerPrefs.GetInt("MAGpgradeCost1");

            //D Shot
            if (PlayerPrefs.GetInt("DshotupgradeCost1") == 0)
            {
                PlayerPrefs.SetInt("DshotupgradeCost1", 50);
            }
            // DShot price, read by increase_DshotEffect; its key is spelled Dshotupgrade, unlike
            // the DShot_slider keys.
            DShot_Upgrade = PlayerPrefs.GetInt("DshotupgradeCost1");

            //Shield
            if (PlayerPrefs.GetInt("ShieldupgradeCost1") == 0)
            {
                PlayerPrefs.SetInt("ShieldupgradeCost1", 50);
            }
            // Shield price, read by increase_ShieldEffect.
            shield_Upgrade = PlayerPrefs.GetInt("ShieldupgradeCost1");
        }
        
        //2 car upgrades update
        if (carIndex == 1)
        {
            //Drone
            if (PlayerPrefs.GetInt("car2Drone") == 1) //car 2 checked for drone
            {
                // Same drone check as car 1, against car 2's flag.
                unlockDroneButton.image.overrideSprite = unlockedImage;
            }

            //health
            if (PlayerPrefs.GetInt("HealthUpgradeCost2") == 0)
            {
                // Car 2 follows the same default-to-50-then-cache steps, against the keys ending
                // in 2.
                PlayerPrefs.SetInt("HealthUpgradeCost2", 50);
            }
            Health_Upgrade = PlayerPrefs.GetInt("HealthUpgradeCost2");

            //HP effect
            if (PlayerPrefs.GetInt("HPUpgradeCost2") == 0)
            {
                PlayerPrefs.SetInt("HPUpgradeCost2", 50);
            }
            // Car 2 HP price.
            hpUpgrade = PlayerPrefs.GetInt("HPUpgradeCost2");

            //Mag
            if (PlayerPrefs.GetInt("MAGpgradeCost2") == 0)
            {
                PlayerPrefs.SetInt("MAGpgradeCost2", 50);
            }
            // Car 2 Mag price.
            Mag_Upgrade = PlayerPrefs.GetInt("MAGpgradeCost2");

            //D Shot
            if (PlayerPrefs.GetInt("DshotupgradeCost2") == 0)
            {
                PlayerPrefs.SetInt("DshotupgradeCost2", 50);
            }
            // Car 2 DShot price.
            DShot_Upgrade = PlayerPrefs.GetInt("DshotupgradeCost2");

            //Shield
            if (PlayerPrefs.GetInt("ShieldupgradeCost2") == 0)
            {
                PlayerPrefs.SetInt("ShieldupgradeCost2", 50);
            }
            // Car 2 Shield price.
            shield_Upgrade = PlayerPrefs.GetInt("ShieldupgradeCost2");
        }

        //3 car upgrades update
        if (carIndex == 2)
        {
            //Drone
            if (PlayerPrefs.GetInt("car3Drone") == 1) //car3 checked for drone
            {
                // Car 3 drone check.
                unlockDroneButton.image.overrideSprite = unlockedImage;
            }

            //health
            if (PlayerPrefs.GetInt("HealthUpgradeCost3") == 0)
            {
                // Car 3 prices follow the same pattern, with keys ending in 3.
                PlayerPrefs.SetInt("HealthUpgradeCost3", 50);
            }
            Health_Upgrade = PlayerPrefs.GetInt("HealthUpgradeCost3");

            //HP effect
            if (PlayerPrefs.GetInt("HPUpgradeCost3") == 0)
            {
                PlayerPrefs.SetInt("HPUpgradeCost3", 50);
            }
            hpUpgrade = PlayerPrefs.GetInt("HPUpgradeCost3");

            //Mag
            if (PlayerPrefs.GetInt("MAGpgradeCost3") == 0)
            {
                PlayerPrefs.SetInt("MAGpgradeCost3", 50);
            }
            Mag_Upgrade = PlayerPrefs.GetInt("MAGpgradeCost3");

            //D Shot
            if (PlayerPrefs.GetInt("DshotupgradeCost3") == 0)
            {
                PlayerPrefs.SetInt("DshotupgradeCost3", 50);
            }
            DShot_Upgrade = PlayerPrefs.GetInt("DshotupgradeCost3");

            //Shield
            if (PlayerPrefs.GetInt("ShieldupgradeCost3") == 0)
            {
                PlayerPrefs.SetInt("ShieldupgradeCost3", 50);
            }
            shield_Upgrade = PlayerPrefs.GetInt("ShieldupgradeCost3");
        }
        
        //4 car upgrades update
        if (carIndex == 3)
        {
            //Drone
            if (PlayerPrefs.GetInt("car4Drone") == 1) //car4 checked for drone
            {
                // Car 4 drone check.
                unlockDroneButton.image.overrideSprite = unlockedImage;
            }

            //health
            if (PlayerPrefs.GetInt("HealthUpgradeCost4") == 0)
            {
                // Car 4 prices follow the same pattern, with keys ending in 4.
                PlayerPrefs.SetInt("HealthUpgradeCost4", 50);
            }
            Health_Upgrade = PlayerPrefs.GetInt("HealthUpgradeCost4");

            //HP effect
            if (PlayerPrefs.GetInt("HPUpgradeCost4") == 0)
            {
                PlayerPrefs.SetInt("HPUpgradeCost4", 50);
            }
            hpUpgrade = PlayerPrefs.GetInt("HPUpgradeCost4");

            //Mag
            if (PlayerPrefs.GetInt("MAGpgradeCost4") == 0)
            {
                PlayerPrefs.SetInt("MAGpgradeCost4", 50);
            }
            Mag_Upgrade = PlayerPrefs.GetInt("MAGpgradeCost4");

            //D Shot
            if (PlayerPrefs.GetInt("DshotupgradeCost4") == 0)
            {
                PlayerPrefs.SetInt("DshotupgradeCost4", 50);
            }
            DShot_Upgrade = PlayerPrefs.GetInt("DshotupgradeCost4");

            //Shield
            if (PlayerPrefs.GetInt("ShieldupgradeCost4") == 0)
            {
                PlayerPrefs.SetInt("ShieldupgradeCost4", 50);
            }
            shield_Upgrade = PlayerPrefs.GetInt("ShieldupgradeCost4");
        }

        //5 car upgrades update
        if (carIndex == 4)
        {
            //Drone
            if (PlayerPrefs.GetInt("car5Drone") == 1) //car5 checked for drone
            {
                // Car 5 drone check.
                unlockDroneButton.image.overrideSprite = unlockedImage;
            }

            //health
            if (PlayerPrefs.GetInt("HealthUpgradeCost5") == 0)
            {
                // Car 5 prices follow the same pattern, with keys ending in 5.
                PlayerPrefs.SetInt("HealthUpgradeCost5", 50);
            }
            Health_Upgrade = PlayerPrefs.GetInt("HealthUpgradeCost5");

            //HP effect
            if (PlayerPrefs.GetInt("HPUpgradeCost5") == 0)
            {
                PlayerPrefs.SetInt("HPUpgradeCost5", 50);
            }
            hpUpgrade = PlayerPrefs.GetInt("HPUpgradeCost5");

            //Mag
            if (PlayerPrefs.GetInt("MAGpgradeCost5") == 0)
            {
                PlayerPrefs.SetInt("MAGpgradeCost5", 50);
            }
            Mag_Upgrade = PlayerPrefs.GetInt("MAGpgradeCost5");

            //D Shot
            if (PlayerPrefs.GetInt("DshotupgradeCost5") == 0)
            {
                PlayerPrefs.SetInt("DshotupgradeCost5", 50);
            }
            DShot_Upgrade = PlayerPrefs.GetInt("DshotupgradeCost5");

            //Shield
            if (PlayerPrefs.GetInt("ShieldupgradeCost5") == 0)
            {
                PlayerPrefs.SetInt("ShieldupgradeCost5", 50);
            }
            shield_Upgrade = PlayerPrefs.GetInt("ShieldupgradeCost5");
        }

        //Updating UI after
        up_healthy.text = string.Empty + Health_Upgrade;
        // Concatenating with string.Empty turns each int price into its decimal text. If carIndex
        // matched no block, the fields keep their last values, which start at 0.
        up_hp.text = string.Empty + hpUpgrade;
        up_Mag.text = string.Empty + Mag_Upgrade;
        up_DShot.text = string.Empty + DShot_Upgrade;
        up_shield.text = string.Empty + shield_Upgrade;
    }

    /// <summary>
    /// Buys one armor step for the selected car. It needs TotalCoins at least equal to the cached
    /// price and a bar below 100. Example, first purchase: price 50, coins 120 and bar 0 give coins
    /// 70, car1health up by 100, bar 20 and a stored price of 100. Prices run 50, 100, 150, 200,
    /// 250, so five steps cost 750 and fill the bar to 100. After that max_spec answers.
    /// </summary>
    public void UpgradeCarArmor()
    {
        if (carIndex == 0)
        {
            // Both tests must pass to buy. In the else-if chain the max message wins over the
            // funds message when both apply, and the last branch is reached only when coins fall
            // short.
            if (PlayerPrefs.GetInt("TotalCoins") >= Health_Upgrade && PlayerPrefs.GetInt("HealthSlider1Value") < 100)
            {
                // Coins are deducted first, using the price cached by the latest Update rather
                // than a fresh read of HealthUpgradeCost1.
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Health_Upgrade);
                // The stat grows by 100 per step, while the bar below counts steps separately. The
                // two stay in step only because they change together here.
                PlayerPrefs.SetInt("car1health", PlayerPrefs.GetInt("car1health") + 100);
                // The new bar level is built from the saved value, not from the slider. It is then
                // saved back from the slider after rounding, so any clamping the slider applies to
                // its range is what gets stored.
                health_slider.value = PlayerPrefs.GetInt("HealthSlider1Value") + 20;
                PlayerPrefs.SetInt("HealthSlider1Value",Mathf.RoundToInt(health_slider.value));
                // The price rises by a flat 50 per step, and Update picks up the new value on the
                // next frame.
                PlayerPrefs.SetInt("HealthUpgradeCost1", Health_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HealthSlider1Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Health_Upgrade)
            {
                insufficientFunds();
            }
        }
        // These are separate if statements, not else-if, but nothing inside changes carIndex, so
        // at most one block runs per press.
        if (carIndex == 1)
        {
            // Car 2 armor purchase, with the same checks and writes against the keys ending in 2.
            if (PlayerPrefs.GetInt("TotalCoins") >= Health_Upgrade && PlayerPrefs.GetInt("HealthSlider2Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Health_Upgrade);
                PlayerPrefs.SetInt("car2health", PlayerPrefs.GetInt("car2health") + 100);
                health_slider.value = PlayerPrefs.GetInt("HealthSlider2Value") + 20;
                PlayerPrefs.SetInt("HealthSlider2Value", Mathf.RoundToInt(health_slider.value));
                PlayerPrefs.SetInt("HealthUpgradeCost2", Health_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HealthSlider2Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Health_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 2)
        {
            // Car 3 armor purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Health_Upgrade && PlayerPrefs.GetInt("HealthSlider3Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Health_Upgrade);
                PlayerPrefs.SetInt("car3health", PlayerPrefs.GetInt("car3health") + 100);
                health_slider.value = PlayerPrefs.GetInt("HealthSlider3Value") + 20;
                PlayerPrefs.SetInt("HealthSlider3Value", Mathf.RoundToInt(health_slider.value));
                PlayerPrefs.SetInt("HealthUpgradeCost3", Health_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HealthSlider3Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Health_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 3)
        {
            // Car 4 armor purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Health_Upgrade && PlayerPrefs.GetInt("HealthSlider4Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Health_Upgrade);
                PlayerPrefs.SetInt("car4health", PlayerPrefs.GetInt("car4health") + 100);
                health_slider.value = PlayerPrefs.GetInt("HealthSlider4Value") + 20;
                PlayerPrefs.SetInt("HealthSlider4Value", Mathf.RoundToInt(health_slider.value));
                PlayerPrefs.SetInt("HealthUpgradeCost4", Health_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HealthSlider4Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Health_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 4)
        {
            // Car 5 armor purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Health_Upgrade && PlayerPrefs.GetInt("HealthSlider5Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Health_Upgrade);
                PlayerPrefs.SetInt("car5health", PlayerPrefs.GetInt("car5health") + 100);
                health_slider.value = PlayerPrefs.GetInt("HealthSlider5Value") + 20;
                PlayerPrefs.SetInt("HealthSlider5Value", Mathf.RoundToInt(health_slider.value));
                PlayerPrefs.SetInt("HealthUpgradeCost5", Health_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HealthSlider5Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Health_Upgrade)
            {
                insufficientFunds();
            }
        }
    }

    /// <summary>
    /// Buys the drone for the selected car once, at dronePrice. It sets the car's flag to 1,
    /// deducts the coins and shows a green notice. A later press shows the already-unlocked message
    /// instead of charging again. Example: 620 coins and no flag leave 120 coins and a flag of 1.
    /// </summary>
    public void unlockDrone()
    {
        if(carIndex == 0)
        {
            // Any flag value other than 1, including a missing key read as 0, counts as not yet
            // bought.
            if(PlayerPrefs.GetInt("TotalCoins") >= dronePrice && PlayerPrefs.GetInt("car1Drone") != 1) //no drone yet
            {
                // The flag is written before the coins are deducted. Update swaps the button
                // sprite on the next frame once it reads 1.
                PlayerPrefs.SetInt("car1Drone",1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - dronePrice);
                // The notice is built inline instead of through successUpgrade, with its own text
                // and with the sound started before the text is set.
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.green;
                GetComponent<AudioSource>().Play();
                ErrorText.text = "Successfully Activated";
                StartCoroutine("hideText");
            }
            else if(PlayerPrefs.GetInt("car1Drone") == 1) //drone already unlocked 
            {
                // Ownership is tested before funds, so an owner with too few coins sees this
                // message, not the funds one.
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.red;
                ErrorText.text = "Drone Already Unlocked";
                StartCoroutine("hideText");
            }
            else if(PlayerPrefs.GetInt("TotalCoins") < dronePrice)
            {
                // Reached only when the flag is not 1 and coins fall below 500.
                insufficientFunds();
            }
        }
        else if(carIndex == 1)
        {
            // Car 2 drone purchase, with the same checks against the car2Drone flag.
            if (PlayerPrefs.GetInt("TotalCoins") >= dronePrice && PlayerPrefs.GetInt("car2Drone") != 1) //no drone yet
            {
                PlayerPrefs.SetInt("car2Drone", 1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - dronePrice);
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.green;
                GetComponent<AudioSource>().Play();
                ErrorText.text = "Successfully Activated";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("car2Drone") == 1) //drone already unlocked 
            {
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.red;
                ErrorText.text = "Drone Already Unlocked";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < dronePrice)
            {
                insufficientFunds();
            }
        }
        else if(carIndex == 2)
        {
            // Car 3 drone purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= dronePrice && PlayerPrefs.GetInt("car3Drone") != 1) //no drone yet
            {
                PlayerPrefs.SetInt("car3Drone", 1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - dronePrice);
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.green;
                GetComponent<AudioSource>().Play();
                ErrorText.text = "Successfully Activated";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("car3Drone") == 1) //drone already unlocked 
            {
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.red;
                ErrorText.text = "Drone Already Unlocked";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < dronePrice)
            {
                insufficientFunds();
            }
        }
        else if(carIndex == 3)
        {
            // Car 4 drone purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= dronePrice && PlayerPrefs.GetInt("car4Drone") != 1)
            {
                PlayerPrefs.SetInt("car4Drone", 1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - dronePrice);
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.green;
                GetComponent<AudioSource>().Play();
                ErrorText.text = "Successfully Activated";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("car4Drone") == 1)
            {
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.red;
                ErrorText.text = "Drone Already Unlocked";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < dronePrice)
            {
                insufficientFunds();
            }
        }
        else if(carIndex == 4)
        {
            // Car 5 drone purchase; a carIndex above 4 runs no branch and shows no message.
            if (PlayerPrefs.GetInt("TotalCoins") >= dronePrice && PlayerPrefs.GetInt("car5Drone") != 1)
            {
                PlayerPrefs.SetInt("car5Drone", 1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - dronePrice);
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.green;
                GetComponent<AudioSource>().Play();
                ErrorText.text = "Successfully Activated";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("car5Drone") == 1)
            {
                ErrorText.gameObject.SetActive(true);
                ErrorText.color = Color.red;
                ErrorText.text = "Drone Already Unlocked";
                StartCoroutine("hideText");
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < dronePrice)
            {
                insufficientFunds();
            }
        }
    }

    /// <summary>
    /// Same purchase pattern as UpgradeCarArmor, against the HP keys, but the carHP stat rises by
    /// 10 per step. Example: price 100, coins 100 and bar 20 give coins 0, bar 40 and a stored
    /// price of 150. A balance equal to the price is enough to buy.
    /// </summary>
    public void increase_HPEffect()
    {
        if (carIndex == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= hpUpgrade && PlayerPrefs.GetInt("HPslider1Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - hpUpgrade);
                // From an unset key, five steps take this stat from 0 to 50.
                PlayerPrefs.SetInt("carHP1", PlayerPrefs.GetInt("carHP1") + 10);
                HP_slider.value = PlayerPrefs.GetInt("HPslider1Value") + 20;
                PlayerPrefs.SetInt("HPslider1Value", Mathf.RoundToInt(HP_slider.value));
                // The next price comes from the cached field plus 50, not from a re-read of the
                // key.
                PlayerPrefs.SetInt("HPUpgradeCost1", hpUpgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HPslider1Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < hpUpgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 1)
        {
            // Car 2 HP purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= hpUpgrade && PlayerPrefs.GetInt("HPslider2Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - hpUpgrade);
                PlayerPrefs.SetInt("carHP2", PlayerPrefs.GetInt("carHP2") + 10);
                HP_slider.value = PlayerPrefs.GetInt("HPslider2Value") + 20;
                PlayerPrefs.SetInt("HPslider2Value", Mathf.RoundToInt(HP_slider.value));
                PlayerPrefs.SetInt("HPUpgradeCost2", hpUpgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HPslider2Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < hpUpgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 2)
        {
            // Car 3 HP purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= hpUpgrade && PlayerPrefs.GetInt("HPslider3Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - hpUpgrade);
                PlayerPrefs.SetInt("carHP3", PlayerPrefs.GetInt("carHP3") + 10);
                HP_slider.value = PlayerPrefs.GetInt("HPslider3Value") + 20;
                PlayerPrefs.SetInt("HPslider3Value", Mathf.RoundToInt(HP_slider.value));
                PlayerPrefs.SetInt("HPUpgradeCost3", hpUpgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HPslider3Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < hpUpgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 3)
        {
            // Car 4 HP purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= hpUpgrade && PlayerPrefs.GetInt("HPslider4Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - hpUpgrade);
                PlayerPrefs.SetInt("carHP4", PlayerPrefs.GetInt("carHP4") + 10);
                HP_slider.value = PlayerPrefs.GetInt("HPslider4Value") + 20;
                PlayerPrefs.SetInt("HPslider4Value", Mathf.RoundToInt(HP_slider.value));
                PlayerPrefs.SetInt("HPUpgradeCost4", hpUpgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HPslider4Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < hpUpgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 4)
        {
            // Car 5 HP purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= hpUpgrade && PlayerPrefs.GetInt("HPslider5Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - hpUpgrade);
                PlayerPrefs.SetInt("carHP5", PlayerPrefs.GetInt("carHP5") + 10);
                HP_slider.value = PlayerPrefs.GetInt("HPslider5Value") + 20;
                PlayerPrefs.SetInt("HPslider5Value", Mathf.RoundToInt(HP_slider.value));
                PlayerPrefs.SetInt("HPUpgradeCost5", hpUpgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("HPslider5Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < hpUpgrade)
            {
                insufficientFunds();
            }
        }

    }

    /// <summary>
    /// Mag purchases raise the carMAG stat by 1 per step, so five steps from an unset key give 5.
    /// Charging, bar steps and the 50 price rise match the other stat handlers.
    /// </summary>
    public void increase_MagEffect()
    {
        if (carIndex == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= Mag_Upgrade && PlayerPrefs.GetInt("MAG_slider1Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Mag_Upgrade);
                PlayerPrefs.SetInt("carMAG1", PlayerPrefs.GetInt("carMAG1") + 1);
                MAG_slider.value = PlayerPrefs.GetInt("MAG_slider1Value") + 20;
                PlayerPrefs.SetInt("MAG_slider1Value", Mathf.RoundToInt(MAG_slider.value));
                // Written under the same MAGpgradeCost spelling that Update reads, so the raised
                // price is the one shown next frame.
                PlayerPrefs.SetInt("MAGpgradeCost1", Mag_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("MAG_slider1Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Mag_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 1)
        {
            // Car 2 Mag purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Mag_Upgrade && PlayerPrefs.GetInt("MAG_slider2Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Mag_Upgrade);
                PlayerPrefs.SetInt("carMAG2", PlayerPrefs.GetInt("carMAG2") + 1);
                MAG_slider.value = PlayerPrefs.GetInt("MAG_slider2Value") + 20;
                PlayerPrefs.SetInt("MAG_slider2Value", Mathf.RoundToInt(MAG_slider.value));
                PlayerPrefs.SetInt("MAGpgradeCost2", Mag_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("MAG_slider2Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Mag_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 2)
        {
            // Car 3 Mag purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Mag_Upgrade && PlayerPrefs.GetInt("MAG_slider3Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Mag_Upgrade);
                PlayerPrefs.SetInt("carMAG3", PlayerPrefs.GetInt("carMAG3") + 1);
                MAG_slider.value = PlayerPrefs.GetInt("MAG_slider3Value") + 20;
                PlayerPrefs.SetInt("MAG_slider3Value", Mathf.RoundToInt(MAG_slider.value));
                PlayerPrefs.SetInt("MAGpgradeCost3", Mag_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("MAG_slider3Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Mag_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 3)
        {
            // Car 4 Mag purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Mag_Upgrade && PlayerPrefs.GetInt("MAG_slider4Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Mag_Upgrade);
                PlayerPrefs.SetInt("carMAG4", PlayerPrefs.GetInt("carMAG4") + 1);
                MAG_slider.value = PlayerPrefs.GetInt("MAG_slider4Value") + 20;
                PlayerPrefs.SetInt("MAG_slider4Value", Mathf.RoundToInt(MAG_slider.value));
                PlayerPrefs.SetInt("MAGpgradeCost4", Mag_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("MAG_slider4Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Mag_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 4)
        {
            // Car 5 Mag purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= Mag_Upgrade && PlayerPrefs.GetInt("MAG_slider5Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Mag_Upgrade);
                PlayerPrefs.SetInt("carMAG5", PlayerPrefs.GetInt("carMAG5") + 1);
                MAG_slider.value = PlayerPrefs.GetInt("MAG_slider5Value") + 20;
                PlayerPrefs.SetInt("MAG_slider5Value", Mathf.RoundToInt(MAG_slider.value));
                PlayerPrefs.SetInt("MAGpgradeCost5", Mag_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("MAG_slider5Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < Mag_Upgrade)
            {
                insufficientFunds();
            }
        }
    }

    /// <summary>
    /// DShot purchases raise the carDshot stat by 1 per step. The bar keys use DShot_slider and the
    /// price keys Dshotupgrade; both strings must stay exactly as Start and Update read them.
    /// </summary>
    public void increase_DshotEffect()
    {
        if (carIndex == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= DShot_Upgrade && PlayerPrefs.GetInt("DShot_slider1Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - DShot_Upgrade);
                PlayerPrefs.SetInt("carDshot1", PlayerPrefs.GetInt("carDshot1") + 1);
                DShot_slider.value = PlayerPrefs.GetInt("DShot_slider1Value") + 20;
                PlayerPrefs.SetInt("DShot_slider1Value", Mathf.RoundToInt(DShot_slider.value));
                PlayerPrefs.SetInt("DshotupgradeCost1", DShot_Upgrade + 50);
                // Success feedback comes only after every preference write, so the green notice
                // follows a completed purchase.
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("DShot_slider1Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < DShot_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 1)
        {
            // Car 2 DShot purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= DShot_Upgrade && PlayerPrefs.GetInt("DShot_slider2Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - DShot_Upgrade);
                PlayerPrefs.SetInt("carDshot2", PlayerPrefs.GetInt("carDshot2") + 1);
                DShot_slider.value = PlayerPrefs.GetInt("DShot_slider2Value") + 20;
                PlayerPrefs.SetInt("DShot_slider2Value", Mathf.RoundToInt(DShot_slider.value));
                PlayerPrefs.SetInt("DshotupgradeCost2", DShot_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("DShot_slider2Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < DShot_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 2)
        {
            // Car 3 DShot purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= DShot_Upgrade && PlayerPrefs.GetInt("DShot_slider3Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - DShot_Upgrade);
                PlayerPrefs.SetInt("carDshot3", PlayerPrefs.GetInt("carDshot3") + 1);
                DShot_slider.value = PlayerPrefs.GetInt("DShot_slider3Value") + 20;
                PlayerPrefs.SetInt("DShot_slider3Value", Mathf.RoundToInt(DShot_slider.value));
                PlayerPrefs.SetInt("DshotupgradeCost3", DShot_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("DShot_slider3Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < DShot_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 3)
        {
            // Car 4 DShot purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= DShot_Upgrade && PlayerPrefs.GetInt("DShot_slider4Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - DShot_Upgrade);
                PlayerPrefs.SetInt("carDshot4", PlayerPrefs.GetInt("carDshot4") + 1);
                DShot_slider.value = PlayerPrefs.GetInt("DShot_slider4Value") + 20;
                PlayerPrefs.SetInt("DShot_slider4Value", Mathf.RoundToInt(DShot_slider.value));
                PlayerPrefs.SetInt("DshotupgradeCost4", DShot_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("DShot_slider4Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < DShot_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 4)
        {
            // Car 5 DShot purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= DShot_Upgrade && PlayerPrefs.GetInt("DShot_slider5Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - DShot_Upgrade);
                PlayerPrefs.SetInt("carDshot5", PlayerPrefs.GetInt("carDshot5") + 1);
                DShot_slider.value = PlayerPrefs.GetInt("DShot_slider5Value") + 20;
                PlayerPrefs.SetInt("DShot_slider5Value", Mathf.RoundToInt(DShot_slider.value));
                PlayerPrefs.SetInt("DshotupgradeCost5", DShot_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("DShot_slider5Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < DShot_Upgrade)
            {
                insufficientFunds();
            }
        }

    }

    /// <summary>
    /// Shield purchases raise the carShield stat by 2 per step, so five steps from an unset key
    /// give 10. The checks, bar step and price rise match the other stat handlers.
    /// </summary>
    public void increase_ShieldEffect()
    {
        if (carIndex == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= shield_Upgrade && PlayerPrefs.GetInt("Shield_slider1Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - shield_Upgrade);
                PlayerPrefs.SetInt("carShield1", PlayerPrefs.GetInt("carShield1") + 2);
                shield_slider.value = PlayerPrefs.GetInt("Shield_slider1Value") + 20;
                PlayerPrefs.SetInt("Shield_slider1Value", Mathf.RoundToInt(shield_slider.value));
                PlayerPrefs.SetInt("ShieldupgradeCost1", shield_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("Shield_slider1Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < shield_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 1)
        {
            // Car 2 Shield purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= shield_Upgrade && PlayerPrefs.GetInt("Shield_slider2Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - shield_Upgrade);
                PlayerPrefs.SetInt("carShield2", PlayerPrefs.GetInt("carShield2") + 2);
                shield_slider.value = PlayerPrefs.GetInt("Shield_slider2Value") + 20;
                PlayerPrefs.SetInt("Shield_slider2Value", Mathf.RoundToInt(shield_slider.value));
                PlayerPrefs.SetInt("ShieldupgradeCost2", shield_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("Shield_slider2Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < shield_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 2)
        {
            // Car 3 Shield purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= shield_Upgrade && PlayerPrefs.GetInt("Shield_slider3Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - shield_Upgrade);
                PlayerPrefs.SetInt("carShield3", PlayerPrefs.GetInt("carShield3") + 2);
                shield_slider.value = PlayerPrefs.GetInt("Shield_slider3Value") + 20;
                PlayerPrefs.SetInt("Shield_slider3Value", Mathf.RoundToInt(shield_slider.value));
                PlayerPrefs.SetInt("ShieldupgradeCost3", shield_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("Shield_slider3Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < shield_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 3)
        {
            // Car 4 Shield purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= shield_Upgrade && PlayerPrefs.GetInt("Shield_slider4Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - shield_Upgrade);
                PlayerPrefs.SetInt("carShield4", PlayerPrefs.GetInt("carShield4") + 2);
                shield_slider.value = PlayerPrefs.GetInt("Shield_slider4Value") + 20;
                PlayerPrefs.SetInt("Shield_slider4Value", Mathf.RoundToInt(shield_slider.value));
                PlayerPrefs.SetInt("ShieldupgradeCost4", shield_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("Shield_slider4Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < shield_Upgrade)
            {
                insufficientFunds();
            }
        }
        if (carIndex == 4)
        {
            // Car 5 Shield purchase.
            if (PlayerPrefs.GetInt("TotalCoins") >= shield_Upgrade && PlayerPrefs.GetInt("Shield_slider5Value") < 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - shield_Upgrade);
                PlayerPrefs.SetInt("carShield5", PlayerPrefs.GetInt("carShield5") + 2);
                shield_slider.value = PlayerPrefs.GetInt("Shield_slider5Value") + 20;
                PlayerPrefs.SetInt("Shield_slider5Value", Mathf.RoundToInt(shield_slider.value));
                PlayerPrefs.SetInt("ShieldupgradeCost5", shield_Upgrade + 50);
                successUpgrade();
            }
            else if (PlayerPrefs.GetInt("Shield_slider5Value") >= 100)
            {
                max_spec();
            }
            else if (PlayerPrefs.GetInt("TotalCoins") < shield_Upgrade)
            {
                insufficientFunds();
            }
        }
    }

    /// <summary>
    /// Leaves the shop for the scene with this name. Values set through PlayerPrefs here can be
    /// read by the next scene in the same session.
    /// </summary>
    public void BackTo()
    {
        Application.LoadLevel("Vehicle SelectionNew");
    }

    /// <summary>
    /// Loads the level selection scene by name; the name has to match a scene included in the build
    /// for the load to succeed.
    /// </summary>
    public void MoveToLevelSelect()
    {
        Application.LoadLevel("LevelSelection");
    }

    /// <summary>
    /// Shared success notice for the four stat handlers: it plays this object's AudioSource, shows
    /// green text and starts the one-second hide timer.
    /// </summary>
    private void successUpgrade()
    {
        GetComponent<AudioSource>().Play();
        ErrorText.gameObject.SetActive(true);
        ErrorText.color = Color.green;
        ErrorText.text = "Successfull Upgrade";
        StartCoroutine("hideText");
    }

    /// <summary>
    /// Red notice for a bar already at 100 or more; nothing is charged and no preference changes.
    /// </summary>
    private void max_spec()
    {
        ErrorText.gameObject.SetActive(true);
        ErrorText.color = Color.red;
        ErrorText.text = "You already have Max. Specs";
        StartCoroutine("hideText");
    }

    /// <summary>
    /// Red notice when coins are below the price; no preference changes.
    /// </summary>
    private void insufficientFunds()
    {
        ErrorText.gameObject.SetActive(true);
        ErrorText.color = Color.red;
        ErrorText.text = "Insufficient Funds";
        StartCoroutine("hideText");
    }

    /// <summary>
    /// Hides the message one second after it starts. Each notice starts its own copy by name, so
    /// when two notices come less than a second apart, the first timer hides the second message
    /// early.
    /// </summary>
    IEnumerator hideText()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the message would stay
        // up.
        yield return new WaitForSeconds(1.0f);
        ErrorText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits two seconds, then loads one of the six scenes at random. Example: Random.Range(0, 6)
    /// returning 3 loads MainThree; 6 itself is never returned, so the index always fits the array.
    /// </summary>
    IEnumerator loadingWait()
    {
        yield return new WaitForSeconds(2.0f);
        int val = Random.Range(0, scenes.Length);
        Application.LoadLevel(scenes[val]);
    }
}
