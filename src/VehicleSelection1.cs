/*
 * Runs a vehicle selection screen. Each frame it shows the coin balance, turns mouse releases over
 * 3D buttons into actions, and then works out the arrows and the lock image for the vehicle shown.
 * Coins and ownership live in PlayerPrefs under "TotalCoins" and "Vehicle1" to "Vehicle5". The
 * selectedVehicle index drives the model shown, the lock check and the purchase. A locked vehicle
 * opens an unlock or a cash dialog, and iTween slides both dialogs in and out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VehicleSelection1 : MonoBehaviour
{

    public Camera HudCamera;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject backButton;
    public GameObject selectButton;
    public GameObject upgradeButton;
    public GameObject totalEarningTxt;
    public GameObject lockedImage;

    public GameObject cashDialog;
    public GameObject cashDialogButton;

    public GameObject unlockDialog;
    public GameObject unlockDialogYesButton;
    public GameObject unlockDialogNoButton;

    /// <summary>
    /// Set again by setLocks on every frame, so it describes only the vehicle that is shown now.
    /// </summary>
    private bool isLocked = false;

    /// <summary>
    /// Models shown one at a time, where the array index equals selectedVehicle; the array's length
    /// sets the limit of the right arrow.
    /// </summary>
    public GameObject[] List;

    /// <summary>
    /// Prices for indices 1 to 4; index 0 needs none because Start marks it as owned.
    /// </summary>
    public int Vehicle2Price;
    public int Vehicle3Price;
    public int Vehicle4Price;
    public int Vehicle5Price;

    /// <summary>
    /// A zero-based index that stays inside List only because the arrow at each end is hidden, and
    /// the collider of an inactive object is not hit by a raycast.
    /// </summary>
    private int selectedVehicle = 0;

    public Text showText;

    RaycastHit hit;
    Ray myRay;

	RaycastHit hit2;
	Ray myRay2;

    public AudioSource sound;

    public  Text TotalCoinsText;

    public AudioSource back;

    // Use this for initialization
    void Start()
    {
        back.Play();
        showText.gameObject.SetActive(false);

        isLocked = false;

        // Makes sure the first vehicle is owned, so setLocks never locks index 0.
        PlayerPrefs.SetInt("Vehicle1", 1);

    }

    // Update is called once per frame
    void Update()
    {
        TotalCoinsText.text = "" + PlayerPrefs.GetInt("TotalCoins");
        myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
        // Buttons act when the mouse is released, not when it is pressed, and only for the first
        // collider along the HUD camera's ray.
        if (Physics.Raycast(myRay, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                buttonFunctions(hit);
            }
        }
		myRay2 = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (myRay2, out hit2)) {
			if(Input.GetMouseButtonUp(0)){
				hit2Functions(hit2);
			}
		}

        // Runs after the input step, so the arrows and the lock state already match any index
        // change made in this frame.
        setLeftRightButtons(selectedVehicle, 0, List.Length - 1);
        setLocks();

    }

    void buttonFunctions(RaycastHit mhit)
    {
        if (mhit.collider.gameObject == backButton.gameObject)
        {
            gameObject.GetComponent<AudioSource>().Play();
            Application.LoadLevel("MainMenu");
        }
        if (mhit.collider.gameObject == selectButton.gameObject)
        {
            gameObject.GetComponent<AudioSource>().Play();
            // A locked vehicle can't be selected or upgraded; the press opens the unlock dialog or
            // the cash dialog instead.
            if (isLocked)
            {
                showDialogs();
            }
            else
            {
                showText.gameObject.SetActive(true);
                // Stored one-based: index 0 is saved as 1 and index 3 as 4.
                PlayerPrefs.SetInt("Vehicle", selectedVehicle+1);
                showText.text = "Vehical Selected";
                StartCoroutine(disabletext());
            }

        }
        if (mhit.collider.gameObject == upgradeButton.gameObject)
        {
            gameObject.GetComponent<AudioSource>().Play();
            if (isLocked)
            {
                showDialogs();
            }
            else
            {

            PlayerPrefs.SetInt("Vehicle", selectedVehicle+1);
            gameObject.GetComponent<AudioSource>().Play();
            Application.LoadLevel("UpgradeMenu");
            }
        }
        if (mhit.collider.gameObject == leftButton.gameObject)
        {
            selectedVehicle--;

            // Deactivating every model first leaves just one visible, whatever was active before.
            setAllGameObjectFalse(List);
            setGameObjectActive(List, selectedVehicle);

        }
        if (mhit.collider.gameObject == rightButton.gameObject)
        {
            selectedVehicle++;

            setAllGameObjectFalse(List);
            setGameObjectActive(List, selectedVehicle);
        }
        if (mhit.collider.gameObject == cashDialogButton.gameObject)
        {
            // Slides the dialog down to y -8 over one second to close it; showDialogs slides it
            // back up to y 0.01.
            iTween.MoveTo(cashDialog, iTween.Hash("y", -8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
        if(mhit.collider.gameObject == unlockDialogYesButton.gameObject)
        {

            // After the charge, the label is rebuilt from the new balance, e.g. 1200 coins and a
            // price of 1000 show " 200 $".
            unlockFunction();

            totalEarningTxt.transform.GetComponent<TextMesh>().text = " " + PlayerPrefs.GetInt("TotalCoins") + " $";
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));

        }
        if (mhit.collider.gameObject == unlockDialogNoButton.gameObject)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
    }
	void hit2Functions(RaycastHit mhit){
	}

    /// <summary>
    /// Shows only the arrows that lead somewhere: with min 0 and max 4, number 0 hides left, 4
    /// hides right and 2 shows both.
    /// </summary>
    void setLeftRightButtons(int number,int min,int max)
    {
        if (number != min && number != max)
        {
            rightButton.SetActive(true);
            leftButton.SetActive(true);
        }

        if (number == min)
        {
            leftButton.SetActive(false);
            rightButton.SetActive(true);
        }
        if (number == max)
        {
            rightButton.SetActive(false);
            leftButton.SetActive(true);
        }
    }

    /// <summary>
    /// Indices 1 to 4 map to Vehicle2 to Vehicle5 and their prices. The unlock dialog needs a
    /// balance strictly above the price: with a price of 500, a balance of 500 gets the cash dialog
    /// and 501 gets the unlock dialog. Any check that fails, or any other index, falls through to
    /// the cash dialog.
    /// </summary>
    void showDialogs()
    {
        if(selectedVehicle == 1 && PlayerPrefs.GetInt("TotalCoins") > Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", 0.01f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
       else if (selectedVehicle == 2 && PlayerPrefs.GetInt("TotalCoins") > Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", 0.01f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
       else if (selectedVehicle == 3 && PlayerPrefs.GetInt("TotalCoins") > Vehicle4Price && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", 0.01f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
      else  if (selectedVehicle == 4 && PlayerPrefs.GetInt("TotalCoins") > Vehicle5Price && PlayerPrefs.GetInt("Vehicle5") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", 0.01f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
        else {
            iTween.MoveTo(cashDialog, iTween.Hash("y", 0.01f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
        }
    }

    /// <summary>
    /// Uses the same checks as showDialogs, so a balance exactly equal to the price never buys,
    /// and an owned vehicle is not charged again.
    /// </summary>
    void unlockFunction()
    {
        // Example: a balance of 1200 and a Vehicle2Price of 1000 leave TotalCoins at 200 and set
        // Vehicle2 to 1, so the next setLocks clears the lock for index 1.
        if (selectedVehicle == 1 && PlayerPrefs.GetInt("TotalCoins") > Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Vehicle2Price);
            PlayerPrefs.SetInt("Vehicle2", 1);
            isLocked = true;

        }
        if (selectedVehicle == 2 && PlayerPrefs.GetInt("TotalCoins") > Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Vehicle3Price);
            PlayerPrefs.SetInt("Vehicle3", 1);
            isLocked = true;
        }
        if (selectedVehicle == 3 && PlayerPrefs.GetInt("TotalCoins") > Vehicle4Price && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Vehicle4Price);
            PlayerPrefs.SetInt("Vehicle4", 1);
            isLocked = true;
        }
        if (selectedVehicle == 4 && PlayerPrefs.GetInt("TotalCoins") > Vehicle5Price && PlayerPrefs.GetInt("Vehicle5") == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Vehicle5Price);
            PlayerPrefs.SetInt("Vehicle5", 1);
            isLocked = true;
        }
    }

    /// <summary>
    /// Clears the lock and then sets it again from the index shown: index n reads key "Vehicle"
    /// plus n+1. PlayerPrefs returns 0 for a missing key, so a vehicle never bought counts as
    /// locked, and indices above 4 are never locked.
    /// </summary>
    void setLocks()
    {
        lockedImage.SetActive(false);
        isLocked = false;

        if (selectedVehicle == 0 && PlayerPrefs.GetInt("Vehicle1") == 0)
        {
            lockedImage.SetActive(true);
            isLocked = true;
        }

        if (selectedVehicle == 1 && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            lockedImage.SetActive(true);
            isLocked = true;
        }

        if(selectedVehicle == 2 && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            lockedImage.SetActive(true);
            isLocked = true;
        }
        if (selectedVehicle == 3 && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            lockedImage.SetActive(true);
            isLocked = true;
        }
        if (selectedVehicle == 4 && PlayerPrefs.GetInt("Vehicle5") == 0)
        {
            lockedImage.SetActive(true);
            isLocked = true;
        }
    }
    IEnumerator disabletext()
    {
        yield return new WaitForSeconds(2f);
        showText.gameObject.SetActive(false);
    }

    void setAllGameObjectFalse(GameObject[] mlist)
    {
        for (int a = 0; a < mlist.Length; a++)
        {
            
                mlist[a].gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// n must be a valid index of mlist, or the array access throws.
    /// </summary>
    void setGameObjectActive(GameObject[] mlist, int n)
    {
        mlist[n].gameObject.SetActive(true);
    }
   }
